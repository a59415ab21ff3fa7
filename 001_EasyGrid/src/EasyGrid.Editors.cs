/*
 * Builds, places and fills the editor controls that the grid lays over its painted cells, and
 * paints check boxes straight onto a device context when the grid is virtual or in design mode.
 * Each text box, combo box or check box is cached in _gData.ctrlObj under a screen key of
 * "col,row", or under "vir" for the one shared virtual editor. It is created once with its event
 * handlers wired, then moved to the cell's itemPoint geometry and refilled from getValue on every
 * call, with its Tag set to "dataRow,col". Markers inside a cell value such as #READONLY,
 * #NOVISIBLE, #1 and #2 switch editability, visibility and check state. The rest of the file
 * routes Tab, Return and Shift keys, sets the event-suppression flags, paints the scroll bar
 * backgrounds, releases work bitmaps and defers the first redraw until after load.
 */
namespace EasyGrid {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using WindowsAPI;

    public partial class EasyGrid : UserControl {

        /// <summary>
        /// Places the text box editor for screen cell (row, col) and loads its text. The vertical
        /// scroll position comes from FixedVirVScrPos when that is zero or more, otherwise from
        /// vscrBar. The data row is row minus one when the header is shown, plus that position. The
        /// method runs whether the box is new or cached: creation and handler wiring happen once,
        /// while placement, text and read-only state are reapplied on every call.
        /// </summary>
        private void makeTextBox(int row, int col, bool typeVirtual) {
            try {
                int scrollPos = (this.FixedVirVScrPos >= 0) ? this.FixedVirVScrPos : this.vscrBar.Value;
                if (this.DesignMode) {
                    return;
                }
                // The key is the column digits and the row digits with a comma between them, so
                // col 1 row 12 ("1,12") and col 11 row 2 ("11,2") each get their own control.
                string key = col.ToString() + "," + row.ToString();
                // Each screen row moves down by columnsList.Count times lineHeight pixels, for
                // example itemPoint top 4, two entries in columnsList, lineHeight 20 and row 3
                // give 4 + 3*2*20 = 124.
                int top = this._gData.itemPoint[col].top + ((row * this._gData.columnsList.Count) * this._gData.lineHeight);
                // In virtual mode every cell shares the single "vir" entry, so one text box is
                // moved from cell to cell instead of one box per cell.
                if (typeVirtual) {
                    key = "vir";
                }
                // Handlers are attached only when the box is created, so placing the cached box
                // again does not attach a second set.
                if (this._gData.ctrlObj[key] == null) {
                    this._gData.ctrlObj[key] = new TextBox();
                    ((TextBox)this._gData.ctrlObj[key]).GotFocus += new EventHandler(this.EasyGrid_Enter);
                    ((TextBox)this._gData.ctrlObj[key]).Click += new EventHandler(this.EasyGrid_Click);
                    ((TextBox)this._gData.ctrlObj[key]).LostFocus += new EventHandler(this.EasyGrid_Leave);
                    ((TextBox)this._gData.ctrlObj[key]).KeyDown += new KeyEventHandler(this.EasyGrid_TextBoxKeyDown);
                    ((TextBox)this._gData.ctrlObj[key]).PreviewKeyDown += new PreviewKeyDownEventHandler(this.EasyGridSub_PreviewKeyDown);
                    ((TextBox)this._gData.ctrlObj[key]).KeyUp += new KeyEventHandler(this.EasyGridSub_KeyUp);
                    // The shared virtual box gets EasyGrid_VirtualKeyDown in place of
                    // EasyGrid_KeyDown unless ControlMoveOnly or VirtualModeNoEditView is set.
                    // EasyGrid_TextBoxKeyDown is attached in both cases.
                    if ((typeVirtual && !this._gData.ControlMoveOnly) && !this._gData.VirtualModeNoEditView) {
                        ((TextBox)this._gData.ctrlObj[key]).KeyDown += new KeyEventHandler(this.EasyGrid_VirtualKeyDown);
                    } else {
                        ((TextBox)this._gData.ctrlObj[key]).KeyDown += new KeyEventHandler(this.EasyGrid_KeyDown);
                    }
                    ((TextBox)this._gData.ctrlObj[key]).Validating += new CancelEventHandler(this.EasyGrid_Validating);
                    ((TextBox)this._gData.ctrlObj[key]).KeyPress += new KeyPressEventHandler(this.EasyGrid_TextBoxKeyPress);
                    ((TextBox)this._gData.ctrlObj[key]).TextChanged += new EventHandler(this.EasyGrid_TextBoxTextChanged);
                    ((TextBox)this._gData.ctrlObj[key]).AcceptsTab = true;
                    ((TextBox)this._gData.ctrlObj[key]).TabStop = false;
                    // Per-column setting: any entry other than "false" in any letter case keeps
                    // Multiline on. A null array or a column past its end also gives a multiline
                    // box.
                    if ((this._gData.textNoMultiLineString != null) && (this._gData.textNoMultiLineString.Length > col)) {
                        ((TextBox)this._gData.ctrlObj[key]).Multiline = this._gData.textNoMultiLineString[col].ToUpper() != "FALSE";
                    } else {
                        ((TextBox)this._gData.ctrlObj[key]).Multiline = true;
                    }
                    // A column with its own font gets a box whose height is the measured height of
                    // "A" in that font, with a layout width of 1000, plus 6 pixels. A measured
                    // 15.6 becomes 15, so the box is 21 high.
                    if (this._gData.ItemFont.Contains(col)) {
                        ((TextBox)this._gData.ctrlObj[key]).Font = (Font)this._gData.ItemFont[col];
                        Graphics graphics = base.CreateGraphics();
                        StringFormat format = new StringFormat();
                        SizeF size = graphics.MeasureString("A", (Font)this._gData.ItemFont[col], 0x3e8, format);
                        ((TextBox)this._gData.ctrlObj[key]).Height = ((int)size.Height) + 6;
                    } else {
                        ((TextBox)this._gData.ctrlObj[key]).Font = this.Font;
                    }
                    // This block runs after the font choice above, so when TextBoxTransparent is
                    // set its font and colors replace any per-column font.
                    if (this._gData.TextBoxTransparent) {
                        ((TextBox)this._gData.ctrlObj[key]).Font = new Font("ＭＳ ゴシック", this.Font.Size);
                        ((TextBox)this._gData.ctrlObj[key]).BackColor = this._gData.gridBackColor1;
                        ((TextBox)this._gData.ctrlObj[key]).ForeColor = this._gData.foreColor;
                        ((TextBox)this._gData.ctrlObj[key]).AcceptsTab = true;
                        ((TextBox)this._gData.ctrlObj[key]).Multiline = true;
                        // Reading Handle here makes sure the native edit window exists before the
                        // message is sent to it.
                        SendMessage(((TextBox)this._gData.ctrlObj[key]).Handle, 0xcb, 1, new int[] { 0x1f });
                    }
                    if (this._gData.item.Tables.Count > 0) {
                        // Screen rows past the last data row (plus one when the header row is
                        // shown) get no editor; the box, already set up for a row added later, is
                        // hidden and left unpositioned.
                        if ((row + scrollPos) >= (this._gData.item.Tables[0].Rows.Count + (this._gData.headerDisplay ? 1 : 0))) {
                            ((TextBox)this._gData.ctrlObj[key]).Visible = false;
                            return;
                        }
                    }
                } else {
                    // The screen key space is shared with combo boxes and check boxes, so a cell
                    // whose key already holds another kind of control is left untouched.
                    if (!(this._gData.ctrlObj[key] is TextBox)) {
                        return;
                    }
                    // Same bound as for a new box. With 10 data rows, the header shown and
                    // scrollPos 5, screen row 6 gives 11 >= 11, so the box is hidden.
                    if (this._gData.item.Tables.Count > 0) {
                        if ((row + scrollPos) >= (this._gData.item.Tables[0].Rows.Count + (this._gData.headerDisplay ? 1 : 0))) {
                            ((TextBox)this._gData.ctrlObj[key]).Visible = false;
                            return;
                        }
                    }
                }
                // Collects reasons to keep the box hidden; the last step shows the box only when
                // no reason was found.
                bool hidden = false;
                // Centers the box vertically in the cell with integer division: a cell height of
                // 24 and a box height of 21 add 1 to top.
                top += (this._gData.itemPoint[col].height - ((TextBox)this._gData.ctrlObj[key]).Height) / 2;
                // The box is inset one pixel from the cell's left edge and made two pixels
                // narrower than the column. Each property is written only when it differs, so a
                // refresh that changes nothing does not trigger a new layout.
                if (((TextBox)this._gData.ctrlObj[key]).Left != (this._gData.itemPoint[col].left + 1)) {
                    ((TextBox)this._gData.ctrlObj[key]).Left = this._gData.itemPoint[col].left + 1;
                }
                if (((TextBox)this._gData.ctrlObj[key]).Top != top) {
                    ((TextBox)this._gData.ctrlObj[key]).Top = top;
                }
                if (((TextBox)this._gData.ctrlObj[key]).Width != (this._gData.itemPoint[col].width - 2)) {
                    ((TextBox)this._gData.ctrlObj[key]).Width = this._gData.itemPoint[col].width - 2;
                }
                ((TextBox)this._gData.ctrlObj[key]).Tag = ((row - (this.headerDisplay ? 1 : 0)) + scrollPos).ToString() + "," + col.ToString();
                // The Tag set above holds the data row, not the screen row: screen row 3 with the
                // header shown and scrollPos 10 gives "12,col".
                string text = "";
                if (this.DesignMode) {
                    text = "Dummy";
                } else {
                    // The value read here is replaced by getValueExt two lines down.
                    // SearchTextExpand is still given the raw getValue text, not the displayed
                    // text.
                    text = this.getValue((row - (this.headerDisplay ? 1 : 0)) + scrollPos, col);
                    // Cleared before getValueExt so the #READONLY, #CELLCOLOR and #NOVISIBLE
                    // lookups below see no entries from a cell placed earlier. In design mode it
                    // is not cleared.
                    this._gData.dcTextDispControl.Clear();
                    text = this.getValueExt((row - (this.headerDisplay ? 1 : 0)) + scrollPos, col);
                    this.SearchTextExpand(this.getValue((row - (this.headerDisplay ? 1 : 0)) + scrollPos, col));
                }
                // ReadOnly is set on every call so a reused box drops the read-only state of the
                // cell it showed before.
                if (this._gData.dcTextDispControl.ContainsKey("#READONLY")) {
                    if (!((TextBox)this._gData.ctrlObj[key]).ReadOnly) {
                        ((TextBox)this._gData.ctrlObj[key]).ReadOnly = true;
                    }
                } else {
                    ((TextBox)this._gData.ctrlObj[key]).ReadOnly = false;
                }
                // The #CELLCOLOR entry is parsed by GetMacroParamsOne and GetColorCode. Without it
                // the box goes back to cellBackColorTextBox, which also resets any color left by
                // the previous cell.
                if (this._gData.dcTextDispControl.ContainsKey("#CELLCOLOR")) {
                    ((TextBox)this._gData.ctrlObj[key]).BackColor = this.GetColorCode(this.GetMacroParamsOne(this._gData.dcTextDispControl["#CELLCOLOR"]));
                } else {
                    ((TextBox)this._gData.ctrlObj[key]).BackColor = this._gData.cellBackColorTextBox;
                }
                // #NOVISIBLE hides the box but does not return, so its text, colors and placement
                // are still updated.
                if (this._gData.dcTextDispControl.ContainsKey("#NOVISIBLE")) {
                    if (((TextBox)this._gData.ctrlObj[key]).Visible) {
                        ((TextBox)this._gData.ctrlObj[key]).Visible = false;
                    }
                    hidden = true;
                }
                // Text is assigned only when it differs from the text already in the box.
                if (((TextBox)this._gData.ctrlObj[key]).Text != text) {
                    ((TextBox)this._gData.ctrlObj[key]).Text = text;
                }
                // Edit marks are matched as case-sensitive prefixes and applied after the markers.
                // A mark starting with "T" forces read-only with a silver background, overriding
                // #CELLCOLOR. A mark starting with "e" forces read-only and keeps the color.
                if (this._gData.itemPoint[col].editMark.IndexOf("T") == 0) {
                    ((TextBox)this._gData.ctrlObj[key]).ReadOnly = true;
                    ((TextBox)this._gData.ctrlObj[key]).BackColor = Color.Silver;
                } else if (this._gData.itemPoint[col].editMark.IndexOf("e") == 0) {
                    if (!((TextBox)this._gData.ctrlObj[key]).ReadOnly) {
                        ((TextBox)this._gData.ctrlObj[key]).ReadOnly = true;
                    }
                }
                // Any mark that starts with "ED", "EDC" included, right-aligns the text.
                if ((this._gData.itemPoint[col].editMark.IndexOf("ED") == 0) || (this._gData.itemPoint[col].editMark.IndexOf("EDC") == 0)) {
                    ((TextBox)this._gData.ctrlObj[key]).TextAlign = HorizontalAlignment.Right;
                }
                // A mark starting with "A" turns the input method editor off for this box.
                if ((this._gData.itemPoint[col].editMark.IndexOf("A") == 0) && (((TextBox)this._gData.ctrlObj[key]).ImeMode != ImeMode.Disable)) {
                    ((TextBox)this._gData.ctrlObj[key]).ImeMode = ImeMode.Disable;
                }
                // Column alignment "R", in any letter case, also right-aligns. Neither this branch
                // nor the one above sets the alignment back to left.
                if (this._gData.itemPoint[col].align.ToUpper() == "R") {
                    ((TextBox)this._gData.ctrlObj[key]).TextAlign = HorizontalAlignment.Right;
                }
                // The box is parented to the grid control itself, so Left and Top are grid client
                // coordinates.
                if (((TextBox)this._gData.ctrlObj[key]).Parent != this) {
                    ((TextBox)this._gData.ctrlObj[key]).Parent = this;
                }
                // A zero-width column hides its editor, even when the cell has no #NOVISIBLE
                // marker.
                if (this._gData.itemPoint[col].width == 0) {
                    if ((this._gData.ctrlObj[key] as Control).Visible) {
                        (this._gData.ctrlObj[key] as Control).Visible = false;
                    }
                    hidden = true;
                }
                // Shows the box only when neither #NOVISIBLE nor a zero width hid it.
                if (!hidden && !(this._gData.ctrlObj[key] as Control).Visible) {
                    (this._gData.ctrlObj[key] as Control).Visible = true;
                }
            } catch (Exception exception) {
                // Any failure is rethrown as a plain Exception whose message starts with this
                // method's signature, taken from getFuncName. The original exception type and
                // stack are not carried over.
                throw new Exception(this.getFuncName() + " : " + exception.Message);
            }
        }

