/*
 * Exercises the EasyGrid controls, calling their public properties directly and reaching protected
 * handlers and private menu fields through reflection. It covers page switching and parenting in
 * EasyMultiPanel, label painting and dragging in EasyPanel, the nullable date picker, and the
 * column-set designer editor. The editor tests call easyColumnsSetUI.EditValue with a fake editor
 * service. Its ShowDialog shows the real dialog, runs an optional Edit action, types a fixed
 * header and clicks the header update button, then returns a preset result. Each test builds its
 * own grid with MakeGrid, so tests share no state.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using EasyGrid;
using EasyGrid.Controls;
using easyGrid.Control;
using Xunit;

namespace Tests
{
    public class EasyGridPanelTests
    {
        [Fact]
        public void DispPageShowsOnlyTheChosenPage()
        {
            // Page0 and Page1 are slots; setting DispPage makes the chosen slot's control visible
            // and a child of the panel, and hides the other.
            var panel = new EasyMultiPanel();
            var p0 = new Panel();
            var p1 = new Panel();
            panel.Page0 = p0;
            panel.Page1 = p1;

            panel.DispPage = EasyMultiPanel.PAGE_NO.Page1;
            Assert.True(p1.Visible);
            Assert.False(p0.Visible);
            Assert.Same(panel, p1.Parent);

            panel.DispPage = EasyMultiPanel.PAGE_NO.Page0;
            Assert.True(p0.Visible);
            Assert.False(p1.Visible);

            // A new control in the shown slot takes the old one's place.
            var p0b = new Panel();
            panel.Page0 = p0b;
            Assert.True(p0b.Visible);
            // The control that was in the slot is hidden rather than left showing beside its
            // replacement.
            Assert.False(p0.Visible);
        }

        [Fact]
        public void PageSetToNullHandsTheControlBackToTheParent()
        {
            var form = new Form();
            // The panel gets a parent so that a released page has somewhere to go.
            var panel = new EasyMultiPanel { Parent = form };
            var p0 = new Panel();
            panel.Page0 = p0;
            panel.DispPage = EasyMultiPanel.PAGE_NO.Page1;

            // The cleared slot is not the one on display, so this shows the release does not
            // depend on the page being shown.
            panel.Page0 = null;

            Assert.Same(form, p0.Parent);
            // A released control comes back undocked, so it keeps its own size in the parent.
            Assert.Equal(DockStyle.None, p0.Dock);
        }

        [Fact]
        public void EasyPanelPaintsItsLabelsAndTheirNewText()
        {
            // The panel is never shown; DrawToBitmap paints it offscreen, and a nonzero Ink result
            // over the label's area is taken as the caption having been painted.
            var panel = new EasyPanel { Size = new System.Drawing.Size(300, 40), DrawLayout = EasyPanel.DRAW_LAYOUT.Normal };
            var label = new Label { Location = new System.Drawing.Point(10, 10), AutoSize = true, Text = "A long caption" };
            panel.Controls.Add(label);
            using (var bmp = new System.Drawing.Bitmap(300, 40))
            {
                panel.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, 300, 40));
                Assert.True(EasyGridCoreTests.Ink(bmp, 10, 5, 120, 35) > 0);
            }

            // The new text replaces the old one.
            label.Text = "A";
            using (var bmp = new System.Drawing.Bitmap(300, 40))
            {
                panel.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, 300, 40));
                Assert.True(EasyGridCoreTests.Ink(bmp, 10, 5, 25, 35) > 0);
                // Only the short span from x 10 to 25 may have ink; the area from 30 on, where the
                // long caption ran, must be blank, so no trace of the old text is left.
                Assert.Equal(0, EasyGridCoreTests.Ink(bmp, 30, 5, 200, 35));
            }
        }

        [Fact]
        public void EasyPanelWithWindowMoveIsDragged()
        {
            var form = new Form { Size = new System.Drawing.Size(400, 300) };
            var panel = new EasyPanel { Location = new System.Drawing.Point(50, 50), Size = new System.Drawing.Size(100, 30), WindowMove = true, Parent = form };
            form.Show();
            // The cursor and the event coordinates both move by 30, 20, so the expected location
            // of 50 + 30 by 50 + 20 holds whichever of the two the panel reads.
            Cursor.Position = form.PointToScreen(new System.Drawing.Point(60, 60));
            Raise(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Cursor.Position = form.PointToScreen(new System.Drawing.Point(90, 80));
            Raise(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, 30, 0));
            Raise(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 40, 30, 0));
            // Location is a stored property, so it can still be read after the form is closed.
            form.Close();

            Assert.Equal(new System.Drawing.Point(80, 70), panel.Location);
        }

        static void Raise(Control c, string on, EventArgs e)
        {
            // Invokes a protected On handler of Control by name; reflection's Invoke on a virtual
            // method dispatches to the override in the control's own class.
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        [Fact]
        public void DatePickerHoldsNoValueAndADate()
        {
            var picker = new NNullableDateTimePicker();
            int changes = 0;
            picker.ValueChanged += (s, e) => changes++;

            // Value takes an object: null and DBNull both read back as null, and a DateTime reads
            // back unchanged.
            picker.Value = null;
            Assert.Null(picker.Value);

            picker.Value = new DateTime(2024, 5, 6);
            Assert.Equal(new DateTime(2024, 5, 6), picker.Value);

            picker.Value = DBNull.Value;
            Assert.Null(picker.Value);
            // Each of the three assignments raised ValueChanged once, including the first one, to
            // null.
            Assert.Equal(3, changes);
        }
    }

    public class EasyGridColumnsSetEditorTests
    {
        /// <summary>The editor service a designer hands to the UITypeEditor: shows the dialog, types a new header and presses OK or Cancel.</summary>
        class EditorService : IServiceProvider, IWindowsFormsEditorService
        {
            /// <summary>
            /// ShowDialog returns this whatever happened in the dialog, so the test chooses between
            /// OK and Cancel.
            /// </summary>
            public DialogResult Result;
            /// <summary>
            /// Stays -1 unless ShowDialog runs, so a test can tell whether the dialog was ever
            /// shown.
            /// </summary>
            public int PreviewRows = -1;
            /// <summary>What the user does in the dialog before typing the header.</summary>
            public Action<Form> Edit;
            /// <summary>
            /// Only the editor service is handed out; any other request gets null.
            /// </summary>
            public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }
            public DialogResult ShowDialog(Form dialog)
            {
                // A modeless Show keeps control with the test; DoEvents lets the dialog load and
                // fill its preview before the preview is read.
                dialog.Show();
                Application.DoEvents();
                var preview = dialog.Controls.OfType<EasyGrid.EasyGrid>().First();
                PreviewRows = preview.Count;
                if (Edit != null) Edit(dialog);
                // The header always becomes No,Fruit,Count, and every OK test uses this to see
                // that the dialog's edits reached the grid.
                dialog.Controls.Find("txtHeaderString", true)[0].Text = "No,Fruit,Count";
                ((Button)dialog.Controls.Find("btnHeaderUpdate", true)[0]).PerformClick();
                dialog.Hide();
                return Result;
            }
        }

        /// <summary>A left click on the preview grid; its lines are 25 px, the header's first.</summary>
        static void Click(Form dialog, int x, int y)
        {
            // With 25 px lines, y 5 is in the header and y 30 is the next line down; x is measured
            // from the grid's left edge.
            var preview = dialog.Controls.OfType<EasyGrid.EasyGrid>().First();
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(preview, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Menu items are private fields of the dialog, looked up by field name and clicked.
        /// </summary>
        static void Menu(Form dialog, string item)
        {
            ((ToolStripMenuItem)dialog.GetType().GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
        }

        static EasyGrid.EasyGrid MakeGrid()
        {
            var g = new EasyGrid.EasyGrid { Size = new System.Drawing.Size(400, 200) };
            // One line of three columns; widths, header names and alignments are comma lists in
            // the same column order.
            g.lineHeight = 22;
            g.columnsString = "60,180,100";
            g.headerString = "ID,Name,Qty";
            g.textAlignString = "M,L,R";
            return g;
        }

        [Fact]
        public void EditorOkAppliesTheSetToTheGrid()
        {
            var grid = MakeGrid();
            var service = new EditorService { Result = DialogResult.OK };

            grid.DesignSetting = (easyColumnsSet)new easyColumnsSetUI().EditValue(null, service, grid.DesignSetting);

            // The preview grid held one row when it was shown.
            Assert.Equal(1, service.PreviewRows);
            Assert.Equal("No,Fruit,Count", grid.headerString);
            // Only the header was typed, so the widths and alignments come back as they went in.
            Assert.Equal("60,180,100", grid.columnsString);
            Assert.Equal("M,L,R", grid.textAlignString);
        }

        [Fact]
        public void AlignMenuSetsTheClickedColumnAndKeepsTheOthers()
        {
            var grid = MakeGrid();
            // x 10, y 30 is in the first column of the first item line, under the 25 px header;
            // the menu item turns it to R, and the other two columns keep L and R.
            var service = new EditorService { Result = DialogResult.OK, Edit = d => { Click(d, 10, 30); Menu(d, "右寄せToolStripMenuItem"); } };

            grid.DesignSetting = (easyColumnsSet)new easyColumnsSetUI().EditValue(null, service, grid.DesignSetting);

            Assert.Equal("R,L,R", grid.textAlignString);
        }

        [Fact]
        public void AHeaderLayoutKeepsTheHeaderNamesThroughRebuilds()
        {
            var grid = MakeGrid();
            // The first header click gives the header its own layout.
            var service = new EditorService { Result = DialogResult.OK, Edit = d => Click(d, 10, 5) };

            grid.DesignSetting = (easyColumnsSet)new easyColumnsSetUI().EditValue(null, service, grid.DesignSetting);

            // The header's own layout starts as a copy of the item widths, and the typed names
            // survive the rebuild that creates it.
            Assert.Equal("60,180,100", grid.headerColumnsString);
            Assert.Equal("No,Fruit,Count", grid.headerString);
        }

        [Fact]
        public void RowDeleteTakesTheSameRowFromTheHeaderLayout()
        {
            var grid = MakeGrid();
            // & separates lines: a second item line of two cells, 100 and 240.
            grid.columnsString = "60,180,100&100,240";
            var service = new EditorService
            {
                Result = DialogResult.OK,
                Edit = d =>
                {
                    // The header's first cell is merged right, then the second line of items is deleted.
                    Click(d, 10, 5);
                    Menu(d, "右に結合ToolStripMenuItem1");
                    // With the header now two lines deep, y 80 falls in the fourth 25 px line,
                    // which is the second line of items.
                    Click(d, 10, 80);
                    Menu(d, "行削除ToolStripMenuItem");
                }
            };

            grid.DesignSetting = (easyColumnsSet)new easyColumnsSetUI().EditValue(null, service, grid.DesignSetting);

            Assert.Equal("60,180,100", grid.columnsString);
            // Item line two is gone, and so is header line two; the header keeps its merged first
            // line, 60 + 180 = 240, then 100.
            Assert.Equal("240,100", grid.headerColumnsString);
        }

        [Fact]
        public void ACellMergedRightAndDownIsStillWrittenBack()
        {
            var grid = MakeGrid();
            // Read back in, the merged-down cell is a slice that continues its left neighbour and is covered from above.
            grid.columnsString = "100,50&*100,50&50,50,50";
            // y 130 is in the sixth 25 px line, which is the third item line below three header
            // lines, on its first 50 px cell.
            var service = new EditorService { Result = DialogResult.OK, Edit = d => { Click(d, 10, 130); Menu(d, "右に結合ToolStripMenuItem"); } };

            grid.DesignSetting = (easyColumnsSet)new easyColumnsSetUI().EditValue(null, service, grid.DesignSetting);

            // The first two 50s of line three merge into 100, and the *100 slice of line two is
            // written back as it was.
            Assert.Equal("100,50&*100,50&100,50", grid.columnsString);
        }

        [Fact]
        public void EditorCancelKeepsTheValue()
        {
            var grid = MakeGrid();

            // Cancel leaves the grid's header as it was, even though the dialog's header box was
            // still typed into and updated.
            grid.DesignSetting = (easyColumnsSet)new easyColumnsSetUI().EditValue(null, new EditorService { Result = DialogResult.Cancel }, grid.DesignSetting);

            Assert.Equal("ID,Name,Qty", grid.headerString);
        }

        [Fact]
        public void GroupTypedInAPropertyGridReadsBackTheSame()
        {
            // The PropertyGrid and the designer's serializer go through the property's descriptor.
            var group = System.ComponentModel.TypeDescriptor.GetProperties(typeof(EasyGrid.EasyGrid))["Group"];
            var grid = MakeGrid();

            // The value is set and read through the descriptor, not the property itself, and the
            // same & separated string comes back.
            group.SetValue(grid, "1&2");

            Assert.Equal("1&2", group.GetValue(grid));
        }
    }
}
