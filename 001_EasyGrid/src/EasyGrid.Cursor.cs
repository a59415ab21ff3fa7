/*
 * Moves the grid's active cell in response to clicks, header clicks and cursor keys, and creates,
 * focuses and removes the editing controls that sit over cells. A mouse position becomes a cell by
 * dividing it by the record band height (lineHeight times columnsList.Count) and matching the
 * remainder against the itemPoint rectangles. After a move, markSet repaints the row through
 * BitBltLineDraw, which draws either into a work bitmap blitted to the screen or straight onto the
 * screen DC, and controlDraw places per-column controls chosen by each column's editMark. In
 * iVirtual input mode a single editor, kept in ctrlObj under "vir", is built by editDraw and
 * removed by controlVirtualDispose; NormalControl mode places editors per cell. CellChange,
 * RowChange, Sorted and header_Click are raised as the cell or the row order changes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Permissions;
using EasyGrid.Model;

namespace EasyGrid
{
    public partial class EasyGrid : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// コントロールの描画
        /// </summary>
        /// <param name="hdc"></param>
        /// <param name="row"></param>
        private void controlDraw(IntPtr hdc, IntPtr hdcC, int row)
        {
            try
            {
                if (row == 0 && this.headerDisplay)
                {
                    return;
                }
                // Without a column layout there is nothing to place.
                if (_gData.itemPoint == null)
                {
                    return;
                }
                for (int col = 0; col < _gData.itemPoint.Length; col++)
                {
                    string text = this.getValue(row - (headerDisplay ? 1 : 0), col);
                    // A null value becomes empty so the IndexOf marker checks below cannot fail.
                    text = text == null ? "" : text;
                    // Marks are tested with IndexOf(...) == 0, so they match on a prefix: a mark
                    // beginning with C gets a check box, with P a progress bar, with B a button.
                    // These three are placed in every input mode.
                    if (_gData.itemPoint[col].editMark.IndexOf("C") == 0)
                    {
                        makeCheckBox(hdc, row, col);
                    }
                    if (_gData.itemPoint[col].editMark.IndexOf("P") == 0)
                    {
                        makeProgressBar(row, col); ;
                    }
                    if (_gData.itemPoint[col].editMark.IndexOf("B") == 0)
                    {
                        makeButton(hdc, hdcC, row, col);
                    }
                    // The remaining editors are placed per row only in NormalControl mode, or in
                    // the designer; in iVirtual mode editDraw builds one editor for the active
                    // cell instead.
                    if (_gData.inputMode == INPUT_MODE.NormalControl || this.DesignMode)
                    {
                        if (_gData.itemPoint[col].editMark.IndexOf("M") == 0)
                        {
                            this.makeComboBox(row, col, false);
                        }
                        // Marks starting with E (which already covers ED and EDC), T or A get a
                        // text box; lowercase e is tested on its own because IndexOf with a string
                        // is case-sensitive.
                        if (this._gData.itemPoint[col].editMark.IndexOf("E") == 0 ||
                            this._gData.itemPoint[col].editMark.IndexOf("T") == 0 ||
                            this._gData.itemPoint[col].editMark.IndexOf("ED") == 0 ||
                            this._gData.itemPoint[col].editMark.IndexOf("EDC") == 0 ||
                            this._gData.itemPoint[col].editMark.IndexOf("A") == 0 ||
                            this._gData.itemPoint[col].editMark.IndexOf("e") == 0)
                        {
                            // At run time, cell text containing #READONLY: or #NOVISIBLE: gets no
                            // text box; in design mode one is placed anyway.
                            if (this.DesignMode == true || (text.IndexOf("#READONLY:") < 0 && (text.IndexOf("#NOVISIBLE:") < 0)))
                            {
                                makeTextBox(row, col, false);
                            }
                        }
                        if (_gData.itemPoint[col].editMark.IndexOf("D") == 0)
                        {
                            makeDateTimePicker(row, col, false);
                        }
                    }
                }
                // Update makes the pending paint of the placed controls run now.
                this.Update();
            }
            catch (Exception ex)
            {
                // Only the message is carried over, prefixed with getFuncName(); the other methods
                // here wrap their exceptions the same way.
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }


        #region 制御コントロール

        /// <summary>
        /// 編集中のコントロールを解放します
        /// </summary>
        private void controlVirtualDispose(bool Focus)
        {
            // Removes the single iVirtual editor kept under "vir", if there is one. When Focus is
            // true, focus first moves to tx, so the editor's leave and validate handlers run
            // before it is destroyed.
            try
            {
                // While _ValidateFlag is set, the editor is left alone.
                if (_ValidateFlag)
                {
                    return;
                }
                if (_gData.ctrlObj.ContainsKey("vir"))
                {
                    if (Focus)
                    {
                        this.tx.Focus();
                    }
                    // Focusing tx can run handlers that set _ValidateFlag, so the flag is checked
                    // again. Past this check the editor is moved to Top -100, out of view, then
                    // disposed and its key removed, so ctrlObj holds no disposed control.
                    if (_ValidateFlag)
                    {
                        return;
                    }
                    (_gData.ctrlObj["vir"] as System.Windows.Forms.Control).Top = -100;
                    // Only ComboBox, TextBox and DateTimePicker editors are disposed here; a
                    // control of another type would only be moved and removed from ctrlObj.
                    if (_gData.ctrlObj["vir"] is ComboBox)
                    {
                        (_gData.ctrlObj["vir"] as ComboBox).Dispose();
                    }
                    if (_gData.ctrlObj["vir"] is TextBox)
                    {
                        (_gData.ctrlObj["vir"] as TextBox).Dispose();
                    }
                    if (_gData.ctrlObj["vir"] is DateTimePicker)
                    {
                        (_gData.ctrlObj["vir"] as DateTimePicker).Dispose();
                    }
                    _gData.ctrlObj.Remove("vir");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        #endregion


        #region マウス操作（クリック、移動、ヘッダークリック）

        /// <summary>
        /// マウスXY座標をDataSetのポジションに変換します
        /// </summary>
        /// <param name="mx"></param>
        /// <param name="my"></param>
        /// <param name="Direct">中心値（バーの状態を関知しない)</param>
        /// <returns></returns>
        private Point getMouseXYtoDataSetPos(int mx, int my, bool Direct)
        {
            // Maps a pixel position to a cell, X being the itemPoint index and Y the row. The band
            // number is my divided by the band height, and the offset inside the band (zan) is
            // matched against each item's rectangle. The result is (-1, -1) when nothing matches
            // or the point is on the header line.
            try
            {

                bool ToBack = false;
                int x = -1;
                int y = -1;

                // Example: lineHeight 20 and two column lines give a 40-pixel band, so my = 95 is
                // screen row 2 with zan = 95 - 80 = 15.
                int row = my / (_gData.lineHeight * _gData.columnsList.Count);

                int testRow = (row + this.vscrBar.Value);
                // With Direct, the scroll offset is ignored when deciding whether the row is
                // fixed.
                testRow = Direct ? row : testRow;

                // The condition is false only for the header line, that is, headerDisplay set and
                // row plus scroll equal to 0.
                if ((headerDisplay == true && row + this.vscrBar.Value == 0) == false || headerDisplay == false)
                {


                    int zan = my - (row * _gData.lineHeight * _gData.columnsList.Count);
                    // A negative my, such as the probe cursorUp sends just above the top line,
                    // divides to row 0 because integer division truncates toward zero. For
                    // example, my = -5 with a 40-pixel band gives zan = 35 after the correction,
                    // and ToBack makes the result one row earlier.
                    if (zan < 0)
                    {
                        zan += _gData.lineHeight * _gData.columnsList.Count;
                        ToBack = true;
                    }

                    for (int col = 0; col < _gData.itemPoint.Length; col++)
                    {
                        if (_gData.itemPoint[col].left <= mx && _gData.itemPoint[col].top <=
                         zan && _gData.itemPoint[col].width + _gData.itemPoint[col].left >= mx &&
                         _gData.itemPoint[col].height + _gData.itemPoint[col].top >= zan)
                        {
                            x = col;

                            // Rows up to FixedRow (one fewer without a header) do not scroll, so
                            // their screen row is returned as is; other rows get vscrBar.Value
                            // added.
                            if (testRow <= (this.FixedRow - (headerDisplay ? 0 : 1)))
                            {
                                y = row - (ToBack ? 1 : 0);
                                break;
                            }
                            else
                            {
                                y = (row + this.vscrBar.Value) - (ToBack ? 1 : 0);
                                break;
                            }
                        }
                    }
                }
                return new Point(x, y);
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        /// <summary>
        /// クリックした位置でアクティブセルを位置設定する
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void locateToActiveCell(int x, int y)
        {
            // Sets _gData.activeCell from a click at (x, y), leaving it at (-1, -1) when no item
            // rectangle holds the point. row is the absolute row (band plus scroll) and rows is
            // the pixel top of that band, so y - rows is the offset inside the record.
            try
            {
                _gData.activeCell.X = -1;
                _gData.activeCell.Y = -1;
                int row = y / (_gData.lineHeight * _gData.columnsList.Count) + vscrBar.Value;
                int rows = (row - vscrBar.Value) * lineHeight * _gData.columnsList.Count;
                for (int col = 0; col < _gData.itemPoint.Length; col++)
                {
                    if (_gData.itemPoint[col].left <= x &&
                        _gData.itemPoint[col].top <= y - rows &&
                        _gData.itemPoint[col].width + _gData.itemPoint[col].left >= x &&
                        _gData.itemPoint[col].height + _gData.itemPoint[col].top >= y - rows)
                    {
                        // A click in the first screen band with the header shown always gives Y 0,
                        // whatever the scroll.
                        if (row - vscrBar.Value == 0 && headerDisplay == true)
                        {
                            _gData.activeCell.X = col;
                            _gData.activeCell.Y = 0;
                            break;
                        }
                        else
                        {
                            _gData.activeCell.X = col;
                            _gData.activeCell.Y = row;
                            break;
                        }
                    }
                }

                //Y軸位置補正（データ存在の無い行にポジションした場合）
                if (row >= this._gData.item.Tables[0].Rows.Count + (headerDisplay ? 1 : 0))
                {
                    // A click below the last data row is clamped to that row: with 10 data rows
                    // and the header shown, a click on row 15 sets Y to 10. This happens even when
                    // no item matched and X is still -1.
                    _gData.activeCell.Y = _gData.item.Tables[0].Rows.Count - 1 + (headerDisplay ? 1 : 0);
                }

                // CellChange is raised only when a column was hit and Y is not negative.
                if (CellChange != null && _gData.activeCell.X >= 0)
                {
                    if (activeCell.Y >= 0)
                    {
                        CellChange(this, ItemEventArgsMake());
                    }
                }
                // With flagSpanUD set, the whole grid is redrawn after the move.
                if (_gData.flagSpanUD)
                {
                    redraw();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        /// <summary>
        /// ヘッダークリック時はソートされたデーターセットにして再描画します。
        /// </summary>
        /// <param name="e">イベント引数</param>
        private void headerClick(System.Windows.Forms.MouseEventArgs e)
        {
            // The active cell and the mouse cursor are saved here and restored in finally, so a
            // header click sorts without moving the grid cursor.
            Point keepActiveCell = _gData.activeCell;
            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            int headerNo = 0;
            try
            {
                // locateToActiveCell is used here to learn which column was hit; it can raise
                // CellChange along the way.
                locateToActiveCell(e.X, e.Y);
                if (_gData.activeCell.X < 0 || _gData.activeCell.Y < 0)
                {
                    return;
                }
                headerNo = _gData.activeCell.X;
                // When headerPoint rectangles exist, the header index comes from the one holding
                // the click, with right and bottom edges excluded. It can differ from the data
                // column found above and is used only for the header_Click event.
                if (_gData.headerPoint != null)
                {
                    for (int i = 0; i < _gData.headerPoint.Length; i++)
                    {
                        if (e.X >= _gData.headerPoint[i].left &&
                            e.X < _gData.headerPoint[i].left + _gData.headerPoint[i].width &&
                            e.Y >= _gData.headerPoint[i].top &&
                            e.Y < _gData.headerPoint[i].top + _gData.headerPoint[i].height)
                        {
                            headerNo = i; break;
                        }
                    }
                }
                if (this.headerSort == false)
                {
                    return;
                }
                string sort = "";
                if (this._gData.item.Tables.Count == 0)
                {
                    return;
                }
                // The column index must exist in the table before its name goes into the sort
                // expression.
                if (this._gData.item.Tables[0].Columns.Count <= _gData.activeCell.X)
                {
                    return;
                }
                // Clone copies the schema only; the sorted rows are imported into the copy below,
                // and the copy replaces _gData.item.
                DataSet ds = _gData.item.Clone();
                // The order toggles: a column at ASC goes to DESC, and any other state (DESC or
                // empty) goes to ASC. The first click on a column sorts it ascending, the second
                // descending.
                if (_gData.Sort[_gData.activeCell.X] == "ASC")
                {
                    sort = _gData.item.Tables[0].Columns[_gData.activeCell.X].ColumnName + " DESC";
                    _gData.Sort[_gData.activeCell.X] = "DESC";
                }
                else
                {
                    sort = _gData.item.Tables[0].Columns[_gData.activeCell.X].ColumnName + " ASC";
                    _gData.Sort[_gData.activeCell.X] = "ASC";
                }
                // Every other column's state is cleared, so one column is sorted at a time and a
                // click on a different column starts at ASC.
                for (int i = 0; i < _gData.Sort.Count; i++)
                {
                    if (i != _gData.activeCell.X)
                    {
                        _gData.Sort[i] = "";
                    }
                }
                // An empty filter selects all rows, ordered by an expression such as "Name DESC".
                DataRow[] dr = _gData.item.Tables[0].Select("", sort);
                foreach (DataRow d in dr)
                {
                    ds.Tables[0].ImportRow(d);
                }
                _gData.item = ds;

                if (this.Sorted != null)
                {
                    this.Sorted(this, null);
                }
                // OnPaint is called directly with null arguments to repaint at once.
                this.OnPaint(null);
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
            finally
            {
                // Because this is in finally, header_Click is raised even after the early returns,
                // for example when headerSort is false or no cell was hit, and headerNo then stays
                // 0. The column name is read from the current table, which after a sort is the new
                // copy.
                _gData.activeCell = keepActiveCell;
                if (this.header_Click != null)
                {
                    this.header_Click(this, ItemEventArgsMake(0, headerNo, _gData.item.Tables[0].Columns[headerNo].ColumnName, e.Button));
                }
                this.Cursor = oldCursor;
            }
        }
        #endregion

        #region 編集

        /// <summary>
        /// セルの編集セット
        /// </summary>
        public void editDraw()
        {
            // Builds the single iVirtual editor for the active cell. It returns without work when
            // no row is active or while an earlier call is still focusing an editor.
            if (activeCell.Y < 0)
            {
                return;
            }
            if (editDrawFlg)
            {
                return;
            }
            try
            {
                // FixedVrtSrcPos is the offset that turns the data row into a screen row: 0 for
                // fixed rows, vscrBar.Value otherwise. For example, active row 12 with scroll 5
                // puts the editor on screen row 7. The value is published in FixedVirVScrPos until
                // finally resets it to -1.
                int FixedVrtSrcPos = this._gData.activeCell.Y <= (this.FixedRow - (this.headerDisplay ? 0 : 1)) ? 0 : this.vscrBar.Value;
                FixedVirVScrPos = FixedVrtSrcPos;
                if (_gData.item.Tables.Count == 0 || _gData.activeCell.X >= _gData.item.Tables[0].Columns.Count)
                {
                    return;
                }
                // Only iVirtual mode builds editors here; in NormalControl mode controlDraw places
                // them per row.
                if (_gData.inputMode == INPUT_MODE.iVirtual)
                {
                    // Any earlier editor is removed first; if _ValidateFlag keeps it, no new
                    // editor is built.
                    controlVirtualDispose(true);
                    if (_ValidateFlag)
                    {
                        return;
                    }
                    // A combo box is built only for cells without #READONLY: or #NOVISIBLE: in
                    // their text, but the redraw runs for any M column. _makeComboFlag stays set
                    // across the build and that redraw.
                    if (_gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("M") == 0)
                    {
                        if (_gData.item.Tables[0].Rows[activeCell.Y][activeCell.X].ToString().IndexOf("#READONLY:") < 0)
                        {
                            if (_gData.item.Tables[0].Rows[activeCell.Y][activeCell.X].ToString().IndexOf("#NOVISIBLE:") < 0)
                            {
                                _makeComboFlag = true;
                                makeComboBox(_gData.activeCell.Y - FixedVrtSrcPos, _gData.activeCell.X, true);
                            }
                        }
                        this.redraw();
                        _makeComboFlag = false;
                    }
                    // The text-box marks here are E (covering ED and EDC), A and T; a value
                    // containing #READONLY or #NOVISIBLE gets no box.
                    if (_gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("E") == 0 ||
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("ED") == 0 ||
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("A") == 0 ||
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("EDC") == 0 ||
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("T") == 0)
                    {
                        if (getValue(activeCell.Y, activeCell.X).IndexOf("#READONLY") < 0)
                        {
                            if (getValue(activeCell.Y, activeCell.X).IndexOf("#NOVISIBLE") < 0)
                            {
                                makeTextBox(_gData.activeCell.Y - FixedVrtSrcPos, _gData.activeCell.X, true);
                            }
                        }
                    }
                    // A date picker is built without any marker check.
                    if (_gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("D") == 0)
                    {
                        makeDateTimePicker(_gData.activeCell.Y - FixedVrtSrcPos, _gData.activeCell.X, true);
                    }
                    // editDrawFlg is set while the new editor takes focus, so any call back into
                    // editDraw during that focus change returns at the top.
                    if (_gData.ctrlObj.ContainsKey("vir"))
                    {
                        editDrawFlg = true;
                        (_gData.ctrlObj["vir"] as System.Windows.Forms.Control).Focus();
                        // With ControlMoveOnly, the text box gets the caret at position 0 and no
                        // selection.
                        if (_gData.ctrlObj["vir"] is TextBox && _gData.ControlMoveOnly)
                        {
                            (_gData.ctrlObj["vir"] as TextBox).Select(0, 0);
                            (_gData.ctrlObj["vir"] as TextBox).SelectionStart = 0;
                        }
                        editDrawFlg = false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
            finally
            {
                FixedVirVScrPos = -1;
            }
        }

        #region パブリック

        /// <summary>
        /// 制御ポジションコントロールの編集モードを解除します
        /// </summary>
        public void EditDispose()
        {
            // Clears the Ctrl and Shift key state and the shift-selection anchor, then removes the
            // editor with focus moved to tx.
            _gData.KeyCtrl = false;
            _gData.KeyShift = false;
            SelectShiftNo = -1;
            controlVirtualDispose(true);
        }

        /// <summary>
        /// 制御ポジションコントロールの編集モードを解除します
        /// </summary>
        /// <param name="FocusLock">フォーカスをはずさないで終了する</param>
        public void EditDispose(bool FocusLock)
        {
            // FocusLock is passed straight through as the Focus flag of controlVirtualDispose; the
            // key state is left as it is.
            controlVirtualDispose(FocusLock);
        }

        #endregion

        #endregion

        /// <summary>
        /// マーク位置補正
        /// </summary>
        /// <param name="row">行位置</param>
        private void markSet(int row)
        {
            // Completes a move to the active cell: it focuses or builds the cell's editor,
            // repaints the row, and updates the tooltip and RowChange. row is a display row that
            // counts the header line when it is shown.
            try
            {
                // Nothing happens when row, less the header line, lies after the active row, or
                // when no row is active.
                if ((row - (headerDisplay ? 1 : 0)) > activeCell.Y)
                {
                    return;
                }
                if (activeCell.Y < 0)
                {
                    return;
                }
                // In NormalControl mode, for a column with a C, M, E or A mark, the per-cell
                // editor gets focus if it exists, and a text box has its text selected; other
                // columns send focus to tx.
                if (_gData.inputMode == INPUT_MODE.NormalControl)
                {
                    //入力制御コントロール
                    if (_gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("C") == 0 ||
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("M") == 0 ||
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("E") == 0 ||
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("ED") == 0 ||
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("A") == 0 ||
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("EDC") == 0)
                    {

                        // NormalControl editors are keyed by column index and screen row, joined by
                        // a comma. For example, column 1, row 23 gives "1,23" and column 12, row 3
                        // gives "12,3".
                        string key = _gData.activeCell.X.ToString() + "," + (_gData.activeCell.Y - vscrBar.Value).ToString();
                        if (_gData.ctrlObj.ContainsKey(key))
                        {
                            (_gData.ctrlObj[key] as System.Windows.Forms.Control).Focus();
                            if (_gData.ctrlObj[key] is TextBox)
                            {
                                (_gData.ctrlObj[key] as TextBox).SelectAll();
                            }
                        }
                    }
                    else
                    {
                        this.tx.Focus();
                    }
                }
                else
                {
                    // In virtual mode, a column without an M, E, A or D mark drops any open
                    // editor. With ControlMoveOnly set, a column with one of those marks gets its
                    // editor built at once by editDraw.
                    if (_gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("M") != 0 &&
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("E") != 0 &&
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("A") != 0 &&
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("D") != 0 &&
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("ED") != 0 &&
                        _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("EDC") != 0)
                    {
                        this.controlVirtualDispose(true);
                    }
                    if (this._gData.ControlMoveOnly)
                    {
                        if (_gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("M") == 0 ||
                            _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("E") == 0 ||
                            _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("A") == 0 ||
                            _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("D") == 0 ||
                            _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("ED") == 0 ||
                            _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("EDC") == 0)
                        {
                            editDraw();
                        }
                    }
                }
                // The row is then repainted in place.
                BitBltLineDraw(row, true);
                // The tooltip is considered only while no virtual editor is open.
                if (activeCell.Y >= 0 && _gData.activeCell.X >= 0 && !_gData.ctrlObj.ContainsKey("vir"))
                {
                    float textWidth;
                    // The full text from getValueExt is measured in the grid font and compared
                    // with the column width.
                    using (Graphics gm = CreateGraphics()) textWidth = gm.MeasureString(getValueExt(activeCell.Y, activeCell.X), this.Font).Width;
                    if (textWidth > _gData.itemPoint[activeCell.X].width)
                    {
                        if (_gData.itemPoint[activeCell.X].editMark == "")
                        {
                            // The tooltip shows only for columns without an edit mark, with
                            // VisibleToolTip on, and for text not starting with # or BColor. It is
                            // placed at the item's left and at its top plus the band height times
                            // the active screen row.
                            if (VisibleToolTip == true && getValueExt(activeCell.Y, activeCell.X).IndexOf("#") != 0 && getValueExt(activeCell.Y, activeCell.X).IndexOf("BColor") != 0)
                            {
                                ttip.Active = true;
                                ttip.Show(getValueExt(activeCell.Y, activeCell.X), this, _gData.itemPoint[activeCell.X].left,
                                 _gData.itemPoint[activeCell.X].top + _gData.lineHeight * _gData.columnsList.Count * (_gData.activeCell.Y - vscrBar.Value));
                                ttip.Show(getValueExt(activeCell.Y, activeCell.X), this, _gData.itemPoint[activeCell.X].left,
                                 _gData.itemPoint[activeCell.X].top + _gData.lineHeight * _gData.columnsList.Count * (_gData.activeCell.Y - vscrBar.Value));
                            }
                        }
                        else
                        {
                            ttip.Active = false;
                        }
                    }
                    else
                    {
                        ttip.Active = false;
                    }
                }
                else
                {
                    ttip.Active = false;
                }

                // RowChange fires only when the active row differs from the one last recorded in
                // OldActiveCellY.
                if (this.OldActiveCellY != _gData.activeCell.Y)
                {
                    OldActiveCellY = _gData.activeCell.Y;
                    if (this.RowChange != null)
                    {
                        this.RowChange(this, this.ItemEventArgsMake());
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }
        private void BitBltLineDraw(int row, bool reverse)
        {
            // Repaints one record row. row is absolute, and row - vscrBar.Value is its screen
            // line; a line in the header area is skipped.
            if (row - vscrBar.Value < (headerDisplay ? 1 : 0))
            {
                return;
            }
            Graphics g = null;
            Graphics screenGraphics = this.CreateGraphics();
            // The screen DC is taken first. apiWorkHdc stays IntPtr.Zero when apiWorkBmp is null
            // and is passed to lineDraw and controlDraw as their second DC.
            IntPtr hdc, screenHdc = screenGraphics.GetHdc();
            Graphics apiWorkGraphics = null;
            IntPtr apiWorkHdc = IntPtr.Zero;
            if (apiWorkBmp != null)
            {
                apiWorkGraphics = Graphics.FromImage(apiWorkBmp);
                apiWorkHdc = apiWorkGraphics.GetHdc();
            }
            // With MemorySafe false, drawing goes into WorkBmp and is blitted to the screen below;
            // with MemorySafe true, it goes straight onto the screen DC.
            if (MemorySafe == false)
            {
                g = Graphics.FromImage(WorkBmp);
                hdc = g.GetHdc();
                WindowsAPI.Win32API.RegisterBitmapDC(hdc, WorkBmp);
            }
            else
            {
                hdc = screenHdc;
            }
            // Fixed rows are drawn with screen line numbers, the active row converted the same way
            // and a scroll position of 0; scrolling rows use absolute numbers and
            // _gData.scrollPos.
            if (row - vscrBar.Value <= (this._gData.FixedRow - (this.headerDisplay ? 0 : 1)))
            {
                lineDraw(hdc, apiWorkHdc, row - vscrBar.Value, row - vscrBar.Value, _gData.activeCell.Y - vscrBar.Value, 0);
            }
            else
            {
                lineDraw(hdc, apiWorkHdc, row, row, _gData.activeCell.Y, _gData.scrollPos);
            }
            //アクティブセル（カーソル行）のコントロール制御（Virtual)
            if (VirtualControl)
            {
                // controlEventCancel stays set from before controlDraw until after the blit.
                controlEventCancel = true;
                controlDraw(hdc, apiWorkHdc, row - vscrBar.Value);
            }
            // The work-bitmap DC is released before the blit, while the WorkBmp DC is released
            // only after it, because BitBlt reads from it.
            if (apiWorkBmp != null)
            {
                apiWorkGraphics.ReleaseHdc();
                apiWorkGraphics.Dispose();
            }
            if (MemorySafe == false)
            {
                // Only the band of this row, lineHeight * columnsList.Count high, is copied from
                // the bitmap to the screen.
                WindowsAPI.Win32API.BitBlt(screenHdc, 0, (row - vscrBar.Value) * _gData.lineHeight * _gData.columnsList.Count,
                                           _gData.columnsAllWidth,
                                           _gData.lineHeight * _gData.columnsList.Count,
                                           hdc, 0, (row - vscrBar.Value) * _gData.lineHeight * _gData.columnsList.Count, WindowsAPI.Win32API.SRCCOPY);
            }
            if (VirtualControl)
            {
                controlEventCancel = false;
            }
            if (MemorySafe == false)
            {
                g.ReleaseHdc();
                g.Dispose();
            }
            // The screen DC is always released, since GetHdc was taken at the top.
            screenGraphics.ReleaseHdc();
            screenGraphics.Dispose();
        }
        private void BitBltLineDraw(IntPtr hdc, IntPtr hdcC, int row, bool reverse)
        {
            // Draws the same way as the overload above, but into DCs owned by the caller, so
            // nothing is blitted or released here. Its header test looks at row 0 only, not at the
            // scrolled line.
            if (this.headerDisplay && row == 0)
            {
                return;
            }
            if (row - this.vscrBar.Value <= (this._gData.FixedRow - (this.headerDisplay ? 0 : 1)))
            {
                lineDraw(hdc, hdcC, row - vscrBar.Value, row - vscrBar.Value, _gData.activeCell.Y - vscrBar.Value, 0);
            }
            else
            {
                lineDraw(hdc, hdcC, row, row, _gData.activeCell.Y, _gData.scrollPos);
            }
            //アクティブセル（カーソル行）のコントロール制御（Virtual)
            if (VirtualControl)
            {
                controlEventCancel = true;
                controlDraw(hdc, hdcC, row - vscrBar.Value);
                controlEventCancel = false;
            }
        }


        #region キー操作

        /// <summary>
        /// カーソルキー（↑）
        /// </summary>
        public void cursorUp()
        {
            // Moves the active cell one line up. In sCell mode with controlString set, a probe
            // point one pixel inside the item's left edge and one pixel above its top is mapped
            // back to a cell. In a multi-line record this lands on the line above in the same
            // record or on the previous record.
            try
            {
                if (_gData.inputMode == INPUT_MODE.iVirtual)
                {
                    controlVirtualDispose(true);
                }
                if (_gData.selectionMode == SELECTION_MODE.sCell && this._gData.controlString != null)
                {
                    int x = _gData.itemPoint[_gData.activeCell.X].left + 1;
                    // Example: lineHeight 20, two column lines, Y 5, scroll 3 and an item top of 0
                    // give y = 2 * 40 + 0 - 1 = 79, which is band 1 at offset 39, on the lower
                    // line of the previous record.
                    int y = (_gData.activeCell.Y - vscrBar.Value) * (this._gData.lineHeight * _gData.columnsList.Count);
                    y += this._gData.itemPoint[_gData.activeCell.X].top - 1;
                    Point pt = this.getMouseXYtoDataSetPos(x, y, false);

                    // With no cell above, for example at the first row, the cursor stays where it
                    // is.
                    if (pt.Y < 0)
                    {
                        return;
                    }
                    // cancelEvent is set around moveUp, which runs only when the record changes;
                    // while _EveltKill is true it stays set.
                    cancelEvent = true;
                    if (pt.Y < _gData.activeCell.Y)
                    {
                        moveUp();
                    }
                    if (this._EveltKill == false)
                    {
                        cancelEvent = false;
                    }
                    this._gData.activeCell = pt;
                    markSet(pt.Y);
                }
                else
                {
                    // Outside sCell mode, moveUp moves a whole row.
                    moveUp();
                    if (this._EveltKill == false)
                    {
                        cancelEvent = false;
                    }
                    markSet(_gData.activeCell.Y);
                }
                // The CellChange, span redraw and VirtualModeNoEditView steps run after both
                // branches.
                if (CellChange != null)
                {
                    CellChange(this, ItemEventArgsMake());
                }
                if (_gData.flagSpanUD)
                {
                    redraw();
                }
                if (VirtualModeNoEditView)
                {
                    this.editDraw();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        /// <summary>
        /// カーソルキー（↓）
        /// </summary>
        public void cursorDown()
        {
            try
            {

                // While the active row is still within the fixed rows, the scroll is reset to 0
                // and the grid is redrawn before the move.
                if (activeCell.Y < FixedRow - (headerDisplay ? 0 : 1))
                {
                    vscrBar.Value = 0;
                    redraw();
                }

                if (_gData.inputMode == INPUT_MODE.iVirtual)
                {
                    controlVirtualDispose(true);
                }
                if (_gData.selectionMode == SELECTION_MODE.sCell && this._gData.controlString != null)
                {
                    int xx = _gData.itemPoint[_gData.activeCell.X].left + 1;
                    int yy = (_gData.activeCell.Y - vscrBar.Value) * (this._gData.lineHeight * _gData.columnsList.Count);
                    // The probe point is one pixel below the item's bottom, which maps to the next
                    // line in the record or to the next record.
                    yy += this._gData.itemPoint[_gData.activeCell.X].top + _gData.itemPoint[_gData.activeCell.X].height + 1;
                    Point pt = this.getMouseXYtoDataSetPos(xx, yy, false);
                    // A target past the data rows stops the move. With the header shown, pt.Y
                    // counts the header line, so pt.Y equal to the row count is still the last
                    // data row.
                    if (pt.Y + (headerDisplay ? 0 : 1) > _gData.item.Tables[0].Rows.Count)
                    {
                        return;
                    }
                    cancelEvent = true;
                    if (pt.Y > _gData.activeCell.Y)
                    {
                        moveDown();
                    }
                    if (this._EveltKill == false)
                    {
                        cancelEvent = false;
                    }
                    this._gData.activeCell = pt;
                    markSet(pt.Y);
                }
                else
                {
                    moveDown();
                    if (this._EveltKill == false)
                    {
                        cancelEvent = false;
                    }
                    markSet(_gData.activeCell.Y);
                }
                if (CellChange != null)
                {
                    CellChange(this, ItemEventArgsMake());
                }
                if (_gData.flagSpanUD)
                {
                    redraw();
                }
                if (VirtualModeNoEditView)
                {
                    this.editDraw();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        /// <summary>
        /// カーソルキー（PageUp）
        /// </summary>
        public void cursorPageUp()
        {
            try
            {
                // Leaves any editor, moves up one scroll page (LargeChange rows) through
                // CursorMove, and redraws if the row changed.
                int keepRow = this.activeCell.Y;
                this.EditDispose();
                CursorMove(vscrBar.LargeChange * -1);
                if (keepRow != this.activeCell.Y)
                {
                    redraw();
                }
                if (this.CellChange != null)
                {
                    this.CellChange(this, ItemEventArgsMake());
                }
                if (this._gData.flagSpanUD)
                {
                    this.redraw();
                }
                if (this.VirtualModeNoEditView)
                {
                    this.editDraw();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        /// <summary>
        /// カーソルキー（PageDown）
        /// </summary>
        public void cursorPageDown()
        {
            try
            {
                // Takes the same steps as cursorPageUp, moving LargeChange rows down.
                int keepRow = this.activeCell.Y;
                this.EditDispose();
                CursorMove(vscrBar.LargeChange);
                if (keepRow != this.activeCell.Y)
                {
                    redraw();
                }
                if (this.CellChange != null)
                {
                    this.CellChange(this, ItemEventArgsMake());
                }
                if (this._gData.flagSpanUD)
                {
                    this.redraw();
                }
                if (this.VirtualModeNoEditView)
                {
                    this.editDraw();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        /// <summary>
        /// カーソルキー（→）
        /// </summary>
        public void cursorRight(bool Tab)
        {
            try
            {
                // An arrow key first lets an open text box keep the caret unless the caret is at
                // the end of its text; Tab skips this check.
                if (!Tab)
                {
                    if (TextBoxFocusOutCheck(true) == false)
                    {
                        return;
                    }
                }

                // columns is at least 1, so the division cannot be by zero. row is the last screen
                // line that fits: Height 217 with a 17-pixel scroll bar and a 40-pixel band gives
                // 200 / 40 - 1 = 4.
                int columns = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;
                int row = ((this.Height - (this.HscrollBarVisible ? hscrBar.Height : 0)) / (_gData.lineHeight * columns)) - 1;
                // The cell moves only in sCell mode or on Tab; otherwise only the optional
                // editDraw at the end runs.
                if (_gData.selectionMode == SELECTION_MODE.sCell | Tab == true)
                {
                    if (_gData.activeCell.X < _gData.itemPoint.Length - 1)
                    {
                        // Moving right skips columns whose O_width is 0 (hidden). If every later
                        // column is hidden, X stops at the last item.
                        do
                        {
                            _gData.activeCell.X++;
                            if (this._gData.itemPoint[activeCell.X].O_width != 0)
                            {
                                break;
                            }
                        }
                        while (_gData.activeCell.X < _gData.itemPoint.Length - 1);
                    }
                    else
                    {
                        // At the last column of the last row, Tab passes focus on through
                        // NextControl and an arrow key does nothing.
                        if (activeCell.Y >= Count - 1)
                        {
                            if (Tab)
                            {
                                NextControl();
                            }
                            return;
                        }
                        // Otherwise the cursor wraps to column 0 of the next row. If that row is
                        // past the last visible line, Y is put back and moveDown is called
                        // instead.
                        _gData.activeCell.X = 0;
                        _gData.activeCell.Y++;
                        if (row < _gData.activeCell.Y)
                        {
                            _gData.activeCell.Y--;
                            moveDown();
                        }
                    }
                    Graphics screenGraphics = this.CreateGraphics();
                    IntPtr screenHdc = screenGraphics.GetHdc();
                    // The previous row is repainted before markSet draws the new cell.
                    if (activeCell.Y > 0)
                    {
                        BitBltLineDraw(activeCell.Y - 1, true);
                    }
                    screenGraphics.ReleaseHdc(); screenGraphics.Dispose(); markSet(_gData.activeCell.Y);

                    // Horizontal scrolling here sets column widths to 0 with ColumnsHide and
                    // restores them with ColumnsShow; columnsChanged records whether a full redraw
                    // is needed.
                    bool columnsChanged = false;
                    // When the new item is hidden (width 0), the first hidden item is shown for
                    // each column number below LineColumns. Then, starting at FixedColumns,
                    // columns are hidden one at a time while the active item's right edge lies
                    // past the control width.
                    if (_gData.itemPoint[activeCell.X].left > 0)
                    {
                        if (_gData.itemPoint[activeCell.X].width == 0)
                        {
                            for (int i = 0; i < _gData.LineColumns; i++)
                            {
                                for (int j = 0; j <= _gData.itemPoint.Length - 1; j++)
                                {
                                    if (_gData.itemPoint[j].ColumnNo == i)
                                    {
                                        if (_gData.itemPoint[j].width == 0)
                                        {
                                            ColumnsShow(i); columnsChanged = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        for (int i = _gData.FixedColumns; i < _gData.LineColumns; i++)
                        {
                            if (this.Width < (_gData.itemPoint[activeCell.X].left + _gData.itemPoint[activeCell.X].width))
                            {
                                ColumnsHide(i); columnsChanged = true;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // An item at the left edge brings every hidden item back.
                        for (int i = 0; i < _gData.itemPoint.Length; i++)
                        {
                            if (_gData.itemPoint[i].width == 0)
                            {
                                ColumnsShow(_gData.itemPoint[i].ColumnNo);
                                columnsChanged = true;
                            }
                        }
                    }

                    cancelEvent = true;
                    // The scroll bar is set to HideCount() while cancelEvent is set, and only when
                    // that count is within its Maximum.
                    int count = HideCount();
                    if (hscrBar.Maximum >= count)
                    {
                        hscrBar.Value = count;
                    }
                    if (this._EveltKill == false)
                    {
                        cancelEvent = false;
                    }
                    if (columnsChanged)
                    {
                        redraw();
                    }
                    if (CellChange != null)
                    {
                        CellChange(this, ItemEventArgsMake());
                    }
                    if (_gData.flagSpanUD)
                    {
                        redraw();
                    }
                }
                // This also runs when the mode check above skipped the move.
                if (VirtualModeNoEditView)
                {
                    this.editDraw();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        #endregion

        #region サブルーチン
        /// <summary>
        /// itemEventArgsを生成します
        /// </summary>
        /// <param name="Button">コントロールクリック時のマウス番号</param>
        /// <returns></returns>
        private ItemEventArgs ItemEventArgsMake()
        {
            // Builds event arguments for the active cell with no mouse button.
            return ItemEventArgsMake(MouseButtons.None);
        }
        private ItemEventArgs ItemEventArgsMake(MouseButtons Button)
        {
            // pageRow adds the rows of earlier pages: row 7 on Page 3 with PageMaxLine 50 gives 7
            // + 2 * 50 = 107. field is the active column's name in the first table.
            return new ItemEventArgs()
            {
                row = activeCell.Y,
                col = activeCell.X,
                pageRow = activeCell.Y + ((Page - 1) * PageMaxLine),
                field = _gData.item.Tables[0].Columns[activeCell.X].ColumnName,
                Button = Button,
            };
        }
        private ItemEventArgs ItemEventArgsMake(int row, int col, string field, MouseButtons Button)
        {
            // Does the same as above for a given row, column and field name; header clicks use it.
            return new ItemEventArgs()
            {
                row = row,
                col = col,
                pageRow = row + ((Page - 1) * PageMaxLine),
                field = field,
                Button = Button,
            };
        }


        /// <summary>
        /// テキストボックスから移動ならば、バリデートを通す
        /// </summary>
        /// <param name="Right">true=右 false=左</param>
        /// <returns>true=OK false=バリデート有で、カーソルを移動させない</returns>
        private bool TextBoxFocusOutCheck(bool Right)
        {
            // Decides whether a left or right move may leave the open text box. It returns false
            // when the box has a selection or its caret is not at the edge in the direction of the
            // move. At the start for a left move, or at the end for a right move, focus goes to tx
            // and the move proceeds. Example: text "abc" with the caret at 3 lets a right move
            // leave, but the caret at 2 does not.
            if (_gData.inputMode == INPUT_MODE.NormalControl)
            {
                // NormalControl editors are looked up by column and row joined by a comma.
                string key = activeCell.X.ToString() + "," + _gData.activeCell.Y.ToString();
                if (_gData.ctrlObj.Contains(key))
                {
                    if (_gData.ctrlObj[key] is TextBox)
                    {
                        if ((_gData.ctrlObj[key] as TextBox).Visible && (_gData.ctrlObj[key] as TextBox).Enabled)
                        {
                            if ((_gData.ctrlObj[key] as TextBox).SelectionLength == 0)
                            {
                                if (Right == false)
                                {
                                    if ((_gData.ctrlObj[key] as TextBox).SelectionStart == 0)
                                    {
                                        this.tx.Focus();
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    if ((_gData.ctrlObj[key] as TextBox).SelectionStart == (_gData.ctrlObj[key] as TextBox).Text.Length)
                                    {
                                        this.tx.Focus();
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Virtual mode checks only the single "vir" editor.
                string key = "vir";
                if (_gData.ctrlObj.Contains(key))
                {
                    if (_gData.ctrlObj[key] is TextBox)
                    {
                        if ((_gData.ctrlObj[key] as TextBox).Visible && (_gData.ctrlObj[key] as TextBox).Enabled)
                        {
                            if ((_gData.ctrlObj[key] as TextBox).SelectionLength == 0)
                            {
                                if (Right == false)
                                {
                                    if ((_gData.ctrlObj[key] as TextBox).SelectionStart == 0)
                                    {
                                        this.tx.Focus();
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    if ((_gData.ctrlObj[key] as TextBox).SelectionStart == (_gData.ctrlObj[key] as TextBox).Text.Length)
                                    {
                                        this.tx.Focus();
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            // With no editor, a non-text editor, or a hidden or disabled text box, the move goes
            // ahead.
            return true;
        }
        #endregion

    }
}
