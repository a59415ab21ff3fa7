/*
 * Reads the leading '#' macros of a cell's text into the shared _gData.dcTextDispControl
 * dictionary and draws special cell kinds with Win32 GDI calls: a progress bar, a two-colour
 * gradient bar and a combo-box face. SearchTextExpand has to fill that dictionary before
 * VProgressDraw runs, because the bar takes its colours and range from it and strips the stored
 * macros from the text it parses. GraphicsLoad builds square thumbnails of image files in the
 * visible rows and passes each one to SetGraph through Invoke, while tmrIcon_Tick polls until
 * pending icons arrive and then redraws. The rest shifts the screen by one record with BitBlt,
 * recomputes column numbers from left edges, and draws the header onto a given Graphics at
 * PrintOffSet.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Collections.Generic;

using EasyGrid.Model;
using EasyGrid.WindowsAPI;

namespace EasyGrid
{
    public partial class EasyGrid : System.Windows.Forms.UserControl
    {
        //テキスト表示コントロールの追加
        private void SearchTextExpand(string buf)
        {
            // Segments are read left to right, and the loop stops at the first empty segment, the
            // first one not starting with '#', or the first unrecognised macro, so only a run of
            // macros at the start counts. For "#FONT(Arial):#ALIGN(R):123" the keys "#FONT" and
            // "#ALIGN" get the whole segments and "123" ends the loop. A later segment of the same
            // kind overwrites an earlier one, and entries left from earlier calls are not cleared
            // here.
            foreach (string pattern in buf.Split(':'))
            {
                if (pattern.Equals("") || pattern == null || pattern[0] != '#')
                {
                    break;
                }
                    
                // Matching is a case-insensitive prefix test, but the stored value keeps the
                // segment's own casing and parameters so GetMacroParams can read them later.
                // "#SPAN(" does not match "#SPAND(..." or "#SPANMAX()" because the sixth character
                // differs, so the order of these tests does not hide the longer names.
                if (pattern.ToUpper().IndexOf("#WORDWRAP(") == 0)
                {
                    _gData.dcTextDispControl["#WORDWRAP"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#BAR_COLOR(") == 0)
                {
                    _gData.dcTextDispControl["#BAR_COLOR"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#BAR_OVERCOLOR(") == 0)
                {
                    _gData.dcTextDispControl["#BAR_OVERCOLOR"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#BAR_TEXTOUT(") == 0)
                {
                    _gData.dcTextDispControl["#BAR_TEXTOUT"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#BAR_RANGE(") == 0)
                {
                    _gData.dcTextDispControl["#BAR_RANGE"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#BACKCOLOR(") == 0)
                {
                    _gData.dcTextDispControl["#BACKCOLOR"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#FONT(") == 0)
                {
                    _gData.dcTextDispControl["#FONT"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#SPAN(") == 0)
                {
                    _gData.dcTextDispControl["#SPAN"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#SPAND(") == 0)
                {
                    _gData.dcTextDispControl["#SPAND"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#SPANU(") == 0)
                {
                    _gData.dcTextDispControl["#SPANU"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#NLR()") == 0)
                {
                    // #NLR, #NLD, #SPANMAX and #CAMMA match only with empty parentheses, while
                    // #NOVISIBLE, #READONLY and #LABEL match any segment that merely starts with
                    // those words.
                    _gData.dcTextDispControl["#NLR"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#NLD()") == 0)
                {
                    _gData.dcTextDispControl["#NLD"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#SPANMAX()") == 0)
                {
                    _gData.dcTextDispControl["#SPANMAX"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#ALIGN(") == 0)
                {
                    _gData.dcTextDispControl["#ALIGN"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#CAMMA()") == 0)
                {
                    _gData.dcTextDispControl["#CAMMA"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#RUBI(") == 0)
                {
                    _gData.dcTextDispControl["#RUBI"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#NOVISIBLE") == 0)
                {
                    _gData.dcTextDispControl["#NOVISIBLE"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#READONLY") == 0)
                {
                    _gData.dcTextDispControl["#READONLY"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#CELLCOLOR(") == 0)
                {
                    _gData.dcTextDispControl["#CELLCOLOR"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#TEXTBKCOLOR(") == 0)
                {
                    _gData.dcTextDispControl["#TEXTBKCOLOR"] = pattern;
                }
                else if (pattern.ToUpper().IndexOf("#LABEL") == 0)
                {
                    _gData.dcTextDispControl["#LABEL"] = pattern;
                }
                else
                {
                    // An unknown '#' segment ends parsing just as plain text does, so macros after
                    // it are ignored.
                    break;
                }
            }
        }
        /// <summary>
        /// Returns the text between the first '(' and the next ')', e.g. "R" for "#ALIGN(R)";
        /// without both brackets the split gives fewer than three parts and null is returned.
        /// </summary>
        private string GetMacroParamsOne(string buf)
        {
            string[] parts = buf.Split('(', ')');
            if (parts.Length < 3)
            {
                return null;
            }
            else
            {
                return parts[1];
            }
        }
        /// <summary>
        /// Same split as GetMacroParamsOne, but the inner text is divided on commas:
        /// "#BAR_RANGE(80,100)" gives ["80","100"] and "#NLR()" gives a single empty string. Null
        /// comes back when a bracket is missing.
        /// </summary>
        private string[] GetMacroParams(string buf)
        {
            string[] parts = buf.Split('(', ')');
            if (parts.Length < 3)
            {
                return null;
            }
            else
            {
                return parts[1].Split(',');
            }
        }
        /// <summary>
        /// Draws a horizontal progress bar in the cell (csx,csy)-(cex,cey) for the integer left in
        /// DispText once the stored macro segments are removed. Up to point the bar uses
        /// BarColor1/2, and any value beyond point is drawn after it in OverColor1/2. Both point
        /// and maxpoint default to 100.
        /// </summary>
        private void VProgressDraw(IntPtr hdc,
                               int csx, int csy, int cex, int cey,
                               string DispText)
        {
            Color BarColor1 = Color.GreenYellow;
            Color BarColor2 = Color.DarkSeaGreen;
            Color OverColor1 = Color.Red;
            Color OverColor2 = Color.DarkRed;
            IntPtr pen1 = (IntPtr)0;
            int value = 0;
            decimal maxpoint = 100;
            decimal point = 100;

            // The raw text is searched case-sensitively, and a cell marked "#NOVISIBLE" draws
            // nothing at all, not even the frame.
            if (DispText.IndexOf("#NOVISIBLE") >= 0)
            {
                return;
            }

            if (_gData.dcTextDispControl.ContainsKey("#BAR_COLOR"))
            {
                // "#BAR_COLOR(c1,c2)" sets the two gradient colours through GetColorCode; fewer
                // than two values keep the defaults.
                string[] colors = GetMacroParams(_gData.dcTextDispControl["#BAR_COLOR"]);
                if (colors.Length >= 2)
                {
                    BarColor1 = GetColorCode(colors[0]);
                    BarColor2 = GetColorCode(colors[1]);
                }
            }
            if (_gData.dcTextDispControl.ContainsKey("#BAR_RANGE"))
            {
                // "#BAR_RANGE(p,m)" gives the threshold p where the over colour begins and the
                // full-scale value m; both go through int.Parse, so non-integer text throws here.
                string[] range = GetMacroParams(_gData.dcTextDispControl["#BAR_RANGE"]);
                if (range.Length >= 2)
                {
                    point = int.Parse(range[0]);
                    maxpoint = int.Parse(range[1]);
                }
            }
            if (_gData.dcTextDispControl.Count > 0)
            {
                foreach (string macroKey in _gData.dcTextDispControl.Keys)
                {
                    // Each stored macro segment plus its ':' is cut out, leaving the number:
                    // "#BAR_RANGE(80,100):90" becomes "90". This relies on SearchTextExpand having
                    // stored the exact segment text.
                    DispText = DispText.Replace(_gData.dcTextDispControl[macroKey] + ":", "");
                }
            }
            try
            {
                // Text that is not an integer falls back to 50, which is half the default range of
                // 100.
                value = int.Parse(DispText);
            }
            catch
            {
                value = 50;
            }
            try
            {
                pen1 = Win32API.CreatePen(PS_SOLID, 1, Win32API.ColorRef(SystemColors.InactiveCaption, 100));
                // The whole cell first gets a white-to-dark-gray background, then a one-pixel
                // frame in the InactiveCaption colour on all four sides.
                FillGradation(hdc, csx, csy, cex, cey, Color.White, Color.DarkGray, BACK_GRADATION.gNormal);

                //上
                Win32API.LineEx(hdc, csx, csy, cex, csy, pen1);
                //下
                Win32API.LineEx(hdc, csx, cey, cex, cey, pen1);
                //左
                Win32API.LineEx(hdc, csx, csy, csx, cey, pen1);
                //右
                Win32API.LineEx(hdc, cex, csy, cex, cey, pen1);

                // The inner width leaves one pixel on each side for the frame. Example: csx=0,
                // cex=102, maxpoint=100, value=60 gives barWidth = 100 * 60 / 100 = 60, filled
                // from x=1 to x=60.
                decimal barWidth = cex - csx - 2;
                barWidth *= (decimal)value / maxpoint;
                // A value at or below point fits in one bar in the normal colours.
                if (point >= value)
                {
                    FillGradation(hdc, csx + 1, csy + 1, csx + (int)barWidth, cey - 1, BarColor1, BarColor2, BACK_GRADATION.gNormal);
                }
                else
                {
                    // Past the threshold the normal part is cut at point. With inner width 100,
                    // point=80, maxpoint=100, value=90: barWidth = 80 and overWidth = 100*90/100 -
                    // 80 = 10, so the over colour fills x=80 to x=90, starting one pixel back to
                    // meet the normal part.
                    barWidth = cex - csx - 2;
                    barWidth *= point / maxpoint;
                    FillGradation(hdc, csx + 1, csy + 1, csx + (int)barWidth, cey - 1, BarColor1, BarColor2, BACK_GRADATION.gNormal);
                    decimal overWidth = cex - csx - 2;
                    overWidth *= (decimal)value / maxpoint;
                    overWidth -= barWidth;
                    FillGradation(hdc, csx + 1 + (int)barWidth - 1, csy + 1, csx + (int)barWidth + (int)overWidth, cey - 1, OverColor1, OverColor2, BACK_GRADATION.gNormal);
                }
            }
            finally
            {
                // The pen is deleted in finally even when drawing throws; DeleteObject receives
                // the zero handle if CreatePen never ran.
                Win32API.DeleteObject(pen1);
            }
        }
        /// <summary>
        /// Fills the cell with a gradient whose colours come from the second ':'-segment of
        /// DispText as comma-separated colour names, e.g. "x:Red,Blue"; a single name gives a flat
        /// fill. Only the top and bottom border lines are drawn, unlike the full frame in
        /// VProgressDraw.
        /// </summary>
        private void VBarDraw(IntPtr hdc,
                               int csx, int csy, int cex, int cey,
                               string DispText)
        {
            IntPtr pen1 = (IntPtr)0;
            string[] colors = DispText.Split(':')[1].Split(',');
            Color color1;
            Color color2;
            try
            {
                color1 = Color.FromName(colors[0]);
                if (colors.Length < 2)
                {
                    color2 = color1;
                }
                else
                {
                    color2 = Color.FromName(colors[1]);
                }
            }
            catch
            {
                // If Color.FromName throws, the bar falls back to a white-to-dark-gray gradient.
                color1 = Color.White;
                color2 = Color.DarkGray;
            }
            try
            {
                pen1 = Win32API.CreatePen(PS_SOLID, 1, Win32API.ColorRef(SystemColors.InactiveCaption, 100));
                FillGradation(hdc, csx, csy, cex, cey, color1, color2, BACK_GRADATION.gNormal);

                //上
                Win32API.LineEx(hdc, csx, csy, cex, csy, pen1);
                //下
                Win32API.LineEx(hdc, csx, cey, cex, cey, pen1);
            }
            finally
            {
                Win32API.DeleteObject(pen1);
            }
        }
        /// <summary>
        /// Paints a combo-box face: a GhostWhite-to-Silver gradient when controlEnabled, flat
        /// GhostWhite otherwise, a gray border inset one pixel at the corners, and a "▼" at the
        /// right edge. Every brush, pen and font created here is deleted in finally.
        /// </summary>
        private void VComboDraw(IntPtr hdc, IntPtr hdcC, IntPtr hMFont,
                                int csx, int csy, int cex, int cey,bool controlEnabled)
        {
            IntPtr hBrush1 = (IntPtr)0;
            IntPtr hBrush2 = (IntPtr)0;
            IntPtr hBrush3 = (IntPtr)0;
            IntPtr pen1 = (IntPtr)0;
            IntPtr pen2 = (IntPtr)0;
            IntPtr pen3 = (IntPtr)0;
            IntPtr hBarFont = (IntPtr)0;

            try
            {
                hBrush1 = Win32API.CreateSolidBrush(Win32API.ColorRef(Color.White));
                hBrush2 = Win32API.CreateSolidBrush(Win32API.ColorRef(Color.Silver));
                hBrush3 = Win32API.CreateSolidBrush(Win32API.ColorRef(Color.GhostWhite));

                pen1 = Win32API.CreatePen(PS_SOLID, 1, Win32API.ColorRef(SystemColors.InactiveCaption, 100));
                pen2 = Win32API.CreatePen(PS_SOLID, 1, Win32API.ColorRef(Color.Black, 100));
                pen3 = Win32API.CreatePen(PS_SOLID, 1, Win32API.ColorRef(Color.Gray, 100));
                if (controlEnabled)
                {
                    FillGradation(hdc, csx, csy, cex, cey, Color.GhostWhite, Color.Silver, BACK_GRADATION.gNormal);
                }
                else
                {
                    Win32API.FillRectEx(hdc, csx, csy, cex, cey, hBrush3);
                }

                //上
                Win32API.LineEx(hdc, csx + 1, csy, cex - 1, csy, pen3);
                //下
                Win32API.LineEx(hdc, csx + 1, cey, cex - 1, cey, pen3);
                //左
                Win32API.LineEx(hdc, csx, csy + 1, csx, cey - 1, pen3);
                //右
                Win32API.LineEx(hdc, (cex - 1), csy + 1, (cex - 1), cey - 1, pen3);

                // A size-6 font in the grid's font family is selected only to measure the height
                // of "A", which centres the arrow vertically; the arrow itself is drawn with
                // hMFont.
                hBarFont = Win32API.SetFont(hdc, 6, new StringBuilder(_gData.ft.FontFamily.Name), FontStyle.Regular);
                Win32API.SelectObject(hdc, hBarFont);
                Point fontSize = Win32API.getTextSize(hdc, new StringBuilder("A"));

                //▼ボタンの表示
                int dcsx = cex - 2 - 15;
                // The arrow box covers the 15 pixels left of cex-2. Example: csy=0, cey=20 and a
                // text height of 8 give dcsy = 0 + (20-8)/2 = 6.
                int dcsy = csy + ((cey - csy) - fontSize.Y) / 2;
                int dcex = cex - 2;
                int dcey = cey - 2;
                int arrowR = 0;
                int arrowG = 0;
                int arrowB = 0;

                // The arrow stays black (0,0,0) when enabled and turns Silver when disabled.
                if (controlEnabled == false)
                {
                    arrowR = Color.Silver.R;
                    arrowG = Color.Silver.G;
                    arrowB = Color.Silver.B;
                }

                Win32API.DrawText(hdc, hdcC, dcsx, dcsy, dcex, dcey, hMFont, new StringBuilder("▼"),
                                     arrowR, arrowG, arrowB, 100, true, "M");
            }
            finally
            {
                Win32API.DeleteObject(hBrush1);
                Win32API.DeleteObject(pen1);
                Win32API.DeleteObject(hBrush2);
                Win32API.DeleteObject(hBrush3);
                Win32API.DeleteObject(pen2);
                Win32API.DeleteObject(pen3);
                Win32API.DeleteObject(hBarFont);
            }
        }
        /// <summary>
        /// GraphThreading is true for the whole run and is cleared in finally. Each pass walks the
        /// rows now on screen and, for every file whose extension is one of the listed image types
        /// and that is not yet in FileGraph, builds a lineHeight-square thumbnail.
        /// </summary>
        private void GraphicsLoad()
        {
            try
            {
                GraphThreading = true;
                bool EndThreading;
                do
                {
                    EndThreading = true;
                    int sSposition = ScrollVerticalPosition;
                    int sMaxHeight = MaxLineFromScreen;
                    for (int i = sSposition; i < sSposition + sMaxHeight; i++)
                    {
                        string path = _gData.item.Tables[0].Rows[i]["FULLPATH"].ToString();
                        string ext = Path.GetExtension(path).ToUpper();
                        if (ext == ".JPG" || ext == ".JPEG" || ext == ".JPE" || ext == ".GIF" || ext == ".BMP" || ext == ".TIF" || ext == ".PNG")
                        {
                            if (!FileGraph.ContainsKey(path))
                            {
                                // The null entry goes in first so the same path is not loaded
                                // again while its thumbnail is still on the way to SetGraph.
                                FileGraph[path] = null;
                                Bitmap image = new Bitmap(path);
                                // The bitmap reaches FileGraph only through SetGraph, run by
                                // Invoke, which waits until it has finished; the full-size image
                                // is disposed afterwards.
                                this.Invoke(new delSetGraph(SetGraph), new object[] { path, new Bitmap(image, lineHeight, lineHeight) });
                                image.Dispose();
                            }
                        }
                        // If the scroll position changed during the pass, the pass stops and
                        // restarts from the new top row, so the rows now visible are loaded first.
                        if (sSposition != ScrollVerticalPosition)
                        {
                            EndThreading = false;
                            break;
                        }
                    }
                }
                while (EndThreading == false);
                return;
            }
            catch
            {
                // Any exception ends the load without being reported; finally still clears
                // GraphThreading.
                return;
            }
            finally
            {
                GraphThreading = false;
            }
        }
        /// <summary>
        /// Called through Invoke from GraphicsLoad; stores a further lineHeight-square copy of bmp
        /// and sets gDraw so a later paint can show it. On failure the entry is removed from
        /// FileGraph, so a later pass will try that path again.
        /// </summary>
        private void SetGraph(string path, Bitmap bmp)
        {
            try
            {
                FileGraph[path] = new Bitmap(bmp, lineHeight, lineHeight);
                gDraw = true;
            }
            catch
            {
                FileGraph[path].Dispose();
                FileGraph[path] = null;
                FileGraph.Remove(path);
            }
        }

        /// <summary>
        /// 未取得のアイコンが出揃うのを監視して画面描画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrIcon_Tick(object sender, EventArgs e)
        {
            // The timer is off while checking and is switched back on only when an icon is still
            // missing, so the check repeats on the next tick.
            tmrIcon.Enabled = false;
            //List内に未取得のアイコン参照テキストを持ってチェックする
            for (int i = 0; i < NoIconList.Count; i--, i++)
            {
                // Each entry is tab-separated text whose second field is the IconHistory key. The
                // "i--, i++" step leaves i unchanged, so after RemoveAt the next entry slides into
                // the same index. Example: with ["a\tk1","b\tk2"], k1 loaded and k2 not, "a\tk1"
                // is removed, then "b\tk2" stops the loop and stays in the list.
                string[] range = NoIconList[i].Split('\t');
                if (IconHistory[range[1]] == null)
                {
                    tmrIcon.Enabled = true;
                    return;
                }
                NoIconList.RemoveAt(i);
            }
            // Reached only once every entry has its icon; the list is emptied and the grid
            // redrawn, with NoClearDraw set first when MemorySafe is on.
            NoIconList.Clear();
            if (MemorySafe)
            {
                NoClearDraw = true;
            }
            redraw();
            return;
        }
        
        /// <summary>
        /// シフト時のビットブロック転送
        /// </summary>
        /// <param name="down"></param>
        private void screenShift(bool down)
        {
            // Shifts the data area by one record on the screen's DC, one record being lineHeight *
            // columnsList.Count pixels high.
            Graphics RGraph = this.CreateGraphics();
            IntPtr r_hdc = RGraph.GetHdc();
            IntPtr rgn = IntPtr.Zero;
            try
            {
                // The clip region starts below the header when headerDisplay is on and stops short
                // of any visible scroll bar, so the copy cannot paint over them.
                rgn = Win32API.CreateRectRgn(0, (headerDisplay ? 1 : 0) * (_gData.lineHeight * _gData.columnsList.Count),
                                    this.Width - (scrollBarVisible ? vscrBar.Width : 0), this.Height - (HscrollBarVisible ? hscrBar.Height : 0));
                Win32API.SelectClipRgn(r_hdc, rgn);
                // The BitBlt result is kept so that a failed copy falls back to a full redraw. For
                // an upward shift the else branch moves the block one record higher; when FixedRow
                // > 0 both source and target start one record lower, so the fixed row under the
                // header stays in place.
                bool copied;
                string macroString = "";
                // The control strings are joined only to test whether any exist; an empty result
                // skips the control repaint below.
                for (int cx = 0; cx < _gData.controlString.Length; cx++)
                {
                    macroString += _gData.controlString[cx];
                }
                //下にシフト
                if (down)
                {
                    // Down: the block starting one record below the header moves one record lower.
                    // Example: header shown, lineHeight 20, one line per record:
                    // (MaxLineFromScreen-1)*20 pixels are copied from y=40 to y=60.
                    copied = Win32API.BitBlt(r_hdc, 0,
                                           ((headerDisplay ? 1 : 0) + 2) * (_gData.lineHeight * _gData.columnsList.Count),
                                           _gData.columnsAllWidth,
                                           (MaxLineFromScreen - 1) * _gData.columnsList.Count * _gData.lineHeight, r_hdc, 0,
                                           (headerDisplay ? 1 : 0) * (_gData.lineHeight * _gData.columnsList.Count) + _gData.lineHeight * _gData.columnsList.Count, Win32API.SRCCOPY);
                }
                else
                {
                    //上にシフト
                    copied = Win32API.BitBlt(r_hdc, 0,
                                           (headerDisplay ? 1 : 0) * (_gData.lineHeight * _gData.columnsList.Count) + _gData.lineHeight * _gData.columnsList.Count * (FixedRow > 0 ? 1 : 0),
                                           _gData.columnsAllWidth,
                                           (MaxLineFromScreen - 2) * _gData.columnsList.Count * _gData.lineHeight + _gData.lineHeight * (_gData.columnsList.Count + (FixedRow > 0 ? 1 : 0)), r_hdc, 0,
                                           ((headerDisplay ? 1 : 0) + 1) * (_gData.lineHeight * _gData.columnsList.Count) + _gData.lineHeight * _gData.columnsList.Count * (FixedRow > 0 ? 1 : 0), Win32API.SRCCOPY);
                }
                // Win32API copies only from a DC whose Bitmap it knows, and the screen's is none, so the
                // rows are drawn again in their new places instead.
                if (!copied)
                {
                    redraw();
                }

                //新しく表示される行のコントロールを表示
                if (macroString.Length > 0)
                {
                    // When WorkBmp exists, its DC is handed to controlPaint as a second target;
                    // otherwise IntPtr.Zero is passed.
                    Graphics workBmpGraphics = null;
                    IntPtr myhdc = IntPtr.Zero;
                    if (WorkBmp != null)
                    {
                        workBmpGraphics = Graphics.FromImage(WorkBmp);
                        myhdc = workBmpGraphics.GetHdc();
                    }
                    controlEventCancel = true;
                    controlPaint(r_hdc, myhdc, headerDisplay ? 1 : 0);
                    controlEventCancel = false;
                    if (WorkBmp != null)
                    {
                        workBmpGraphics.ReleaseHdc();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are rethrown as a plain Exception with the name from getFuncName in
                // front, which drops the original exception type and stack.
                throw new Exception(getFuncName() + " : " + e.Message);
            }
            finally
            {
                Win32API.DeleteObject(rgn);
                RGraph.ReleaseHdc();
            }
        }
        /// <summary>
        /// 描画タイミングで列位置からの列番号を再確認させ、
        /// グリッドに描画する
        /// </summary>
        private void ColumnsNoSet()
        {
            // Every distinct left edge of items and headers becomes a key of a SortedList, so the
            // edges come back in ascending order.
            SortedList slColumns = new SortedList();
            slColumns.Clear();
            for (int i = 0; i < _gData.itemPoint.Length; i++)
            {
                slColumns[_gData.itemPoint[i].left] = 0;
            }
            if (_gData.headerPoint != null)
            {
                for (int i = 0; i < _gData.headerPoint.Length; i++)
                {
                    slColumns[_gData.headerPoint[i].left] = 0;
                }
            }
            List<Int32> aryKeys = new List<int>();

            foreach (var key in slColumns.Keys)
            {
                aryKeys.Add((Int32)key);
            }
            // Each left edge is mapped to the first item whose span [left, left+width) contains
            // it; an edge no item covers keeps 0. Example: items at 0 (width 100) and 100 (width
            // 50) with a header at 50 give 0->0, 50->0, 100->1.
            for (int i = 0; i < aryKeys.Count; i++)
            {
                for (int x = 0; x < _gData.itemPoint.Length; x++)
                {
                    if (_gData.itemPoint[x].left <= aryKeys[i] && (_gData.itemPoint[x].left + _gData.itemPoint[x].width > aryKeys[i]))
                    {
                        slColumns[aryKeys[i]] = x;
                        break;
                    }
                }
            }
            // Item and header points then take the column number of their own left edge, so a
            // header gets the index of the item it stands over.
            ColumnsNoSetPoint(slColumns, ref _gData.itemPoint);
            if (_gData.headerPoint != null)
            {
                ColumnsNoSetPoint(slColumns, ref _gData.headerPoint);
            }
        }
        /// <summary>
        /// Sets ColumnNo on each point whose left equals a key; since ColumnsNoSet added every left
        /// edge as a key, each point finds a match.
        /// </summary>
        private void ColumnsNoSetPoint(SortedList slColumns, ref ITEM_POINT[] ip)
        {
            for (int i = 0; i < ip.Length; i++)
            {
                foreach (int key in slColumns.Keys)
                {
                    if (ip[i].left == key)
                    {
                        ip[i].ColumnNo = ((int)slColumns[key]);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 印刷用ヘッダー描画イベント。画面更新ではPaintTypeの呼び出しコントロールに含まれる
        /// </summary>
        /// <param name="e"></param>
        public void PrintHeaderDraw(System.Drawing.Graphics e, System.Drawing.Font ft)
        {
            try
            {
                // The header's horizontal extent comes from headerPoint when present, else from
                // itemPoint; maxLeft starts at 99999 and shrinks to the smallest left edge.
                int maxLeft = 99999;
                int maxRight = 0;
                ITEM_POINT[] PT;
                if (_gData.headerPoint == null)
                {
                    for (int i = 0; i < _gData.itemPoint.Length; i++)
                    {
                        if (maxRight < _gData.itemPoint[i].left + _gData.itemPoint[i].width)
                        {
                            maxRight = _gData.itemPoint[i].left + _gData.itemPoint[i].width;
                        }
                        if (maxLeft > _gData.itemPoint[i].left)
                        {
                            maxLeft = _gData.itemPoint[i].left;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < _gData.headerPoint.Length; i++)
                    {
                        if (maxRight < _gData.headerPoint[i].left + _gData.headerPoint[i].width)
                        {
                            maxRight = _gData.headerPoint[i].left + _gData.headerPoint[i].width;
                        }
                        if (maxLeft > _gData.headerPoint[i].left)
                        {
                            maxLeft = _gData.headerPoint[i].left;
                        }
                    }
                }
                if (_gData.headerPoint != null)
                {
                    PT = _gData.headerPoint;
                }
                else
                {
                    PT = _gData.itemPoint;
                }
                // With neither array present there is nothing to draw.
                if (PT == null)
                {
                    return;
                }
                //グリッドヘッダー部分の矩形描画
                for (int i = 0; i < _gData.columnsList.Count; i++)
                {
                    if (_gData.Gradation)
                    {
                        Int32 sr = (_gData.headBackLightColor.R);
                        Int32 sg = (_gData.headBackLightColor.G);
                        Int32 sb = (_gData.headBackLightColor.B);
                        Int32 er = (_gData.headBackDarkColor.R);
                        Int32 eg = (_gData.headBackDarkColor.G);
                        Int32 eb = (_gData.headBackDarkColor.B);
                        Int64 dr = (sr - er);
                        Int64 dg = (sg - eg);
                        Int64 db = (sb - eb);
                        for (int y = 0; y < _gData.lineHeight; y++)
                        {
                            int r = (Int32)(dr * y) / (_gData.lineHeight - 1);
                            int g = (Int32)(dg * y) / (_gData.lineHeight - 1);
                            int b = (Int32)(db * y) / (_gData.lineHeight - 1);
                        }
                    }
                    else
                    {
                        // Without gradation each header line i gets a flat band at y =
                        // i*lineHeight + PrintOffSet spanning maxLeft to maxRight.
                        Brush bs = new SolidBrush(_gData.headBackColor);
                        e.FillRectangle(bs, maxLeft, i * _gData.lineHeight + PrintOffSet, maxRight - maxLeft, _gData.lineHeight);
                    }
                }
                //ヘッダー文字の描画
                if (_gData.headerString != "")
                {
                    // Captions are comma-separated and pair with PT by index; captions beyond PT's
                    // length are ignored.
                    string[] headers = _gData.headerString.Split(',');
                    for (int i = 0; i < headers.Length; i++)
                    {
                        if (PT.Length <= i)
                        {
                            break;
                        }
                        // Zero-width columns are skipped. Others get a raised bevel: light top and
                        // left edges, dark bottom and right edges one pixel in, and black lines on
                        // the outer right and bottom.
                        if (PT[i].width != 0)
                        {
                            //左上ライトライン
                            Pen pen_left1 = new Pen(_gData.headBackLightColor, 1);
                            e.DrawLine(pen_left1, PT[i].left, PT[i].top + PrintOffSet, PT[i].left + PT[i].width - 2, PT[i].top + PrintOffSet);
                            e.DrawLine(pen_left1, PT[i].left, PT[i].top + PrintOffSet, PT[i].left, PT[i].top + PT[i].height - 1 + PrintOffSet);

                            //右下ダークライン
                            Pen penDarkLine = new Pen(_gData.headBackDarkColor, 1);
                            e.DrawLine(penDarkLine, PT[i].left + PT[i].width - 2, PT[i].top + PT[i].height - 1 + PrintOffSet, PT[i].left, PT[i].top + PT[i].height - 1 + PrintOffSet);
                            e.DrawLine(penDarkLine, PT[i].left + PT[i].width - 2, PT[i].top + PrintOffSet, PT[i].left + PT[i].width - 2, PT[i].top + PT[i].height - 1 + PrintOffSet);

                            //最右、最下ブラックライン
                            Pen penBlack = new Pen(Color.Black, 1);
                            e.DrawLine(penBlack, PT[i].left + PT[i].width - 1, PT[i].top + PrintOffSet, PT[i].left + PT[i].width - 1, PT[i].top + PT[i].height + PrintOffSet);
                            e.DrawLine(penBlack, PT[i].left, PT[i].top + PT[i].height + PrintOffSet, PT[i].left + PT[i].width - 1, PT[i].top + PT[i].height + PrintOffSet);

                            //ヘッダー文字の描画
                            Brush sb = new SolidBrush(_gData.headForeColor);
                            // The text box starts 2 pixels in, and its size works out to
                            // PT[i].width by PT[i].height; for width 80, (left+78) - left + 2 =
                            // 80.
                            RectangleF strrect = new RectangleF(PT[i].left + 2,
                                                   PT[i].top + 2 + PrintOffSet,
                                                   (PT[i].left + PT[i].width - 2) - PT[i].left + 2,
                                                   (PT[i].top + PT[i].height - 2) - PT[i].top + 2
                                                   );
                            StringFormat strFomat = new StringFormat();
                            // Align codes "M", "L" and "R" map to centre, near and far; any other
                            // code keeps the StringFormat default. Vertical alignment is always
                            // centred.
                            if (PT[i].align == "M")
                            {
                                strFomat.Alignment = StringAlignment.Center;
                            }
                            if (PT[i].align == "L")
                            {
                                strFomat.Alignment = StringAlignment.Near;
                            }
                            if (PT[i].align == "R")
                            {
                                strFomat.Alignment = StringAlignment.Far;
                            }
                            strFomat.LineAlignment = StringAlignment.Center;
                            e.DrawString(headers[i], ft, sb, strrect, strFomat);
                        }
                    }
                }
                //四角の線ヘッダー上
                e.DrawRectangle(new Pen(new SolidBrush(Color.Black)), maxLeft, PrintOffSet - 1, maxRight - maxLeft - 1, (PrintOffSet) + (_gData.lineHeight * _gData.columnsList.Count));
                return;
            }
            catch (Exception ex)
            {
                // As in screenShift, errors are rethrown as a plain Exception prefixed with the
                // method name.
                throw new Exception(getFuncName() + " : " + ex.Message);
            }
            finally
            {
            }
        }
    }
}
