/*
 * Attaches configurable focus behaviour to a form: an Enter-key move table read from the FocusMove
 * setting, a small macro language read from the macro setting, per-type focus colors and a short
 * history of controls that lost focus. The constructor parses the macro, hooks the form's KeyDown
 * and every descendant's Enter and Leave, then loads the move table. On Enter and Leave the
 * handlers run the macro block for "<name>.Focused" or "<name>.Leave" and swap colors. On the
 * Enter key the "<name>.EnterKey" block runs, falling back to the move table. Macro statements are
 * raised through commandAnalyze one token at a time.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalriRen.StringExtension;


namespace CalriRen.Controls {
	/// <summary>
	/// フォーカス動作イベントハンドラ
	/// </summary>
	public class FocusControl {
		/// <summary>
		/// _fMove maps a control name to the name of the control Enter moves to. _macro holds the
		/// tokenized macro. _macrowk is the variable table insertWord substitutes into macro
		/// conditions. _hsControlColor holds one color record per control Type.
		/// </summary>
		private Hashtable _fMove = new Hashtable();
		private ArrayList _macro = new ArrayList();
		private Hashtable _macrowk = new Hashtable();
		private ArrayList _focusHistory = new ArrayList();

		object _frmObject;
		private Hashtable _hsControlColor = new Hashtable();
		private ControlExtension _ces = new ControlExtension();



		/// <summary>
		/// コマンドが実行される時、マクロを解析するメソッドにイベント変数を発行する。
		/// </summary>
		public event EventHandler commandAnalyze;



		/// <summary>
		/// フォーカスが、ある順番で、どこから、どこに遷移したか時系列に配列に格納返する（最大20個）<br>
		/// </summary>
		public ArrayList getFocusHistory {
			// The list holds the controls themselves, oldest first. focusOut trims before adding,
			// so the list can reach 21 entries: at 21 the oldest is removed, and the new one makes
			// 21 again.
			get {
				return this._focusHistory;
			}
		}



		/// <summary>
		/// 指定されたFormにフォーカスコントローラーを宣言します。<br>
		/// </summary>
		/// <param name="obj">フォーカスコントローラーを定義するフォームを指定する</param>
		public FocusControl(object obj) {
			_frmObject = obj;
			// focusControl runs first, so the form's control tree must be complete when this
			// object is constructed. Controls added later get no Enter or Leave handlers.
			focusControl();
			clsStringExtension _stringExt = new clsStringExtension();
			string[] astrCsv = _stringExt.csvSplit(ConfigurationManager.AppSettings["FocusMove"]);
			if (astrCsv != null) {
				// Each adjacent pair of CSV items becomes a rule, so the list reads as a chain:
				// "txtA,txtB,txtC" sends txtA to txtB and txtB to txtC, and the last item has no
				// successor. A repeated name keeps its later rule.
				for (int i = 0;i < astrCsv.Length - 1;i++) {
					_fMove[astrCsv[i]] = astrCsv[i + 1];
				}
			}
		}



		/// <summary>
		/// フォーカスが切り替わった時色を変化するコントロールを宣言します。<br>
		/// </summary>
		/// <param name="mType">コントロールのタイプを格納する変数</param>
		/// <param name="foreColor">　切り替わった時のフォアカラー</param>
		/// <param name="backColor">　切り替わった時のバックカラー</param>
		public void setFocusColorChange(Type mType, Color foreColor, Color backColor) {
			srtColor _srtColor = new srtColor();
			_srtColor.mType = mType;
			_srtColor.foreColor = foreColor;
			_srtColor.backColor = backColor;
			// Registering the same Type again replaces the earlier record.
			_hsControlColor[mType] = _srtColor;
		}



		/// <summary>
		/// フォーカスが切り替わった時色を変化するコントロールを宣言します。<br>
		/// </summary>
		/// <param name="mType">コントロールのタイプ　例　typeof(Panel)</param>
		/// <param name="foreColor">切り替わった時のフォアカラー</param>
		/// <param name="backColor">切り替わった時のバックカラー</param>
		/// <param name="beforeCtrlName">色が反転するコントロール名</param>
		/// <param name="afterCtrlName">反転するコントロール名</param>
		public void setFocusColorChange(Type mType, Color foreColor, Color backColor, string beforeCtrlName,string  afterCtrlName) {
			srtColor _srtColor = new srtColor();
			_srtColor.mType = mType;
			_srtColor.foreColor = foreColor;
			_srtColor.backColor = backColor;
			// With these names set, focusIn and focusOut color a different control: the one named
			// by the sender's Name with beforeCtrlName replaced by afterCtrlName. For example,
			// txtCode with "txt" and "lbl" colors lblCode. If no control has that name, nothing is
			// colored.
			_srtColor.beforeCtrlName = beforeCtrlName;
			_srtColor.afterCtrlName = afterCtrlName;
			_hsControlColor[mType] = _srtColor;
		}



		/// <summary>
		/// 次にフォーカスが当たるコントロールを制御文字列で設定する。<br>
		/// </summary>
		/// <param name="str"></param>
		public void setFocusControllString(string str) {
			// Replaces the whole move table rather than merging into it, using the same
			// chained-pair rule as the constructor.
			this._fMove.Clear();
			clsStringExtension _stringExt = new clsStringExtension();
			string[] astrCsv = _stringExt.csvSplit(str);
			for (int i = 0;i < astrCsv.Length - 1;i++) {
				this._fMove[astrCsv[i]] = astrCsv[i + 1];
			}
		}



		/// <summary>
		/// 引数のフォーカスを持っているオブジェクト名から設定通りフォーカスを移動する。<br>
		/// </summary>
		/// <param name="focusObject">現在フォーカスを持っているオブジェクト</param>
		public void focusMove(Control focusObject) {
			try {
				if (_fMove.ContainsKey(focusObject.Name)) {
					// A control whose name contains "rdo" follows the chain past every successor
					// whose name also contains "rdo". With rdoA to rdoB and rdoB to txtC, Enter on
					// rdoA focuses txtC. The move stops silently when the chain reaches an unknown
					// name or a control without a rule.
					if (focusObject.Name.IndexOf("rdo") >= 0) {
						while (focusObject != null && _fMove.ContainsKey(focusObject.Name) && _fMove[focusObject.Name].ToString().IndexOf("rdo") >= 0) {
							focusObject = _ces.GetControlNameByObject(_fMove[focusObject.Name].ToString());
						}
						if (focusObject == null || !_fMove.ContainsKey(focusObject.Name)) {
							return;
						}
					}
					// Invisible successors are skipped the same way. With txtA to txtB to txtC and
					// txtB hidden, focusObject advances to txtB and then txtC is focused.
					if (_ces.GetControlNameByObject(_fMove[focusObject.Name].ToString()).Visible == false) {
						while (focusObject != null && _ces.GetControlNameByObject(_fMove[focusObject.Name].ToString()).Visible == false) {
							focusObject = _ces.GetControlNameByObject(_fMove[focusObject.Name].ToString());
						}
					}
					// Names are resolved through the control list collected at construction, which
					// yields null for unknown names, so the final focus call is skipped when the
					// target does not exist.
					focusObject = _ces.GetControlNameByObject(_fMove[focusObject.Name].ToString());
					if (focusObject != null) {
						focusObject.Focus();
					}
				}
			}
			catch (Exception err) {
				throw err;
			}
		}



		/// <summary>
		/// フォームロード後に呼び出すことで、フォーカス制御が初期化される。<br>
		/// </summary>
		private void focusControl() {
			//マクロを解析して格納する
			macroSet(ConfigurationManager.AppSettings["macro"]);
			//フォームにKey_Downイベントをキャッチさせる
			(_frmObject as Control).KeyDown += new KeyEventHandler(unionKeyDown);
			//コントロールを解析する
			_ces.initControlAnalize(_frmObject as Control);
			// Every descendant, not just focusable ones, gets Enter and Leave handlers, so
			// containers such as panels also run macros and color changes.
			foreach (Control cc in _ces.getControls) {
				cc.Enter += new EventHandler(focusIn);
				cc.Leave += new EventHandler(focusOut);
			}
		}



		/// <summary>
		/// 引数データセット内のデータを指定されたコントロールに張り付ける<br>
		/// 例 [Table][Column]_cat → テキストボックスに張り付けられる
		/// </summary>
		/// <param name="ds"></param>
		public void controlTextInDataSet(DataSet ds) {
			if (ds == null) {
				return;
			}
			if (ds.Tables[0].Rows.Count == 0) {
				return;
			}

			// Only the first table and its first row are used, because the loop breaks after one
			// row. Each column's value goes into every control whose Name contains the column name
			// plus "_cat", so column CODE fills both CODE_cat and txtCODE_cat.
			foreach (DataRow dr in ds.Tables[0].Rows) {
				foreach (DataColumn mCol in (ds.Tables[0].Columns)) {
					foreach (Control cc in _ces.getControls) {
						if (cc.Name.IndexOf(mCol.ColumnName + "_cat") >= 0) {
							cc.Text = dr[mCol.ColumnName].ToString();
						}
					}
				}
				break;
			}
		}



		/// <summary>
		/// 引数ハッシュ値を指定されたコントロールに張り付ける<br>
		///	例 [Key]_cat → テキストボックスに張り付けられる
		/// </summary>
		/// <param name="hs"></param>
		public void controlTextInHash(Hashtable hs) {
			if (hs == null) {
				return;
			}
			if (hs.Count == 0) {
				return;
			}
			// Same substring rule for each key: key NAME fills every control whose Name contains
			// NAME_cat with the value's ToString().
			foreach (string wkStr in hs.Keys) {
				foreach (Control cc in _ces.getControls) {
					if (cc.Name.IndexOf(wkStr + "_cat") >= 0) {
						cc.Text = hs[wkStr].ToString();
					}
				}
			}
		}



		/// <summary>
		/// マクロをArrayに解析し格納する
		/// </summary>
		/// <param name="mline"></param>
		private void macroSet(string mline) {
			try {
				if (mline == null) {
					return;
				}
				// Line breaks are removed without leaving a space, semicolons and braces become
				// token separators, and each brace becomes its own token. For
				// "A.Focused{if(x==1){c1;}else{c2;}}" the tokens are A.Focused, {, if(x==1), {,
				// c1, }, else, {, c2, }, }.
				string[] lineComp
				 = mline.Replace("\r\n", "").Replace(";", "~").Replace("\t", " ").Replace("{", "~{~").Replace("}", "~}~").Split('~');
				// Braces are tagged with their nesting depth, starting from 1. An opening brace is
				// numbered before the depth rises and a closing one after it falls, so matching
				// pairs carry the same number: {,1 {,2 },2 },1. A token starting with // is
				// dropped up to the next separator.
				int brace = 1;
				foreach (string part in lineComp) {
					string wk = part.Trim();
					if (wk.Trim() == "") {
						continue;
					}
					if (wk.IndexOf("//") == 0) {
						continue;
					}
					if (wk == "{") {
						wk += "," + brace.ToString();
						brace++;
					}
					if (wk == "}") {
						brace--;
						wk += "," + brace.ToString();
					}
					this._macro.Add(wk);
				}
			}
			catch (Exception err) {
				throw err;
			}
		}



		/// <summary>
		/// マクロを解析する
		/// </summary>
		/// <param name="ctrlnm"></param>
		private bool analyze(string ctrlnm) {
			try {
				// The block starts at the first token containing ctrlnm as a substring. Without
				// one nothing runs and false is returned, which lets unionKeyDown fall back to the
				// move table.
				int ind = this.macroKeyWordSearch(ctrlnm);
				if (ind == -1) {
					//何もしない。
					return false;
				}
				// Runs until the closing brace of depth 1. Every token that is not an else is
				// forwarded to commandAnalyze as the sender string, including the header, the
				// brace tokens and an if whose condition holds.
				for (int i = ind;i < _macro.Count && _macro[i].ToString() != "},1";i++) {
					//if文
					if (_macro[i].ToString().Replace(" ", "").ToUpper().IndexOf("IF(") >= 0) {
						clsStringExtension _stringExt = new clsStringExtension();
						string[] cond = _stringExt.getMatch(_macro[i].ToString(), "\\(([^(]*)\\)");
						cond[0] = cond[0].TrimStart('(').TrimEnd(')');
						// A false condition jumps to the closing brace with the depth of the if's
						// opening brace. When the token after it contains "else", i lands on the
						// else's opening brace, so after the loop increment the else body runs;
						// otherwise execution resumes after the if block. In the example above, a
						// false x==1 forwards only c2 and its closing brace.
						if (this.conditionCheck(insertWord(cond[0], _macrowk)) == false) {
							if ((_macro.Count > i + 2)) {
								//if節の閉じ括弧まで読み飛ばし、elseがあればelse節へ
								int brck = int.Parse(_stringExt.csvSplit(_macro[i + 1].ToString())[1]);
								for(int closeIndex = i+2; closeIndex < _macro.Count; closeIndex++){
									if (_macro[closeIndex].ToString() == "},"+brck.ToString()){
										i = (closeIndex + 2 < _macro.Count && _macro[closeIndex + 1].ToString().IndexOf("else") >= 0) ? closeIndex + 2 : closeIndex;
										break;
									}
								}
								continue;
							}
						}
					}
					// An else reached by normal flow follows an if that was taken, so its block is
					// skipped up to the closing brace with the depth of the brace after the else.
					// Any token containing "else" is treated this way.
					if (_macro[i].ToString().IndexOf("else") >= 0) {
						//else節は読み飛ばす
						int brck = -1;
						if (_macro[i + 1].ToString()[0] == '{') {
							brck = int.Parse(_macro[i + 1].ToString().Split(',')[1]);
						}
						for (int closeIndex = i + 2;closeIndex < _macro.Count;closeIndex++) {
							if (_macro[closeIndex].ToString() == "}," + brck.ToString()) {
								i = closeIndex;
								break;
							}
						}
					} else {
						//マクロの1要素をコマンド部へ転送する
						if (commandAnalyze != null) {
							commandAnalyze(_macro[i].ToString(), null);
						}
					}
				}
			}
			catch (Exception err) {
				throw err;
			}
			return true;
		}



		/// <summary>
		/// 引数kwがマクロに含まれている行のインデックスを返す
		/// </summary>
		/// <param name="kw"></param>
		/// <returns></returns>
		private int macroKeyWordSearch(string kw) {
			for (int i = 0;i < _macro.Count;i++) {
				if (_macro[i].ToString().IndexOf(kw) >= 0) {
					return i;
				}
			}
			return -1;
		}



		/// <summary>
		/// 引数の条件式をチェックして、成否を返す
		/// </summary>
		/// <param name="cond"></param>
		/// <returns></returns>
		private bool conditionCheck(string cond) {
			bool ret = false;
			string[] operands;
			clsStringExtension _stringExt = new clsStringExtension();
			// Every operator is turned into the same separator, so the condition must hold exactly
			// one comparison. Both sides lose surrounding double quotes, single quotes and spaces.
			// The operator is then found by searching the original text in the order ==, !=, >=,
			// <=, >, <, so ">=" is never mistaken for ">".
			operands
			 = cond.Replace("==", "*").Replace("!=", "*").Replace(">=", "*").Replace("<=", "*").Replace(">", "*").Replace("<", "*").Split('*');
			operands[0] = operands[0].TrimStart('\"').TrimEnd('\"');
			operands[1] = operands[1].TrimStart('\"').TrimEnd('\"');
			operands[0] = operands[0].TrimStart('\'').TrimEnd('\'');
			operands[1] = operands[1].TrimStart('\'').TrimEnd('\'');
			operands[0] = operands[0].Trim();
			operands[1] = operands[1].Trim();
			try {
				if (cond.IndexOf("==") >= 0) {
					// == and != compare numerically when both sides are plain decimals such as -3
					// or 2.50, so "'10' == 10.0" is true. Otherwise they compare the strings
					// exactly.
					if ((_stringExt.getMatch(operands[0], "^([+-]?[0-9][0-9]*)(\\.[0-9]*[0-9])?$")).Length == 1
					 && (_stringExt.getMatch(operands[1], "^([+-]?[0-9][0-9]*)(\\.[0-9]*[0-9])?$")).Length == 1) {
						if (decimal.Parse(operands[0]) == decimal.Parse(operands[1])) {
							ret = true;
						}
					} else {
						if (operands[0] == operands[1]) {
							ret = true;
						}
					}
				} else if (cond.IndexOf("!=") >= 0) {
					if ((_stringExt.getMatch(operands[0], "^([+-]?[0-9][0-9]*)(\\.[0-9]*[0-9])?$")).Length == 1
					 && (_stringExt.getMatch(operands[1], "^([+-]?[0-9][0-9]*)(\\.[0-9]*[0-9])?$")).Length == 1) {
						if (decimal.Parse(operands[0]) != decimal.Parse(operands[1])) {
							ret = true;
						}
					} else {
						if (operands[0] != operands[1]) {
							ret = true;
						}
					}
				} else if (cond.IndexOf(">=") >= 0) {
					// >= and <= need both sides to parse as int; otherwise the condition is false.
					try {
						if (int.Parse(operands[0]) >= int.Parse(operands[1])) {
							ret = true;
						}
					}
					catch {
					}
				} else if (cond.IndexOf("<=") >= 0) {
					try {
						if (int.Parse(operands[0]) <= int.Parse(operands[1])) {
							ret = true;
						}
					}
					catch {
					}
				} else if (cond.IndexOf(">") >= 0) {
					// > and < fall back to string CompareTo when either side is not an int, so
					// "abc" < "abd" is true.
					try {
						if (int.Parse(operands[0]) > int.Parse(operands[1])) {
							ret = true;
						}
					}
					catch {
						if (operands[0].CompareTo(operands[1]) > 0) {
							ret = true;
						}
					}
				} else if (cond.IndexOf("<") >= 0) {
					try {
						if (int.Parse(operands[0]) < int.Parse(operands[1])) {
							ret = true;
						}
					}
					catch {
						if (operands[0].CompareTo(operands[1]) < 0) {
							ret = true;
						}
					}
				}
			}
			catch (Exception err) {
				throw err;
			}
			return ret;
		}



		/// <summary>
		/// 引数の値を見て、変数があれば、値を引数値に入れる
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private string insertWord(string val, Hashtable hensu) {
			clsStringExtension _stringExt = new clsStringExtension();

			//var を先に置換
			string[] _var = _stringExt.getMatch(val, "\\[[$][^\\[\\]]*[^\\]]*\\]+");
			// The first pass replaces bracketed references such as [$qty] with the value stored
			// under $qty. Brackets whose key is absent are left as they are.
			for (int ib = 0;ib < _var.Length;ib++) {
				string hKey = _var[ib].TrimStart('[').TrimEnd(']');
				if (hensu.ContainsKey(hKey)) {
					val = val.Replace(_var[ib], hensu[hKey].ToString());
				}
			}

			string[] wkst = val.Split('$');
			ArrayList varNames = new ArrayList();

			if (wkst.Length <= 1) {
				return val;
			}

			for (int i = 1;i < wkst.Length;i++) {
				// The second pass collects bare names. Each $ starts a name that runs to the next
				// space, operator, parenthesis, quote or comma, and a trailing underscore is
				// dropped. Only names present in the table are kept.
				string varName = "$" + wkst[i].Split(' ', '\\', '+', '-', '*', '%', '&', '=', '!', '(', ')', '\'', ',', '>', '<', '"')[0];
				if (varName.Substring(varName.Length - 1, 1) == "_") {
					varName = varName.Substring(0, varName.Length - 1);
				}
				if (hensu.ContainsKey(varName)) {
					varNames.Add(varName);
				}
			}

			// Names are ordered longest first so $total is replaced before $tot. The other order
			// would turn $total into the value of $tot followed by "al".
			for (int i = 0;i < varNames.Count - 1;i++) {
				for (int j = i + 1;j < varNames.Count;j++) {
					if (varNames[i].ToString().Length < varNames[j].ToString().Length) {
						string str = varNames[i].ToString();
						varNames[i] = varNames[j].ToString();
						varNames[j] = str;
					}
				}
			}
			for (int i = 0;i < varNames.Count;i++) {
				val = val.Replace(varNames[i].ToString(), hensu[varNames[i].ToString()].ToString());
			}

			return val;
		}



		/// <summary>
		/// 中身が全部引っかかる
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void focusIn(object sender, EventArgs e) {
			try {
				// The "<name>.Focused" macro block runs before the color swap.
				this.analyze((sender as Control).Name + ".Focused");
				if (_hsControlColor.ContainsKey(sender.GetType())) {
					Control _Control = (sender as Control);
					srtColor _srtColor = (srtColor)_hsControlColor[sender.GetType()];
					if (_srtColor.beforeCtrlName != null && _srtColor.beforeCtrlName != "") {
						_Control = _ces.GetControlNameByObject(_Control.Name.Replace(_srtColor.beforeCtrlName, _srtColor.afterCtrlName));
					}
					if (_Control == null) {
						return;
					}
					// The colors to restore live in one record per Type, not per control, so
					// focusOut restores whatever the most recent focusIn of that type saved. The
					// record is stored back into the table so focusOut reads the updated values.
					_srtColor.rebackColor = _Control.BackColor;
					_srtColor.reforeColor = _Control.ForeColor;
					_hsControlColor[sender.GetType()] = _srtColor;
					_Control.BackColor = _srtColor.backColor;
					_Control.ForeColor = _srtColor.foreColor;
				}
			}
			catch (Exception err) {
				throw err;
			}
		}



		/// <summary>
		/// 中身が全部引っかかる
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void focusOut(object sender, EventArgs e) {
			// Buttons and panels are neither recorded in the history nor run a ".Leave" macro, but
			// they still have their colors restored below.
			if (!(sender is Button || sender is Panel)) {
				if (_focusHistory.Count > 20) {
					_focusHistory.RemoveAt(0);
				}
				_focusHistory.Add(sender);
				this.analyze((sender as Control).Name + ".Leave");
			}

			if (_hsControlColor.ContainsKey(sender.GetType())) {
				Control _Control = (sender as Control);
				srtColor _srtColor = (srtColor)_hsControlColor[sender.GetType()];
				if (_srtColor.beforeCtrlName != null && _srtColor.beforeCtrlName != "") {
					_Control = _ces.GetControlNameByObject(_Control.Name.Replace(_srtColor.beforeCtrlName, _srtColor.afterCtrlName));
				}
				if (_Control == null) {
					return;
				}
				_Control.BackColor = _srtColor.rebackColor;
				_Control.ForeColor = _srtColor.reforeColor;
			}
		}



		/// <summary>
		/// 中身が全部引っかかる
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void unionKeyDown(object sender, KeyEventArgs e) {
			// The handler is attached to the form itself, and WinForms passes keys pressed in
			// child controls to it only when the form's KeyPreview is on.
			try {
				// フォーカスの移動
				if (e.KeyCode == Keys.Return) {
					// The form's ActiveControl is used rather than the sender, so _frmObject must
					// be a Form. An unnamed active control is replaced by its parent.
					Control c = (this._frmObject as Form).ActiveControl;
					if (c == null) {
						return;
					}
					if (c.Name == "") {
						c = c.Parent;
					}
					// The move table applies only when no "<name>.EnterKey" macro block exists.
					if (!this.analyze(c.Name + ".EnterKey")) {
						this.focusMove(c);
					}
				}
			}
			catch (Exception err) {
				throw err;
			}
		}
	}
}
