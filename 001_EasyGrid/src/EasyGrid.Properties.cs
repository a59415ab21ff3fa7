/*
 * Exposes the grid control's settings as designer-visible properties, most of which read and write
 * a field of the shared _gData object so the rest of the control works from one state. A few
 * setters do more. DesignSetting applies a whole easyColumnsSet in one assignment, and its getter
 * writes the same state back as one semicolon-joined string. headerColumnsString validates its
 * layout text and splits it into headerColumnsList. The scroll-bar, fixed-column and memory
 * settings refresh scroll bars or work bitmaps, and layout-affecting setters call
 * gridColumnsWidthSet and, in design mode, OnPaint(null). The paging properties work on the first
 * table of BaseDS, and VirtualControl saves and restores the input-mode settings through stock
 * fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EasyGrid.Model;

namespace EasyGrid
{
    public partial class EasyGrid : UserControl
    {
        #region  属性
        /// <summary>
        /// Applies or captures a whole bundle of display and behaviour settings in one assignment.
        /// The setter copies each field of the incoming easyColumnsSet into the control. The getter
        /// rebuilds AllString on the shared _ecs instance from the current state.
        /// </summary>
        [Category("*アイテム"), Description("各種動作設定")]
        public easyColumnsSet DesignSetting
        {
            set
            {
                // A failure in any step below is rethrown as a new exception whose message
                // includes the incoming value and whose inner exception is the original. Examples
                // are a header layout rejected by headerColumnsString or FixedColumn text that
                // int.Parse cannot read. Assignments made before the failing step stay in effect.
                try
                {
                    // Goes through the headerColumnsString property rather than the field, so the
                    // layout text is validated and headerColumnsList rebuilt before the widths and
                    // header captions below are stored.
                    headerColumnsString = value.HeaderColumnsString;
                    _gData.columnsWidthString = value.ColumnsString;
                    _gData.headerString = value.HeaderString;
                    textAlignString = value.TextAlignString;
                    _gData.MultiSelect = value.MultiSelect;
                    _gData.VisibleToolTip = value.VisibleToolTip;
                    _gData.wordWrap = value.WordWrap;
                    _gData.headerDisplay = value.HeaderVisible;
                    _gData.headerReverse = value.HeaderReverse;
                    // Both scroll-bar flags are written to _gData directly. Unlike the
                    // HscrollBarVisible and scrollBarVisible setters, this neither changes hscrBar
                    // or vscrBar Visible nor calls ScrollBarRefresh.
                    _gData.HScrollBarVisible = value.HScrollBarVisible;
                    _gData.ScrollBarVisible = value.ScrollBarVisible;
                    _HeaderSizeMove = value.HeaderSizeMove;
                    _gData.headerSort = value.HeaderSort;
                    // _VirtualControl is written as a field, skipping the VirtualControl setter.
                    // Controls cached in ctrlObj are therefore not disposed and no stock
                    // input-mode values are saved. inputMode is taken from InputMode on the next
                    // line instead.
                    _VirtualControl = value.VirtualControl;
                    // The booleans map to enums here: InputMode true gives iVirtual and false
                    // gives iNormal, and SelectionMode true gives sRow and false gives sCell. The
                    // getter turns these back into "True"/"False" the same way.
                    _gData.inputMode = value.InputMode ? INPUT_MODE.iVirtual : INPUT_MODE.iNormal;
                    _gData.selectionMode = (value.SelectionMode ? SELECTION_MODE.sRow : SELECTION_MODE.sCell);
                    // Stored on _gData directly, so a positive count does not force the horizontal
                    // scroll bar on as the FixedColumns setter does. Non-numeric text makes
                    // int.Parse throw, and the catch below wraps the error.
                    _gData.FixedColumns = int.Parse(value.FixedColumn);
                    controlString = value.ControlString;
                    ColumnsMoveWidth = Convert.ToInt32(value.ColumnsMoveWidth);
                    this.selectBorder = value.SelectBorder;
                    // Each color text goes through GetColorCode, so it may be a color name,
                    // "#RRGGBB", eight hex digits with alpha first, or three comma-separated
                    // components. Anything else becomes black.
                    this.HeadBackDarkColor = GetColorCode(value.HeadBackDarkColor);
                    this.HeadBackColor = GetColorCode(value.HeadBackColor);
                    this.HeadBackLightColor = GetColorCode(value.HeadBackLightColor);
                    this.HeadForeColor = GetColorCode(value.HeadForeColor);
                    this.gridBackColor1 = GetColorCode(value.GridBackColor1);
                    this.gridBackColor2 = GetColorCode(value.GridBackColor2);
                    this.CursorBorderColor = GetColorCode(value.CursorBorderColor);
                    this.CellBackColor = GetColorCode(value.CellBackColor);
                    this.MarkBackColor = GetColorCode(value.MarkBackColor);
                    this.SelectBackColor = GetColorCode(value.SelectBackColor);
                    // ControlWidth is applied before gridColumnsWidthSet, so that recalculation
                    // runs with the new Width in place.
                    this.Width = Convert.ToInt32(value.ControlWidth);
                    this.RowColorBlend = value.RowColorBlend;
                    this.Gradation = value.Gradation;
                    gridColumnsWidthSet();
                    // In design mode the surface is painted at once through OnPaint(null). Refresh
                    // then invalidates and repaints in both design and run time.
                    if (DesignMode)
                        OnPaint(null);
                    Refresh();

                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("value = " + value, ex);
                }
            }
            get
            {
                // Thirty-three values are joined with ';' in a fixed order. Booleans print as
                // "True"/"False", and the two enums are turned into "True"/"False" by hand. Colors
                // use Color.Name, which is the known name for a named color and lowercase hex with
                // alpha first for an opaque unnamed one. For example, RGB 30,144,255 gives
                // "ff1e90ff", the form GetColorCode's eight-character branch reads back.
                _ecs.AllString = _gData.headerColumnsString + ";"
                                            + _gData.columnsWidthString + ";"
                                            + controlString + ";"
                                            + _gData.headerString + ";"
                                            + textAlignString + ";"
                                            + multiSelect + ";"
                                            + VisibleToolTip + ";"
                                            + WordWrap + ";"
                                            + HeaderVisible + ";"
                                            + headerReverse + ";"
                                            + HscrollBarVisible + ";"
                                            + scrollBarVisible + ";"
                                            + HeaderSizeMove + ";"
                                            + headerSort + ";"
                                            + VirtualControl + ";"
                                            + (inputMode == INPUT_MODE.iVirtual ? "True" : "False") + ";"
                                            + (selectionMode == SELECTION_MODE.sRow ? "True" : "False") + ";"
                                            + FixedColumns + ";"
                                            + ColumnsMoveWidth + ";"
                                            + selectBorder + ";"
                                            + HeadBackDarkColor.Name + ";"
                                            + HeadBackColor.Name + ";"
                                            + HeadBackLightColor.Name + ";"
                                            + HeadForeColor.Name + ";"
                                            + gridBackColor1.Name + ";"
                                            + gridBackColor2.Name + ";"
                                            + CursorBorderColor.Name + ";"
                                            + CellBackColor.Name + ";"
                                            + MarkBackColor.Name + ";"
                                            + SelectBackColor.Name + ";"
                                            + this.Width + ";"
                                            + this.RowColorBlend + ";"
                                            + Gradation;
                // The same _ecs object is returned on every read, so a caller keeping an earlier
                // result sees its AllString overwritten by the next read.
                return _ecs;
            }
        }

        /// <summary>
        /// Turns a color text into a Color by trying five forms in order: a known color name, "#"
        /// plus six hex digits, eight hex digits read as alpha, red, green, blue, three
        /// comma-separated decimal components, and three single decimal digits. Text matching none
        /// of these yields Color.Black.
        /// </summary>
        private Color GetColorCode(string cbuf)
        {
            string[] cArray = cbuf.Split(',');
            // Color.FromName returns a color with ARGB 0 for an unrecognised name, so a non-zero
            // ToArgb here means the name was known.
            Color cObj = Color.FromName(cbuf);
            if (cObj.ToArgb() != 0)
                return cObj;

            //'#' + 6Hex値
            else if (cbuf[0] == '#' && cbuf.Length == 7)
                return Color.FromArgb(
                    Convert.ToInt16(cbuf.Substring(1, 2), 16),
                    Convert.ToInt16(cbuf.Substring(3, 2), 16),
                    Convert.ToInt16(cbuf.Substring(5, 2), 16));


            //alpha付きHex値8桁
            else if (cbuf.Length == 8)
                return Color.FromArgb(
                    System.Convert.ToInt32(cbuf.Substring(0, 2), 16),
                    System.Convert.ToInt32(cbuf.Substring(2, 2), 16),
                    System.Convert.ToInt32(cbuf.Substring(4, 2), 16),
                    System.Convert.ToInt32(cbuf.Substring(6, 2), 16));
            //176,196,222
            else if (cArray.Length == 3)
                return Color.FromArgb(
                    int.Parse(cArray[0].Trim()),
                    int.Parse(cArray[1].Trim()),
                    int.Parse(cArray[2].Trim()));
            else if (cbuf.Length == 3)
                return Color.FromArgb(int.Parse(cbuf[0].ToString().Trim().Trim('#')),
                                            int.Parse(cbuf[1].ToString().Trim().Trim('#')),
                                            int.Parse(cbuf[2].ToString().Trim().Trim('#')));
            else
                return Color.Black;
        }

        /// <summary>
        /// DefaultValue only tells the designer which value counts as default for reset and code
        /// serialization. The value itself lives in _gData.AutoReSize, and the setter triggers no
        /// layout.
        /// </summary>
        [Category("*表示"), Description("自動幅調整"),DefaultValue(false)]
        public bool AutoReSize
        {
            set
            {
                _gData.AutoReSize = value;
            }
            get
            {
                return _gData.AutoReSize;
            }
        }

        /// <summary>
        /// Plain pass-through to _gData. Like AutoReSize, the setter stores the flag without
        /// recalculating widths or repainting.
        /// </summary>
        [Category("*表示"), Description("自動幅調整で最小値固定させる"),DefaultValue(true)]
        public bool AutoReSizeMinFixed
        {
            set
            {
                _gData.AutoReSizeMinFixed = value;
            }
            get
            {
                return _gData.AutoReSizeMinFixed;
            }
        }

        /// <summary>
        /// Stored in _gData.SelectBorderWidth with no range check, and the setter does not repaint.
        /// </summary>
        [Category("*表示"), Description("カーソル線幅"), DefaultValue(1)]
        public int SelectBorderWidth
        {
            set
            {
                _gData.SelectBorderWidth = value;
            }
            get
            {
                return _gData.SelectBorderWidth;
            }
        }

        /// <summary>
        /// Only stored in _gData; nothing in this setter repaints the vertical scroll bar.
        /// </summary>
        [Category("*表示"), Description("垂直スクロールバー背景色"), DefaultValue(1)]
        public Color ScrollBarVerticalBackColor
        {
            set
            {
                _gData.ScrollBarVerticalBackColor = value;
            }
            get
            {
                return _gData.ScrollBarVerticalBackColor;
            }
        }

        /// <summary>
        /// Only stored in _gData; nothing in this setter repaints the horizontal scroll bar.
        /// </summary>
        [Category("*表示"), Description("水平スクロールバー背景色"), DefaultValue(1)]
        public Color ScrollBarHorizonBackColor
        {
            set
            {
                _gData.ScrollBarHorizonBackColor = value;
            }
            get
            {
                return _gData.ScrollBarHorizonBackColor;
            }
        }

        /// <summary>
        /// Stored in _gData.LengthCountType; the setter takes no further action on the existing
        /// limits in LengthColumnsString.
        /// </summary>
        [Category("*アイテム"), Description("文字数カウント方法"),DefaultValue(global::EasyGrid.Model.LENCTH_COUNT.CHARACTOR)]
        public global::EasyGrid.Model.LENCTH_COUNT LengthCountType
        {
            set
            {
                _gData.LengthCountType = value;
            }
            get
            {
                return _gData.LengthCountType;
            }
        }
        /// <summary>
        /// Holds one length limit per column as comma-separated numbers. Each entry is normalised
        /// through double parsing, and its position in the list is kept even when the entry is
        /// unreadable.
        /// </summary>
        [Category("*アイテム"), Description("文字数制限")]
        public string LengthColumnsString
        {
            set
            {

                string[] cbuf = value.Split(',');
                // The list is cleared first, so every assignment replaces all previous limits
                // rather than merging with them.
                _gData.lengthColumnsString.Clear();
                // An empty string splits into a single empty entry. That case leaves the list
                // empty rather than holding one blank limit.
                if (cbuf.Length == 1 && cbuf[0] == "")
                    return;

                foreach (string p in cbuf)
                {
                    string n = "";
                    try
                    {
                        // double.Parse uses the current culture and the result is re-formatted, so
                        // "5.0" is stored as "5". Text that does not parse is stored as "" so
                        // later entries keep their column positions. For example, "10,abc,5.0"
                        // becomes "10", "" and "5".
                        n = double.Parse(p).ToString();
                    }
                    catch
                    {
                        n = "";
                    }
                    _gData.lengthColumnsString.Add(n);
                }
            }
            get
            {
                // Joining the normalised entries means the text read back may differ from what was
                // set: "10,abc,5.0" reads back as "10,,5".
                return string.Join(",", _gData.lengthColumnsString.ToArray());
            }
        }
        /// <summary>
        /// Stored in _gData.CursorMode with no repaint from this setter.
        /// </summary>
        [Category("*表示"), Description("カーソル形状（箱・下線）"), DefaultValue(global::EasyGrid.Model.CURSOR_MODE.BOX)]
        public global::EasyGrid.Model.CURSOR_MODE CursorMode
        {
            set
            {
                _gData.CursorMode = value;
            }
            get
            {
                return _gData.CursorMode;
            }
        }
        /// <summary>
        /// Stored in _gData.Gradation. DesignSetting sets it last among its fields, and its getter
        /// emits it as the final ';' entry.
        /// </summary>
        [Category("*表示"), Description("ヘッダグラデーション")]
        public bool Gradation
        {
            set
            {

                _gData.Gradation = value;
            }
            get
            {
                return _gData.Gradation;

            }
        }

        /// <summary>
        /// Values at or above vscrBar.Maximum are clamped to Maximum, so with Maximum 50, setting
        /// 80 gives 50. Values below Minimum go straight to ScrollBar.Value, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [Category("*表示"), Description("縦スクロール位置")]
        public int scrollPos
        {
            set
            {
                if (vscrBar.Maximum > value)
                    vscrBar.Value = value;
                else
                    vscrBar.Value = vscrBar.Maximum;
            }
            get
            {
                return vscrBar.Value;
            }
        }

        /// <summary>
        /// ControlRect reads and writes _gData.ControlMargin, while TextRect below reads and writes
        /// _gData.TextMargin. Neither setter triggers a layout.
        /// </summary>
        [Category("*表示"), Description("項目余白")]
        public System.Windows.Forms.Padding ControlRect
        {
            set
            {

                _gData.ControlMargin = value;
            }
            get
            {
                return _gData.ControlMargin;
            }
        }
        [Category("*表示"), Description("コントロール余白")]
        public System.Windows.Forms.Padding TextRect
        {
            set
            {
                _gData.TextMargin = value;
            }
            get
            {
                return _gData.TextMargin;
            }
        }
        /// <summary>
        /// Unlike scrollPos, the value goes to vscrBar.Value without clamping, so anything outside
        /// Minimum..Maximum throws from the scroll bar.
        /// </summary>
        [Category("*表示"), Description("縦スクロール位置")]
        public int ScrollVerticalPosition
        {
            set
            {
                this.vscrBar.Value = value;
            }
            get
            {
                return vscrBar.Value;
            }
        }
        /// <summary>
        /// Written to hscrBar.Value without clamping, so a value outside the bar's Minimum..Maximum
        /// throws from the scroll bar.
        /// </summary>
        [Category("*表示"), Description("横スクロール位置")]
        public int ScrollHorizonPosition
        {
            set
            {
                this.hscrBar.Value = value;
            }
            get
            {
                return hscrBar.Value;
            }
        }
        /// <summary>
        /// Stored in _gData.TextBoxTransparent only.
        /// </summary>
        [Category("*表示"), Description("テキストボックス透過(未）")]
        public bool TextBoxTransParent
        {
            set
            {
                _gData.TextBoxTransparent = value;
            }
            get
            {
                return _gData.TextBoxTransparent;
            }
        }
        /// <summary>
        /// Stored in _gData.TextBoxTabLength with no range check.
        /// </summary>
        [Category("*表示"), Description("テキストボックスタブ幅")]
        public int TextBoxTabLength
        {
            set
            {
                _gData.TextBoxTabLength = value;
            }
            get
            {
                return _gData.TextBoxTabLength;
            }
        }

        /// <summary>
        /// The four header colors are plain _gData fields. DesignSetting fills all four through
        /// GetColorCode, and its getter writes them back by Color.Name.
        /// </summary>
        [Category("*表示"), Description("ヘッダバックカラー")]
        public System.Drawing.Color HeadForeColor
        {
            set
            {
                _gData.headForeColor = value;
            }
            get
            {
                return _gData.headForeColor;
            }
        }
        [Category("*表示"), Description("ヘッダバックカラー")]
        public System.Drawing.Color HeadBackDarkColor
        {
            set
            {
                _gData.headBackDarkColor = value;
            }
            get
            {
                return _gData.headBackDarkColor;
            }
        }
        [Category("*表示"), Description("ヘッダバックカラー")]
        public System.Drawing.Color HeadBackLightColor
        {
            set
            {
                _gData.headBackLightColor = value;
            }
            get
            {
                return _gData.headBackLightColor;
            }
        }
        [Category("*表示"), Description("ヘッダバックカラー")]
        public System.Drawing.Color HeadBackColor
        {
            set
            {
                _gData.headBackColor = value;
            }
            get
            {
                return _gData.headBackColor;
            }
        }
        /// <summary>
        /// Stored inverted, because _gData keeps CursorOff. Setting CursorVisible to false sets
        /// CursorOff to true, and reading returns its negation.
        /// </summary>
        [Category("*表示"), Description("カーソル表示")]
        public bool CursorVisible
        {
            get
            {
                return !_gData.CursorOff;
            }
            set
            {
                _gData.CursorOff = value ? false : true;
            }
        }

        /// <summary>
        /// Stored in _gData.RowColorBlend. DesignSetting reads and writes it as one of its ';'
        /// entries.
        /// </summary>
        [Category("*表示"), Description("選択色を背景色とブレンド")]
        public bool RowColorBlend
        {
            set
            {
                _gData.RowColorBlend = value;
            }
            get
            {
                return _gData.RowColorBlend;
            }
        }
        /// <summary>
        /// Stored in _gData.markBackColor. DesignSetting fills it from MarkBackColor through
        /// GetColorCode.
        /// </summary>
        [Category("*表示"), Description("マークバックカラー")]
        public System.Drawing.Color MarkBackColor
        {
            set
            {
                _gData.markBackColor = value;
            }
            get
            {
                return _gData.markBackColor;
            }
        }
        /// <summary>
        /// Stored in _gData.GridLine; the setter does not repaint.
        /// </summary>
        [Category("*表示"), Description("境界線VISIBLE")]
        public bool GridLine
        {
            set
            {
                _gData.GridLine = value;

            }
            get
            {
                return _gData.GridLine;
            }
        }

        /// <summary>
        /// Stored in _gData.cellBackColor and carried through DesignSetting as CellBackColor.
        /// </summary>
        [Category("*表示"), Description("セルバックカラー")]
        public System.Drawing.Color CellBackColor
        {
            set
            {
                _gData.cellBackColor = value;
            }
            get
            {
                return _gData.cellBackColor;
            }
        }
        /// <summary>
        /// Not part of DesignSetting's string, so this color is set and read only through this
        /// property.
        /// </summary>
        [Category("*表示"), Description("テキストボックス選択時の背景色")]
        public System.Drawing.Color CellBackColorTextBox
        {
            set
            {
                _gData.cellBackColorTextBox = value;
            }
            get
            {
                return _gData.cellBackColorTextBox;

            }
        }
        /// <summary>
        /// Stored in _gData.selectBackColor and carried through DesignSetting as SelectBackColor.
        /// </summary>
        [Category("*表示"), Description("セレクトバックカラー")]
        public System.Drawing.Color SelectBackColor
        {
            set
            {
                _gData.selectBackColor = value;
            }
            get
            {
                return _gData.selectBackColor;
            }
        }
        /// <summary>
        /// Stored in _gData.cursorBorderColor and carried through DesignSetting as
        /// CursorBorderColor.
        /// </summary>
        [Category("*表示"), Description("カーソルボーダーカラー")]
        public System.Drawing.Color CursorBorderColor
        {
            set
            {
                _gData.cursorBorderColor = value;
            }
            get
            {
                return _gData.cursorBorderColor;
            }
        }
        /// <summary>
        /// Reads and writes _gData._backGradation; the setter stores the enum without repainting.
        /// </summary>
        [DefaultValue(global::EasyGrid.Model.BACK_GRADATION.gNormal), Category("*表示"), Description("背景グラデーション")]
        public global::EasyGrid.Model.BACK_GRADATION backGradation
        {
            set
            {
                _gData._backGradation = value;
            }
            get
            {
                return _gData._backGradation;
            }
        }
        /// <summary>
        /// Stored in _gData.selectRowBackColor only.
        /// </summary>
        [DefaultValue(true), Category("*表示"), Description("Rowモード時選択バックカラー")]
        public bool selectRowBackColor
        {
            set
            {
                _gData.selectRowBackColor = value;
            }
            get
            {
                return _gData.selectRowBackColor;
            }
        }
        /// <summary>
        /// Besides storing the flag, the setter shows or hides vscrBar and calls
        /// ScrollBarRefresh(false). DesignSetting writes the same _gData flag without these two
        /// steps.
        /// </summary>
        [DefaultValue(true), Category("*動作"), Description("スクロールバーvisible")]
        public bool scrollBarVisible
        {
            set
            {
                _gData.ScrollBarVisible = value;
                vscrBar.Visible = value;
                ScrollBarRefresh(false);
            }
            get
            {
                return _gData.ScrollBarVisible;
            }
        }
        /// <summary>
        /// Stored in _gData.ComboboxFocusedDropDown only.
        /// </summary>
        [DefaultValue(true), Category("*動作"), Description("Comboboxフォーカス時ドロップダウン")]
        public bool ComboBoxFocusedDropDown
        {
            set
            {
                _gData.ComboboxFocusedDropDown = value;
            }
            get
            {
                return _gData.ComboboxFocusedDropDown;
            }
        }

        /// <summary>
        /// gridBackColor1 and gridBackColor2 are separate _gData colors, and both travel through
        /// DesignSetting as GridBackColor1 and GridBackColor2.
        /// </summary>
        [Category("*表示"), Description("背景色１")]
        public System.Drawing.Color gridBackColor1
        {
            set
            {
                _gData.gridBackColor1 = value;
            }
            get
            {
                return _gData.gridBackColor1;
            }
        }
        [Category("*表示"), Description("背景色２")]
        public System.Drawing.Color gridBackColor2
        {
            set
            {
                _gData.gridBackColor2 = value;
            }
            get
            {
                return _gData.gridBackColor2;
            }
        }
        /// <summary>
        /// A new row height recalculates the column layout through gridColumnsWidthSet. Only in
        /// design mode is the surface painted at once; at run time this setter requests no repaint.
        /// </summary>
        [Category("*表示"), Description("行ピクセル数")]
        public int lineHeight
        {
            set
            {
                _gData.lineHeight = value;
                gridColumnsWidthSet();
                if (this.DesignMode)
                    OnPaint(null);

            }
            get
            {
                return _gData.lineHeight;
            }
        }

        /// <summary>
        /// Stored in _gData.selectBorder. DesignSetting sets it through this property.
        /// </summary>
        [Category("*表示"), Description("選択行ボーダーあり")]
        public bool selectBorder
        {
            set
            {
                _gData.selectBorder = value;

            }
            get
            {
                return _gData.selectBorder;
            }
        }
        /// <summary>
        /// Stored in _gData.headerSort; DesignSetting writes the same field directly.
        /// </summary>
        [Category("*ヘッダー"), Description("ヘッダーソート有効化・無効化")]
        public bool headerSort
        {
            set
            {
                _gData.headerSort = value;

            }
            get
            {
                return _gData.headerSort;
            }
        }
        /// <summary>
        /// Stores the header captions text in _gData and repaints in design mode. No splitting or
        /// validation happens here.
        /// </summary>
        [Category("*ヘッダー"), Description("ヘッダー文字列\nタイトルA,タイトルB・・・")]
        public string headerString
        {
            set
            {
                _gData.headerString = value;
                if (DesignMode)
                    OnPaint(null);
            }
            get
            {
                return _gData.headerString;
            }
        }
        /// <summary>
        /// Shares _gData.headerDisplay with HeaderVisible below, so the two properties always read
        /// the same value.
        /// </summary>
        [Category("*ヘッダー"), Description("表示・非表示（旧仕様")]
        public bool headerDisplay
        {
            set
            {
                _gData.headerDisplay = value;
                if (DesignMode)
                    OnPaint(null);
            }
            get
            {
                return _gData.headerDisplay;
            }
        }

        /// <summary>
        /// Holds the header column layout. Commas separate items, '&amp;' separates groups, and an
        /// item may carry '*' at its ends. The setter validates the text, rebuilds
        /// headerColumnsList, recalculates widths and repaints in design mode.
        /// </summary>
        [Category("*ヘッダー"), Description("ヘッダーカラム数文字列 Default ColumnsString\n200,200,200&&*200,200,200")]
        public string headerColumnsString
        {
            set
            {
                // Regex.Match returns the first run of digits, ',', '&' and '*', and that run must
                // equal the whole value, which rejects any other character, spaces included. So
                // "200,200" passes, while "200, 200" fails because the run stops at the space.
                System.Text.RegularExpressions.Match mc = System.Text.RegularExpressions.Regex.Match(value, @"(?:(,|&|\d|\*))+");

                if (mc.Success)
                {
                    if (mc.Value != value)
                        throw new System.Exception("入力書式が違います");
                }
                else
                {
                    // An empty value has no such run but is still accepted, giving an empty
                    // headerColumnsList below.
                    if (value != "")
                        throw new System.Exception("入力書式が違います");
                }
                // Unless PointMakeStoped is set, the existing headerPoint is initialised and set
                // to null. When PointMakeStoped is true, the old headerPoint is kept.
                if (!PointMakeStoped)
                {
                    if (_gData.headerPoint != null)
                    {
                        _gData.headerPoint.Initialize();
                        _gData.headerPoint = null;
                    }
                }
                _gData.headerColumnsString = value;
                _gData.headerColumnsList.Clear();
                // Leading and trailing '&' are trimmed before splitting on '&'. For example,
                // "200,200&&*100,200" splits into "200,200", "" and "*100,200". The empty middle
                // piece is skipped, so headerColumnsList gets two entries.
                string[] stbuf = _gData.headerColumnsString.Trim(' ', '&').Split('&');
                for (int i = 0; i < stbuf.Length; i++)
                {
                    foreach (string n in stbuf[i].Split(','))
                    {
                        if (n != "")
                        {
                            try
                            {
                                // Each comma item must be an integer once '*' is trimmed from its
                                // ends. So "*100" passes, while "1*00" fails and throws.
                                int.Parse(n.Trim('*'));
                            }
                            catch
                            {
                                throw new System.Exception("書式が違います。");
                            }
                        }
                    }
                    if (stbuf[i] != "")
                        _gData.headerColumnsList.Add(stbuf[i]);
                }
                // Column widths are recalculated from the new layout, and the designer surface
                // then repaints when in design mode.
                gridColumnsWidthSet();
                if (DesignMode)
                    OnPaint(null);
            }
            get
            {
                return _gData.headerColumnsString;
            }
        }
        [Category("*ヘッダー"), Description("表示・非表示")]
        public bool HeaderVisible
        {
            set
            {
                _gData.headerDisplay = value;
                if (DesignMode)
                    OnPaint(null);
            }
            get
            {
                return _gData.headerDisplay;
            }
        }
        /// <summary>
        /// Stored in _gData.headerReverse only.
        /// </summary>
        [Category("*ヘッダー"), Description("ヘッダークリックイベント発生")]
        public bool headerReverse
        {
            set
            {
                _gData.headerReverse = value;
            }
            get
            {
                return _gData.headerReverse;
            }
        }

        /// <summary>
        /// Stored in _gData. VirtualControl saves this value when turned on and restores it when
        /// turned off.
        /// </summary>
        [Category("*入力モード"), Description("True：コントロールを随時表示。False：確定時にEdit"),DefaultValue(true)]
        public bool VirtualModeNoEditView
        {
            set
            {
                _gData.VirtualModeNoEditView = value;
            }
            get
            {
                return _gData.VirtualModeNoEditView;
            }
        }
        /// <summary>
        /// Stored in _gData. Like VirtualModeNoEditView, it is saved and restored by
        /// VirtualControl.
        /// </summary>
        [Category("*入力モード"), Description("入力モードVirtual=Enterで次のControlへ移動（VirtualControl時）"), DefaultValue(true)]
        public bool VirtualModeEnterNext
        {
            set
            {
                _gData.VirtualModeEnterNext = value;
            }
            get
            {
                return _gData.VirtualModeEnterNext;
            }
        }

        /// <summary>
        /// Only stores cancelEvent; the setter itself does not repaint.
        /// </summary>
        [Category("*動作"), Description("描画を停止する"), DefaultValue(false)]
        public bool CancelEvent
        {
            set
            {
                cancelEvent = value;
            }
            get
            {
                return cancelEvent;
            }
        }

        /// <summary>
        /// Write-only: there is no getter, so the flag can be set but not read through this
        /// property.
        /// </summary>
        [Category("*動作"), Description("キー操作を無効にする")]
        public bool CancelInternalKeyEvent
        {
            set
            {
                cancelInternalKeyEvent = value;
            }
        }


        /// <summary>
        /// The flag is stored first. Then both work bitmaps are rebuilt through MakeBitMapWork and
        /// MakeBitMapApiWork, and the grid is redrawn.
        /// </summary>
        [Category("*動作"), Description("メモリ消費低減"),DefaultValue(false)]
        public bool MemorySafe
        {
            set
            {
                _gData.MemorySafe = value;
                MakeBitMapWork();
                MakeBitMapApiWork();
                redraw();

            }
            get
            {
                return _gData.MemorySafe;
            }
        }


        /// <summary>
        /// Stored in _gData.ColumnsMoveWidth. DesignSetting converts its text with Convert.ToInt32
        /// before setting it here.
        /// </summary>
        [Category("*動作"), Description("表示・非表示（旧仕様"), DefaultValue(10)]
        public int ColumnsMoveWidth
        {
            set
            {
                _gData.ColumnsMoveWidth = value;
            }
            get
            {
                return _gData.ColumnsMoveWidth;
            }
        }

        /// <summary>
        /// Stored in _gData.TabFocusOut only.
        /// </summary>
        [Category("*動作"), Description("TAB移動制御"), DefaultValue(false)]
        public bool TabFocusOut
        {
            set
            {
                _gData.TabFocusOut = value;
            }
            get
            {
                return _gData.TabFocusOut;
            }
        }

        /// <summary>
        /// Setting true while already true returns without repainting. Every other assignment,
        /// false to false included, stores the flag and calls OnPaint(null), whether or not in
        /// design mode.
        /// </summary>
        [Category("*動作"), Description("表示（見た目トーンダウン）ディセーブル")]
        public bool DrawDisable
        {
            set
            {
                if (_gData.DrawDisable && value)
                    return;
                _gData.DrawDisable = value;
                OnPaint(null);
            }
            get
            {
                return _gData.DrawDisable;
            }
        }
        /// <summary>
        /// Stored in _gData.wordWrap; DesignSetting writes the same field directly.
        /// </summary>
        [DefaultValue(true), Category("*動作"), Description("ワードラップ")]
        public bool WordWrap
        {
            set
            {
                _gData.wordWrap = value;
            }
            get
            {
                return _gData.wordWrap;
            }
        }

        /// <summary>
        /// Stored in _gData.controlStrech only.
        /// </summary>
        [DefaultValue(false), Category("*動作"), Description("Controlストレッチモード")]
        public bool controlStrech
        {
            set
            {
                _gData.controlStrech = value;
            }
            get
            {
                return _gData.controlStrech;
            }
        }

        /// <summary>
        /// Besides storing the flag, the setter shows or hides hscrBar and calls
        /// ScrollBarRefresh(false). FixedColumns calls this setter when it needs the bar shown.
        /// </summary>
        [DefaultValue(false), Category("*動作"), Description("水平スクロールバーvisible")]
        public bool HscrollBarVisible
        {
            set
            {
                _gData.HScrollBarVisible = value;
                hscrBar.Visible = value;
                ScrollBarRefresh(false);
            }
            get
            {
                return _gData.HScrollBarVisible;
            }
        }

        /// <summary>
        /// VirtualControl overwrites this value: turning it on forces iVirtual, and turning it off
        /// restores the saved stockInputMode.
        /// </summary>
        [DefaultValue(false), Category("*入力モード"), Description("入力モード：Virtual=フォーカスインで、コントロール表示")]
        public INPUT_MODE inputMode
        {
            set
            {
                _gData.inputMode = value;
            }
            get
            {
                return _gData.inputMode;
            }
        }

        /// <summary>
        /// Reads and writes the IsBackColor member rather than _gData.
        /// </summary>
        [DefaultValue(false), Category("*動作"), Description("BACK_COLOR使用")]
        public bool BackColorUse
        {
            get
            {
                return IsBackColor;
            }
            set
            {
                IsBackColor = value;
            }
        }
        /// <summary>
        /// Stored in _gData.selectionMode. DesignSetting maps its boolean to sRow or sCell.
        /// </summary>
        [DefaultValue(SELECTION_MODE.sRow), Category("*動作"), Description("セレクションモード")]
        public SELECTION_MODE selectionMode
        {
            set
            {
                _gData.selectionMode = value;

            }
            get
            {
                return _gData.selectionMode;
            }
        }
        /// <summary>
        /// Set splits on "&amp;" into entries, and get joins them with "&amp;" again, so
        /// "1&amp;2" reads back as "1&amp;2".
        /// </summary>
        [Category("*動作"), Description("同時入力不可No設定")]
        public string Group
        {
            set
            {
                // An empty value splits into one empty entry, so Group then holds a single "" and
                // reads back as "".
                _gData.Group.Clear();
                foreach (string s in value.Split('&'))
                {
                    _gData.Group.Add(s);
                }
            }
            get
            {
                string stbuf = "";
                foreach (string s in _gData.Group)
                {
                    // Each entry gets a leading '&' and the first character is dropped afterwards.
                    // Entries "1" and "2" build "&1&2" and return "1&2".
                    stbuf = stbuf + "&" + s;
                }
                return stbuf.Length > 0 ? stbuf.Substring(1) : stbuf;
            }
        }
        /// <summary>
        /// Any positive count switches the horizontal scroll bar on through HscrollBarVisible,
        /// which itself calls ScrollBarRefresh(false). ScrollBarRefresh(true) then runs in every
        /// case, and setting 0 leaves the bar's visibility as it was.
        /// </summary>
        [Category("*動作"), Description("固定カラム")]
        public int FixedColumns
        {
            set
            {
                _gData.FixedColumns = value;
                if (value > 0 && !HscrollBarVisible)
                {
                    HscrollBarVisible = true;
                }
                ScrollBarRefresh(true);
            }
            get
            {
                return _gData.FixedColumns;
            }
        }
        /// <summary>
        /// Stores the fixed row count and always calls ScrollBarRefresh(true); unlike FixedColumns,
        /// no scroll bar is forced visible.
        /// </summary>
        [Category("*動作"), Description("固定カラム")]
        public int FixedRow
        {
            set
            {
                _gData.FixedRow = value;
                ScrollBarRefresh(true);
            }
            get
            {
                return _gData.FixedRow;
            }
        }
        /// <summary>
        /// Stored in _gData.MultiSelect; DesignSetting writes the same field directly.
        /// </summary>
        [Category("*動作"), Description("複数選択モード")]
        public bool multiSelect
        {
            set
            {
                _gData.MultiSelect = value;

            }
            get
            {
                return _gData.MultiSelect;
            }
        }
        /// <summary>
        /// Stored in _gData.VisibleToolTip only.
        /// </summary>
        [Category("*動作"), Description("ツールチップVisible")]
        public bool VisibleToolTip
        {
            set
            {
                _gData.VisibleToolTip = value;
            }
            get
            {
                return _gData.VisibleToolTip;
            }
        }
        /// <summary>
        /// No designer attributes; stores _gData.FileIConDraw only.
        /// </summary>
        public bool FileIconDraw
        {
            set
            {
                _gData.FileIConDraw = value;

            }
            get
            {
                return _gData.FileIConDraw;
            }
        }

        /// <summary>
        /// Kept in the control's own _HeaderSizeMove field rather than _gData. DesignSetting writes
        /// the same field.
        /// </summary>
        [DefaultValue(false), Category("*動作"), Description("カラム幅可変")]
        public bool HeaderSizeMove
        {
            set
            {
                _HeaderSizeMove = value;
            }
            get
            {
                return _HeaderSizeMove;
            }
        }
        /// <summary>
        /// Kept in the control's own _BoostMode field with no further action.
        /// </summary>
        public bool BoostMode
        {
            set
            {
                _BoostMode = value;
            }
            get
            {
                return _BoostMode;
            }
        }
        /// <summary>
        /// Kept in the control's own _NoClearDraw field with no further action.
        /// </summary>
        public bool NoClearDraw
        {
            set
            {
                _NoClearDraw = value;
            }
            get
            {
                return _NoClearDraw;
            }
        }
        [Category("*ページ"), Description("PagingMode=On時　指定ページを表示")]
        public int Page
        {
            set
            {

                // PageDataSetToDataSet runs while _Page still holds the old number. Only then is
                // the new number stored, the page data rebuilt through PageDataSetMake and the
                // grid redrawn. The value is not range-checked against PageCount here.
                PageDataSetToDataSet();
                _Page = value;
                PageDataSetMake();
                redraw();
            }
            get
            {
                return _Page;
            }
        }
        /// <summary>
        /// Returns the row count of the first table in BaseDS. It gives 0 when BaseDS is null or
        /// has no tables.
        /// </summary>
        [Category("*ページ"), Description("PagingMode=On時　全ページデータ件数")]
        public int CountInAllPage
        {
            get
            {
                if (BaseDS == null ||
                    BaseDS.Tables.Count == 0 ||
                    BaseDS.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }

                return BaseDS.Tables[0].Rows.Count;
            }
        }
        [Category("*ページ"), Description("PagingMode=On時　ページ総数を返す")]
        public int PageCount
        {
            get
            {
                // Returns 0 when there is no data, before the division below is reached.
                if (BaseDS == null || BaseDS.Tables.Count == 0 || BaseDS.Tables[0].Rows.Count == 0)
                    return 0;
                int icount = BaseDS.Tables[0].Rows.Count;
                // Ceiling division: 25 rows with PageMaxLine 10 give (25 + 9) / 10 = 3 pages, and
                // exactly 20 rows give 29 / 10 = 2. With rows present and PageMaxLine 0, this
                // division throws DivideByZeroException.
                return (icount + PageMaxLine - 1) / PageMaxLine;
            }
            set
            {
                // The setter only stores _PageCount; the getter above computes its result from
                // BaseDS and PageMaxLine.
                _PageCount = value;

            }
        }
        [Category("*ページ"), Description("PagingMode=On時　1ページ最大行数")]
        public int PageMaxLine
        {
            set
            {
                // Page is reset to 1 before the new line count is stored, so the current page is
                // saved back under the old size; page 1 is then rebuilt under the new one.
                if (_PageMaxLine != value)
                {
                    Page = 1;
                    _PageMaxLine = value;
                    // Setting Page = 1 already rebuilt and redrew once under the old size. This
                    // second PageDataSetMake and redraw apply the new line count.
                    PageDataSetMake();
                    redraw();
                }
            }
            get
            {

                return _PageMaxLine;
            }
        }
        /// <summary>
        /// Only stores _PagingMode; changing it does not rebuild pages or redraw.
        /// </summary>
        [Category("*ページ"), Description("ページ処理を行う")]
        public bool PagingMode
        {
            set
            {
                _PagingMode = value;

            }
            get
            {
                return _PagingMode;
            }
        }

        /// <summary>
        /// Kept in the control's own _ExpandMode field with no further action.
        /// </summary>
        public bool ExpandMode
        {
            set
            {
                _ExpandMode = value;

            }
            get
            {
                return _ExpandMode;
            }
        }

        /// <summary>
        /// Switches between the grid's own input controls and standard ones. It saves the
        /// input-mode settings when turned on and restores them when turned off.
        /// </summary>
        [Category("*入力モード"),DefaultValue(true), Description("独自コントロールを使用する。(false:標準コントロール）")]
        public bool VirtualControl
        {
            set
            {
                // Every control cached in ctrlObj is disposed and the cache emptied on each
                // assignment, even when the value does not change.
                foreach (string s in _gData.ctrlObj.Keys)
                {
                    (_gData.ctrlObj[s] as Control).Dispose();
                }
                _gData.ctrlObj.Clear();
                if (value)
                {
                    // Saving only on an off-to-on change keeps a repeated true from overwriting
                    // the stored settings with the forced virtual mode.
                    if (!_VirtualControl)
                    {
                        stockInputMode = inputMode;
                        stockVirtualModeEnterNext = VirtualModeEnterNext;
                        stockVirtualModeNoEditView = VirtualModeNoEditView;
                    }
                    this.inputMode = global::EasyGrid.Model.INPUT_MODE.iVirtual;
                }
                else
                {
                    // Restores from the stock fields on every false assignment, including false
                    // while already false.
                    this.VirtualModeEnterNext = this.stockVirtualModeEnterNext;
                    this.VirtualModeNoEditView = this.stockVirtualModeNoEditView;
                    this.inputMode = stockInputMode;
                }
                _VirtualControl = value;
            }
            get
            {
                return _VirtualControl;
            }
        }
        /// <summary>
        /// Returns the length of _gData.itemPoint.
        /// </summary>
        public int DispColumnsCount
        {
            get
            {
                return _gData.itemPoint.Length;
            }
        }
        #endregion

    } //class grid
} //namespace
