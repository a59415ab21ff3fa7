using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CalriRen.Components.FocusEvent;
using CalriRen.Controls;
using CalriRen.cls.Component;

namespace CalriRenExample {
	/// <summary>
	/// CalriRen の使用例。フォームの各部分が一つずつクラスを使う。
	/// </summary>
	static class Program {
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.Run(new FormExample());
		}
	}



	class FormExample : Form {
		private cFocusEvent focusEvent = new cFocusEvent();
		private FocusControl focusControl;
		private FocusAutoControl focusAuto;
		private ControlExtension ces = new ControlExtension();
		private WebConfigMgr config = new WebConfigMgr();

		private Label lblEvState, lblEvHistory, lblFcStatus, lblSettings;
		private ListBox lstMacro;
		private Panel pnlAuto;
		private DrawKit2 drawKit;



		public FormExample() {
			Name = "FormExample";
			StartPosition = FormStartPosition.Manual;
			Location = new Point(0, 0);
			ClientSize = new Size(1240, 720);
			KeyPreview = true; // FocusControl は Form の KeyDown で Enter を受ける

			// cFocusEvent: Enter / Shift+Enter の順番、IN/OUT、ボタンで戻る、履歴
			GroupBox grpEv = AddGroup("cFocusEvent", 10, 10, 390, 190);
			AddField(grpEv, "Ev1", "Code", 25);
			AddField(grpEv, "Ev2", "Name", 55);
			AddField(grpEv, "Ev3", "Note", 85);
			Button btnEvBack = AddButton(grpEv, "btnEvBack", "Back", 260, 22);
			btnEvBack.Click += (s, e) => lblEvHistory.Text = "history: " + string.Join(",", focusEvent.GetFocusHistoryName());
			lblEvState = AddLabel(grpEv, "lblEvState", "", 10, 120, 370);
			lblEvHistory = AddLabel(grpEv, "lblEvHistory", "", 10, 145, 370);
			lblEvHistory.Height = 40;
			focusEvent.FocusMoveDirection = new string[] { "txtEv1", "txtEv2", "txtEv3" };
			focusEvent.ButtonClickFocusBack = true;
			focusEvent.FocusBackBtnCtrlName = new string[] { "btnEvBack" };
			focusEvent.SetParentForm += (s, e) => e.Form = this;
			focusEvent.OnFocusChange += focusEvent_OnFocusChange;

			// FocusControl: App.config の FocusMove と macro
			GroupBox grpFc = AddGroup("FocusControl", 10, 210, 390, 250);
			AddField(grpFc, "FcCode", "Code (1)", 25);
			AddField(grpFc, "FcName", "Name", 55);
			CheckBox chkFcMember = new CheckBox();
			chkFcMember.Name = "chkFcMember";
			chkFcMember.Text = "Member";
			chkFcMember.Location = new Point(90, 85);
			grpFc.Controls.Add(chkFcMember);
			AddLabel(grpFc, "lblCustomer", "Customer", 10, 115, 80);
			AddLabel(grpFc, "lblCustomer_cat", "", 90, 115, 200).BorderStyle = BorderStyle.FixedSingle;
			lblFcStatus = AddLabel(grpFc, "lblFcStatus", "", 10, 140, 370);
			lstMacro = new ListBox();
			lstMacro.Name = "lstMacro";
			lstMacro.TabStop = false;
			lstMacro.SetBounds(10, 165, 370, 75);
			grpFc.Controls.Add(lstMacro);

			// FocusAutoControl: TabIndex 順、GroupBox とボタンは飛ばす
			GroupBox grpAuto = AddGroup("FocusAutoControl", 10, 470, 390, 200);
			pnlAuto = new Panel();
			pnlAuto.Name = "pnlAuto";
			pnlAuto.Dock = DockStyle.Fill;
			grpAuto.Controls.Add(pnlAuto);
			AddField(pnlAuto, "Auto1", "Item", 5);
			AddField(pnlAuto, "Auto2", "Count", 35);
			ComboBox cboAuto = new ComboBox();
			cboAuto.Name = "cboAuto";
			cboAuto.DropDownStyle = ComboBoxStyle.DropDownList;
			cboAuto.Items.AddRange(new object[] { "A", "B", "C" });
			cboAuto.SetBounds(90, 65, 150, 20);
			pnlAuto.Controls.Add(cboAuto);
			GroupBox grpAutoPay = AddGroup("Pay", 250, 0, 125, 90);
			pnlAuto.Controls.Add(grpAutoPay);
			AddRadio(grpAutoPay, "rdoAutoCash", "Cash", 20).Checked = true;
			AddRadio(grpAutoPay, "rdoAutoCard", "Card", 50);
			AddField(pnlAuto, "Auto3", "Memo", 95).Tag = "ENTERMOVE(txtAuto2)";
			AddButton(pnlAuto, "btnAutoOk", "OK", 260, 95);
			for (int i = 0; i < pnlAuto.Controls.Count; i++) {
				pnlAuto.Controls[i].TabIndex = i;
			}

			// WebConfigMgr: 設定を DataSet で
			lblSettings = AddLabel(this, "lblSettings", "", 10, 675, 390);
			lblSettings.Height = 40;
			AddLabel(this, "lblTitle_cat", "", 410, 675, 300);

			// DrawKit2: 自分で描いた図面を表示する
			drawKit = new DrawKit2();
			drawKit.Name = "drawKit";
			drawKit.SetBounds(410, 10, 820, 655);
			Controls.Add(drawKit);
			AddButton(this, "btnDock", "Menu left", 720, 672).Click += (s, e) => {
				drawKit.Menu_Dock = drawKit.Menu_Dock == DrawKit2.MENU_DOCK.Top ? DrawKit2.MENU_DOCK.Left : DrawKit2.MENU_DOCK.Top;
				((Button)s).Text = drawKit.Menu_Dock == DrawKit2.MENU_DOCK.Top ? "Menu left" : "Menu top";
			};
			AddButton(this, "btnLineUp", "Up", 850, 672).Click += (s, e) => drawKit.ScaleMove(DrawKit2.MOVE_DIREC.Up);
			AddButton(this, "btnLineDown", "Down", 940, 672).Click += (s, e) => drawKit.ScaleMove(DrawKit2.MOVE_DIREC.Down);
			AddButton(this, "btnLineLeft", "Left", 1030, 672).Click += (s, e) => drawKit.ScaleMove(DrawKit2.MOVE_DIREC.Left);
			AddButton(this, "btnLineRight", "Right", 1120, 672).Click += (s, e) => drawKit.ScaleMove(DrawKit2.MOVE_DIREC.Right);

			// 部品を組んでから、フォーカス制御を宣言する
			focusControl = new FocusControl(this);
			focusControl.setFocusColorChange(typeof(TextBox), Color.White, Color.SteelBlue, "txt", "lbl");
			focusControl.setFocusColorChange(typeof(CheckBox), Color.Black, Color.Khaki);
			focusControl.commandAnalyze += focusControl_commandAnalyze;
			focusAuto = new FocusAutoControl(pnlAuto);
			ces.initControlAnalize(this);
			focusControl.controlTextInDataSet(config.GetDataSet());
			lblSettings.Text = "WebConfigMgr FocusMove: " + config.GetKeyValue("FocusMove")
				+ "\r\nControlExtension: " + ces.getControls.Length + " controls";
			Load += (s, e) => drawKit.LoadStream("sample", MakeDrawing());
		}



		/// <summary>
		/// OnFocusChange: 入った欄を色付けし、IN/OUT を表示する
		/// </summary>
		private void focusEvent_OnFocusChange(object sender, FocusEventArgs e) {
			Control c = e.TargetControl as Control;
			lblEvState.Text = e.FocusInOut + " " + c.Name;
			if (Array.IndexOf(focusEvent.FocusMoveDirection, c.Name) >= 0) {
				c.BackColor = e.FocusInOut == FOCUS_TYPE.IN ? Color.Khaki : SystemColors.Window;
			}
		}



		/// <summary>
		/// マクロの各行を受けて実行する
		/// </summary>
		private void focusControl_commandAnalyze(object sender, EventArgs e) {
			string cmd = sender.ToString();
			lstMacro.Items.Add(cmd);
			lstMacro.TopIndex = lstMacro.Items.Count - 1;
			if (cmd.StartsWith("status ")) {
				lblFcStatus.Text = cmd.Substring(7);
			}
			if (cmd.StartsWith("focus ")) {
				ces.GetControlNameByObject(cmd.Substring(6)).Focus();
			}
			if (cmd == "lookup") {
				Hashtable hs = new Hashtable();
				hs["Customer"] = ces.GetControlNameByObject("txtFcCode").Text == "1" ? "Yamada Taro" : "(none)";
				focusControl.controlTextInHash(hs);
			}
		}



		/// <summary>
		/// 縦長の図面(方眼と部屋)を描いて PNG にする
		/// </summary>
		private static byte[] MakeDrawing() {
			using (Bitmap bmp = new Bitmap(600, 800))
			using (Graphics g = Graphics.FromImage(bmp))
			using (MemoryStream ms = new MemoryStream()) {
				g.Clear(Color.White);
				for (int i = 0; i <= 800; i += 50) {
					g.DrawLine(Pens.LightBlue, 0, i, 600, i);
					g.DrawLine(Pens.LightBlue, i, 0, i, 800);
				}
				g.DrawRectangle(new Pen(Color.Black, 6), 50, 50, 500, 700);
				g.DrawLine(new Pen(Color.Black, 4), 50, 400, 550, 400);
				g.DrawLine(new Pen(Color.Black, 4), 300, 400, 300, 750);
				g.DrawString("Plan 1F", new Font(FontFamily.GenericSansSerif, 36), Brushes.Black, 180, 200);
				bmp.Save(ms, ImageFormat.Png);
				return ms.ToArray();
			}
		}



		private GroupBox AddGroup(string text, int x, int y, int w, int h) {
			GroupBox g = new GroupBox();
			g.Name = "grp" + text;
			g.Text = text;
			g.SetBounds(x, y, w, h);
			Controls.Add(g);
			return g;
		}

		/// <summary>
		/// 見出し lblXxx と入力欄 txtXxx の組(FocusControl は見出しを色付けする)
		/// </summary>
		private TextBox AddField(Control parent, string name, string caption, int y) {
			AddLabel(parent, "lbl" + name, caption, 10, y + 3, 75);
			TextBox t = new TextBox();
			t.Name = "txt" + name;
			t.SetBounds(90, y, 150, 20);
			parent.Controls.Add(t);
			return t;
		}

		private Label AddLabel(Control parent, string name, string text, int x, int y, int w) {
			Label l = new Label();
			l.Name = name;
			l.Text = text;
			l.SetBounds(x, y, w, 20);
			parent.Controls.Add(l);
			return l;
		}

		private Button AddButton(Control parent, string name, string text, int x, int y) {
			Button b = new Button();
			b.Name = name;
			b.Text = text;
			b.SetBounds(x, y, 85, 25);
			parent.Controls.Add(b);
			return b;
		}

		private RadioButton AddRadio(Control parent, string name, string text, int y) {
			RadioButton r = new RadioButton();
			r.Name = name;
			r.Text = text;
			r.SetBounds(10, y, 100, 24);
			parent.Controls.Add(r);
			return r;
		}
	}
}
