/*
 * Paints a WinForms panel's background in one of several layouts and draws positioned texts on
 * top. The layouts are a flat fill, a vertical gradation, a half gradation with a solid lower
 * half, and title patterns made of bands, slanted edges and lines, all drawn through the device
 * context with a Win32API helper. After the background, OnPaint draws left, center and right
 * header texts, plus a list of texts taken from child Labels or added with TextOut, held in three
 * parallel lists kept aligned by index. Each appearance setter stores its value and calls Refresh,
 * and OnResize paints at once through its own Graphics. When WindowMove is on, mouse down, move
 * and up drag a chosen ancestor control inside its own parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace EasyGrid.Controls
{
    /// <summary>
    /// 指定位置にテキストを表示することができる拡張VBPanel
    /// </summary>
    public class EasyPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Fonts for the header texts. The constructor points all four at this.Font, and LabelOut
        /// reads only their family name, size and style.
        /// </summary>
        private Font _MessageLeftFont;
        private Font _MessageCenterFont;
        private Font _MessageSubFont;
        private Font _MessageRightFont;
        private Color _MessageLeftColor = System.Drawing.Color.Black;
        private Color _MessageCenterColor = System.Drawing.Color.Black;
        private Color _MessageSubColor = System.Drawing.Color.Black;
        private Color _MessageRightColor = System.Drawing.Color.Black;
        /// <summary>
        /// Header texts passed to LabelOut on every paint of the layouts that draw headers. The Sub
        /// text is drawn only by title patterns 1 and 3, in their lower band.
        /// </summary>
        private string _MessageLeft = "";
        private string _MessageCenter = "";
        private string _MessageRight = "";
        private string _MessageSub = "";
        /// <summary>
        /// Parallel lists. Entry i of _Msgout is "x,y,text", and _MsgColor[i] and _MsgFont[i] are
        /// its color and font. Every add and every remove shown here touches all three lists at the
        /// same index. The fonts in _MsgFont are created by this panel, so they are disposed when
        /// replaced and in Dispose.
        /// </summary>
        private List<string> _Msgout = new List<string>();
        private List<Color> _MsgColor = new List<Color>();
        private List<Font> _MsgFont = new List<Font>();

        // 外側ベベルを表示するか
        public bool _BebelTop = false;
        /// <summary>
        /// Assigning these public fields directly neither updates the matching _B offset nor
        /// repaints. The BebelTop through BebelRight setters do both.
        /// </summary>
        public bool _BebelBottom = false;
        public bool _BebelLeft = false;
        public bool _BebelRight = false;

        // ベベルオフセット
        private int _Btop = 0;
        /// <summary>
        /// Each offset is 1 while the matching edge line is on, else 0. Layout code adds _Btop and
        /// _Bleft to start coordinates and subtracts _Bright and _Bbottom from end coordinates.
        /// </summary>
        private int _Bleft = 0;
        private int _Bright = 0;
        private int _Bbottom = 0;

        //' 表示します。
        private DRAW_LAYOUT _DrawLayout = DRAW_LAYOUT.Gradation;

        //' タイトルの描画方向
        public enum DRAW_LAYOUT
        {
            //    ' 通常
            Normal,
            //   ' グラデーション
            Gradation,
            //   ' ビスタ風
            VistaGradation,
            //' タイトルパターン１
            TitlePattern1,
            //' タイトルパターン２
            TitlePattern2,
            //   ' タイトルパターン３
            TitlePattern3,
            //   ' タイトルパターン４
            TitlePattern4
        }

        //' フォント種類
        public enum FONT_KIND
        {
            //   ' 左
            TitleLeft,
            //   '中央
            TitleCenter,
            //   '右
            TitleSub
        }

        //' 背景グラデーション種類
        public enum BACK_GRADATION
        {
            //' 通常方向
            gNormal,
            //' 左から右
            gLeft,
            //' 右から左
            gRight,
            //   ' 中央から左右広がる
            gMiddle
        }

        // 透過率
        private Color _Color1;
        /// <summary>
        /// Color1 and Color2 are the gradation start and end colors in most layouts. Both start as
        /// the BackColor at construction, so the default Gradation layout paints a flat color until
        /// one of them changes.
        /// </summary>
        private Color _Color2;

        // 四角
        private Color _Color3;
        /// <summary>
        /// Color3 is the base or lower fill in the Vista and title layouts, Color4 is used for the
        /// outline lines, and Color5 for the title pattern 2 and 4 accents.
        /// </summary>
        private Color _Color4;
        private Color _Color5;
        private Color _Color6;

        // 外側ベベル色
        private Color _BebelColor;

        // クリック
        private bool _WindowMove = false;

        // WindowMove
        private int _WindowParentCount = 0;
        /// <summary>
        /// The control that a drag moves. OnMouseDown and OnMouseMove read coordinates relative to
        /// its Parent.
        /// </summary>
        private Control _ParentControl = null;
        /// <summary>
        /// The cursor position at mouse down, in the client coordinates of _ParentControl.Parent,
        /// which is the origin that later moves are measured from.
        /// </summary>
        private Point StockPoint = new Point(0, 0);

        // 親Controlを取得
        private Point _WindowPoint;
        /// <summary>
        /// _WindowLock is true from mouse down until mouse up while dragging. _WindowPoint holds
        /// the target's Left and Top taken at mouse down.
        /// </summary>
        private bool _WindowLock = false;

        /// <summary>
        /// Designer container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 外枠ベベルのTOPの表示
        /// </summary>
        public bool BebelTop
        {
            get { return _BebelTop; }
            set
            {
                _BebelTop = value;
                // Turning the edge line on insets the fills of the offset-aware layouts by one
                // pixel on that side, and Refresh repaints at once.
                _Btop = value ? 1 : 0;
                Refresh();
            }
        }
        /// <summary>
        /// 外側ベベルのBotom表示
        /// </summary>
        public bool BebelBottom
        {
            get { return _BebelBottom; }
            set
            {
                _BebelBottom = value;
                _Bbottom = value ? 1 : 0;
                Refresh();
            }
        }
        /// <summary>
        /// 外側ベベルのLeft表示
        /// </summary>
        public bool BebelLeft
        {
            get { return _BebelLeft; }
            set
            {
                _BebelLeft = value;
                _Bleft = value ? 1 : 0;
                Refresh();
            }
        }
        /// <summary>
        /// 外側ベベルのRight表示
        /// </summary>
        public bool BebelRight
        {
            get { return _BebelRight; }
            set
            {
                _BebelRight = value;
                _Bright = value ? 1 : 0;
                Refresh();
            }
        }

        /// <summary>
        /// 外側ベベルの色の取得設定
        /// </summary>
        public Color BebelAColor
        {
            get { return _BebelColor; }
            set
            {
                _BebelColor = value;
                Refresh();
            }
        }

        /// <summary>
        /// Like each appearance setter here, this calls Refresh, which repaints synchronously, so
        /// setting several properties in a row repaints once per assignment.
        /// </summary>
        public Color Color1
        {
            get { return _Color1; }
            set
            {
                _Color1 = value;
                Refresh();
            }
        }
        public Color Color2
        {
            get { return _Color2; }
            set
            {
                _Color2 = value;
                Refresh();
            }
        }
        public Color Color3
        {
            get { return _Color3; }
            set
            {
                _Color3 = value;
                Refresh();
            }
        }
        public Color Color4
        {
            get { return _Color4; }
            set
            {
                _Color4 = value;
                Refresh();
            }
        }
        public Color Color5
        {
            get { return _Color5; }
            set
            {
                _Color5 = value;
                Refresh();
            }
        }
        public Color Color6
        {
            get { return _Color6; }
            set
            {
                _Color6 = value;
                Refresh();
            }
        }
        /// <summary>
        /// 左上に表示するメッセージ(database非対象)
        /// </summary>
        public string MessageLeft
        {
            get { return _MessageLeft; }
            set
            {
                _MessageLeft = value;
                Refresh();
            }
        }
        /// <summary>
        /// 中央に表示するメッセージ(database非対象)
        /// </summary>
        public string MessageCenter
        {
            get { return _MessageCenter; }
            set
            {
                _MessageCenter = value;
                Refresh();
            }
        }
        /// <summary>
        /// 右上に表示するメッセージ(database非対象)
        /// </summary>
        public string MessageRight
        {
            get { return _MessageRight; }
            set
            {
                _MessageRight = value;
                Refresh();
            }
        }
        /// <summary>
        /// サブメッセージ(database非対象)
        /// </summary>
        public string MessageSub
        {
            get { return _MessageSub; }
            set
            {
                _MessageSub = value;
                Refresh();
            }
        }
        /// <summary>
        /// 左上に表示する文字色
        /// </summary>
        public Color MessageLeftColor
        {
            get { return _MessageLeftColor; }
            set
            {
                _MessageLeftColor = value;
                Refresh();
            }
        }
        /// <summary>
        /// 中央に表示する文字色
        /// </summary>
        public Color MessageCenterColor
        {
            get { return _MessageCenterColor; }
            set
            {
                _MessageCenterColor = value;
                Refresh();
            }
        }
        /// <summary>
        /// サブメッセージ文字色
        /// </summary>
        public Color MessageSubColor
        {
            get { return _MessageSubColor; }
            set
            {
                _MessageSubColor = value;
                Refresh();
            }
        }
        /// <summary>
        /// 右上に表示する文字色
        /// </summary>
        public Color MessageRightColor
        {
            get { return _MessageRightColor; }
            set
            {
                _MessageRightColor = value;
                Refresh();
            }
        }
        /// <summary>
        /// 左上に表示する文字フォント
        /// </summary>
        public Font MessageLeftFont
        {
            get { return _MessageLeftFont; }
            set
            {
                _MessageLeftFont = value;
                Refresh();
            }
        }
        /// <summary>
        /// 中央に表示する文字フォント
        /// </summary>
        public Font MessageCenterFont
        {
            get { return _MessageCenterFont; }
            set
            {
                _MessageCenterFont = value;
                Refresh();
            }
        }
        /// <summary>
        /// サブメッセージ文字フォント
        /// </summary>
        public Font MessageSubFont
        {
            get { return _MessageSubFont; }
            set
            {
                _MessageSubFont = value;
                Refresh();
            }
        }
        /// <summary>
        /// 右上に表示する文字フォント
        /// </summary>
        public Font MessageRightFont
        {
            get { return _MessageRightFont; }
            set
            {
                _MessageRightFont = value;
                Refresh();
            }
        }

        /// <summary>
        /// 描画レイアウト
        /// </summary>
        [Category("*表示"), DescriptionAttribute("描画パターン"), DefaultValue(DRAW_LAYOUT.Gradation)]
        public DRAW_LAYOUT DrawLayout
        {
            get { return _DrawLayout; }
            set
            {
                _DrawLayout = value;
                Refresh();
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EasyPanel()
        {
            //' この呼び出しはデザイナで必要です。
            InitializeComponent();
            // Colors 1 to 3 copy BackColor as it is at construction, so a later BackColor change
            // does not reach them.
            _Color1 = this.BackColor;
            _Color2 = this.BackColor;
            _Color3 = this.BackColor;
            // All four header fonts share the panel's Font object at first. Dispose does not free
            // these, only the fonts in _MsgFont.
            _MessageCenterFont = this.Font;
            _MessageLeftFont = this.Font;
            _MessageRightFont = this.Font;
            _MessageSubFont = this.Font;

            // Header text colors start from ForeColor, replacing the Black field initializers.
            _MessageCenterColor = this.ForeColor;
            _MessageSubColor = this.ForeColor;
            _MessageLeftColor = this.ForeColor;
            _MessageRightColor = this.ForeColor;

            GetParent();
        }
        private void GetParent()
        {
            // 動かしたい対象
            if (_WindowMove)
            {
                // Walks up the Parent chain _WindowParentCount times, so a count of 0 moves the
                // panel itself. This only runs while _WindowMove is true, and the constructor call
                // finds it false. Both the WindowMove and the WindowParentCount setters choose the
                // target again.
                this._ParentControl = this;
                for (var wk = 0; wk < _WindowParentCount; wk++)
                {
                    // Parent is read when a setter calls this method, so WindowMove and
                    // WindowParentCount must be set after the panel sits in its container chain. A
                    // null Parent partway up makes the next step throw.
                    this._ParentControl = this._ParentControl.Parent;
                }
            }
        }
        /// <summary>
        /// 親Controlをドラッグして移動するか
        /// </summary>
        public bool WindowMove
        {
            get { return _WindowMove; }
            set
            {
                // Setting this flag also chooses _ParentControl, so a move target exists even when
                // WindowParentCount is never set.
                _WindowMove = value;
                GetParent();
            }
        }
        /// <summary>
        /// 親Controlを移動する時、親の数を指定
        /// </summary>
        public int WindowParentCount
        {
            get { return _WindowParentCount; }
            set
            {
                _WindowParentCount = value;
                // Changing the count while WindowMove is false stores it but leaves _ParentControl
                // as it was, and setting WindowMove later applies the count.
                GetParent();
            }
        }
        /// <summary>
        /// リサイズ
        /// </summary>
        /// <param name="eventargs"></param>
        protected override void OnResize(EventArgs eventargs)
        {
            // Paints with a Graphics from CreateGraphics and a clip rectangle covering the whole
            // control, so the layout is redrawn for the new size during the resize itself.
            // base.OnResize then raises the Resize event.
            using (Graphics g = this.CreateGraphics())
            {
                PaintEventArgs e = new PaintEventArgs(g, new Rectangle(0, 0, this.Width, this.Height));
                OnPaint(e);
            }
            base.OnResize(eventargs);
        }
        /// <summary>
        /// マウスダウンでロックする
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // move
            if (_WindowMove == true)
            {
                // 今の位置
                // マウスを元のformに対し、座標に計算
                this.StockPoint = _ParentControl.Parent.PointToClient(System.Windows.Forms.Cursor.Position);

                // StockPoint and _WindowPoint form the drag origin, and each move adds the
                // cursor's travel since this point to the saved Left and Top. Setting _WindowLock
                // lets OnMouseMove start moving the target.
                this._WindowPoint.X = _ParentControl.Left;
                this._WindowPoint.Y = _ParentControl.Top;
                this._WindowLock = true;
            }
            base.OnMouseDown(e);
        }
        /// <summary>
        /// レンジ判定をして移動
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            // move
            if (_WindowMove == true && _WindowLock == true)
            {
                // 今の位置
                // マウスを元のformに対し、座標に計算
                System.Drawing.Point p;
                // For example, with the target's Left at 50 at mouse down, the cursor at x 200
                // then and now at x 230, the new Left is 50 + 230 - 200 = 80. It is applied only
                // if 80 is strictly between 0 and Parent.Width - this.Width. Each axis is checked
                // on its own, so a drag that runs into one edge still moves along the other.
                p = _ParentControl.Parent.PointToClient(System.Windows.Forms.Cursor.Position);
                // 移動範囲ないにいるか
                if (_WindowPoint.X + p.X - StockPoint.X > 0 && _WindowPoint.X + p.X - StockPoint.X < _ParentControl.Parent.Width - this.Width)
                {
                    _ParentControl.Left = _WindowPoint.X + p.X - StockPoint.X;
                }
                // 移動範囲ないにいるか
                if (_WindowPoint.Y + p.Y - StockPoint.Y > 0 && _WindowPoint.Y + p.Y - StockPoint.Y < _ParentControl.Parent.Height - this.Height)
                {
                    _ParentControl.Top = _WindowPoint.Y + p.Y - StockPoint.Y;
                }
            }
            base.OnMouseMove(e);
        }
        /// <summary>
        /// Move Mouse Up
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // move
            if (_WindowMove == true)
            {
                // Clearing the lock stops OnMouseMove from moving the target until the next mouse
                // down.
                _WindowLock = false;
            }
            base.OnMouseUp(e);
        }
        /// <summary>
        /// コントロールが追加された
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Only Labels whose upper-cased Name lacks "_LB" become painted text, and only at run
            // time. For example, "lblTitle" becomes "LBLTITLE" and is taken, while "name_lb1"
            // becomes "NAME_LB1" and stays an ordinary label.
            if (e.Control is System.Windows.Forms.Label && e.Control.Name.ToUpper().IndexOf("_LB") < 0 && this.DesignMode != true)
            {
                // The handler is attached before the empty-text check, so a label that gets its
                // text later is still recorded through Control_TextChanged.
                e.Control.TextChanged += Control_TextChanged;
                // A label added with empty text stays visible and adds no entry.
                if (e.Control.Text == "") return;
                // The label is hidden so that only the copy painted by MessageOut shows.
                e.Control.Visible = false;
                _MsgColor.Add(e.Control.ForeColor);
                // A new Font is built from the label's family, size and style, so this panel owns
                // the object it later disposes.
                _MsgFont.Add(new Font(e.Control.Font.FontFamily.Name, e.Control.Font.Size, e.Control.Font.Style));
                // The entry stores the label's Left and Top at the moment it is added. Moving the
                // label afterwards does not move the painted text.
                _Msgout.Add(e.Control.Left.ToString() + "," + e.Control.Top.ToString() + "," + e.Control.Text);
            }
        }
        /// <summary>
        /// 変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_TextChanged(System.Object sender, System.EventArgs e)
        {
            // A text change replaces the entry at the label's current position, or appends one
            // when there is none yet; the replaced entry's font is disposed.
            if ((sender as System.Windows.Forms.Label).Name.ToUpper().IndexOf("_LB") < 0)
            {
                (sender as System.Windows.Forms.Label).Visible = false;
                // The match is on the "Left,Top," prefix including the trailing comma, so a label
                // at (10,2) gives "10,2," and does not match an entry "10,20,...". Any two labels
                // at the same position share one slot, and FindIndex takes the first match.
                int no = _Msgout.FindIndex(m => m.StartsWith((sender as System.Windows.Forms.Control).Left.ToString() + "," + (sender as System.Windows.Forms.Control).Top.ToString() + ","));
                if (no >= 0)
                {
                    // The font is disposed before its list slot is removed because the panel
                    // created it.
                    _MsgFont[no].Dispose();
                    _Msgout.RemoveAt(no);
                    _MsgColor.RemoveAt(no);
                    _MsgFont.RemoveAt(no);
                }
                // Unlike OnControlAdded, an empty Text is recorded too, replacing any earlier text
                // at that position. The new entry goes at the end of the lists, so it is painted
                // after earlier entries.
                _MsgColor.Add((sender as System.Windows.Forms.Label).ForeColor);
                _MsgFont.Add(new Font((sender as System.Windows.Forms.Label).Font.FontFamily.Name, (sender as System.Windows.Forms.Label).Font.Size, (sender as System.Windows.Forms.Label).Font.Style));
                _Msgout.Add((sender as System.Windows.Forms.Control).Left.ToString() + "," + (sender as System.Windows.Forms.Control).Top.ToString() + "," + (sender as System.Windows.Forms.Control).Text);
            }
        }
        /// <summary>
        /// テキストのみは指定位置に指定色で指定フォントを表示
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="msg"></param>
        /// <param name="c"></param>
        /// <param name="FontFamilyName"></param>
        /// <param name="size"></param>
        /// <param name="FontStyle"></param>
        public void TextOut(int x, int y, string msg, Color c, String FontFamilyName, float size, FontStyle FontStyle)
        {
            // The position is stored as text and parsed again by MessageOut. msg may contain
            // commas because that split stops at three parts. Each call appends, so two calls with
            // the same x and y paint both texts, while a later label text change at that position
            // replaces the first of them.
            _MsgFont.Add(new Font(FontFamilyName, size, FontStyle));
            _MsgColor.Add(c);
            _Msgout.Add(x.ToString() + "," + y.ToString() + "," + msg);
            Refresh();
        }
        /// <summary>
        /// 重ね描き
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // A zero width or height returns before anything, including the edge lines, is drawn.
            if (Height == 0 | Width == 0) return;
            // The layout checks are separate ifs, but each enum value matches exactly one. Title
            // patterns 1 and 3 do not call MessageOut because TitieBackDraw draws its own texts,
            // so the positioned texts from _Msgout do not appear in those layouts.
            if (_DrawLayout == DRAW_LAYOUT.Normal)
            {
                FillNormal(e);
                MessageOut(e);
            }
            if (_DrawLayout == DRAW_LAYOUT.VistaGradation)
            {
                // Upper half gets a Color1 to Color2 gradation and the lower half solid Color3.
                // For Height 31, Fh is 15, so gradation rows 0 to 14 are drawn and the fill starts
                // at 15. This layout ignores the edge offsets.
                int Fh = this.Height / 2;
                IntPtr hdc;
                // Each helper gets and releases the HDC itself, so the HDC is released here before
                // MessageOut asks for it again. A Graphics with an outstanding HDC cannot hand out
                // another.
                hdc = e.Graphics.GetHdc();
                FillGradation(hdc, 0, 0, this.Width, Fh, _Color1, _Color2, BACK_GRADATION.gNormal);
                WindowsAPI.Win32API.FillRect(hdc, 0, Fh, this.Width, this.Height, Color3, 100);
                e.Graphics.ReleaseHdc();
                MessageOut(e);
            }
            if (_DrawLayout == DRAW_LAYOUT.Gradation)
            {
                FillGradationControl(e, Color1, Color2, BACK_GRADATION.gNormal);
                MessageOut(e);
            }
            if (_DrawLayout == DRAW_LAYOUT.TitlePattern1 | _DrawLayout == DRAW_LAYOUT.TitlePattern3)
            {
                TitieBackDraw(e, Color1, Color2, Color3, _MessageLeft, _MessageCenter, _MessageSub);
            }
            if (_DrawLayout == DRAW_LAYOUT.TitlePattern2)
            {
                Title2Draw(e);
                MessageOut(e);
            }
            if (_DrawLayout == DRAW_LAYOUT.TitlePattern4)
            {
                Title2Draw2(e);
                MessageOut(e);
            }
            // Edge lines are drawn last in every layout, over whatever fill was painted.
            BebelDraw(e);
        }
        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="c"></param>
        private void Title2Draw2(PaintEventArgs c)
        {
            // Pattern 4 draws a Color3 base, a Color1 to Color2 gradation from y 3, and Color4
            // rows near the top and bottom. It then draws a right triangle at the left, filled
            // with Color5 columns and outlined in Color4.
            System.Drawing.Graphics g = null;
            try
            {
                g = c.Graphics;
                IntPtr hdc;
                hdc = g.GetHdc();
                WindowsAPI.Win32API.FillRect(hdc, _Bleft + 0, _Btop + 0, this.Width - _Bright, this.Height - _Bbottom, Color3, 100);
                FillGradation(hdc, _Bleft + 0, _Btop + 3, this.Width - _Bright, this.Height - 3 - _Bright, Color1, Color2, BACK_GRADATION.gNormal);
                WindowsAPI.Win32API.Line(hdc, _Bleft + 0, _Btop + 1, this.Width - _Bright, _Btop + 1, 1, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.Line(hdc, _Bleft + 0, this.Height - 2 - _Bbottom, this.Width - _Bright, this.Height - 2 - _Bbottom, 1, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);

                int wk;
                // With Height 30 and no edge lines, wk runs 0 to 20, and column x = 2 + wk runs
                // from y 4 down to 25 - wk. So column 2 spans rows 4 to 25 and column 22 spans
                // rows 4 to 5, giving a triangle narrowing to the right.
                for (wk = 0; wk < this.Height - _Bbottom - _Btop - 9; wk++)
                {
                    WindowsAPI.Win32API.Line(hdc, _Bleft + 2 + wk, _Btop + 4, _Bleft + 2 + wk, this.Height - _Bbottom - _Btop - 5 - wk, 1, Color5, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                }
                // Outline of the same triangle. With Height 30 the three lines are (2,4)-(2,25),
                // (2,4)-(22,4) and the slanted (2,25)-(22,4), since Height - 10 is 20.
                WindowsAPI.Win32API.Line(hdc, _Bleft + 2, _Btop + 4, _Bleft + 2, this.Height - _Bbottom - _Btop - 5 - 0, 1, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.Line(hdc, _Bleft + 2, _Btop + 4, _Bleft + 2 + this.Height - _Bbottom - _Btop - 10, _Btop + 4, 1, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.Line(hdc, _Bleft + 2, this.Height - _Bbottom - _Btop - 5 - 0, _Bleft + 2 + this.Height - _Bbottom - _Btop - 10, _Btop + 4, 1, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
            }
            finally
            {
                g.ReleaseHdc();
            }
        }
        /// <summary>
        /// ベルバア描画
        /// </summary>
        /// <param name="c"></param>
        private void BebelDraw(PaintEventArgs c)
        {
            if (Height == 0 | Width == 0) return;
            System.Drawing.Graphics g = null;
            try
            {
                g = c.Graphics;
                IntPtr hdc;
                hdc = g.GetHdc();
                if (_BebelTop)
                {
                    // Edge lines use the full control bounds whatever the offsets are: row 0, row
                    // Height-1, column 0 and column Width-1, each one pixel wide in BebelAColor.
                    WindowsAPI.Win32API.Line(hdc, 0, 0, this.Width, 0, 1, BebelAColor, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                }
                if (_BebelBottom)
                {
                    WindowsAPI.Win32API.Line(hdc, 0, this.Height - 1, this.Width, this.Height - 1, 1, BebelAColor, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                }
                if (_BebelLeft)
                {
                    WindowsAPI.Win32API.Line(hdc, 0, 0, 0, this.Height - 1, 1, BebelAColor, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                }
                if (_BebelRight)
                {
                    WindowsAPI.Win32API.Line(hdc, this.Width - 1, 0, this.Width - 1, this.Height - 1, 1, BebelAColor, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                }
            }
            finally
            {
                g.ReleaseHdc();
            }
        }
        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="c"></param>
        private void Title2Draw(System.Windows.Forms.PaintEventArgs c)
        {
            if (Height == 0 | Width == 0) return;
            System.Drawing.Graphics g = null;
            try
            {
                // Pattern 2 draws a Color3 base, a Color1 to Color2 gradation from y 3, and four
                // Color4 rows at 1, 3, Height-4 and Height-2. It then draws a Color5 accent near x
                // 5 whose top and bottom ends shade between Color4 and Color5.
                g = c.Graphics;
                IntPtr hdc;
                hdc = g.GetHdc();
                WindowsAPI.Win32API.FillRect(hdc, _Bleft + 0, _Btop + 0, this.Width - _Bright, this.Height - _Bbottom, Color3, 100);
                FillGradation(hdc, _Bleft + 0, _Btop + 3, this.Width - _Bright, this.Height - 3 - _Bright, Color1, Color2, BACK_GRADATION.gNormal);
                WindowsAPI.Win32API.Line(hdc, _Bleft + 0, _Btop + 1, this.Width - _Bright, _Btop + 1, 1, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.Line(hdc, _Bleft + 0, this.Height - 2 - _Bbottom, this.Width - _Bright, this.Height - 2 - _Bbottom, 1, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.Line(hdc, _Bleft + 0, _Btop + 3, this.Width - _Bright, _Btop + 3, 1, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.Line(hdc, _Bleft + 0, this.Height - 4 - _Bbottom, this.Width - _Bright, this.Height - 4 - _Bbottom, 1, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.FillRect(hdc, _Bleft + 5, _Btop + 0, 10 - _Bright, this.Height - _Bbottom, Color5, 100);
                // With no edge lines, this shades rows 0 to 9 between x 5 and 10 from Color4 to
                // Color5. The next call shades rows Height-10 to Height-1 from Color5 back to
                // Color4.
                FillGradation(hdc, _Bleft + 5, _Btop + 0, 10 - _Bright, 10 - _Bbottom, Color4, Color5, BACK_GRADATION.gNormal);
                FillGradation(hdc, _Bleft + 5, _Btop + this.Height - 10 - _Bright, 10 - _Bbottom, this.Height, Color5, Color4, BACK_GRADATION.gNormal);
            }
            finally
            {
                g.ReleaseHdc();
            }
        }

        private void MessageOut(PaintEventArgs c )
        {
            if (Height == 0 | Width == 0) return;
            System.Drawing.Graphics g = null;
            try
            {
                g = c.Graphics;
                IntPtr hdc;
                hdc = g.GetHdc();
                Point sp;
                // Measures "AA" in the center font to get one line height, then uses it to center
                // all three header texts vertically. For example, Height 30 with a text height of
                // 12 gives Cy 9. The measuring font handle is deleted at once, because LabelOut
                // creates its own for each text.
                IntPtr FontKey = new IntPtr();
                FontKey = WindowsAPI.Win32API.SetFont(hdc, (int)_MessageCenterFont.Size, new StringBuilder(_MessageCenterFont.FontFamily.Name), _MessageCenterFont.Style);
                sp = WindowsAPI.Win32API.getTextSize(hdc, new StringBuilder("AA"));
                WindowsAPI.Win32API.DeleteObject(FontKey);
                // 真ん中にするためのサイズ取得
                int Cy = (this.Height - sp.Y) / 2;

                // 左
                LabelOut(hdc, 10, Cy, this.Width, this.Height, _MessageLeft, "L", _MessageLeftFont, _MessageLeftColor);
                // 中央
                LabelOut(hdc, 0, Cy, this.Width, this.Height, _MessageCenter, "C", _MessageCenterFont, _MessageCenterColor);
                // 右
                LabelOut(hdc, 0, Cy, this.Width - 10, this.Height, _MessageRight, "R", _MessageRightFont, _MessageRightColor);

                // The left text starts at x 10. The center and right texts pass x 0 with the "C"
                // and "R" codes, and the right one ends 10 pixels short of the right edge.
                if (_Msgout.Count > 0)
                {
                    for (int wk = 0; wk < _Msgout.Count; wk++)
                    {
                        // Splitting into at most three parts keeps commas inside the text:
                        // "10,20,a,b" becomes "10", "20" and "a,b". Entries with fewer than three
                        // parts are skipped, and each entry written here starts with two integers
                        // for int.Parse.
                        string[] sk = _Msgout[wk].Split(new char[] { ',' }, 3);
                        if (sk.Length == 3)
                        {
                            Color c2 = this.ForeColor;
                            Font f2 = this.Font;
                            // Falls back to the panel's ForeColor and Font when the color or font
                            // list is shorter than _Msgout. The adds and removes here keep all
                            // three lists the same length.
                            if (_MsgColor.Count > wk)
                            {
                                c2 = _MsgColor[wk];
                            }
                            if (_MsgFont.Count > wk)
                            {
                                f2 = _MsgFont[wk];
                            }
                            LabelOut(hdc, int.Parse(sk[0]), int.Parse(sk[1]), this.Width, this.Height, sk[2], "L", f2, c2);
                        }
                    }
                }
            }
            finally
            {
                g.ReleaseHdc();
            }
        }
        /// <summary>
        /// 通常表示
        /// </summary>
        public void FillNormal(System.Windows.Forms.PaintEventArgs c)
        {
            if (Height == 0 | Width == 0) return;
            System.Drawing.Graphics g = null;
            try
            {
                g = c.Graphics;
                IntPtr hdc;
                hdc = g.GetHdc();
                // Solid BackColor over the whole client area, ignoring the edge offsets.
                WindowsAPI.Win32API.FillRect(hdc, 0, 0, Width, Height, BackColor, 100);
            }
            finally
            {
                g.ReleaseHdc();
            }
        }
        /// <summary>
        /// グラデーション描画
        /// </summary>
        /// <param name="c"></param>
        /// <param name="c1"></param>
        /// <param name="c2"></param>
        public void FillGradationControl(System.Windows.Forms.PaintEventArgs c, Color c1, Color c2, BACK_GRADATION bg)
        {
            if (Height == 0 | Width == 0) return;
            System.Drawing.Graphics g = null;
            try
            {
                g = c.Graphics;
                IntPtr hdc;
                hdc = g.GetHdc();
                // Vertical or chosen-direction gradation over the area inset by the edge offsets.
                FillGradation(hdc, _Bleft + 0, _Btop + 0, this.Width - _Bright, this.Height - _Bbottom, c1, c2, bg);
            }
            finally
            {
                g.ReleaseHdc();
            }
        }
        /// <summary>
        /// HDCに指定色でグラデーションを書く
        /// </summary>
        /// <param name="hdc">描画先</param>
        /// <param name="sx">Left</param>
        /// <param name="sy">top</param>
        /// <param name="ex">Width</param>
        /// <param name="ey">HEIGHT</param>
        /// <param name="c1">色1</param>
        /// <param name="c2">色2</param>
        /// <param name="bg">変化する方向</param>
        public void FillGradation(IntPtr hdc, int sx, int sy, int ex, int ey, Color c1, Color c2, BACK_GRADATION bg)
        {
            // The color components are split apart so each one is interpolated on its own. The
            // differences are held as long so that multiplying by the step index stays in range.
            int t1r = c1.R;
            int t1g = c1.G;
            int t1b = c1.B;

            int t2r = c2.R;
            int t2g = c2.G;
            int t2b = c2.B;

            long tdr = t1r - t2r;
            long tdg = t1g - t2g;
            long tdb = t1b - t2b;

            // ex and ey are used as end coordinates, not sizes: the column count is ex - sx and
            // the row count ey - sy. Spans of 0 or 1 pixel return without drawing, which also
            // keeps the ex - sx - 1 and ey - sy - 1 divisors of the gLeft and gNormal branches
            // above zero.
            if (ex - sx <= 1 || ey - sy <= 1) return;

            try
            {
                // Column wk gets t1 - diff * wk / (n - 1), where n is the column count, so the
                // first column is c1 and the last column, wk = n - 1, is exactly c2. For example,
                // red 200 to 100 over 11 columns gives column 5 a red of 200 - 100 * 5 / 10 = 150.
                // The division truncates toward zero.
                if (bg == BACK_GRADATION.gLeft)
                {
                    //' 横方向
                    for (int wk = 0; wk < ex - sx; wk++)
                    {
                        // t1段階目の色を計算
                        int itr = t1r - (int)(tdr * wk) / (ex - sx - 1);
                        int itg = t1g - (int)(tdg * wk) / (ex - sx - 1);
                        int itb = t1b - (int)(tdb * wk) / (ex - sx - 1);

                        WindowsAPI.Win32API.Line(hdc, sx + wk, sy, sx + wk, ey, 1, itr, itg, itb, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                    }
                }
                //' 横方向
                else if (bg == BACK_GRADATION.gMiddle)
                {
                    //'左
                    int cl;
                    // The width is halved: the left half shades from c1 to c2 and the right half
                    // from c2 back to c1. For an odd width the last column is not drawn, so width
                    // 9 gives cl 4 and columns sx to sx + 7.
                    cl = (ex - sx) / 2;
                    for (int wk = 0; wk < cl; wk++)
                    {
                        // t1段階目の色を計算
                        int itr = t1r - (int)(tdr * wk) / (cl - 1);
                        int itg = t1g - (int)(tdg * wk) / (cl - 1);
                        int itb = t1b - (int)(tdb * wk) / (cl - 1);

                        WindowsAPI.Win32API.Line(hdc, sx + wk, sy, sx + wk, ey, 1, itr, itg, itb, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                    }
                    // The differences are reversed so that the right half starts at c2 and ends at
                    // c1.
                    tdr = t2r - t1r;
                    tdg = t2g - t1g;
                    tdb = t2b - t1b;
                    //'右
                    for (int wk = 0; wk < cl; wk++)
                    {
                        // t1段階目の色を計算
                        int itr = t2r - (int)(tdr * wk) / (cl - 1);
                        int itg = t2g - (int)(tdg * wk) / (cl - 1);
                        int itb = t2b - (int)(tdb * wk) / (cl - 1);

                        WindowsAPI.Win32API.Line(hdc, sx + cl + wk, sy, sx + cl + wk, ey, 1, itr, itg, itb, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                    }
                }
                //' 縦方向
                else if (bg == BACK_GRADATION.gNormal)
                {
                    // Row sy + wk is drawn from sx to ex, so the top row is c1 and the last row,
                    // wk = ey - sy - 1, is c2.
                    for (int wk = 0; wk < ey - sy; wk++)
                    {
                        // t1段階目の色を計算
                        int itr = t1r - (int)(tdr * wk) / (ey - sy - 1);
                        int itg = t1g - (int)(tdg * wk) / (ey - sy - 1);
                        int itb = t1b - (int)(tdb * wk) / (ey - sy - 1);

                        WindowsAPI.Win32API.Line(hdc, sx, sy + wk, ex, sy + wk, 1, itr, itg, itb, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                    }
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// タイトルの表示フォントを指定
        /// </summary>
        /// <param name="fk"></param>
        /// <param name="ft"></param>
        /// <param name="col"></param>
        public void SetTitleFont(FONT_KIND fk, Font ft, Color col)
        {
            // Stores the font and color without calling Refresh, so the change shows at the next
            // paint. The Font reference is kept as given and is not disposed by this panel, and no
            // case here sets the right text.
            switch (fk)
            {
                case FONT_KIND.TitleLeft:
                    //'タイトル部分左
                    _MessageLeftFont = ft;
                    _MessageLeftColor = col;
                    break;
                case FONT_KIND.TitleCenter:
                    //'タイトル部分中央
                    _MessageCenterFont = ft;
                    _MessageCenterColor = col;

                    break;
                case FONT_KIND.TitleSub:
                    //'タイトル部分右
                    _MessageSubFont = ft;
                    _MessageSubColor = col;
                    break;
            }
        }
        /// <summary>
        /// タイトル背景描画pattern1,3
        /// </summary>
        /// <param name="c"></param>
        /// <param name="c1"></param>
        /// <param name="c2"></param>
        /// <param name="c3"></param>
        /// <param name="UCode"></param>
        /// <param name="Title"></param>
        /// <param name="memo"></param>
        public void TitieBackDraw(System.Windows.Forms.PaintEventArgs c, Color c1, Color c2, Color c3, string UCode, string Title, string memo)
        {
            int sx; //'描画位置
            int sy;  //'描画位置
            int sz;
            int ex;
            int ey;

            // Geometry for Height 50: sz = 50 - 50 / 5 * 2 = 30, so the upper text area is 30 rows
            // tall and the lower band (ey) is 20 rows. The first loop draws rows 30 to 50 in
            // Color3 from x 160 down to 140 across to Width, which gives the band a slanted left
            // edge.
            sz = this.Height - this.Height / 5 * 2;

            sx = this.Height;

            ex = 160;
            //'下に横線

            sy = sz;
            ey = this.Height - sy;
            System.Drawing.Graphics g = c.Graphics;
            IntPtr hdc;
            Point sp;
            IntPtr FontKey = new IntPtr();
            FontKey = IntPtr.Zero;
            try
            {
                hdc = g.GetHdc();
                // Pattern 1 shades vertically and pattern 3 shades left to right.
                if (_DrawLayout == DRAW_LAYOUT.TitlePattern1)
                {
                    FillGradation(hdc, _Btop + 0, _Bleft + 0, this.Width - _Bright, this.Height - _Bbottom, c1, c2, BACK_GRADATION.gNormal);
                }
                else
                {
                    FillGradation(hdc, _Btop + 0, _Bleft + 0, this.Width - _Bright, this.Height - _Bbottom, c1, c2, BACK_GRADATION.gLeft);
                }

                for (int wk = sz; wk <= sx; wk++)
                {
                    WindowsAPI.Win32API.Line(hdc, ex, wk, this.Width, wk, 1, c3, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                    ex--;
                }
                // For Height 50, sz becomes 50 - 16 = 34, and row wk is filled from x 0 to wk -
                // 34. This makes a bottom-left triangle that grows to 16 pixels wide.
                ex = 0;
                //' 下に㎥
                sz = this.Height - this.Height / 3;
                sx = this.Height;
                for (int wk = sz; wk <= sx; wk++)
                {
                    WindowsAPI.Win32API.Line(hdc, ex, wk, ex + (wk - sz), wk, 1, c3, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                }
                // The Color4 outline, 2 pixels wide, traces a tab shape; for Height 50 and no edge
                // lines it runs (0,34) to (16,50), then along row 49 to x 160 - 20 + 1 = 141, then
                // up to (160,30), then along row 30 to Width.
                WindowsAPI.Win32API.Line(hdc, _Bleft + 0, this.Height - this.Height / 3 - _Bbottom, _Bleft + (this.Height / 3), this.Height - _Bbottom, 2, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.Line(hdc, _Bleft + (this.Height / 3), this.Height - 1 - _Bbottom, (160 - (this.Height - (this.Height - (this.Height / 5 * 2)))) + 1 + _Bleft, this.Height - 1 - _Bbottom, 2, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.Line(hdc, (160 - (this.Height - (this.Height - (this.Height / 5 * 2))) + 1) + _Bleft, this.Height - 1 - _Bbottom, 160 + _Bleft, this.Height - this.Height / 5 * 2 - _Bbottom, 2, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                WindowsAPI.Win32API.Line(hdc, 160 + _Bleft, this.Height - this.Height / 5 * 2 - _Bbottom, this.Width - _Bright, this.Height - this.Height / 5 * 2 - _Bbottom, 2, Color4, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
                // ' 上の文字
                FontKey = IntPtr.Zero;
                // The top texts are centered in the upper sy rows. For example, sy 30 with text
                // height 12 gives Cy 9. The left text starts at x 27 and shows UCode, which
                // OnPaint passes as _MessageLeft.
                FontKey = WindowsAPI.Win32API.SetFont(hdc, (int)_MessageCenterFont.Size, new StringBuilder(_MessageCenterFont.FontFamily.Name), _MessageCenterFont.Style);
                sp = WindowsAPI.Win32API.getTextSize(hdc, new StringBuilder("AA"));
                WindowsAPI.Win32API.DeleteObject(FontKey);
                int Cy;
                // 真ん中にするためのサイズ取得
                Cy = (sy - sp.Y) / 2;
                // 左
                LabelOut(hdc, 27, Cy, this.Width, this.Height, UCode, "L", _MessageLeftFont, _MessageLeftColor);

                // 中央
                LabelOut(hdc, 0, Cy, this.Width, this.Height, Title, "C", _MessageCenterFont, _MessageCenterColor);
                // 右
                LabelOut(hdc, 0, Cy, this.Width - 10, this.Height, _MessageRight, "C", _MessageRightFont, _MessageRightColor);
                // ' 下の文字
                FontKey = WindowsAPI.Win32API.SetFont(hdc, (int)_MessageSubFont.Size, new StringBuilder(_MessageSubFont.FontFamily.Name), _MessageSubFont.Style);
                // The lower text height is measured with the Sub font, so the memo text can use a
                // different size from the header texts.
                sp = WindowsAPI.Win32API.getTextSize(hdc, new StringBuilder("AA"));
                WindowsAPI.Win32API.DeleteObject(FontKey);
                // 真ん中にするためのサイズ取得

                Cy = (ey - sp.Y) / 2;
                // The memo is centered in the lower band between x Height/3 and the x where the
                // tab's bottom edge ends. For Height 50 that is x 16 to 141, at y = 30 + (20 - 12)
                // / 2 = 34 when the text height is 12.
                LabelOut(hdc, _Bleft + (this.Height / 3), sy + Cy, 160 - (this.Height - (this.Height - (this.Height / 5 * 2))) + 1 + _Bleft, this.Height, memo, "C", _MessageSubFont, _MessageSubColor);
                WindowsAPI.Win32API.DeleteObject(FontKey);
            }
            finally
            {
                g.ReleaseHdc();
            }
        }
        /// <summary>
        /// ラベル処理
        /// </summary>
        /// <param name="hdc"></param>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="ex"></param>
        /// <param name="ey"></param>
        /// <param name="msg"></param>
        /// <param name="align"></param>
        /// <param name="ft"></param>
        /// <param name="col"></param>
        public void LabelOut(IntPtr hdc, int sx, int sy, int ex, int ey, string msg, string align, Font ft, Color col)
        {
            // Draws one text. It builds a GDI font from the Font's family name, style and size
            // cast to int, so 10.5 becomes 10, then uses a transparent background so the layout
            // shows behind the glyphs, sets the color, draws with the given bounds and align code,
            // and deletes the font handle.
            IntPtr FontKey = new IntPtr();
            FontKey = IntPtr.Zero;

            FontKey = WindowsAPI.Win32API.SetFont(hdc, (int)ft.Size, new StringBuilder(ft.FontFamily.Name), ft.Style);
            WindowsAPI.Win32API.SetBkMode(hdc, WindowsAPI.Win32API.TRANSPARENT);
            WindowsAPI.Win32API.SetTextColor(hdc, WindowsAPI.Win32API.ColorRef(col, 100));
            WindowsAPI.Win32API.ExtTextOut(hdc, sx, sy, ex, ey, new StringBuilder(msg), align);
            WindowsAPI.Win32API.DeleteObject(FontKey);
        }

        /// <summary> 
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container and the fonts made for the painted texts are disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Only the fonts this panel created for the positioned texts are disposed. The
                // header fonts start as the panel's own Font and may be objects the caller set.
                _MsgFont.ForEach(f => f.Dispose());
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }

}
