/*
 * Drives the grid as a user would, by calling the protected On... methods of the grid, of its
 * hidden key box and of its editors through reflection, then checks what changed: activeCell, the
 * rows of the bound DataSet, the grid's events, or pixels of a DrawToBitmap shot. The Grid helper
 * builds the layout the summary describes, and Rows and Ink come from the core tests. Tests that
 * need real focus or placed editor controls put the grid on a shown Form and call redraw so the
 * editors exist before they are looked up. Editors are found among the grid's child controls by
 * Tag, written "row,col".
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EasyGrid.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The grid's keyboard, mouse and editing jobs, driven through the events the grid subscribes:
    /// the mouse on the grid, the keys on its hidden key box, the editors' own events.
    /// Layout: 20 px lines, the header on line 0, columns ID 0-60, Name 60-240, Qty 240-340.
    /// </summary>
    public class EasyGridHandlerTests
    {
        /// <summary>
        /// Row i, counted from 0, holds ID i+1, Name "Item i+1" and Qty i*7, all as strings. For
        /// example, row 2 is "3", "Item 3", "14".
        /// </summary>
        static DataSet Rows(int count) { return EasyGridCoreTests.Rows(count); }

        /// <summary>
        /// Cell selection mode is needed so that activeCell.X follows the column under the mouse or
        /// the key. The 20 px lineHeight makes the y values used below fall on whole lines: y / 20
        /// gives the screen line, and line minus one gives the data row.
        /// </summary>
        static EasyGrid.EasyGrid Grid(DataSet ds)
        {
            var g = new EasyGrid.EasyGrid { Size = new Size(400, 200), selectionMode = SELECTION_MODE.sCell };
            g.lineHeight = 20;
            g.columnsString = "60,180,100";
            g.headerString = "ID,Name,Qty";
            g.DataSet = ds;
            return g;
        }

        /// <summary>Raises a control's event as Windows Forms does, through its protected On... method.</summary>
        static void Raise(Control c, string on, EventArgs e)
        {
            // GetMethod on typeof(Control) finds the protected On... method declared there. Invoke
            // dispatches virtually, so an override in EasyGrid or TextBox runs and raises the
            // event the grid subscribed to. A misspelt name makes GetMethod return null, and the
            // Invoke then throws.
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        static TextBox Tx(EasyGrid.EasyGrid g)
        {
            // Reads the grid's private "tx" field, the hidden key box through which the grid
            // receives its keys.
            return (TextBox)typeof(EasyGrid.EasyGrid).GetField("tx", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g);
        }

        static void Key(EasyGrid.EasyGrid g, Keys key)
        {
            // Modifiers travel inside the Keys value: Keys.Tab | Keys.Shift gives a KeyEventArgs
            // whose Shift is true.
            Raise(Tx(g), "OnKeyDown", new KeyEventArgs(key));
        }

        static void Mouse(EasyGrid.EasyGrid g, string on, int x, int y)
        {
            Raise(g, on, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void KeysMoveTheCursorAndStopAtTheEdges()
        {
            // Thirty rows are more than the 200 px grid shows, so PageUp and PageDown have pages
            // to move over.
            var g = Grid(Rows(30));
            // Entering the grid puts the cursor on the first row.
            Raise(Tx(g), "OnEnter", EventArgs.Empty);
            Assert.Equal(new Point(0, 0), g.activeCell);

            // At (0,0) Up and Left have nowhere to go; the cursor must stay put and not wrap.
            Key(g, Keys.Up);
            Key(g, Keys.Left);
            Assert.Equal(new Point(0, 0), g.activeCell);

            Key(g, Keys.Down);
            Key(g, Keys.Down);
            Key(g, Keys.Right);
            // Two Downs from row 0 and one Right from column 0 give column 1, row 2.
            Assert.Equal(new Point(1, 2), g.activeCell);
            // Past the last column the cursor goes on at the start of the next row.
            Key(g, Keys.Right);
            Key(g, Keys.Right);
            // From (1,2), the first Right reaches column 2, the last column; the second wraps to
            // column 0 of row 3.
            Assert.Equal(new Point(0, 3), g.activeCell);

            // Forty Downs from row 3 would pass the end, so the cursor is expected to clamp at
            // index 29, whose ID is "30".
            for (int i = 0; i < 40; i++)
            {
                Key(g, Keys.Down);
            }
            Assert.Equal(29, g.activeCell.Y);
            Assert.Equal("30", g.getValue(g.activeCell.Y, 0));

            for (int i = 0; i < 5; i++)
            {
                Key(g, Keys.PageUp);
            }
            // Repeated PageUp must clamp at row 0 rather than go negative. PageDown is only
            // required to pass row 1, so the exact page size does not matter.
            Assert.Equal(0, g.activeCell.Y);
            Key(g, Keys.PageDown);
            Assert.True(g.activeCell.Y > 1);

            // With the last column hidden, Right stops on it and the next Right goes on to the next row.
            // The grid sits on a form, as in a program: the tool tip for the hidden cell's text needs one.
            new Form().Controls.Add(g);
            // A width of 0 hides Qty but keeps it as column 2, so the cursor can still land on it.
            g.columnsString = "60,180,0";
            // The row is read back because PageDown left it at a row this test does not fix.
            int y = g.activeCell.Y;
            Key(g, Keys.Right);
            Key(g, Keys.Right);
            Assert.Equal(new Point(2, y), g.activeCell);
            // Right from the hidden last column wraps as usual, to column 0 of the next row.
            Key(g, Keys.Right);
            Assert.Equal(new Point(0, y + 1), g.activeCell);
        }

        [Fact]
        public void EnterShiftEnterAndTabMoveTheCursor()
        {
            var g = Grid(Rows(5));
            // Every column is an edit cell, and in the virtual input mode the grid paints them
            // itself. setFocus takes row then column, while activeCell is Point(column, row).
            g.controlString = "E,E,E";
            g.inputMode = INPUT_MODE.iVirtual;
            g.setFocus(0, 0);

            // Enter goes down a column, or along the row with EnterMoveDirection FREE.
            Key(g, Keys.Return);
            // By default Enter goes down the column: (0,0) becomes (0,1).
            Assert.Equal(new Point(0, 1), g.activeCell);
            g.EnterMoveDirection = FOCUS_DIRECTION.FREE;
            Key(g, Keys.Return);
            // With FREE, Enter goes along the row instead: (0,1) becomes (1,1), and Shift+Enter
            // goes back.
            Assert.Equal(new Point(1, 1), g.activeCell);
            Key(g, Keys.Return | Keys.Shift);
            Assert.Equal(new Point(0, 1), g.activeCell);

            // Tab and Shift+Tab move along the row whatever EnterMoveDirection is.
            Key(g, Keys.Tab);
            Assert.Equal(new Point(1, 1), g.activeCell);
            Key(g, Keys.Tab | Keys.Shift);
            Assert.Equal(new Point(0, 1), g.activeCell);
        }

        [Fact]
        public void TabOutOfAnEditorGoesForwardAfterAShiftTab()
        {
            // The form must be shown for Focus to take and for Focused to report true. The
            // buttons' TabIndex values of 0 and 2 put them before and after the grid in the tab
            // order.
            var form = new Form { Size = new Size(500, 400) };
            var before = new Button { TabIndex = 0, Parent = form };
            var g = Grid(Rows(3));
            g.Top = 30;
            g.TabIndex = 1;
            g.Parent = form;
            var after = new Button { TabIndex = 2, Top = 240, Parent = form };
            g.controlString = "E,E,E";
            // VirtualControl false with NormalControl places real TextBox controls in the cells.
            // TabFocusOut lets Tab leave the grid instead of moving between its cells.
            g.VirtualControl = false;
            g.inputMode = INPUT_MODE.NormalControl;
            g.TabFocusOut = true;
            form.Show();
            g.redraw();
            // Single throws unless exactly one box carries the tag, so a duplicate editor for cell
            // 0,0 would fail here.
            TextBox box = g.Controls.OfType<TextBox>().Single(t => (string)t.Tag == "0,0");

            // Shift+Tab leaves backwards; Shift is let go in the other control.
            box.Focus();
            // The Shift key arrives alone first, then Tab with Shift, in the order a keyboard
            // sends them.
            Raise(box, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.ShiftKey | Keys.Shift));
            Raise(box, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Tab | Keys.Shift));
            Assert.True(before.Focused);

            box.Focus();
            // The Shift release happened on the other button, so the box never saw it. A plain Tab
            // must still leave forwards, to the after button.
            Raise(box, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Tab));
            Assert.True(after.Focused);
            // Closing the form disposes it, together with the grid and its editors.
            form.Close();
        }

        [Fact]
        public void ClickSelectsTheCellUnderTheMouseAndRaisesItsEvents()
        {
            var g = Grid(Rows(3));
            // Each handler keeps the last arguments it was given, so null means the event was not
            // raised.
            ItemEventArgs click = null, doubleClick = null, header = null, over = null, row = null, cell = null;
            g.item_Click += (s, e) => click = e;
            g.item_DoubleClick += (s, e) => doubleClick = e;
            g.header_DoubleClick += (s, e) => header = e;
            g.MouseOverCellPosition += (s, e) => over = e;
            g.RowChange += (s, e) => row = e;
            g.CellChange += (s, e) => cell = e;

            // Line 3 on screen is data row 2.
            Mouse(g, "OnMouseMove", 100, 65);
            // Hovering reports the row under the mouse without moving the cursor.
            Assert.Equal(2, over.row);
            // x = 100 lies in Name, at 60-240, so the click gives column 1. Its field is reported
            // as the column name, "Name".
            Mouse(g, "OnMouseDown", 100, 65);
            Assert.Equal(new Point(1, 2), g.activeCell);
            Assert.Equal(2, click.row);
            Assert.Equal("Name", click.field);
            Assert.Equal(MouseButtons.Left, click.Button);
            Assert.Equal(2, row.row);
            Assert.Equal(1, cell.col);

            Mouse(g, "OnMouseDoubleClick", 100, 65);
            Assert.Equal(2, doubleClick.row);
            // y = 5 is the header line, and x = 300 lies in Qty, so this is a header double click,
            // not a row double click.
            Mouse(g, "OnMouseDoubleClick", 300, 5);
            Assert.Equal("Qty", header.field);

            // Below the last row there is no cell to select.
            click = null;
            Mouse(g, "OnMouseDown", 100, 105);
            Assert.Null(click);
            Assert.Equal(new Point(1, 2), g.activeCell);
        }

        [Fact]
        public void DraggingTheHeaderBorderResizesTheColumn()
        {
            var g = Grid(Rows(3));
            int changes = 0;
            g.HeaderColumnsWidthChange += (s, e) => changes++;

            // Without HeaderSizeMove the border is no handle.
            Mouse(g, "OnMouseDown", 60, 5);
            // With HeaderSizeMove off, a drag from the border between ID and Name leaves every
            // width unchanged.
            Mouse(g, "OnMouseMove", 90, 5);
            Mouse(g, "OnMouseUp", 90, 5);
            Assert.Equal("60,180,100", g.columnsString);

            g.HeaderSizeMove = true;
            // Pressing at 61, just past the border at 60, and dragging 30 px makes the first
            // column 60 + 30 = 90 wide. The change event fires once for the whole drag.
            Mouse(g, "OnMouseDown", 61, 5);
            Mouse(g, "OnMouseMove", 91, 5);
            Mouse(g, "OnMouseUp", 91, 5);
            Assert.Equal("90,180,100", g.columnsString);
            Assert.Equal(1, changes);

            // A column keeps at least 3 pixels however far it is dragged.
            Mouse(g, "OnMouseDown", 90, 5);
            // Dragging the border back to x = 0 would leave the column no width; the assertion
            // expects all three widths as they were.
            Mouse(g, "OnMouseMove", 0, 5);
            Mouse(g, "OnMouseUp", 0, 5);
            Assert.Equal("90,180,100", g.columnsString);
        }

        [Fact]
        public void HeaderClickSortsAscendingThenDescending()
        {
            // With 12 rows, the Qty values run 0, 7, ... 77, stored as text.
            var g = Grid(Rows(12));
            int sorted = 0;
            ItemEventArgs header = null;
            g.Sorted += (s, e) => sorted++;
            g.header_Click += (s, e) => header = e;

            // Without headerSort the click is only reported.
            Mouse(g, "OnMouseDown", 300, 5);
            // The click at x = 300 on the header falls in Qty and is reported as column 2.
            Assert.Equal(0, sorted);
            Assert.Equal(2, header.col);

            g.headerSort = true;
            // As text, "14" comes before "7", so the ascending order begins "0", "14", "21" and
            // ends "63", "7", "70", "77".
            Mouse(g, "OnMouseDown", 300, 5);
            Assert.Equal(1, sorted);
            // The column holds text, so it sorts as text.
            Assert.Equal(new[] { "0", "14", "21" }, Column(g, 2).Take(3));
            // A second click on the same header reverses the order, which then starts "77", "70",
            // "7".
            Mouse(g, "OnMouseDown", 300, 5);
            Assert.Equal(new[] { "77", "70", "7" }, Column(g, 2).Take(3));
        }

        static string[] Column(EasyGrid.EasyGrid g, int col)
        {
            // Reads the rows in their order in the grid's own DataSet table, which is where the
            // sort's effect is checked.
            return g.DataSet.Tables[0].Rows.Cast<DataRow>().Select(r => r[col].ToString()).ToArray();
        }

        [Fact]
        public void VirtualEditorsWriteTheCellAndKeepItsMacros()
        {
            var ds = Rows(3);
            // The text before the colon is a macro, and "#0" is a check cell's value. The test
            // checks that editing keeps the macro text.
            ds.Tables[0].Rows[1][1] = "#CELLCOLOR(Red):Item 2";
            ds.Tables[0].Rows[1][2] = "#0";
            var g = Grid(ds);
            // Column 0 has no editor, column 1 is an edit box and column 2 is a check box.
            g.controlString = ",E,C";
            g.inputMode = INPUT_MODE.iVirtual;

            // A click on a text cell opens the text box there; what is typed goes into the cell.
            Mouse(g, "OnMouseDown", 100, 45);
            // y = 45 is data row 1. Besides the hidden key box, the only TextBox is the editor
            // just opened there, which shows the text without its macro.
            TextBox box = g.Controls.OfType<TextBox>().Single(t => t != Tx(g));
            Assert.Equal("Item 2", box.Text);
            // Setting Text writes through at once, with the macro put back in front.
            box.Text = "Changed";
            Assert.Equal("#CELLCOLOR(Red):Changed", ds.Tables[0].Rows[1][1]);

            // The virtual check box is drawn; a click turns it.
            Mouse(g, "OnMouseDown", 300, 45);
            // Each click on the painted check box turns the value between "#0" and "#1".
            Assert.Equal("#1", ds.Tables[0].Rows[1][2]);
            Mouse(g, "OnMouseDown", 300, 45);
            Assert.Equal("#0", ds.Tables[0].Rows[1][2]);
        }

        [Fact]
        public void AHeaderClickThatSortsClosesTheOpenEditorFirst()
        {
            var g = Grid(Rows(3));
            g.controlString = ",E,";
            g.inputMode = INPUT_MODE.iVirtual;
            g.headerSort = true;
            bool refuse = true;
            // The validating handler refuses while refuse is true; the test flips it later.
            g.ControlValidating += (s, e) => e.Cancel = refuse;
            Mouse(g, "OnMouseDown", 100, 45);
            TextBox box = g.Controls.OfType<TextBox>().Single(t => t != Tx(g));
            box.Text = "Changed";

            // Refused: no sort.
            Raise(box, "OnValidating", new System.ComponentModel.CancelEventArgs());
            // With the editor refused, the header click must not sort, so the IDs keep their
            // order.
            Mouse(g, "OnMouseDown", 300, 5);
            Assert.Equal(new[] { "1", "2", "3" }, Column(g, 0));

            refuse = false;
            Raise(box, "OnValidating", new System.ComponentModel.CancelEventArgs());
            Mouse(g, "OnMouseDown", 300, 5);
            // Once accepted, the sort runs on Qty text, and "0", "14", "7" puts the IDs in the
            // order 1, 3, 2. The editor is disposed, and its "Changed" travels with row ID 2, now
            // at index 2.
            Assert.Equal(new[] { "1", "3", "2" }, Column(g, 0));
            Assert.True(box.IsDisposed);
            Assert.Equal("Changed", g.DataSet.Tables[0].Rows[2][1]);
        }

        [Fact]
        public void AnEditorRefusedByControlValidatingKeepsTheCursor()
        {
            var g = Grid(Rows(3));
            g.controlString = ",E,";
            g.inputMode = INPUT_MODE.iVirtual;
            bool refuse = true;
            g.ControlValidating += (s, e) => e.Cancel = refuse;
            Mouse(g, "OnMouseDown", 100, 45);
            TextBox box = g.Controls.OfType<TextBox>().Single(t => t != Tx(g));

            Raise(box, "OnValidating", new System.ComponentModel.CancelEventArgs());
            // A refused editor keeps the cursor on (1,1), even though the click was on row 2.
            Mouse(g, "OnMouseDown", 100, 65);
            Assert.Equal(new Point(1, 1), g.activeCell);

            refuse = false;
            Raise(box, "OnValidating", new System.ComponentModel.CancelEventArgs());
            // Once validation passes, the same click moves the cursor to row 2.
            Mouse(g, "OnMouseDown", 100, 65);
            Assert.Equal(new Point(1, 2), g.activeCell);
        }

        [Fact]
        public void PlacedEditorsWriteBackInNormalControlMode()
        {
            var ds = Rows(3);
            ds.Tables[0].Rows[0][2] = "#0";
            var g = Grid(ds);
            // Column 1 gets a ComboBox and column 2 a CheckBox. redraw places them as real child
            // controls, each tagged "row,col".
            g.controlString = ",M,C";
            g.VirtualControl = false;
            g.inputMode = INPUT_MODE.NormalControl;
            int changed = 0;
            g.CellValueChanged += (s, e) => changed++;
            g.redraw();

            CheckBox check = g.Controls.OfType<CheckBox>().Single(c => (string)c.Tag == "0,2");
            // Checking the placed box writes "#1" into the cell straight away.
            check.Checked = true;
            Assert.Equal("#1", ds.Tables[0].Rows[0][2]);

            ComboBox combo = g.Controls.OfType<ComboBox>().Single(c => (string)c.Tag == "0,1");
            combo.Items.Add("Other");
            // Adding "Other" and selecting index 1 writes the chosen text into the cell. Each of
            // the two editors raises CellValueChanged once.
            combo.SelectedIndex = 1;
            Assert.Equal("Other", ds.Tables[0].Rows[0][1]);
            Assert.Equal(2, changed);
        }

        [Fact]
        public void PlacedEditorsOfElevenColumnsBelongToOneCellEach()
        {
            var ds = new DataSet();
            var t = ds.Tables.Add();
            for (int c = 0; c < 12; c++) t.Columns.Add("C" + c);
            // Each cell holds "row-column", so a box's text tells which cell filled it.
            for (int r = 0; r < 20; r++) t.Rows.Add(Enumerable.Range(0, 12).Select(c => (object)(r + "-" + c)).ToArray());
            var form = new Form { Size = new Size(900, 500) };
            var g = new EasyGrid.EasyGrid { Size = new Size(800, 400), selectionMode = SELECTION_MODE.sCell, Parent = form };
            g.lineHeight = 20;
            // Twelve 60 px columns take 720 px of the 800 px grid.
            g.columnsString = string.Join(",", Enumerable.Repeat("60", 12));
            g.DataSet = ds;
            g.controlString = string.Join(",", Enumerable.Repeat("E", 12));
            g.VirtualControl = false;
            g.inputMode = INPUT_MODE.NormalControl;
            form.Show();
            g.redraw();

            // Column 1 on line 12 and column 11 on line 2 have a box each, with their own text.
            Assert.Equal("1-11", g.Controls.OfType<TextBox>().Single(b => (string)b.Tag == "1,11").Text);
            // Tags "1,11" and "11,1" use the same digits, so each box must be matched to its own
            // row and column, not confused with the other.
            Assert.Equal("11-1", g.Controls.OfType<TextBox>().Single(b => (string)b.Tag == "11,1").Text);

            // The cursor on a cell puts the focus in that cell's box.
            g.setFocus(1, 11);
            // setFocus(1, 11) is row 1, column 11; the focused child must be that cell's box.
            Assert.Equal("1,11", (string)g.Controls.OfType<TextBox>().Single(b => b.Focused).Tag);
            form.Close();
        }

        [Fact]
        public void AnEditorForARowAddedLaterIsSetUpLikeTheOthers()
        {
            var ds = Rows(1);
            var g = Grid(ds);
            g.controlString = ",E";
            g.VirtualControl = false;
            g.inputMode = INPUT_MODE.NormalControl;
            g.redraw();

            ds.Tables[0].Rows.Add("2", "Item 2", "7");
            // The row is added after the first redraw, so only the second redraw can create its
            // editor.
            g.redraw();

            TextBox box = g.Controls.OfType<TextBox>().Single(t => (string)t.Tag == "1,1");
            Assert.Equal("Item 2", box.Text);
            // The late editor is checked for the same Multiline and TabStop settings as the
            // editors made with the others.
            Assert.True(box.Multiline);
            Assert.False(box.TabStop);
        }

        [Fact]
        public void TextBoxRefusesTypingPastTheColumnLength()
        {
            var g = Grid(Rows(1));
            g.controlString = ",E";
            g.VirtualControl = false;
            g.inputMode = INPUT_MODE.NormalControl;
            // "Item 1" has 6 characters.
            g.LengthColumnsString = ",6";
            g.redraw();
            TextBox box = g.Controls.OfType<TextBox>().Single(t => (string)t.Tag == "0,1");

            var typed = new KeyPressEventArgs('x');
            Raise(box, "OnKeyPress", typed);
            // Handled true means the keypress was refused, since one more character would make 7.
            Assert.True(typed.Handled);
            // Typing over a selected character keeps the length.
            box.SelectionStart = 0;
            box.SelectionLength = 1;
            typed = new KeyPressEventArgs('x');
            Raise(box, "OnKeyPress", typed);
            // With one character selected, typing replaces it: 6 - 1 + 1 = 6 characters, so the
            // key is let through.
            Assert.False(typed.Handled);
        }

        [Fact]
        public void WheelAndScrollBarsScrollTheRowsAndColumnsClickedOn()
        {
            var g = Grid(Rows(30));
            int scrolls = 0;
            g.Scroll += (s, e) => scrolls++;

            // A delta of -120 is one notch down. The grid moves by the system's wheel setting, so
            // the test reads it instead of assuming a count.
            Raise(g, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, -120));
            int lines = SystemInformation.MouseWheelScrollLines;
            Assert.Equal(lines, g.scrollPos);
            Assert.Equal(1, scrolls);
            // The first line under the header now shows that row, and a click there selects it.
            Mouse(g, "OnMouseDown", 100, 25);
            // y = 25 is the first line under the header, which now shows row scrollPos.
            Assert.Equal(lines, g.activeCell.Y);
            for (int i = 0; i < 40; i++)
            {
                Raise(g, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, -120));
            }
            // Forty more notches clamp scrollPos at 29, the last row's index.
            Assert.Equal(29, g.scrollPos);
            // A fixed row stays on its line whatever the scroll, and a click there selects it.
            g.FixedRow = 1;
            Mouse(g, "OnMouseDown", 100, 25);
            // With row 0 fixed on the first data line, the click at y = 25 selects row 0 whatever
            // the scroll.
            Assert.Equal(0, g.activeCell.Y);

            // With the first column fixed, one step of the horizontal bar hides Name.
            g.Width = 300;
            g.FixedColumns = 1;
            // ID stays at 0-60, and one step hides Name, so Qty is drawn from 60. x = 100 then
            // lands in Qty, column 2.
            g.ScrollHorizonPosition = 1;
            Mouse(g, "OnMouseDown", 100, 25);
            Assert.Equal(2, g.activeCell.X);
        }

        [Fact]
        public void EventKillStopsTheScrollEventUntilEventStart()
        {
            var g = Grid(Rows(30));
            int scrolls = 0;
            g.Scroll += (s, e) => scrolls++;

            // Between EventKill and EventStart, setting scrollPos from code raises no Scroll
            // event; after EventStart it raises one again.
            g.EventKill();
            g.scrollPos = 5;
            Assert.Equal(0, scrolls);
            g.EventStart();
            g.scrollPos = 6;
            Assert.Equal(1, scrolls);
        }

        [Fact]
        public void PagingShowsOnePageAndKeepsItsEdits()
        {
            var g = new EasyGrid.EasyGrid { Size = new Size(400, 200), PagingMode = true };
            g.columnsString = "60,180,100";
            g.PageMaxLine = 10;
            // 25 rows at 10 a page give 3 pages of 10, 10 and 5 rows. Page is counted from 1, and
            // Count is the row count of the page shown.
            g.DataSet = Rows(25);

            Assert.Equal(3, g.PageCount);
            Assert.Equal(10, g.Count);
            g.Page = 3;
            Assert.Equal(5, g.Count);
            // getValue counts rows within the page, so row 0 of page 3 is the 21st row, ID "21".
            Assert.Equal("21", g.getValue(0, 0));

            g.setValue(0, 1, "edited");
            g.Page = 1;
            Assert.Equal("1", g.getValue(0, 0));
            // The edit made on page 3 lands in table row 20. Switching pages keeps all 25 rows in
            // the DataSet.
            Assert.Equal("edited", g.DataSet.Tables[0].Rows[20][1]);
            Assert.Equal(25, g.DataSet.Tables[0].Rows.Count);

            // A new page size shows page 1 at that size.
            g.Page = 2;
            // A new page size resets to page 1. 25 rows at 20 a page give 2 pages, and row 19
            // holds ID "20".
            g.PageMaxLine = 20;
            Assert.Equal(1, g.Page);
            Assert.Equal(2, g.PageCount);
            Assert.Equal(20, g.Count);
            Assert.Equal("20", g.getValue(19, 0));
            Assert.Equal(25, g.DataSet.Tables[0].Rows.Count);
        }

        [Fact]
        public void AnAlignMacroLeavesTheOtherCellsTheirAlignment()
        {
            var ds = Rows(2);
            ds.Tables[0].Rows[0][1] = "#ALIGN(R):x";
            var g = Grid(ds);
            // Only row 0's Name carries an ALIGN macro. The second row's Qty lies at y 40-60 in
            // the cell 240-340.
            g.textAlignString = "R,L,R";

            using (var bmp = new Bitmap(g.Width, g.Height))
            {
                g.DrawToBitmap(bmp, new Rectangle(0, 0, g.Width, g.Height));
                // The second row's Qty "7" is still drawn at the right of its cell.
                Assert.Equal(0, Ink(bmp, 242, 41, 300, 59));
                // The "7" must appear in the right part of the cell, 300-339, and nowhere in
                // 242-300.
                Assert.True(Ink(bmp, 300, 41, 339, 59) > 0);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ARubyMacroWithoutAnAlignIsDrawnOverItsText(bool wordWrap)
        {
            var ds = Rows(2);
            // The ruby macro carries no ALIGN. The row is checked for red pixels, both with and
            // without WordWrap.
            ds.Tables[0].Rows[0][1] = "#RUBI(Arial,Normal,7,Red,kana):Kanji";
            var g = Grid(ds);
            g.WordWrap = wordWrap;

            using (var bmp = new Bitmap(g.Width, g.Height))
            {
                g.DrawToBitmap(bmp, new Rectangle(0, 0, g.Width, g.Height));
                // The red ruby over the first row, and the second row painted after it.
                Assert.True(Pixels(bmp, 61, 20, 239, 39, c => c.R > 150 && c.G < 100 && c.B < 100) > 0);
                // Ink on row 1 shows that painting went on past the macro row.
                Assert.True(Ink(bmp, 61, 41, 239, 59) > 0);
            }
        }

        [Fact]
        public void CellImagesAndIconsAreDrawnInTheirOwnColumn()
        {
            // The temporary file gives the icon macros and the FULLPATH column a real path to read
            // the file icon from.
            string file = System.IO.Path.GetTempFileName();
            var ds = new DataSet();
            var t = ds.Tables.Add();
            foreach (var c in new[] { "ID", "Icon", "Img", "FULLPATH" }) t.Columns.Add(c);
            t.Rows.Add("", "#ICON#", "#IMG#a[0]", file);
            t.Rows.Add("", "#LICON#|" + file + "|x", "", file);
            var g = new EasyGrid.EasyGrid { Size = new Size(400, 200), FileIconDraw = true };
            var red = new Bitmap(16, 16);
            using (var gr = Graphics.FromImage(red))
            {
                gr.Clear(Color.White);
                gr.FillRectangle(Brushes.Red, 2, 2, 12, 12);
            }
            ((ImageList)typeof(EasyGrid.EasyGrid).GetField("_imgList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g)).Images.Add(red);
            // 60 px lines put row 0 at y 60-120 and row 1 at 120-180. The columns lie at 0-150,
            // 150-250 and 250-350.
            g.lineHeight = 60;
            g.columnsString = "150,100,100";
            g.textAlignString = "L,L,R";
            g.DataSet = ds;

            // The icons are read by threads: paint until both are there.
            Bitmap bmp = new Bitmap(g.Width, g.Height);
            // marks counts pixels unlike the box's top-left pixel, which is taken as the box's
            // background.
            Func<int, int, int, int, int> marks = (x0, y0, x1, y1) => Pixels(bmp, x0, y0, x1, y1, c => c.ToArgb() != bmp.GetPixel(x0, y0).ToArgb());
            Func<int, int, int> drawn = (y0, y1) => marks(1, y0, 148, y1) + marks(151, y0, 248, y1);
            // The loop repaints at most 100 times, 50 ms apart, about five seconds in all, until
            // both rows show marks.
            for (int i = 0; i < 100 && (drawn(62, 110) == 0 || drawn(122, 152) == 0); i++)
            {
                System.Threading.Thread.Sleep(50);
                g.DrawToBitmap(bmp, new Rectangle(0, 0, g.Width, g.Height));
            }
            // The small icon sits in the middle of the Icon column, the large one too, with its caption
            // under it; the first column stays empty.
            Assert.True(marks(192, 62, 208, 78) > 0);
            Assert.True(marks(184, 122, 216, 152) > 0);
            Assert.Equal(0, marks(1, 62, 148, 110) + marks(1, 122, 148, 178));
            // The large icon's caption must show ink in 151-175 and none in 180-249.
            Assert.True(Ink(bmp, 151, 154, 175, 178) > 0);
            Assert.Equal(0, Ink(bmp, 180, 154, 249, 178));
            // The right-aligned image ends at the right of the Img column.
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(340, 90).ToArgb());
            bmp.Dispose();
            // The bitmap is disposed before the file is deleted; the file itself was only needed
            // for its icon.
            System.IO.File.Delete(file);
        }

        /// <summary>
        /// Counts the pixels in the box that match the predicate; x1 and y1 are exclusive.
        /// </summary>
        static int Pixels(Bitmap bmp, int x0, int y0, int x1, int y1, Func<Color, bool> which)
        {
            int n = 0;
            for (int x = x0; x < x1; x++)
                for (int y = y0; y < y1; y++)
                    if (which(bmp.GetPixel(x, y))) n++;
            return n;
        }

        static int Ink(Bitmap bmp, int x0, int y0, int x1, int y1) { return EasyGridCoreTests.Ink(bmp, x0, y0, x1, y1); }

        [Fact]
        public void CsvOfChosenColumnsIsShiftJis()
        {
            var ds = Rows(2);
            ds.Tables[0].Rows[1][1] = "日本";
            var g = Grid(ds);

            // Only ID and Name are written, comma-separated, each row, the last included, ending
            // in Environment.NewLine. The result is encoded with code page 932.
            byte[] csv = g.GetCsvBlockData(CSV_MODE.numComma, "ID", "Name");

            Encoding sjis = Encoding.GetEncoding(932);
            Assert.Equal(sjis.GetBytes("1,Item 1" + Environment.NewLine + "2,日本" + Environment.NewLine), csv);
            // Pins the bytes code page 932 gives for the two characters, so a platform that maps
            // them differently fails here rather than in the CSV comparison.
            Assert.Equal(new byte[] { 0x93, 0xFA, 0x96, 0x7B }, sjis.GetBytes("日本"));
        }
    }
}
