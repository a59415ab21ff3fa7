/*
 * Finds the controls of a parent form and hooks their focus, key, enabled-state and button-click
 * events, and keeps a history of focus moves. The constructor starts a 100 ms timer. On its first
 * tick the timer turns itself off, asks the SetParentForm handler for the form and walks the
 * form's control tree once. Enter and Shift+Enter then move focus forward or back along the
 * FocusMoveDirection names, with Shift state shared across all controls. Each GotFocus adds to a
 * bounded history that GetBeforeFocus reads, and each focus in or out is raised as OnFocusChange.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace CalriRen.Components.FocusEvent {
    public class cFocusEvent : Component {
        #region private属性
        /// <summary>
        /// Runs only once: the first tick disables it and nothing shown turns it back on, so
        /// controls added to the form later are never hooked.
        /// </summary>
        private Timer _tm = null;
        /// <summary>
        /// Holds every hooked control in depth-first order, each container after its own children;
        /// name lookups and GetBindControl search it in that order.
        /// </summary>
        private List<Control> _lAllComponet = new List<Control>(); // 全コントロール格納
        /// <summary>
        /// Shared by all hooked controls, so Shift held down in one control still counts when Enter
        /// reaches another.
        /// </summary>
        private bool _ShiftPress = false;  // Shiftキーの状態
        /// <summary>
        /// Newest entry last; the last entry is normally the control that currently has focus.
        /// </summary>
        private List<Control> _lHistory = new List<Control>(); // Focus移動履歴
        private List<string> _lFuncHistory = new List<string>();
        #endregion
        /// <summary>
        /// Walks stack frames 1 to 99 above this method and skips focus-plumbing frames. Any frame
        /// whose lookup throws is skipped by the empty catch, so the result lists the calling
        /// method names, nearest first, each with 関数 appended.
        /// </summary>
        public string[] GetFuncHIstory() {
            List<string> ls = new List<string>();
            for (int i = 1; i < 100; i++) {
                try {
                    string Func = new StackFrame(i).GetMethod().Name;
                    if (Func == "Invoke") continue;
                    if (Func == "WmSetFocus") continue;
                    if (Func == "WndProc") continue;
                    if (Func == "DebuggableCallback") continue;
                    if (Func == "FocusInternal") continue;
                    if (Func == "SetFocus") continue;
                    if (Func == "Focus") continue;
                    if (Func == "FocusActiveControlInternal") continue;
                    if (Func == "set_Active") continue;
                    if (Func == "WmActive") continue;
                    // Drops any method whose name starts with "On", such as OnClick or OnGotFocus.
                    if (Func.IndexOf("On") == 0) continue;
                    ls.Add(Func + "関数");
                } catch { }
            }
            return ls.ToArray();
        }
        #region public属性
        /// <summary>
        /// Enable変更後に発生
        /// </summary>
        [Description("Enable変更後に発生")]
        public event EventHandler EnableChanged;
        /// <summary>
        /// フォーカスが移動した場合に発生
        /// </summary>
        /// <remarks>
        /// 前に制御していたコントロールの情報を含む
        /// </remarks>
        [Description("フォーカスが移動した場合に発生")]
        public event FocusEventHandler OnFocusChange;
        /// <summary>
        /// 親フォームを設定します。e.Form = this;を記述してください。
        /// </summary>
        [Description("親フォームを設定します。e.Form = this;を記述してください。")]
        public event FocusEventParentHandler SetParentForm;
        /// <summary>
        /// Shift+Enterでフォーカスを戻す
        /// </summary>
        [Category("_専用")]
        [Description("Shift+Enterでフォーカスを戻す")]
        [DefaultValue(true)]
        public bool Shiftback {
            get { return _ShiftBack; }
            set { _ShiftBack = value ; }
        }
        /// <summary>
        /// ボタンクリック時に一つ前のコントロールにフォーカスを戻す
        /// </summary>
        [Category("_専用")]
        [Description("ボタンクリック時に一つ前のコントロールにフォーカスを戻す")]
        [DefaultValue(false)]
        public bool ButtonClickFocusBack {
            get { return _ButtonClickFocusBack; }
            set { _ButtonClickFocusBack = value; }
        }
        /// <summary>
        /// Enterキーでフォーカスを制御する
        /// </summary>
        [Category("_専用")]
        [Description("Enterキーでフォーカスを制御する")]
        [DefaultValue(true)]
        public bool EnterMove {
            get { return _EnterMove; }
            set { _EnterMove = value; }
        }
        /// <summary>
        /// フォーカスの移動順にコンポーネント名を記述
        /// </summary>
        [Category("_専用")]
        [Description("フォーカスの移動順にコンポーネント名を記述")]
        public string[] FocusMoveDirection {
            get{return _FocusMoveDirection; }
            set{_FocusMoveDirection = value; }
        }
        private string[] _FocusMoveDirection;
        /// <summary>
        /// ボタンクリック時にフォーカスを前のコントロールに戻す。未指定時全ボタン。ボタン名を列挙
        /// </summary>
        [Category("_専用")]
        [Description("ボタンクリック時にフォーカスを前のコントロールに戻す。未指定時全ボタン。ボタン名を列挙")]
        public string[] FocusBackBtnCtrlName {
            get{
                return _FocusBackButtonControlName;
            }
            set{
                _FocusBackButtonControlName = value;
            }
        }
        #endregion

        #region private属性
        private bool _ShiftBack = true;
        private bool _EnterMove = true;
        #endregion

        #region 変数
        private bool _ButtonClickFocusBack = false;
        private string[] _FocusBackButtonControlName;
        #endregion

        #region Construct
        /// <summary>
        /// The component only works if SetParentForm has a handler by the time the first tick
        /// fires.
        /// </summary>
        public cFocusEvent() {
            if (!DesignMode) {
                _tm = new Timer();
                _tm.Interval = 100;
                _tm.Enabled = true;
                _tm.Tick += new EventHandler(_tm_Tick);
            }
        }
        #endregion

        #region _tm_Tick / GetControl
        void _tm_Tick(object sender, EventArgs e) {
            // Disabled before any work, so a slow handler or a thrown error cannot cause a second
            // walk and duplicate event hookups.
            _tm.Enabled = false;
            try {
                if (!DesignMode){
                    if (SetParentForm != null){
                        FocusEventParentArgs fepArgs = new FocusEventParentArgs();
                        SetParentForm(this, fepArgs);
                        _lAllComponet.Clear();
                        GetControl(fepArgs.Form);
                        
                        // The control that already had focus got its GotFocus before the hookup,
                        // so IN is raised for it here. It is not added to the history.
                        foreach(Control c in _lAllComponet){
                            if (c.Focused) {
                                FocusEventRoutine(c, FOCUS_TYPE.IN);
                                break;
                            }
                        }

                    } else {
                        // This exception is swallowed by the catch below, so with no handler the
                        // component silently does nothing.
                        throw new Exception("SetParentFormイベントで親フォームを指定してください");
                    }
                }
            } catch{}
        }

        /// <summary>
        /// Recurses into any control that has children, so containers are hooked as a whole by
        /// their own recursive call. Example: Form &gt; Panel &gt; TextBox adds TextBox, then
        /// Panel, then Form.
        /// </summary>
        private void GetControl(Control fc) {
            foreach (Control c in fc.Controls) {
                if (c.Controls.Count > 0) { GetControl(c); continue; }
                _lAllComponet.Add(c);
                
                c.GotFocus += new EventHandler(c_GotFocus);
                c.LostFocus += new EventHandler(c_LostFocus);
                c.KeyDown += new KeyEventHandler(c_KeyDown);
                c.KeyUp += new KeyEventHandler(c_KeyUp);
                c.EnabledChanged += new EventHandler(c_EnabledChanged);
                if (c is Button) c.Click += new EventHandler(c_Click);
            }
            _lAllComponet.Add(fc);
            fc.KeyUp += new KeyEventHandler(c_KeyUp);
            fc.KeyDown += new KeyEventHandler(c_KeyDown);
            fc.GotFocus += new EventHandler(c_GotFocus);
            fc.LostFocus += new EventHandler(c_LostFocus);
            fc.EnabledChanged += new EventHandler(c_EnabledChanged);
            if (fc is Button) fc.Click += new EventHandler(c_Click);
        }
        #endregion

        #region 各コントロールイベント

        /// <summary>
        /// Returns focus to the latest non-button control before the clicked one. A null
        /// FocusBackBtnCtrlName lets every button do this.
        /// </summary>
        private void c_Click(object sender, EventArgs e) {
            if (!_ButtonClickFocusBack) return;
            if (_FocusBackButtonControlName != null && !_FocusBackButtonControlName.Contains((sender as Control).Name)) return;
            if(this.GetBeforeFocus(1, false) != null) this.GetBeforeFocus(1, false).Focus();

        }

        void c_EnabledChanged(object sender, EventArgs e) {
            if (EnableChanged != null) EnableChanged(sender, e);
        }

        void c_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.ShiftKey) _ShiftPress = false;
        }

        void c_KeyDown(object sender, KeyEventArgs e) {
            // Shift+Enter with Shiftback off matches neither branch, so Enter does nothing.
            if (e.KeyCode == Keys.Return && !_ShiftPress) {
                NextFocus((sender as Control).Name);
            }
            if (e.KeyCode == Keys.Return && _ShiftPress && _ShiftBack) {
                BackFocus((sender as Control).Name);
            }
            // Set after the Enter checks, so only a Shift already held before Enter counts.
            if (e.KeyCode == Keys.ShiftKey) _ShiftPress = true;
        }

        protected virtual void c_LostFocus(object sender, EventArgs e) {
            FocusEventRoutine(sender, FOCUS_TYPE.OUT);
        }

        /// <summary>
        /// History is updated first, so OnFocusChange handlers can already read this control as the
        /// newest history entry.
        /// </summary>
        protected virtual void c_GotFocus(object sender, EventArgs e) {
            HistoryAdd(sender);
            FocusEventRoutine(sender, FOCUS_TYPE.IN);
        }

        #endregion

        #region GetBeforeFocus/HistoryAdd
        /// <summary>
        /// 一つ前のフォーカスコントロールを返します
        /// </summary>
        public Control GetBeforeFocus(int BeforeCount, bool IsButton) {
            // Starts at Count-2 to skip the current control and walks back. Each eligible entry
            // uses up one of BeforeCount. With history [A, Btn, B, C] and IsButton false, a count
            // of 1 gives B and a count of 2 skips Btn and gives A. It returns null if history is
            // too short, and 0 behaves like 1.
            int ct = BeforeCount;  // 前のコントロールの位置検索
            Control cobj = null;
            for (int i = _lHistory.Count - 2; 0 <= i; i--) {
                if (IsButton || !(_lHistory[i] is Button)) {
                    ct--;
                    if (ct <= 0) {
                        cobj = _lHistory[i];
                        break;
                    }
                }
            }
            return cobj;
        }
        private void HistoryAdd(object sender) {
            // Once the list reaches 101 entries, one oldest entry is removed before each add: with
            // Count 101 the loop runs once, so size stays at 101.
            if (_lHistory.Count > 100) {
                for (int i = 99; i < _lHistory.Count; i++) {
                    _lHistory.RemoveAt(0);
                }
            }
            _lHistory.Add(sender as Control);
        }

        [Description("フォーカス移動履歴の取得")]
        public string[] GetFocusHistoryName() {
            List<string> s = new List<string>();
            foreach (Control c in _lHistory) {
                s.Add(c.Name.ToString());
            }
            return s.ToArray();
        }
        #endregion

        #region NextFocus / BackFocus
        /// <summary>
        /// 次のコントロールにフォーカスを移動
        /// </summary>
        /// <param name="ControlName">直前のコントロール名</param>
        void NextFocus(string ControlName) {
            // EnterMove off also turns off Shift+Enter, because BackFocus checks it too.
            if (!EnterMove) return;
            if (_FocusMoveDirection != null) {
                for (int i = 0; i < _FocusMoveDirection.Length; i++) {
                    // Names match an entry exactly, so "txt1" does not match "txt10" and a control
                    // with no name matches none. The first matching entry wins, and the last entry
                    // has no successor, so focus does not wrap around.
                    if (_FocusMoveDirection[i] == ControlName && i < _FocusMoveDirection.Length-1) {
                        // If the next name matches no control, or matches only unchecked radio
                        // buttons, the loop stops and focus stays where it is. No further entry is
                        // tried.
                        foreach (Control c in _lAllComponet) {
                            if (_FocusMoveDirection[i+1] == c.Name) {
                                if (!(c is RadioButton) || (c as RadioButton).Checked) {
                                    c.Focus();
                                    return;
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 前のコントロールにフォーカスを戻す
        /// </summary>
        /// <param name="ControlName">直前のコントロール名</param>
        void BackFocus(string ControlName) {
            if (!EnterMove) return;
            if (_FocusMoveDirection != null) {
                // Searches from the end, so when a name is listed twice its last position decides
                // the predecessor. The first entry has no predecessor.
                for (int i = _FocusMoveDirection.Length-1; i >=0 ; i--) {
                    if (_FocusMoveDirection[i] == ControlName && i > 0) {
                        foreach (Control c in _lAllComponet) {
                            if (_FocusMoveDirection[i-1] == c.Name) {
                                // An unchecked radio button is never focused. Example: with [txtA,
                                // rb1, txtB], Shift+Enter in txtB does nothing unless rb1 is
                                // checked.
                                if (!(c is RadioButton) || (c as RadioButton).Checked) {
                                    c.Focus();
                                    return;
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }
        #endregion

        #region FocusEventRoutine GetBindControl
        /// <summary>
        /// OnFocusChangeイベントを発動
        /// </summary>
        void FocusEventRoutine(object sender, FOCUS_TYPE ft) {
            // A new args object is built for each event, and its bind control is looked up again
            // each time.
            FocusEventArgs fe = new FocusEventArgs();
            fe.FocusInOut = ft;
            fe.TargetControl = sender;
            fe.BindControl = GetBindControl(sender);
            if (OnFocusChange != null) OnFocusChange(this, fe);
        }

        /// <summary>
        /// 対となるコントロールを返します（簡易専用用）
        /// </summary>
        private object GetBindControl(object fc) {
            foreach (Control c in _lAllComponet) {
                // Uses a substring match on the Tag text, and the first control in list order
                // wins. Example: a Tag of "txtCode" matches when a control named "txtCode" or just
                // "txt" gets focus.
                if (c.Tag != null && c.Tag.ToString().IndexOf((fc as Control).Name) >= 0) {
                    return c;
                }
            }
            return null;
        }
        #endregion

        #region デリゲート
        public delegate void FocusEventHandler(object sender, FocusEventArgs e);
        public delegate void FocusEventParentHandler(object sender, FocusEventParentArgs e);
        #endregion

        #region コンポーネント
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// デザイナによって生成された処理です。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }

    /// <summary>
    /// 親フォーム
    /// </summary>
    public class FocusEventParentArgs {
        /// <summary>
        /// 親フォーム
        /// </summary>
        public Control Form;
    }

    /// <summary>
    /// フォーカスイベント引数
    /// </summary>
    public class FocusEventArgs {
        /// <summary>
        /// フォーカス
        /// </summary>
        public FOCUS_TYPE FocusInOut;
        /// <summary>
        /// The control whose focus event fired, or the already-focused control on the first tick.
        /// </summary>
        public object TargetControl;
        /// <summary>
        /// The control whose Tag text contains the target's name, or null if none does.
        /// </summary>
        public object BindControl;
    }

    /// <summary>
    /// IN comes from GotFocus and the first-tick check; OUT comes from LostFocus.
    /// </summary>
    public enum FOCUS_TYPE { IN, OUT, }
}
