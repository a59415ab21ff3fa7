/*
 * xUnit tests that drive the CalriRen focus, macro, drawing, configuration and string helpers on
 * real forms, raising key and mouse events by reflection and pumping the message loop after each
 * step. The static helpers Raise, Enter, NewForm and Text are shared by all tests, while each test
 * builds its own controls and component, so no state passes between tests. A test applies a
 * sequence of inputs, asserts on focus, colours or collected output, and closes any form it
 * opened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalriRen;
using CalriRen.Components.FocusEvent;
using CalriRen.Controls;
using CalriRen.StringExtension;
using CalriRen.cls.Component;
using Xunit;

namespace Tests {
    // Keys are raised through the controls' own On* methods: SendKeys does not reach windows under Xvfb.
    public class CalriRenTests {
        /// <summary>
        /// The protected On* method is found by name on Control and invoked on c, so the control's
        /// handlers run as if Windows had raised the event; Invoke dispatches virtually, so an
        /// override in a subclass runs too. A misspelled name makes GetMethod return null and the
        /// call throw. DoEvents then lets queued messages such as focus changes be handled before
        /// the caller asserts.
        /// </summary>
        static void Raise(Control c, string on, EventArgs e) {
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
            Application.DoEvents();
        }
        /// <summary>
        /// With shift true the key data is Return|Shift, so the event's Shift property reads true;
        /// otherwise it is a plain Return.
        /// </summary>
        static void Enter(Control c, bool shift = false) {
            Raise(c, "OnKeyDown", new KeyEventArgs(Keys.Return | (shift ? Keys.Shift : Keys.None)));
        }
        /// <summary>
        /// The form is shown before returning because a control on a hidden form cannot take focus,
        /// and the tests call Focus right after this.
        /// </summary>
        static Form NewForm(params Control[] cs) {
            Form f = new Form();
            f.Controls.AddRange(cs);
            f.Show();
            Application.DoEvents();
            return f;
        }
        /// <summary>
        /// Names matter: the components under test find controls by Name, and several tests leave a
        /// control unnamed to check that case.
        /// </summary>
        static TextBox Text(string name) {
            TextBox t = new TextBox();
            t.Name = name;
            return t;
        }

        /// <summary>
        /// Checks Enter and Shift+Enter moves along FocusMoveDirection, the IN/OUT events,
        /// returning focus after a button click, the focus history and the single wiring of a
        /// container.
        /// </summary>
        [Fact]
        public void FocusEvent_MovesInOrder_ReportsInOut_GoesBackOnClick() {
            TextBox a = Text("txtA"), b = Text("txtB"), c = Text("txtC"), x = new TextBox();   // x has no name
            Button btn = new Button(); btn.Name = "btnBack";
            // b and c sit inside a Panel so that moves cross a container and the panel's
            // EnableChanged wiring can be counted.
            Panel pnl = new Panel(); pnl.Name = "pnl"; pnl.Controls.AddRange(new Control[] { b, c });
            Form f = NewForm(x, a, pnl, btn);
            cFocusEvent fe = new cFocusEvent();
            fe.FocusMoveDirection = new[] { "txtA", "txtB", "txtC" };
            fe.ButtonClickFocusBack = true;
            // The handler is attached before the pumping loop below, so it is in place when the
            // timer-driven wiring runs.
            fe.SetParentForm += (s, e) => e.Form = f;
            List<string> io = new List<string>();
            // One Enter logs two entries, e.g. OUT txtA then IN txtB.
            fe.OnFocusChange += (s, e) => io.Add(e.FocusInOut + " " + ((Control)e.TargetControl).Name);
            int panelEnabled = 0;
            // Only events sent by pnl are counted; a count of 2 at the end would mean its handler
            // had been attached twice.
            fe.EnableChanged += (s, e) => { if (s == pnl) panelEnabled++; };
            // 30 × 10 ms gives about 300 ms of pumping, three timer periods, and DoEvents lets the
            // WinForms timer tick on this thread.
            for (int i = 0; i < 30; i++) { Thread.Sleep(10); Application.DoEvents(); } // wired by the 100 ms timer
            a.Focus(); Application.DoEvents();
            // Drops the entries caused by focusing a, so the next assertion sees only the Enter
            // move.
            io.Clear();

            Enter(a);
            Assert.True(b.Focused);
            Assert.Equal(new[] { "OUT txtA", "IN txtB" }, io.ToArray());
            Enter(b);
            Enter(c);                                           // the last entry has no successor
            Assert.True(c.Focused);
            // Shift is signalled by a ShiftKey key-down alone; the Enter presses that follow carry
            // no Shift modifier, so the test expects the component to remember the state until the
            // ShiftKey key-up.
            Raise(c, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey));
            Enter(c); Enter(b); Enter(a);                       // Shift+Enter goes back, and stops at the first
            // Trace from c: c→b, b→a, then a stays because txtA is the first entry.
            Assert.True(a.Focused);
            // Releasing Shift restores forward moves for the rest of the test.
            Raise(a, "OnKeyUp", new KeyEventArgs(Keys.ShiftKey));

            Enter(a);
            btn.Focus(); Application.DoEvents();
            // Enter from a put focus on b before the button took it, so the click with
            // ButtonClickFocusBack on is expected to return focus to b.
            btn.PerformClick(); Application.DoEvents();
            Assert.True(b.Focused);
            string[] h = fe.GetFocusHistoryName();
            // Only the last four names are compared because earlier moves are also in the history;
            // h must hold at least four names or the segment constructor throws.
            Assert.Equal(new[] { "txtA", "txtB", "btnBack", "txtB" }, new ArraySegment<string>(h, h.Length - 4, 4));
            x.Focus(); Application.DoEvents();
            Enter(x);                                           // a control with no name is in no entry
            Raise(x, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey));
            Enter(x);
            Raise(x, "OnKeyUp", new KeyEventArgs(Keys.ShiftKey));
            Assert.True(x.Focused);

            // Disabling the panel is expected to raise EnableChanged once from it, even though it
            // holds two entries of the order.
            pnl.Enabled = false;                                // a container is wired once
            Assert.Equal(1, panelEnabled);
            f.Close();
        }

        [Fact]
        public void FocusEvent_Shiftback_And_FocusBackBtnCtrlName_AreRead() {
            TextBox a = Text("txtA"), b = Text("txtB");
            Button other = new Button(); other.Name = "btnOther";
            Form f = NewForm(a, b, other);
            cFocusEvent fe = new cFocusEvent();
            fe.FocusMoveDirection = new[] { "txtA", "txtB" };
            fe.Shiftback = false;
            fe.ButtonClickFocusBack = true;
            fe.FocusBackBtnCtrlName = new[] { "btnBack" };
            fe.SetParentForm += (s, e) => e.Form = f;
            for (int i = 0; i < 30; i++) { Thread.Sleep(10); Application.DoEvents(); }
            b.Focus(); Application.DoEvents();

            // Shift is both held and passed as a modifier here, so neither way of signalling it
            // moves focus back from b to a.
            Raise(b, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey));
            Enter(b, true);
            Assert.True(b.Focused);
            other.Focus(); Application.DoEvents();
            // btnOther is not in FocusBackBtnCtrlName, so clicking it keeps focus on it even
            // though ButtonClickFocusBack is true.
            other.PerformClick(); Application.DoEvents();
            Assert.True(other.Focused);
            f.Close();
        }

        [Fact]
        public void FocusControl_MovesByFocusMove_ColoursCaption_RunsMacro_FillsCat() {
            TextBox code = Text("txtCode"), name = Text("txtName");
            Label lblCode = new Label(), lblName = new Label(), cat = new Label();
            // lblCustomer_cat is the label that the Customer entry passed to controlTextInHash
            // below is expected to fill.
            lblCode.Name = "lblCode"; lblName.Name = "lblName"; cat.Name = "lblCustomer_cat";
            CheckBox member = new CheckBox(); member.Name = "chkMember";
            TextBox note = Text("txtNote");                             // no caption label lblNote
            Button btn = new Button(); btn.Name = "btnOk";
            RadioButton rdoA = new RadioButton(), rdoB = new RadioButton(); rdoA.Name = "rdoA"; rdoB.Name = "rdoB";
            Form f = NewForm(code, name, member, lblCode, lblName, cat, note, btn, rdoA, rdoB);
            f.KeyPreview = true;
            FocusControl fc = new FocusControl(f);
            // For text boxes the colours go to a caption label found through the txt and lbl
            // prefixes: txtCode gets lblCode, while txtNote has no lblNote.
            fc.setFocusColorChange(typeof(TextBox), Color.White, Color.Navy, "txt", "lbl");
            // Buttons take the colours themselves, and the test expects them restored on leave.
            fc.setFocusColorChange(typeof(Button), Color.White, Color.Navy);
            List<string> cmds = new List<string>();
            // Each macro command reaches the test as the sender of commandAnalyze, in the order it
            // runs.
            fc.commandAnalyze += (s, e) => cmds.Add(s.ToString());
            Color before = lblCode.BackColor;

            name.Focus(); code.Focus(); Application.DoEvents();   // the first control had focus before
            Assert.Equal(Color.Navy, lblCode.BackColor);
            Raise(f, "OnKeyDown", new KeyEventArgs(Keys.Return));       // FocusMove: txtCode,txtName,chkMember
            Assert.True(name.Focused);
            Assert.Equal(before, lblCode.BackColor);
            // Second Return: txtName→chkMember, the last entry of the FocusMove setting that
            // WebConfigMgr_GivesAppSettings reads.
            Raise(f, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.True(member.Focused);
            // On the last entry, Return runs chkMember's EnterKey macro and focus is expected to
            // stay.
            Raise(f, "OnKeyDown", new KeyEventArgs(Keys.Return));       // chkMember.EnterKey{ go; }
            Assert.Contains("go", cmds);
            Assert.True(member.Focused);

            fc.controlTextInHash(new System.Collections.Hashtable { { "Customer", "Yamada" } });
            Assert.Equal("Yamada", cat.Text);

            Color btnBefore = btn.BackColor;
            btn.Focus(); Application.DoEvents();
            Assert.Equal(Color.Navy, btn.BackColor);
            note.Focus(); Application.DoEvents();
            Assert.Equal(btnBefore, btn.BackColor);                     // a Button gets its colours back on leave
            fc.setFocusControllString("txtCode,rdoA,rdoB");             // the chained radio has no entry
            rdoA.Focus(); Application.DoEvents();
            Raise(f, "OnKeyDown", new KeyEventArgs(Keys.Return));
            // Return from rdoA is expected to leave focus on it with this order.
            Assert.True(rdoA.Focused);
            fc.setFocusControllString("txtCode,rdoA,rdoNone,txtName");  // nor a control
            Raise(f, "OnKeyDown", new KeyEventArgs(Keys.Return));
            // rdoNone names no control on the form, and focus is expected to stay on rdoA rather
            // than skip ahead to txtName.
            Assert.True(rdoA.Focused);
            f.Close();
        }

        [Fact]
        public void FocusControl_Macro_IfElse() {
            TextBox m1 = Text("mcr1"), m2 = Text("mcr2"), m3 = Text("mcr3"), m4 = Text("mcr4");
            Form f = NewForm(m1, m2, m3, m4);
            FocusControl fc = new FocusControl(f);
            List<string> cmds = new List<string>();
            fc.commandAnalyze += (s, e) => cmds.Add(s.ToString());
            Func<Control, string> run = c => {
                cmds.Clear();
                Raise(c, "OnEnter", EventArgs.Empty);
                // Entries with a comma or a dot are dropped: for mcr4 the text if(1.5==1.50) is
                // filtered out while its command eq stays, giving the expected string.
                return string.Join(" ", cmds.FindAll(x => !x.Contains(",") && !x.Contains(".")));
            };
            Assert.Equal("no", run(m1));                // if(1==2){ yes; } else{ no; }
            Assert.Equal("after", run(m2));             // if(1==2){ yes; } after;
            Assert.Equal("if(2==2) yes", run(m3));      // if(2==2){ yes; } else{ no; }
            Assert.Equal("if(1!=a) ne eq if(a1==a1) same", run(m4));   // if(1!=a){ ne; } if(1.5==1.50){ eq; } if(a1==a1){ same; }
            f.Close();
        }

        [Fact]
        public void FocusAutoControl_TabOrder_SkipsButtonsDisabledAndGroup_Colours() {
            Panel p = new Panel(); p.Name = "pnl";
            TextBox t1 = Text("t1"), t2 = Text("t2"), t3 = Text("t3"), t4 = Text("t4");
            Button btn = new Button(); btn.Name = "btn";
            GroupBox grp = new GroupBox(); grp.Name = "grp";
            RadioButton r1 = new RadioButton(), r2 = new RadioButton();
            r1.Name = "r1"; r2.Name = "r2";
            grp.Controls.AddRange(new Control[] { r1, r2 });
            p.Controls.AddRange(new Control[] { t3, btn, t1, grp, t2, t4 });
            // Collection order differs from TabIndex, so the moves below show that TabIndex
            // decides: t1 0, t2 1, btn 2, grp 3, t3 4, t4 5.
            t1.TabIndex = 0; t2.TabIndex = 1; btn.TabIndex = 2; grp.TabIndex = 3; r1.TabIndex = 0; r2.TabIndex = 1; t3.TabIndex = 4; t4.TabIndex = 5;
            t2.Enabled = false;
            Form f = NewForm(p);
            FocusAutoControl fa = new FocusAutoControl(p);
            Color orig = t1.BackColor;

            // Focusing t3 and then t1 gives t1 a real focus change, so it takes TargetBackColor.
            t3.Focus(); t1.Focus(); Application.DoEvents();
            Assert.Equal(fa.TargetBackColor, t1.BackColor);
            Enter(t1);
            Assert.True(t3.Focused);                    // not t2 (disabled), btn, nor r1/r2 (GroupBox)
            Assert.Equal(orig, t1.BackColor);
            Assert.Equal(fa.TargetBackColor, t3.BackColor);
            Enter(t3, true);
            Assert.True(t1.Focused);                    // back over the GroupBox
            Enter(t1, true);
            Assert.True(t4.Focused);                    // first wraps to last
            Enter(t4);
            Assert.True(t1.Focused);                    // and last to first
            // An ENTERMOVE(name) tag overrides the order: Return on t4 goes to t3 instead of
            // wrapping to t1.
            t4.Tag = "ENTERMOVE(t3)";
            t4.Focus(); Application.DoEvents();
            Enter(t4);
            Assert.True(t3.Focused);

            Panel p2 = new Panel(); p2.Top = 100;
            GroupBox grp2 = new GroupBox(); grp2.Name = "grp2";
            RadioButton r3 = new RadioButton(), r4 = new RadioButton();
            r3.Name = "r3"; r4.Name = "r4";
            grp2.Controls.AddRange(new Control[] { r3, r4 });
            TextBox t5 = Text("t5"), u = new TextBox();     // u has no name
            u.Top = 30;
            // In the second panel a GroupBox holds TabIndex 0, so t5 is the first reachable
            // control and u, which has no name, is the last.
            p2.Controls.AddRange(new Control[] { grp2, t5, u });
            grp2.TabIndex = 0; r3.TabIndex = 0; r4.TabIndex = 1; t5.TabIndex = 1; u.TabIndex = 2;
            f.Controls.Add(p2); Application.DoEvents();
            FocusAutoControl fa2 = new FocusAutoControl(p2);
            Color uOrig = u.BackColor;
            u.Focus(); Application.DoEvents();
            Assert.Equal(fa2.TargetBackColor, u.BackColor);
            t5.Focus(); Application.DoEvents();
            Assert.Equal(uOrig, u.BackColor);               // its colour is back under its given name
            Enter(t5, true);
            Assert.True(u.Focused);                         // back over a GroupBox at the start wraps to the last
            f.Close();
        }

        [Fact]
        public void ControlExtension_FindsNestedControls() {
            TextBox inner = Text("inner");
            Panel p = new Panel(); p.Controls.Add(inner);
            Form f = NewForm(p);
            ControlExtension ces = new ControlExtension();
            ces.initControlAnalize(f);
            Assert.Same(inner, ces.GetControlNameByObject("inner"));
            Assert.Null(ces.GetControlNameByObject("none"));
            // Two controls are expected, the panel and its nested text box, without the form
            // itself.
            Assert.Equal(2, ces.getControls.Length);
            f.Close();
        }

        [Fact]
        public void WebConfigMgr_GivesAppSettings() {
            WebConfigMgr w = new WebConfigMgr();
            Assert.Equal("txtCode,txtName,chkMember", w.GetKeyValue("FocusMove"));
            Assert.Equal(1, w.GetDataSet().Tables[0].Rows.Count);
            // A missing key throws a plain Exception whose message is checked verbatim;
            // Assert.Throws passes only for that exact type.
            Assert.Equal("項目が存在しません。", Assert.Throws<Exception>(() => w.GetKeyValue("none")).Message);
        }

        [Fact]
        public void DrawKit2_ShowsFitsZoomsDocksAndMovesLines() {
            DrawKit2 d = new DrawKit2();
            Form f = NewForm(d);
            // Child controls are looked up by Name, so a wrong name yields null and fails at first
            // use.
            Control top = d.Controls["pnlTop"], body = d.Controls["pnlBody"];
            Control pic = body.Controls["pictureBox1"], hLine = body.Controls["pnlScaleHorizon"];
            RadioButton check = (RadioButton)top.Controls["rdoCheck"], hand = (RadioButton)top.Controls["rdoHand"];
            ((Button)top.Controls["btnZoomUp"]).PerformClick();         // before any drawing: no zoom
            ((Button)top.Controls["btnZoomDown"]).PerformClick();
            check.PerformClick();                                       // and no mark
            Raise(pic, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 0));
            // Moving and pressing on the empty picture box before any drawing is loaded must not
            // throw.
            Raise(pic, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            hand.PerformClick();
            using (Bitmap wide = new Bitmap(800, 400))
            using (MemoryStream ms = new MemoryStream()) {
                wide.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                d.LoadStream("w", ms.ToArray());
            }
            // At most 40 zoom-out steps, stopping early if the box ever reaches zero height.
            for (int i = 0; i < 40 && pic.Height > 0; i++) ((Button)top.Controls["btnZoomDown"]).PerformClick();
            Assert.True(pic.Width > 0 && pic.Height > 0);               // zoom out stops short of an empty box
            ((Button)top.Controls["btnFit"]).PerformClick();
            byte[] png;
            using (Bitmap bmp = new Bitmap(300, 600))
            using (Graphics g = Graphics.FromImage(bmp))
            using (MemoryStream ms = new MemoryStream()) {
                g.Clear(Color.White);
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                png = ms.ToArray();
            }
            d.LoadStream("k", png);
            // The 300×600 image is twice as tall as wide, so the box should keep Height ≈ 2 ×
            // Width within ±2 pixels of rounding.
            Action keepsProportions = () => Assert.InRange(pic.Height - 2 * pic.Width, -2, 2);
            // Example: with a body 500 pixels high the fitted width is 500 / 2 = 250 and the
            // height about 500.
            Assert.Equal(body.Height / 2, pic.Width);               // a tall image is fitted to the height
            keepsProportions();
            ((Button)top.Controls["btnZoomUp"]).PerformClick();
            ((Button)top.Controls["btnZoomUp"]).PerformClick();
            // Each zoom-in multiplies by 1.2 with truncation after every step: from 250, 250 × 1.2
            // = 300, then 300 × 1.2 = 360.
            Assert.Equal((int)((int)(body.Height / 2 * 1.2m) * 1.2m), pic.Width);
            keepsProportions();
            for (int i = 0; i < 40; i++) ((Button)top.Controls["btnZoomDown"]).PerformClick();   // as far down as it goes
            ((Button)top.Controls["btnFit"]).PerformClick();
            // After zooming far out, Fit gives the same width as the first fit.
            Assert.Equal(body.Height / 2, pic.Width);
            keepsProportions();

            Func<int, int, int> grayAt = (px, py) => {                 // gray pixels of a ✔ whose corner is at the pointer
                using (Bitmap shot = new Bitmap(pic.Width, pic.Height)) {
                    pic.DrawToBitmap(shot, new Rectangle(0, 0, pic.Width, pic.Height));
                    int n = 0;
                    // Scans the 61×61 square up and to the left of the point, counting pixels with
                    // equal R, G and B below 200; a point closer than 60 to the top or left edge
                    // would make GetPixel throw.
                    for (int sx = px - 60; sx <= px; sx++)
                        for (int sy = py - 60; sy <= py; sy++) {
                            Color c = shot.GetPixel(sx, sy);
                            if (c.R == c.G && c.G == c.B && c.R < 200) n++;
                        }
                    return n;
                }
            };
            // The system cursor and the MouseMove event are moved to the same point.
            Action<int, int> moveTo = (px, py) => {
                Cursor.Position = pic.PointToScreen(new Point(px, py));
                Raise(pic, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, px, py, 0));
            };
            // The cursor is placed before Check is chosen, so the mark first shows at (100, 100).
            Cursor.Position = pic.PointToScreen(new Point(100, 100));
            check.PerformClick();                                       // the gray ✔ waits at the pointer
            moveTo(100, 400);
            Assert.True(grayAt(100, 400) > 0);                          // and follows it
            Assert.Equal(0, grayAt(100, 100));                          // leaving none behind
            d.LoadStream("k2", png);                                    // another drawing, still in Check mode
            moveTo(200, 300);
            Assert.True(grayAt(200, 300) > 0);
            hand.PerformClick();

            d.Menu_Dock = DrawKit2.MENU_DOCK.Left;
            Assert.Equal(DockStyle.Left, top.Dock);
            // Docking the menu to the left re-lays its buttons, and the test expects rdoCheck at
            // Top 39.
            Assert.Equal(39, top.Controls["rdoCheck"].Top);
            int y = hLine.Top;
            d.ScaleMove(DrawKit2.MOVE_DIREC.Down);
            Assert.Equal(y + 10, hLine.Top);
            f.Close();
        }

        [Fact]
        public void StringHelpers_OnTheCallersInputs() {
            clsStringExtension s = new clsStringExtension();
            Assert.Null(s.csvSplit(null));
            // Items are trimmed: " txtA , txtB" gives "txtA" and "txtB".
            Assert.Equal(new[] { "txtA", "txtB" }, s.csvSplit(" txtA , txtB"));
            Assert.Equal("2", s.csvSplit("{,2")[1]);
            // Whole matches are returned, parentheses included, not just the captured group.
            Assert.Equal(new[] { "(1==2)" }, s.getMatch("if(1==2)", "\\(([^(]*)\\)"));
            // "12" gives one match even though the optional fraction group is empty; "abc" gives
            // none.
            Assert.Single(s.getMatch("12", "([+-]?[0-9][0-9]*)(\\.[0-9]*[0-9])?"));
            Assert.Empty(s.getMatch("abc", "([+-]?[0-9][0-9]*)(\\.[0-9]*[0-9])?"));
            // A word counts only when it equals an entry: RadioButton is not found among Button
            // and EasyButton, while EasyGrid is.
            Assert.False(StringExtention.CompWordInWordArgs("RadioButton", new[] { "Button", "EasyButton" }));
            Assert.True(StringExtention.CompWordInWordArgs("EasyGrid", new[] { "PreviousEasyGrid", "EasyGrid" }));
            // The text inside NAME(...) is returned, and an empty string when the name is absent.
            Assert.Equal("TXTB", StringExtention.getFuncParam("ENTERMOVE", "ENTERMOVE(TXTB)"));
            Assert.Equal("", StringExtention.getFuncParam("ENTERMOVE", "OTHER"));
        }
    }
}