        /// <summary>
        /// When TabFocusOut is set, Tab leaves the grid for the previous or next control. Shift is
        /// read from the key itself, since a Shift released in another control never reaches
        /// KeyUp here.
        /// </summary>
        private void EasyGridSub_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            // Marking Tab as an input key keeps the form from moving focus on its own, so
            // PrevControl or NextControl decides the direction.
            if ((e.KeyCode == Keys.Tab) && this.TabFocusOut) {
                e.IsInputKey = true;
                if (e.Shift) {
                    this.PrevControl();
                } else {
                    this.NextControl();
                }
            }
            // Without TabFocusOut, Tab moves inside the grid through cursorEnter. KeyShift is true
            // only while cursorEnter runs, and only for Shift+Tab.
            if ((e.KeyCode == Keys.Tab) && !this.TabFocusOut) {
                e.IsInputKey = true;
                if (e.Shift) {
                    this._gData.KeyShift = true;
                }
                this.cursorEnter();
                this._gData.KeyShift = false;
            }
            // SubShift tracks a held Shift key while a cell editor has focus; EasyGridSub_KeyUp
            // clears it.
            if (e.KeyCode == Keys.ShiftKey) {
                this.SubShift = true;
            }
            // Return is made an input key so the editor's KeyDown handlers receive it.
            if (e.KeyCode == Keys.Return) {
                e.IsInputKey = true;
            }
            // The outside itemTextBoxPreviewKeyDown handler runs after the grid's own Tab handling
            // has already moved the cursor or focus.
            if (this.itemTextBoxPreviewKeyDown != null) {
                this.itemTextBoxPreviewKeyDown(sender, e);
            }
        }

