/*
 * Moves the grid's active cell from the keyboard: Left or Tab steps back, Enter and Shift+Enter
 * walk the editable items in reading order, and Space flips check box cells. It also scrolls one
 * row at a time, shows a tool tip for cut-off text, passes focus to neighbouring controls,
 * rebuilds column width strings, exports chosen data columns as CSV bytes, and rescales the item
 * layout when the control is resized. All of these read and write the shared state in _gData:
 * activeCell, the itemPoint layout array and the edit marks. They also move vscrBar and hscrBar.
 * Each scroll bar value set in code is wrapped in cancelEvent = true, which is cleared afterwards
 * only when _EveltKill is not set. Every public and private routine rethrows failures with
 * getFuncName() prefixed to the message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EasyGrid.Model;

namespace EasyGrid
{
    public partial class EasyGrid : UserControl
    {
        #region セルの描画

        /// <summary>
        /// セルを左へ移動
        /// </summary>
        public void cursorLeft(bool Tab)
        {
            // Moves the active cell one item left, skipping items whose original width is zero. At
            // the first item it wraps to the last item of the previous row. It then fixes the
            // horizontal column display, syncs hscrBar, raises CellChange and marks the row.
            try
            {
                // A plain Left key first runs the edit box focus-out check, and a false result
                // cancels the move. A Tab move skips this check.
                if (!Tab)
                {
                    if (TextBoxFocusOutCheck(false) == false)
                    {
                        return;
                    }
                }
                // Moving happens only in cell selection mode, or always when called for Tab.
                // Otherwise only the optional editDraw below runs.
                if (_gData.selectionMode == SELECTION_MODE.sCell || Tab)
                {
                    // With the header shown, a negative value here means the row index is 0. Row 0
                    // returns at once, so the cursor never wraps above the first row.
                    if (_gData.activeCell.Y - (headerDisplay ? 1 : 0) < 0)
                    {
                        if (activeCell.Y == 0)
                        {
                            return;
                        }
                        if (_gData.activeCell.Y - (headerDisplay ? 1 : 0) > 0)
                        {
                            _gData.activeCell.X = _gData.itemPoint.Length - 1;
                            if (_gData.activeCell.Y - this.vscrBar.Value <= (headerDisplay ? 1 : 0))
                            {
                                moveUp();
                            }
                            else
                            {
                                _gData.activeCell.Y--;
                            }
                        }
                        else
                        {
                            return;
                        }

                    }
                    else
                    {
                        // Steps X down until it finds an item with a nonzero original width,
                        // stopping at item 0 even when that item is hidden. Example: X 3, items 2
                        // and 1 with O_width 0, item 0 visible: X goes 3 to 2 to 1 to 0 and stops.
                        if (_gData.activeCell.X > 0)
                        {
                            while (true)
                            {
                                _gData.activeCell.X--;
                                if (_gData.itemPoint[activeCell.X].O_width != 0)
                                {
                                    break;
                                }
                                if (_gData.activeCell.X == 0)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // At the first item, row 0 stays put. Any other row wraps to the last
                            // item, itemPoint.Length - 1, of the row above.
                            if (activeCell.Y == 0)
                            {
                                return;
                            }
                            if (_gData.activeCell.Y - (headerDisplay ? 1 : 0) > 0)
                            {
                                _gData.activeCell.X = _gData.itemPoint.Length - 1;
                                // A row at or above the top of the visible area (Y minus the
                                // scroll value, within the header offset) goes through moveUp,
                                // which scrolls and decrements Y. A visible row just decrements.
                                // Example: header shown, scroll 10, Y 11 gives 1 <= 1, so moveUp
                                // runs.
                                if (_gData.activeCell.Y - this.vscrBar.Value <= (headerDisplay ? 1 : 0))
                                {
                                    moveUp();
                                }
                                else
                                {
                                    _gData.activeCell.Y--;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    // Repaints row Y + 1, the row just below the new active row, with the flag
                    // true, but only when that row exists within Count.
                    Graphics g = this.CreateGraphics();
                    IntPtr h = g.GetHdc();

                    //選択の解除
                    if (activeCell.Y < Count - 1)
                    {
                        BitBltLineDraw(_gData.activeCell.Y + 1, true);
                    }
                    //デバイスコンテキストハンドルを解放
                    g.ReleaseHdc(h);
                    g.Dispose();

                    // Set when a ColumnsShow or ColumnsHide call changes the layout, so one redraw
                    // follows. When the active item ends exactly at columnsAllWidth (the rightmost
                    // item), every column that has a zero-width item is shown again. Then columns
                    // are hidden from FixedColumns onward until the item's right edge fits within
                    // Width.
                    bool flagColumnChange = false;

                    //横スクロールカラム表示チェック
                    if ((_gData.itemPoint[activeCell.X].left + _gData.itemPoint[activeCell.X].width) == _gData.columnsAllWidth)
                    {
                        //非表示(全てちゃんとされているはず)
                        for (int c = 0; c < _gData.LineColumns; c++)
                        {
                            // Each column c is shown at most once, because the inner search breaks
                            // at the first zero-width item found in that column.
                            for (int n = 0; n < _gData.itemPoint.Length; n++)
                            {
                                if (_gData.itemPoint[n].ColumnNo == c)
                                {
                                    if (_gData.itemPoint[n].width == 0)
                                    {
                                        ColumnsShow(c);
                                        break;
                                    }
                                }
                            }
                        }

                        //カラム非表示
                        for (int cc = _gData.FixedColumns; cc < _gData.LineColumns; cc++)
                        {
                            // The bound is re-read on every pass, so hiding stops as soon as the
                            // active item's right edge is within the control width, or after the
                            // last line column.
                            if (this.Width >= (_gData.itemPoint[activeCell.X].left + _gData.itemPoint[activeCell.X].width))
                            {
                                break;
                            }
                            ColumnsHide(cc);
                            flagColumnChange = true;
                        }
                    }
                    else if (_gData.itemPoint[activeCell.X].width == 0)
                    {
                        // Not the rightmost item, but the item itself is collapsed: only its own
                        // column is shown again.
                        ColumnsShow(_gData.itemPoint[activeCell.X].ColumnNo);
                        flagColumnChange = true;
                    }

                    //このまま移動

                    cancelEvent = true;

                    // HideCount gives the scroll position that matches the columns now hidden. It
                    // is written only when it is within hscrBar.Maximum, because ScrollBar.Value
                    // rejects values outside Minimum..Maximum with an exception.
                    int hideCount = HideCount();

                    if (hscrBar.Maximum >= hideCount)
                    {
                        hscrBar.Value = hideCount;

                        //各スクロールバーイベント終了
                    }
                    // With _EveltKill set, cancelEvent stays true after this move instead of being
                    // cleared.
                    if (!_EveltKill)
                    {
                        cancelEvent = false;
                    }

                    // The full redraw happens only when columns were shown or hidden. A plain step
                    // left relies on the line repaints above.
                    if (flagColumnChange)
                    {
                        redraw();
                    }
                    // CellChange is raised after the cursor and scroll position are final, so
                    // handlers see the new cell in ItemEventArgsMake.
                    if (CellChange != null)
                    {
                        CellChange(this, ItemEventArgsMake());
                    }
                    //縦Spanになっていたら再描画
                    if (_gData.flagSpanUD)
                    {
                        // Rows with vertical spans need a full redraw, because repainting single
                        // lines is not enough for them.
                        redraw();
                    }
                    // Marks the new active row. This runs for every move in the selection block,
                    // including those that only changed X.
                    markSet(_gData.activeCell.Y);
                }

                // This runs outside the selection-mode block, so in this mode the editor is
                // redrawn even when the cursor did not move.
                if (VirtualModeNoEditView)
                {
                    editDraw();
                }
            }
            catch (Exception e)
            {
                // Every failure is rethrown as a plain Exception. Its message is the function
                // name, " : ", and the original message.
                throw new Exception(getFuncName() + " : " + e.Message);
            }
        }

        public void cursorShiftEnter()
        {
            // Saves KeyShift and forces it true, so cursorEnter takes its backward path. The saved
            // value is put back after the call returns normally.
            bool keepShift = _gData.KeyShift;
            _gData.KeyShift = true;
            cursorEnter();
            _gData.KeyShift = keepShift;
        }
        /// <summary>
        /// セルを下へ移動
        /// </summary>
        public void cursorEnter()
        {
            // lastCellReached marks a move that ended on the grid's final cell. bufPoint snapshots
            // the cell for the Enter-next test. activeCellY keeps the starting row, so the end of
            // the method can tell whether the row changed.
            bool lastCellReached = false;
            Point bufPoint = activeCell;
            int activeCellY = _gData.activeCell.Y;

            try
            {
                // For items whose edit mark starts with E, focus goes to the tx text box before
                // the _ValidateFlag check.
                if (_gData.itemPoint[activeCell.X].editMark.IndexOf("E") == 0)
                {
                    tx.Focus();
                }

                // While _ValidateFlag is set, Enter does nothing. The cursor stays and no editor
                // is drawn.
                if (_ValidateFlag)
                {
                    return;
                }
                // In virtual Enter-next mode with the editor view on, the editor of any item that
                // has an edit mark is disposed before moving.
                if (!VirtualModeNoEditView && VirtualModeEnterNext)
                {
                    if (_gData.itemPoint[activeCell.X].editMark != "")
                    {
                        EditDispose();
                    }
                }

                // With a virtual control on a button item, Enter acts as a click and never moves
                // the cursor. Values containing #0, #2, #NOVISIBLE: or #READONLY: do nothing.
                // Otherwise btnVirtual takes the value with #1 removed and is passed as the sender
                // of itemControlClick.
                if (VirtualControl)
                {
                    if (_gData.itemPoint[activeCell.X].editMark == "B")
                    {
                        string value = getValue(activeCell.Y, activeCell.X);
                        if (value.IndexOf("#0") >= 0 || value.IndexOf("#2") >= 0 || value.IndexOf("#NOVISIBLE:") >= 0 || value.IndexOf("#READONLY:") >= 0)
                        {
                            //読込みONLY
                            //不可視
                            return;
                        }
                        if (itemControlClick != null)
                        {
                            btnVirtual.Text = value.Replace("#1", "");
                            itemControlClick(btnVirtual, ItemEventArgsMake());
                        }

                        return;
                    }
                }
                // LineCount is the number of display lines per record, at least 1. BottomLineNum
                // is the zero-based index of the last record that fits above the horizontal scroll
                // bar. Example: height 352, bar hidden, lineHeight 20, 2 lines: 352 / 40 = 8 with
                // integer division, minus 1 gives 7.
                int LineCount = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;
                int BottomLineNum = ((Height - (HscrollBarVisible ? hscrBar.Height : 0)) / (_gData.lineHeight * LineCount)) - 1;

                // The reading-order walk runs only in move input mode, or in virtual input mode
                // with VirtualModeEnterNext. Every other mode skips to the editor check that
                // follows the block.
                if (_gData.inputMode == INPUT_MODE.iMove || (VirtualModeEnterNext && _gData.inputMode == INPUT_MODE.iVirtual))
                {
                    //移動モードの場合はスキップ
                    //仮想モードの場合はスキップ

                    if (bufPoint == activeCell)
                    {
                        #region エンター次項目移動

                        // Builds the reading order of the items. A DataTable of left, top and
                        // index is sorted by TOP, then LEFT, then NO. Example: item 0 at top 0
                        // left 100, item 1 at top 0 left 0, item 2 at top 20 left 0 gives lst 1,
                        // 0, 2.
                        List<int> lst = new List<int>();
                        int activePos = 0;
                        DataSet ds = new DataSet();
                        ds.Tables.Add();
                        ds.Tables[0].Columns.Add("LEFT", Type.GetType("System.Int32"));
                        ds.Tables[0].Columns.Add("TOP", Type.GetType("System.Int32"));
                        ds.Tables[0].Columns.Add("NO", Type.GetType("System.Int32"));

                        for (int c = 0; c < _gData.itemPoint.Length; c++)
                        {
                            DataRow row = ds.Tables[0].NewRow();
                            row["LEFT"] = _gData.itemPoint[c].left;
                            row["TOP"] = _gData.itemPoint[c].top;
                            row["NO"] = c;
                            ds.Tables[0].Rows.Add(row);
                        }
                        // The sort comes from DataTable.Select with an empty filter, so every row
                        // is returned in sort order.
                        ds.AcceptChanges();
                        foreach (DataRow row in ds.Tables[0].Select("", "TOP,LEFT,NO"))
                        {
                            lst.Add((int)row["NO"]);
                        }

                        // activePos is the position of the active item in that order. It stays 0 if the
                        // active item is not found.
                        for (int i = 0; i < lst.Count; i++)
                        {
                            if (_gData.activeCell.X == lst[i])
                            {
                                activePos = i;
                                break;
                            }
                        }
                        //編集モードで入っていれば
                        int firstEditable = -1;
                        // firstEditable is the first editable item in reading order that is not in
                        // _dicEnterSkipColumns. A wrap to the next row lands here. Button items
                        // never count for firstEditable. The ED and EDC checks are already covered by the E
                        // prefix test.
                        for (int i = 0; i < lst.Count; i++)
                        {
                            // Editable means an edit mark starting with C, E, A or M.
                            if (_gData.itemPoint[lst[i]].editMark.IndexOf("C") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("E") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("A") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("ED") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("EDC") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("M") == 0)
                            {
                                if (!_dicEnterSkipColumns.ContainsKey(lst[i]))
                                {
                                    firstEditable = lst[i];
                                    break;
                                }
                            }
                        }
                        // The search runs from the end of the reading order, so the first match is
                        // the last editable item.
                        int lastEditable = -1;
                        int lastEditablePos = 0;
                        // lastEditable is the last editable item, and lastEditablePos is its position in the order. Buttons
                        // count here unless _EnterButtonSkip is set. Shift+Enter from the start of
                        // a row lands on lastEditable.
                        for (int i = lst.Count - 1; i >= 0; i--)
                        {
                            if (_gData.itemPoint[lst[i]].editMark.IndexOf("C") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("E") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("A") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("ED") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("EDC") == 0 ||
                                _gData.itemPoint[lst[i]].editMark.IndexOf("M") == 0 ||
                                (_gData.itemPoint[lst[i]].editMark.IndexOf("B") == 0 && !_EnterButtonSkip)
                                )
                            {
                                if (!_dicEnterSkipColumns.ContainsKey(lst[i]))
                                {
                                    lastEditable = lst[i];
                                    lastEditablePos = i;
                                    break;
                                }
                            }
                        }
                        // When neither search found anything, not even a button, Enter does
                        // nothing at all, including the repaint and editor steps below.
                        if (firstEditable == lastEditable && firstEditable == -1)
                        {
                            //対象がいない場合はなし
                            return;
                        }
                        // Forward path. In the FREE direction, for items outside
                        // EnterMoveDownTargetColumns, the cursor walks to the next editable item
                        // in reading order. All other cases drop through to the straight move down
                        // a row.
                        if (!_gData.KeyShift)
                        {
                            if (EnterMoveDirection == FOCUS_DIRECTION.FREE)
                            {
                                // getNumDimention turns the comma list into number strings. An
                                // empty list gives null, and the test then fails, so every item
                                // walks in reading order.
                                if (!checkNumDimentionInNum(getNumDimention(EnterMoveDownTargetColumns), activeCell.X))
                                {
                                    //エンター縦送り試験
                                    if (activePos == lst.Count - 1)
                                    {
                                        // The last item of the last row: the cursor stays.
                                        // lastCellReached also stops the read-only skip at the
                                        // end of this method.
                                        if (activeCell.Y + 1 == Count)
                                        {
                                            //移動している列で最後＆移動している行で最後の場合はEvent終了

                                            lastCellReached = true;
                                            goto SKIP_MOVE;
                                        }
                                    }
                                    // Searches the rest of this row's reading order for the next
                                    // editable item. Cells whose value holds #READONLY or
                                    // #NOVISIBLE are skipped, and so are items in
                                    // _dicEnterSkipColumns.
                                    if (activePos < lastEditablePos)
                                    {
                                        bool found = false;
                                        for (int n = activePos + 1; n < lst.Count; n++)
                                        {
                                            //エンター次項目スキップがONであれば次へ
                                            if (_gData.itemPoint[lst[n]].editMark.IndexOf("C") == 0 ||
                                                _gData.itemPoint[lst[n]].editMark.IndexOf("E") == 0 ||
                                                _gData.itemPoint[lst[n]].editMark.IndexOf("A") == 0 ||
                                                _gData.itemPoint[lst[n]].editMark.IndexOf("ED") == 0 ||
                                                _gData.itemPoint[lst[n]].editMark.IndexOf("EDC") == 0 ||
                                                _gData.itemPoint[lst[n]].editMark.IndexOf("M") == 0 ||
                                                (_gData.itemPoint[lst[n]].editMark.IndexOf("B") == 0 && !_EnterButtonSkip)
                                                )
                                            {
                                                if (getValue(activeCell.Y, lst[n]).IndexOf("#READONLY") >= 0)
                                                {
                                                    continue;
                                                }
                                                if (getValue(activeCell.Y, lst[n]).IndexOf("#NOVISIBLE") >= 0)
                                                {
                                                    continue;
                                                }
                                                if (!_dicEnterSkipColumns.ContainsKey(lst[n]))
                                                {
                                                    found = true;
                                                    _gData.activeCell.X = lst[n];
                                                    break;
                                                }
                                            }
                                        }
                                        // On the last row with no later item left, the cursor
                                        // stays where it is.
                                        if (!found && activeCell.Y + 1 == Count)
                                        {
                                            goto SKIP_MOVE;
                                        }
                                        // Nothing is left in this row, so the cursor wraps to firstEditable on
                                        // the next row. If that row is below the visible area, the
                                        // increment is undone, because moveDown increments and
                                        // scrolls by itself.
                                        if (!found)
                                        {
                                            _gData.activeCell.X = firstEditable;
                                            //縦の最後
                                            _gData.activeCell.Y++;
                                            if (BottomLineNum + vscrBar.Value < _gData.activeCell.Y)
                                            {
                                                _gData.activeCell.Y--;
                                                moveDown();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The active item is at or past the last editable
                                        // position: on the last row the cursor stays, otherwise it
                                        // wraps to firstEditable on the next row.
                                        if (activeCell.Y + 1 == Count)
                                        {
                                            goto SKIP_MOVE;
                                        }
                                        _gData.activeCell.X = firstEditable;
                                        //縦の最後
                                        _gData.activeCell.Y++;
                                        if (BottomLineNum + vscrBar.Value < _gData.activeCell.Y)
                                        {
                                            _gData.activeCell.Y--;
                                            moveDown();
                                        }
                                    }
                                    // Skips the straight move down, which belongs only to columns
                                    // in the target list and to non-FREE directions.
                                    goto SKIP_MOVE;
                                }
                            }
                            // Straight move down: Y grows only when a next row exists. If the new
                            // row is past the bottom of the view, the step is undone and moveDown
                            // scrolls and steps instead. Example: BottomLineNum 7, scroll 10, Y
                            // becomes 18: 17 < 18, so moveDown runs.
                            if (Count > activeCell.Y + 1)
                            {
                                _gData.activeCell.Y++;
                            }
                            if (BottomLineNum + vscrBar.Value < _gData.activeCell.Y)
                            {
                                _gData.activeCell.Y--;
                                moveDown();
                            }
                        // Repaints the row above the active one with the flag true. Row 0 has no
                        // row above it.
                        SKIP_MOVE:
                            //選択の解除
                            if (activeCell.Y < Count && _gData.activeCell.Y > 0)
                            {
                                BitBltLineDraw(_gData.activeCell.Y - 1, true);
                            }
                        }
                        else
                        {
                            // Shift+Enter moves back to the previous editable item, or to lastEditable on the
                            // row above. Unlike the forward search, this search never counts
                            // buttons.
                            if (activePos != firstEditable || activeCell.Y != 0)
                            {
                                // lst[activePos] is the active item number. When it is above
                                // firstEditable, the row is searched backward from the previous
                                // reading position, with the same read-only, invisible and
                                // skip-list rules as the forward search. Otherwise the cursor goes
                                // straight to the row above.
                                if (lst[activePos] > firstEditable)
                                {
                                    bool found = false;
                                    for (int n = activePos - 1; n >= 0; n--)
                                    {
                                        //エンター次項目スキップがONであれば次へ
                                        if (_gData.itemPoint[lst[n]].editMark.IndexOf("C") == 0 ||
                                            _gData.itemPoint[lst[n]].editMark.IndexOf("E") == 0 ||
                                            _gData.itemPoint[lst[n]].editMark.IndexOf("A") == 0 ||
                                            _gData.itemPoint[lst[n]].editMark.IndexOf("ED") == 0 ||
                                            _gData.itemPoint[lst[n]].editMark.IndexOf("EDC") == 0 ||
                                            _gData.itemPoint[lst[n]].editMark.IndexOf("M") == 0)
                                        {
                                            if (getValue(activeCell.Y, lst[n]).IndexOf("#READONLY") >= 0)
                                            {
                                                continue;
                                            }
                                            if (getValue(activeCell.Y, lst[n]).IndexOf("#NOVISIBLE") >= 0)
                                            {
                                                continue;
                                            }
                                            if (!_dicEnterSkipColumns.ContainsKey(lst[n]))
                                            {
                                                found = true;
                                                _gData.activeCell.X = lst[n];
                                                break;
                                            }
                                        }
                                    }
                                    if (!found)
                                    {
                                        //以下行がない場合は何もしない
                                        if (activeCell.Y > 0)
                                        {
                                            // The row above is entered at lastEditable. When the
                                            // new row index is at or below the scroll value, the
                                            // decrement is undone and moveUp performs it,
                                            // scrolling first if its own top-of-view test asks for
                                            // that.
                                            _gData.activeCell.X = lastEditable;
                                            _gData.activeCell.Y--;
                                            if (vscrBar.Value <= _gData.activeCell.Y)
                                            {
                                                _gData.activeCell.Y++;
                                                moveUp();
                                            }
                                        }
                                    }
                                }
                                else if (activeCell.Y > 0)
                                {
                                    _gData.activeCell.X = lastEditable;
                                    _gData.activeCell.Y--;
                                    if (vscrBar.Value <= _gData.activeCell.Y)
                                    {
                                        _gData.activeCell.Y++;
                                        moveUp();
                                    }
                                }
                            }
                            //選択の解除
                            if (activeCell.Y > 0)
                            {
                                // Backward moves repaint the active row itself with the flag true,
                                // but never row 0.
                                BitBltLineDraw(_gData.activeCell.Y, true);
                            }
                            // Keeps the scroll position from sitting below the active row after a
                            // backward wrap.
                            if (ScrollVerticalPosition > activeCell.Y)
                            {
                                ScrollVerticalPosition = activeCell.Y;
                            }
                        }

                        //横位置修正
                        //縦スクロールイベントも必要だったので、ここで実行
                        markSet(_gData.activeCell.Y);

                        // With a virtual control and the editor view on, editDraw opens an editor
                        // on the new cell unless the vir entry in ctrlObj already holds the
                        // matching control type. E, A, ED and EDC items use a TextBox, M items use
                        // a ComboBox and C items use a CheckBox. Cells holding #READONLY or
                        // #NOVISIBLE get no editor.
                        if (!VirtualModeNoEditView && VirtualControl)
                        {
                            if (_gData.itemPoint[activeCell.X].editMark.IndexOf("E") == 0 ||
                                _gData.itemPoint[activeCell.X].editMark.IndexOf("A") == 0 ||
                                _gData.itemPoint[activeCell.X].editMark.IndexOf("ED") == 0 ||
                                _gData.itemPoint[activeCell.X].editMark.IndexOf("EDC") == 0
                                )
                            {
                                if (getValue(activeCell.Y, activeCell.X).IndexOf("#READONLY") < 0)
                                {
                                    if (getValue(activeCell.Y, activeCell.X).IndexOf("#NOVISIBLE") < 0)
                                    {
                                        if (!_gData.ctrlObj.ContainsKey("vir") || _gData.ctrlObj["vir"] is TextBox == false)
                                        {
                                            editDraw();
                                        }
                                    }
                                }
                            }
                            if (_gData.itemPoint[activeCell.X].editMark.IndexOf("M") == 0)
                            {
                                if (getValue(activeCell.Y, activeCell.X).IndexOf("#READONLY") < 0)
                                {
                                    if (getValue(activeCell.Y, activeCell.X).IndexOf("#NOVISIBLE") < 0)
                                    {
                                        if (!_gData.ctrlObj.ContainsKey("vir") || _gData.ctrlObj["vir"] is ComboBox == false)
                                        {
                                            editDraw();
                                        }
                                    }
                                }
                            }
                            if (_gData.itemPoint[activeCell.X].editMark.IndexOf("C") == 0)
                            {
                                if (getValue(activeCell.Y, activeCell.X).IndexOf("#READONLY") < 0)
                                {
                                    if (getValue(activeCell.Y, activeCell.X).IndexOf("#NOVISIBLE") < 0)
                                    {
                                        if (!_gData.ctrlObj.ContainsKey("vir") || _gData.ctrlObj["vir"] is CheckBox == false)
                                        {
                                            editDraw();
                                        }
                                    }
                                }
                            }
                        }

                        // Horizontal fix-up, as in cursorLeft but tested on the item's left edge.
                        // A collapsed item away from the left edge brings back every column that
                        // has a zero-width item. Then columns are hidden from FixedColumns onward
                        // until the item fits within Width.
                        bool columnsChanged = false;

                        if (_gData.itemPoint[activeCell.X].left > 0)
                        {
                            if (_gData.itemPoint[activeCell.X].width == 0)
                            {
                                //非表示(全てちゃんとされているはず)
                                for (int cha = 0; cha < _gData.LineColumns; cha++)
                                {
                                    for (int n = 0; n < _gData.itemPoint.Length; n++)
                                    {
                                        if (_gData.itemPoint[n].ColumnNo == cha)
                                        {
                                            if (_gData.itemPoint[n].width == 0)
                                            {
                                                ColumnsShow(cha);
                                                columnsChanged = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            //カラム非表示
                            for (int cc = _gData.FixedColumns; cc < _gData.LineColumns; cc++)
                            {
                                if (this.Width >= (_gData.itemPoint[activeCell.X].left + _gData.itemPoint[activeCell.X].width))
                                {
                                    break;
                                }
                                ColumnsHide(cc);
                                columnsChanged = true;
                            }
                        }
                        else
                        {
                            // An item at the left edge brings back the column of every zero-width
                            // item. The same column can be shown once per item it holds.
                            for (int c = 0; c < _gData.itemPoint.Length; c++)
                            {
                                if (_gData.itemPoint[c].width == 0)
                                {
                                    ColumnsShow(_gData.itemPoint[c].ColumnNo);
                                    columnsChanged = true;
                                }
                            }
                        }

                        // hscrBar follows HideCount whenever the bar has any range. The event
                        // guard works as in cursorLeft.
                        cancelEvent = true;

                        if (hscrBar.Maximum > 0)
                        {
                            hscrBar.Value = HideCount();
                        }

                        //各スクロールバーイベント終了
                        if (!_EveltKill)
                        {
                            cancelEvent = false;
                        }
                        if (columnsChanged)
                        {
                            redraw();
                        }
                        // Skips the generic editor opening below, because the walk already handled
                        // the editor.
                        goto SKIP_EVENT;

                        #endregion
                    }
                }
                // Reached in other input modes: when no vir editor exists, the tool tip is turned
                // off and the editor opens on the current cell.
                if (!_gData.ctrlObj.ContainsKey("vir"))
                {
                    ttip.Active = false;
                    editDraw();
                }

            // In the no-edit-view mode the editor is always redrawn, and the whole grid is redrawn
            // when Enter changed the row.
            SKIP_EVENT:
                if (VirtualModeNoEditView)
                {
                    editDraw();
                    if (activeCellY != _gData.activeCell.Y)
                    {
                        redraw();
                    }
                }
                // A cell whose value holds #READONLY or #NOVISIBLE cannot be edited. If Enter
                // landed on such a cell in a new row, cursorEnter runs again to step past it.
                // lastCellReached marks the end of the grid and stops that recursion. The
                // recursion can go as deep as the number of such rows in a row.
                if (getValue(activeCell.Y, activeCell.X).IndexOf("#READONLY") >= 0 || getValue(activeCell.Y, activeCell.X).IndexOf("#NOVISIBLE") >= 0)
                {
                    if (activeCellY != _gData.activeCell.Y)
                    {
                        //編集行となっている場合は飛ばされるようにする
                        if (VirtualModeNoEditView && !lastCellReached)
                        {
                            cursorEnter();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Wraps failures the same way as every other routine here.
                throw new Exception(getFuncName() + " : " + e.Message);
            }
        }

        /// <summary>
        /// セルをスペースキーがおされた状態に
        /// </summary>
        public void cursorSpace()
        {
            try
            {
                // Without a virtual control, the CheckBox stored in ctrlObj is flipped. Its key
                // joins the column number and the visible row with a comma. Example: X 3, row 15,
                // scroll 10 gives "3,5".
                if (!VirtualControl)
                {
                    // This compares the edit mark for equality with C, unlike the prefix tests
                    // used by Enter. The ignored values are checked first.
                    if (_gData.itemPoint[activeCell.X].editMark == "C")
                    {
                        string value = getValue(activeCell.Y, activeCell.X);
                        if (value.IndexOf("DISABLE") >= 0 || value.IndexOf("#2") >= 0 || value.IndexOf("#READONLY") >= 0 || value.IndexOf("#NOVISIBLE") >= 0)
                        {
                            return;
                        }
                        string key = _gData.activeCell.X.ToString() + "," + (_gData.activeCell.Y - vscrBar.Value).ToString();

                        // The toggle happens only when a CheckBox is stored under the key. A
                        // missing key or another control type leaves everything unchanged.
                        if (_gData.ctrlObj.ContainsKey(key) && _gData.ctrlObj[key] is CheckBox)
                        {
                            (_gData.ctrlObj[key] as CheckBox).Checked = (_gData.ctrlObj[key] as CheckBox).Checked ? false : true;
                        }
                    }
                }
                else
                {
                    // Virtual mode has no real CheckBox, so the stored value itself is replaced.
                    // Any value containing #0 becomes #1, and any other value becomes #0.
                    if (_gData.itemPoint[activeCell.X].editMark == "C")
                    {
                        string value = getValue(activeCell.Y, activeCell.X);
                        if (value.IndexOf("DISABLE") >= 0 || value.IndexOf("#2") >= 0 || value.IndexOf("#READONLY") >= 0 || value.IndexOf("#NOVISIBLE") >= 0)
                        {
                            return;
                        }
                        if (getValue(activeCell.Y, activeCell.X).IndexOf("#0") >= 0)
                        {
                            setValue(activeCell.Y, activeCell.X, "#1");
                        }
                        else
                        {
                            setValue(activeCell.Y, activeCell.X, "#0");
                        }
                        // The row index passed here includes the header offset, unlike the markSet
                        // calls in the cursor moves.
                        markSet(activeCell.Y + (headerDisplay ? 1 : 0));

                        // itemCheckBoxChange is raised with a null sender, after the value and
                        // mark have been updated.
                        if (itemCheckBoxChange != null)
                        {
                            itemCheckBoxChange(null, ItemEventArgsMake());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(getFuncName() + " : " + e.Message);
            }
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// スクロール移動下
        /// </summary>
        private void moveDown()
        {
            // Steps the active row down by one, scrolling vscrBar by one first when the row is at
            // the bottom of the view.
            try
            {
                // Same bottom-row calculation as in cursorEnter.
                int LineCount = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;
                int BottomLineNum = ((Height - (HscrollBarVisible ? hscrBar.Height : 0)) / (_gData.lineHeight * LineCount)) - 1;

                // Does nothing on the last row. The limit is the row count of the first item table
                // plus the header offset. Example: 20 rows, header shown: at Y 20, 21 >= 21
                // returns.
                if (_gData.activeCell.Y + 1 >= _gData.item.Tables[0].Rows.Count + (headerDisplay ? 1 : 0))
                {
                    return;
                }

                // Scrolls when the active row's offset from the top of the view has reached
                // BottomLineNum and the bar is not at Maximum. screenShift(false) moves the
                // picture, and row Y + 2 is then painted fresh.
                if (BottomLineNum <= _gData.activeCell.Y - this.vscrBar.Value && this.vscrBar.Value < this.vscrBar.Maximum)
                {
                    //スクロール
                    cancelEvent = true;
                    vscrBar.Value++;

                    if (!_EveltKill)
                    {
                        cancelEvent = false;
                    }
                    screenShift(false);
                    BitBltLineDraw(_gData.activeCell.Y + 2, false);

                }
                // The row the cursor left is repainted with the flag false after the step.
                _gData.activeCell.Y++;
                BitBltLineDraw(_gData.activeCell.Y - 1, false);
            }
            catch (Exception e)
            {
                throw new Exception(getFuncName() + " : " + e.Message);
            }
        }

        /// <summary>
        /// Shows the full cell text as a tool tip when it is wider than the item.
        /// </summary>
        public void ToolTipUpdate()
        {
            // Everything here, including creating the Graphics object, runs only when
            // VisibleToolTip is on.
            if (VisibleToolTip)
            {
                Graphics graphics = this.CreateGraphics();
                SizeF textSize = graphics.MeasureString(getValueExt(activeCell.Y, activeCell.X), this.Font);
                // The width is measured with the control's font. Only items without an edit mark
                // and without the #ICON# value get a tip, and any other wide item turns the tip
                // off.
                if (textSize.Width > _gData.itemPoint[activeCell.X].width)
                {
                    if (_gData.itemPoint[activeCell.X].editMark == "")
                    {
                        if (VisibleToolTip && getValue(activeCell.Y, activeCell.X) != "#ICON#")
                        {
                            ttip.Active = true;
                            // The tip's y position is the item top plus one record height for each
                            // visible row, plus the header. Example: top 0, lineHeight 20, 1 line,
                            // Y 12, scroll 10, header shown: 0 + 20 × 1 × 3 = 60.
                            ttip.Show(getValueExt(activeCell.Y, activeCell.X), this, _gData.itemPoint[activeCell.X].left,
                                _gData.itemPoint[activeCell.X].top + _gData.lineHeight * _gData.columnsList.Count * ((activeCell.Y - vscrBar.Value) + (headerDisplay ? 1 : 0)));

                            ttip.Show(getValueExt(activeCell.Y, activeCell.X), this, _gData.itemPoint[activeCell.X].left,
                                _gData.itemPoint[activeCell.X].top + _gData.lineHeight * _gData.columnsList.Count * ((activeCell.Y - vscrBar.Value) + (headerDisplay ? 1 : 0)));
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
                graphics.Dispose();
            }
        }

        /// <summary>
        /// スクロール移動上
        /// </summary>
        private void moveUp()
        {
            // Steps the active row up by one, scrolling vscrBar back by one first when the row is
            // at the top of the view, within FixedRow.
            try
            {
                int LineCount = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;

                int BottomLineNum = ((Height - (HscrollBarVisible ? hscrBar.Height : 0)) / (_gData.lineHeight * LineCount));

                // Scrolls only while the active row is past FixedRow, so fixed rows never scroll
                // away. screenShift(true) moves the picture in the other direction.
                if (activeCell.Y - this.vscrBar.Value <= 0 + FixedRow)
                {
                    //スクロールしないといけない
                    if (activeCell.Y > 0 + FixedRow)
                    {
                        //スクロール
                        cancelEvent = true;
                        vscrBar.Value--;

                        //各スクロールバーイベント終了
                        if (!_EveltKill)
                        {
                            cancelEvent = false;
                        }

                        //スクロールの動き
                        screenShift(true);
                    }
                }
                // Row 0 never moves. Otherwise Y decrements and the row it left, Y + 1, is
                // repainted with the flag false.
                if (activeCell.Y > 0)
                {
                    _gData.activeCell.Y--;

                    //選択
                    Graphics g = this.CreateGraphics();
                    IntPtr h = g.GetHdc();
                    BitBltLineDraw(_gData.activeCell.Y + 1, false);
                    //デバイスコンテキストハンドルを解放
                    g.ReleaseHdc(h);
                    g.Dispose();
                }
            }
            catch (Exception e)
            {
                throw new Exception(getFuncName() + " : " + e.Message);
            }
        }

        /// <summary>
        /// Walks up the Parent chain to the top-level control and asks it to select the next tab
        /// stop after this grid, searching nested controls and wrapping around.
        /// </summary>
        private void NextControl()
        {
            Control topParent = this;
            while (topParent.Parent != null)
            {
                topParent = topParent.Parent;
            }
            topParent.SelectNextControl(this, true, true, true, true);

            Cursor.Position = new Point(Cursor.Position.X, Cursor.Position.Y);
        }

        /// <summary>
        /// Same as NextControl, but it moves backward from the ActiveControl of the top-level
        /// parent, which it reads as a Form.
        /// </summary>
        private void PrevControl()
        {
            Control topParent = this;
            while (topParent.Parent != null)
            {
                topParent = topParent.Parent;
            }
            topParent.SelectNextControl((topParent as Form).ActiveControl, false, true, true, true);

            Cursor.Position = new Point(Cursor.Position.X, Cursor.Position.Y);
        }

        /// <summary>
        /// 列幅設定文字列を作成
        /// </summary>
        private string ColumnsSizeResetStringMake(string CString, ITEM_POINT[] it)
        {
            // Rebuilds a width string from the original item layout. Runs of consecutive items
            // with the same top form one line. O_width values are joined with commas, and lines
            // are joined with &. Gaps before an item are filled with * entries taken from other
            // items' widths.
            List<int> lineStarts = new List<int>();
            string returnString = "";
            int top = -1;

            for (int c = 0; c < it.Length; c++)
            {
                if (top != it[c].top)
                {
                    lineStarts.Add(c);
                    top = it[c].top;
                }
            }
            // A final index of it.Length ends the last line, so each line spans lineStarts[n] up
            // to lineStarts[n + 1].
            lineStarts.Add(it.Length);

            for (int n = 0; n < lineStarts.Count - 1; n++)
            {
                int sum = 0;
                for (int m = lineStarts[n]; m < lineStarts[n + 1]; m++)
                {
                    //start差
                    if (n > 0)
                    {
                        // On lines after the first, when the running width sum has not reached the
                        // item's original left, items starting at or past the sum add * width
                        // entries until it does. Example: line one widths 50 and 30, line two one
                        // item at O_left 50, width 30: line two becomes *50,30.
                        if (sum != it[m].O_left)
                        {
                            for (int p = 0; p < it.Length; p++)
                            {
                                if (sum == it[m].O_left)
                                {
                                    break;
                                }
                                if (sum <= it[p].O_left && sum < it[m].O_left)
                                {
                                    //隙間《
                                    returnString += "*" + it[p].O_width + ",";
                                    sum += it[p].O_width;
                                }
                            }
                        }
                        returnString += it[m].O_width + ",";
                        sum += it[m].O_width;
                    }
                    else
                    {
                        returnString += it[m].O_width + ",";
                        sum += it[m].O_width;
                    }
                }
                // After a line, if any item starts beyond the sum, the items before the next line
                // that start at or past the sum are added as * entries. For the example, nothing
                // starts past 80, so the result is 50,30&*50,30.
                for (int z = 0; z < it.Length; z++)
                {
                    if (sum < it[z].O_left)
                    {
                        for (int y = 0; y < lineStarts[n + 1]; y++)
                        {
                            if (sum <= it[y].O_left)
                            {
                                //隙間《
                                returnString += "*" + it[y].O_width + ",";
                                sum += it[y].O_width;
                            }
                        }
                    }
                }
                // Each line's trailing comma becomes &. The last & is cut off after the loop.
                returnString = returnString.Substring(0, returnString.Length - 1) + "&";
            }
            returnString = returnString.Substring(0, returnString.Length - 1);
            return returnString;
        }

        /// <summary>
        /// Regenerates headerColumnsString and columnsString from the current layouts, raises
        /// HeaderColumnsWidthChange with null arguments, then redraws. PointMakeStoped is held true
        /// across the property assignments.
        /// </summary>
        private void ColumnsSizeReset()
        {
            ITEM_POINT[] keepItemPoint = _gData.itemPoint;

            PointMakeStoped = true;
            if (_gData.headerColumnsString != "")
            {
                headerColumnsString = ColumnsSizeResetStringMake(_gData.headerColumnsString, _gData.headerPoint);
            }

            // itemPoint is put back to the array saved before the header assignment, so the
            // columns string is built from that same layout.
            _gData.itemPoint = keepItemPoint;
            columnsString = ColumnsSizeResetStringMake(_gData.columnsWidthString, _gData.itemPoint);

            if (HeaderColumnsWidthChange != null)
            {
                HeaderColumnsWidthChange(this, null);
            }
            PointMakeStoped = false;
            redraw();
        }

        /// <summary>
        /// Writes one CSV line per row of the first DataSet table, holding the named columns in the
        /// order given. numComma writes raw values. Any other mode quotes each value and doubles
        /// inner quotes, so He said "hi" becomes "He said ""hi""". Text uses code page 932.
        /// </summary>
        public byte[] GetCsvBlockData(CSV_MODE csvmode, params string[] prms)
        {
            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms, System.Text.Encoding.GetEncoding(932), 1);
            string buf;

            foreach (DataRow row in DataSet.Tables[0].Rows)
            {
                buf = "";
                foreach (string c in prms)
                {
                    if (csvmode == CSV_MODE.numComma)
                    {
                        buf += row[c].ToString() + ",";
                    }
                    else
                    {
                        buf += "\"" + row[c].ToString().Replace("\"", "\"\"") + "\",";
                    }
                }
                // Removes the comma after the last column. WriteLine then ends the row with the
                // writer's newline.
                buf = buf.Substring(0, buf.Length - 1);
                sw.WriteLine(buf);
            }
            sw.Flush();
            sw.Close();
            // MemoryStream.ToArray still returns the bytes after the writer has closed the stream.
            byte[] returnBuf = ms.ToArray();
            ms.Close();
            return returnBuf;
        }

        /// <summary>
        /// Tells whether d appears in the list. A null list means no match. Each entry is parsed
        /// with short.Parse, so entries must already be numeric.
        /// </summary>
        private bool checkNumDimentionInNum(string[] num, int d)
        {
            if (num == null)
            {
                return false;
            }
            foreach (string n in num)
            {
                if (short.Parse(n) == d)
                {
                    return true;
                }
            }
            return false;
        }

        private string[] getNumDimention(string buf)
        {

            // Splits the text on commas and checks that each piece parses as a short. Any empty
            // piece, including empty input, makes the whole result null. Examples: "2,5" gives two
            // strings, "2,,5" gives null, and "a" throws the message that asks for comma-separated
            // numbers.
            string[] ns = buf.Split(new Char[] { ',' });
            foreach (string n in ns)
            {
                try
                {
                    if (n == "")
                    {
                        return null;
                    }
                    short.Parse(n);
                }
                catch (Exception)
                {
                    throw new Exception("数値をカンマ区切りしてください。");
                }
            }
            return ns;
        }
        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            // With AutoReSize the layout is rescaled, and GridAutoResize itself resizes and
            // redraws. Otherwise only the resize handler and a redraw run.
            base.OnSizeChanged(e);
            if (AutoReSize)
            {
                GridAutoResize();
            }
            else
            {
                EasyGrid_Resize(null, null);
                redraw();
            }
        }

        public void GridAutoResize()
        {
            // Scales every item, and every header item, so that the rightmost original edge meets
            // the control width less the vertical scroll bar. There is nothing to do without a
            // layout.
            if (_gData.itemPoint == null)
            {
                return;
            }
            List<int> lstMaxRightB = GetRightItemPoint(_gData.itemPoint);

            if (lstMaxRightB.Count == 0)
            {
                return;
            }

            // ZoomMul is computed in double because scrollVisible is a double. Example: width 428,
            // bar 16, rightmost edge 400 gives 1.03.
            int maxValue = _gData.itemPoint[lstMaxRightB[0]].O_left + _gData.itemPoint[lstMaxRightB[0]].O_width;
            double scrollVisible = scrollBarVisible ? vscrBar.Width : 0;
            double ZoomMul = ((Width - scrollVisible) / maxValue);
            // A control no wider than the scroll bar keeps its layout.
            if (Width - (int)scrollVisible <= 0)
            {
                return;
            }

            // The header uses the same rightmost index list, built from itemPoint, as the items.
            // LineColumnsSet then runs on the new layout.
            GridAutoResizeMethod(_gData.itemPoint, ZoomMul, lstMaxRightB);
            if (_gData.headerPoint != null)
            {
                GridAutoResizeMethod(_gData.headerPoint, ZoomMul, lstMaxRightB);
            }
            LineColumnsSet();

            EasyGrid_Resize(null, null);
            redraw();
        }

        private void GridAutoResizeMethod(ITEM_POINT[] iPoint, double ZoomMul, List<int> lstMaxRightB)
        {
            double scrollVisible = scrollBarVisible ? vscrBar.Width : 0;
            // Scales each left edge, then sets the width as the scaled right edge minus the scaled
            // left. Neighbouring items share edges after truncation. Example: zoom 1.03, O_left
            // 100, O_width 50: left 103, right 154, width 51.
            for (int i = 0; i < iPoint.Length; i++)
            {
                bool flagR = false;
                foreach (int no in lstMaxRightB)
                {
                    if (no == i)
                    {
                        flagR = true;
                        break;
                    }
                }
                // Rightmost items keep only their scaled left here. Their width is set afterwards.
                if (flagR)
                {
                    //最後はWidth
                    iPoint[i].left = (int)(iPoint[i].O_left * ZoomMul);
                }
                else
                {
                    //通常は均等割り
                    iPoint[i].left = (int)(iPoint[i].O_left * ZoomMul);
                    iPoint[i].width = (int)((double)(iPoint[i].O_left + iPoint[i].O_width) * ZoomMul) - iPoint[i].left;
                }
            }
            // Every rightmost item stretches to the control width less the scroll bar, so the grid
            // fills exactly.
            for (int i = 0; i < lstMaxRightB.Count; i++)
            {
                iPoint[lstMaxRightB[i]].width = this.Width - (int)scrollVisible - iPoint[lstMaxRightB[i]].left;
            }

            // With AutoReSizeMinFixed, a shrink never puts an item left of, or narrower than, its
            // original layout, so the grid cannot shrink below the designed size.
            if (AutoReSizeMinFixed)
            {
                for (int i = 0; i < iPoint.Length; i++)
                {
                    if (iPoint[i].left < iPoint[i].O_left)
                    {
                        iPoint[i].left = iPoint[i].O_left;
                    }
                    if (iPoint[i].width < iPoint[i].O_width)
                    {
                        iPoint[i].width = iPoint[i].O_width;
                    }
                }
            }
        }

        private List<int> GetRightItemPoint(ITEM_POINT[] iPoint)
        {
            // Returns the index of every item whose original right edge, O_left + O_width, equals
            // the largest one. More than one index is returned when items on different lines end
            // at the same edge. An empty array gives an empty list.
            List<int> ret = new List<int>();
            int maxValue = 0;
            for (int i = 0; i < iPoint.Length; i++)
            {
                maxValue = maxValue < (iPoint[i].O_left + iPoint[i].O_width) ? (iPoint[i].O_left + iPoint[i].O_width) : maxValue;
            }
            for (int i = 0; i < iPoint.Length; i++)
            {
                if (maxValue == (iPoint[i].O_left + iPoint[i].O_width))
                {
                    ret.Add(i);
                }
            }
            return ret;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's components container, then lets the base control dispose the
            // child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// Creates the two scroll bars at design-time positions and sizes. The horizontal bar
        /// starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.vscrBar = new System.Windows.Forms.VScrollBar();
            this.hscrBar = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // vscrBar
            // 
            this.vscrBar.Cursor = Cursors.Default;
            this.vscrBar.Location = new System.Drawing.Point(412, 55);
            this.vscrBar.Name = "vscrBar";
            this.vscrBar.Size = new System.Drawing.Size(16, 297);
            this.vscrBar.TabIndex = 1;
            // 
            // hscrBar
            // 
            this.hscrBar.Location = new System.Drawing.Point(93, 336);
            this.hscrBar.Name = "hscrBar";
            this.hscrBar.Size = new System.Drawing.Size(282, 16);
            this.hscrBar.TabIndex = 2;
            this.hscrBar.Visible = false;
            // 
            // EasyGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.hscrBar);
            this.Controls.Add(this.vscrBar);
            this.Name = "EasyGrid";
            this.Size = new System.Drawing.Size(428, 352);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
