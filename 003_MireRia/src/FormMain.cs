/*
 * Runs the main editing window of a drawing tool that keeps two lists of draw items: one for the
 * front canvas pbImage and one for the back canvas pbBackImage. Handlers that edit items choose
 * the item list and the multi-selection list from cPB, change them through the shared fields
 * _Selectedno and selItem or selItem_back, and redraw through SetImages. Several handlers sort a
 * list and then renumber each item's Layer so that it matches its position, so index and layer
 * agree afterwards. The constructor reads the DPI and paper size from the app config, resets the
 * screen, and only then wires the handlers. Most methods catch exceptions and show them in a
 * message dialog.
 */
using log4net;
using MireRia.Common;
using MireRia.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MireRia
{
    public partial class FormMain : Form
    {
        //ログ設定
        private ILog logger;

        //DrawItem縮小率
        private float _scale = 0.134f;
        //マウスドラッグ中かどうか
        private bool isMouseDrag = false;
        //描画データ格納用のビットマップ
        private System.Drawing.Bitmap _bmp;
        /// <summary>
        /// Back-side counterpart of _bmp. FormInitialize disposes both bitmaps when the screen is
        /// reset.
        /// </summary>
        private System.Drawing.Bitmap _bmp_back;
        //描画データマスタ
        private List<pDrawItem> _lstDrawData;
        /// <summary>
        /// Items of the back canvas. Handlers use this list instead of _lstDrawData whenever cPB is
        /// not pbImage.
        /// </summary>
        private List<pDrawItem> _lstDrawData_back;
        //マウス位置座標
        private System.Drawing.Point _pos;
        //追加モードかどうか
        private Boolean _isAddItem = false;
        //選択中のARROW番号
        private int _Selectedno = -1;
        //追加描画アイテムのタイプ
        private DrawType _AddType = DrawType.text;
        //カラーダイアログ
        private ColorDialog _cd;
        //PictureBoxのDPI
        private float _dpi;
        //など余白
        private int _SelectRange = 3;
        //印刷用描画クラス
        private UtilDraw _draw;
        //選択中のアイテム
        private List<int> selItem = new List<int>();
        /// <summary>
        /// Multi-selection of the back canvas, while selItem serves the front. Both hold indices
        /// into their item lists, so code that sorts a list has to remap them, as btnLock_Click
        /// does.
        /// </summary>
        private List<int> selItem_back = new List<int>();
        //アイテム選択用
        private Boolean objSel = false;
        private PointF mDown = new PointF();
        private PointF mUp = new PointF();
        /// <summary>
        /// Canvas that item edits target: pbImage selects _lstDrawData and selItem, and any other
        /// value selects the _back pair. FormInitialize sets it to pbImage before InitHandlers
        /// runs, so handlers do not find it null.
        /// </summary>
        private PictureBox cPB = null;

        //コピー元のアイテム
        private List<pDrawItem> _CopyItem = null;
        //リサイズ中のパターン
        private ResizePattern _resizePattern;
        //リサイズするパターン
        public enum ResizePattern
        {
            no = 0,//リサイズ中出ない
            LeftTop,//左上
            CTop,//上辺
            RightTop,//右上
            LeftC,//左辺
            RightC,//右辺
            LeftBottom,//左下
            CBottom,//下辺
            RightBottom,//右下
            Round,//回転
            /// <summary>
            /// The aliases reuse the values above, so UpLeft equals LeftTop (1) and DownRight
            /// equals RightBottom (8). A value compares equal under either name. Round (9) has no
            /// alias.
            /// </summary>
            UpLeft = LeftTop, up = CTop, UpRight = RightTop, left = LeftC, right = RightC, DownLeft = LeftBottom, down = CBottom, DownRight = RightBottom
        }

        //マウスモード
        private MousePattern MouseMode = MousePattern.None;
        public enum MousePattern
        {
            None = 0,//通常
            zoomIn,//拡大
            zoomOut,//縮小
            rotate,//回転
            spuit,//スポイト
            paintBucket,//バケツ
            /// <summary>
            /// Hand is pinned to 8, so Add, Select and Move take 9, 10 and 11, and the values 6 and
            /// 7 belong to no member.
            /// </summary>
            Hand = 8,
            Add,//追加
            Select,//選択
            Move//移動
        }

        //キャンバスサイズ
        private float paperWidth = 0;
        private float paperHeight = 0;
        /// <summary>
        /// Raw paper size from the PaperSize config, parsed with StrToInt. The converted canvas
        /// size sits in paperWidth and paperHeight.
        /// </summary>
        private float paperWidthmm = 0;
        private float paperHeightmm = 0;

        //印刷用ビットマップ
        private Bitmap _prtbmp = null;
        //印刷用PictureBoxのDPI
        private int _prtdpi;

        /// <summary>
        /// Previous selection index. FormInitialize resets it together with _Selectedno.
        /// </summary>
        private int _befSelectNo = -1;

        /// <summary>
        /// Created at the end of the constructor, after the screen and the handlers are set up.
        /// </summary>
        private SelectPrintSide _sps = null;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlSmallImg;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPosY;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPosX;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.PictureBox pbImageBack;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtLineWeight;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private EasyGrid.Controls.EasyPanel btnSelectItem;
        private EasyGrid.Controls.EasyPanel btnLine;
        private EasyGrid.Controls.EasyPanel btnRect;
        private EasyGrid.Controls.EasyPanel btnCircle;
        private EasyGrid.Controls.EasyPanel btnText;
        private System.Windows.Forms.Panel pnlInsideColor;
        private System.Windows.Forms.Panel pnlLineColor;
        private System.Windows.Forms.Button btnLayerDown;
        private System.Windows.Forms.Button btnLayerUp;
        private System.Windows.Forms.Button btnFntSizeDown;
        private System.Windows.Forms.Button btnFntSizeUp;
        private System.Windows.Forms.PictureBox pbBackImage;
        private System.Windows.Forms.Panel pnlScroll2;
        private System.Windows.Forms.Button btnRotate;
        private System.Windows.Forms.TextBox txtMousePos;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Panel panel2;
        private EasyGrid.Controls.EasyPanel easyPanel1;
        private EasyGrid.Controls.EasyPanel easyPanel3;
        private EasyGrid.Controls.EasyPanel easyPanel2;
        private EasyGrid.Controls.EasyPanel easyPanel4;
        private EasyGrid.Controls.EasyPanel easyPanel5;
        private EasyGrid.Controls.EasyPanel easyPanel6;
        private EasyGrid.Controls.EasyPanel easyPanel7;
        private EasyGrid.Controls.EasyPanel easyPanel8;
        private EasyGrid.Controls.EasyPanel pnlProp;
        private EasyGrid.Controls.EasyPanel pnlTextInfo;
        private System.Windows.Forms.Button btnFontUnder;
        private System.Windows.Forms.Button btnFontIta;
        private System.Windows.Forms.Button btnFontBold;
        private System.Windows.Forms.ComboBox cmbFontSize;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cmbFontFamily;
        private System.Windows.Forms.Label label1;
        private EasyGrid.Controls.EasyPanel pnlDrawItem;
        private EasyGrid.Controls.EasyPanel easyPanel14;
        private EasyGrid.Controls.EasyPanel easyPanel13;
        private EasyGrid.Controls.EasyPanel easyPanel12;
        private EasyGrid.Controls.EasyPanel easyPanel16;
        private EasyGrid.Controls.EasyPanel easyPanel15;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Button btnCenter;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox pbMainImage;
        private EasyGrid.Controls.EasyPanel btnTriangle;
        private System.Windows.Forms.Panel btnRoundRect;
        private System.Windows.Forms.Panel btnTrapezoid;
        private MireRia.Controls.ExColorPanel pnlInsideColorList;
        private MireRia.Controls.ExColorPanel pnlLineColorList;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel btnRotateMode;
        private System.Windows.Forms.Panel btnZoomDownMode;
        private System.Windows.Forms.Panel btnZoomUpMode;
        private EasyGrid.Controls.EasyPanel easyPanel11;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem tsMenuText;
        private System.Windows.Forms.ContextMenuStrip ctmZoom;
        private System.Windows.Forms.Panel btnHand;
        private System.Windows.Forms.ToolStripMenuItem tsZoomIn;
        private System.Windows.Forms.ToolStripMenuItem tsZoomOut;
        private System.Windows.Forms.TrackBar tbRotate;
        private System.Windows.Forms.Button btnFit;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnLock;
        private System.Windows.Forms.Button btnClearLock;
        private EasyGrid.Controls.EasyPanel pnlPrint;
        private EasyGrid.Controls.EasyPanel easyPanel17;
        private System.Windows.Forms.Label btnUp;
        private System.Windows.Forms.TextBox tbPrintTop;
        private System.Windows.Forms.TextBox tbPrintBottom;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox tbPrintLeft;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox tbPrintRight;
        private System.Windows.Forms.Button btnHelp;
        private System.Drawing.Printing.PrintDocument pd;
        private System.Windows.Forms.PrintDialog pdlg;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.Label lblVersion;

        public FormMain()
        {
            // The logger is fetched before InitializeComponent, so the startup message is written
            // before any control exists.
            logger = UtilLog.getLogger();
            logger.Info("Priecoデザインツール起動");

            // Must run before anything below, because FormInitialize and the config handling set
            // sizes, text and state on the designer controls.
            InitializeComponent();

            //DPIを取得
            _dpi = UtilNum.ToFloat(UtilConfig.GetAppConfig("dpi"), 0);
            //紙サイズ
            string[] paperSizeStr = UtilConfig.GetAppConfig("PaperSize").Split(',');

            // PaperSize holds width and height separated by a comma. Each value is turned into
            // pixels at _dpi and then into points with _scale, so the canvas is the paper at the
            // configured DPI reduced by 0.134.
            paperWidth = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToFloat(paperSizeStr[0], 0), _dpi), _scale, _dpi, _dpi);
            paperHeight = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToFloat(paperSizeStr[1], 0), _dpi), _scale, _dpi, _dpi);

            // The unconverted values are kept as well, next to the point sizes used for the
            // canvas.
            paperWidthmm = UtilNum.StrToInt(paperSizeStr[0]);
            paperHeightmm = UtilNum.StrToInt(paperSizeStr[1]);

            // FormInitialize runs before InitHandlers, so the item lists, selections and cPB exist
            // before any event can reach a handler.
            FormInitialize();

            InitHandlers();

            // KeyPreview lets Form_Keydown see Delete, Backspace, Ctrl+C and Ctrl+V before the
            // focused control does.
            KeyPreview = true;
            tbRotate.Visible = true;

            _sps = new SelectPrintSide();
            
        }

        /// <summary>
        /// 画面の初期化
        /// </summary>
        /// <param name="isStartUp">true : 画面初期起動時, false : 画面を初期化する時</param>
        private void FormInitialize(bool isStartUp = true)
        {
            try
            {
                // The drawing bitmaps are disposed. Both item lists are then replaced and both
                // selections cleared, so a reset starts with empty front and back canvases.
                if (null != _bmp)
                {
                    _bmp.Dispose();
                }
                if (null != _bmp_back)
                {
                    _bmp_back.Dispose();
                }
                _lstDrawData = new List<pDrawItem>();
                _lstDrawData_back = new List<pDrawItem>();
                _Selectedno = -1;
                _befSelectNo = _Selectedno;
                _isAddItem = false;
                selItem.Clear();
                selItem_back.Clear();

                // UtilDraw is built only at startup. A later reset with isStartUp false keeps the
                // same instance, since the paper size and DPI are read only in the constructor.
                if (isStartUp)
                {
                    _draw = new UtilDraw(UtilNum.ConvI(paperWidth), UtilNum.ConvI(paperHeight), UtilNum.ConvI(_dpi));
                }
                // pbMainImageのサイズを設定
                pbMainImage.Width = UtilNum.ConvI(paperWidth);
                pbMainImage.Height = UtilNum.ConvI(paperHeight);
                // The canvas gets the paper size in points and the focus. Editing starts on the
                // front canvas.
                pbMainImage.Select();
                cPB = pbImage;

                //フォント一覧を設定する
                SetFontFamily();
                //フォントサイズを設定する
                SetFontSize();
                //色リストを設定する
                SetColorList();

                txtText.Text = "";
                txtLineWeight.Text = "";
                pnlInsideColor.BackColor = Color.Transparent;
                pnlLineColor.BackColor = Color.Transparent;

                //コンポーネントを無効化
                txtPosX.Enabled = false;
                // Property editors stay disabled while nothing is selected, which matches the
                // _Selectedno of -1 set above.
                txtPosY.Enabled = false;
                txtWidth.Enabled = false;
                txtHeight.Enabled = false;
                txtText.Enabled = false;
                pnlInsideColor.Enabled = false;
                pnlLineColor.Enabled = false;
                txtLineWeight.Enabled = false;
                cmbFontFamily.Enabled = false;
                cmbFontSize.Enabled = false;
                pnlInsideColorList.Enabled = false;
                pnlLineColorList.Enabled = false;
                btnLeft.Enabled = false;
                btnCenter.Enabled = false;
                btnRight.Enabled = false;
                tbRotate.Enabled = false;

                // PrintMargin is applied only when it holds exactly four comma-separated values,
                // read as top, bottom, left and right. With any other count the margin boxes keep
                // their current text.
                string[] printMgn = UtilConfig.GetAppConfig("PrintMargin").Split(',');
                if (printMgn.Length == 4)
                {
                    tbPrintTop.Text = printMgn[0];
                    tbPrintBottom.Text = printMgn[1];
                    tbPrintLeft.Text = printMgn[2];
                    tbPrintRight.Text = printMgn[3];
                }

                // Drops the last dot-separated part of the product version, so a four-part version
                // shows only its first three parts.
                this.lblVersion.Text = "Version " + Application.ProductVersion.Substring(0, Application.ProductVersion.LastIndexOf('.'));

                // Leaves any zoom, hand or rotate mode and clears the highlight on every tool
                // button in pnlDrawItem.
                MouseMode = MousePattern.None;
                this.ClearButton(this.pnlDrawItem.Controls);
                
            }
            //Viewでエラーが発生したときは、エラー詳細を表示する
            catch (Exception ex)
            {
                // ToString is shown rather than Message, so the dialog includes the exception type
                // and the stack trace.
                UtilMsg.ShowMessageDialog(ex.ToString(), UtilMsg.MsgType.Error);
            }
        }

        /// <summary>
        /// ハンドラーの定義
        /// </summary>
        private void InitHandlers()
        {
            // Paired controls share one handler that tells them apart by sender: the two font size
            // buttons, the two layer buttons and the two color panels.
            this.Load += new EventHandler(Form_Load);
            this.KeyDown += new KeyEventHandler(Form_Keydown);
            btnFntSizeUp.Click += new EventHandler(FontSizeChange_Click);
            btnFntSizeDown.Click += new EventHandler(FontSizeChange_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);

            pbMainImage.MouseDown += new MouseEventHandler(pbMainImage_MouseDown);
            pbMainImage.MouseMove += new MouseEventHandler(pbMainImage_MouseMove);
            pbMainImage.MouseUp += new MouseEventHandler(pbMainImage_MouseUp);

            pnlLineColor.Click += new EventHandler(ColorPanel_Click);
            pnlInsideColor.Click += new EventHandler(ColorPanel_Click);

            btnLayerUp.Click += new EventHandler(LayerButton_Click);
            btnLayerDown.Click += new EventHandler(LayerButton_Click);
        }

        private void SetColorList()
        {
            List<Color> clist = new List<Color>();

            // ColorList entries are separated by '/' and each entry is "r,g,b". For example,
            // "255,0,0/0,0,255" gives red and then blue.
            string configColors = UtilConfig.GetAppConfig("ColorList");
            string[] colors = configColors.Split('/');
            for (int i = 0; i < colors.Length; i++)
            {
                int r = UtilNum.StrToInt(colors[i].Split(',')[0]);
                int G = UtilNum.StrToInt(colors[i].Split(',')[1]);
                int B = UtilNum.StrToInt(colors[i].Split(',')[2]);
                clist.Add(UtilColor.RgbtoColor(r, G, B));
            }
            // Transparent is always appended as the last swatch, so each list holds the configured
            // colors plus one.
            clist.Add(Color.Transparent);

            pnlLineColorList.ColorList = clist;
            pnlInsideColorList.ColorList = clist;
            // -1 means no swatch is highlighted until the user picks one.
            pnlLineColorList.SelectedColor = -1;
            pnlInsideColorList.SelectedColor = -1;
            pnlInsideColorList.Refresh();
            pnlLineColorList.Refresh();
        }

        private void Form_Load(object sender, EventArgs e)
        {
        }

        // Viewでキーボードが押された場合
        private void Form_Keydown(object sender, KeyEventArgs e)
        {
            try
            {
                List<pDrawItem> lstitem;
                List<int> seItem;

                // The keyboard acts on whichever canvas cPB points at, with that canvas's own
                // multi-selection.
                if (cPB.Equals(pbImage))
                {
                    lstitem = _lstDrawData;
                    seItem = selItem;
                }
                else
                {
                    lstitem = _lstDrawData_back;
                    seItem = selItem_back;
                }

                // Delete and Backspace go through btnDelete, so the focus check and the layer
                // renumbering there also apply to keyboard deletes.
                if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                {
                    btnDelete.PerformClick();
                }
                else if (e.KeyData == (Keys.Control | Keys.C))
                {
                    // The copy buffer is created on the first copy and cleared on later ones, so
                    // each Ctrl+C replaces what was copied before.
                    if (null == _CopyItem)
                    {
                        _CopyItem = new List<pDrawItem>();
                    }
                    else
                    {
                        _CopyItem.Clear();
                    }

                    // Walks the item list rather than the selection, so the copies come out in
                    // list order no matter in which order the items were selected.
                    for (int i = 0; i < lstitem.Count; i++)
                    {
                        if (seItem.Contains(i))
                        {
                            _CopyItem.Add(CopyDrawItem(lstitem[i]));
                        }
                    }

                    // Falls back to the single selection only when no multi-selection exists.
                    if (_Selectedno > -1 && seItem.Count == 0)
                    {
                        _CopyItem.Add(CopyDrawItem(lstitem[_Selectedno]));
                    }
                }
                else if (e.KeyData == (Keys.Control | Keys.V) && null != _CopyItem)
                {
                    // Stacks the pasted items above everything on the canvas. With 5 items and 2
                    // copies, the copies get layers 5 and 6.
                    for (int i = 0; i < _CopyItem.Count; i++)
                    {
                        _CopyItem[i].Layer = lstitem.Count + i;
                    }

                    // Adds what CopyDrawItem returns for each stored item, not the stored items
                    // themselves, so the same buffer can be pasted again.
                    lstitem.AddRange(_CopyItem.ConvertAll(CopyDrawItem));
                    // Redraws with -1, so no single item is selected after a paste.
                    SetImages(cPB, lstitem, -1);
                }
            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.ToString(), UtilMsg.MsgType.Error);
            }
        }

        /// <summary>
        /// 追加系のボタンが押された場合
        /// ラベル、四角・丸・三角などの図形追加開始時にクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Restores the default cursor, clears all tool highlights and leaves any special
                // mouse mode before the pressed button is highlighted.
                pbMainImage.Cursor = this.DefaultCursor;
                this.ClearButton(this.pnlDrawItem.Controls);
                MouseMode = MousePattern.None;
                // Exact type test: only a plain Panel takes this branch. Any other sender,
                // including a subclass of Panel, is cast to EasyPanel.
                if (typeof(Panel) == sender.GetType())
                {
                    Panel pnl = (Panel)sender;
                    pnl.BackColor = Color.Orange;
                }
                else
                {
                    EasyGrid.Controls.EasyPanel pnl = (EasyGrid.Controls.EasyPanel)sender;
                    pnl.Color1 = Color.Orange;
                    pnl.Color2 = Color.Orange;
                }

                // Maps the pressed button to the shape to add. A sender not listed here keeps the
                // previous _AddType.
                if (sender == btnText)
                {
                    _AddType = DrawType.text;
                }
                else if (sender == btnRect)
                {
                    _AddType = DrawType.rect;
                }
                else if (sender == btnCircle)
                {
                    _AddType = DrawType.circle;
                }
                else if (sender == btnTriangle)
                {
                    _AddType = DrawType.triangle;
                }
                else if (sender == btnRoundRect)
                {
                    _AddType = DrawType.roundRect;
                }
                else if (sender == btnTrapezoid)
                {
                    _AddType = DrawType.trapezoid;
                }
                else if (sender == btnLine)
                {
                    _AddType = DrawType.line;
                }
                //フラグON
                if (typeof(Panel) == sender.GetType())
                {
                    // Turns add mode on only when the sender's color differs from the default back
                    // color. This method never turns it off; EditButton_Click and FormInitialize
                    // do.
                    if (((Panel)sender).BackColor != System.Windows.Forms.Control.DefaultBackColor)
                    {
                        _isAddItem = true;
                    }
                }
                else
                {
                    if (((EasyGrid.Controls.EasyPanel)sender).Color1 != System.Windows.Forms.Control.DefaultBackColor)
                    {
                        _isAddItem = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows only the message text, without the stack trace.
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }

        /// <summary>
        /// 編集ボタンがクリックされた場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Restores the default cursor first, so leaving hand mode also drops the hand
                // cursor.
                pbMainImage.Cursor = this.DefaultCursor;
                //ボタンの状態をリセット
                this.ClearButton(this.pnlDrawItem.Controls);

                if (typeof(Panel) == sender.GetType())
                {
                    Panel pnl = (Panel)sender;
                    pnl.BackColor = Color.Orange;
                }
                else
                {
                    EasyGrid.Controls.EasyPanel pnl = (EasyGrid.Controls.EasyPanel)sender;
                    pnl.Color1 = Color.Orange;
                    pnl.Color2 = Color.Orange;
                }

                //モードフラグを初期化
                _isAddItem = false;
                //編集モードをONにし、_AddTypeを初期化
                _AddType = DrawType.text;
                // Zoom buttons set the mode and call Zoom_Click at once, while the rotate button
                // only switches the mode.
                if (sender == btnZoomUpMode)
                {
                    MouseMode = MousePattern.zoomIn;
                    this.Zoom_Click(MouseMode);
                }
                else if (sender == btnZoomDownMode)
                {
                    MouseMode = MousePattern.zoomOut;
                    this.Zoom_Click(MouseMode);
                }
                else if (sender == btnRotateMode)
                {
                    MouseMode = MousePattern.rotate;
                }
                else if (sender == btnHand)
                {
                    // The hand button toggles: pressing it while in hand mode returns to None. The
                    // hand cursor is built from an icon embedded in the assembly.
                    this.MouseMode = MouseMode == MousePattern.Hand ? MousePattern.None : MousePattern.Hand;
                    if (this.MouseMode == MousePattern.Hand)
                    {
                        Assembly myAssembly = Assembly.GetExecutingAssembly();
                        Icon myIcon = new Icon(myAssembly.GetManifestResourceStream("MireRia.CursorHand2.ico"));
                        Cursor myCursor = new Cursor(myIcon.Handle);
                        pbMainImage.Cursor = myCursor;
                    }
                }
                else
                {
                    MouseMode = MousePattern.None;
                }

                // None comes from a hand toggle-off or from an unlisted sender. In both cases the
                // highlight is removed again, so the button looks unpressed.
                if (MouseMode == MousePattern.None)
                {
                    ((Panel)sender).BackColor = System.Windows.Forms.Control.DefaultBackColor;
                }
            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }

        /// <summary>
        /// 下位層に移動・上位層に移動ボタンをクリックした場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayerButton_Click(object sender, EventArgs e)
        {
            try
            {
                List<pDrawItem> lst;
                if (cPB.Equals(pbImage))
                {
                    lst = _lstDrawData;
                }
                else
                {
                    lst = _lstDrawData_back;
                }

                Button btn = (Button)sender;

                //アイテムが選択されているかどうか
                if (_Selectedno < 0) return;

                // Layer numbers need not run 0..Count-1 in list order (a pasted locked copy keeps
                // its top layer while sorting first), so the positions in the sorted list are used
                // as the layers below.
                bool UpFlg = btn == btnLayerUp ? true : false;
                // The selected item is held by reference across the sort, and its index after
                // sorting serves as its current layer.
                pDrawItem selected = lst[_Selectedno];
                lst.Sort(SortDrawItem);
                int layer = lst.IndexOf(selected);

                //層を入れ替える
                if (UpFlg)
                {
                    //既に最上層にある場合は何もしない
                    if (layer == lst.Count - 1) return;
                    // Moves the item to the top and shifts the items above it down by one. For
                    // example, with 4 items and the selection at 1, the layers become 0, 3, 1, 2
                    // for indices 0 to 3.
                    for (int i = 0; i < lst.Count; i++)
                    {
                        if (i == layer)
                        {
                            lst[i].Layer = lst.Count - 1;
                        }
                        else
                        {
                            lst[i].Layer = i > layer ? i - 1 : i;
                        }
                    }
                }
                else
                {
                    //ロックされている場合は下層に落とせない
                    int lockitemCnt = 0;
                    // Counts locked items across the whole list. The selected item sinks only as
                    // far as just above that many layers.
                    for (int j = lst.Count - 1; j >= 0; j--)
                    {
                        if (lst[j].Lock == 1)
                        {
                            lockitemCnt++;
                        }
                    }

                    //既に最下層にある場合は何もしない
                    if (layer == 0) return;

                    // Locked items keep their Layer and are skipped. With no locks and 4 items,
                    // the selection at 2 gets layer 0 and indices 0 and 1 move up to 1 and 2.
                    for (int i = 0; i < lst.Count; i++)
                    {
                        if (lst[i].Lock == 1)
                        {
                            continue;
                        }
                        if (i == layer)
                        {
                            lst[i].Layer = lockitemCnt;
                        }
                        else
                        {
                            lst[i].Layer = i < layer ? i + 1 : i;
                        }
                    }
                }

                // The moved item's new Layer becomes the selection, because after the next sort
                // and renumbering that Layer is its index. In the move-up example the selection
                // becomes 3.
                _Selectedno = lst[layer].Layer;

                // Sorting again and numbering from 0 keeps index and layer equal, which the rest
                // of the form relies on when indexing by layer.
                lst.Sort(SortDrawItem);

                //Layerのデータをナンバリング。0から順に描画される。
                for (int i = 0; i < lst.Count; i++)
                {
                    lst[i].Layer = i;
                }

                //画面描画
                SetImages(cPB, lst, _Selectedno, true);

            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.ToString(), UtilMsg.MsgType.Error);
            }
        }

        private void FontSizeChange_Click(object sender, EventArgs e)
        {
            try
            {
                List<pDrawItem> lst;
                if (cPB.Equals(pbImage))
                {
                    lst = _lstDrawData;
                }
                else
                {
                    lst = _lstDrawData_back;
                }
                Button btn = (Button)sender;

                //アイテムが選択されているかどうか
                if (_Selectedno < 0) return;

                // Steps the font size list by one entry in the chosen direction. At either end the
                // index does not move, but the text area is still recomputed and redrawn below.
                bool UpFlg = btn == btnFntSizeUp ? true : false;
                Font f = lst[_Selectedno].FontStyle;
                if (UpFlg)
                {
                    if (cmbFontSize.SelectedIndex < cmbFontSize.Items.Count - 1)
                    {
                        cmbFontSize.SelectedIndex += 1;
                        // The new Font keeps the family and style, and takes its size from the
                        // selected list entry parsed as an integer.
                        lst[_Selectedno].FontStyle = new Font(f.FontFamily, UtilNum.StrToInt(cmbFontSize.SelectedItem.ToString()), f.Style);
                    }
                }
                else
                {
                    if (cmbFontSize.SelectedIndex > 0)
                    {
                        cmbFontSize.SelectedIndex -= 1;
                        lst[_Selectedno].FontStyle = new Font(f.FontFamily, UtilNum.StrToInt(cmbFontSize.SelectedItem.ToString()), f.Style);
                    }
                }
                //領域を設定
                lst[_Selectedno] = SetTextRange(lst[_Selectedno]);
                // SetTextRange has just recomputed the item's area for the new font, so the size
                // boxes are refreshed from it.
                txtWidth.Text = convDotText(lst[_Selectedno].Width);
                txtHeight.Text = convDotText(lst[_Selectedno].Height);
                SetImages(cPB, lst, _Selectedno);

                // Writes the size back into the combo box from the font actually applied.
                cmbFontSize.Text = lst[_Selectedno].FontStyle.Size.ToString();

            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.ToString(), UtilMsg.MsgType.Error);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // テキスト入力中、フォントサイズ選択中に削除ボタンが押された場合は何もしない
                if (this.ActiveControl.GetType() == typeof(TextBox) || this.ActiveControl.GetType() == typeof(ComboBox)) return;

                // アクティブなコントロールを設定
                List<pDrawItem> lst;
                List<int> seItem;
                // cPB is also reassigned here: any canvas other than pbImage becomes pbBackImage.
                if (cPB.Equals(pbImage))
                {
                    cPB = pbImage;
                    lst = _lstDrawData;
                    seItem = selItem;
                }
                else
                {
                    cPB = pbBackImage;
                    lst = _lstDrawData_back;
                    seItem = selItem_back;
                }
                //アイテムが選択されているかどうか
                if (_Selectedno < 0 && (null == seItem || seItem.Count == 0))
                {
                    return;
                }
                //リストをLayerの昇順にソート
                lst.Sort(SortDrawItem);

                // Removes from the end backwards, so each RemoveAt leaves the indices still to be
                // checked unchanged.
                for (int i = lst.Count - 1; i >= 0; i--)
                {
                    if (seItem.Contains(i))
                    {
                        lst.RemoveAt(i);
                    }
                }

                // The single selection is deleted only when there is no multi-selection. Otherwise
                // the multi-selection is cleared after its items are gone.
                if (seItem.Count == 0)
                {
                    lst.RemoveAt(_Selectedno);
                }
                else
                {
                    seItem.Clear();
                }

                // Nothing stays selected after a delete.
                _Selectedno = -1;
                //画面描画
                SetImages(cPB, lst, _Selectedno, true);

                // Passing null empties the property boxes, since no item is selected anymore.
                SetTextbox(null);

                //最終項目を削除した場合はエラーが発生するので、削除した層の下にあった層が描画される。
                //Layerのデータをナンバリング。0から順に描画される。
                lst.Sort(SortDrawItem);
                // Renumbers the remaining items from 0, so layers close the gap left by the
                // deleted ones.
                for (int i = 0; i < lst.Count; i++)
                {
                    lst[i].Layer = i;
                }
                // The unlock button is enabled only while the canvas still holds items.
                if (lst.Count > 0)
                {
                    btnClearLock.Enabled = true;
                }
                else
                {
                    btnClearLock.Enabled = false;
                }

                pbMainImage.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }

        private void btnFit_Click(object sender, EventArgs e)
        {
            try
            {
                // pbMainImageのサイズを設定
                pbMainImage.Width = UtilNum.ConvI(paperWidth);
                // Restores the canvas to the paper size in points, then lays out panel2 again
                // through its resize handler before both are repainted.
                pbMainImage.Height = UtilNum.ConvI(paperHeight);

                this.panel2.Margin = new System.Windows.Forms.Padding(10);
                panel2_Resize(null, null);
                this.panel2.Refresh();
                this.pbMainImage.Refresh();
            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }

        private void pnlColorList_Click(object sender, EventArgs e)
        {
            try
            {
                // A swatch click does nothing without a single selection, and then the swatch
                // highlight does not change either.
                if (_Selectedno < 0) return;
                ExColorPanel pnl = (ExColorPanel)sender;
                Point p = pnl.PointToClient(Cursor.Position);
                // Maps the click position to a swatch by integer division. For a 220-pixel panel
                // with 11 colors, each slot is 20 wide and x = 57 picks index 2.
                int sepWidth = pnl.Width / pnl.ColorList.Count;
                pnl.SelectedColor = (int)Math.Floor((decimal)(p.X / sepWidth));
                // A position past the last slot, possible when the width is not a multiple of the
                // count, gives -1, and the item's color is left as it was.
                pnl.SelectedColor = pnl.SelectedColor < 0 || pnl.SelectedColor >= pnl.ColorList.Count ? -1 : pnl.SelectedColor;
                pnl.Refresh();


                List<pDrawItem> lst;
                if (cPB.Equals(pbImage))
                {
                    lst = _lstDrawData;
                }
                else
                {
                    lst = _lstDrawData_back;
                }

                //色を設定
                if (pnl.SelectedColor > -1)
                {
                    //色を設定
                    Color c = pnl.ColorList[pnl.SelectedColor];
                    // The line list sets ForeColor and the other list sets InsideColor. Choosing
                    // the final Transparent swatch clears that color.
                    if (pnl == pnlLineColorList)
                    {
                        lst[_Selectedno].ForeColor = c;
                    }
                    else
                    {
                        lst[_Selectedno].InsideColor = c;
                    }
                }
                //画面描画
                SetImages(cPB, lst, _Selectedno, true);
            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }
        private void btnClearLock_Click(object sender, EventArgs e)
        {
            try
            {
                List<pDrawItem> lst;
                if (cPB.Equals(pbImage))
                {
                    lst = _lstDrawData;
                }
                else
                {
                    lst = _lstDrawData_back;
                }

                // Unlocks every item of the current canvas. There is no sort or redraw here, so
                // the layers keep their current order.
                foreach (pDrawItem p in lst)
                {
                    p.Lock = 0;
                }
            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }
        private void btnLock_Click(object sender, EventArgs e)
        {
            try
            {
                List<pDrawItem> lst;
                List<int> seItem;
                if (cPB.Equals(pbImage))
                {
                    lst = _lstDrawData;
                    seItem = selItem;
                }
                else
                {
                    lst = _lstDrawData_back;
                    seItem = selItem_back;
                }

                // A single selection takes precedence. The multi-selection is locked only when no
                // single item is selected.
                if (_Selectedno > -1)
                {
                    lst[_Selectedno].Lock = 1;
                }
                else if (null != seItem && seItem.Count > 0)
                {
                    foreach (int selItemNo in seItem)
                    {
                        lst[selItemNo].Lock = 1;
                    }
                }

                // Locked items sort first, so the list is sorted and its layers renumbered now, and
                // the selection follows its items to their new indices.
                pDrawItem selected = _Selectedno > -1 ? lst[_Selectedno] : null;
                // The selection is captured as item references before sorting, then turned back
                // into indices afterwards, so it keeps pointing at the same items.
                List<pDrawItem> selectedItems = seItem.ConvertAll(i => lst[i]);
                lst.Sort(SortDrawItem);
                for (int i = 0; i < lst.Count; i++)
                {
                    lst[i].Layer = i;
                }
                // With no single selection, IndexOf(null) gives -1, so _Selectedno stays -1.
                _Selectedno = lst.IndexOf(selected);
                seItem.Clear();
                seItem.AddRange(selectedItems.ConvertAll(p => lst.IndexOf(p)));

            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                //ヘルプファイルの存在チェック
                string filePath = UtilConfig.GetPath("HelpFilePath");

                // The help path comes from the app config. A missing file produces a message and
                // no help window.
                if (!File.Exists(filePath))
                {
                    UtilMsg.ShowMessageDialog("ヘルプファイルが存在しません", UtilMsg.MsgType.Error);
                    return;
                }

                // Opens the help file with this form as the parent.
                Help.ShowHelp(this, filePath);
            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }
    }
}