        /// <summary>
        /// Clears SubShift when Shift is released in an editor. A release that happens in another
        /// control never reaches this handler.
        /// </summary>
        private void EasyGridSub_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.ShiftKey) {
                this.SubShift = false;
            }
        }

        /// <summary>
        /// Places the combo box editor for a cell. It uses the same key, scroll and data-row
        /// arithmetic as makeTextBox, and the "vir" key in virtual mode. The control is created and
        /// wired once, then refilled on each call unless it has focus.
        /// </summary>
        private void makeComboBox(int row, int col, bool typeVirtual) {
            try {
                if (this.DesignMode) {
                    return;
                }
                int scrollPos = (this.FixedVirVScrPos >= 0) ? this.FixedVirVScrPos : this.vscrBar.Value;
                if (!this.DesignMode) {
                    bool visible = true;
                    string key = col.ToString() + "," + row.ToString();
                    int top = this._gData.itemPoint[col].top + ((row * this._gData.columnsList.Count) * this._gData.lineHeight);
                    if (typeVirtual) {
                        key = "vir";
                    }
                    // A combo box gets fewer handlers than a text box: no Validating, KeyPress,
                    // TextChanged or Click.
                    if (this._gData.ctrlObj[key] == null) {
                        this._gData.ctrlObj[key] = new ComboBox();
                        ((ComboBox)this._gData.ctrlObj[key]).GotFocus += new EventHandler(this.EasyGrid_Enter);
                        ((ComboBox)this._gData.ctrlObj[key]).SelectedIndexChanged += new EventHandler(this.EasyGrid_SelectedIndexChanged);
                        ((ComboBox)this._gData.ctrlObj[key]).PreviewKeyDown += new PreviewKeyDownEventHandler(this.EasyGridSub_PreviewKeyDown);
                        ((ComboBox)this._gData.ctrlObj[key]).KeyUp += new KeyEventHandler(this.EasyGridSub_KeyUp);
                        ((ComboBox)this._gData.ctrlObj[key]).KeyDown += new KeyEventHandler(this.EasyGrid_KeyDown);
                        ((ComboBox)this._gData.ctrlObj[key]).LostFocus += new EventHandler(this.EasyGrid_Leave);
                    }
                    // A focused combo box is skipped entirely, so a refresh does not move, refill
                    // or reselect the one the user is working in.
                    if (!((ComboBox)this._gData.ctrlObj[key]).Focused) {
                        if (this._gData.item.Tables.Count > 0) {
                            if ((row + scrollPos) >= (this._gData.item.Tables[0].Rows.Count + (this._gData.headerDisplay ? 1 : 0))) {
                                ((ComboBox)this._gData.ctrlObj[key]).Visible = false;
                                return;
                            }
                        }
                        ((ComboBox)this._gData.ctrlObj[key]).Font = this.Font;
                        visible = true;
                        // Centered vertically like the text box, but placed at the column's full
                        // left and width with no one-pixel inset.
                        top += (this._gData.itemPoint[col].height - ((ComboBox)this._gData.ctrlObj[key]).Height) / 2;
                        ((ComboBox)this._gData.ctrlObj[key]).Left = this._gData.itemPoint[col].left;
                        ((ComboBox)this._gData.ctrlObj[key]).Top = top;
                        ((ComboBox)this._gData.ctrlObj[key]).Width = this._gData.itemPoint[col].width;
                        ((ComboBox)this._gData.ctrlObj[key]).TabStop = false;
                        // The list is refilled below with only this one value and that item is
                        // selected. The drop-down therefore shows the stored cell text rather than
                        // a set of choices.
                        string value = "";
                        if (this.DesignMode) {
                            value = "Dummy";
                        } else {
                            value = this.getValue((row - (this.headerDisplay ? 1 : 0)) + scrollPos, col);
                        }
                        // A null value becomes an empty string, so the marker checks below and the
                        // single list item always have a string.
                        if (value == null) {
                            value = "";
                        }
                        // The "#READONLY:" prefix is matched in any letter case and removed, and
                        // the box is disabled. "#READONLY:abc" shows "abc".
                        if ((value != null) && (value.ToUpper().IndexOf("#READONLY:") == 0)) {
                            value = value.Substring("#READONLY:".Length);
                            ((ComboBox)this._gData.ctrlObj[key]).Enabled = false;
                        } else {
                            ((ComboBox)this._gData.ctrlObj[key]).Enabled = true;
                        }
                        // "#NOVISIBLE:" is checked after "#READONLY:" has been removed, so
                        // "#READONLY:#NOVISIBLE:x" applies both, while "#NOVISIBLE:#READONLY:x"
                        // hides the box and shows "#READONLY:x".
                        if ((value != null) && (value.ToUpper().IndexOf("#NOVISIBLE:") == 0)) {
                            value = value.Substring("#NOVISIBLE:".Length);
                            visible = false;
                        }
                        ((ComboBox)this._gData.ctrlObj[key]).DropDownStyle = ComboBoxStyle.DropDownList;
                        ((ComboBox)this._gData.ctrlObj[key]).Items.Clear();
                        ((ComboBox)this._gData.ctrlObj[key]).Items.Add(value);
                        ((ComboBox)this._gData.ctrlObj[key]).SelectedIndex = 0;
                        ((ComboBox)this._gData.ctrlObj[key]).Tag = ((row - (this.headerDisplay ? 1 : 0)) + scrollPos).ToString() + "," + col.ToString();
                        ((ComboBox)this._gData.ctrlObj[key]).Parent = this;
                        // A zero-width column hides the combo box whatever the markers say.
                        if (this._gData.itemPoint[col].width == 0) {
                            visible = false;
                        }
                        ((ComboBox)this._gData.ctrlObj[key]).Visible = visible;
                    }
                }
            } catch (Exception exception) {
                throw new Exception(this.getFuncName() + " : " + exception.Message);
            }
        }

        /// <summary>
        /// Draws or places a check box for a cell. When VirtualControl or DesignMode is set, it
        /// paints a 13-by-13 box and tick onto hdc with no control created. Otherwise it places a
        /// real CheckBox cached under the same "col,row" key as the other editors. Both paths read
        /// #1 as checked and #2 or #NOVISIBLE as hidden.
        /// </summary>
        private void makeCheckBox(IntPtr hdc, int row, int col) {
            try {
                int scrollPos = (this.FixedVirVScrPos >= 0) ? this.FixedVirVScrPos : this.vscrBar.Value;
                if (this.VirtualControl || this.DesignMode) {
                    // Drawing area: one pixel in from the cell's top and left, with right and
                    // bottom 4 pixels short of the cell's far edges.
                    int top = this._gData.itemPoint[col].top + ((row * this._gData.columnsList.Count) * this._gData.lineHeight) + 1;
                    int left = this._gData.itemPoint[col].left + 1;
                    int right = (left + this._gData.itemPoint[col].width) - 4;
                    int bottom = (top + this._gData.itemPoint[col].height) - 4;
                    int dataRow = (row - (this.headerDisplay ? 1 : 0)) + scrollPos;
                    if (this._gData.itemPoint[col].width == 0) {
                        return;
                    }
                    // Nothing is painted for a row past the end of the data or when no grid data
                    // is set. Design mode always paints.
                    if (!this.DesignMode && (!this.IsGridDataSet() || (dataRow >= this._gData.item.Tables[0].Rows.Count))) {
                        return;
                    }
                    // Centers the 13-pixel box in the area. A cell left of 100 and width 60 gives
                    // left 101 and right 157, and (56 - 13) / 2 = 21 moves left to 122 and right
                    // to 135.
                    left += (((right - left) - 13) / 2);
                    right = left + 13;
                    top += (((bottom - top) - 13) / 2);
                    bottom = top + 13;
                    Color borderColor = new Color();
                    Color checkColor = new Color();
                    borderColor = Color.RoyalBlue;
                    checkColor = Color.Green;
                    string value = "";
                    if (this.DesignMode) {
                        value = "Dummy";
                    } else {
                        value = this.getValue((row - (this.headerDisplay ? 1 : 0)) + scrollPos, col);
                    }
                    // "#2" or "#NOVISIBLE" anywhere in the value leaves the cell blank.
                    if ((value.IndexOf("#2") < 0) && (value.IndexOf("#NOVISIBLE") < 0)) {
                        // Both box images are drawn on first use and cached in fields, so later
                        // cells only copy them.
                        if (this.bmpCheckBox == null) {
                            this.bmpCheckBox = new Bitmap(13, 13);
                            this.bmpCheckBoxDisable = new Bitmap(13, 13);
                            // The first pass draws the enabled image with a gradient fill. The
                            // second draws the disabled image on WhiteSmoke with a gray border.
                            for (int i = 0; i < 2; i++) {
                                Graphics graphics;
                                IntPtr bmpHdc;
                                if (i == 0) {
                                    graphics = Graphics.FromImage(this.bmpCheckBox);
                                    bmpHdc = graphics.GetHdc();
                                } else {
                                    graphics = Graphics.FromImage(this.bmpCheckBoxDisable);
                                    bmpHdc = graphics.GetHdc();
                                    borderColor = Color.Gray;
                                }
                                int x1 = 0;
                                int y1 = 0;
                                int x2 = 13;
                                int y2 = 13;
                                if (i == 0) {
                                    int whiteR = Color.White.R;
                                    int whiteG = Color.White.G;
                                    int whiteB = Color.White.B;
                                    int borderR = SystemColors.ActiveBorder.R;
                                    int borderG = SystemColors.ActiveBorder.G;
                                    int borderB = SystemColors.ActiveBorder.B;
                                    long diffR = borderR - whiteR;
                                    long diffG = borderG - whiteG;
                                    long diffB = borderB - whiteB;
                                    // Fills the box with 26 diagonal lines from the top-left
                                    // corner down. The color goes from SystemColors.ActiveBorder
                                    // at j = 0 to white at j = 25, since diff * 25 / 25 removes
                                    // the whole difference. Lines for j below 13 run from (j,0) to
                                    // (0,j); the rest run from (13,j-13) to (j-13,13).
                                    for (int j = 0; j < ((x2 - x1) + (y2 - y1)); j++) {
                                        int lineR = borderR - ((int) ((diffR * j) / ((long) (((x2 - x1) + (y2 - y1)) - 1))));
                                        int lineG = borderG - ((int) ((diffG * j) / ((long) (((x2 - x1) + (y2 - y1)) - 1))));
                                        int lineB = borderB - ((int) ((diffB * j) / ((long) (((x2 - x1) + (y2 - y1)) - 1))));
                                        if (j >= (x2 - x1)) {
                                            Win32API.Line(bmpHdc, x2, (y1 + j) - (x2 - x1), (x1 + j) - (x2 - x1), y2, 1, lineR, lineG, lineB, Win32API.PENSTYLE.PS_SOLID);
                                            continue;
                                        }
                                        Win32API.Line(bmpHdc, x1 + j, y1, x1, y1 + j, 1, lineR, lineG, lineB, Win32API.PENSTYLE.PS_SOLID);
                                    }
                                } else {
                                    Win32API.FillRect(bmpHdc, x1, y1, x2, y2, Color.WhiteSmoke, 100);
                                }
                                // Four lines give the one-pixel border; the right and bottom edges
                                // sit at 12 so they stay inside the 13-pixel bitmap.
                                Win32API.Line(bmpHdc, x1, y1, x2, y1, 1, borderColor, 100, Win32API.PENSTYLE.PS_SOLID);
                                Win32API.Line(bmpHdc, x1, y1, x1, y2, 1, borderColor, 100, Win32API.PENSTYLE.PS_SOLID);
                                Win32API.Line(bmpHdc, x2 - 1, y2, x2 - 1, y1, 1, borderColor, 100, Win32API.PENSTYLE.PS_SOLID);
                                Win32API.Line(bmpHdc, x2 - 1, y2 - 1, x1, y2 - 1, 1, borderColor, 100, Win32API.PENSTYLE.PS_SOLID);
                                // The device context must be released before the Graphics is
                                // disposed and before the bitmap is used again.
                                graphics.ReleaseHdc();
                                graphics.Dispose();
                            }
                        }
                        IntPtr hIcon;
                        // "DISABLE" or "READONLY" anywhere in the value, in any letter case,
                        // selects the gray disabled image.
                        if ((value.ToUpper().IndexOf("DISABLE") >= 0) || (value.ToUpper().IndexOf("READONLY") >= 0)) {
                            hIcon = this.bmpCheckBoxDisable.GetHicon();
                        } else {
                            hIcon = this.bmpCheckBox.GetHicon();
                        }
                        Win32API.DrawIconEx(hdc, left, top, hIcon, 13, 13, 1, 0, Win32API.DI_NORMAL);
                        // GetHicon makes a new icon handle on each call, so it is destroyed right
                        // after drawing.
                        Win32API.DestroyIcon(hIcon);
                        // The tick turns silver only for "DISABLE" or "#READONLY". A value holding
                        // "READONLY" without "#" gets the disabled box but a green tick.
                        if ((value.ToUpper().IndexOf("DISABLE") >= 0) || (value.ToUpper().IndexOf("#READONLY") >= 0)) {
                            borderColor = Color.Gray;
                            checkColor = Color.Silver;
                        }
                        // "#1" draws a tick three pixels thick: a short stroke from (3,5) down to
                        // (5,7) and a long stroke from (5,7) up to (9,3), each repeated one and
                        // two pixels lower.
                        if (value.IndexOf("#1") >= 0) {
                            Win32API.Line(hdc, left + 3, top + 5, left + 5, top + 7, 1, checkColor, 100, Win32API.PENSTYLE.PS_SOLID);
                            Win32API.Line(hdc, left + 3, top + 6, left + 5, top + 8, 1, checkColor, 100, Win32API.PENSTYLE.PS_SOLID);
                            Win32API.Line(hdc, left + 3, top + 7, left + 5, top + 9, 1, checkColor, 100, Win32API.PENSTYLE.PS_SOLID);
                            Win32API.Line(hdc, left + 5, top + 7, left + 9, top + 3, 1, checkColor, 100, Win32API.PENSTYLE.PS_SOLID);
                            Win32API.Line(hdc, left + 5, top + 8, left + 9, top + 4, 1, checkColor, 100, Win32API.PENSTYLE.PS_SOLID);
                            Win32API.Line(hdc, left + 5, top + 9, left + 9, top + 5, 1, checkColor, 100, Win32API.PENSTYLE.PS_SOLID);
                        }
                    }
                } else {
                    // Control path: a real CheckBox is created and wired once, then placed and set
                    // from the cell value on each call.
                    bool visible = true;
                    // This uses the same column-then-row key scheme as the text boxes.
                    string key = col.ToString() + "," + row.ToString();
                    int checkTop = this._gData.itemPoint[col].top + ((row * this._gData.columnsList.Count) * this._gData.lineHeight);
                    if (this._gData.ctrlObj[key] == null) {
                        this._gData.ctrlObj[key] = new CheckBox();
                        ((CheckBox)this._gData.ctrlObj[key]).CheckedChanged += new EventHandler(this.EasyGrid_CheckedChanged);
                        ((CheckBox)this._gData.ctrlObj[key]).Enter += new EventHandler(this.EasyGrid_Enter);
                        ((CheckBox)this._gData.ctrlObj[key]).GotFocus += new EventHandler(this.EasyGrid_GotFocus);
                        ((CheckBox)this._gData.ctrlObj[key]).Click += new EventHandler(this.EasyGrid_Click);
                        ((CheckBox)this._gData.ctrlObj[key]).Leave += new EventHandler(this.EasyGrid_Leave);
                        ((CheckBox)this._gData.ctrlObj[key]).PreviewKeyDown += new PreviewKeyDownEventHandler(this.EasyGridSub_PreviewKeyDown);
                        ((CheckBox)this._gData.ctrlObj[key]).KeyDown += new KeyEventHandler(this.EasyGrid_KeyDown);
                        ((CheckBox)this._gData.ctrlObj[key]).KeyUp += new KeyEventHandler(this.EasyGridSub_KeyUp);
                    }
                    // Rows past the end of the data, counting the header row when shown, hide the
                    // cached check box and stop here.
                    if (this._gData.item.Tables.Count > 0) {
                        if ((row + scrollPos) >= (this._gData.item.Tables[0].Rows.Count + (this._gData.headerDisplay ? 1 : 0))) {
                            ((CheckBox)this._gData.ctrlObj[key]).Visible = false;
                            return;
                        }
                    }
                    ((CheckBox)this._gData.ctrlObj[key]).Font = this.Font;
                    if (this._gData.itemPoint[col].width == 0) {
                        visible = false;
                    } else {
                        visible = true;
                    }
                    // Centers the control at its preferred size. A column width of 60 and a
                    // preferred width of 15 give an offset of 22.
                    checkTop += (this._gData.itemPoint[col].height - ((CheckBox)this._gData.ctrlObj[key]).PreferredSize.Height) / 2;
                    int offsetX = (this._gData.itemPoint[col].width - ((CheckBox)this._gData.ctrlObj[key]).PreferredSize.Width) / 2;
                    ((CheckBox)this._gData.ctrlObj[key]).Left = this._gData.itemPoint[col].left + offsetX;
                    ((CheckBox)this._gData.ctrlObj[key]).Top = checkTop;
                    ((CheckBox)this._gData.ctrlObj[key]).Width = ((CheckBox)this._gData.ctrlObj[key]).PreferredSize.Width;
                    ((CheckBox)this._gData.ctrlObj[key]).Height = ((CheckBox)this._gData.ctrlObj[key]).PreferredSize.Height;
                    ((CheckBox)this._gData.ctrlObj[key]).Tag = ((row - (this.headerDisplay ? 1 : 0)) + scrollPos).ToString() + "," + col.ToString();
                    ((CheckBox)this._gData.ctrlObj[key]).TabStop = false;
                    ((CheckBox)this._gData.ctrlObj[key]).Enabled = true;
                    // In design mode or with no tables loaded, the control is shown even for a
                    // zero-width column.
                    if (this.DesignMode || (this._gData.item.Tables.Count == 0)) {
                        visible = true;
                    } else {
                        string cellValue = this.getValue((row - (this.headerDisplay ? 1 : 0)) + scrollPos, col);
                        string checkValue = (cellValue == null) ? "" : cellValue;
                        // Setting Checked raises CheckedChanged when the value changes, so
                        // EasyGrid_CheckedChanged also runs during refreshes.
                        if (checkValue.IndexOf("#1") >= 0) {
                            ((CheckBox)this._gData.ctrlObj[key]).Checked = true;
                        } else {
                            ((CheckBox)this._gData.ctrlObj[key]).Checked = false;
                        }
                        // A column narrower than zero or of zero width keeps the false set
                        // earlier; otherwise the control is shown unless "#2" or "#NOVISIBLE:"
                        // appears.
                        if ((checkValue.IndexOf("#2") >= 0) || (checkValue.ToUpper().IndexOf("#NOVISIBLE:") >= 0)) {
                            visible = false;
                        } else if (this._gData.itemPoint[col].width > 0) {
                            visible = true;
                        }
                        // "#READONLY:" or "DISABLE" in any letter case disables the control; any
                        // other value enables it again.
                        if ((checkValue.ToUpper().IndexOf("#READONLY:") >= 0) || (checkValue.ToUpper().IndexOf("DISABLE") >= 0)) {
                            ((CheckBox)this._gData.ctrlObj[key]).Enabled = false;
                        } else {
                            ((CheckBox)this._gData.ctrlObj[key]).Enabled = true;
                        }
                    }
                    ((CheckBox)this._gData.ctrlObj[key]).Parent = this;
                    ((CheckBox)this._gData.ctrlObj[key]).Visible = visible;
                }
            } catch (Exception exception) {
                throw new Exception(this.getFuncName() + " : " + exception.Message);
            }
        }

        private void makeErrorCode() {
        }

        /// <summary>
        /// Frame 1 of the new stack trace is the method that called getFuncName. Its MethodBase
        /// string gives a signature such as "Void makeTextBox(Int32, Int32, Boolean)", which the
        /// make methods put at the front of their error messages.
        /// </summary>
        private string getFuncName() {
            StackTrace trace = new StackTrace();
            StringBuilder builder = new StringBuilder();
            StackFrame frame = trace.GetFrame(1);
            builder.Append(frame.GetMethod().ToString());
            return builder.ToString();
        }

        /// <summary>
        /// Sets _EveltKill and cancelEvent together. EventStart clears both, so the two calls work
        /// as a pair.
        /// </summary>
        public void EventKill() {
            this._EveltKill = true;
            this.cancelEvent = true;
        }

        public void EventStart() {
            this._EveltKill = false;
            this.cancelEvent = false;
        }

        /// <summary>
        /// Message 2 is WM_DESTROY, where both scroll bar brushes are deleted. Message 0x137 is
        /// WM_CTLCOLORSCROLLBAR, whose LParam is the scroll bar's window handle. Returning a brush
        /// handle in Result makes Windows paint that bar's background with it.
        /// </summary>
        protected override void WndProc(ref Message m) {
            switch (m.Msg) {
                case 2:
                    Win32API.DeleteObject(this.hBrushV);
                    Win32API.DeleteObject(this.hBrushH);
                    base.WndProc(ref m);
                    break;

                case 0x137:
                    // The horizontal bar's brush is made from ScrollBarHorizonBackColor on first
                    // use and reused afterwards. Returning without calling the base method keeps
                    // default handling from replacing the result.
                    if (m.LParam == this.hscrBar.Handle) {
                        if (this.hBrushH == IntPtr.Zero) {
                            this.hBrushH = Win32API.CreateSolidBrush(Win32API.ColorRef(this._gData.ScrollBarHorizonBackColor));
                        }
                        m.Result = this.hBrushH;
                        return;
                    }
                    // Scroll bars other than the grid's own two get default handling.
                    if (m.LParam != this.vscrBar.Handle) {
                        base.WndProc(ref m);
                        break;
                    }
                    // The vertical bar's brush is made from ScrollBarVerticalBackColor on first
                    // use and cached like the horizontal one.
                    if (this.hBrushV == IntPtr.Zero) {
                        this.hBrushV = Win32API.CreateSolidBrush(Win32API.ColorRef(this._gData.ScrollBarVerticalBackColor));
                    }
                    m.Result = this.hBrushV;
                    return;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Disposes and clears both work bitmaps. The null checks make a repeated call do nothing
        /// for a bitmap already released.
        /// </summary>
        public void delmem() {
            if (this.WorkBmp != null) {
                this.WorkBmp.Dispose();
                this.WorkBmp = null;
            }
            if (this.apiWorkBmp != null) {
                this.apiWorkBmp.Dispose();
                this.apiWorkBmp = null;
            }
        }

        /// <summary>
        /// Defers the first redraw to a 100 ms timer so it runs after loading has finished rather
        /// than inside OnLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.loadedTimer.Interval = 100;
            this.loadedTimer.Tick += new EventHandler(this.loadedTimer_Tick);
            this.loadedTimer.Enabled = true;
        }

        /// <summary>
        /// The timer is turned off before redrawing so the redraw runs only once. Any exception it
        /// throws is swallowed.
        /// </summary>
        private void loadedTimer_Tick(object sender, EventArgs e) {
            this.loadedTimer.Enabled = false;
            try {
                this.redraw();
            } catch {
            }
        }
    }
}
