/*
 * Emulates a small set of GDI calls on top of System.Drawing, so drawing code written against
 * handles runs without native GDI. Pens, brushes, regions and fonts live in the static objects
 * table under made-up handles, and per-hdc state lives in states. Both tables are static and
 * shared by every caller. Each drawing call opens a short-lived Graphics through Open, which
 * applies any selected clip, and disposes it afterwards. Memory DCs from CreateCompatibleDC draw
 * into the bitmap copy selected into them, so SelectObject with a bitmap handle must come before
 * any drawing on them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;

namespace EasyGrid.WindowsAPI
{
    /// <summary>
    /// GDI風の描画API。hdcは Graphics.GetHdc() で得たものを受け、System.Drawing で描く。
    /// </summary>
    /// <remarks>
    /// Pens, brushes, fonts, regions and memory DCs are managed objects kept behind IntPtr handles.
    /// Each hdc keeps a little state (selected font, text colour, background mode, clip, and the
    /// Bitmap behind it when one is known). An hdc is the address of a native graphics object and
    /// is reused once released, so a state whose surface size no longer matches starts again from
    /// the defaults, a deleted region is no longer a clip, and a deleted font leaves the defaults.
    /// </remarks>
    public class Win32API
    {
        /// <summary>
        /// Callers pass these values through, but the rop and diFlags arguments are never read
        /// here.
        /// </summary>
        public const int SRCCOPY = 0x00CC0020;
        public const int DI_NORMAL = 0x0003;
        /// <summary>
        /// These are the background modes for SetBkMode. TRANSPARENT draws the text alone; OPAQUE,
        /// the default for a new state, first fills the measured text area in white.
        /// </summary>
        public const int TRANSPARENT = 1;
        private const int OPAQUE = 2;

        /// <summary>
        /// ペンの種類
        /// </summary>
        public enum PENSTYLE
        {
            /// <summary>
            /// This is the only style; Line accepts it but every line is drawn solid.
            /// </summary>
            PS_SOLID = 0
        }

        /// <summary>
        /// Holds the state for one hdc. Memory marks a DC from CreateCompatibleDC, whose Size stays
        /// empty and which Lookup never rebuilds. For a memory DC, Bitmap is the drawing target;
        /// for other DCs it is the source for BitBlt and GetPixel.
        /// </summary>
        private class DcState
        {
            public Size Size;
            public bool Memory;
            public Bitmap Bitmap;
            public Font Font;
            public Color TextColor = Color.Black;
            public int BkMode = OPAQUE;
            public Region Clip;
            /// <summary>
            /// Remembers which region handle Clip came from, so DeleteObject can clear the clip
            /// when that region is deleted.
            /// </summary>
            public IntPtr ClipHandle;
        }

        /// <summary>
        /// Maps each handle to the Pen, Brush, Region or Font made by the Create* calls and
        /// SetFont.
        /// </summary>
        private static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        private static readonly Dictionary<IntPtr, DcState> states = new Dictionary<IntPtr, DcState>();
        /// <summary>
        /// Holds the HBITMAPs seen by SelectObject on memory DCs, so DeleteObject can free them
        /// through DisposeImage.
        /// </summary>
        private static readonly HashSet<IntPtr> bitmapHandles = new HashSet<IntPtr>();
        /// <summary>
        /// Object handles and memory-DC handles share this counter, so the two never get the same
        /// value; the first handle is 0x1001.
        /// </summary>
        private static long lastHandle = 0x1000;

        // Frees a bitmap or icon handle made by GetHbitmap/GetHicon (libgdiplus hands out image objects).
        [DllImport("gdiplus.dll")]
        private static extern int GdipDisposeImage(IntPtr image);

        private Win32API()
        {
        }

        private static IntPtr AddObject(object o)
        {
            IntPtr h = new IntPtr(++lastHandle);
            objects[h] = o;
            return h;
        }

        private static T GetObject<T>(IntPtr h) where T : class
        {
            object o;
            objects.TryGetValue(h, out o);
            return o as T;
        }

        private static Color FromColorRef(int colorRef)
        {
            // COLORREF keeps red in the low byte: 0x00FF8000 gives R 0, G 128, B 255.
            return Color.FromArgb(colorRef & 0xFF, (colorRef >> 8) & 0xFF, (colorRef >> 16) & 0xFF);
        }

        /// <summary>
        /// Bitmap の Graphics から取った hdc を登録する(BitBlt などの転送元、GetPixel に使う)。
        /// </summary>
        public static void RegisterBitmapDC(IntPtr hdc, Bitmap bmp)
        {
            // The Bitmap is kept only while the state lasts; a later call that sees a different
            // surface size starts a fresh state without it.
            Lookup(hdc).Bitmap = bmp;
        }

        /// <summary>
        /// hdc の状態を返す。サイズが変わっていれば別の hdc とみなして作り直す。
        /// </summary>
        private static DcState Lookup(IntPtr hdc)
        {
            DcState s;
            // Memory DCs have no native surface, so they are returned as they are; for other DCs a
            // Graphics is opened only to read the surface size.
            if (states.TryGetValue(hdc, out s) && s.Memory) return s;
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                return Lookup(hdc, g);
            }
        }

        private static DcState Lookup(IntPtr hdc, Graphics g)
        {
            DcState s;
            // The visible clip bounds give the surface size, rounded, so 99.6 × 20.4 becomes 100 ×
            // 20.
            Size size = Size.Round(g.VisibleClipBounds.Size);
            // A changed size is taken as a new surface at a reused address, so the old font,
            // colour, clip and bitmap are dropped.
            if (!states.TryGetValue(hdc, out s) || s.Size != size)
            {
                s = new DcState();
                s.Size = size;
                states[hdc] = s;
            }
            return s;
        }

        /// <summary>
        /// hdc に描く Graphics を開く(クリップを反映)。
        /// </summary>
        private static Graphics Open(IntPtr hdc, out DcState s)
        {
            Graphics g;
            // A memory DC draws into its selected Bitmap, and Graphics.FromImage needs one, so a
            // bitmap must be selected before drawing.
            if (states.TryGetValue(hdc, out s) && s.Memory)
            {
                g = Graphics.FromImage(s.Bitmap);
            }
            else
            {
                g = Graphics.FromHdc(hdc);
                s = Lookup(hdc, g);
            }
            // Each call gets a new Graphics, so the clip kept in the state is applied again every
            // time.
            if (s.Clip != null) g.Clip = s.Clip;
            return g;
        }

        /// <summary>
        /// COLORREF を作る
        /// </summary>
        public static int ColorRef(Color c)
        {
            return ColorRef(c.R, c.G, c.B, 100);
        }

        /// <summary>
        /// COLORREF を作る。shade が 100 未満なら白に寄せて淡くする。
        /// </summary>
        public static int ColorRef(Color c, int shade)
        {
            return ColorRef(c.R, c.G, c.B, shade);
        }

        /// <summary>
        /// A shade below 100 blends toward white: r 0 at shade 50 gives 255 - 255*50/100 = 128. A
        /// shade of 100 or more leaves the colour unchanged, and each component is masked to one
        /// byte.
        /// </summary>
        public static int ColorRef(int r, int g, int b, int shade)
        {
            if (shade < 100)
            {
                r = 255 - (255 - r) * shade / 100;
                g = 255 - (255 - g) * shade / 100;
                b = 255 - (255 - b) * shade / 100;
            }
            return (r & 0xFF) | ((g & 0xFF) << 8) | ((b & 0xFF) << 16);
        }

        public static IntPtr CreateCompatibleDC(IntPtr hdc)
        {
            // The hdc argument is not read; the new DC starts with no bitmap and an empty size.
            IntPtr h = new IntPtr(++lastHandle);
            DcState s = new DcState();
            s.Memory = true;
            states[h] = s;
            return h;
        }

        /// <summary>
        /// フォント・ビットマップを選択する。前に選ばれていたフォントのハンドルを返す。
        /// </summary>
        public static IntPtr SelectObject(IntPtr hdc, IntPtr h)
        {
            // Stays IntPtr.Zero when no font was selected before or when h is not a font.
            IntPtr old = IntPtr.Zero;
            Font f = GetObject<Font>(h);
            DcState s = Lookup(hdc);
            if (f != null)
            {
                // The state keeps the Font itself, not its handle, so the previous font's handle
                // is found by scanning the table.
                foreach (KeyValuePair<IntPtr, object> o in objects)
                {
                    if (o.Value == s.Font) old = o.Key;
                }
                s.Font = f;
            }
            else if (s.Memory && !objects.ContainsKey(h))
            {
                // A bitmap handle from Bitmap.GetHbitmap(): the memory DC draws from a copy of it.
                s.Bitmap = Image.FromHbitmap(h);
                // Recorded so that DeleteObject can free the HBITMAP; the Bitmap copy in the state
                // is disposed by DeleteDC.
                bitmapHandles.Add(h);
            }
            return old;
        }

        public static bool DeleteObject(IntPtr h)
        {
            object o;
            DcState s;
            // Handles are tried in order: created objects first, then memory DCs, then bitmap
            // handles; anything else returns false.
            if (objects.TryGetValue(h, out o))
            {
                objects.Remove(h);
                foreach (DcState st in states.Values)
                {
                    // A deleted region stops clipping every DC it was selected into.
                    if (st.ClipHandle == h)
                    {
                        st.Clip = null;
                        st.ClipHandle = IntPtr.Zero;
                    }
                    if (st.Font == o)
                    {
                        // The callers delete the selected font when they are done with the hdc, and a
                        // later hdc may come at the same address: it starts with the default font and colour.
                        st.Font = null;
                        st.TextColor = Color.Black;
                    }
                }
                // Fonts are removed from the table without Dispose; pens, brushes and regions are
                // disposed.
                if (!(o is Font)) ((IDisposable)o).Dispose();
                return true;
            }
            if (states.TryGetValue(h, out s) && s.Memory)
            {
                states.Remove(h);
                if (s.Bitmap != null) s.Bitmap.Dispose();
                return true;
            }
            if (bitmapHandles.Remove(h))
            {
                return DisposeImage(h);
            }
            return false;
        }

        /// <summary>
        /// CreateCompatibleDC で作ったメモリ DC を消す(選ばれていたビットマップの写しも解放する)。
        /// </summary>
        public static bool DeleteDC(IntPtr hdc)
        {
            DcState s;
            // Only memory DCs are removed; any other hdc returns false.
            if (!states.TryGetValue(hdc, out s) || !s.Memory) return false;
            states.Remove(hdc);
            if (s.Bitmap != null) s.Bitmap.Dispose();
            return true;
        }

        public static bool DestroyIcon(IntPtr hIcon)
        {
            return DisposeImage(hIcon);
        }

        private static bool DisposeImage(IntPtr h)
        {
            // GdipDisposeImage is called only when the Mono.Runtime type exists. On any other
            // runtime this returns false and frees nothing; otherwise success is a GDI+ status of
            // 0.
            return Type.GetType("Mono.Runtime") != null && GdipDisposeImage(h) == 0;
        }

        public static IntPtr CreateSolidBrush(int colorRef)
        {
            return AddObject(new SolidBrush(FromColorRef(colorRef)));
        }

        public static IntPtr CreatePen(int style, int width, int colorRef)
        {
            // The style argument is not read, so every pen is solid.
            return AddObject(new Pen(FromColorRef(colorRef), width));
        }

        public static IntPtr CreateRectRgn(int sx, int sy, int ex, int ey)
        {
            // FromLTRB leaves ex and ey outside the region: (0, 0, 10, 5) covers 10 × 5 pixels.
            return AddObject(new Region(Rectangle.FromLTRB(sx, sy, ex, ey)));
        }

        /// <summary>
        /// クリップ領域を設定する(IntPtr.Zero で解除)。領域を DeleteObject すると解除される。
        /// </summary>
        public static int SelectClipRgn(IntPtr hdc, IntPtr hRgn)
        {
            DcState s = Lookup(hdc);
            Region r = GetObject<Region>(hRgn);
            s.Clip = r;
            s.ClipHandle = r == null ? IntPtr.Zero : hRgn;
            // Returns 1 when the clip is removed, which includes an unknown handle, and 2 when a
            // region is set.
            return r == null ? 1 : 2;
        }

        public static int SetBkMode(IntPtr hdc, int mode)
        {
            DcState s = Lookup(hdc);
            int old = s.BkMode;
            s.BkMode = mode;
            return old;
        }

        public static int SetTextColor(IntPtr hdc, int colorRef)
        {
            DcState s = Lookup(hdc);
            // Returns the previous colour as a COLORREF so the caller can restore it.
            int old = ColorRef(s.TextColor);
            s.TextColor = FromColorRef(colorRef);
            return old;
        }

        /// <summary>
        /// フォントを作成して選択する
        /// </summary>
        public static IntPtr SetFont(IntPtr hdc, int size, StringBuilder fontName, FontStyle style)
        {
            // The size is in points, the default unit of this Font constructor.
            IntPtr h = AddObject(new Font(fontName.ToString(), size, style));
            SelectObject(hdc, h);
            return h;
        }

        private static Font CurrentFont(DcState s)
        {
            return s.Font ?? SystemFonts.DefaultFont;
        }

        /// <summary>
        /// 選択中のフォントでの文字列のサイズ(X=幅, Y=高さ)
        /// </summary>
        public static Point getTextSize(IntPtr hdc, StringBuilder text)
        {
            DcState s;
            using (Graphics g = Open(hdc, out s))
            {
                // GenericTypographic measures without extra padding, and the result is rounded up,
                // so 12.2 × 15.1 gives 13 × 16.
                Size size = Size.Ceiling(g.MeasureString(text.ToString(), CurrentFont(s), PointF.Empty, StringFormat.GenericTypographic));
                return new Point(size.Width, size.Height);
            }
        }

        public static int GetPixel(IntPtr hdc, int x, int y)
        {
            DcState s = Lookup(hdc);
            // Returns -1 when no Bitmap is known for the hdc or the point lies outside it.
            if (s.Bitmap == null || x < 0 || y < 0 || x >= s.Bitmap.Width || y >= s.Bitmap.Height) return -1;
            return ColorRef(s.Bitmap.GetPixel(x, y));
        }

        /// <summary>
        /// 線を描く(終点は含まない)
        /// </summary>
        public static void Line(IntPtr hdc, int sx, int sy, int ex, int ey, int width, Color c, int shade, PENSTYLE style)
        {
            // The shade is applied first, so black at shade 50 draws grey 128.
            Color col = FromColorRef(ColorRef(c, shade));
            Line(hdc, sx, sy, ex, ey, width, col.R, col.G, col.B, style);
        }

        public static void Line(IntPtr hdc, int sx, int sy, int ex, int ey, int width, int r, int g, int b, PENSTYLE style)
        {
            using (Pen pen = new Pen(Color.FromArgb(r & 0xFF, g & 0xFF, b & 0xFF), width))
            {
                DrawLine(hdc, sx, sy, ex, ey, pen);
            }
        }

        public static void LineEx(IntPtr hdc, int sx, int sy, int ex, int ey, IntPtr hPen)
        {
            Pen pen = GetObject<Pen>(hPen);
            if (pen != null) DrawLine(hdc, sx, sy, ex, ey, pen);
        }

        private static void DrawLine(IntPtr hdc, int sx, int sy, int ex, int ey, Pen pen)
        {
            DcState s;
            using (Graphics g = Open(hdc, out s))
            {
                // A horizontal line from x 10 to x 5 fills from ex + 1 = 6 with width 5, covering
                // pixels 6 to 10. A line whose two ends are equal draws nothing.
                if (pen.Width <= 1 && (sx == ex || sy == ey))
                {
                    // One pixel wide and straight: filled exactly, from the start up to the end point.
                    using (Brush b = new SolidBrush(pen.Color))
                    {
                        if (sy == ey)
                            g.FillRectangle(b, sx < ex ? sx : ex + 1, sy, Math.Abs(ex - sx), 1);
                        else
                            g.FillRectangle(b, sx, sy < ey ? sy : ey + 1, 1, Math.Abs(ey - sy));
                    }
                }
                else
                {
                    g.DrawLine(pen, sx, sy, ex, ey);
                }
            }
        }

        /// <summary>
        /// 矩形を塗る(alpha は不透明度 %)
        /// </summary>
        public static void FillRect(IntPtr hdc, int sx, int sy, int ex, int ey, Color c, int alpha)
        {
            // Alpha 50 gives 255*50/100 = 127. The result is clamped to 0..255, so alpha 150 gives
            // full opacity.
            using (Brush b = new SolidBrush(Color.FromArgb(Math.Max(0, Math.Min(255, 255 * alpha / 100)), c)))
            {
                Fill(hdc, sx, sy, ex, ey, b);
            }
        }

        public static void FillRectEx(IntPtr hdc, int sx, int sy, int ex, int ey, IntPtr hBrush)
        {
            Brush b = GetObject<Brush>(hBrush);
            if (b != null) Fill(hdc, sx, sy, ex, ey, b);
        }

        private static void Fill(IntPtr hdc, int sx, int sy, int ex, int ey, Brush b)
        {
            // Empty or inverted rectangles draw nothing.
            if (ex <= sx || ey <= sy) return;
            DcState s;
            using (Graphics g = Open(hdc, out s))
            {
                g.FillRectangle(b, Rectangle.FromLTRB(sx, sy, ex, ey));
            }
        }

        private static StringAlignment Align(string align)
        {
            // Any other value, including "L" and null, aligns left.
            if (align == "M" || align == "C") return StringAlignment.Center;
            if (align == "R") return StringAlignment.Far;
            return StringAlignment.Near;
        }

        /// <summary>
        /// 矩形内に文字を描く(y は文字の上端)。wordBreak なら折り返す。
        /// </summary>
        private static void Text(IntPtr hdc, int sx, int sy, int ex, int ey, Font font, Color c, string text, bool wordBreak, string align)
        {
            if (ex <= sx || ey <= sy) return;
            DcState s;
            using (Graphics g = Open(hdc, out s))
            using (StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
            using (Brush b = new SolidBrush(c))
            {
                if (font == null) font = CurrentFont(s);
                sf.Alignment = Align(align);
                // Trailing spaces count both when measuring and when placing the text.
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                if (!wordBreak) sf.FormatFlags |= StringFormatFlags.NoWrap;
                RectangleF rect = RectangleF.FromLTRB(sx, sy, ex, ey);
                // Clipping to the rectangle keeps text that does not fit from spilling past it.
                g.IntersectClip(rect);
                if (s.BkMode == OPAQUE)
                {
                    // The white fill covers only the measured text and uses the same alignment:
                    // with "R", text 40 pixels wide in 0..100 starts at x 60.
                    SizeF size = g.MeasureString(text, font, (int)rect.Width, sf);
                    float x = sf.Alignment == StringAlignment.Near ? sx : sf.Alignment == StringAlignment.Far ? ex - size.Width : sx + (rect.Width - size.Width) / 2;
                    g.FillRectangle(Brushes.White, x, sy, size.Width, size.Height);
                }
                g.DrawString(text, font, b, rect, sf);
            }
        }

        /// <summary>
        /// 指定色・指定フォントで矩形内に描く
        /// </summary>
        public static void DrawText(IntPtr hdc, IntPtr hdcC, int sx, int sy, int ex, int ey, IntPtr hFont, StringBuilder text, int r, int g, int b, int shade, bool wordBreak, string align)
        {
            // hdcC is not read; the colour is r, g, b lightened by shade, as in ColorRef.
            Text(hdc, sx, sy, ex, ey, GetObject<Font>(hFont), FromColorRef(ColorRef(r & 0xFF, g & 0xFF, b & 0xFF, shade)), text.ToString(), wordBreak, align);
        }

        /// <summary>
        /// hdc の文字色で、指定フォントで矩形内に描く
        /// </summary>
        public static void DrawTextEx(IntPtr hdc, IntPtr hdcC, int sx, int sy, int ex, int ey, IntPtr hFont, StringBuilder text, bool wordBreak, string align)
        {
            // Uses the colour set by SetTextColor, which is black for a new state.
            Text(hdc, sx, sy, ex, ey, GetObject<Font>(hFont), Lookup(hdc).TextColor, text.ToString(), wordBreak, align);
        }

        /// <summary>
        /// 選択中のフォントと文字色で1行を描く(align: "L", "M"/"C", "R")
        /// </summary>
        public static void ExtTextOut(IntPtr hdc, int sx, int sy, int ex, int ey, StringBuilder text, string align)
        {
            // Passing null makes Text use the DC's selected font or the system default; the text
            // never wraps.
            Text(hdc, sx, sy, ex, ey, null, Lookup(hdc).TextColor, text.ToString(), false, align);
        }

        /// <summary>
        /// 転送元 hdc の Bitmap(RegisterBitmapDC / SelectObject で分かるもの)から写す。
        /// </summary>
        public static bool BitBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int sx, int sy, int rop)
        {
            // Copies at the same size; rop is not read.
            return StretchBlt(hdcDest, x, y, width, height, hdcSrc, sx, sy, width, height, rop);
        }

        public static bool StretchBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int sx, int sy, int sw, int sh, int rop)
        {
            return Blt(hdcDest, x, y, width, height, hdcSrc, sx, sy, sw, sh, null);
        }

        public static bool TransparentBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int sx, int sy, int sw, int sh, int transparent)
        {
            using (ImageAttributes ia = new ImageAttributes())
            {
                Color c = FromColorRef(transparent);
                // Source pixels exactly equal to the transparent colour are skipped.
                ia.SetColorKey(c, c);
                return Blt(hdcDest, x, y, width, height, hdcSrc, sx, sy, sw, sh, ia);
            }
        }

        private static bool Blt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int sx, int sy, int sw, int sh, ImageAttributes ia)
        {
            Bitmap src = Lookup(hdcSrc).Bitmap;
            // Returns false and copies nothing when no source Bitmap is known or any size is zero
            // or negative.
            if (src == null || width <= 0 || height <= 0 || sw <= 0 || sh <= 0) return false;
            DcState s;
            using (Graphics g = Open(hdcDest, out s))
            {
                Rectangle dest = new Rectangle(x, y, width, height);
                if (hdcSrc == hdcDest)
                {
                    // Copying onto itself: take the source part first.
                    Rectangle part = Rectangle.Intersect(new Rectangle(sx, sy, sw, sh), new Rectangle(Point.Empty, src.Size));
                    if (part.Width <= 0 || part.Height <= 0) return false;
                    using (Bitmap copy = src.Clone(part, src.PixelFormat))
                    {
                        // The clone begins at part.X, so the source offset shifts by that amount:
                        // sx 10 with part.X 10 reads from 0.
                        g.DrawImage(copy, dest, sx - part.X, sy - part.Y, sw, sh, GraphicsUnit.Pixel, ia);
                    }
                }
                else
                {
                    // When the sizes differ, the sw × sh source part is stretched to width ×
                    // height.
                    g.DrawImage(src, dest, sx, sy, sw, sh, GraphicsUnit.Pixel, ia);
                }
            }
            return true;
        }

        /// <summary>
        /// アイコン(GetHicon / Icon.Handle)を描く。cx, cy が 0 ならアイコンの大きさ。
        /// </summary>
        public static bool DrawIconEx(IntPtr hdc, int x, int y, IntPtr hIcon, int cx, int cy, int istepIfAniCur, int hbrFlickerFreeDraw, uint diFlags)
        {
            // The icon handle is not freed here; DestroyIcon does that. istepIfAniCur,
            // hbrFlickerFreeDraw and diFlags are not read.
            if (hIcon == IntPtr.Zero) return false;
            DcState s;
            using (Bitmap bmp = Bitmap.FromHicon(hIcon))
            using (Graphics g = Open(hdc, out s))
            {
                g.DrawImage(bmp, x, y, cx == 0 ? bmp.Width : cx, cy == 0 ? bmp.Height : cy);
            }
            return true;
        }
    }
}
