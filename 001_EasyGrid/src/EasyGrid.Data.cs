/*
 * Holds the data side of the grid: state flags and bitmaps shared with the paint and input code,
 * layout-string properties that fill _gData and rebuild the layout, and read, write and cursor
 * methods over the first table of _gData.item. Rows are counted two ways. Screen rows and
 * activeCell rows count the header line when headerDisplay is on, data rows do not, and the scroll
 * position is added to turn one into the other. In PagingMode the full set lives in BaseDS while
 * _gData.item holds one page. Per-cell buttons, progress bars and date pickers are made once per
 * screen-cell key and reused as rows scroll.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using EasyGrid.Model;
using EasyGrid.WindowsAPI;

namespace EasyGrid
{
    public partial class EasyGrid : System.Windows.Forms.UserControl
    {
        #region 変数定義

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.VScrollBar vscrBar;
        private System.Windows.Forms.HScrollBar hscrBar;

        /// <summary>
        /// キー入力用の隠しテキストボックス
        /// </summary>
        TextBox tx;

        Bitmap WorkBmp = null;              // 描画用ワーク（MemorySafe 時は無し）
        Bitmap apiWorkBmp = null;           // 1レコード分のAPI描画用ワーク
        Bitmap bmpCheckBox = null;          // チェックボックスの画像
        Bitmap bmpCheckBoxDisable = null;   // チェックボックスの画像（無効）

        easyColumnsSet _ecs;

        const int PS_SOLID = (int)Win32API.PENSTYLE.PS_SOLID;

        bool cancelEvent = false;               // 描画・イベントを止める
        bool controlEventCancel = false;        // コントロールのイベントを止める
        bool _paintOff = false;                 // 描画中
        bool _makeComboFlag = false;            // コンボ作成中
        bool editDrawFlg = false;               // 編集コントロール作成中
        bool _ValidateFlag = false;             // バリデート中
        bool _EveltKill = false;                // イベント停止
        bool Drawing = false;                   // OnPaint 中
        bool gDraw = false;                     // アイドル時に再描画する
        bool GraphThreading = false;            // 画像読込スレッド実行中
        bool PointMakeStoped = false;           // 位置情報を作り直さない
        bool SubShift = false;                  // 編集コントロールでのShift
        bool cancelInternalKeyEvent = false;    // キー操作を無効にする
        bool _DebugMode = false;
        bool stockVirtualModeEnterNext = true;
        bool stockVirtualModeNoEditView = true;

        bool _BoostMode = false;
        bool _NoClearDraw = false;
        bool _PagingMode = false;
        bool _ExpandMode = false;
        bool _HeaderSizeMove = false;
        INPUT_MODE stockInputMode = INPUT_MODE.iNormal;
        int _PageCount = 0;
        int PaintCount = 0;
        int _PrintOffSet = 0;

        #endregion

        #region プロパティ

        /// <summary>
        /// アクティブセル（Y はデータの行番号）
        /// </summary>
        [Browsable(false)]
        public Point activeCell
        {
            get
            {
                // _gData.activeCell.Y counts the header line as row 0 while the header is shown,
                // as the move and paint code places rows; this gives the data row, the one getValue
                // and the item events use, and -1 for none.
                int header = headerDisplay ? 1 : 0;
                // Example: with the header shown, an internal Y of 3 gives data row 2 and a Y of 0
                // gives -1; without the header, Y passes through unchanged.
                return new Point(_gData.activeCell.X, _gData.activeCell.Y < header ? -1 : _gData.activeCell.Y - header);
            }
        }

        /// <summary>
        /// データの行数
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            // Zero when no DataSet, or one with no tables, is set; otherwise only the first
            // table's rows are counted.
            get
            {
                if (!IsGridDataSet())
                {
                    return 0;
                }
                return _gData.item.Tables[0].Rows.Count;
            }
        }

        /// <summary>
        /// Format: lines of one record separated by "&amp;", each a comma-separated list of widths;
        /// a leading "*" marks a cell that the cell above spans into, e.g. "60,100&amp;*60,50,50".
        /// </summary>
        [Category("*アイテム"), Description("カラム幅文字列\n100,100&*100,100")]
        public string columnsString
        {
            set
            {
                // The string is stored as given and returned unchanged by the getter;
                // gridColumnsWidthSet rebuilds the layout from it.
                _gData.columnsWidthString = value;
                gridColumnsWidthSet();
                // The scroll bar sits below the header lines, whose height follows the layout.
                ScrollBarRefresh(false);
                // In the designer the paint runs at once, so the new layout shows without waiting
                // for a repaint.
                if (DesignMode)
                    OnPaint(null);
            }
            get
            {
                return _gData.columnsWidthString;
            }
        }

        /// <summary>
        /// Comma-separated edit mark per item (E, ED, EDC, A, T, e, M, C, B, P, D0..D5, or empty).
        /// </summary>
        [Category("*アイテム"), Description("コントロール文字列\nE,M,C,B,P,D0・・・")]
        public string controlString
        {
            set
            {
                // An empty string gives an empty array, since Split on "" would give one empty
                // mark; "E,,M" gives three marks with the middle one empty. The getter joins with
                // commas, so the text round-trips.
                _gData.controlString = value == "" ? new string[0] : value.Split(',');
                // The marks are copied into the item positions when the layout is made, so a layout
                // already made is made again.
                if (_gData.columnsWidthString != "")
                {
                    gridColumnsWidthSet();
                }
                if (DesignMode)
                    OnPaint(null);
            }
            get
            {
                return string.Join(",", _gData.controlString);
            }
        }

        /// <summary>
        /// Comma-separated alignment per item: L, M (centre) or R.
        /// </summary>
        [Category("*アイテム"), Description("文字位置文字列\nL,M,R・・・")]
        public string textAlignString
        {
            set
            {
                // Parsed as controlString is: "M,L,R" gives centre, left and right for the first
                // three items, and "" gives no entries.
                _gData.textAlignString = value == "" ? new string[0] : value.Split(',');
                if (_gData.columnsWidthString != "")
                {
                    gridColumnsWidthSet();
                }
                if (DesignMode)
                    OnPaint(null);
            }
            get
            {
                return string.Join(",", _gData.textAlignString);
            }
        }

        /// <summary>
        /// 表示するデータ（PagingMode 時は全ページ分）
        /// </summary>
        [Browsable(false)]
        public DataSet DataSet
        {
            set
            {
                // Setting the property always starts on page 1, whatever page was shown before.
                if (_PagingMode)
                {
                    // The whole set is kept in BaseDS and the grid shows one page of it.
                    BaseDS = value;
                    _Page = 1;
                    PageDataSetMake();
                }
                else
                {
                    ItemDataSetSet(value);
                }
                redraw();
            }
            get
            {
                if (_PagingMode && BaseDS.Tables.Count > 0)
                {
                    // Edits on the page shown go back into the whole set first.
                    PageDataSetToDataSet();
                    return BaseDS;
                }
                return _gData.item;
            }
        }

        [Category("*動作"), Description("エンター移動方向（下段カラム指定時）")]
        public FOCUS_DIRECTION EnterMoveDirection
        {
            set
            {
                _EnterSMoveDirection = value;
            }
            get
            {
                return _EnterSMoveDirection;
            }
        }

        [Category("*動作"), Description("エンターで下へ移動するカラム\n0,3・・・")]
        public string EnterMoveDownTargetColumns
        {
            set
            {
                _EnterMoveDownTargetColumns = value;
            }
            get
            {
                return _EnterMoveDownTargetColumns;
            }
        }

        /// <summary>
        /// 画面に表示できる行数（ヘッダ、最後の一部だけ見える行を含む）
        /// </summary>
        [Browsable(false)]
        public int MaxLineFromScreen
        {
            get
            {
                // A record spans one line of lineHeight per entry in columnsList; with no layout
                // yet it counts as one line, so the multiplier is never zero.
                int useColumns = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;
                // Example: Height 200, no horizontal bar, lineHeight 22, one line per record: 200
                // / 22 = 9 whole records, plus 1 for the partly visible one, gives 10.
                return (this.Height - (HscrollBarVisible ? hscrBar.Height : 0)) / (_gData.lineHeight * useColumns) + 1;
            }
        }

        [Category("*印刷"), Description("印刷時のヘッダー縦位置")]
        public int PrintOffSet
        {
            set
            {
                _PrintOffSet = value;
            }
            get
            {
                return _PrintOffSet;
            }
        }

        #endregion

        #region データ

        /// <summary>
        /// 再描画
        /// </summary>
        public void redraw()
        {
            // OnPaint is called directly with null arguments, so the paint runs now rather than on
            // the next paint message.
            OnPaint(null);
        }

        /// <summary>
        /// データセットが登録されているか
        /// </summary>
        public bool IsGridDataSet()
        {
            // True once a DataSet with at least one table is set; a table with no rows still
            // counts.
            return _gData.item != null && _gData.item.Tables.Count > 0;
        }

        /// <summary>
        /// セルの値（row はデータの行番号）。セルが無い場合は null
        /// </summary>
        public string getValue(int row, int col)
        {
            // No data, or a row or column outside the first table, gives null instead of throwing;
            // makeButton turns that null into an empty string.
            if (!IsGridDataSet() || row < 0 || col < 0 ||
                row >= _gData.item.Tables[0].Rows.Count || col >= _gData.item.Tables[0].Columns.Count)
            {
                return null;
            }
            // A DBNull cell gives an empty string, as DBNull.ToString does.
            return _gData.item.Tables[0].Rows[row][col].ToString();
        }

        /// <summary>
        /// セルの値からマクロ（#READONLY: など）を外した表示文字列
        /// </summary>
        public string getValueExt(int row, int col)
        {
            string value = getValue(row, col);
            if (value == null)
            {
                return null;
            }
            // The macros are added to dcTextDispControl without clearing it, so callers clear it
            // first when they read the markers afterwards.
            if (_gData.blTextDispControl)
            {
                SearchTextExpand(value);
            }
            // Each macro text in dcTextDispControl, followed by a colon, is cut from the value
            // wherever it occurs, not only at the start.
            foreach (string key in _gData.dcTextDispControl.Keys)
            {
                value = value.Replace(_gData.dcTextDispControl[key] + ":", "");
            }
            return value;
        }

        /// <summary>
        /// セルに値を書く（row はデータの行番号）。画面は呼び出し側で描き直す
        /// </summary>
        public void setValue(int row, int col, string value)
        {
            // Unlike getValue there is no range check here: an out-of-range row or column throws
            // from the DataTable indexer.
            _gData.item.Tables[0].Rows[row][col] = value;
        }

        /// <summary>
        /// 表示するデータセットを入れ替えて、選択行とスクロール範囲を合わせる
        /// </summary>
        private void ItemDataSetSet(DataSet ds)
        {
            // The data set is stored first because Count, read below, looks at it.
            _gData.item = ds;
            // lineDraw reads reverseRow as one bool per data row, 0 to Count - 1.
            _gData.reverseRow.Clear();
            for (int i = 0; i < Count; i++)
            {
                _gData.reverseRow[i] = false;
            }
            // One scroll step is one record; the last record can scroll up to the top line.
            vscrBar.Maximum = Count > 0 ? Count - 1 : 0;
            // The bar may lower its Value to fit the new Maximum, so scrollPos is read from the
            // bar after Maximum is set.
            _gData.scrollPos = vscrBar.Value;
            ScrollBarRefresh(false);
        }

        /// <summary>
        /// カーソルを指定行数移動する（ページ移動）
        /// </summary>
        /// <param name="rows">移動する行数（マイナスは上）</param>
        public void CursorMove(int rows)
        {
            // With no rows nothing moves, not even the column.
            if (Count == 0)
            {
                return;
            }
            // Example with the header shown and 10 rows: Y runs from 1 to 10; moving 20 rows from
            // Y 2 gives 22, clamped to 10, and moving -20 gives 1, the first data row.
            int header = headerDisplay ? 1 : 0;
            int y = _gData.activeCell.Y + rows;
            if (y > Count - 1 + header)
            {
                y = Count - 1 + header;
            }
            if (y < header)
            {
                y = header;
            }
            // A cursor with no column gets column 0, so the moved row has a cell to mark.
            if (_gData.activeCell.X < 0)
            {
                _gData.activeCell.X = 0;
            }
            // The view scrolls by the same number of rows, then as little more as keeps the row
            // between the header and the last whole line.
            int useColumns = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;
            // bottomLine is the last whole record line, counted from 0: Height 200, lineHeight 22
            // and one line per record give 200 / 22 - 1 = 8.
            int bottomLine = ((this.Height - (HscrollBarVisible ? hscrBar.Height : 0)) / (_gData.lineHeight * useColumns)) - 1;
            int pos = vscrBar.Value + rows;
            // The top visible data row may not pass the cursor's data row. Continuing the example:
            // scroll 0 plus 20 is 20, cut to 10 - 1 = 9, which also equals Maximum 9.
            if (pos > y - header)
            {
                pos = y - header;
            }
            // At least y - bottomLine, so the cursor stays at or above the last whole line.
            if (pos < y - bottomLine)
            {
                pos = y - bottomLine;
            }
            if (pos > vscrBar.Maximum)
            {
                pos = vscrBar.Maximum;
            }
            if (pos < 0)
            {
                pos = 0;
            }
            // Cursor, bar and scrollPos are set together, so the paint and scroll code agree.
            _gData.activeCell.Y = y;
            vscrBar.Value = pos;
            _gData.scrollPos = pos;
            markSet(_gData.activeCell.Y);
        }

        /// <summary>
        /// 指定セルにフォーカスを移す（row はデータの行番号、-1 で選択なし）
        /// </summary>
        public void setFocus(int row, int col)
        {
            // A row of -1 with the header shown gives Y 0, the header line, which activeCell
            // reports as -1.
            _gData.activeCell.X = col;
            _gData.activeCell.Y = row + (headerDisplay ? 1 : 0);
            if (row >= 0 && row < Count)
            {
                // The row is scrolled into view when it lies above or below the screen.
                int useColumns = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;
                int bottomLine = ((this.Height - (HscrollBarVisible ? hscrBar.Height : 0)) / (_gData.lineHeight * useColumns)) - 1;
                int pos = vscrBar.Value;
                // A row above the top becomes the top row.
                if (pos > row)
                {
                    pos = row;
                }
                // A row below the last whole line is brought up to it: bottomLine 8 and Y 15 give
                // a position of at least 7.
                if (pos < _gData.activeCell.Y - bottomLine)
                {
                    pos = _gData.activeCell.Y - bottomLine;
                }
                if (pos > vscrBar.Maximum)
                {
                    pos = vscrBar.Maximum;
                }
                vscrBar.Value = pos < 0 ? 0 : pos;
                _gData.scrollPos = vscrBar.Value;
            }
            // Focus goes to the hidden text box that takes key input, whatever cell is chosen.
            tx.Focus();
            redraw();
            // markSet runs only for a real data row, and after the repaint.
            if (row >= 0 && row < Count)
            {
                markSet(_gData.activeCell.Y);
            }
        }

        #endregion

        #region ページ

        /// <summary>
        /// 表示中のページのデータを全体のデータセット（BaseDS）に戻す
        /// </summary>
        private void PageDataSetToDataSet()
        {
            // There is nothing to copy when paging is off, no data is set, or the grid already
            // shows BaseDS itself.
            if (!_PagingMode || BaseDS == null || BaseDS.Tables.Count == 0 || !IsGridDataSet() || _gData.item == BaseDS)
            {
                return;
            }
            DataTable baseTable = BaseDS.Tables[0];
            DataTable page = _gData.item.Tables[0];
            // _Page counts from 1: page 3 with 50 lines per page starts at row 100.
            int start = (_Page - 1) * _PageMaxLine;
            // These are the rows the page came from: with 120 rows in BaseDS, page 3 covers rows
            // 100 to 119, so oldCount is min(50, 20) = 20; past the end it is 0.
            int oldCount = Math.Max(0, Math.Min(_PageMaxLine, baseTable.Rows.Count - start));
            // The page's rows replace the rows it was made from; rows added to the page are
            // inserted after them and rows removed from it are removed.
            for (int i = 0; i < page.Rows.Count; i++)
            {
                if (i < oldCount)
                {
                    baseTable.Rows[start + i].ItemArray = page.Rows[i].ItemArray;
                }
                else
                {
                    DataRow row = baseTable.NewRow();
                    row.ItemArray = page.Rows[i].ItemArray;
                    // Example: a page of 22 rows over 20 old ones inserts the two new rows at 120
                    // and 121, right after the page's old rows.
                    baseTable.Rows.InsertAt(row, start + i);
                }
            }
            // Removal runs from the end so the indexes still to remove do not shift: a page cut to
            // 18 rows removes base rows 119, then 118.
            for (int i = oldCount - 1; i >= page.Rows.Count; i--)
            {
                baseTable.Rows.RemoveAt(start + i);
            }
        }

        /// <summary>
        /// 全体のデータセットから Page のページを作って表示する
        /// </summary>
        private void PageDataSetMake()
        {
            if (!_PagingMode || BaseDS == null || BaseDS.Tables.Count == 0)
            {
                return;
            }
            // Clone copies the tables and columns but no rows, so the page has BaseDS's schema.
            DataSet ds = BaseDS.Clone();
            int start = (_Page - 1) * _PageMaxLine;
            // The loop stops at the end of BaseDS, so the last page may be short and a page past
            // the end is empty.
            for (int i = start; i < start + _PageMaxLine && i < BaseDS.Tables[0].Rows.Count; i++)
            {
                ds.Tables[0].ImportRow(BaseDS.Tables[0].Rows[i]);
            }
            // The page's rows start as unchanged, whatever row state ImportRow carried over.
            ds.AcceptChanges();
            // The view goes back to the top before the new page is set, so the old scroll position
            // does not carry over.
            vscrBar.Value = 0;
            ItemDataSetSet(ds);
            // PageChange is raised only after the new page is in place.
            if (PageChange != null)
            {
                PageChange(this, EventArgs.Empty);
            }
        }

        #endregion

        #region リストデータセット（タブ区切り文字列から作る）

        public void ListDataSetClear()
        {
            // Clears both the stored lines and the column names, so the next list starts fresh.
            _ListDataSet.Clear();
            _ListColumns = "";
        }

        /// <summary>
        /// 列名（タブ区切り）
        /// </summary>
        public void ListDataSetColumns(string columns)
        {
            // The names are only stored here and split on tabs in MakeListDataSet, so columns and
            // rows can be given in any order before that call.
            _ListColumns = columns;
        }

        /// <summary>
        /// 1行分の値（タブ区切り）
        /// </summary>
        public void ListDataSetAdd(string values)
        {
            _ListDataSet.Add(values);
        }

        /// <summary>
        /// 登録した列と行でデータセットを作り、グリッドに表示する
        /// </summary>
        public void MakeListDataSet()
        {
            DataSet ds = new DataSet();
            ds.Tables.Add();
            // Each tab-separated name becomes a column; two equal names make Columns.Add throw a
            // DuplicateNameException.
            foreach (string name in _ListColumns.Split('\t'))
            {
                ds.Tables[0].Columns.Add(name);
            }
            foreach (string line in _ListDataSet)
            {
                DataRow row = ds.Tables[0].NewRow();
                string[] values = line.Split('\t');
                // Values past the last column are dropped; missing ones stay empty.
                for (int i = 0; i < values.Length && i < ds.Tables[0].Columns.Count; i++)
                {
                    row[i] = values[i];
                }
                ds.Tables[0].Rows.Add(row);
            }
            // All rows start as unchanged.
            ds.AcceptChanges();
            // The list is assigned through the DataSet property, so in PagingMode it becomes
            // BaseDS and page 1 is shown.
            this.DataSet = ds;
        }

        #endregion

        #region 制御コントロール

        /// <summary>
        /// ボタン。仮想コントロール・デザイン時は hdc に描き、それ以外は Button を置く
        /// </summary>
        private void makeButton(IntPtr hdc, IntPtr hdcC, int row, int col)
        {
            try
            {
                // A FixedVirVScrPos of 0 or more is used instead of the scroll bar; the other
                // control makers read it the same way.
                int scrollPos = (this.FixedVirVScrPos >= 0) ? this.FixedVirVScrPos : this.vscrBar.Value;
                // Example: header shown, screen row 3 and scroll 10 give data row 12.
                int dataRow = (row - (this.headerDisplay ? 1 : 0)) + scrollPos;
                string value = "";
                if (this.DesignMode)
                {
                    // In the designer the caption is fixed sample text, so a button still shows.
                    value = "Dummy";
                }
                else if (this.IsGridDataSet())
                {
                    value = this.getValue(dataRow, col);
                    value = (value == null) ? "" : value;
                }
                // As for Enter on a button cell: "#0" and "#READONLY:" disable it, "#2" and
                // "#NOVISIBLE" hide it, and "#1" is no part of the caption.
                bool enabled = value.IndexOf("#0") < 0 && value.IndexOf("#READONLY:") < 0;
                bool visible = value.IndexOf("#2") < 0 && value.IndexOf("#NOVISIBLE") < 0;
                string caption = value.Replace("#READONLY:", "").Replace("#0", "").Replace("#1", "");
                // Virtual or design mode draws the button straight into hdc; otherwise a real
                // Button is placed on the grid.
                if (this.VirtualControl || this.DesignMode)
                {
                    // Zero-width items and hidden cells draw nothing.
                    if (this._gData.itemPoint[col].width == 0 || !visible)
                    {
                        return;
                    }
                    if (!this.DesignMode && (!this.IsGridDataSet() || (dataRow >= this._gData.item.Tables[0].Rows.Count)))
                    {
                        return;
                    }
                    // DrawDisable draws the lines and text at DrawTransRate instead of the full
                    // level 100; the face fill always uses 100.
                    int shadeLevel = this._gData.DrawDisable ? DrawTransRate : 100;
                    int left = this._gData.itemPoint[col].left + 1;
                    // Example: lineHeight 22, two lines per record, screen row 3, item top 22: 22
                    // + 3 * 2 * 22 + 1 = 155.
                    int top = this._gData.itemPoint[col].top + ((row * this._gData.columnsList.Count) * this._gData.lineHeight) + 1;
                    int right = (left + this._gData.itemPoint[col].width) - 3;
                    int bottom = (top + this._gData.itemPoint[col].height) - 2;
                    // A raised face: light on the top and left, shadow and a dark edge on the
                    // bottom and right.
                    Win32API.FillRect(hdc, left, top, right, bottom, SystemColors.Control, 100);
                    Win32API.Line(hdc, left, top, right, top, 1, SystemColors.ControlLightLight, shadeLevel, Win32API.PENSTYLE.PS_SOLID);
                    Win32API.Line(hdc, left, top, left, bottom, 1, SystemColors.ControlLightLight, shadeLevel, Win32API.PENSTYLE.PS_SOLID);
                    Win32API.Line(hdc, right - 2, top + 1, right - 2, bottom - 1, 1, SystemColors.ControlDark, shadeLevel, Win32API.PENSTYLE.PS_SOLID);
                    Win32API.Line(hdc, left + 1, bottom - 2, right - 1, bottom - 2, 1, SystemColors.ControlDark, shadeLevel, Win32API.PENSTYLE.PS_SOLID);
                    Win32API.Line(hdc, right - 1, top, right - 1, bottom, 1, SystemColors.ControlDarkDark, shadeLevel, Win32API.PENSTYLE.PS_SOLID);
                    Win32API.Line(hdc, left, bottom - 1, right, bottom - 1, 1, SystemColors.ControlDarkDark, shadeLevel, Win32API.PENSTYLE.PS_SOLID);
                    IntPtr font = Win32API.SetFont(hdc, (int)_gData.ft.Size, new StringBuilder(_gData.ft.FontFamily.Name), _gData.ft.Style);
                    try
                    {
                        Win32API.SetBkMode(hdc, Win32API.TRANSPARENT);
                        // The height of "A" in the chosen font centres the text: a cell from 155
                        // to 175 with text 16 high places it at 157.
                        Point size = Win32API.getTextSize(hdc, new StringBuilder("A"));
                        Color textColor = enabled ? SystemColors.ControlText : SystemColors.GrayText;
                        Win32API.DrawText(hdc, hdcC, left + 2, top + ((bottom - top) - size.Y) / 2, right - 2, bottom - 1,
                            font, new StringBuilder(caption), textColor.R, textColor.G, textColor.B, shadeLevel, false, "M");
                    }
                    finally
                    {
                        // The font made by SetFont is deleted even when drawing throws.
                        Win32API.DeleteObject(font);
                    }
                }
                else
                {
                    // Controls are keyed by screen cell, column first, so the same Button is
                    // reused for whatever data row scrolls into that line.
                    string key = col.ToString() + "," + row.ToString();
                    int top = this._gData.itemPoint[col].top + ((row * this._gData.columnsList.Count) * this._gData.lineHeight);
                    // Handlers are wired only when the Button is made, so reusing it does not add
                    // them again.
                    if (this._gData.ctrlObj[key] == null)
                    {
                        this._gData.ctrlObj[key] = new Button();
                        ((Button)this._gData.ctrlObj[key]).Click += new EventHandler(this.EasyGrid_Click);
                        ((Button)this._gData.ctrlObj[key]).Enter += new EventHandler(this.EasyGrid_Enter);
                        ((Button)this._gData.ctrlObj[key]).GotFocus += new EventHandler(this.EasyGrid_GotFocus);
                        ((Button)this._gData.ctrlObj[key]).Leave += new EventHandler(this.EasyGrid_Leave);
                        ((Button)this._gData.ctrlObj[key]).PreviewKeyDown += new PreviewKeyDownEventHandler(this.EasyGridSub_PreviewKeyDown);
                        ((Button)this._gData.ctrlObj[key]).KeyDown += new KeyEventHandler(this.EasyGrid_KeyDown);
                        ((Button)this._gData.ctrlObj[key]).KeyUp += new KeyEventHandler(this.EasyGridSub_KeyUp);
                    }
                    // A key that already holds another kind of control is left alone.
                    if (!(this._gData.ctrlObj[key] is Button))
                    {
                        return;
                    }
                    Button button = (Button)this._gData.ctrlObj[key];
                    if (this._gData.item.Tables.Count > 0)
                    {
                        // row counts the header line and scrollPos is added, so a screen line past
                        // the last data row hides its button.
                        if ((row + scrollPos) >= (this._gData.item.Tables[0].Rows.Count + (this._gData.headerDisplay ? 1 : 0)))
                        {
                            button.Visible = false;
                            return;
                        }
                    }
                    button.Font = this.Font;
                    button.Left = this._gData.itemPoint[col].left + 1;
                    button.Top = top + 1;
                    button.Width = this._gData.itemPoint[col].width - 3;
                    button.Height = this._gData.itemPoint[col].height - 2;
                    // Tag puts the data row first and the column second, the reverse of the key,
                    // as the pickers' Tag is read in EasyGrid_DateValueChanged.
                    button.Tag = dataRow.ToString() + "," + col.ToString();
                    button.TabStop = false;
                    button.Text = caption;
                    button.Enabled = enabled;
                    // Setting Parent adds the control to the grid's Controls.
                    button.Parent = this;
                    button.Visible = visible && this._gData.itemPoint[col].width > 0;
                }
            }
            catch (Exception exception)
            {
                // Any failure is rethrown as a plain Exception whose message starts with
                // getFuncName()'s text.
                throw new Exception(this.getFuncName() + " : " + exception.Message);
            }
        }

        /// <summary>
        /// プログレスバー。仮想入力モード・デザイン時は lineDraw が描くので、それ以外で ProgressBar を置く
        /// </summary>
        private void makeProgressBar(int row, int col)
        {
            try
            {
                if (this._gData.inputMode == INPUT_MODE.iVirtual || this.DesignMode)
                {
                    return;
                }
                int scrollPos = (this.FixedVirVScrPos >= 0) ? this.FixedVirVScrPos : this.vscrBar.Value;
                int dataRow = (row - (this.headerDisplay ? 1 : 0)) + scrollPos;
                string key = col.ToString() + "," + row.ToString();
                int top = this._gData.itemPoint[col].top + ((row * this._gData.columnsList.Count) * this._gData.lineHeight);
                if (this._gData.ctrlObj[key] == null)
                {
                    this._gData.ctrlObj[key] = new ProgressBar();
                    ((ProgressBar)this._gData.ctrlObj[key]).Click += new EventHandler(this.EasyGrid_Click);
                }
                if (!(this._gData.ctrlObj[key] is ProgressBar))
                {
                    return;
                }
                ProgressBar bar = (ProgressBar)this._gData.ctrlObj[key];
                // A screen line past the data hides a bar made for an earlier scroll position.
                if (!this.IsGridDataSet() || dataRow >= this._gData.item.Tables[0].Rows.Count)
                {
                    bar.Visible = false;
                    return;
                }
                // The macros are read as VProgressDraw reads them: #BAR_RANGE(over,max) gives the
                // maximum, and a value that is no number shows half way.
                this._gData.dcTextDispControl.Clear();
                string value = this.getValueExt(dataRow, col);
                int maximum = 100;
                if (this._gData.dcTextDispControl.ContainsKey("#BAR_RANGE"))
                {
                    string[] range = GetMacroParams(this._gData.dcTextDispControl["#BAR_RANGE"]);
                    if (range != null && range.Length >= 2)
                    {
                        // Only the second parameter is read; if it is not an integer, int.Parse
                        // throws and the catch below rethrows.
                        maximum = int.Parse(range[1]);
                    }
                }
                int point;
                if (!int.TryParse(value, out point))
                {
                    // Example: maximum 200 and the text "n/a" give 100.
                    point = maximum / 2;
                }
                bar.Maximum = maximum;
                // The value is clamped into range: 250 with maximum 200 shows 200, and a negative
                // value shows Minimum.
                bar.Value = Math.Max(bar.Minimum, Math.Min(maximum, point));
                bar.Left = this._gData.itemPoint[col].left + 1;
                bar.Top = top + 1;
                bar.Width = this._gData.itemPoint[col].width - 3;
                bar.Height = this._gData.itemPoint[col].height - 2;
                bar.Tag = dataRow.ToString() + "," + col.ToString();
                bar.Parent = this;
                // #NOVISIBLE, from the markers getValueExt collected, hides the bar.
                bar.Visible = !this._gData.dcTextDispControl.ContainsKey("#NOVISIBLE") && this._gData.itemPoint[col].width > 0;
            }
            catch (Exception exception)
            {
                throw new Exception(this.getFuncName() + " : " + exception.Message);
            }
        }

        /// <summary>
        /// 日付入力。編集マーク D0～D5 の書式で表示し、変更はセルに書き戻す
        /// </summary>
        private void makeDateTimePicker(int row, int col, bool typeVirtual)
        {
            try
            {
                if (this.DesignMode)
                {
                    return;
                }
                int scrollPos = (this.FixedVirVScrPos >= 0) ? this.FixedVirVScrPos : this.vscrBar.Value;
                string key = col.ToString() + "," + row.ToString();
                int top = this._gData.itemPoint[col].top + ((row * this._gData.columnsList.Count) * this._gData.lineHeight);
                if (typeVirtual)
                {
                    // In virtual mode every cell shares the one picker stored under the key "vir".
                    key = "vir";
                }
                if (this._gData.ctrlObj[key] == null)
                {
                    this._gData.ctrlObj[key] = new DateTimePicker();
                    ((DateTimePicker)this._gData.ctrlObj[key]).GotFocus += new EventHandler(this.EasyGrid_Enter);
                    ((DateTimePicker)this._gData.ctrlObj[key]).ValueChanged += new EventHandler(this.EasyGrid_DateValueChanged);
                    ((DateTimePicker)this._gData.ctrlObj[key]).PreviewKeyDown += new PreviewKeyDownEventHandler(this.EasyGridSub_PreviewKeyDown);
                    ((DateTimePicker)this._gData.ctrlObj[key]).KeyUp += new KeyEventHandler(this.EasyGridSub_KeyUp);
                    ((DateTimePicker)this._gData.ctrlObj[key]).KeyDown += new KeyEventHandler(this.EasyGrid_KeyDown);
                    ((DateTimePicker)this._gData.ctrlObj[key]).LostFocus += new EventHandler(this.EasyGrid_Leave);
                }
                if (!(this._gData.ctrlObj[key] is DateTimePicker))
                {
                    return;
                }
                DateTimePicker picker = (DateTimePicker)this._gData.ctrlObj[key];
                // A picker that has focus keeps what is being typed into it.
                if (picker.Focused)
                {
                    return;
                }
                if (this._gData.item.Tables.Count > 0)
                {
                    // As in makeButton, screen lines past the data hide the picker.
                    if ((row + scrollPos) >= (this._gData.item.Tables[0].Rows.Count + (this._gData.headerDisplay ? 1 : 0)))
                    {
                        picker.Visible = false;
                        return;
                    }
                }
                bool visible = true;
                string value = this.getValue((row - (this.headerDisplay ? 1 : 0)) + scrollPos, col);
                if (value == null)
                {
                    value = "";
                }
                // Prefixes match in any case and only at the start, with #READONLY: tested before
                // #NOVISIBLE:, so "#READONLY:#NOVISIBLE:x" is read-only and hidden, while the
                // reverse order leaves "#READONLY:x" as the text.
                if (value.ToUpper().IndexOf("#READONLY:") == 0)
                {
                    value = value.Substring("#READONLY:".Length);
                    picker.Enabled = false;
                }
                else
                {
                    picker.Enabled = true;
                }
                if (value.ToUpper().IndexOf("#NOVISIBLE:") == 0)
                {
                    value = value.Substring("#NOVISIBLE:".Length);
                    visible = false;
                }
                // Format is set to Custom so that CustomFormat takes effect.
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = DateFormat(this._gData.itemPoint[col].editMark);
                // As lineDraw shows it, a value that is no date stands for now. The change made
                // here is no edit, so it is not written back.
                DateTime date;
                if (!DateTime.TryParse(value, out date))
                {
                    date = DateTime.Now;
                }
                // controlEventCancel is raised for this assignment so EasyGrid_DateValueChanged
                // returns at once, then put back as it was rather than cleared, which keeps any
                // outer suppression.
                bool keepCancel = controlEventCancel;
                controlEventCancel = true;
                picker.Value = date;
                controlEventCancel = keepCancel;
                picker.Font = this.Font;
                // The picker is centred in the item: an item height of 22 and a picker height of
                // 20 add 1.
                top += (this._gData.itemPoint[col].height - picker.Height) / 2;
                picker.Left = this._gData.itemPoint[col].left;
                picker.Top = top;
                picker.Width = this._gData.itemPoint[col].width;
                picker.TabStop = false;
                picker.Tag = ((row - (this.headerDisplay ? 1 : 0)) + scrollPos).ToString() + "," + col.ToString();
                picker.Parent = this;
                if (this._gData.itemPoint[col].width == 0)
                {
                    visible = false;
                }
                picker.Visible = visible;
            }
            catch (Exception exception)
            {
                throw new Exception(this.getFuncName() + " : " + exception.Message);
            }
        }

        /// <summary>
        /// 編集マーク（D0～D5）の日付書式
        /// </summary>
        private string DateFormat(string editMark)
        {
            // Marks not listed here, D3 among them, get the default pattern with date and time.
            switch (editMark)
            {
                case "D0":
                    return "yyyy/MM/dd";
                case "D1":
                    return "yyyy-MM-dd";
                case "D2":
                    return "yyyy年MM月dd日";
                case "D4":
                    return "yyyy-MM-dd HH:mm:ss";
                case "D5":
                    return "yyyy年MM月dd日 HH時mm分ss秒";
                default:
                    return "yyyy/MM/dd HH:mm:ss";
            }
        }

        /// <summary>
        /// 日付入力の変更をセルに書き戻す（Tag は "行,列"）
        /// </summary>
        private void EasyGrid_DateValueChanged(object sender, EventArgs e)
        {
            // Returns while either flag is set, as when makeDateTimePicker fills the picker.
            if (controlEventCancel || cancelEvent)
            {
                return;
            }
            DateTimePicker picker = (DateTimePicker)sender;
            // Tag is "dataRow,col" as makeDateTimePicker sets it.
            string[] pos = picker.Tag.ToString().Split(',');
            int row = int.Parse(pos[0]);
            int col = int.Parse(pos[1]);
            // The cell receives text in the picker's own format, so a D0 column stores yyyy/MM/dd
            // text rather than a DateTime.
            setValue(row, col, picker.Value.ToString(picker.CustomFormat));
            if (CellValueChanged != null)
            {
                // Raised with the picker as sender and the column's name.
                CellValueChanged(picker, ItemEventArgsMake(row, col, _gData.item.Tables[0].Columns[col].ColumnName, MouseButtons.None));
            }
        }

        #endregion

        #region Win32

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int NativeSendMessage(IntPtr hWnd, int msg, int wParam, int[] lParam);

        /// <summary>
        /// SendMessage（EM_SETTABSTOPS に使う）。user32 の無い環境（Mono）では何もしない
        /// </summary>
        private int SendMessage(IntPtr hWnd, int msg, int wParam, int[] lParam)
        {
            // A missing user32 or entry point gives 0 instead of an exception; other failures
            // still propagate.
            try
            {
                return NativeSendMessage(hWnd, msg, wParam, lParam);
            }
            catch (DllNotFoundException)
            {
                return 0;
            }
            catch (EntryPointNotFoundException)
            {
                return 0;
            }
        }

        #endregion
    }
}
