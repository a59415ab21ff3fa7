using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using EasyGrid;
using easyGrid.Control;
using Xunit;

namespace Tests
{
    public class EasyGridPanelTests
    {
        [Fact]
        public void DispPageShowsOnlyTheChosenPage()
        {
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
        }

        [Fact]
        public void PageSetToNullHandsTheControlBackToTheParent()
        {
            var form = new Form();
            var panel = new EasyMultiPanel { Parent = form };
            var p0 = new Panel();
            panel.Page0 = p0;
            panel.DispPage = EasyMultiPanel.PAGE_NO.Page1;

            panel.Page0 = null;

            Assert.Same(form, p0.Parent);
            Assert.Equal(DockStyle.None, p0.Dock);
        }

        [Fact]
        public void DatePickerHoldsNoValueAndADate()
        {
            var picker = new NNullableDateTimePicker();
            int changes = 0;
            picker.ValueChanged += (s, e) => changes++;

            picker.Value = null;
            Assert.Null(picker.Value);

            picker.Value = new DateTime(2024, 5, 6);
            Assert.Equal(new DateTime(2024, 5, 6), picker.Value);

            picker.Value = DBNull.Value;
            Assert.Null(picker.Value);
            Assert.Equal(3, changes);
        }
    }

    public class EasyGridColumnsSetEditorTests
    {
        /// <summary>The editor service a designer hands to the UITypeEditor: shows the dialog, types a new header and presses OK or Cancel.</summary>
        class EditorService : IServiceProvider, IWindowsFormsEditorService
        {
            public DialogResult Result;
            public int PreviewRows = -1;
            public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }
            public DialogResult ShowDialog(Form dialog)
            {
                dialog.Show();
                Application.DoEvents();
                var preview = dialog.Controls.OfType<EasyGrid.EasyGrid>().First();
                PreviewRows = preview.Count;
                dialog.Controls.Find("txtHeaderString", true)[0].Text = "No,Fruit,Count";
                ((Button)dialog.Controls.Find("btnHeaderUpdate", true)[0]).PerformClick();
                dialog.Hide();
                return Result;
            }
        }

        static EasyGrid.EasyGrid MakeGrid()
        {
            var g = new EasyGrid.EasyGrid { Size = new System.Drawing.Size(400, 200) };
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

            Assert.Equal(1, service.PreviewRows);
            Assert.Equal("No,Fruit,Count", grid.headerString);
            Assert.Equal("60,180,100", grid.columnsString);
            Assert.Equal("M,L,R", grid.textAlignString);
        }

        [Fact]
        public void EditorCancelKeepsTheValue()
        {
            var grid = MakeGrid();

            grid.DesignSetting = (easyColumnsSet)new easyColumnsSetUI().EditValue(null, new EditorService { Result = DialogResult.Cancel }, grid.DesignSetting);

            Assert.Equal("ID,Name,Qty", grid.headerString);
        }

        [Fact]
        public void GroupTypedInAPropertyGridReadsBackTheSame()
        {
            // The PropertyGrid and the designer's serializer go through the property's descriptor.
            var group = System.ComponentModel.TypeDescriptor.GetProperties(typeof(EasyGrid.EasyGrid))["Group"];
            var grid = MakeGrid();

            group.SetValue(grid, "1&2");

            Assert.Equal("1&2", group.GetValue(grid));
        }
    }
}
