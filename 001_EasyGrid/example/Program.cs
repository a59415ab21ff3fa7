/*
 * Builds a demo window with a gradient title panel and an EasyGrid bound to a five-row,
 * three-column in-memory table. A PropertyGrid edits that grid live, and a two-page EasyMultiPanel
 * holds a date picker with a label on its second page. Three buttons switch the page and set the
 * date to today or to none. The label is rewritten only in the picker's ValueChanged handler, so
 * the buttons update it just by setting date.Value.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EasyGrid.Controls;
using easyGrid.Control;

namespace EasyGridExample
{
    /// <summary>
    /// 001_EasyGrid の使用例：DataSet を表示する EasyGrid、EasyPanel、2 ページの EasyMultiPanel、
    /// NNullableDateTimePicker、グリッドの PropertyGrid（DesignSetting の … で列設定エディタが開く）
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Visual styles are turned on before any control is created, so every control in the
            // form uses them.
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }

    class ExampleForm : Form
    {
        public ExampleForm()
        {
            Text = "EasyGrid example";
            ClientSize = new Size(980, 560);

            EasyPanel title = new EasyPanel
            {
                Location = new Point(8, 8), Size = new Size(964, 40),
                DrawLayout = EasyPanel.DRAW_LAYOUT.Gradation,
                Color1 = Color.SteelBlue, Color2 = Color.LightSteelBlue,
                MessageLeft = "EasyGrid", MessageLeftColor = Color.White,
                MessageRight = "001_EasyGrid example", MessageRightColor = Color.White
            };

            // Columns.Add with only a name makes string columns, so every cell here holds text
            // such as "12".
            DataSet ds = new DataSet();
            DataTable t = ds.Tables.Add("items");
            t.Columns.Add("ID");
            t.Columns.Add("Name");
            t.Columns.Add("Qty");
            t.Rows.Add("1", "Apple", "12");
            t.Rows.Add("2", "Banana", "5");
            t.Rows.Add("3", "Cherry", "40");
            t.Rows.Add("4", "Grape", "8");
            t.Rows.Add("5", "Lemon", "21");

            // The type is written as EasyGrid.EasyGrid because EasyGrid is also the namespace that
            // holds it.
            EasyGrid.EasyGrid grid = new EasyGrid.EasyGrid { Name = "grid", Location = new Point(8, 56), Size = new Size(400, 200) };
            grid.lineHeight = 22;
            // One line of three widths, so each record is one line of three items: 60, 180 and 100
            // pixels wide.
            grid.columnsString = "60,180,100";
            grid.headerString = "ID,Name,Qty";
            // One mark per item: ID centred, Name on the left, Qty on the right.
            grid.textAlignString = "M,L,R";
            // The data is set after the layout strings, so the first paint already has the widths
            // and alignments.
            grid.DataSet = ds;

            // The PropertyGrid edits the grid itself, so layout strings can be changed while the
            // form runs.
            PropertyGrid props = new PropertyGrid { Location = new Point(420, 56), Size = new Size(552, 496), SelectedObject = grid };

            // ページ 0：案内、ページ 1：日付
            Label page0 = new Label { Text = "Page0: EasyMultiPanel", BackColor = Color.Honeydew, TextAlign = ContentAlignment.MiddleCenter };
            Panel page1 = new Panel { BackColor = Color.AliceBlue };
            NNullableDateTimePicker date = new NNullableDateTimePicker { Location = new Point(10, 10), Size = new Size(176, 24) };
            Label dateText = new Label { Location = new Point(10, 44), Size = new Size(300, 20), Text = "(no date)" };
            // A null Value shows "(no date)"; any other value is cast to DateTime and shown as
            // yyyy/MM/dd.
            date.ValueChanged += (s, e) => dateText.Text = date.Value == null ? "(no date)" : ((DateTime)date.Value).ToString("yyyy/MM/dd");
            date.Value = null;
            page1.Controls.Add(date);
            page1.Controls.Add(dateText);

            EasyMultiPanel pages = new EasyMultiPanel { Location = new Point(8, 300), Size = new Size(400, 120), BorderStyle = BorderStyle.FixedSingle };
            // page0 and page1 go to the multi panel and are not added to the form directly.
            pages.Page0 = page0;
            pages.Page1 = page1;
            pages.DispPage = EasyMultiPanel.PAGE_NO.Page0;

            Button btnPage = new Button { Text = "Page0 / Page1", Location = new Point(8, 268), Size = new Size(120, 26) };
            // Each click flips between the two pages.
            btnPage.Click += (s, e) => pages.DispPage = pages.DispPage == EasyMultiPanel.PAGE_NO.Page0 ? EasyMultiPanel.PAGE_NO.Page1 : EasyMultiPanel.PAGE_NO.Page0;
            Button btnToday = new Button { Text = "Today", Location = new Point(136, 268), Size = new Size(80, 26) };
            btnToday.Click += (s, e) => date.Value = DateTime.Today;
            Button btnClear = new Button { Text = "No date", Location = new Point(224, 268), Size = new Size(80, 26) };
            btnClear.Click += (s, e) => date.Value = null;

            // Adds the form's top-level controls; the date picker and its label are already inside
            // page1.
            Controls.AddRange(new Control[] { title, grid, props, btnPage, btnToday, btnClear, pages });
        }
    }
}
