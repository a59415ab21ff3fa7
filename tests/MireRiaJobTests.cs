/*
 * Drives a real FormMain window through its handlers, called by reflection, one editing job per
 * test, then checks the conversions, file round trip and card drawing those jobs depend on. xUnit
 * builds a fresh instance for each test. The constructor points the save folder setting at the
 * test image folder, shows and fits the form, and starts a timer that answers or closes every
 * other window. Helpers turn millimetre positions into canvas pixels, move the real cursor there
 * and call the canvas mouse handlers, so the pointer and the event arguments agree. Dispose
 * empties both item lists and disposes the form and the timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MireRia;
using MireRia.Common;
using Xunit;

// The windows of one class would take the focus and the pointer from another's running beside it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The jobs of FormMain's window, each through the handlers its controls are wired to, then the rules they rest on.
    // The canvas handlers read the pointer from Cursor.Position, so the tests move the pointer before each event.
    public class MireRiaJobTests : IDisposable
    {
        /// <summary>
        /// Finds handlers and fields by name whether they are public or not.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        readonly FormMain form = new FormMain();
        readonly PictureBox canvas;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it runs inside the message loops that
        /// DoEvents and modal dialogs pump while a handler waits.
        /// </summary>
        readonly Timer closer = new Timer { Interval = 200 };
        /// <summary>
        /// The text of every dialog that was answered or closed; tests assert it is empty where no
        /// error box should appear.
        /// </summary>
        readonly List<string> dialogs = new List<string>();
        /// <summary>
        /// Button captions to press, in the order their dialogs appear.
        /// </summary>
        readonly Queue<string> answers = new Queue<string>();
        /// <summary>
        /// Put into the empty text and combo boxes of a dialog; tests set it to a file path before
        /// a file dialog opens.
        /// </summary>
        string fill = "jobtest";
        // the image folder of tests/App.config, where the file dialogs also start: Mono's file dialog can deadlock when
        // it is answered while it still makes the thumbnails of a large folder (the default, the last one used)
        static readonly string folder = Directory.CreateDirectory(UtilConfig.GetPath("ImgPath")).FullName;
        /// <summary>
        /// Dialogs met on an earlier tick; the first sighting only records the dialog.
        /// </summary>
        readonly HashSet<Form> seen = new HashSet<Form>();

        public MireRiaJobTests()
        {
            // Every handler shows its errors in a message box: the timer closes each box (or answers a dialog: fills
            // its empty text or file name box with `fill`, picks "jobtest" in its list, presses the next of `answers`)
            // and notes its text, so that a failing job fails its test instead of hanging it.
            closer.Tick += (s, e) =>
            {
                // ToList takes a snapshot, because clicking or closing a dialog changes
                // Application.OpenForms during the loop.
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    if (seen.Add(d)) continue;                  // answered from its second tick on, once it has loaded
                    dialogs.Add(string.Join(" ", d.Controls.Cast<Control>().Select(c => c.Text)));
                    foreach (Control t in d.Controls.Cast<Control>().Where(c => (c is TextBox || c is ComboBox) && c.Text == "")) t.Text = fill;
                    foreach (ListBox l in d.Controls.OfType<ListBox>()) l.SelectedItem = "jobtest";
                    // Only the front of the queue is tried. A dialog without that caption is
                    // closed and the queue is left alone, so captions must be queued in the exact
                    // order their dialogs appear.
                    Button b = d.Controls.OfType<Button>().FirstOrDefault(x => answers.Count > 0 && x.Text == answers.Peek());
                    // BeginInvoke posts the click, so this tick returns before the click runs and
                    // perhaps opens the next dialog.
                    if (b != null) { answers.Dequeue(); d.BeginInvoke((Action)b.PerformClick); } else d.Close();
                }
            };
            closer.Start();
            // The settings type is looked up by name in the program's assembly, and SaveDataDir is
            // set on its Default instance before the form is shown.
            Type settings = typeof(FormMain).Assembly.GetType("MireRia.Properties.Settings");
            settings.GetProperty("SaveDataDir").SetValue(settings.GetProperty("Default").GetValue(null), folder);
            form.Show();
            Application.DoEvents();
            // Fitting gives a known canvas size, which Px and the zoom test measure from.
            Call("btnFit_Click", null, EventArgs.Empty);
            canvas = Get<PictureBox>("pbMainImage");
        }

        public void Dispose()
        {
            Front.Clear();
            Back.Clear();
            form.Dispose();
            closer.Dispose();
        }

        /// <summary>
        /// The message queue is pumped after each call, so repaints and posted work finish before
        /// the test reads state.
        /// </summary>
        object Call(string name, params object[] args) { object r = typeof(FormMain).GetMethod(name, All).Invoke(form, args); Application.DoEvents(); return r; }
        /// <summary>
        /// The cast must match the field's type exactly; a boxed int, for instance, unboxes only as
        /// int.
        /// </summary>
        T Get<T>(string name) { return (T)typeof(FormMain).GetField(name, All).GetValue(form); }
        void Set(string name, object value) { typeof(FormMain).GetField(name, All).SetValue(form, value); }
        /// <summary>
        /// Live references to the form's front and back item lists, so tests can add items to them
        /// directly.
        /// </summary>
        List<pDrawItem> Front { get { return Get<List<pDrawItem>>("_lstDrawData"); } }
        List<pDrawItem> Back { get { return Get<List<pDrawItem>>("_lstDrawData_back"); } }
        /// <summary>
        /// The index in Front of the single selected item; the tests expect -1 when nothing is
        /// selected.
        /// </summary>
        int Selected { get { return Get<int>("_Selectedno"); } }

        // canvas pixels of a point given in mm
        Point Px(float xmm, float ymm) { float k = canvas.Width / 91f; return new Point((int)Math.Round(xmm * k), (int)Math.Round(ymm * k)); }
        MouseEventArgs At(Point p, MouseButtons b = MouseButtons.Left)
        {
            Point s = canvas.PointToScreen(p);
            // The cursor only moves when it is not there already, so repeated events at one spot
            // skip the wait.
            if (Cursor.Position != s)
            {
                Cursor.Position = s;                            // the window sees this move before the handler runs
                for (int i = 0; i < 5; i++) { System.Threading.Thread.Sleep(10); Application.DoEvents(); }
            }
            return new MouseEventArgs(b, 1, p.X, p.Y, 0);
        }
        void Down(Point p) { Call("pbMainImage_MouseDown", canvas, At(p)); }
        void Move(Point p, MouseButtons b = MouseButtons.Left) { Call("pbMainImage_MouseMove", canvas, At(p, b)); }
        void Up(Point p) { Call("pbMainImage_MouseUp", canvas, At(p)); }
        /// <summary>
        /// A down and an up at one point, with no move between them.
        /// </summary>
        void Click(float xmm, float ymm) { Down(Px(xmm, ymm)); Up(Px(xmm, ymm)); }
        void Drag(float x1, float y1, float x2, float y2) { Down(Px(x1, y1)); Move(Px(x2, y2)); Up(Px(x2, y2)); }
        /// <summary>
        /// The zoom, hand and select buttons go through EditButton_Click, and every other tool
        /// button through AddButton_Click; either way the button itself is the sender.
        /// </summary>
        void Press(string button) { Call(button.StartsWith("btnZoom") || button == "btnHand" || button == "btnSelectItem" ? "EditButton_Click" : "AddButton_Click", Get<Control>(button), EventArgs.Empty); }
        /// <summary>
        /// Modifiers combine with the key, as in Control | C for copy.
        /// </summary>
        void Key(Keys k) { Call("Form_Keydown", form, new KeyEventArgs(k)); }

        static pDrawItem Rect(float x, float y, float w, float h, Color fill)
        {
            // A rectangle in mm with a black one-unit outline, the given fill, empty text and a 12
            // point font.
            return new pDrawItem { dType = DrawType.rect, PosX = x, PosY = y, Width = w, Height = h, ForeColor = Color.Black, InsideColor = fill, PenSize = 1, Text = "", FontStyle = new Font(FontFamily.GenericSansSerif, 12) };
        }
        static Image Png(Bitmap b)
        {
            // The stream is left open, because GDI+ needs it for as long as an image loaded from
            // it lives.
            MemoryStream m = new MemoryStream();
            b.Save(m, System.Drawing.Imaging.ImageFormat.Png);
            return Image.FromStream(m);
        }
        void Add(List<pDrawItem> lst, params pDrawItem[] items)
        {
            // Each item's Layer is set to its index, so layers match list positions; SetImages
            // then redraws the canvas with the list.
            foreach (pDrawItem i in items) { i.Layer = lst.Count; lst.Add(i); }
            Call("SetImages", canvas, lst, -1, true);
        }

        [Fact]
        public void AddText_ClickPlacesTheDefaultTextSizedToIt()
        {
            // With the text tool chosen, a click places one text item at the click's mm position.
            Press("btnText");
            Click(20, 10);
            pDrawItem t = Assert.Single(Front);
            Assert.Equal(DrawType.text, t.dType);
            Assert.Equal("テキスト", t.Text);
            Assert.Equal(20, t.PosX, 0);
            float em = t.FontStyle.Size * 25.4f / 72;               // mm: the frame is the text's size on the card
            // A point is 1/72 inch and an inch is 25.4 mm, so em is the font size in mm; the
            // four-character default text spans 4 to 5 em across and 1 to 2 em down.
            Assert.InRange(t.Width, 4 * em, 5 * em);
            Assert.InRange(t.Height, em, 2 * em);
            Assert.Empty(dialogs);
        }

        [Fact]
        public void AddShapes_DragDrawsEachToolsShape()
        {
            string[] tools = { "btnLine", "btnRect", "btnCircle", "btnTriangle", "btnRoundRect", "btnTrapezoid" };
            foreach (string tool in tools)
            {
                Press(tool);
                // Each tool drags from 10, 10 to 40, 30 mm.
                Drag(10, 10, 40, 30);
            }
            Assert.Equal(new[] { DrawType.line, DrawType.rect, DrawType.circle, DrawType.triangle, DrawType.roundRect, DrawType.trapezoid }, Front.Select(i => i.dType).ToArray());
            Assert.Equal(40, Front[0].Width, 0);                // a line keeps its end point
            // The other shapes store the box: width 40 − 10 = 30, height 30 − 10 = 20.
            Assert.All(Front.Skip(1), i => { Assert.Equal(30, i.Width, 0); Assert.Equal(20, i.Height, 0); });
            Assert.Empty(dialogs);
        }

        [Fact]
        public void AddShapes_UpwardDragsDrawTheDraggedSize()
        {
            Press("btnRect");
            Drag(40, 30, 10, 10);                               // up and left
            Press("btnCircle");
            Drag(10, 30, 40, 10);                               // up and right
            Assert.Equal(2, Front.Count);
            // Both drags cover 10..40 by 10..30, so the stored position is the smaller corner and
            // the size is positive whichever way the pointer went.
            Assert.All(Front, i => { Assert.Equal(10, i.PosX, 0); Assert.Equal(10, i.PosY, 0); Assert.Equal(30, i.Width, 0); Assert.Equal(20, i.Height, 0); });
        }

        [Fact]
        public void Select_ClickingAgainCyclesThroughOverlappingItems()
        {
            // The first two rectangles overlap around 20, 20 mm; the third lies elsewhere.
            Add(Front, Rect(10, 10, 20, 20, Color.White), Rect(15, 15, 20, 20, Color.White), Rect(60, 40, 5, 5, Color.White));
            Click(20, 20);
            Assert.Equal(1, Selected);                          // the top one first
            Click(20, 20);
            // A second click at the same spot moves down to the item beneath, and a third wraps
            // back to the top.
            Assert.Equal(0, Selected);
            Click(20, 20);
            Assert.Equal(1, Selected);
        }

        [Fact]
        public void MultiSelect_DragFrameSelectsTheItemsItTouches_AlignLeftLinesThemUp()
        {
            Add(Front, Rect(10, 10, 5, 5, Color.White), Rect(30, 20, 5, 5, Color.White), Rect(70, 45, 5, 5, Color.White));
            // The frame 5..40 by 5..30 reaches the first two squares, 10..15 and 30..35 across,
            // and misses the one at 70, 45.
            Drag(5, 5, 40, 30);
            Assert.Equal(new[] { 0, 1 }, Get<List<int>>("selItem"));
            Assert.True(Get<Control>("btnLock").Enabled);
            Call("btnLeft_Click", null, EventArgs.Empty);
            // Both selected items now start at x 10, and the unselected one stays at 70.
            Assert.Equal(new[] { 10f, 10f, 70f }, Front.Select(i => i.PosX));
        }

        [Fact]
        public void MoveAndResize_DragTheItemOrItsCorner()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            Drag(20, 15, 30, 20);                               // the body: moves by 10, 5 mm
            Assert.Equal(20, Front[0].PosX, 0);
            Assert.Equal(15, Front[0].PosY, 0);
            // After the move the box spans 20..40 by 15..25, so 40, 25 is its bottom-right corner;
            // hovering there with no button shows the diagonal resize cursor.
            Move(Px(40, 25), MouseButtons.None);                // over the bottom-right corner
            Assert.Equal(Cursors.SizeNWSE, canvas.Cursor);
            Drag(40, 25, 50, 40);
            // Dragging that corner by 10, 15 grows the 20 by 10 box to 30 by 25.
            Assert.Equal(30, Front[0].Width, 0);
            Assert.Equal(25, Front[0].Height, 0);
        }

        [Fact]
        public void Rotate_ButtonAddsFiveDegrees_TrackBarSetsTheAngle()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            // The click selects the item, which enables the rotate button.
            Click(15, 15);
            Assert.True(Get<Control>("btnRotate").Enabled);
            Call("btnRotate_Click", null, EventArgs.Empty);
            Assert.Equal(5, Front[0].Angle);
            // The slider is set straight to 355; one more 5 degree step wraps to 0 rather than
            // reaching 360.
            Get<TrackBar>("tbRotate").Value = 355;
            Call("btnRotate_Click", null, EventArgs.Empty);
            Assert.Equal(0, Front[0].Angle);                     // a full turn stays in the slider's range
        }

        [Fact]
        public void PropertyPanel_EnterAppliesPositionSizeAndLineWeight()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            Click(15, 15);
            foreach (var v in new[] { Tuple.Create("txtPosX", "12.5"), Tuple.Create("txtWidth", "33"), Tuple.Create("txtLineWeight", "3") })
            {
                TextBox t = Get<TextBox>(v.Item1);
                t.Text = v.Item2;
                // Return in each box applies that box's value to the selected item; the line
                // weight box sets PenSize.
                Call("Textbox_KeyDown", t, new KeyEventArgs(Keys.Return));
            }
            Assert.Equal(12.5f, Front[0].PosX);
            Assert.Equal(33f, Front[0].Width);
            Assert.Equal(3f, Front[0].PenSize);
        }

        [Fact]
        public void PropertyPanel_ShowsTheItemAFrameOrAPicturePicks_AndTheTextsNewSize()
        {
            // Reads the four position and size boxes as numbers, for comparison with an item's
            // fields.
            Func<float[]> shown = () => new[] { "txtPosX", "txtPosY", "txtWidth", "txtHeight" }.Select(n => float.Parse(Get<TextBox>(n).Text)).ToArray();
            Func<pDrawItem, float[]> values = i => new[] { i.PosX, i.PosY, i.Width, i.Height };
            Add(Front, Rect(10, 10, 20, 10, Color.White), Rect(60, 40, 5, 5, Color.White));
            Click(15, 15);
            Drag(55, 35, 70, 50);                               // a frame around the small one alone
            // The boxes follow what the frame picked, the second rectangle, not what the earlier
            // click picked.
            Assert.Equal(values(Front[1]), shown());
            // fill is the full file path, so the file dialog's empty name box gets it; the 40 by
            // 20 pixel PNG is deleted once it has been placed.
            fill = Path.Combine(folder, "jobtest.png");
            new Bitmap(40, 20).Save(fill, System.Drawing.Imaging.ImageFormat.Png);
            answers.Enqueue("Open");
            Call("btnImage_Click", null, EventArgs.Empty);
            File.Delete(fill);
            // The placed picture shows as 0, 0 and 10 by 10 mm, whatever its pixel size.
            Assert.Equal(new[] { 0f, 0f, 10f, 10f }, shown());
            Press("btnText");
            Click(30, 30);
            // Index 3 comes after the two rectangles and the picture.
            pDrawItem t = Front[3];
            // The up button, the size list and new text each resize the text item, and each time
            // the boxes must show its new size.
            Call("FontSizeChange_Click", Get<Control>("btnFntSizeUp"), EventArgs.Empty);
            Assert.Equal(values(t), shown());
            Get<ComboBox>("cmbFontSize").SelectedItem = "20";
            Call("FontStyleChanged", Get<Control>("cmbFontSize"), EventArgs.Empty);
            Assert.Equal(values(t), shown());
            Get<TextBox>("txtText").Text = "テキストテキスト";      // typing runs txtText_TextChanged
            Assert.Equal(values(t), shown());
            float width = t.Width;
            // Leaving the width box keeps the text's exact width rather than writing back the
            // value as the box shows it.
            Call("Textbox_Leave", Get<TextBox>("txtWidth"), EventArgs.Empty);
            Assert.Equal(width, t.Width);
        }

        [Fact]
        public void PropertyTyped_LandsOnTheItemItWasTypedFor_WhenTheCanvasIsPressed()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            Click(15, 15);
            TextBox x = Get<TextBox>("txtPosX");
            // Focus puts the box in the state typing would leave it in, so the later canvas press
            // is what takes the focus away.
            x.Focus();
            x.Text = "15";
            Call("Textbox_KeyDown", x, new KeyEventArgs(Keys.Return));
            Press("btnText");
            Click(40, 30);                                      // the box keeps the focus after Enter
            Assert.Equal(15f, Front[0].PosX);
            // The Enter value stayed on the first rectangle, and the new text landed at the click,
            // 40, 30.
            Assert.Equal(new[] { 40.0, 30.0 }, new[] { Math.Round(Front[1].PosX), Math.Round(Front[1].PosY) });
            Click(20, 15);
            x.Focus();
            x.Text = "25";                                      // no Enter: a click on an empty spot leaves the box
            Click(80, 50);
            // The typed 25 reaches the rectangle when the box is left, before the click on empty
            // space deselects it; the text item stays at 40.
            Assert.Equal(25f, Front[0].PosX);
            Assert.Equal(40.0, Math.Round(Front[1].PosX));
        }

        [Fact]
        public void Colours_PaletteSwatchUnderThePointerColoursLineAndFill()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            Click(15, 15);
            foreach (string name in new[] { "pnlLineColorList", "pnlInsideColorList" })
            {
                Control pnl = Get<Control>(name);
                int sep = pnl.Width / 10;                       // nine configured colours and Transparent
                // The pointer goes to the middle of swatch index 3; on a 200 px panel sep is 20,
                // so x is 3 × 20 + 10 = 70.
                Cursor.Position = pnl.PointToScreen(new Point(sep * 3 + sep / 2, pnl.Height / 2));
                Call("pnlColorList_Click", pnl, EventArgs.Empty);
            }
            // The asserts expect pure red from swatch index 3 of both palettes.
            Assert.Equal(Color.FromArgb(255, 0, 0), Front[0].ForeColor);
            Assert.Equal(Color.FromArgb(255, 0, 0), Front[0].InsideColor);
            pDrawItem own = Rect(50, 10, 20, 10, Color.FromArgb(10, 20, 30));
            own.ForeColor = Color.FromArgb(40, 50, 60);
            Add(Front, own);
            Click(55, 15);                                      // colours of no swatch: the panels show them
            // SelectedColor -1 means no swatch is marked; the plain colour panels show the item's
            // own colours instead.
            Assert.Equal(new[] { -1, -1 }, new[] { "pnlLineColorList", "pnlInsideColorList" }.Select(n => Get<MireRia.Controls.ExColorPanel>(n).SelectedColor));
            Assert.Equal(new[] { own.ForeColor, own.InsideColor }, new[] { Get<Control>("pnlLineColor").BackColor, Get<Control>("pnlInsideColor").BackColor });
        }

        [Fact]
        public void Fonts_BoldItalicUnderlineToggle_SizeFromTheList()
        {
            Press("btnText");
            Click(10, 10);
            // Bold is toggled twice, so it ends off while italic and underline stay on.
            foreach (string b in new[] { "btnFontBold", "btnFontIta", "btnFontUnder", "btnFontBold" })
                Call("FontStyleChanged", Get<Control>(b), EventArgs.Empty);
            Assert.Equal(FontStyle.Italic | FontStyle.Underline, Front[0].FontStyle.Style);
            ComboBox size = Get<ComboBox>("cmbFontSize");
            size.SelectedItem = "20";
            // The list choice takes effect only when FontStyleChanged runs for the combo box.
            Call("FontStyleChanged", size, EventArgs.Empty);
            Assert.Equal(20, Front[0].FontStyle.Size);
        }

        [Fact]
        public void Layers_UpPutsTheItemOnTop_DownAtTheBottom()
        {
            pDrawItem a = Rect(10, 10, 5, 5, Color.White), b = Rect(20, 10, 5, 5, Color.White), c = Rect(30, 10, 5, 5, Color.White);
            Add(Front, a, b, c);
            // Setting the field selects a without a click; index 0 is a.
            Set("_Selectedno", 0);
            Call("LayerButton_Click", Get<Control>("btnLayerUp"), EventArgs.Empty);
            // Up moved a from the bottom straight to the top, past both others, and Down below
            // brings it back to the bottom.
            Assert.Equal(new[] { b, c, a }, Front);
            Call("LayerButton_Click", Get<Control>("btnLayerDown"), EventArgs.Empty);
            Assert.Equal(new[] { a, b, c }, Front);
            // The click selects c at 32, 12, which is then locked, copied and pasted.
            Click(32, 12);
            Call("btnLock_Click", null, EventArgs.Empty);
            Key(Keys.Control | Keys.C);
            Key(Keys.Control | Keys.V);                         // the locked copy keeps the top layer
            Click(22, 12);
            Call("LayerButton_Click", Get<Control>("btnLayerDown"), EventArgs.Empty);
            // Front[1], the pasted copy, is left out. b went down past a but stays behind the
            // locked c, which is first.
            Assert.Equal(new[] { c, b, a }, Front.Where(i => i != Front[1]));
            Assert.Same(b, Front[Selected]);
        }

        [Fact]
        public void Lock_LockedItemIsNotPicked_ClearLockFreesIt()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            Click(15, 15);
            Call("btnLock_Click", null, EventArgs.Empty);
            Call("panel2_Click", null, EventArgs.Empty);        // deselect
            Assert.Equal(-1, Selected);
            Click(15, 15);
            // A locked item is not picked by a click.
            Assert.Equal(-1, Selected);
            Call("btnClearLock_Click", null, EventArgs.Empty);
            Click(15, 15);
            Assert.Equal(0, Selected);
        }

        [Fact]
        public void Lock_ThenDeleteRemovesTheLockedItem()
        {
            pDrawItem a = Rect(10, 10, 5, 5, Color.White), b = Rect(20, 10, 5, 5, Color.White), c = Rect(30, 10, 5, 5, Color.White);
            Add(Front, a, b, c);
            Click(32, 12);
            Call("btnLock_Click", null, EventArgs.Empty);       // locked items sort first
            // Delete still removes the selected item though it is locked, leaving a and b in their
            // order.
            Call("btnDelete_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { a, b }, Front);
        }

        [Fact]
        public void DeleteKey_RemovesTheSelectedItem()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White), Rect(50, 10, 20, 10, Color.White));
            Click(15, 15);
            Key(Keys.Delete);
            // Delete removed only the selected item at 10, leaving the one at 50.
            Assert.Equal(50, Assert.Single(Front).PosX);
            Assert.Empty(dialogs);
        }

        [Fact]
        public void CopyPaste_EachPasteAddsNewCopiesOnTop()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            Click(15, 15);
            Key(Keys.Control | Keys.C);
            Key(Keys.Control | Keys.V);
            Key(Keys.Control | Keys.V);
            // Each paste makes a new object, not a second reference to the first copy, and layers
            // are renumbered 0..2 to match positions.
            Assert.Equal(3, Front.Distinct().Count());
            Assert.Equal(new[] { 0, 1, 2 }, Front.Select(i => i.Layer));
        }

        [Fact]
        public void Zoom_InEnlargesTheFittedCanvas_OutShrinksIt_FitRestoresIt()
        {
            int h = canvas.Height;
            Call("Zoom_Click", FormMain.MousePattern.zoomIn);
            // Zoom in and zoom out scale the fitted height by 1.2, each measured from a fresh fit.
            Assert.Equal(Math.Round(h * 1.2), canvas.Height, 0);
            Call("btnFit_Click", null, EventArgs.Empty);
            Call("Zoom_Click", FormMain.MousePattern.zoomOut);
            Assert.Equal(Math.Round(h / 1.2), canvas.Height, 0);
            Call("btnFit_Click", null, EventArgs.Empty);
            // Fit returns exactly to the fitted height.
            Assert.Equal(h, canvas.Height);
        }

        [Fact]
        public void Pan_HandModeDragMovesTheCanvas()
        {
            Call("Zoom_Click", FormMain.MousePattern.zoomOut);  // smaller than its panel: the canvas itself moves
            Press("btnHand");
            int left = canvas.Left;
            // Only the down goes through At and moves the cursor; the move and the up pass bare
            // coordinates, a 20 px drag left, and the canvas moves left by the same 20.
            Down(new Point(50, 50));
            Call("pbMainImage_MouseMove", canvas, new MouseEventArgs(MouseButtons.Left, 0, 30, 50, 0));
            Call("pbMainImage_MouseUp", canvas, new MouseEventArgs(MouseButtons.Left, 1, 30, 50, 0));
            Assert.Equal(left - 20, canvas.Left);
        }

        [Fact]
        public void FrontBack_EachSideKeepsItsItems_SwitchingDropsTheSelection()
        {
            // The back gets one rectangle through the tool; the front then gets two items and a
            // frame around both.
            Call("pbImageBack_Click", null, EventArgs.Empty);
            Press("btnRect");
            Drag(10, 10, 30, 30);
            Call("pbImage_Click", null, EventArgs.Empty);
            Add(Front, Rect(10, 10, 5, 5, Color.White), Rect(30, 10, 5, 5, Color.White));
            Drag(5, 5, 40, 20);                                 // both front items selected
            Call("pbImageBack_Click", null, EventArgs.Empty);
            Call("pbImage_Click", null, EventArgs.Empty);
            Key(Keys.Delete);                                   // nothing is selected on the front any more
            // Both front items survived, and the back still has its one rectangle.
            Assert.Equal(2, Front.Count);
            Assert.Equal(DrawType.rect, Assert.Single(Back).dType);
            Assert.Empty(dialogs);
        }

        [Fact]
        public void CursorPosition_ShowsThePointerInMm()
        {
            Move(Px(30, 20), MouseButtons.None);
            // Splitting on the full-width colon and the full-width space leaves x at index 1 and y
            // at index 3.
            string[] xy = Get<TextBox>("txtMousePos").Text.Split('：', '　');
            Assert.Equal(30, float.Parse(xy[1]), 0);
            Assert.Equal(20, float.Parse(xy[3]), 0);
        }

        [Fact]
        public void New_AnsweredNo_ClearsBothSidesAndThePalettes()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.FromArgb(255, 0, 0)));
            Click(15, 15);                                      // the palettes mark the item's colours
            // No answers the dialog that New shows; after it both sides are emptied and neither
            // palette marks a swatch.
            answers.Enqueue("No");
            Call("NewCreate_Click", null, EventArgs.Empty);
            Assert.Empty(Front);
            Assert.Equal(-1, Get<MireRia.Controls.ExColorPanel>("pnlLineColorList").SelectedColor);
            Assert.Equal(-1, Get<MireRia.Controls.ExColorPanel>("pnlInsideColorList").SelectedColor);
        }

        [Fact]
        public void PlaceImage_TheChosenFileGoesOnTopSelected()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            // The file dialog's empty name box gets the full path.
            fill = Path.Combine(folder, "jobtest.png");
            new Bitmap(40, 20).Save(fill, System.Drawing.Imaging.ImageFormat.Png);
            answers.Enqueue("Open");
            Call("btnImage_Click", null, EventArgs.Empty);
            File.Delete(fill);
            // Index 1 is on top of the rectangle; the image keeps its 40 by 20 pixels but is sized
            // 10 by 10 mm.
            Assert.Equal(new Size(40, 20), Front[1].Img.Size);
            Assert.Equal(new SizeF(10, 10), new SizeF(Front[1].Width, Front[1].Height));   // mm, whatever the zoom
            Assert.Equal(1, Selected);
        }

        [Fact]
        public void SaveAndOpenDesign_PrdWithItsPrb()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            Add(Back, Rect(30, 20, 5, 5, Color.White), Rect(50, 20, 5, 5, Color.White));
            string file = Path.Combine(folder, "jobtest");
            fill = file;                                        // the dialog adds ".prd"
            // The first dialog picks the design kind, and the second is the file dialog, answered
            // with Save.
            foreach (string a in new[] { "デザイン", "Save" }) answers.Enqueue(a);
            Call("btnSave_Click", null, EventArgs.Empty);
            fill = file + ".prd";
            foreach (string a in new[] { "No", "Open" }) answers.Enqueue(a);
            Call("btnRead_Click", null, EventArgs.Empty);      // "save the current one?", then the file
            File.Delete(file + ".prd");
            File.Delete(file + ".prb");
            // The front came back from the .prd file and the back from the .prb beside it.
            Assert.Equal(10, Assert.Single(Front).PosX);
            Assert.Equal(new[] { 30f, 50f }, Back.Select(i => i.PosX).ToArray());
            Type settings = typeof(FormMain).Assembly.GetType("MireRia.Properties.Settings");
            // The saved name is changed to capital letters before saving again through the same
            // two dialogs.
            settings.GetProperty("SaveDataName").SetValue(settings.GetProperty("Default").GetValue(null), "jobtest.PRD");
            foreach (string a in new[] { "デザイン", "Save" }) answers.Enqueue(a);
            Call("btnSave_Click", null, EventArgs.Empty);      // a name in capitals: the back goes to its own file
            List<pDrawItem> saved = new List<pDrawItem>();
            // Reading the .PRD alone gives only the one front item, so the back was kept out of
            // it.
            Call("DeSerializeDalmeviaData", file + ".PRD", saved);
            File.Delete(file + ".PRD");
            File.Delete(file + ".prb");
            Assert.Equal(10, Assert.Single(saved).PosX);
            // Every queued caption was used, so each expected dialog appeared.
            Assert.Empty(answers);
        }

        [Fact]
        public void SaveAndOpenTemplate_ThroughItsDialogs()
        {
            string dir = Path.Combine(Application.StartupPath, "Template");
            // made records whether the test created the folder, so the test removes it only in
            // that case.
            bool made = !Directory.Exists(dir);
            Directory.CreateDirectory(dir);                     // the build makes it beside the program
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            Add(Back, Rect(30, 20, 5, 5, Color.White), Rect(50, 20, 5, 5, Color.White));
            foreach (string a in new[] { "テンプレート", "OK", "OK", "No" }) answers.Enqueue(a);
            Call("btnSave_Click", null, EventArgs.Empty);       // SaveAs, then the template's name
            Call("btnTmplateRead_Click", null, EventArgs.Empty);    // SelectTemplate, then "save the current one?"
            File.Delete(Path.Combine(dir, "jobtest.prt"));
            File.Delete(Path.Combine(dir, "jobtest.prtb"));
            if (made) Directory.Delete(dir);
            // Reading the template back restores the front item and both back items.
            Assert.Equal(10, Assert.Single(Front).PosX);
            Assert.Equal(new[] { 30f, 50f }, Back.Select(i => i.PosX).ToArray());
            Assert.Empty(answers);
        }

        [Fact]
        public void Print_BackSideKeepsItsMask_FrontHasNoGrip()
        {
            Add(Front, Rect(0, 0, 91, 55, Color.Black));
            Add(Back, Rect(0, 0, 91, 55, Color.Black));
            // At 100 dpi a 91 by 55 mm card is 91 / 25.4 × 100 ≈ 358 by 55 / 25.4 × 100 ≈ 217
            // pixels, the page size used below.
            Set("_prtdpi", 100);
            // The rbOmote radio button on the side chooser is checked to print the front and
            // cleared to print the back.
            RadioButton front = Get<SelectPrintSide>("_sps").rbOmote;
            foreach (bool isFront in new[] { true, false })
            {
                front.Checked = isFront;
                using (Bitmap page = new Bitmap(358, 217))
                using (Graphics g = Graphics.FromImage(page))
                {
                    Rectangle r = new Rectangle(0, 0, 358, 217);
                    Call("pd_PrintPage", null, new PrintPageEventArgs(g, r, r, null));
                    // Near the bottom-right corner the front prints black and the back prints
                    // white, because the back keeps its mask on paper.
                    Assert.Equal(isFront ? Color.Black.ToArgb() : Color.White.ToArgb(), page.GetPixel(350, 210).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), page.GetPixel(350, 100).ToArgb());   // where the front's grip shows on screen
                }
            }
        }

        [Fact]
        public void Close_AnsweredNo_KeepsTheWindow()
        {
            Add(Front, Rect(10, 10, 20, 10, Color.White));
            answers.Enqueue("No");
            // Cancel starts false; the handler has to set it once No is answered.
            FormClosingEventArgs e = new FormClosingEventArgs(CloseReason.UserClosing, false);
            Call("FormMain_FormClosing", form, e);
            Assert.True(e.Cancel);
        }

        // The rules the jobs rest on

        [Fact]
        public void UtilNum_ConvertsBetweenMmPixelsAndCanvasPoints()
        {
            // At 300 dpi, 25.4 mm is one inch, or 300 pixels, and ToMM converts back.
            Assert.Equal(300f, UtilNum.ToPixel(25.4f, 300), 3);
            Assert.Equal(25.4f, UtilNum.ToMM(300f, 300), 3);
            // 55 mm at 100 dpi is 216.54, which rounds to 217.
            Assert.Equal(217, UtilNum.ConvI(55 / 25.4f * 100f));
            // With the two dpi values equal, PixelToPoint scales by the zoom, 100 × 0.5 = 50, and
            // PointToPixel undoes it.
            Assert.Equal(50, UtilNum.PixelToPoint(100f, 0.5f, 300, 300));
            Assert.Equal(100f, UtilNum.PointToPixel(50, 0.5f, 300, 300));
            float dpi = UtilNum.GetDpi(910, 91, 0.5f);          // 10 canvas points a mm
            Assert.Equal(910, UtilNum.toPoint(91, dpi, dpi, 0.5f));
            // From 0, 0 to 0, 10 is 90 degrees; unparsable strings fall back to 0 or to the given
            // default.
            Assert.Equal(90, UtilNum.GetDegrees(0, 0, 0, 10), 3);
            Assert.Equal(0, UtilNum.StrToInt("abc"));
            Assert.Equal(3f, UtilNum.ToFloat("x", 3));
            Assert.Equal(1.5m, UtilNum.ToDecimal("1.5", 0));
        }

        [Fact]
        public void SaveLoad_RoundTripKeepsEveryField()
        {
            // Every field gets a value other than its default: text containing & and <, a
            // half-transparent colour, Transparent, a bold font and an image.
            pDrawItem t = new pDrawItem { dType = DrawType.image, fType = FileType.prd, PosX = 1.5f, PosY = 2, Width = 30, Height = 20, Angle = 15, PenSize = 2, Layer = 0, Lock = 1, Text = "A&<b>",
                ForeColor = Color.FromArgb(128, 10, 20, 30), InsideColor = Color.Transparent, FontStyle = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold), Img = Png(new Bitmap(4, 3)) };
            string file = Path.GetTempFileName();
            Call("SerializeDalmeviaData", file, new List<pDrawItem> { t }, false);
            List<pDrawItem> back = new List<pDrawItem>();
            Call("DeSerializeDalmeviaData", file, back);
            File.Delete(file);
            pDrawItem r = Assert.Single(back);
            // Colours compare by ARGB and the font by size, style and name, because the read items
            // hold new objects.
            Assert.Equal(new object[] { t.dType, t.fType, t.PosX, t.PosY, t.Width, t.Height, t.Angle, t.PenSize, t.Lock, t.Text, t.ForeColor.ToArgb(), t.InsideColor.ToArgb(), t.FontStyle.Size, t.FontStyle.Style, t.FontStyle.Name },
                         new object[] { r.dType, r.fType, r.PosX, r.PosY, r.Width, r.Height, r.Angle, r.PenSize, r.Lock, r.Text, r.ForeColor.ToArgb(), r.InsideColor.ToArgb(), r.FontStyle.Size, r.FontStyle.Style, r.FontStyle.Name });
            // The image comes back at its 4 by 3 size.
            Assert.Equal(new Size(4, 3), r.Img.Size);
        }

        [Fact]
        public void UtilDraw_FrontShowsTheGrip_BackTheMask_PrintNoGrip()
        {
            // 91 x 55 mm at 10 points a mm: grip 15 mm wide from 20 mm down on the right edge, mask 20 x 15 mm
            float dpi = UtilNum.GetDpi(910, 91, 1);
            List<pDrawItem> card = new List<pDrawItem> { Rect(0, 0, 91, 55, Color.Black) };
            using (UtilDraw d = new UtilDraw(910, 550, (int)dpi))
            {
                // On screen, the front shows its grip: 27.5 mm down the right edge is inside it,
                // so light grey, while the bottom corner is the card's black.
                Bitmap b = d.DrawItems(card, -1, dpi, 1, true, false);
                Assert.Equal(Color.LightGray.ToArgb(), b.GetPixel(905, 275).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), b.GetPixel(905, 540).ToArgb());
                // The back has no grip, so 905, 275 is black, and 905, 540 lies in the 20 by 15 mm
                // corner mask, so white.
                b = d.DrawItems(card, -1, dpi, 1, false, false);
                Assert.Equal(Color.Black.ToArgb(), b.GetPixel(905, 275).ToArgb());
                Assert.Equal(Color.White.ToArgb(), b.GetPixel(905, 540).ToArgb());
                // Printing the front leaves out the grip, so the card's black shows there.
                b = d.DrawItems(card, -1, dpi, 1, true, true);
                Assert.Equal(Color.Black.ToArgb(), b.GetPixel(905, 275).ToArgb());
            }
        }
    }
}
