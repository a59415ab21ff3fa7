/*
 * Drives Enter-key focus movement and focus highlighting across a control tree. Construction or
 * TargetControl walks the tree once, registering focusable controls in TabIndex order and hooking
 * KeyDown, GotFocus, LostFocus and EnabledChanged on each; FreeControl unhooks them. Enter and
 * Shift+Enter call FocusNext or FocusPrev, which rebuild the list of enabled, non-button targets
 * and move focus, optionally redirected by Tag text. The focus handlers record a capped history
 * with caller names, paint the focused control in TargetBackColor and restore the color saved at
 * registration when focus leaves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace CalriRen.Controls {
	public class FocusAutoControl {

		#region 変数宣言
		Control MainControl;

		private Control activeControl;

		/// <summary>
		/// ControlTabSort holds every registered control in tab order. ControlFocusSet rebuilds
		/// ControlTabSortTarget from it before each Enter-key move, keeping only the enabled
		/// controls whose type name is not matched as a button.
		/// </summary>
		List<Control> ControlTabSort = new List<Control>();
		List<Control> ControlTabSortTarget = new List<Control>();

		Color BeforeBackColor = Color.Empty;
		Color BeforeForeColor = Color.Empty;



		/// <summary>Enterキーによる遷移中(コンボボックスをドロップダウンする)</summary>
		private bool comboDownControl = false;

		/// <summary>更新ボタンや取消ボタンをループOKにする　</summary>
		private bool _ButtonLoop = true;

		/// <summary>どのコントロールにフォーカスが遷移しても同じ色に変更する為の色</summary>
		private Color _TargetBackColor = Color.LightSteelBlue;

		/// <summary>フォーカス遷移したコントロールの色を、遷移時の色から RegisterTargetBackColor色へ、抜ける時に遷移時の色へ戻すのですが、Enableプロパティがfalseにされると、色が灰色へ戻るので、Enabled=trueになったときに元の色へ戻す為に利用。</summary>
		private Hashtable _EnableBackColor = new Hashtable();


		/// <summary>当初コントロールの色</summary>
		private Hashtable OrigBackColor = new Hashtable();

		/// <summary>当初文字色</summary>
		private Hashtable OrigForeColor = new Hashtable();

		/// <summary>フォーカスコントローラーが色指定しないコントロールには "noChange"を拠与</summary>
		private Hashtable NoChange = new Hashtable();

		/// <summary>
		/// These lists run in parallel: entry i of FocusHistoryCallFunc is the caller chain that
		/// moved focus to the control named in entry i of FocusHistory. FocusAutoControl_Enter adds
		/// to and trims both together so the indexes stay aligned.
		/// </summary>
		private List<string> FocusHistory = new List<string>();
		private List<string> FocusHistoryCallFunc = new List<string>();
		#endregion



		/// <summary>
		/// フォーカスコントローラー
		/// </summary>
		public FocusAutoControl() {
			
		}



		/// <summary>
		/// フォーカスコントローラー
		/// </summary>
		/// <param name="c">対象コントロール</param>
		public FocusAutoControl(Control c) {
			// Registration happens immediately, so the controls under c must already exist when
			// this constructor runs.
			TargetControl(c);
		}





		#region "プロパティ"

		/// <summary>
		/// 更新ボタンや取消ボタンをループOKにする　
		/// </summary>
		public bool ButtonLoop {
			get { return this._ButtonLoop; }
			set { this._ButtonLoop = value; }
		}



		/// <summary>
		/// フォーカスが移ったコントロールに移る色の色
		/// </summary>
		public Color TargetBackColor {
			get { return this._TargetBackColor; }
			set { this._TargetBackColor = value; }
		}



		/// <summary>
		/// フォーカス遷移履歴コール元情報
		/// </summary>
		public List<string> GetFocusMoveInfomation {
			get {
				List<string> al = new List<string>();
				for (int i = 0 ; i < FocusHistory.Count ; i++) {
					// Each line joins the caller chain with the control name; a chain of two
					// callers gives "A関数 => B関数 => txtCode のフォーカス".
					al.Add(FocusHistoryCallFunc[i] + FocusHistory[i] + " のフォーカス");
				}
				return al;
			}
		}



		/// <summary>
		/// フォーカス遷移履歴個数
		/// </summary>
		public int FocusHistoryCount {
			get {
				return FocusHistory.Count;
			}
		}
		#endregion





		#region メソッド


		/// <summary>
		/// フォーカス遷移を、リストの最後から、何個戻したかを、コントロール名で返す。
		/// BackStep = 0 は現在、 BackStep=1は、1つ前の遷移。
		/// </summary>
		/// <param name="BackStep"></param>
		/// <returns></returns>
		public string GetFocusHistoryBack(int BackStep) {
			// Counts back from the newest entry. With 5 entries, BackStep 0 reads index 4 and
			// BackStep 1 reads index 3. A BackStep of 5 or more, or a negative one, falls outside
			// the list and the List indexer throws ArgumentOutOfRangeException.
			return FocusHistory[FocusHistory.Count - 1 - BackStep];
		}



		/// <summary>
		/// コントロールをフォーカスコントローラーの対象にします。
		/// </summary>
		/// <param name="c">対象コントロール</param>
		public void TargetControl(Control c) {
			// The collection pass registers controls under whatever Name they have, including an
			// empty one, so the renaming loop below has to run after it.
			GetAllControlsTabSort(c);

			foreach (Control c2 in ControlTabSort) {
				if (c2.Name == "" || c2.Name == null) {
					// Unnamed controls get a name built from their position: Top 12 and Left 40
					// give "1240". The colors are saved again under this name because the
					// collection pass saved them under the empty name, and the name-keyed handlers
					// would otherwise find nothing.
					c2.Name = c2.Top.ToString() + c2.Left.ToString();
					OrigBackColor[c2.Name] = c2.BackColor;
					OrigForeColor[c2.Name] = c2.ForeColor;
				}
			}
		}



		/// <summary>
		/// 対象コントロールを削除し、フォーカスコントローラーを解除します。
		/// </summary>
		public void FreeControl() {
			// Only the handlers are removed. The saved color tables, the NoChange set and the
			// focus history are kept, and a later TargetControl appends to the emptied list.
			foreach (Control c in ControlTabSort) {
				c.KeyDown -= KeyDown;
				c.GotFocus -= FocusAutoControl_Enter;
				c.LostFocus -= FocusAutoControl_Leave;
				c.EnabledChanged -= FocusAutoControl_EnabledChanged;
			}
			ControlTabSort.Clear();
		}



		/// <summary>
		/// 当初コントロールの色を取得します。
		/// </summary>
		/// <param name="ControlName">コントロール名</param>
		/// <returns>コントロールの色</returns>
		public Color GetControlOriginalBackColor(string ControlName) {
			if (OrigBackColor.Contains(ControlName)) {
				return (Color)OrigBackColor[ControlName];
			} else {
				//当初、disenableだったコントロールの場合、値を持っていない。
				//ただ、そんなコントロールは灰色だろうと仮定する。
				return SystemColors.Control;
			}
		}



		/// <summary>
		/// 当初コントロールの色を取得します。
		/// </summary>
		/// <param name="ControlName">コントロール名</param>
		/// <returns>コントロールの色</returns>
		public Color GetControlOriginalForeColor(string ControlName) {
			if (OrigForeColor.Contains(ControlName)) {
				return (Color)OrigForeColor[ControlName];
			} else {
				//当初、disenableだったコントロールの場合、値を持っていない。
				//ただ、そんなコントロールは灰色だろうと仮定する。
				return SystemColors.Control;
			}
		}



		/// <summary>
		/// コントロールがフォーカスを受けても、当初コントロールの色をセットしなくします。
		/// (一行しか対象にならない筈の、他のコントロールをセットしなくします。
		/// </summary>
		/// <param name="ControlName"></param>
		public void NoChangeControl(string ControlName, bool Change) {
			// Passing false adds the name to NoChange, so FocusAutoControl_Enter skips painting
			// it. Passing true removes it, and removing a name that is not there does nothing.
			if (Change) {
				if (NoChange.Contains(ControlName)) {
					NoChange.Remove(ControlName);
				}
			} else {
				NoChange[ControlName] = "noChange";
			}
		}



		/// <summary>
		/// 引数コントロールに遷移
		/// </summary>
		/// <param name="ControlName"></param>
		public void ControlNextFocus(string ControlName) {
			// Only registered controls are searched, by exact Name, and an unknown name does
			// nothing. FocusNext treats the found control as the one Enter was pressed on, so
			// focus goes to the control after it, not to it.
			foreach (Control c in ControlTabSort) {
				if (c.Name == ControlName) {
					FocusNext(c);
					return;
				}
			}
		}



		/// <summary>
		/// 引数コントロールに遷移
		/// </summary>
		/// <param name="c"></param>
		public void ControlNextFocus(Control c) {
			// As with the name overload, focus moves past c to its successor, and any ENTERMOVE
			// redirection in c's Tag applies.
			FocusNext(c);
		}
		#endregion


		/// <summary>
		/// 制御対象内コントロールを、TabIndex順に並べて登録する
		/// </summary>
		/// <param name="ac">制御が含まれるコントロール</param>
		private void GetAllControlsTabSort(Control ac) {
			MainControl = ac;
			List<Control> remaining = new List<Control>();
			int index = 0;
			int minTabIndex;
			foreach (Control c in ac.Controls) {
				remaining.Add(c);
			}

			// Selection by smallest TabIndex: each pass picks the remaining child with the lowest
			// TabIndex below 1000, handles it and removes it. Siblings are therefore processed in
			// tab order, and a container's descendants are inserted where the container itself
			// would stand.
			while (remaining.Count > 0) {
				minTabIndex = 1000;

				for (int i = 0 ; i < remaining.Count ; i++) {
					if (remaining[i].TabIndex < minTabIndex) {
						minTabIndex = remaining[i].TabIndex;
						index = i;
					}
				}

				// Containers are handled by type name. A type matched against "gradationCalendar"
				// is left out together with its children. One matched against "EasyGrid" is
				// registered as a single stop without descending. Any other container is recursed
				// into.
				if (remaining[index].Controls.Count > 0) {
					bool hitNameControl
					= StringExtention.CompWordInWordArgs(remaining[index].GetType().Name
					 , new string[] { "gradationCalendar" });
					//複合コンポーネントは、除外する
					if (!hitNameControl) {
						bool hitContainerCtrlName = StringExtention.CompWordInWordArgs(remaining[index].GetType().Name
						, new string[] { "EasyGrid" });
						if (!hitContainerCtrlName) {
							GetAllControlsTabSort(remaining[index]);
						} else {
							ControlTabSort.Add(remaining[index]);
							remaining[index].KeyDown += KeyDown;
							remaining[index].GotFocus += FocusAutoControl_Enter;
							remaining[index].LostFocus += FocusAutoControl_Leave;
							remaining[index].EnabledChanged += FocusAutoControl_EnabledChanged;
							OrigBackColor[remaining[index].Name] = remaining[index].BackColor;
							OrigForeColor[remaining[index].Name] = remaining[index].ForeColor;
						}
					}
				} else {
					// A leaf is registered when TabStop is on, or when it is a RadioButton even
					// with TabStop off, so every radio button can be reached with Enter. Other
					// leaves only have their colors saved.
					if (remaining[index].GetType().GetProperty("TabStop") != null) {
						if (remaining[index].TabStop || (!remaining[index].TabStop && remaining[index].GetType().Name == "RadioButton")) {
							ControlTabSort.Add(remaining[index]);
							remaining[index].KeyDown += KeyDown;
							remaining[index].GotFocus += FocusAutoControl_Enter;
							remaining[index].LostFocus += FocusAutoControl_Leave;
							remaining[index].EnabledChanged += FocusAutoControl_EnabledChanged;
							OrigBackColor[remaining[index].Name] = remaining[index].BackColor;
							OrigForeColor[remaining[index].Name] = remaining[index].ForeColor;
						} else {
							//色退避のみ行う。
							//（backcolorは、取得可能だが、foreColorは、取得不能だった為、色退避方法を画一化する）
							OrigBackColor[remaining[index].Name] = remaining[index].BackColor;
							OrigForeColor[remaining[index].Name] = remaining[index].ForeColor;
						}
					}
				}

				remaining.RemoveAt(index);

			}
		}



		/// <summary>
		/// コントロールのEnabledが変わった時にコールされる
		/// </summary>
		/// <param name="sender">送り主のコントロール</param>
		/// <param name="e"></param>
		private void FocusAutoControl_EnabledChanged(object sender, EventArgs e) {
			// Disabling saves the current back color once, keeping an earlier saved value if one
			// exists, and paints SystemColors.Control. Enabling restores the saved value.
			// FocusAutoControl_Enter also overwrites the saved value with the color a control has
			// just before it is highlighted.
			if ((sender as Control).Enabled) {
				if (_EnableBackColor.ContainsKey((sender as Control).Name)) {
					(sender as Control).BackColor = (Color)_EnableBackColor[(sender as Control).Name];
				}
			} else {
					if (!_EnableBackColor.ContainsKey((sender as Control).Name)) {
						_EnableBackColor[(sender as Control).Name] = (sender as Control).BackColor;
					}
					(sender as Control).BackColor = SystemColors.Control;
			}
		}



		/// <summary>
		/// フォーカスがはずれるとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FocusAutoControl_Leave(object sender, EventArgs e) {
			// Grid and button types are never highlighted on entry, so they are skipped here too.
			// Every other control gets back the color saved at registration, whether it is enabled
			// or not.
			bool hitNameControl = StringExtention.CompWordInWordArgs((sender as Control).GetType().Name
				, new string[] { "PreviousEasyGrid", "EasyGrid", "Button" });

			if (!hitNameControl) {
				if (!(sender as Control).Enabled) {
					//使用不可だったら色は殺す。
					(sender as Control).BackColor = (Color)OrigBackColor[(sender as Control).Name];
				} else {
					(sender as Control).BackColor = (Color)OrigBackColor[(sender as Control).Name];
				}
			}

		}




		/// <summary>
		/// フォーカスを受けるとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FocusAutoControl_Enter(object sender, EventArgs e) {
			List<string> StackName = new List<string>();
			// Walks up the call stack from the caller of this handler. It skips the framework's
			// focus and message-dispatch frames and any method whose name starts with "On", and
			// keeps the first three remaining method names. FocusNext is recorded as the class
			// name rather than as a function.
			for (int i = 1 ; i < 1000 ; i++) {
				string fr = new System.Diagnostics.StackFrame(i).GetMethod().Name;
				if (fr == "Invoke" 
					|| fr == "WmSetFocus" 
					|| fr == "WndProc" 
					|| fr == "DebuggableCallback" 
					|| fr == "FocusInternal" 
					|| fr == "SetFocus" 
					|| fr == "Focus" 
					|| fr == "FocusActiveControlInternal" 
					|| fr == "set_Active" 
					|| fr == "WmActive" 
					|| fr.IndexOf("On") == 0
				) {
					continue;
				}
				StackName.Add((fr == "FocusNext" ? "AutoFocusControlクラス" : fr + "関数"));
				if (StackName.Count >= 3) {
					break;
				}
			}

			FocusHistory.Add((sender as Control).Name);
			string callFunc = "";
			foreach (string a in StackName) {
				callFunc += a + " => ";
			}
			FocusHistoryCallFunc.Add(callFunc);

			// Adding first and trimming afterwards keeps at most 255 entries: the 256th add
			// removes the oldest.
			if (FocusHistory.Count > 255) {
				FocusHistory.RemoveAt(0);
				FocusHistoryCallFunc.RemoveAt(0);
			}

			// Highlighting only happens when the control actually holds focus at the moment the
			// event fires.
			if ((sender as Control).Focused) {
				if ((sender as Control).Enabled) {
					_EnableBackColor[(sender as Control).Name] = (sender as Control).BackColor;
					// comboDownControl is true only while KeyDown is running FocusNext or
					// FocusPrev. A combo box therefore opens its list only when reached with Enter
					// or Shift+Enter, not by mouse or Tab.
					if (sender is ComboBox && comboDownControl) {
						if (!((ComboBox)sender).DroppedDown) {
							((ComboBox)sender).DroppedDown = true;
						}
					}
				}

				bool hitNameControl = StringExtention.CompWordInWordArgs((sender as Control).GetType().Name
					, new string[] { "PreviousEasyGrid", "EasyGrid", "Button" });

				// Controls named through NoChangeControl, and grid or button types, keep their own
				// color.
				if (!hitNameControl && !NoChange.Contains((sender as Control).Name)) {
					(sender as Control).BackColor = _TargetBackColor;
				}
			}
		}



		/// <summary>
		/// キータッチ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void KeyDown(object sender, KeyEventArgs e) {
			// The flag is set around the move because the GotFocus handler runs during the Focus()
			// call made by FocusNext or FocusPrev. FocusAutoControl_Enter sees the flag there and
			// can open a combo box. Clearing it straight afterwards keeps later focus changes from
			// doing so.
			if (!e.Shift && e.KeyCode == Keys.Return) {
				comboDownControl = true;
				FocusNext(sender);
				comboDownControl = false;
			}
			if (e.Shift && e.KeyCode == Keys.Return) {
				comboDownControl = true;
				FocusPrev(sender);
				comboDownControl = false;
			}
		}



		/// <summary>
		/// 次へ
		/// </summary>
		/// <param name="sender">コントロール</param>
		private void FocusNext(object sender) {
			// The target list is rebuilt on every move, so controls enabled, disabled or renamed
			// since registration are taken into account.
			ControlFocusSet();

			// 特定の項目の移動
			if ((sender as Control).Tag != null && (sender as Control).Tag.ToString() != "" && (sender as Control).Tag.ToString().ToUpper().IndexOf("ENTERMOVE") >= 0) {
				string tgtNameFocusObj
					= StringExtention.getFuncParam("ENTERMOVE", (sender as Control).Tag.ToString().ToUpper());

				foreach (Control C in ControlTabSortTarget) {
					if (C.Name.ToUpper() == tgtNameFocusObj) {
						C.Focus();
						return;
					}
				}
				return;
			}




			if (ControlTabSortTarget.Count == 0) {
				return;
			}
			// A sender not in the target list leaves p at -1, which the increment turns into 0, so
			// focus goes to the first target.
			int p = -1;
			for (int i = 0 ; i < ControlTabSortTarget.Count ; i++) {
				if ((sender as Control).Name == ControlTabSortTarget[i].Name) {
					p = i;
					break;
				}
			}
			p++;
			int pPre = p;
			if (p < ControlTabSortTarget.Count) {
				// A successor inside a GroupBox is passed over together with the rest of that box.
				// With targets txtA, then rdo1 and rdo2 in one box, then txtB, pressing Enter on
				// txtA lands on txtB. If no later target lies outside the box, focus wraps to the
				// first target.
				if (ControlTabSortTarget[p].Parent.GetType().Name == "GroupBox") {
					string tname = ControlTabSortTarget[p].Parent.Name;
					for (int i = p + 1; i < ControlTabSortTarget.Count; i++) {
						if (tname != ControlTabSortTarget[i].Parent.Name) {
							p = i;
							break;
						}
					}
					if (p == pPre) {
						p = 0;
					}
				}
			} else {
				p = 0;
			}

			StringExtention.CompWordInWordArgs(ControlTabSortTarget[p].GetType().Name
					, new string[] { "Button", "EasyButton" });

			ControlTabSortTarget[p].Focus();

		}



		/// <summary>
		/// 戻る
		/// </summary>
		/// <param name="sender">コントロール</param>
		private void FocusPrev(object sender) {
			ControlFocusSet();

			//FocusPrev(Previous)用、Tagに書かれたら、移動先を指定出来る。
			for (int i = 0 ; i < ControlTabSortTarget.Count ; i++) {
				if (ControlTabSortTarget[i].Tag != null 
					&& ControlTabSortTarget[i].Tag.ToString() != "" 
					&& ControlTabSortTarget[i].Tag.ToString().IndexOf((sender as Control).Name) >= 0) {
					ControlTabSortTarget[i].Focus();
					return;
				}
			}


			if (ControlTabSortTarget.Count == 0) {
				return;
			}
			// A sender not in the list keeps p at 0, which the decrement turns into -1, and that
			// then wraps to the last target.
			int p = 0;
			for (int i = 0 ; i < ControlTabSortTarget.Count ; i++) {
				if ((sender as Control).Name == ControlTabSortTarget[i].Name) {
					p = i;
					break;
				}
			}
			p--;
			int pPre = p;
			if (p >= 0) {
				// Mirrors FocusNext. A predecessor inside a GroupBox is skipped backwards to the
				// nearest earlier target with a different parent name, e.g. from txtB over rdo2
				// and rdo1 to txtA. If there is none, focus wraps to the last target.
				if (ControlTabSortTarget[p].Parent.GetType().Name == "GroupBox") {
					string tname = ControlTabSortTarget[p].Parent.Name;
					for (int i = p - 1; i >= 0; i--) {
						if (i < 0) {
							p = ControlTabSortTarget.Count - 1;
							break;
						}
						if (tname != ControlTabSortTarget[i].Parent.Name) {
							p = i;
							break;
						}
					}
					if (p == pPre) {
						p = ControlTabSortTarget.Count - 1;
					}
				}
			} else {
				p = ControlTabSortTarget.Count - 1;
			}

			StringExtention.CompWordInWordArgs(ControlTabSortTarget[p].GetType().Name
					, new string[] { "Button", "EasyButton" });
			ControlTabSortTarget[p].Focus();
		}



		/// <summary>
		/// コントロールのオブジェクトごと例えば、Button追加等の再調査
		/// </summary>
		private void ControlFocusSet() {
			// Button-type controls stay registered for highlighting but are never Enter-key
			// destinations. Disabled controls are left out until the next rebuild.
			ControlTabSortTarget.Clear();

			foreach (Control c in ControlTabSort) {
				if (
					!StringExtention.CompWordInWordArgs(c.GetType().Name
						, new string[] { "Button", "EasyButton" }) && c.Enabled
				) {
					ControlTabSortTarget.Add(c);
				}
			}
		}
	}
}
