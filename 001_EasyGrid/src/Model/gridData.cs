/*
 * Holds the whole state of one grid as public fields with starting values and no methods, so any
 * code holding the instance changes them directly. The fields fall into data (the DataSet shown,
 * cursor, scroll and selection tables), layout (column strings and the ITEM_POINT arrays built
 * from them), modes, display colours and flags, and behaviour flags. A new instance is a complete
 * default state. Nothing here checks values, so rules such as a non-zero lineHeight rest on the
 * code that assigns them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EasyGrid.Model
{
    /// <summary>
    /// グリッドの状態（データ・レイアウト・表示設定）
    /// 初期値は EasyGrid.Properties.cs の DefaultValue と easyColumnsSet の既定 AllString に合わせる
    /// </summary>
    public class gridData
    {
        #region データ
        /// <summary>
        /// Starts as an empty DataSet with no tables, not null.
        /// </summary>
        public DataSet item = new DataSet();                            // 表示するデータ
        /// <summary>
        /// Starts at X 0, Y -1.
        /// </summary>
        public Point activeCell = new Point(0, -1);                     // カーソル位置
        public int scrollPos = 0;                                       // 縦スクロール位置
        /// <summary>
        /// Hashtable values come back as object, so readers cast them to Control, bool or Font;
        /// reading a missing key yields null.
        /// </summary>
        public Hashtable ctrlObj = new Hashtable();                     // 編集コントロール（キー → Control）
        public Hashtable reverseRow = new Hashtable();                  // 選択行（行 → bool）
        public Hashtable ItemFont = new Hashtable();                    // 列ごとのフォント（列 → Font）
        /// <summary>
        /// Unlike the Hashtables, reading a missing key through this Dictionary's indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> dcTextDispControl = new Dictionary<string, string>();   // セルマクロ
        /// <summary>
        /// These lists start empty, so an index must exist before it is read or set.
        /// </summary>
        public List<string> Sort = new List<string>();                  // 列ごとのソート（"ASC","DESC",""）
        public List<string> Group = new List<string>();                 // 同時入力不可No
        public List<string> lengthColumnsString = new List<string>();   // 列ごとの文字数制限
        #endregion

        #region レイアウト
        /// <summary>
        /// Both arrays are null until a layout fills them, so readers must allow for null before
        /// the first layout.
        /// </summary>
        public ITEM_POINT[] itemPoint = null;                           // アイテムの位置
        public ITEM_POINT[] headerPoint = null;                         // ヘッダーの位置
        /// <summary>
        /// ArrayList elements come back as object and must be cast.
        /// </summary>
        public ArrayList columnsList = new ArrayList();                 // 列幅（行ごと）
        public ArrayList headerColumnsList = new ArrayList();           // ヘッダー列幅（行ごと）
        public string columnsWidthString = "";
        public string headerColumnsString = "";
        public string headerString = "";
        /// <summary>
        /// These start as empty arrays while textNoMultiLineString starts as null, so the two need
        /// different empty checks.
        /// </summary>
        public string[] controlString = new string[0];
        public string[] textAlignString = new string[0];
        public string[] textNoMultiLineString = null;
        public int columnsAllWidth = 0;
        public int lineHeight = 20;                                     // 行ピクセル数（0 不可）
        public int LineColumns = 0;
        public int FixedColumns = 0;
        public int FixedRow = 0;
        public int titleReverse = -1;                                   // 反転するヘッダー（-1 なし）
        public int SelectBorderWidth = 1;
        public int TextBoxTabLength = 8;
        public int TopPadding = 0;
        public int ColumnsMoveWidth = 10;
        public bool flagSpanUD = false;
        #endregion

        #region モード
        /// <summary>
        /// A new grid starts in normal input mode with row selection and a box cursor.
        /// </summary>
        public INPUT_MODE inputMode = INPUT_MODE.iNormal;
        public SELECTION_MODE selectionMode = SELECTION_MODE.sRow;
        public CURSOR_MODE CursorMode = CURSOR_MODE.BOX;
        public LENCTH_COUNT LengthCountType = LENCTH_COUNT.CHARACTOR;
        public BACK_GRADATION _backGradation = BACK_GRADATION.gNormal;
        #endregion

        #region 表示
        public Font ft = Control.DefaultFont;
        public Padding ControlMargin = Padding.Empty;
        public Padding TextMargin = Padding.Empty;

        /// <summary>
        /// The SystemColors values follow the current system colour scheme; the named colours are
        /// fixed.
        /// </summary>
        public Color backColor = SystemColors.Control;
        public Color foreColor = SystemColors.ControlText;
        public Color cellBackColor = Color.LightSteelBlue;
        public Color cellBackColorTextBox = SystemColors.Window;
        public Color cursorBorderColor = Color.Blue;
        public Color gridBackColor1 = Color.LightYellow;
        public Color gridBackColor2 = Color.MintCream;
        public Color headBackColor = SystemColors.ButtonFace;
        public Color headBackDarkColor = SystemColors.ButtonShadow;
        public Color headBackLightColor = SystemColors.ButtonHighlight;
        public Color headForeColor = SystemColors.MenuText;
        public Color markBackColor = Color.IndianRed;
        public Color selectBackColor = Color.LightSteelBlue;
        public Color ScrollBarHorizonBackColor = SystemColors.Control;
        public Color ScrollBarVerticalBackColor = SystemColors.Control;

        public bool headerDisplay = true;
        public bool headerReverse = true;
        public bool headerSort = false;
        public bool GridLine = true;
        public bool wordWrap = true;
        public bool selectBorder = true;
        public bool selectRowBackColor = true;
        public bool RowColorBlend = false;
        public bool Gradation = false;
        public bool CursorOff = false;
        public bool DrawDisable = false;
        public bool VisibleToolTip = true;
        public bool ScrollBarVisible = true;
        public bool HScrollBarVisible = false;
        public bool TextBoxTransparent = false;
        public bool FileIConDraw = false;
        public bool controlStrech = false;
        public bool AutoReSize = false;
        public bool AutoReSizeMinFixed = true;
        public bool blTextDispControl = true;                           // セルマクロを読む
        #endregion

        #region 動作
        public bool MultiSelect = false;
        public bool MemorySafe = false;
        public bool TabFocusOut = false;
        public bool ComboboxFocusedDropDown = true;
        public bool VirtualModeEnterNext = true;
        public bool VirtualModeNoEditView = true;
        public bool ControlMoveOnly = false;
        public bool KeyCtrl = false;
        public bool KeyShift = false;
        #endregion
    }
}
