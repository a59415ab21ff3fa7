/*
 * Edits an EasyGrid layout and its display options on a live preview grid. A settings object
 * arrives through ColumnsSet before the form loads. Load copies it into the check boxes, colour
 * swatches and preview grid, and expands the cell-width layout into a slice table. Right-click
 * menus and handlers for merging, unmerging, adding and removing rows and columns, alignment and
 * cell control type then edit that table or the grid's strings. Each edit writes the result back
 * to the grid and rebuilds one sample row through MakeDataSet. Reading ColumnsSet afterwards joins
 * the current state into one semicolon-separated string for a new settings object.
 */
using EasyGrid.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace EasyGrid
{
  /// <summary>
  /// Modal editor whose OK and Cancel buttons close it through their DialogResult values. Every
  /// edit is applied to easyGrid1 at once, so the preview grid itself holds most of the state that
  /// ColumnsSet reports.
  /// </summary>
  public class easyColumnsSetDesigner : Form
  {
    /// <summary>
    /// Settings supplied through the ColumnsSet setter. Load reads every field from it, so it must
    /// be assigned before the form is shown.
    /// </summary>
    private easyColumnsSet mp;
    /// <summary>
    /// Integer a numeric text box held when it gained focus; txtBoxLostFocus puts it back when the
    /// new text does not parse.
    /// </summary>
    private int NumCheckDig;
    private IContainer components;
    private EasyGrid easyGrid1;
    private TextBox txtLine;
    private Label label2;
    private Label label3;
    private TextBox txtColumns;
    private Button btnMake;
    private TextBox txtPixel;
    private Label label4;
    private Button btnPixel;
    private Button btnDKetu;
    private Button btnRKetu;
    private Button btnOK;
    private Button btnCancel;
    private TabControl tabControl1;
    private TabPage tabPage1;
    private Button btnHeaderUpdate;
    private TabPage tabPage3;
    private CheckBox chkSelectionMode;
    private TabPage tabPage4;
    private CheckBox chkHeaderSort;
    private CheckBox chkVirtualControl;
    private CheckBox chkInputMode;
    private CheckBox chkHScrollBarVisible;
    private CheckBox chkScrollBarVisible;
    private CheckBox chkHeaderSizeMode;
    private CheckBox chkHeaderVisible;
    private Label label8;
    private TextBox txtFixedColum;
    private Label label7;
    private CheckBox chkHeaderReverse;
    private CheckBox chkVisibleToolTip;
    private CheckBox chkWordWrap;
    private CheckBox chkMultiSelect;
    private Label label9;
    private Label label10;
    private Label label11;
    private Label label12;
    private TextBox txtHeaderString;
    private Label label13;
    private Button btnFree;
    private Button button3;
    private Button button2;
    private ContextMenuStrip cmsMenu;
    private ToolStripMenuItem カラム削除ToolStripMenuItem;
    private ToolStripMenuItem 右に結合ToolStripMenuItem;
    private ToolStripMenuItem 下に結合ToolStripMenuItem;
    private ToolStripMenuItem 行追加ToolStripMenuItem;
    private ToolStripMenuItem カラム追加ToolStripMenuItem;
    private ToolStripMenuItem 行削除ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripMenuItem 結合解除ToolStripMenuItem;
    private Label label14;
    private Panel panel1;
    private Label label15;
    private Label label1;
    private ToolStripMenuItem 配置ToolStripMenuItem;
    private ToolStripMenuItem 左寄せToolStripMenuItem;
    private ToolStripMenuItem 中央寄せToolStripMenuItem;
    private ToolStripMenuItem 右寄せToolStripMenuItem;
    private Label label17;
    private ToolStripMenuItem コントロールToolStripMenuItem;
    private ToolStripMenuItem textBoxToolStripMenuItem;
    private ToolStripMenuItem checkBoxToolStripMenuItem;
    private ToolStripMenuItem comboBoxToolStripMenuItem;
    private ToolStripMenuItem dateTimeToolStripMenuItem;
    private ToolStripMenuItem progressBarToolStripMenuItem;
    private ToolStripMenuItem buttonToolStripMenuItem;
    private ToolStripMenuItem yyyyMMddToolStripMenuItem;
    private ToolStripMenuItem yyyyMMddToolStripMenuItem1;
    private ToolStripMenuItem yyyy年MM月dd日ToolStripMenuItem;
    private ToolStripMenuItem yyyyMMddHHmmssToolStripMenuItem;
    private ToolStripMenuItem yyyyMMddHHmmssToolStripMenuItem1;
    private ToolStripMenuItem yyyy年MM月dd日HH時MM分ss秒ToolStripMenuItem;
    private ToolStripMenuItem 無しToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem3;
    private ContextMenuStrip cmsHMenu;
    private ToolStripMenuItem 右に結合ToolStripMenuItem1;
    private ToolStripMenuItem 下に結合ToolStripMenuItem1;
    private ToolStripMenuItem 結合解除ToolStripMenuItem1;
    private TabPage tabPage2;
    private CheckBox chkGradation;
    private GroupBox groupBox2;
    private GroupBox groupBox1;
    private TextBox txtHeadForeColor;
    private TextBox txtHeadBackLightColor;
    private TextBox txtHeadBackColor;
    private TextBox txtHeadBackDarkColor;
    private Label label18;
    private Label label5;
    private Label label6;
    private Label label16;
    private Label label22;
    private Label label21;
    private Label label20;
    private Label label19;
    private Label label23;
    private TextBox txtCursorBorderColor;
    private TextBox txtCellBackColor;
    private TextBox txtSelectBackColor;
    private TextBox txtGridBackColor2;
    private TextBox txtGridBackColor1;
    private Label label25;
    private TextBox txtColumnsMoveWidth;
    private TextBox txtMarkBackColor;
    private Label label24;
    private CheckBox chkSelectBorder;
    private CheckBox chkRowColorBlend;
    private ToolStripMenuItem 数値カンマ付TextBoxToolStripMenuItem;
    private ToolStripMenuItem 数値TextBoxToolStripMenuItem;

    /// <summary>
    /// The getter packs the current state into one string of 33 semicolon-separated fields in a
    /// fixed order. That order is header layout, item layout, control codes, header text, alignment
    /// codes, twelve option flags, fixed-column text, move-width text, the select-border flag, ten
    /// colour names, grid width, row blend and gradation. Position is each field's only identity.
    /// The setter only stores the object and touches no control.
    /// </summary>
    public easyColumnsSet ColumnsSet
    {
      get
      {
        // Each colour is the Color.Name of its swatch's BackColor. A known colour gives its name,
        // such as "LightYellow". Any other colour gives eight hex digits of ARGB, which
        // GetColorCode reads back through its length-8 branch.
        return new easyColumnsSet(this.easyGrid1.headerColumnsString + ";" + this.easyGrid1.columnsString + ";" + this.easyGrid1.controlString + ";" + this.easyGrid1.headerString + ";" + this.easyGrid1.textAlignString + ";" + this.chkMultiSelect.Checked.ToString() + ";" + this.chkVisibleToolTip.Checked.ToString() + ";" + this.chkWordWrap.Checked.ToString() + ";" + this.chkHeaderVisible.Checked.ToString() + ";" + this.chkHeaderReverse.Checked.ToString() + ";" + this.chkHScrollBarVisible.Checked.ToString() + ";" + this.chkScrollBarVisible.Checked.ToString() + ";" + this.chkHeaderSizeMode.Checked.ToString() + ";" + this.chkHeaderSort.Checked.ToString() + ";" + this.chkVirtualControl.Checked.ToString() + ";" + this.chkInputMode.Checked.ToString() + ";" + this.chkSelectionMode.Checked.ToString() + ";" + this.txtFixedColum.Text + ";" + this.txtColumnsMoveWidth.Text + ";" + this.chkSelectBorder.Checked.ToString() + ";" + this.txtHeadBackDarkColor.BackColor.Name + ";" + this.txtHeadBackColor.BackColor.Name + ";" + this.txtHeadBackLightColor.BackColor.Name + ";" + this.txtHeadForeColor.BackColor.Name + ";" + this.txtGridBackColor1.BackColor.Name + ";" + this.txtGridBackColor2.BackColor.Name + ";" + this.txtCursorBorderColor.BackColor.Name + ";" + this.txtCellBackColor.BackColor.Name + ";" + this.txtMarkBackColor.BackColor.Name + ";" + this.txtSelectBackColor.BackColor.Name + ";" + this.easyGrid1.Width.ToString() + ";" + this.chkRowColorBlend.Checked.ToString() + ";" + this.chkGradation.Checked.ToString());
      }
      set
      {
        this.mp = value;
      }
    }

    /// <summary>
    /// Returns the item layout string as the preview grid holds it now, merges included.
    /// </summary>
    public string GetCString()
    {
      return this.easyGrid1.columnsString;
    }

    /// <summary>
    /// Item layout in expanded form, one string per row. Every row is cut at the union of all rows'
    /// cell edges, so slice N covers the same pixel range in every row. A slice starting with ':'
    /// continues the cell to its left, and one starting with '*' is covered by the cell above.
    /// </summary>
    private List<string> ColumnsData = new List<string>();
    /// <summary>
    /// Same expanded form for the header layout. It stays empty while headerColumnsString is empty,
    /// that is, while the header has no layout of its own.
    /// </summary>
    private List<string> HColumnsData = new List<string>();
    /// <summary>
    /// Slice index and row, in the expanded data, of the cell last clicked, set by ColumnsToWidth;
    /// -1 means none. MakeDataSet resets both to -1 after every rebuild, so each menu command needs
    /// a fresh click on a cell.
    /// </summary>
    private int _targPosX = -1;
    private int _targPosY = -1;

    public easyColumnsSetDesigner()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Copies the settings into the option controls and the preview grid. When an item layout
    /// exists, it also builds ColumnsData, the line and column counts and the sample row from it.
    /// </summary>
    private void easyColumnsSetDesigner_Load(object sender, EventArgs e)
    {
      this.chkMultiSelect.Checked = this.mp.MultiSelect;
      this.chkVisibleToolTip.Checked = this.mp.VisibleToolTip;
      this.chkWordWrap.Checked = this.mp.WordWrap;
      this.chkHeaderVisible.Checked = this.mp.HeaderVisible;
      this.chkHeaderReverse.Checked = this.mp.HeaderReverse;
      this.chkHScrollBarVisible.Checked = this.mp.HScrollBarVisible;
      this.chkScrollBarVisible.Checked = this.mp.ScrollBarVisible;
      this.chkHeaderSizeMode.Checked = this.mp.HeaderSizeMove;
      this.chkHeaderSort.Checked = this.mp.HeaderSort;
      this.chkVirtualControl.Checked = this.mp.VirtualControl;
      this.chkInputMode.Checked = this.mp.InputMode;
      this.chkSelectionMode.Checked = this.mp.SelectionMode;
      this.txtFixedColum.Text = this.mp.FixedColumn;
      this.txtHeaderString.Text = this.mp.HeaderString;
      this.easyGrid1.Width = this.mp.ControlWidth;
      this.easyGrid1.textAlignString = this.mp.TextAlignString;
      this.easyGrid1.controlString = this.mp.ControlString;
      this.easyGrid1.headerColumnsString = this.mp.HeaderColumnsString;
      this.easyGrid1.headerString = this.mp.HeaderString;
      this.txtColumnsMoveWidth.Text = this.mp.ColumnsMoveWidth.ToString();
      this.chkSelectBorder.Checked = this.mp.SelectBorder;
      this.txtHeadBackDarkColor.BackColor = this.GetColorCode(this.mp.HeadBackDarkColor);
      this.txtHeadBackColor.BackColor = this.GetColorCode(this.mp.HeadBackColor);
      this.txtHeadBackLightColor.BackColor = this.GetColorCode(this.mp.HeadBackLightColor);
      this.txtHeadForeColor.BackColor = this.GetColorCode(this.mp.HeadForeColor);
      this.txtGridBackColor1.BackColor = this.GetColorCode(this.mp.GridBackColor1);
      this.txtGridBackColor2.BackColor = this.GetColorCode(this.mp.GridBackColor2);
      this.txtCursorBorderColor.BackColor = this.GetColorCode(this.mp.CursorBorderColor);
      this.txtCellBackColor.BackColor = this.GetColorCode(this.mp.CellBackColor);
      this.txtMarkBackColor.BackColor = this.GetColorCode(this.mp.MarkBackColor);
      this.txtSelectBackColor.BackColor = this.GetColorCode(this.mp.SelectBackColor);
      this.easyGrid1.ColumnsMoveWidth = this.mp.ColumnsMoveWidth;
      this.easyGrid1.selectBorder = this.mp.SelectBorder;
      this.easyGrid1.HeadBackDarkColor = this.GetColorCode(this.mp.HeadBackDarkColor);
      this.easyGrid1.HeadBackColor = this.GetColorCode(this.mp.HeadBackColor);
      this.easyGrid1.HeadBackLightColor = this.GetColorCode(this.mp.HeadBackLightColor);
      this.easyGrid1.HeadForeColor = this.GetColorCode(this.mp.HeadForeColor);
      this.easyGrid1.gridBackColor1 = this.GetColorCode(this.mp.GridBackColor1);
      this.easyGrid1.gridBackColor2 = this.GetColorCode(this.mp.GridBackColor2);
      this.easyGrid1.CursorBorderColor = this.GetColorCode(this.mp.CursorBorderColor);
      this.easyGrid1.CellBackColor = this.GetColorCode(this.mp.CellBackColor);
      this.easyGrid1.MarkBackColor = this.GetColorCode(this.mp.MarkBackColor);
      this.easyGrid1.SelectBackColor = this.GetColorCode(this.mp.SelectBackColor);
      // The chained assignment gives the check box and the grid the same value; the check box's
      // CheckedChanged handler also runs when the value changes.
      this.easyGrid1.RowColorBlend = this.chkRowColorBlend.Checked = this.mp.RowColorBlend;
      this.easyGrid1.Gradation = this.chkGradation.Checked = this.mp.Gradation;
      this.easyGrid1.columnsString = this.mp.ColumnsString;
      // With no item layout the preview stays empty and the line and column boxes keep their
      // designer values.
      if (this.mp.ColumnsString != "")
      {
        this.ColumnsData.Clear();
        this.easyGrid1.columnsString = this.mp.ColumnsString;
        this.ToColumnsData(this.easyGrid1.columnsString, ref this.ColumnsData);
        if (this.ColumnsData.Count > 0)
        {
          // The column box gets the slice count of the first expanded row, not its cell count,
          // matching the product MakeDataSet uses. Example: "50,50&100" expands to "50,50" and
          // "50,:50", giving 2 columns and 2 lines.
          this.txtColumns.Text = this.ColumnsData[0].Split(',').Length.ToString();
          this.txtLine.Text = this.ColumnsData.Count.ToString();
        }
        // The header layout is expanded only when one is stored.
        this.HColumnsData.Clear();
        if (this.easyGrid1.headerColumnsString != "")
          this.ToColumnsData(this.easyGrid1.headerColumnsString, ref this.HColumnsData);
        this.MakeDataSet();
      }
      // Each numeric box saves its value on focus and reverts when left with non-integer text.
      // txtPixel and txtColumnsMoveWidth share the same check.
      this.txtFixedColum.GotFocus += new EventHandler(this.txtBoxGotFocus);
      this.txtFixedColum.LostFocus += new EventHandler(this.txtBoxLostFocus);
      this.txtLine.GotFocus += new EventHandler(this.txtBoxGotFocus);
      this.txtLine.LostFocus += new EventHandler(this.txtBoxLostFocus);
      this.txtPixel.GotFocus += new EventHandler(this.txtBoxGotFocus);
      this.txtPixel.LostFocus += new EventHandler(this.txtBoxLostFocus);
      this.txtColumns.GotFocus += new EventHandler(this.txtBoxGotFocus);
      this.txtColumns.LostFocus += new EventHandler(this.txtBoxLostFocus);
      this.txtColumnsMoveWidth.GotFocus += new EventHandler(this.txtBoxGotFocus);
      this.txtColumnsMoveWidth.LostFocus += new EventHandler(this.txtBoxLostFocus);
    }

    /// <summary>
    /// Turns stored colour text into a Color, trying each form in order. First a known colour name
    /// (an unknown name yields ARGB 0 and falls through), then "#RRGGBB" hex, then eight hex digits
    /// read as AARRGGBB, then three comma-separated decimals, then three single digits. Anything
    /// else gives black. Example: "ff336699" gives alpha 255, red 51, green 102, blue 153.
    /// </summary>
    private Color GetColorCode(string cbuf)
    {
      string[] rgb = cbuf.Split(',');
      Color color = Color.FromName(cbuf);
      if (color.ToArgb() != 0)
        return color;
      if (cbuf[0] == '#' && cbuf.Length == 7)
        return Color.FromArgb(Convert.ToInt16(cbuf.Substring(1, 2), 16), Convert.ToInt16(cbuf.Substring(3, 2), 16), Convert.ToInt16(cbuf.Substring(5, 2), 16));
      if (cbuf.Length == 8)
        return Color.FromArgb(Convert.ToInt32(cbuf.Substring(0, 2), 16), Convert.ToInt32(cbuf.Substring(2, 2), 16), Convert.ToInt32(cbuf.Substring(4, 2), 16), Convert.ToInt32(cbuf.Substring(6, 2), 16));
      if (rgb.Length == 3)
        return Color.FromArgb(int.Parse(rgb[0].ToString().Trim()), int.Parse(rgb[1].ToString().Trim()), int.Parse(rgb[2].ToString().Trim()));
      // Each of the three characters is read as one decimal digit, so each component here is 0 to
      // 9.
      if (cbuf.Length == 3)
        return Color.FromArgb(int.Parse(cbuf[0].ToString().Trim().Trim('#')), int.Parse(cbuf[1].ToString().Trim().Trim('#')), int.Parse(cbuf[2].ToString().Trim().Trim('#')));
      return Color.Black;
    }

    /// <summary>
    /// Warns and restores the value saved on focus when the box's text is not an integer.
    /// </summary>
    private void txtBoxLostFocus(object sender, EventArgs e)
    {
      try
      {
        int.Parse((sender as TextBox).Text);
      }
      catch
      {
        MessageBox.Show("数値を入力してください。");
        (sender as TextBox).Text = this.NumCheckDig.ToString();
      }
    }

    private void txtBoxGotFocus(object sender, EventArgs e)
    {
      this.NumCheckDig = int.Parse((sender as TextBox).Text);
    }

    /// <summary>
    /// Builds a fresh uniform layout of 50-pixel cells from the line and column boxes. It resets
    /// header layout, header text, control codes, alignment and fixed columns. Example: 3 columns
    /// and 2 lines give "50,50,50&amp;50,50,50".
    /// </summary>
    private void btnMake_Click(object sender, EventArgs e)
    {
      string widths = "";
      for (int index = 0; index < int.Parse(this.txtColumns.Text); ++index)
        widths += "50,";
      string layout = widths.Substring(0, widths.Length - 1);
      string line = layout;
      for (int index = 0; index < int.Parse(this.txtLine.Text) - 1; ++index)
        layout += "&" + line;
      // As in every handler that rewrites columnsString for the items, the sample rows are cleared
      // before the layout changes.
      if (this.easyGrid1.IsGridDataSet())
        this.easyGrid1.DataSet.Tables[0].Clear();
      this.ColumnsData.Clear();
      this.easyGrid1.headerColumnsString = "";
      this.txtHeaderString.Text = "";
      this.easyGrid1.headerString = "";
      this.easyGrid1.controlString = "";
      this.easyGrid1.textAlignString = "";
      this.easyGrid1.FixedColumns = 0;
      this.easyGrid1.columnsString = layout;
      this.ToColumnsData(this.easyGrid1.columnsString, ref this.ColumnsData);
      this.HColumnsData.Clear();
      if (this.easyGrid1.headerColumnsString != "")
        this.ToColumnsData(this.easyGrid1.headerColumnsString, ref this.HColumnsData);
      this.MakeDataSet();
    }

    /// <summary>
    /// Appends the expanded form of a layout string to CData, one entry per '&amp;' row; callers
    /// clear CData first. The first pass collects the right edge of every cell in every row into a
    /// sorted set, so boundaries holds 0 and each distinct edge once. The second pass walks each
    /// cell across the slices between consecutive boundaries.
    /// </summary>
    private void ToColumnsData(string ColumnsString, ref List<string> CData)
    {
      if (ColumnsString == "")
        return;
      SortedList<int, int> boundarySet = new SortedList<int, int>();
      List<int> boundaries = new List<int>();
      List<string> lines = new List<string>();
      foreach (string line in ColumnsString.Split('&'))
      {
        lines.Add(line);
        CData.Add("");
        int rightEdge = 0;
        boundarySet[0] = 0;
        foreach (string cell in line.Split(','))
        {
          rightEdge += int.Parse(cell.Replace("*", ""));
          boundarySet[rightEdge] = rightEdge;
        }
      }
      foreach (int boundary in boundarySet.Keys)
        boundaries.Add(boundary);
      // Example "50,50&100": boundaries are 0, 50, 100. Row 0 gives "50,50". In row 1 the 100-wide
      // cell fills slice 1 with 50 left, then slice 2 as ":50", and stops at zero, giving
      // "50,:50".
      for (int row = 0; row < lines.Count; ++row)
      {
        // nextSlice carries over between the cells of a row, so each cell starts where the
        // previous one ended.
        int nextSlice = 1;
        for (int cellNo = 0; cellNo < lines[row].Split(',').Length; ++cellNo)
        {
          string cellSlices = "";
          // A '*' anywhere in the cell text marks it as covered, and the width is read after
          // removing it.
          bool covered = lines[row].Split(',')[cellNo].IndexOf("*") >= 0;
          int remaining = int.Parse(lines[row].Split(',')[cellNo].Replace("*", ""));
          bool spilled = false;
          for (int slice = nextSlice; slice < boundaries.Count; ++slice)
          {
            int sliceWidth;
            // spilled makes every slice after the first go through the ':' branch once the cell has
            // spilled past its first slice.
            if (remaining <= (sliceWidth = boundaries[slice] - boundaries[slice - 1]) && !spilled)
            {
              cellSlices = cellSlices + "" + (covered ? "*" : "") + sliceWidth.ToString() + ",";
              ++nextSlice;
              break;
            }
            remaining -= sliceWidth;
            // The first slice of a cell is written plain and each later one with a ':' prefix,
            // placed before any '*'.
            cellSlices = cellSlices + (cellSlices == "" ? "" + (covered ? "*" : "") + sliceWidth.ToString() : ":" + (covered ? "*" : "") + sliceWidth.ToString()) + ",";
            ++nextSlice;
            spilled = true;
            if (remaining == 0)
              break;
          }
          CData[row] = CData[row] + cellSlices;
        }
        // Drops the trailing comma that each cell leaves behind.
        CData[row] = CData[row].Substring(0, CData[row].Length - 1);
      }
    }

    /// <summary>
    /// Rebuilds the preview's data: one column named by its index for each of lines times columns,
    /// plus one sample row whose values follow the control codes. Missing header captions are
    /// filled in, then the grid rebuilds its list data and redraws. Any failure is shown in a
    /// message box instead of propagating.
    /// </summary>
    private void MakeDataSet()
    {
      try
      {
        this.easyGrid1.ListDataSetClear();
        string columnLine = "";
        string sampleLine = "";
        string addedHeaders = "";
        string[] controls = this.easyGrid1.controlString.Split(',');
        int column;
        for (column = 0; column < int.Parse(this.txtColumns.Text) * int.Parse(this.txtLine.Text); ++column)
        {
          columnLine = columnLine + column.ToString() + "\t";
          // Columns past the end of the control list get the plain caption. A code starting with
          // "D" gets the current date and time, "P" gets 50, and "ED" gets 1234, which also covers
          // "EDC".
          if (column < controls.Length)
          {
            if (controls[column].IndexOf("D") == 0)
            {
              sampleLine = sampleLine + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t";
            }
            else if (controls[column].IndexOf("P") == 0)
              sampleLine += "50\t";
            else if (controls[column].IndexOf("ED") == 0)
              sampleLine += "1234\t";
            else
              sampleLine = sampleLine + "C" + (column + 1).ToString() + "\t";
          }
          else
            sampleLine = sampleLine + "C" + (column + 1).ToString() + "\t";
        }
        // Captions are only appended. When the header text already has k entries ('&' counts as a
        // separator), columns k onward get H(k+1) onward. Example: "A,B" with 4 display columns
        // becomes "A,B,H3,H4".
        for (int dispColumn = 0; dispColumn < this.easyGrid1.DispColumnsCount; ++dispColumn)
        {
          if (this.easyGrid1.headerString == "")
          {
            addedHeaders = addedHeaders + "H" + (dispColumn + 1).ToString() + ",";
          }
          else if (this.easyGrid1.headerString.Replace("&", ",").Split(',').Length - 1 < dispColumn)
          {
            addedHeaders = addedHeaders + "H" + (dispColumn + 1).ToString() + ",";
          }
        }
        string columnNames = columnLine.Substring(0, columnLine.Length - 1);
        string sampleValues = sampleLine.Substring(0, sampleLine.Length - 1);
        if (this.easyGrid1.headerString != "" && addedHeaders != "")
          addedHeaders = "," + addedHeaders;
        this.easyGrid1.headerString = this.easyGrid1.headerString + (addedHeaders != "" ? addedHeaders.Substring(0, addedHeaders.Length - 1) : "");
        this.easyGrid1.ListDataSetColumns(columnNames);
        this.easyGrid1.ListDataSetAdd(sampleValues);
        this.easyGrid1.MakeListDataSet();
        this.easyGrid1.setFocus(-1, 0);
        this.easyGrid1.redraw();
        this._targPosY = -1;
        this._targPosX = -1;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    /// <summary>
    /// Finds the col-th cell, counted row by row and skipping ':' and '*' slices, and records its
    /// slice index and row in the target fields. It returns the cell's width, its own slice plus
    /// each ':' slice right after it. Example: for "50,50" and "50,:50", col 2 is row 1 slice 0 and
    /// returns 100. When col is not found it returns 0 and leaves the target unchanged.
    /// </summary>
    private int ColumnsToWidth(List<string> CData, int col)
    {
      int visibleCell = 0;
      int foundCell = -1;
      int width = 0;
      for (int row = 0; row < CData.Count; ++row)
      {
        string[] cells = CData[row].Split(',');
        for (int slice = 0; slice < cells.Length; ++slice)
        {
          if (cells[slice].IndexOf(":") != 0 && cells[slice].IndexOf("*") != 0)
          {
            if (col == visibleCell)
            {
              foundCell = visibleCell;
              this._targPosX = slice;
              this._targPosY = row;
              width = int.Parse(cells[slice].Replace("*", "").Replace(":", ""));
              break;
            }
            ++visibleCell;
          }
        }
        if (foundCell >= 0)
        {
          // Adds the widths of the ':' slices directly after the cell, stopping at the first slice
          // that starts another cell.
          for (int slice = this._targPosX + 1; slice < cells.Length && !(cells[slice].IndexOf(":") != 0); ++slice)
            width += int.Parse(cells[slice].Replace("*", "").Replace(":", ""));
          break;
        }
      }
      return width;
    }

    /// <summary>
    /// Any click selects the target cell and puts its width in txtPixel. Only a right click opens
    /// the item menu, whose commands act on that target.
    /// </summary>
    private void easyGrid1_item_Click(object sender, ItemEventArgs e)
    {
      this.txtPixel.Text = this.ColumnsToWidth(this.ColumnsData, e.col).ToString();
      if (e.Button != MouseButtons.Right)
        return;
      this.cmsMenu.Show(Control.MousePosition);
    }

    /// <summary>
    /// Inverse of ToColumnsData: each slice not starting with ':' starts a cell whose width is its
    /// own plus the ':' slices that follow it, keeping its '*'. Example: rows "50,:50" and "*50,50"
    /// give "100&amp;*50,50".
    /// </summary>
    private string ToColumnsString(List<string> CData)
    {
      string columnsString = "";
      for (int row = 0; row < CData.Count; ++row)
      {
        string[] cells = CData[row].Split(',');
        for (int slice = 0; slice < cells.Length; ++slice)
        {
          // Slices starting with ':' are already counted in the cell they continue.
          if (cells[slice].IndexOf(":") != 0)
          {
            int continuedWidth = 0;
            for (int next = slice + 1; next < cells.Length && !(cells[next].IndexOf(":") != 0); ++next)
              continuedWidth += int.Parse(cells[next].Replace(":", "").Replace("*", ""));
            columnsString = columnsString + (cells[slice].IndexOf("*") == 0 ? "*" : "") + (continuedWidth + int.Parse(cells[slice].Replace("*", ""))).ToString() + ",";
          }
        }
        columnsString = columnsString.Substring(0, columnsString.Length - 1) + "&";
      }
      return columnsString.Substring(0, columnsString.Length - 1);
    }

    /// <summary>
    /// Sets the slice at _targPosX to the width in txtPixel in every row, so the whole vertical
    /// strip changes width. The layout string and the sample are then rebuilt.
    /// </summary>
    private void btnPixel_Click(object sender, EventArgs e)
    {
      for (int row = 0; row < this.ColumnsData.Count; ++row)
      {
        string[] cells = this.ColumnsData[row].Split(',');
        for (int slice = 0; slice < cells.Length; ++slice)
        {
          if (slice == this._targPosX)
          {
            // The ':' or '*' mark stays in front of the new width, so merges survive a width
            // change.
            if (cells[slice].IndexOf("*") == 0)
              cells[slice] = "*" + this.txtPixel.Text;
            else if (cells[slice].IndexOf(":") == 0)
              cells[slice] = ":" + this.txtPixel.Text;
            else
              cells[slice] = this.txtPixel.Text;
          }
        }
        this.ColumnsData[row] = this.ColumnsLineSplitBuilt(cells);
      }
      string columnsString = this.ToColumnsString(this.ColumnsData);
      if (this.easyGrid1.IsGridDataSet())
        this.easyGrid1.DataSet.Tables[0].Clear();
      this.easyGrid1.columnsString = columnsString;
      this.MakeDataSet();
    }

    /// <summary>
    /// Joins the pieces back with commas, undoing Split(',').
    /// </summary>
    private string ColumnsLineSplitBuilt(string[] spl)
    {
      string line = "";
      foreach (string s in spl)
        line = line + s + ",";
      return line.Substring(0, line.Length - 1);
    }

    /// <summary>
    /// Number of slices the cell at col in row spans: 1 plus each ':' slice right after it.
    /// </summary>
    private int ColumnsRightLength(List<string> CData, int col, int row)
    {
      int span = 1;
      for (int index = col + 1; index < CData[row].Split(',').Length && !(CData[row].Split(',')[index].IndexOf(":") != 0); ++index)
        ++span;
      return span;
    }

    /// <summary>
    /// Shared by the item and header merge-down commands. The header table is chosen when the
    /// sender's text contains "ヘッダー", which in this form only the header menu items carry.
    /// </summary>
    private void btnDKetu_Click(object sender, EventArgs e)
    {
      List<string> CData;
      if (sender.ToString().IndexOf("ヘッダー") >= 0)
        CData = this.HColumnsData;
      else
        CData = this.ColumnsData;
      // Nothing to merge without a target or without a row below it.
      if (this._targPosY < 0 || CData.Count <= this._targPosY + 1)
        return;
      // Walks down from the next row and marks the slice under the target with '*' in each row
      // where the cell there spans the same slice count. It stops at the first row where the span
      // differs, and leaves slices already marked with '*' or ':' unchanged.
      int span = this.ColumnsRightLength(CData, this._targPosX, this._targPosY);
      for (int index = this._targPosY + 1; index < CData.Count; ++index)
      {
        string[] cells = CData[index].Split(',');
        if (span != this.ColumnsRightLength(CData, this._targPosX, index))
          break;
        if (cells[this._targPosX].IndexOf("*") != 0 && cells[this._targPosX].IndexOf(":") != 0)
        {
          cells[this._targPosX] = "*" + cells[this._targPosX];
          CData[index] = this.ColumnsLineSplitBuilt(cells);
        }
      }
      string columnsString = this.ToColumnsString(CData);
      // Header edits only replace headerColumnsString; item edits also clear the sample rows
      // first.
      if (sender.ToString().IndexOf("ヘッダー") >= 0)
      {
        this.easyGrid1.headerColumnsString = columnsString;
      }
      else
      {
        if (this.easyGrid1.IsGridDataSet())
          this.easyGrid1.DataSet.Tables[0].Clear();
        this.easyGrid1.columnsString = columnsString;
      }
      this.MakeDataSet();
    }

    /// <summary>
    /// Merges the target cell with the next cell to its right by marking that cell's first slice
    /// with ':'. Example: target slice 0 of "50,50,50" gives "50,:50,50", which ToColumnsString
    /// writes as "100,50". With no cell to the right, nothing changes.
    /// </summary>
    private void btnRKetu_Click(object sender, EventArgs e)
    {
      List<string> CData;
      if (sender.ToString().IndexOf("ヘッダー") >= 0)
        CData = this.HColumnsData;
      else
        CData = this.ColumnsData;
      if (this._targPosY < 0)
        return;
      string[] cells = CData[this._targPosY].Split(',');
      // Slices already continuing the target are skipped, so each repeated merge adds one more
      // cell.
      for (int index = this._targPosX + 1; index < cells.Length; ++index)
      {
        if (cells[index].IndexOf(":") != 0)
        {
          cells[index] = ":" + cells[index];
          CData[this._targPosY] = this.ColumnsLineSplitBuilt(cells);
          break;
        }
      }
      string columnsString = this.ToColumnsString(CData);
      if (sender.ToString().IndexOf("ヘッダー") >= 0)
      {
        this.easyGrid1.headerColumnsString = columnsString;
      }
      else
      {
        if (this.easyGrid1.IsGridDataSet())
          this.easyGrid1.DataSet.Tables[0].Clear();
        this.easyGrid1.columnsString = columnsString;
      }
      this.MakeDataSet();
    }

    private void btnHeaderUpdate_Click(object sender, EventArgs e)
    {
      try
      {
        this.easyGrid1.headerString = this.txtHeaderString.Text;
      }
      catch
      {
        MessageBox.Show("ヘッダーの設定が正しくありません");
        return;
      }
      this.MakeDataSet();
    }

    /// <summary>
    /// Undoes merges around the target. It strips ':' from the slices that continue the target to
    /// the right. It then strips '*' from the same slice in each following row, stopping at the
    /// first row where that slice is not covered.
    /// </summary>
    private void btnFree_Click(object sender, EventArgs e)
    {
      List<string> CData;
      if (sender.ToString().IndexOf("ヘッダー") >= 0)
        CData = this.HColumnsData;
      else
        CData = this.ColumnsData;
      if (this._targPosY < 0)
        return;
      string[] cells = CData[this._targPosY].Split(',');
      for (int index = this._targPosX + 1; index < cells.Length && !(cells[index].IndexOf(":") != 0); ++index)
        cells[index] = cells[index].Replace(":", "");
      CData[this._targPosY] = this.ColumnsLineSplitBuilt(cells);
      for (int index = this._targPosY + 1; index < this.ColumnsData.Count; ++index)
      {
        string[] belowCells = CData[index].Split(',');
        if (belowCells[this._targPosX].IndexOf("*") != 0)
          break;
        belowCells[this._targPosX] = belowCells[this._targPosX].Replace("*", "");
        CData[index] = this.ColumnsLineSplitBuilt(belowCells);
      }
      string columnsString = this.ToColumnsString(CData);
      if (sender.ToString().IndexOf("ヘッダー") >= 0)
      {
        this.easyGrid1.headerColumnsString = columnsString;
      }
      else
      {
        if (this.easyGrid1.IsGridDataSet())
          this.easyGrid1.DataSet.Tables[0].Clear();
        this.easyGrid1.columnsString = columnsString;
      }
      this.MakeDataSet();
    }

    private void easyGrid1_MouseUp(object sender, MouseEventArgs e)
    {
    }

    /// <summary>
    /// Inserts a 50-pixel slice before slice InsertColumnsNo in every row, or removes that slice
    /// from every row, then rebuilds the layout and updates the column box. Example: adding at 1 in
    /// "50,50" gives "50,50,50". The new slice has no mark, so it starts a cell of its own in each
    /// row.
    /// </summary>
    private void ColumnsAddAndDelete(int InsertColumnsNo, bool Add)
    {
      if (InsertColumnsNo < 0)
        return;
      for (int index = 0; index < this.ColumnsData.Count; ++index)
      {
        string[] cells = this.ColumnsData[index].Split(',');
        string line = "";
        for (int slice = 0; slice < cells.Length; ++slice)
        {
          if (Add)
          {
            if (slice == InsertColumnsNo)
              line += "50,";
          }
          else if (slice == InsertColumnsNo)
            continue;
          line = line + cells[slice] + ",";
        }
        this.ColumnsData[index] = line.Substring(0, line.Length - 1);
      }
      string columnsString = this.ToColumnsString(this.ColumnsData);
      if (this.easyGrid1.IsGridDataSet())
        this.easyGrid1.DataSet.Tables[0].Clear();
      this.easyGrid1.columnsString = columnsString;
      this.txtColumns.Text = this.ColumnsData[0].Split(',').Length.ToString();
      this.MakeDataSet();
    }

    /// <summary>
    /// Appends a copy of the last layout row to the item layout, and to the header layout when one
    /// exists, then re-expands both. Any '*' in the copied row is copied as well.
    /// </summary>
    private void 行追加ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      string columnsString = this.easyGrid1.columnsString;
      string[] lines = columnsString.Split('&');
      this.easyGrid1.columnsString = columnsString + "&" + lines[lines.Length - 1];
      string headerColumnsString = this.easyGrid1.headerColumnsString;
      if (headerColumnsString != "")
      {
        string[] headerLines = this.easyGrid1.headerColumnsString.Split('&');
        this.easyGrid1.headerColumnsString = headerColumnsString + "&" + headerLines[headerLines.Length - 1];
      }
      this.ColumnsData.Clear();
      this.ToColumnsData(this.easyGrid1.columnsString, ref this.ColumnsData);
      this.HColumnsData.Clear();
      if (this.easyGrid1.headerColumnsString != "")
        this.ToColumnsData(this.easyGrid1.headerColumnsString, ref this.HColumnsData);
      this.txtLine.Text = this.ColumnsData.Count.ToString();
      this.MakeDataSet();
    }

    private void カラム追加ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this._targPosX < 0)
        return;
      this.ColumnsAddAndDelete(this._targPosX, true);
    }

    /// <summary>
    /// Removes the target row unless it is the only row. A row containing any '*' is kept, so a
    /// downward merge is not cut. The same row is removed from the header layout when one exists.
    /// </summary>
    private void 行削除ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this._targPosX < 0 || this._targPosY < 0)
        return;
      string[] lines = this.easyGrid1.columnsString.Split('&');
      if (lines.Length == 1)
        return;
      string keptLines = "";
      for (int index = 0; index < lines.Length; ++index)
      {
        if (index != this._targPosY || lines[index].IndexOf("*") >= 0)
          keptLines = keptLines + lines[index] + "&";
      }
      string[] headerLines = this.easyGrid1.headerColumnsString.Split('&');
      string keptHeaderLines = "";
      for (int index = 0; index < headerLines.Length; ++index)
      {
        // The header row is kept or dropped by the same test on the item row, so both layouts keep
        // the same number of rows.
        if (index != this._targPosY || lines[this._targPosY].IndexOf("*") >= 0)
          keptHeaderLines = keptHeaderLines + headerLines[index] + "&";
      }
      this.easyGrid1.columnsString = keptLines.Substring(0, keptLines.Length - 1);
      this.ColumnsData.Clear();
      this.ToColumnsData(this.easyGrid1.columnsString, ref this.ColumnsData);
      this.HColumnsData.Clear();
      if (this.easyGrid1.headerColumnsString != "")
      {
        this.easyGrid1.headerColumnsString = keptHeaderLines.TrimEnd('&');
        this.ToColumnsData(this.easyGrid1.headerColumnsString, ref this.HColumnsData);
      }
      this.txtLine.Text = this.ColumnsData.Count.ToString();
      this.MakeDataSet();
    }

    /// <summary>
    /// Refuses when any row's slice at the target contains ':', so slices inside a horizontal merge
    /// are never removed.
    /// </summary>
    private void カラム削除ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this._targPosX < 0)
        return;
      for (int index = 0; index < this.ColumnsData.Count; ++index)
      {
        if (this.ColumnsData[index].Split(',')[this._targPosX].IndexOf(":") >= 0)
          return;
      }
      this.ColumnsAddAndDelete(this._targPosX, false);
    }

    /// <summary>
    /// Re-expands both layouts from the grid's current strings after a header width change, so
    /// slice indexes match what the grid now holds.
    /// </summary>
    private void easyGrid1_HeaderColumnsWidthChange(object sender, EventArgs e)
    {
      this.ColumnsData.Clear();
      this.ToColumnsData(this.easyGrid1.columnsString, ref this.ColumnsData);
      this.HColumnsData.Clear();
      if (this.easyGrid1.headerColumnsString != "")
        this.ToColumnsData(this.easyGrid1.headerColumnsString, ref this.HColumnsData);
      this.MakeDataSet();
    }

    /// <summary>
    /// Closing is done by the button's DialogResult of OK.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Returns one alignment code per display column: all "M" when none is stored, otherwise the
    /// stored list padded with empty entries up to DispColumnsCount. Example: "L,R" with 4 columns
    /// gives "L,R,,". A longer stored list is returned unchanged.
    /// </summary>
    private string GetAlign()
    {
      string defaults = "";
      for (int index = 0; index < this.easyGrid1.DispColumnsCount; ++index)
        defaults += "M,";
      string aligns = defaults.Substring(0, defaults.Length - 1);
      if (this.easyGrid1.textAlignString != "")
      {
        string stored = this.easyGrid1.textAlignString;
        for (int length = stored.Split(',').Length; length < this.easyGrid1.DispColumnsCount; ++length)
          stored += ",";
        aligns = stored;
      }
      return aligns;
    }

    /// <summary>
    /// Same shape for control codes, with empty entries as the default. Example: 3 display columns
    /// and nothing stored give ",,".
    /// </summary>
    private string GetControl()
    {
      string defaults = "";
      for (int index = 0; index < this.easyGrid1.DispColumnsCount; ++index)
        defaults += ",";
      string controls = defaults.Substring(0, defaults.Length - 1);
      if (this.easyGrid1.controlString != "")
      {
        string stored = this.easyGrid1.controlString;
        for (int length = stored.Split(',').Length; length < this.easyGrid1.DispColumnsCount; ++length)
          stored += ",";
        controls = stored;
      }
      return controls;
    }

    /// <summary>
    /// Shared by the three alignment items; the item's text picks L, M or R for the active cell's
    /// column. Only a redraw follows, since MakeDataSet does not read the alignment codes.
    /// </summary>
    private void 左寄せToolStripMenuItem_Click(object sender, EventArgs e)
    {
      string[] codes = this.GetAlign().Split(',');
      if (sender.ToString() == "左寄せ")
        codes[this.easyGrid1.activeCell.X] = "L";
      if (sender.ToString() == "中央寄せ")
        codes[this.easyGrid1.activeCell.X] = "M";
      if (sender.ToString() == "右寄せ")
        codes[this.easyGrid1.activeCell.X] = "R";
      string aligns = "";
      foreach (string s in codes)
        aligns = aligns + s + ",";
      this.easyGrid1.textAlignString = aligns.Substring(0, aligns.Length - 1);
      this.easyGrid1.redraw();
    }

    /// <summary>
    /// Maps the chosen menu item's text to a control code for the active cell's column: E, ED, EDC,
    /// C, M, P, B, D0 to D5, or empty for none. The sample row is then rebuilt so its value matches
    /// the new code.
    /// </summary>
    private void ContextControlClick(object sender, EventArgs e)
    {
      string[] codes = this.GetControl().Split(',');
      if (sender.ToString() == "TextBox")
        codes[this.easyGrid1.activeCell.X] = "E";
      if (sender.ToString() == "数値TextBox")
        codes[this.easyGrid1.activeCell.X] = "ED";
      if (sender.ToString() == "数値カンマ付TextBox")
        codes[this.easyGrid1.activeCell.X] = "EDC";
      if (sender.ToString() == "CheckBox")
        codes[this.easyGrid1.activeCell.X] = "C";
      if (sender.ToString() == "ComboBox")
        codes[this.easyGrid1.activeCell.X] = "M";
      if (sender.ToString() == "ProgressBar")
        codes[this.easyGrid1.activeCell.X] = "P";
      if (sender.ToString() == "Button")
        codes[this.easyGrid1.activeCell.X] = "B";
      if (sender.ToString() == "yyyy/MM/dd")
        codes[this.easyGrid1.activeCell.X] = "D0";
      if (sender.ToString() == "yyyy-MM-dd")
        codes[this.easyGrid1.activeCell.X] = "D1";
      if (sender.ToString() == "yyyy年MM月dd日")
        codes[this.easyGrid1.activeCell.X] = "D2";
      if (sender.ToString() == "yyyy/MM/dd HH:mm:ss")
        codes[this.easyGrid1.activeCell.X] = "D3";
      if (sender.ToString() == "yyyy-MM-dd HH:mm:ss")
        codes[this.easyGrid1.activeCell.X] = "D4";
      if (sender.ToString() == "yyyy年MM月dd日 HH時mm分ss秒")
        codes[this.easyGrid1.activeCell.X] = "D5";
      if (sender.ToString() == "無し")
        codes[this.easyGrid1.activeCell.X] = "";
      string controls = "";
      foreach (string s in codes)
        controls = controls + s + ",";
      this.easyGrid1.controlString = controls.Substring(0, controls.Length - 1);
      this.MakeDataSet();
    }

    private void easyGrid1_MouseDown(object sender, MouseEventArgs e)
    {
    }

    /// <summary>
    /// The first header click copies the item layout into headerColumnsString, edited separately
    /// from then on, and expands it into HColumnsData. The click only records the target and
    /// discards the width; a right click also opens the header menu.
    /// </summary>
    private void easyGrid1_header_Click(object sender, ItemEventArgs e)
    {
      if (this.easyGrid1.headerColumnsString == "")
      {
        this.easyGrid1.headerColumnsString = this.easyGrid1.columnsString;
        this.ToColumnsData(this.easyGrid1.headerColumnsString, ref this.HColumnsData);
      }
      this.ColumnsToWidth(this.HColumnsData, e.col);
      if (e.Button != MouseButtons.Right)
        return;
      this.cmsHMenu.Show(Control.MousePosition);
    }

    private void groupBox1_Enter(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Shared by all colour swatches. After OK in the colour dialog it sets the swatch's BackColor,
    /// which ColumnsSet reads later, and passes the colour to the grid property chosen by the
    /// swatch's Name.
    /// </summary>
    private void ColorChange(object sender, EventArgs e)
    {
      EasyColorDialog easyColorDialog = new EasyColorDialog();
      if (easyColorDialog.ShowDialog() != DialogResult.OK)
        return;
      (sender as Control).BackColor = easyColorDialog.SelectColor;
      string name = (sender as Control).Name;
      switch (name)
      {
        case "txtHeadBackDarkColor":
          this.easyGrid1.HeadBackDarkColor = easyColorDialog.SelectColor;
          break;
        case "txtHeadBackColor":
          this.easyGrid1.HeadBackColor = easyColorDialog.SelectColor;
          break;
        case "txtHeadBackLightColor":
          this.easyGrid1.HeadBackLightColor = easyColorDialog.SelectColor;
          break;
        case "txtHeadForeColor":
          this.easyGrid1.HeadForeColor = easyColorDialog.SelectColor;
          break;
        case "txtGridBackColor1":
          this.easyGrid1.gridBackColor1 = easyColorDialog.SelectColor;
          break;
        case "txtGridBackColor2":
          this.easyGrid1.gridBackColor2 = easyColorDialog.SelectColor;
          break;
        case "txtCursorBorderColor":
          this.easyGrid1.CursorBorderColor = easyColorDialog.SelectColor;
          break;
        case "txtCellBackColor":
          this.easyGrid1.CellBackColor = easyColorDialog.SelectColor;
          break;
        case "txtMarkBackColor":
          this.easyGrid1.MarkBackColor = easyColorDialog.SelectColor;
          break;
        case "txtSelectBackColor":
          this.easyGrid1.SelectBackColor = easyColorDialog.SelectColor;
          break;
      }
    }

    /// <summary>
    /// These three options reach the grid at once and redraw; the other option check boxes take
    /// effect only through ColumnsSet.
    /// </summary>
    private void chkSelectBorder_CheckedChanged(object sender, EventArgs e)
    {
      this.easyGrid1.selectBorder = (sender as CheckBox).Checked;
      this.easyGrid1.redraw();
    }

    private void chkRowColorBlend_CheckedChanged(object sender, EventArgs e)
    {
      this.easyGrid1.RowColorBlend = (sender as CheckBox).Checked;
      this.easyGrid1.redraw();
    }

    private void chkGradation_CheckedChanged(object sender, EventArgs e)
    {
      this.easyGrid1.Gradation = (sender as CheckBox).Checked;
      this.easyGrid1.redraw();
    }

    /// <summary>
    /// Disposes the designer container, which owns both context menus.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the controls and wires the handlers. It also gives the preview grid a default
    /// settings object of its own, which Load overrides from mp.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (easyColumnsSetDesigner));
      easyColumnsSet easyColumnsSet = new easyColumnsSet();
      this.txtLine = new TextBox();
      this.label2 = new Label();
      this.label3 = new Label();
      this.txtColumns = new TextBox();
      this.btnMake = new Button();
      this.txtPixel = new TextBox();
      this.label4 = new Label();
      this.btnPixel = new Button();
      this.btnDKetu = new Button();
      this.btnRKetu = new Button();
      this.btnOK = new Button();
      this.btnCancel = new Button();
      this.tabControl1 = new TabControl();
      this.tabPage1 = new TabPage();
      this.txtHeaderString = new TextBox();
      this.label15 = new Label();
      this.label14 = new Label();
      this.panel1 = new Panel();
      this.label1 = new Label();
      this.button3 = new Button();
      this.label13 = new Label();
      this.btnHeaderUpdate = new Button();
      this.button2 = new Button();
      this.btnFree = new Button();
      this.tabPage3 = new TabPage();
      this.label25 = new Label();
      this.txtColumnsMoveWidth = new TextBox();
      this.chkMultiSelect = new CheckBox();
      this.chkVisibleToolTip = new CheckBox();
      this.chkWordWrap = new CheckBox();
      this.chkHeaderVisible = new CheckBox();
      this.chkHeaderReverse = new CheckBox();
      this.chkHScrollBarVisible = new CheckBox();
      this.chkScrollBarVisible = new CheckBox();
      this.chkHeaderSizeMode = new CheckBox();
      this.chkHeaderSort = new CheckBox();
      this.chkVirtualControl = new CheckBox();
      this.chkInputMode = new CheckBox();
      this.chkSelectionMode = new CheckBox();
      this.txtFixedColum = new TextBox();
      this.label7 = new Label();
      this.label8 = new Label();
      this.tabPage2 = new TabPage();
      this.groupBox2 = new GroupBox();
      this.chkRowColorBlend = new CheckBox();
      this.txtMarkBackColor = new TextBox();
      this.label24 = new Label();
      this.chkSelectBorder = new CheckBox();
      this.txtCursorBorderColor = new TextBox();
      this.txtCellBackColor = new TextBox();
      this.txtSelectBackColor = new TextBox();
      this.txtGridBackColor2 = new TextBox();
      this.txtGridBackColor1 = new TextBox();
      this.label23 = new Label();
      this.label19 = new Label();
      this.label22 = new Label();
      this.label20 = new Label();
      this.label21 = new Label();
      this.groupBox1 = new GroupBox();
      this.txtHeadForeColor = new TextBox();
      this.txtHeadBackLightColor = new TextBox();
      this.txtHeadBackColor = new TextBox();
      this.txtHeadBackDarkColor = new TextBox();
      this.label18 = new Label();
      this.label5 = new Label();
      this.label6 = new Label();
      this.label16 = new Label();
      this.chkGradation = new CheckBox();
      this.tabPage4 = new TabPage();
      this.label12 = new Label();
      this.label11 = new Label();
      this.label10 = new Label();
      this.label9 = new Label();
      this.cmsMenu = new ContextMenuStrip(this.components);
      this.右に結合ToolStripMenuItem = new ToolStripMenuItem();
      this.下に結合ToolStripMenuItem = new ToolStripMenuItem();
      this.結合解除ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem3 = new ToolStripSeparator();
      this.配置ToolStripMenuItem = new ToolStripMenuItem();
      this.左寄せToolStripMenuItem = new ToolStripMenuItem();
      this.中央寄せToolStripMenuItem = new ToolStripMenuItem();
      this.右寄せToolStripMenuItem = new ToolStripMenuItem();
      this.コントロールToolStripMenuItem = new ToolStripMenuItem();
      this.無しToolStripMenuItem = new ToolStripMenuItem();
      this.textBoxToolStripMenuItem = new ToolStripMenuItem();
      this.数値TextBoxToolStripMenuItem = new ToolStripMenuItem();
      this.数値カンマ付TextBoxToolStripMenuItem = new ToolStripMenuItem();
      this.checkBoxToolStripMenuItem = new ToolStripMenuItem();
      this.comboBoxToolStripMenuItem = new ToolStripMenuItem();
      this.dateTimeToolStripMenuItem = new ToolStripMenuItem();
      this.yyyyMMddToolStripMenuItem = new ToolStripMenuItem();
      this.yyyyMMddToolStripMenuItem1 = new ToolStripMenuItem();
      this.yyyy年MM月dd日ToolStripMenuItem = new ToolStripMenuItem();
      this.yyyyMMddHHmmssToolStripMenuItem = new ToolStripMenuItem();
      this.yyyyMMddHHmmssToolStripMenuItem1 = new ToolStripMenuItem();
      this.yyyy年MM月dd日HH時MM分ss秒ToolStripMenuItem = new ToolStripMenuItem();
      this.progressBarToolStripMenuItem = new ToolStripMenuItem();
      this.buttonToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem1 = new ToolStripSeparator();
      this.行追加ToolStripMenuItem = new ToolStripMenuItem();
      this.カラム追加ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem2 = new ToolStripSeparator();
      this.行削除ToolStripMenuItem = new ToolStripMenuItem();
      this.カラム削除ToolStripMenuItem = new ToolStripMenuItem();
      this.label17 = new Label();
      this.cmsHMenu = new ContextMenuStrip(this.components);
      this.右に結合ToolStripMenuItem1 = new ToolStripMenuItem();
      this.下に結合ToolStripMenuItem1 = new ToolStripMenuItem();
      this.結合解除ToolStripMenuItem1 = new ToolStripMenuItem();
      this.easyGrid1 = new EasyGrid();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.tabPage3.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.tabPage4.SuspendLayout();
      this.cmsMenu.SuspendLayout();
      this.cmsHMenu.SuspendLayout();
      this.SuspendLayout();
      this.txtLine.Location = new Point(58, 12);
      this.txtLine.Name = "txtLine";
      this.txtLine.Size = new Size(32, 19);
      this.txtLine.TabIndex = 0;
      this.txtLine.Text = "1";
      this.label2.AutoSize = true;
      this.label2.Location = new Point(96, 15);
      this.label2.Name = "label2";
      this.label2.Size = new Size(17, 12);
      this.label2.TabIndex = 3;
      this.label2.Text = "行";
      this.label3.AutoSize = true;
      this.label3.Location = new Point(157, 15);
      this.label3.Name = "label3";
      this.label3.Size = new Size(17, 12);
      this.label3.TabIndex = 5;
      this.label3.Text = "桁";
      this.txtColumns.Location = new Point(119, 12);
      this.txtColumns.Name = "txtColumns";
      this.txtColumns.Size = new Size(32, 19);
      this.txtColumns.TabIndex = 1;
      this.txtColumns.Text = "1";
      this.btnMake.Location = new Point(180, 10);
      this.btnMake.Name = "btnMake";
      this.btnMake.Size = new Size(75, 23);
      this.btnMake.TabIndex = 2;
      this.btnMake.Text = "表生成";
      this.btnMake.UseVisualStyleBackColor = true;
      this.btnMake.Click += new EventHandler(this.btnMake_Click);
      this.txtPixel.Location = new Point(549, 58);
      this.txtPixel.Name = "txtPixel";
      this.txtPixel.Size = new Size(32, 19);
      this.txtPixel.TabIndex = 5;
      this.txtPixel.Text = "1";
      this.txtPixel.Visible = false;
      this.label4.AutoSize = true;
      this.label4.Location = new Point(587, 61);
      this.label4.Name = "label4";
      this.label4.Size = new Size(41, 12);
      this.label4.TabIndex = 8;
      this.label4.Text = "幅pixel";
      this.label4.Visible = false;
      this.btnPixel.Location = new Point(634, 56);
      this.btnPixel.Name = "btnPixel";
      this.btnPixel.Size = new Size(75, 23);
      this.btnPixel.TabIndex = 6;
      this.btnPixel.Text = "更新";
      this.btnPixel.UseVisualStyleBackColor = true;
      this.btnPixel.Visible = false;
      this.btnPixel.Click += new EventHandler(this.btnPixel_Click);
      this.btnDKetu.Location = new Point(818, 85);
      this.btnDKetu.Name = "btnDKetu";
      this.btnDKetu.Size = new Size(75, 23);
      this.btnDKetu.TabIndex = 7;
      this.btnDKetu.Text = "下に結合";
      this.btnDKetu.UseVisualStyleBackColor = true;
      this.btnDKetu.Visible = false;
      this.btnDKetu.Click += new EventHandler(this.btnDKetu_Click);
      this.btnRKetu.Location = new Point(899, 56);
      this.btnRKetu.Name = "btnRKetu";
      this.btnRKetu.Size = new Size(75, 23);
      this.btnRKetu.TabIndex = 8;
      this.btnRKetu.Text = "右に結合";
      this.btnRKetu.UseVisualStyleBackColor = true;
      this.btnRKetu.Visible = false;
      this.btnRKetu.Click += new EventHandler(this.btnRKetu_Click);
      this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnOK.DialogResult = DialogResult.OK;
      this.btnOK.Location = new Point(844, 573);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(75, 23);
      this.btnOK.TabIndex = 2;
      this.btnOK.Text = "確定";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new Point(929, 573);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 23);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "キャンセル";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage3);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.Controls.Add(this.tabPage4);
      this.tabControl1.Location = new Point(15, 394);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new Size(993, 173);
      this.tabControl1.TabIndex = 1;
      this.tabPage1.Controls.Add(this.txtHeaderString);
      this.tabPage1.Controls.Add(this.label15);
      this.tabPage1.Controls.Add(this.label14);
      this.tabPage1.Controls.Add(this.panel1);
      this.tabPage1.Controls.Add(this.button3);
      this.tabPage1.Controls.Add(this.label13);
      this.tabPage1.Controls.Add(this.btnHeaderUpdate);
      this.tabPage1.Controls.Add(this.button2);
      this.tabPage1.Controls.Add(this.btnFree);
      this.tabPage1.Controls.Add(this.btnRKetu);
      this.tabPage1.Controls.Add(this.btnDKetu);
      this.tabPage1.Controls.Add(this.btnPixel);
      this.tabPage1.Controls.Add(this.label4);
      this.tabPage1.Controls.Add(this.txtPixel);
      this.tabPage1.Location = new Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new Padding(3);
      this.tabPage1.Size = new Size(985, 147);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "アイテム用カラム";
      this.tabPage1.UseVisualStyleBackColor = true;
      this.txtHeaderString.Location = new Point(8, 119);
      this.txtHeaderString.Name = "txtHeaderString";
      this.txtHeaderString.Size = new Size(510, 19);
      this.txtHeaderString.TabIndex = 1;
      this.label15.AutoSize = true;
      this.label15.BackColor = Color.RoyalBlue;
      this.label15.BorderStyle = BorderStyle.FixedSingle;
      this.label15.ForeColor = Color.LightYellow;
      this.label15.Location = new Point(301, 8);
      this.label15.Name = "label15";
      this.label15.Size = new Size(313, 50);
      this.label15.TabIndex = 20;
      this.label15.Text = "ヘッダードラッグにて、幅の調整\r\n\r\n※ヘッダーの結合を行うと、以後アイテム用カラムと独立しますので\r\n　ヘッダーは、最後に結合することをおすすめします。";
      this.label14.AutoSize = true;
      this.label14.Location = new Point(10, 8);
      this.label14.Name = "label14";
      this.label14.Size = new Size(65, 12);
      this.label14.TabIndex = 4;
      this.label14.Text = "初期生成用";
      this.panel1.BorderStyle = BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.btnMake);
      this.panel1.Controls.Add(this.label3);
      this.panel1.Controls.Add(this.txtColumns);
      this.panel1.Controls.Add(this.txtLine);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Location = new Point(6, 23);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(266, 49);
      this.panel1.TabIndex = 19;
      this.label1.AutoSize = true;
      this.label1.Location = new Point(3, 15);
      this.label1.Name = "label1";
      this.label1.Size = new Size(49, 12);
      this.label1.TabIndex = 2;
      this.label1.Text = "１行構成";
      this.button3.Enabled = false;
      this.button3.Location = new Point(737, 56);
      this.button3.Name = "button3";
      this.button3.Size = new Size(75, 23);
      this.button3.TabIndex = 18;
      this.button3.Text = "左";
      this.button3.UseVisualStyleBackColor = true;
      this.button3.Visible = false;
      this.label13.AutoSize = true;
      this.label13.Location = new Point(10, 90);
      this.label13.Name = "label13";
      this.label13.Size = new Size(399, 24);
      this.label13.TabIndex = 3;
      this.label13.Text = "ヘッダー項目名文字列 　ヘッダーに表示する文字列をカンマ区切りで入力して下さい\r\n例）　番号,住所,氏名";
      this.btnHeaderUpdate.Location = new Point(524, 116);
      this.btnHeaderUpdate.Name = "btnHeaderUpdate";
      this.btnHeaderUpdate.Size = new Size(75, 25);
      this.btnHeaderUpdate.TabIndex = 2;
      this.btnHeaderUpdate.Text = "適用";
      this.btnHeaderUpdate.UseVisualStyleBackColor = true;
      this.btnHeaderUpdate.Click += new EventHandler(this.btnHeaderUpdate_Click);
      this.button2.Enabled = false;
      this.button2.Location = new Point(818, 26);
      this.button2.Name = "button2";
      this.button2.Size = new Size(75, 23);
      this.button2.TabIndex = 17;
      this.button2.Text = "上";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Visible = false;
      this.btnFree.Location = new Point(818, 56);
      this.btnFree.Name = "btnFree";
      this.btnFree.Size = new Size(75, 23);
      this.btnFree.TabIndex = 16;
      this.btnFree.Text = "結合解除";
      this.btnFree.UseVisualStyleBackColor = true;
      this.btnFree.Visible = false;
      this.btnFree.Click += new EventHandler(this.btnFree_Click);
      this.tabPage3.Controls.Add(this.label25);
      this.tabPage3.Controls.Add(this.txtColumnsMoveWidth);
      this.tabPage3.Controls.Add(this.chkMultiSelect);
      this.tabPage3.Controls.Add(this.chkVisibleToolTip);
      this.tabPage3.Controls.Add(this.chkWordWrap);
      this.tabPage3.Controls.Add(this.chkHeaderVisible);
      this.tabPage3.Controls.Add(this.chkHeaderReverse);
      this.tabPage3.Controls.Add(this.chkHScrollBarVisible);
      this.tabPage3.Controls.Add(this.chkScrollBarVisible);
      this.tabPage3.Controls.Add(this.chkHeaderSizeMode);
      this.tabPage3.Controls.Add(this.chkHeaderSort);
      this.tabPage3.Controls.Add(this.chkVirtualControl);
      this.tabPage3.Controls.Add(this.chkInputMode);
      this.tabPage3.Controls.Add(this.chkSelectionMode);
      this.tabPage3.Controls.Add(this.txtFixedColum);
      this.tabPage3.Controls.Add(this.label7);
      this.tabPage3.Controls.Add(this.label8);
      this.tabPage3.Location = new Point(4, 22);
      this.tabPage3.Name = "tabPage3";
      this.tabPage3.Size = new Size(985, 147);
      this.tabPage3.TabIndex = 2;
      this.tabPage3.Text = "動作";
      this.tabPage3.UseVisualStyleBackColor = true;
      this.label25.AutoSize = true;
      this.label25.Location = new Point(387, 91);
      this.label25.Name = "label25";
      this.label25.Size = new Size(185, 12);
      this.label25.TabIndex = 14;
      this.label25.Text = "可変Pixel単位(ColumnsMoveWidth)";
      this.txtColumnsMoveWidth.Location = new Point(576, 88);
      this.txtColumnsMoveWidth.Name = "txtColumnsMoveWidth";
      this.txtColumnsMoveWidth.Size = new Size(30, 19);
      this.txtColumnsMoveWidth.TabIndex = 13;
      this.chkMultiSelect.AutoSize = true;
      this.chkMultiSelect.Location = new Point(12, 113);
      this.chkMultiSelect.Name = "chkMultiSelect";
      this.chkMultiSelect.Size = new Size(189, 16);
      this.chkMultiSelect.TabIndex = 5;
      this.chkMultiSelect.Text = "複数選択を許可する(multiSelect)";
      this.chkMultiSelect.UseVisualStyleBackColor = true;
      this.chkVisibleToolTip.AutoSize = true;
      this.chkVisibleToolTip.Location = new Point(12, 91);
      this.chkVisibleToolTip.Name = "chkVisibleToolTip";
      this.chkVisibleToolTip.Size = new Size(294, 16);
      this.chkVisibleToolTip.TabIndex = 4;
      this.chkVisibleToolTip.Text = "文字が入りきれない場合ToolTipを表示(VisibleToolTip)";
      this.chkVisibleToolTip.UseVisualStyleBackColor = true;
      this.chkWordWrap.AutoSize = true;
      this.chkWordWrap.Location = new Point(12, 69);
      this.chkWordWrap.Name = "chkWordWrap";
      this.chkWordWrap.Size = new Size(185, 16);
      this.chkWordWrap.TabIndex = 3;
      this.chkWordWrap.Text = "文字の折り返しを行う(WordWrap)";
      this.chkWordWrap.UseVisualStyleBackColor = true;
      this.chkHeaderVisible.AutoSize = true;
      this.chkHeaderVisible.Location = new Point(362, 3);
      this.chkHeaderVisible.Name = "chkHeaderVisible";
      this.chkHeaderVisible.Size = new Size(191, 16);
      this.chkHeaderVisible.TabIndex = 6;
      this.chkHeaderVisible.Text = "ヘッダーを表示する(HeaderVisible)";
      this.chkHeaderVisible.UseVisualStyleBackColor = true;
      this.chkHeaderReverse.AutoSize = true;
      this.chkHeaderReverse.Location = new Point(362, 47);
      this.chkHeaderReverse.Name = "chkHeaderReverse";
      this.chkHeaderReverse.Size = new Size(279, 16);
      this.chkHeaderReverse.TabIndex = 8;
      this.chkHeaderReverse.Text = "ヘッダーにマウスが来るとヘッダー反転(headerReverse)";
      this.chkHeaderReverse.UseVisualStyleBackColor = true;
      this.chkHScrollBarVisible.AutoSize = true;
      this.chkHScrollBarVisible.Location = new Point(668, 25);
      this.chkHScrollBarVisible.Name = "chkHScrollBarVisible";
      this.chkHScrollBarVisible.Size = new Size(252, 16);
      this.chkHScrollBarVisible.TabIndex = 11;
      this.chkHScrollBarVisible.Text = "横スクロールバーを表示する(HScrollBarVisible)";
      this.chkHScrollBarVisible.UseVisualStyleBackColor = true;
      this.chkScrollBarVisible.AutoSize = true;
      this.chkScrollBarVisible.Location = new Point(668, 3);
      this.chkScrollBarVisible.Name = "chkScrollBarVisible";
      this.chkScrollBarVisible.Size = new Size(243, 16);
      this.chkScrollBarVisible.TabIndex = 10;
      this.chkScrollBarVisible.Text = "縦スクロールバーを表示する(scrollBarVisible)";
      this.chkScrollBarVisible.UseVisualStyleBackColor = true;
      this.chkHeaderSizeMode.AutoSize = true;
      this.chkHeaderSizeMode.Location = new Point(362, 69);
      this.chkHeaderSizeMode.Name = "chkHeaderSizeMode";
      this.chkHeaderSizeMode.Size = new Size(244, 16);
      this.chkHeaderSizeMode.TabIndex = 9;
      this.chkHeaderSizeMode.Text = "カラム幅を可変可能にする（HeaderSizeMove）";
      this.chkHeaderSizeMode.UseVisualStyleBackColor = true;
      this.chkHeaderSort.AutoSize = true;
      this.chkHeaderSort.Location = new Point(362, 25);
      this.chkHeaderSort.Name = "chkHeaderSort";
      this.chkHeaderSort.Size = new Size(190, 16);
      this.chkHeaderSort.TabIndex = 7;
      this.chkHeaderSort.Text = "ヘッダークリックでソート(headerSort)";
      this.chkHeaderSort.UseVisualStyleBackColor = true;
      this.chkVirtualControl.AutoSize = true;
      this.chkVirtualControl.Location = new Point(12, 47);
      this.chkVirtualControl.Name = "chkVirtualControl";
      this.chkVirtualControl.Size = new Size(320, 16);
      this.chkVirtualControl.TabIndex = 2;
      this.chkVirtualControl.Text = "疑似コントロールを使用する高速化（ボタン等）(VirtualControl)";
      this.chkVirtualControl.UseVisualStyleBackColor = true;
      this.chkInputMode.AutoSize = true;
      this.chkInputMode.Location = new Point(12, 25);
      this.chkInputMode.Name = "chkInputMode";
      this.chkInputMode.Size = new Size(237, 16);
      this.chkInputMode.TabIndex = 1;
      this.chkInputMode.Text = "選択時にコントロールを表示する（inputMode)";
      this.chkInputMode.UseVisualStyleBackColor = true;
      this.chkSelectionMode.AutoSize = true;
      this.chkSelectionMode.Location = new Point(12, 3);
      this.chkSelectionMode.Name = "chkSelectionMode";
      this.chkSelectionMode.Size = new Size(242, 16);
      this.chkSelectionMode.TabIndex = 0;
      this.chkSelectionMode.Text = "カーソル選択を行選択にする（selectionMode)";
      this.chkSelectionMode.UseVisualStyleBackColor = true;
      this.txtFixedColum.Location = new Point(702, 44);
      this.txtFixedColum.Name = "txtFixedColum";
      this.txtFixedColum.Size = new Size(30, 19);
      this.txtFixedColum.TabIndex = 12;
      this.label7.AutoSize = true;
      this.label7.Location = new Point(666, 48);
      this.label7.Name = "label7";
      this.label7.Size = new Size(35, 12);
      this.label7.TabIndex = 8;
      this.label7.Text = "左から";
      this.label8.AutoSize = true;
      this.label8.Location = new Point(738, 48);
      this.label8.Name = "label8";
      this.label8.Size = new Size(223, 12);
      this.label8.TabIndex = 10;
      this.label8.Text = "カラムを固定しスクロールしない(FixedColumn)";
      this.tabPage2.Controls.Add(this.groupBox2);
      this.tabPage2.Controls.Add(this.groupBox1);
      this.tabPage2.Controls.Add(this.chkGradation);
      this.tabPage2.Location = new Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Size = new Size(985, 147);
      this.tabPage2.TabIndex = 4;
      this.tabPage2.Text = "表示";
      this.tabPage2.UseVisualStyleBackColor = true;
      this.groupBox2.Controls.Add(this.chkRowColorBlend);
      this.groupBox2.Controls.Add(this.txtMarkBackColor);
      this.groupBox2.Controls.Add(this.label24);
      this.groupBox2.Controls.Add(this.chkSelectBorder);
      this.groupBox2.Controls.Add(this.txtCursorBorderColor);
      this.groupBox2.Controls.Add(this.txtCellBackColor);
      this.groupBox2.Controls.Add(this.txtSelectBackColor);
      this.groupBox2.Controls.Add(this.txtGridBackColor2);
      this.groupBox2.Controls.Add(this.txtGridBackColor1);
      this.groupBox2.Controls.Add(this.label23);
      this.groupBox2.Controls.Add(this.label19);
      this.groupBox2.Controls.Add(this.label22);
      this.groupBox2.Controls.Add(this.label20);
      this.groupBox2.Controls.Add(this.label21);
      this.groupBox2.Location = new Point(285, 14);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new Size(501, 122);
      this.groupBox2.TabIndex = 2;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "アイテム";
      this.chkRowColorBlend.AutoSize = true;
      this.chkRowColorBlend.Location = new Point(256, 56);
      this.chkRowColorBlend.Name = "chkRowColorBlend";
      this.chkRowColorBlend.Size = new Size(238, 16);
      this.chkRowColorBlend.TabIndex = 14;
      this.chkRowColorBlend.Text = "選択色と背景色でブレンド('RowColorBlend)";
      this.chkRowColorBlend.UseVisualStyleBackColor = true;
      this.chkRowColorBlend.CheckedChanged += new EventHandler(this.chkRowColorBlend_CheckedChanged);
      this.txtMarkBackColor.Location = new Point(392, 12);
      this.txtMarkBackColor.Name = "txtMarkBackColor";
      this.txtMarkBackColor.ReadOnly = true;
      this.txtMarkBackColor.Size = new Size(43, 19);
      this.txtMarkBackColor.TabIndex = 13;
      this.txtMarkBackColor.Click += new EventHandler(this.ColorChange);
      this.label24.AutoSize = true;
      this.label24.Location = new Point(256, 15);
      this.label24.Name = "label24";
      this.label24.Size = new Size(130, 12);
      this.label24.TabIndex = 12;
      this.label24.Text = "マーク色(MarkBackColor)";
      this.chkSelectBorder.AutoSize = true;
      this.chkSelectBorder.Location = new Point(256, 101);
      this.chkSelectBorder.Name = "chkSelectBorder";
      this.chkSelectBorder.Size = new Size(186, 16);
      this.chkSelectBorder.TabIndex = 3;
      this.chkSelectBorder.Text = "ボーダーライン表示(selectBorder)";
      this.chkSelectBorder.UseVisualStyleBackColor = true;
      this.chkSelectBorder.CheckedChanged += new EventHandler(this.chkSelectBorder_CheckedChanged);
      this.txtCursorBorderColor.Location = new Point(207, 98);
      this.txtCursorBorderColor.Name = "txtCursorBorderColor";
      this.txtCursorBorderColor.ReadOnly = true;
      this.txtCursorBorderColor.Size = new Size(43, 19);
      this.txtCursorBorderColor.TabIndex = 11;
      this.txtCursorBorderColor.Click += new EventHandler(this.ColorChange);
      this.txtCellBackColor.Location = new Point(207, 76);
      this.txtCellBackColor.Name = "txtCellBackColor";
      this.txtCellBackColor.ReadOnly = true;
      this.txtCellBackColor.Size = new Size(43, 19);
      this.txtCellBackColor.TabIndex = 10;
      this.txtCellBackColor.Click += new EventHandler(this.ColorChange);
      this.txtSelectBackColor.Location = new Point(207, 54);
      this.txtSelectBackColor.Name = "txtSelectBackColor";
      this.txtSelectBackColor.ReadOnly = true;
      this.txtSelectBackColor.Size = new Size(43, 19);
      this.txtSelectBackColor.TabIndex = 9;
      this.txtSelectBackColor.Click += new EventHandler(this.ColorChange);
      this.txtGridBackColor2.Location = new Point(207, 33);
      this.txtGridBackColor2.Name = "txtGridBackColor2";
      this.txtGridBackColor2.ReadOnly = true;
      this.txtGridBackColor2.Size = new Size(43, 19);
      this.txtGridBackColor2.TabIndex = 8;
      this.txtGridBackColor2.Click += new EventHandler(this.ColorChange);
      this.txtGridBackColor1.Location = new Point(207, 12);
      this.txtGridBackColor1.Name = "txtGridBackColor1";
      this.txtGridBackColor1.ReadOnly = true;
      this.txtGridBackColor1.Size = new Size(43, 19);
      this.txtGridBackColor1.TabIndex = 3;
      this.txtGridBackColor1.Click += new EventHandler(this.ColorChange);
      this.label23.AutoSize = true;
      this.label23.Location = new Point(16, 102);
      this.label23.Name = "label23";
      this.label23.Size = new Size(185, 12);
      this.label23.TabIndex = 7;
      this.label23.Text = "カーソルボーダー(CursorBorderColor)";
      this.label19.AutoSize = true;
      this.label19.Location = new Point(16, 15);
      this.label19.Name = "label19";
      this.label19.Size = new Size(149, 12);
      this.label19.TabIndex = 3;
      this.label19.Text = "行背景色１(GridBackColor1)";
      this.label22.AutoSize = true;
      this.label22.Location = new Point(16, 80);
      this.label22.Name = "label22";
      this.label22.Size = new Size(142, 12);
      this.label22.TabIndex = 6;
      this.label22.Text = "セル選択色(CellBackColor)";
      this.label20.AutoSize = true;
      this.label20.Location = new Point(16, 36);
      this.label20.Name = "label20";
      this.label20.Size = new Size(149, 12);
      this.label20.TabIndex = 4;
      this.label20.Text = "行背景色２(GridBackColor2)";
      this.label21.AutoSize = true;
      this.label21.Location = new Point(16, 58);
      this.label21.Name = "label21";
      this.label21.Size = new Size(146, 12);
      this.label21.TabIndex = 5;
      this.label21.Text = "行選択色(SelectBackColor)";
      this.groupBox1.Controls.Add(this.txtHeadForeColor);
      this.groupBox1.Controls.Add(this.txtHeadBackLightColor);
      this.groupBox1.Controls.Add(this.txtHeadBackColor);
      this.groupBox1.Controls.Add(this.txtHeadBackDarkColor);
      this.groupBox1.Controls.Add(this.label18);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.label16);
      this.groupBox1.Location = new Point(3, 36);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new Size(239, 100);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "ヘッダー";
      this.groupBox1.Enter += new EventHandler(this.groupBox1_Enter);
      this.txtHeadForeColor.Location = new Point(183, 76);
      this.txtHeadForeColor.Name = "txtHeadForeColor";
      this.txtHeadForeColor.ReadOnly = true;
      this.txtHeadForeColor.Size = new Size(43, 19);
      this.txtHeadForeColor.TabIndex = 8;
      this.txtHeadForeColor.Click += new EventHandler(this.ColorChange);
      this.txtHeadBackLightColor.Location = new Point(183, 54);
      this.txtHeadBackLightColor.Name = "txtHeadBackLightColor";
      this.txtHeadBackLightColor.ReadOnly = true;
      this.txtHeadBackLightColor.Size = new Size(43, 19);
      this.txtHeadBackLightColor.TabIndex = 7;
      this.txtHeadBackLightColor.Click += new EventHandler(this.ColorChange);
      this.txtHeadBackColor.Location = new Point(183, 32);
      this.txtHeadBackColor.Name = "txtHeadBackColor";
      this.txtHeadBackColor.ReadOnly = true;
      this.txtHeadBackColor.Size = new Size(43, 19);
      this.txtHeadBackColor.TabIndex = 6;
      this.txtHeadBackColor.Click += new EventHandler(this.ColorChange);
      this.txtHeadBackDarkColor.Location = new Point(183, 11);
      this.txtHeadBackDarkColor.Name = "txtHeadBackDarkColor";
      this.txtHeadBackDarkColor.ReadOnly = true;
      this.txtHeadBackDarkColor.Size = new Size(43, 19);
      this.txtHeadBackDarkColor.TabIndex = 2;
      this.txtHeadBackDarkColor.Click += new EventHandler(this.ColorChange);
      this.label18.AutoSize = true;
      this.label18.Location = new Point(15, 80);
      this.label18.Name = "label18";
      this.label18.Size = new Size(113, 12);
      this.label18.TabIndex = 5;
      this.label18.Text = "前景(HeadForeColor)";
      this.label5.AutoSize = true;
      this.label5.Location = new Point(15, 15);
      this.label5.Name = "label5";
      this.label5.Size = new Size(164, 12);
      this.label5.TabIndex = 2;
      this.label5.Text = "背景（暗）(HeadBackDarkColor)";
      this.label6.AutoSize = true;
      this.label6.Location = new Point(15, 36);
      this.label6.Name = "label6";
      this.label6.Size = new Size(116, 12);
      this.label6.TabIndex = 3;
      this.label6.Text = "背景(HeadBackColor)";
      this.label16.AutoSize = true;
      this.label16.Location = new Point(15, 58);
      this.label16.Name = "label16";
      this.label16.Size = new Size(161, 12);
      this.label16.TabIndex = 4;
      this.label16.Text = "背景（明）HeadBackLightColor)";
      this.chkGradation.AutoSize = true;
      this.chkGradation.Location = new Point(3, 14);
      this.chkGradation.Name = "chkGradation";
      this.chkGradation.Size = new Size(226, 16);
      this.chkGradation.TabIndex = 0;
      this.chkGradation.Text = "ヘッダーにグラデーションをかける(Gradation)";
      this.chkGradation.UseVisualStyleBackColor = true;
      this.chkGradation.CheckedChanged += new EventHandler(this.chkGradation_CheckedChanged);
      this.tabPage4.Controls.Add(this.label12);
      this.tabPage4.Controls.Add(this.label11);
      this.tabPage4.Controls.Add(this.label10);
      this.tabPage4.Controls.Add(this.label9);
      this.tabPage4.Location = new Point(4, 22);
      this.tabPage4.Name = "tabPage4";
      this.tabPage4.Size = new Size(985, 147);
      this.tabPage4.TabIndex = 3;
      this.tabPage4.Text = "説明";
      this.tabPage4.UseVisualStyleBackColor = true;
      this.label12.AutoSize = true;
      this.label12.Location = new Point(727, 11);
      this.label12.Name = "label12";
      this.label12.Size = new Size(208, 132);
      this.label12.TabIndex = 3;
      this.label12.Text = componentResourceManager.GetString("label12.Text");
      this.label11.AutoSize = true;
      this.label11.Location = new Point(496, 11);
      this.label11.Name = "label11";
      this.label11.Size = new Size(204, 120);
      this.label11.TabIndex = 2;
      this.label11.Text = "★初期データの投入\r\n\r\nDataSetプロパティへDataSetを設定すると\r\n１ライン＝一行として取り込みます。\r\n\r\nDataSetのフィールド順でグリッドへ反映\r\nされます。（上記番号順）\r\n\r\nグリッドの項目以上のフィールドを隠しフィー\r\nルドとして使用することが出来ます";
      this.label10.AutoSize = true;
      this.label10.Location = new Point(238, 11);
      this.label10.Name = "label10";
      this.label10.Size = new Size(239, 72);
      this.label10.TabIndex = 1;
      this.label10.Text = "★データの取り扱いについて\r\n\r\nGetValueで設定、SetValueで値を取り出します。\r\nDataSetから直接取り出してもかまいません。\r\n\r\n現在位置はActiveCell.X or Y で取得出来ます。";
      this.label9.AutoSize = true;
      this.label9.Location = new Point(3, 11);
      this.label9.Name = "label9";
      this.label9.Size = new Size(210, 96);
      this.label9.TabIndex = 0;
      this.label9.Text = "★PageModeについて\r\n\r\nPagingModeプロパティにて、ページ単位での\r\n処理を行います\r\n\r\nPageMaxLineは、１ページでの最大行数\r\nPageプロパティにページ番号を指定すると\r\nそのページを表示します";
      this.cmsMenu.Items.AddRange(new ToolStripItem[12]{this.右に結合ToolStripMenuItem, this.下に結合ToolStripMenuItem, this.結合解除ToolStripMenuItem, this.toolStripMenuItem3, this.配置ToolStripMenuItem, this.コントロールToolStripMenuItem, this.toolStripMenuItem1, this.行追加ToolStripMenuItem, this.カラム追加ToolStripMenuItem, this.toolStripMenuItem2, this.行削除ToolStripMenuItem, this.カラム削除ToolStripMenuItem});
      this.cmsMenu.Name = "cmsMenu";
      this.cmsMenu.Size = new Size(149, 220);
      this.右に結合ToolStripMenuItem.Name = "右に結合ToolStripMenuItem";
      this.右に結合ToolStripMenuItem.Size = new Size(148, 22);
      this.右に結合ToolStripMenuItem.Text = "右に結合";
      this.右に結合ToolStripMenuItem.Click += new EventHandler(this.btnRKetu_Click);
      this.下に結合ToolStripMenuItem.Name = "下に結合ToolStripMenuItem";
      this.下に結合ToolStripMenuItem.Size = new Size(148, 22);
      this.下に結合ToolStripMenuItem.Text = "下に結合";
      this.下に結合ToolStripMenuItem.Click += new EventHandler(this.btnDKetu_Click);
      this.結合解除ToolStripMenuItem.Name = "結合解除ToolStripMenuItem";
      this.結合解除ToolStripMenuItem.Size = new Size(148, 22);
      this.結合解除ToolStripMenuItem.Text = "結合解除";
      this.結合解除ToolStripMenuItem.Click += new EventHandler(this.btnFree_Click);
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new Size(145, 6);
      this.配置ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[3]{this.左寄せToolStripMenuItem, this.中央寄せToolStripMenuItem, this.右寄せToolStripMenuItem});
      this.配置ToolStripMenuItem.Name = "配置ToolStripMenuItem";
      this.配置ToolStripMenuItem.Size = new Size(148, 22);
      this.配置ToolStripMenuItem.Text = "配置";
      this.左寄せToolStripMenuItem.Name = "左寄せToolStripMenuItem";
      this.左寄せToolStripMenuItem.Size = new Size(124, 22);
      this.左寄せToolStripMenuItem.Tag = "0";
      this.左寄せToolStripMenuItem.Text = "左寄せ";
      this.左寄せToolStripMenuItem.Click += new EventHandler(this.左寄せToolStripMenuItem_Click);
      this.中央寄せToolStripMenuItem.Name = "中央寄せToolStripMenuItem";
      this.中央寄せToolStripMenuItem.Size = new Size(124, 22);
      this.中央寄せToolStripMenuItem.Tag = "1";
      this.中央寄せToolStripMenuItem.Text = "中央寄せ";
      this.中央寄せToolStripMenuItem.Click += new EventHandler(this.左寄せToolStripMenuItem_Click);
      this.右寄せToolStripMenuItem.Name = "右寄せToolStripMenuItem";
      this.右寄せToolStripMenuItem.Size = new Size(124, 22);
      this.右寄せToolStripMenuItem.Tag = "2";
      this.右寄せToolStripMenuItem.Text = "右寄せ";
      this.右寄せToolStripMenuItem.Click += new EventHandler(this.左寄せToolStripMenuItem_Click);
      this.コントロールToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[9]{this.無しToolStripMenuItem, this.textBoxToolStripMenuItem, this.数値TextBoxToolStripMenuItem, this.数値カンマ付TextBoxToolStripMenuItem, this.checkBoxToolStripMenuItem, this.comboBoxToolStripMenuItem, this.dateTimeToolStripMenuItem, this.progressBarToolStripMenuItem, this.buttonToolStripMenuItem});
      this.コントロールToolStripMenuItem.Name = "コントロールToolStripMenuItem";
      this.コントロールToolStripMenuItem.Size = new Size(148, 22);
      this.コントロールToolStripMenuItem.Text = "コントロール";
      this.無しToolStripMenuItem.Name = "無しToolStripMenuItem";
      this.無しToolStripMenuItem.Size = new Size(196, 22);
      this.無しToolStripMenuItem.Text = "無し";
      this.無しToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.textBoxToolStripMenuItem.Name = "textBoxToolStripMenuItem";
      this.textBoxToolStripMenuItem.Size = new Size(196, 22);
      this.textBoxToolStripMenuItem.Text = "TextBox";
      this.textBoxToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.数値TextBoxToolStripMenuItem.Name = "数値TextBoxToolStripMenuItem";
      this.数値TextBoxToolStripMenuItem.Size = new Size(196, 22);
      this.数値TextBoxToolStripMenuItem.Text = "数値TextBox";
      this.数値TextBoxToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.数値カンマ付TextBoxToolStripMenuItem.Name = "数値カンマ付TextBoxToolStripMenuItem";
      this.数値カンマ付TextBoxToolStripMenuItem.Size = new Size(196, 22);
      this.数値カンマ付TextBoxToolStripMenuItem.Text = "数値カンマ付TextBox";
      this.数値カンマ付TextBoxToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.checkBoxToolStripMenuItem.Name = "checkBoxToolStripMenuItem";
      this.checkBoxToolStripMenuItem.Size = new Size(196, 22);
      this.checkBoxToolStripMenuItem.Text = "CheckBox";
      this.checkBoxToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.comboBoxToolStripMenuItem.Name = "comboBoxToolStripMenuItem";
      this.comboBoxToolStripMenuItem.Size = new Size(196, 22);
      this.comboBoxToolStripMenuItem.Text = "ComboBox";
      this.comboBoxToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.dateTimeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[6]{this.yyyyMMddToolStripMenuItem, this.yyyyMMddToolStripMenuItem1, this.yyyy年MM月dd日ToolStripMenuItem, this.yyyyMMddHHmmssToolStripMenuItem, this.yyyyMMddHHmmssToolStripMenuItem1, this.yyyy年MM月dd日HH時MM分ss秒ToolStripMenuItem});
      this.dateTimeToolStripMenuItem.Name = "dateTimeToolStripMenuItem";
      this.dateTimeToolStripMenuItem.Size = new Size(196, 22);
      this.dateTimeToolStripMenuItem.Text = "DateTime";
      this.yyyyMMddToolStripMenuItem.Name = "yyyyMMddToolStripMenuItem";
      this.yyyyMMddToolStripMenuItem.Size = new Size(268, 22);
      this.yyyyMMddToolStripMenuItem.Text = "yyyy/MM/dd";
      this.yyyyMMddToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.yyyyMMddToolStripMenuItem1.Name = "yyyyMMddToolStripMenuItem1";
      this.yyyyMMddToolStripMenuItem1.Size = new Size(268, 22);
      this.yyyyMMddToolStripMenuItem1.Text = "yyyy-MM-dd";
      this.yyyyMMddToolStripMenuItem1.Click += new EventHandler(this.ContextControlClick);
      this.yyyy年MM月dd日ToolStripMenuItem.Name = "yyyy年MM月dd日ToolStripMenuItem";
      this.yyyy年MM月dd日ToolStripMenuItem.Size = new Size(268, 22);
      this.yyyy年MM月dd日ToolStripMenuItem.Text = "yyyy年MM月dd日";
      this.yyyy年MM月dd日ToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.yyyyMMddHHmmssToolStripMenuItem.Name = "yyyyMMddHHmmssToolStripMenuItem";
      this.yyyyMMddHHmmssToolStripMenuItem.Size = new Size(268, 22);
      this.yyyyMMddHHmmssToolStripMenuItem.Text = "yyyy/MM/dd HH:mm:ss";
      this.yyyyMMddHHmmssToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.yyyyMMddHHmmssToolStripMenuItem1.Name = "yyyyMMddHHmmssToolStripMenuItem1";
      this.yyyyMMddHHmmssToolStripMenuItem1.Size = new Size(268, 22);
      this.yyyyMMddHHmmssToolStripMenuItem1.Text = "yyyy-MM-dd HH:mm:ss";
      this.yyyyMMddHHmmssToolStripMenuItem1.Click += new EventHandler(this.ContextControlClick);
      this.yyyy年MM月dd日HH時MM分ss秒ToolStripMenuItem.Name = "yyyy年MM月dd日HH時MM分ss秒ToolStripMenuItem";
      this.yyyy年MM月dd日HH時MM分ss秒ToolStripMenuItem.Size = new Size(268, 22);
      this.yyyy年MM月dd日HH時MM分ss秒ToolStripMenuItem.Text = "yyyy年MM月dd日 HH時mm分ss秒";
      this.yyyy年MM月dd日HH時MM分ss秒ToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.progressBarToolStripMenuItem.Name = "progressBarToolStripMenuItem";
      this.progressBarToolStripMenuItem.Size = new Size(196, 22);
      this.progressBarToolStripMenuItem.Text = "ProgressBar";
      this.progressBarToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.buttonToolStripMenuItem.Name = "buttonToolStripMenuItem";
      this.buttonToolStripMenuItem.Size = new Size(196, 22);
      this.buttonToolStripMenuItem.Text = "Button";
      this.buttonToolStripMenuItem.Click += new EventHandler(this.ContextControlClick);
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new Size(145, 6);
      this.行追加ToolStripMenuItem.Name = "行追加ToolStripMenuItem";
      this.行追加ToolStripMenuItem.Size = new Size(148, 22);
      this.行追加ToolStripMenuItem.Text = "行追加";
      this.行追加ToolStripMenuItem.Click += new EventHandler(this.行追加ToolStripMenuItem_Click);
      this.カラム追加ToolStripMenuItem.Name = "カラム追加ToolStripMenuItem";
      this.カラム追加ToolStripMenuItem.Size = new Size(148, 22);
      this.カラム追加ToolStripMenuItem.Text = "カラム追加";
      this.カラム追加ToolStripMenuItem.Click += new EventHandler(this.カラム追加ToolStripMenuItem_Click);
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new Size(145, 6);
      this.行削除ToolStripMenuItem.Name = "行削除ToolStripMenuItem";
      this.行削除ToolStripMenuItem.Size = new Size(148, 22);
      this.行削除ToolStripMenuItem.Text = "行削除";
      this.行削除ToolStripMenuItem.Click += new EventHandler(this.行削除ToolStripMenuItem_Click);
      this.カラム削除ToolStripMenuItem.Name = "カラム削除ToolStripMenuItem";
      this.カラム削除ToolStripMenuItem.Size = new Size(148, 22);
      this.カラム削除ToolStripMenuItem.Text = "カラム削除";
      this.カラム削除ToolStripMenuItem.Click += new EventHandler(this.カラム削除ToolStripMenuItem_Click);
      this.label17.AutoSize = true;
      this.label17.BackColor = Color.RoyalBlue;
      this.label17.BorderStyle = BorderStyle.FixedSingle;
      this.label17.ForeColor = Color.LightYellow;
      this.label17.Location = new Point(15, 9);
      this.label17.Name = "label17";
      this.label17.Size = new Size(163, 14);
      this.label17.TabIndex = 23;
      this.label17.Text = "編集用（右クリックから各種設定）";
      this.cmsHMenu.Items.AddRange(new ToolStripItem[3]{this.右に結合ToolStripMenuItem1, this.下に結合ToolStripMenuItem1, this.結合解除ToolStripMenuItem1});
      this.cmsHMenu.Name = "cmsHMenu";
      this.cmsHMenu.Size = new Size(197, 70);
      this.右に結合ToolStripMenuItem1.Name = "右に結合ToolStripMenuItem1";
      this.右に結合ToolStripMenuItem1.Size = new Size(196, 22);
      this.右に結合ToolStripMenuItem1.Text = "右に結合（ヘッダー）";
      this.右に結合ToolStripMenuItem1.Click += new EventHandler(this.btnRKetu_Click);
      this.下に結合ToolStripMenuItem1.Name = "下に結合ToolStripMenuItem1";
      this.下に結合ToolStripMenuItem1.Size = new Size(196, 22);
      this.下に結合ToolStripMenuItem1.Text = "下に結合（ヘッダー）";
      this.下に結合ToolStripMenuItem1.Click += new EventHandler(this.btnDKetu_Click);
      this.結合解除ToolStripMenuItem1.Name = "結合解除ToolStripMenuItem1";
      this.結合解除ToolStripMenuItem1.Size = new Size(196, 22);
      this.結合解除ToolStripMenuItem1.Text = "結合解除（ヘッダー）";
      this.結合解除ToolStripMenuItem1.Click += new EventHandler(this.btnFree_Click);
      this.easyGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.easyGrid1.BackColorUse = true;
      this.easyGrid1.BoostMode = false;
      this.easyGrid1.BorderStyle = BorderStyle.FixedSingle;
      this.easyGrid1.CellBackColor = Color.LightSteelBlue;
      this.easyGrid1.columnsString = "";
      this.easyGrid1.controlString = "";
      this.easyGrid1.CursorBorderColor = Color.Blue;
      this.easyGrid1.CursorVisible = true;
      easyColumnsSet.AllString = componentResourceManager.GetString("easyColumnsSet1.AllString");
      easyColumnsSet.CellBackColor = "LightSteelBlue";
      easyColumnsSet.ColumnsMoveWidth = 10;
      easyColumnsSet.ColumnsString = "";
      easyColumnsSet.ControlString = "";
      easyColumnsSet.ControlWidth = 993;
      easyColumnsSet.CursorBorderColor = "Blue";
      easyColumnsSet.FixedColumn = "0";
      easyColumnsSet.Gradation = false;
      easyColumnsSet.GridBackColor1 = "LightYellow";
      easyColumnsSet.GridBackColor2 = "MintCream";
      easyColumnsSet.HeadBackColor = "ButtonFace";
      easyColumnsSet.HeadBackDarkColor = "ButtonShadow";
      easyColumnsSet.HeadBackLightColor = "ButtonHighlight";
      easyColumnsSet.HeaderColumnsString = "";
      easyColumnsSet.HeaderReverse = true;
      easyColumnsSet.HeaderSizeMove = true;
      easyColumnsSet.HeaderSort = false;
      easyColumnsSet.HeaderString = "";
      easyColumnsSet.HeaderVisible = true;
      easyColumnsSet.HeadForeColor = "MenuText";
      easyColumnsSet.HScrollBarVisible = true;
      easyColumnsSet.InputMode = true;
      easyColumnsSet.MarkBackColor = "IndianRed";
      easyColumnsSet.MultiSelect = false;
      easyColumnsSet.RowColorBlend = false;
      easyColumnsSet.ScrollBarVisible = true;
      easyColumnsSet.SelectBackColor = "LightSteelBlue";
      easyColumnsSet.SelectBorder = true;
      easyColumnsSet.SelectionMode = false;
      easyColumnsSet.TextAlignString = "";
      easyColumnsSet.VirtualControl = false;
      easyColumnsSet.VisibleToolTip = false;
      easyColumnsSet.WordWrap = true;
      this.easyGrid1.DesignSetting = easyColumnsSet;
      this.easyGrid1.DrawDisable = false;
      this.easyGrid1.FixedColumns = 0;
      this.easyGrid1.Gradation = false;
      this.easyGrid1.gridBackColor1 = Color.LightYellow;
      this.easyGrid1.gridBackColor2 = Color.MintCream;
      this.easyGrid1.GridLine = true;
      this.easyGrid1.Group = "";
      this.easyGrid1.HeadBackColor = SystemColors.ButtonFace;
      this.easyGrid1.HeadBackDarkColor = SystemColors.ButtonShadow;
      this.easyGrid1.HeadBackLightColor = SystemColors.ButtonHighlight;
      this.easyGrid1.headerColumnsString = "";
      this.easyGrid1.headerDisplay = true;
      this.easyGrid1.headerReverse = true;
      this.easyGrid1.HeaderSizeMove = true;
      this.easyGrid1.headerSort = false;
      this.easyGrid1.headerString = "";
      this.easyGrid1.HeaderVisible = true;
      this.easyGrid1.HeadForeColor = SystemColors.MenuText;
      this.easyGrid1.HscrollBarVisible = true;
      this.easyGrid1.inputMode = INPUT_MODE.iReal;
      this.easyGrid1.lineHeight = 25;
      this.easyGrid1.Location = new Point(15, 26);
      this.easyGrid1.MarkBackColor = Color.IndianRed;
      this.easyGrid1.multiSelect = false;
      this.easyGrid1.Name = "easyGrid1";
      this.easyGrid1.NoClearDraw = false;
      this.easyGrid1.Page = 1;
      this.easyGrid1.PageCount = 0;
      this.easyGrid1.PageMaxLine = 100;
      this.easyGrid1.PagingMode = false;
      this.easyGrid1.RowColorBlend = false;
      this.easyGrid1.ScrollHorizonPosition = 0;
      this.easyGrid1.scrollPos = 0;
      this.easyGrid1.ScrollVerticalPosition = 0;
      this.easyGrid1.SelectBackColor = Color.LightSteelBlue;
      this.easyGrid1.selectBorder = true;
      this.easyGrid1.selectionMode = SELECTION_MODE.sCell;
      this.easyGrid1.Size = new Size(993, 362);
      this.easyGrid1.TabIndex = 0;
      this.easyGrid1.textAlignString = "";
      this.easyGrid1.TextBoxTabLength = 8;
      this.easyGrid1.TextBoxTransParent = false;
      this.easyGrid1.VirtualControl = false;
      this.easyGrid1.VirtualModeNoEditView = false;
      this.easyGrid1.VisibleToolTip = false;
      this.easyGrid1.HeaderColumnsWidthChange += new EventHandler(this.easyGrid1_HeaderColumnsWidthChange);
      this.easyGrid1.MouseUp += new MouseEventHandler(this.easyGrid1_MouseUp);
      this.easyGrid1.item_Click += new ItemEventHandler(this.easyGrid1_item_Click);
      this.easyGrid1.MouseDown += new MouseEventHandler(this.easyGrid1_MouseDown);
      this.easyGrid1.header_Click += new ItemEventHandler(this.easyGrid1_header_Click);
      this.AutoScaleDimensions = new SizeF(6f, 12f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(1016, 604);
      this.Controls.Add(this.label17);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.easyGrid1);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "easyColumnsSetDesigner";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "easyColumnsSetDesigner";
      this.Load += new EventHandler(this.easyColumnsSetDesigner_Load);
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.tabPage1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.tabPage3.ResumeLayout(false);
      this.tabPage3.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.tabPage2.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.tabPage4.ResumeLayout(false);
      this.tabPage4.PerformLayout();
      this.cmsMenu.ResumeLayout(false);
      this.cmsHMenu.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
