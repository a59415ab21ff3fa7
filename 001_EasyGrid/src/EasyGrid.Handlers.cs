/*
 * Handles the grid's mouse, scroll bar, key and editor-control events and turns them into cursor
 * moves, selection, sorting, column resizing and cell writes. A left press on a header border
 * stores the column in HeaderSizeMoveNo, MouseMove then resizes that column on each move, and
 * MouseUp ends the resize. Keys reach the grid through the hidden key box tx and are routed to the
 * cursor methods. Editor controls find their cell from a Tag of "row,col" and write their values
 * back with setValue. The shared flags _ValidateFlag, controlEventCancel and cancelEvent make
 * later handlers return early while validation fails, while values are filled in by code, or while
 * a move scrolls by itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EasyGrid.Model;

namespace EasyGrid
{
    public partial class EasyGrid : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 幅を変更中のヘッダー位置（-1:変更中でない）
        /// </summary>
        int HeaderSizeMoveNo = -1;

        #region マウス操作

        /// <summary>
        /// マウスダウン：ヘッダーの境界線なら列幅変更の開始、ヘッダーならソート、アイテムなら選択
        /// </summary>
        private void EasyGrid_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // With no data or no column positions there is nothing to hit-test, so every click
                // is ignored.
                if (!IsGridDataSet() || _gData.itemPoint == null)
                {
                    return;
                }
                // Focus goes back to the key box, which lets an open editor validate first.
                tx.Focus();
                // _ValidateFlag is set by EasyGrid_Validating during the Focus call above, so a
                // cancelled validation leaves the editor open and drops the click.
                if (_ValidateFlag)
                {
                    return;
                }

                // Only the left button starts a resize; any other button clears HeaderSizeMoveNo
                // so a later MouseMove cannot resize.
                HeaderSizeMoveNo = e.Button == MouseButtons.Left ? getHeaderBorderPos(e.X, e.Y) : -1;
                if (HeaderSizeMoveNo >= 0)
                {
                    // MouseLeftDownX is the reference point MouseMove measures each width change
                    // from.
                    MouseLeftDownX = e.X;
                    return;
                }
                // The header takes one line height for each entry of columnsList, so any Y above
                // that height counts as a header click.
                if (headerDisplay && e.Y < _gData.lineHeight * _gData.columnsList.Count)
                {
                    // An open editor is closed (and written back) before the rows are sorted.
                    if (_gData.inputMode == INPUT_MODE.iVirtual)
                    {
                        controlVirtualDispose(true);
                        // Closing the editor validates it again, and a cancelled validation stops
                        // the sort.
                        if (_ValidateFlag)
                        {
                            return;
                        }
                    }
                    headerClick(e);
                    // headerClick paints the sorted rows before it puts the active cell back.
                    redraw();
                    return;
                }

                // Direct: a row inside the fixed rows is the row drawn there, whatever the scroll.
                Point pt = getMouseXYtoDataSetPos(e.X, e.Y, true);
                // With the header shown it is row 0, so data rows are 1 to Count. For example,
                // with Count 5 only Y values 1 to 5 are accepted.
                if (pt.X < 0 || pt.Y < (headerDisplay ? 1 : 0) || pt.Y >= Count + (headerDisplay ? 1 : 0))
                {
                    return;
                }
                if (_gData.inputMode == INPUT_MODE.iVirtual)
                {
                    controlVirtualDispose(true);
                    if (_ValidateFlag)
                    {
                        return;
                    }
                }
                // The old row is kept so that it can be redrawn without the cursor mark once the
                // active cell moves.
                int oldRow = _gData.activeCell.Y;
                _gData.activeCell = pt;

                //複数選択（Ctrl:反転、Shift:範囲）
                if (multiSelect)
                {
                    // The click has focused the grid, and tx_LostFocus has cleared KeyShift and
                    // KeyCtrl, so the keys held are read here.
                    bool shift = (Control.ModifierKeys & Keys.Shift) != 0;
                    int row = activeCell.Y;
                    if ((Control.ModifierKeys & Keys.Control) != 0)
                    {
                        // Ctrl flips only the clicked row and leaves every other selection as it
                        // was.
                        _gData.reverseRow[row] = !(bool)_gData.reverseRow[row];
                    }
                    else
                    {
                        for (int i = 0; i < Count; i++)
                        {
                            // A plain click clears every row. Shift selects the rows from the
                            // anchor SelectShiftNo to the clicked row, both included. For example,
                            // anchor 2 and a Shift click on row 5 select rows 2 to 5, and a Shift
                            // click on row 0 selects rows 0 to 2.
                            _gData.reverseRow[i] = shift && SelectShiftNo >= 0 && i >= Math.Min(SelectShiftNo, row) && i <= Math.Max(SelectShiftNo, row);
                        }
                    }
                    if (!shift)
                    {
                        // The anchor moves only on a click without Shift, so repeated Shift clicks
                        // all extend from the same row.
                        SelectShiftNo = row;
                    }
                    redraw();
                }
                else if (oldRow >= 0 && oldRow != pt.Y)
                {
                    // Without multi-select only the row that lost the cursor is redrawn, not the
                    // whole grid.
                    BitBltLineDraw(oldRow, true);
                }
                // markSet is called on every path, including after the full redraw used for
                // multi-select.
                markSet(_gData.activeCell.Y);
                if (CellChange != null)
                {
                    CellChange(this, ItemEventArgsMake());
                }
                if (_gData.flagSpanUD || _gData.FixedRow > 0)
                {
                    // Spanned rows and fixed rows are drawn across more than the clicked line, so
                    // they need a full redraw.
                    redraw();
                }
                if (VirtualModeNoEditView)
                {
                    // In this mode a single click opens the editor at once.
                    editDraw();
                }
                if (item_Click != null)
                {
                    item_Click(this, ItemEventArgsMake(e.Button));
                }
                // The check box and the button of a virtual control are drawn, not placed, so the
                // click works them as Space and Enter do.
                if (VirtualControl && e.Button == MouseButtons.Left)
                {
                    // Column marks "C" and "B" stand for the drawn check box and button, handled
                    // by cursorSpace and cursorEnter.
                    if (_gData.itemPoint[pt.X].editMark == "C")
                    {
                        cursorSpace();
                    }
                    if (_gData.itemPoint[pt.X].editMark == "B")
                    {
                        cursorEnter();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is prefixed with the method name before it is rethrown.
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        /// <summary>
        /// マウスアップ：列幅変更の終了（列幅文字列に書き戻す）
        /// </summary>
        private void EasyGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (HeaderSizeMoveNo >= 0)
            {
                HeaderSizeMoveNo = -1;
                // ColumnsSizeReset writes the widths the drag produced back to the column width
                // string.
                ColumnsSizeReset();
            }
        }

        /// <summary>
        /// ダブルクリック：ヘッダーは header_DoubleClick、アイテムは item_DoubleClick と編集開始
        /// </summary>
        private void EasyGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click on a header border is ignored, so ending a resize does not also count
            // as a header double click.
            if (!IsGridDataSet() || _gData.itemPoint == null || getHeaderBorderPos(e.X, e.Y) >= 0)
            {
                return;
            }
            if (headerDisplay && e.Y < _gData.lineHeight * _gData.columnsList.Count)
            {
                int no = GetItemPointPos(e.X, e.Y);
                // The header position is checked against the table's column count before it is
                // used as an index.
                if (header_DoubleClick != null && no >= 0 && no < _gData.item.Tables[0].Columns.Count)
                {
                    header_DoubleClick(this, ItemEventArgsMake(0, no, _gData.item.Tables[0].Columns[no].ColumnName, e.Button));
                }
                return;
            }
            // MouseDown has made the cell under the mouse the active one.
            if (getMouseXYtoDataSetPos(e.X, e.Y, true) != _gData.activeCell)
            {
                return;
            }
            if (item_DoubleClick != null)
            {
                item_DoubleClick(this, ItemEventArgsMake(e.Button));
            }
            // The editor opens only when no virtual editor is already open.
            if (!_gData.ctrlObj.ContainsKey("vir"))
            {
                editDraw();
            }
        }

        /// <summary>
        /// マウス移動：列幅変更中は幅を変え、ヘッダーの境界線ではカーソルを変える
        /// </summary>
        private void EasyGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsGridDataSet() || _gData.itemPoint == null)
            {
                return;
            }
            if (HeaderSizeMoveNo >= 0)
            {
                // ColumnsWidthChange leaves a width under 3 as it is, so the start point moves only
                // by what was applied.
                ITEM_POINT[] ip = _gData.headerPoint != null ? _gData.headerPoint : _gData.itemPoint;
                // The width is read from the header positions when the header has its own layout,
                // the same array getHeaderBorderPos tested.
                int width = ip[HeaderSizeMoveNo].width;
                ColumnsWidthChange(HeaderSizeMoveNo, e.X - MouseLeftDownX);
                // For example, with width 40 and the mouse 15 px right of the start, the width
                // becomes 55 and the start moves 15 px, so the next move counts from there. If the
                // result would be 2, the width stays, the start does not move, and the drag keeps
                // measuring from the same point.
                MouseLeftDownX += ip[HeaderSizeMoveNo].width - width;
                // Every move recomputes all column positions, rebuilds both work bitmaps and
                // repaints, so the grid follows the drag live.
                ColumnsAllWidthSet();
                MakeBitMapWork();
                MakeBitMapApiWork();
                redraw();
                return;
            }
            this.Cursor = getHeaderBorderPos(e.X, e.Y) >= 0 ? Cursors.VSplit : Cursors.Default;

            Point pt = getMouseXYtoDataSetPos(e.X, e.Y, true);
            // The event is raised only when the pointer enters a different data cell, not on every
            // pixel moved.
            if (pt.X < 0 || pt.Y < (headerDisplay ? 1 : 0) || pt.Y >= Count + (headerDisplay ? 1 : 0) || (pt.X == mouseOverX && pt.Y == mouseOverY))
            {
                return;
            }
            mouseOverX = pt.X;
            mouseOverY = pt.Y;
            if (MouseOverCellPosition != null && pt.X < _gData.item.Tables[0].Columns.Count)
            {
                // The header offset is taken off, so handlers get the data row number.
                MouseOverCellPosition(this, ItemEventArgsMake(pt.Y - (headerDisplay ? 1 : 0), pt.X, _gData.item.Tables[0].Columns[pt.X].ColumnName, e.Button));
            }
        }

        /// <summary>
        /// ホイール：縦スクロール
        /// </summary>
        private void EasyGrid_MouseWheel(object sender, MouseEventArgs e)
        {
            // Each wheel notch is 120 units and scrolls the system's lines-per-notch setting. For
            // example, with a delta of +120 and 3 lines, Value drops by 3. Because the division is
            // by whole numbers, a delta under 120 scrolls nothing.
            int value = vscrBar.Value - e.Delta / 120 * SystemInformation.MouseWheelScrollLines;
            // The result is clamped to the bar's range so that setting Value cannot throw.
            value = Math.Max(vscrBar.Minimum, Math.Min(vscrBar.Maximum, value));
            if (value != vscrBar.Value)
            {
                // Setting Value raises vscrBar_ValueChanged, which redraws the rows and raises
                // Scroll.
                vscrBar.Value = value;
            }
        }

        /// <summary>
        /// マウスが出た時：次に入ったセルで MouseOverCellPosition を起こす
        /// </summary>
        private void EasyGrid_MouseLeave(object sender, EventArgs e)
        {
            // Setting these to -1 means no cell matches them, so entering even the same cell again
            // raises MouseOverCellPosition.
            mouseOverX = -1;
            mouseOverY = -1;
        }

        /// <summary>
        /// X,Y座標がヘッダーの列の境界線（ColumnsMoveWidth の幅）ならヘッダー位置を返します（該当無しの場合-1）
        /// </summary>
        private int getHeaderBorderPos(int x, int y)
        {
            // GetItemPointPos reads the header positions only within the header's own lines.
            int headerLines = _gData.headerPoint != null ? _gData.headerColumnsList.Count : _gData.columnsList.Count;
            // The border is tested only while resizing is allowed, the header is shown, and Y lies
            // within the header lines.
            if (!HeaderSizeMove || !headerDisplay || y >= _gData.lineHeight * headerLines)
            {
                return -1;
            }
            // The point is probed half of ColumnsMoveWidth to each side, and a border lies between
            // the probes when they hit different columns. For example, with a width of 6 and a
            // border at x=100, a mouse at 98 probes 95 and 101 and returns the column at 95, the
            // one left of the border. With a width of 0 or 1 both probes hit the same x, so no
            // border is ever found.
            int pos = GetItemPointPos(x - ColumnsMoveWidth / 2, y);
            if (pos >= 0 && pos != GetItemPointPos(x + ColumnsMoveWidth / 2, y))
            {
                return pos;
            }
            return -1;
        }

        #endregion

        #region スクロール

        private void vscrBar_ValueChanged(object sender, EventArgs e)
        {
            // The moves that scroll by themselves (moveUp, moveDown) set cancelEvent and draw the
            // rows, which lineDraw places by scrollPos.
            _gData.scrollPos = vscrBar.Value;
            if (cancelEvent)
            {
                return;
            }
            // The virtual editor stays where its row was.
            if (_gData.ctrlObj.ContainsKey("vir"))
            {
                // The virtual editor is closed, with its value written back, before the rows move
                // under it.
                controlVirtualDispose(true);
            }
            redraw();
            if (Scroll != null)
            {
                // Scroll is always reported as ThumbPosition with the new value, however the bar
                // moved.
                Scroll(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, vscrBar.Value, ScrollOrientation.VerticalScroll));
            }
        }

        private void hscrBar_ValueChanged(object sender, EventArgs e)
        {
            // The cursor moves set the bar themselves after hiding the columns, under cancelEvent.
            if (cancelEvent || _gData.itemPoint == null)
            {
                // Without column positions there is nothing to show or hide.
                return;
            }
            // As the cursor moves do: every hidden column is shown, then the columns after the
            // fixed ones are hidden until as many are hidden as the bar's value.
            for (int c = 0; c < _gData.LineColumns; c++)
            {
                // The inner loop looks for any position of logical column c with width 0, shows
                // the column once, and breaks so that it is not shown twice.
                for (int n = 0; n < _gData.itemPoint.Length; n++)
                {
                    if (_gData.itemPoint[n].ColumnNo == c && _gData.itemPoint[n].width == 0)
                    {
                        ColumnsShow(c);
                        break;
                    }
                }
            }
            // Columns are hidden from FixedColumns onward, so the fixed columns never scroll out.
            // For example, with FixedColumns 1 and Value 2, columns 1 and 2 are hidden.
            for (int c = _gData.FixedColumns; c < _gData.LineColumns && HideCount() < hscrBar.Value; c++)
            {
                ColumnsHide(c);
            }
            if (_gData.ctrlObj.ContainsKey("vir"))
            {
                controlVirtualDispose(true);
            }
            redraw();
            if (Scroll != null)
            {
                Scroll(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, hscrBar.Value, ScrollOrientation.HorizontalScroll));
            }
        }

        #endregion

        #region キー操作

        /// <summary>
        /// キー押下：カーソル移動（グリッドと編集コントロール共通）
        /// </summary>
        private void EasyGrid_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Shift is kept for Shift+Tab (tx_PreviewKeyDown); tx_KeyUp clears it, so only the
                // key box sets it.
                if (sender == tx && e.KeyCode == Keys.ShiftKey)
                {
                    _gData.KeyShift = true;
                }
                // itemKeyDown sees every key first and can set Handled to stop the grid's own
                // handling below.
                if (itemKeyDown != null)
                {
                    itemKeyDown(sender, e);
                }
                // activeCell.Y below 0 means there is no cursor yet, so there is nothing to move.
                if (cancelInternalKeyEvent || e.Handled || !IsGridDataSet() || _gData.itemPoint == null || activeCell.Y < 0)
                {
                    return;
                }
                // An open list keeps its keys.
                if (sender is ComboBox && (sender as ComboBox).DroppedDown)
                {
                    // Up and Down then move inside the open list and do not move the grid cursor.
                    return;
                }
                // Keys not listed here are left to the control that has them.
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        cursorUp();
                        break;
                    case Keys.Down:
                        cursorDown();
                        break;
                    case Keys.PageUp:
                        cursorPageUp();
                        break;
                    case Keys.PageDown:
                        cursorPageDown();
                        break;
                    case Keys.Left:
                        cursorLeft(false);
                        break;
                    case Keys.Right:
                        cursorRight(false);
                        break;
                    case Keys.Return:
                        // No line break goes into the text box the cursor leaves.
                        e.SuppressKeyPress = true;
                        if (e.Shift)
                        {
                            cursorShiftEnter();
                        }
                        else
                        {
                            cursorEnter();
                        }
                        break;
                    case Keys.Tab:
                        // The editors move on Tab in EasyGridSub_PreviewKeyDown, and with TabFocusOut
                        // tx_PreviewKeyDown has moved the focus on.
                        e.SuppressKeyPress = true;
                        // Only the key box moves the cursor here, which keeps an editor's Tab from
                        // moving it a second time.
                        if (sender == tx && !TabFocusOut)
                        {
                            if (e.Shift)
                            {
                                cursorLeft(true);
                            }
                            else
                            {
                                cursorRight(true);
                            }
                        }
                        break;
                    case Keys.Space:
                        // A placed check box or button works Space by itself.
                        if (sender == tx)
                        {
                            e.SuppressKeyPress = true;
                            cursorSpace();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
        }

        /// <summary>
        /// 仮想モードで開いた編集コントロールのキー：Esc で編集終了、ほかはカーソル移動
        /// </summary>
        private void EasyGrid_VirtualKeyDown(object sender, KeyEventArgs e)
        {
            // Escape ends the edit through EditDispose and goes no further; every other key takes
            // the same path as the grid's own keys.
            if (e.KeyCode == Keys.Escape)
            {
                EditDispose();
                return;
            }
            EasyGrid_KeyDown(sender, e);
        }

        private void EasyGrid_TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (itemTextBoxKeyDown != null)
            {
                // This is raised before the length check in EasyGrid_TextBoxKeyPress, so a handler
                // that sets Handled skips that check.
                itemTextBoxKeyDown(sender, e);
            }
        }

        /// <summary>
        /// テキストボックスの文字入力（文字数制限）
        /// </summary>
        private void EasyGrid_TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (itemTextBoxKeyPress != null)
            {
                itemTextBoxKeyPress(sender, e);
            }
            Point cell = controlCell(sender);
            // The limit comes from lengthColumnsString for the column. An empty entry means no
            // limit, and control characters such as Backspace always pass.
            if (e.Handled || char.IsControl(e.KeyChar) || cell.X < 0 || cell.X >= _gData.lengthColumnsString.Count || _gData.lengthColumnsString[cell.X] == "")
            {
                return;
            }
            TextBox box = sender as TextBox;
            // The limit is parsed as a double and cut to an int, so "10" and "10.0" both give 10.
            // Selected text will be replaced, so it is not counted. For example, with a limit of
            // 5, the text "abcde" and 2 characters selected, 5-2=3 and the key is accepted.
            if (box.TextLength - box.SelectionLength >= (int)double.Parse(_gData.lengthColumnsString[cell.X]))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// キー入力用テキストボックスの文字：仮想モードでは編集を開いてその文字から入力する
        /// </summary>
        private void tx_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Nothing typed stays in the key box.
            e.Handled = true;
            // Only a printable key typed in virtual mode with a cursor in place starts an edit.
            if (cancelInternalKeyEvent || char.IsControl(e.KeyChar) || _gData.inputMode != INPUT_MODE.iVirtual || activeCell.Y < 0)
            {
                return;
            }
            // editDraw opens the virtual editor. The typed character then replaces its contents
            // and the caret goes to the end, so typing starts a fresh entry.
            editDraw();
            TextBox box = _gData.ctrlObj["vir"] as TextBox;
            if (box != null && box.Focused && !box.ReadOnly)
            {
                box.Text = e.KeyChar.ToString();
                box.SelectionStart = box.TextLength;
            }
        }

        private void tx_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                // KeyShift is cleared only here, on the key box's own release of Shift.
                _gData.KeyShift = false;
            }
        }

        /// <summary>
        /// グリッドに入った時、カーソルが無ければ先頭行に置く（クリックで入った時はクリックしたセル）
        /// </summary>
        private void tx_Enter(object sender, EventArgs e)
        {
            // The check for no mouse button held keeps this to keyboard entry; a click sets the
            // cursor itself in MouseDown.
            if (_gData.activeCell.Y < (headerDisplay ? 1 : 0) && Count > 0 && _gData.itemPoint != null && Control.MouseButtons == MouseButtons.None)
            {
                _gData.activeCell = new Point(0, headerDisplay ? 1 : 0);
                markSet(_gData.activeCell.Y);
            }
        }

        #endregion

        #region 編集コントロール

        /// <summary>
        /// 編集コントロールのセル（Tag "行,列" から。X:列 Y:データの行、無い場合は-1）
        /// </summary>
        private Point controlCell(object sender)
        {
            // A control with no Tag or a Tag without a comma gives (-1,-1), which every caller
            // treats as "no cell".
            string[] tag = ((sender as Control).Tag ?? "").ToString().Split(',');
            if (tag.Length < 2)
            {
                return new Point(-1, -1);
            }
            // The Tag holds the row first, but the Point holds the column in X and the data row in
            // Y, with no header offset.
            return new Point(int.Parse(tag[1]), int.Parse(tag[0]));
        }

        /// <summary>
        /// 編集コントロールのセルのイベント引数
        /// </summary>
        private ItemEventArgs controlEventArgs(object sender)
        {
            Point cell = controlCell(sender);
            // A control with no cell gets an empty column name.
            return ItemEventArgsMake(cell.Y, cell.X, cell.X >= 0 ? _gData.item.Tables[0].Columns[cell.X].ColumnName : "", MouseButtons.None);
        }

        /// <summary>
        /// フォーカスを受けた編集コントロールのセルをアクティブセルにする
        /// </summary>
        private void controlCellActive(object sender)
        {
            Point cell = controlCell(sender);
            if (cell.X < 0 || controlEventCancel)
            {
                return;
            }
            // The header offset is added back because activeCell counts the header as row 0.
            Point pt = new Point(cell.X, cell.Y + (headerDisplay ? 1 : 0));
            if (pt == _gData.activeCell)
            {
                // The same cell returns early, so a second focus event for the same control raises
                // no extra CellChange.
                return;
            }
            int oldRow = _gData.activeCell.Y;
            _gData.activeCell = pt;
            if (oldRow >= 0 && oldRow != pt.Y)
            {
                BitBltLineDraw(oldRow, true);
            }
            markSet(pt.Y);
            if (CellChange != null)
            {
                CellChange(this, ItemEventArgsMake());
            }
        }

        /// <summary>
        /// 編集コントロールのフォーカス取得：controlGotFocus、コンボはドロップダウン
        /// </summary>
        private void EasyGrid_Enter(object sender, EventArgs e)
        {
            if (controlEventCancel)
            {
                return;
            }
            // The cursor moves to the control's cell before controlGotFocus runs, so the handler
            // sees that cell as active.
            controlCellActive(sender);
            if (controlGotFocus != null)
            {
                // As in itemPaint: the list the handler fills is no selection by the user.
                controlEventCancel = true;
                // While controlEventCancel is set, the change handlers and a re-entrant Enter
                // return early, so values the handler puts in are not written back.
                controlGotFocus(sender, controlEventArgs(sender));
                controlEventCancel = false;
            }
            // The list drops down only when the option is on and the combo is enabled.
            if (sender is ComboBox && ComboBoxFocusedDropDown && (sender as ComboBox).Enabled)
            {
                (sender as ComboBox).DroppedDown = true;
            }
        }

        private void EasyGrid_GotFocus(object sender, EventArgs e)
        {
            // This can repeat the work done in EasyGrid_Enter; the same-cell check in
            // controlCellActive makes the second call do nothing.
            controlCellActive(sender);
        }

        private void EasyGrid_Leave(object sender, EventArgs e)
        {
            // Leave is reported only for controls tied to a cell and not while code is filling
            // values in.
            if (itemControlLeave != null && !controlEventCancel && controlCell(sender).X >= 0)
            {
                itemControlLeave(sender, controlEventArgs(sender));
            }
        }

        private void EasyGrid_Click(object sender, EventArgs e)
        {
            if (itemControlClick != null && controlCell(sender).X >= 0)
            {
                itemControlClick(sender, controlEventArgs(sender));
            }
        }

        /// <summary>
        /// チェックボックスの変更をセルに書き戻す（#1:チェック #0:なし）
        /// </summary>
        private void EasyGrid_CheckedChanged(object sender, EventArgs e)
        {
            Point cell = controlCell(sender);
            if (controlEventCancel || cell.X < 0)
            {
                return;
            }
            // Check boxes store "#1" for checked and "#0" for unchecked. The specific event is
            // raised first, then CellValueChanged.
            setValue(cell.Y, cell.X, (sender as CheckBox).Checked ? "#1" : "#0");
            if (itemCheckBoxChange != null)
            {
                itemCheckBoxChange(sender, controlEventArgs(sender));
            }
            if (CellValueChanged != null)
            {
                CellValueChanged(sender, controlEventArgs(sender));
            }
        }

        /// <summary>
        /// コンボボックスの選択をセルに書き戻す
        /// </summary>
        private void EasyGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            Point cell = controlCell(sender);
            // _makeComboFlag covers the time the list is being built, so filling the items does
            // not write the cell.
            if (controlEventCancel || _makeComboFlag || cell.X < 0)
            {
                return;
            }
            setValue(cell.Y, cell.X, (sender as ComboBox).Text);
            if (itemComboChange != null)
            {
                itemComboChange(sender, controlEventArgs(sender));
            }
            if (CellValueChanged != null)
            {
                CellValueChanged(sender, controlEventArgs(sender));
            }
        }

        /// <summary>
        /// テキストボックスの入力をセルに書き戻す（表示していないマクロは残す）
        /// </summary>
        private void EasyGrid_TextBoxTextChanged(object sender, EventArgs e)
        {
            Point cell = controlCell(sender);
            if (controlEventCancel || cell.X < 0)
            {
                return;
            }
            // dcTextDispControl is cleared on each edit, before the stored and displayed values
            // are read.
            _gData.dcTextDispControl.Clear();
            // value is the stored cell text and text is what the box was given, which can be a
            // tail of the stored value.
            string value = getValue(cell.Y, cell.X);
            string text = getValueExt(cell.Y, cell.X);
            // makeTextBox puts the cell's own text in; that is no edit.
            if (value == null || text == (sender as TextBox).Text)
            {
                return;
            }
            // When the stored value ends with the displayed text, the part before it is kept and
            // the typed text replaces the rest. For example, a stored "XYabc" shown as "abc" and
            // edited to "abcd" becomes "XYabcd". Otherwise the typed text is stored alone.
            setValue(cell.Y, cell.X, (value.EndsWith(text) ? value.Substring(0, value.Length - text.Length) : "") + (sender as TextBox).Text);
            if (itemTextBoxTextChanged != null)
            {
                // Two events follow the write: one with the cell's arguments and one with the raw
                // event arguments.
                itemTextBoxTextChanged(sender, controlEventArgs(sender));
            }
            if (itemTextBoxTextChange != null)
            {
                itemTextBoxTextChange(sender, e);
            }
            if (CellValueChanged != null)
            {
                CellValueChanged(sender, controlEventArgs(sender));
            }
        }

        /// <summary>
        /// 編集コントロールの検証：ControlValidating で取り消された間は編集コントロールを残す
        /// </summary>
        private void EasyGrid_Validating(object sender, CancelEventArgs e)
        {
            if (ControlValidating != null)
            {
                ControlValidating(sender, e);
            }
            // _ValidateFlag follows the last validation result: it stays true while a handler
            // cancels, which makes MouseDown drop clicks, and clears on the next validation that
            // passes.
            _ValidateFlag = e.Cancel;
        }

        #endregion
    }
}
