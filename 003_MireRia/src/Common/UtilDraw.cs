/*
 * Renders a list of drawing items onto one shared Bitmap and returns that bitmap for display or
 * printing. DrawItems and DrawItemsRect first paint a white background. They then draw each item
 * through a per-shape method chosen by its type, add small red selection squares, and finish with
 * a grey half-disc or a white mask rectangle whose sizes come from application settings. Each
 * shape method opens its own Graphics on _bmp, rotates about the shape's centre when it takes an
 * angle, and disposes its pens and brushes before returning. Item positions and sizes pass through
 * UtilNum.ToPixel and UtilNum.PixelToPoint with the zoom scale and _dpi, and SetBitmapSize swaps
 * in a fresh canvas between renders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace MireRia.Common
{
    /// <summary>
    /// Owns the canvas bitmap. The Bitmap returned by the render calls is this same _bmp, so
    /// disposing an instance also disposes the bitmap last handed to callers.
    /// </summary>
    public class UtilDraw : IDisposable
    {
        /// <summary>
        /// Graphics used by the two list renderers only for the white background fill; it is
        /// created at the start of each render and disposed before the render returns.
        /// </summary>
        private Graphics _gra;
        /// <summary>
        /// The single canvas every method draws on. DrawItems and DrawItemsRect return this
        /// reference itself, so a later render overwrites what an earlier caller received.
        /// </summary>
        private Bitmap _bmp;
        /// <summary>
        /// Resolution in dots per inch. It both stamps the bitmap and acts as the conversion factor
        /// for item positions, sizes and font heights.
        /// </summary>
        private int _dpi = 0;
        private float _lineWeight = 0;

        //引数なしではエラーになってしまう。
        public UtilDraw(int w, int h, int dpi)
        {
            _dpi = dpi;
            // The new bitmap has no white background until a render call fills it.
            _bmp = new Bitmap(w, h);
            _bmp.SetResolution(_dpi, _dpi);
            _lineWeight = UtilNum.ToFloat(UtilConfig.GetAppConfig("LineWeight"), 0);
        }

        /// <summary>
        /// bmpサイズを変更。
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="dpi"></param>
        public void SetBitmapSize(int w, int h, float dpi)
        {
            // A zero width or height leaves the current bitmap and resolution untouched, because
            // Bitmap rejects a zero dimension. Negative values are not screened here.
            if (w == 0 || h == 0) return;

            // The replacement canvas is blank, and _dpi changes with it, so later conversions use
            // the new resolution. Callers must render again before the bitmap shows anything.
            _bmp = new Bitmap(w, h);
            _dpi = UtilNum.ConvI(dpi, 0);
            _bmp.SetResolution(_dpi, _dpi);
        }

        public void Dispose()
        {
            // Standard dispose pattern: managed GDI+ objects are released, then finalization is
            // suppressed.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The managed objects are released only on an explicit Dispose; with disposing false,
            // nothing is done.
            if (disposing)
            {
                if (_bmp != null)
                    _bmp.Dispose();
                if (_gra != null)
                    _gra.Dispose();
            }
        }

        private void Clear(int w, int h)
        {
        }

        /// <summary>
        /// 画面に描画する。描画アイテムリストを渡される前提。
        /// </summary>
        /// <param name="items"></param>
        /// <param name="selectno">選択図形Noを指定</param>
        /// <returns></returns>
        public Bitmap DrawItems(List<pDrawItem> items, int selectno, float todpi, float scale = 1f, bool bMain = true,bool isPrint = false)
        {
            // Paints the scene in layers so that later steps cover earlier ones: background, items
            // in list order (later items on top), selection squares, then the overlay. A selectno
            // of zero or more must be below items.Count; a negative value means no selection.
            try
            {
                // A zero scale skips all drawing. The bitmap comes back as it stands, still
                // holding whatever the previous render left, and _gra is not created.
                if (scale == 0f)
                    return _bmp;

                // The fill must come before any shape. Every shape method draws through its own
                // Graphics on the same bitmap, so call order alone decides what lies on top.
                _gra = Graphics.FromImage(_bmp);

                // キャンバスの背景を白色にして塗りつぶす
                _gra.FillRectangle(Brushes.White, 0, 0, _bmp.Width, _bmp.Height);

                // With a null list only the background and the overlay are drawn, and selectno is
                // ignored.
                if (items != null)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        // Each stored value goes through ToPixel at _dpi and then PixelToPoint
                        // with the zoom scale. The same conversion is repeated for the selection
                        // squares and inside DrawImage, so squares and images line up with the
                        // shapes.
                        var item = items[i];
                        /// 拡大率を考慮して表示
                        float x = UtilNum.PixelToPoint(UtilNum.ToPixel(item.PosX, _dpi), scale,_dpi, _dpi);
                        float y = UtilNum.PixelToPoint(UtilNum.ToPixel(item.PosY, _dpi), scale, _dpi, _dpi);
                        float w = UtilNum.PixelToPoint(UtilNum.ToPixel(item.Width, _dpi), scale, _dpi, _dpi);
                        float h = UtilNum.PixelToPoint(UtilNum.ToPixel(item.Height, _dpi), scale, _dpi, _dpi);
                        // Pen width is multiplied by scale directly, with no dpi conversion. For
                        // example, PenSize 2 at scale 1.5 gives a pen 3 units wide.
                        float lw = item.PenSize * scale;
                        float sz = (item.FontStyle.Size * scale);
                        // Font size is treated as points: it is scaled, then converted to pixels
                        // by dpi / 72. For example, size 10 at scale 1.5 and 96 dpi gives 15 * 96
                        // / 72 = 20 pixels. A font is built for every item, including non-text
                        // shapes, and disposed after the switch.
                        Font ft = new Font(item.FontStyle.FontFamily, sz * _dpi / 72f, item.FontStyle.Style, GraphicsUnit.Pixel);

                        // A type with no case here draws nothing, but still gets selection squares
                        // if it is selected.
                        switch (item.dType)
                        {
                            case DrawType.rect:
                                DrawRectangle(x, y, w, h, item.ForeColor, item.InsideColor, lw,item.Angle);
                                break;
                            case DrawType.roundRect:
                                DrawRoundRectangle(x, y, w, h, item.ForeColor, item.InsideColor, lw,item.Angle);
                                break;
                            case DrawType.trapezoid:
                                DrawTrapezoid(x, y, w, h, item.ForeColor, item.InsideColor, lw,item.Angle);
                                break;
                            case DrawType.text:
                                DrawText(x, y, w, h, item.ForeColor, ft, item.Text,item.Angle);
                                break;
                            case DrawType.triangle:
                                DrawTriangle(x, y, w, h, item.ForeColor, item.InsideColor, lw,item.Angle);
                                break;
                            case DrawType.circle:
                                DrawCircle(x, y, w, h, item.ForeColor, item.InsideColor, lw,item.Angle);
                                break;
                            case DrawType.line:
                                // For lines, the converted Width and Height are passed as the end
                                // point rather than as extents, so a line item stores its second
                                // point in Width and Height. Lines take no angle.
                                DrawLine(x, y, w, h, item.ForeColor, lw);
                                break;
                            case DrawType.image:
                                // Image items pass the raw item, because DrawImage repeats the
                                // coordinate conversion itself and may stretch the image to the
                                // canvas.
                                DrawImage(item, scale, item.Angle);
                                break;
                        }
                        ft.Dispose();
                    }

                    /// 選択図形がある場合は選択表示
                    if (selectno >= 0)
                    {
                        // The selected item is converted again with the same formula, so the
                        // squares match the shape drawn above.
                        var item = items[selectno];
                        /// 拡大率を考慮して表示
                        float x = UtilNum.PixelToPoint(UtilNum.ToPixel(item.PosX, _dpi), scale, _dpi, _dpi);
                        float y = UtilNum.PixelToPoint(UtilNum.ToPixel(item.PosY, _dpi), scale, _dpi, _dpi);
                        float w = UtilNum.PixelToPoint(UtilNum.ToPixel(item.Width, _dpi), scale, _dpi, _dpi);
                        float h = UtilNum.PixelToPoint(UtilNum.ToPixel(item.Height, _dpi), scale, _dpi, _dpi);

                        // Box-like shapes get 4 by 4 red squares just inside each corner; x 10 and
                        // w 100 put the right-hand squares from 106 to 110. Each square turns
                        // about its own centre by the item's angle, so it rotates in place and
                        // stays at the unrotated corner. Lines instead get squares centred on both
                        // end points, using w and h as the end point just as DrawLine does.
                        if (item.dType != DrawType.line) //ラインは特別処理
                        {
                            // 左上にポイントつける
                            DrawRectangle(x, y, 4, 4, Color.Red, Color.Red, 1,item.Angle);
                            // 右下にポイントつける
                            DrawRectangle(x + w - 4, y + h - 4, 4, 4, Color.Red, Color.Red, 1,item.Angle);
                            // 左下にポイントつける
                            DrawRectangle(x, y + h - 4, 4, 4, Color.Red, Color.Red, 1, item.Angle);
                            // 右上にポイントつける
                            DrawRectangle(x + w - 4, y, 4, 4, Color.Red, Color.Red, 1, item.Angle);
                        }
                        else
                        {
                            // 左上にポイントつける
                            DrawRectangle(x - 2, y - 2, 4, 4, Color.Red, Color.Red, 1, item.Angle);
                            // 右下にポイントつける
                            DrawRectangle(w - 2, h - 2, 4, 4, Color.Red, Color.Red, 1, item.Angle);
                        }
                    }
                }

                /// 押さえ表示()
                if (!isPrint)
                {
                    // The overlay depends on two flags. On screen, the front side (bMain true)
                    // gets a grey half-disc, and the back side gets a white mask in the
                    // bottom-right corner. The settings are read from configuration on every
                    // render and converted like item coordinates.
                    if (bMain)
                    {
                        int size = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("yubikake_size"), 0), _dpi), scale, _dpi, _dpi);
                        // Shifting the bounding square half its size past the right edge centres
                        // the disc on that edge. For example, size 40 on a bitmap 600 wide gives x
                        // 580 and a centre at 600.
                        int x = _bmp.Width - (size / 2);
                        int y = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("yubikake_posY"), 0), _dpi), scale, _dpi, _dpi);

                        // DrawPie hands its last argument to Graphics as a sweep angle. GDI+
                        // measures angles clockwise from the positive x axis, so a start of 90
                        // with a 180-degree sweep covers bottom, left and top: the half of the
                        // disc that lies inside the canvas.
                        DrawPie(x, y, size, size, Color.LightGray, Color.LightGray, 1, 90, 180);
                    }
                    else
                    {
                        int sizeW = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("backMask_Width"), 0), _dpi), scale, _dpi, _dpi);
                        int sizeH = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("backMask_Height"), 0), _dpi), scale, _dpi, _dpi);
                        // The mask uses the non-rotating integer DrawRectangle, white on white, so
                        // it blanks whatever items reached the bottom-right corner.
                        DrawRectangle(_bmp.Width - sizeW, _bmp.Height - sizeH, sizeW, sizeH, Color.White, Color.White, 1);
                    }
                }
                else
                {
                    // When printing, only the back side is masked, and the front side gets no
                    // half-disc in the printed image.
                    if(!bMain)//裏マスキング
                    {
                        int sizeW = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("backMask_Width"), 0), _dpi), scale, _dpi, _dpi);
                        int sizeH = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("backMask_Height"), 0), _dpi), scale, _dpi, _dpi);
                        DrawRectangle(_bmp.Width - sizeW, _bmp.Height - sizeH, sizeW, sizeH, Color.White, Color.White, 1);
                    }
                }

                // Only _gra is released here, because each shape method has already disposed its
                // own Graphics. The caller gets _bmp itself.
                _gra.Dispose();

                return _bmp;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 画面に描画する。描画アイテムリストを渡される前提。
        /// </summary>
        /// <param name="items"></param>
        /// <param name="selectno">選択図形Noを指定</param>
        /// <returns></returns>
        public Bitmap DrawItemsRect(List<pDrawItem> items, List<int> selectno, float fromdpi, float scale = 1f, bool bMain = true ,bool isPrint = false)
        {
            // Same layering as DrawItems, but takes a list of selected indices so several items
            // can show squares at once. selectno must be non-null whenever items is, and every
            // index in it must be below items.Count.
            try
            {
                // A zero scale returns the bitmap unchanged, as in DrawItems.
                if (scale == 0f)
                    return _bmp;

                // Background first, so every shape drawn afterward lands on white.
                _gra = Graphics.FromImage(_bmp);

                // キャンバスの背景を白色にして塗りつぶす
                _gra.FillRectangle(Brushes.White, 0, 0, _bmp.Width, _bmp.Height);

                if (items != null)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        // Same conversion and per-type dispatch as DrawItems, so both renderers
                        // produce identical shapes for the same list.
                        var item = items[i];
                        /// 拡大率を考慮して表示
                        float x = UtilNum.PixelToPoint(UtilNum.ToPixel(item.PosX, _dpi), scale, _dpi, _dpi);
                        float y = UtilNum.PixelToPoint(UtilNum.ToPixel(item.PosY, _dpi), scale, _dpi, _dpi);
                        float w = UtilNum.PixelToPoint(UtilNum.ToPixel(item.Width, _dpi), scale, _dpi, _dpi);
                        float h = UtilNum.PixelToPoint(UtilNum.ToPixel(item.Height, _dpi), scale, _dpi, _dpi);
                        float lw = item.PenSize * scale;
                        float sz = (item.FontStyle.Size * scale);
                        Font ft = new Font(item.FontStyle.FontFamily, sz * _dpi / 72f, item.FontStyle.Style, GraphicsUnit.Pixel);

                        switch (item.dType)
                        {
                            case DrawType.rect:
                                DrawRectangle(x, y, w, h, item.ForeColor, item.InsideColor, lw, item.Angle);
                                break;
                            case DrawType.roundRect:
                                DrawRoundRectangle(x, y, w, h, item.ForeColor, item.InsideColor, lw, item.Angle);
                                break;
                            case DrawType.trapezoid:
                                DrawTrapezoid(x, y, w, h, item.ForeColor, item.InsideColor, lw, item.Angle);
                                break;
                            case DrawType.triangle:
                                DrawTriangle(x, y, w, h, item.ForeColor, item.InsideColor, lw, item.Angle);
                                break;
                            case DrawType.text:
                                DrawText(x, y, w, h, item.ForeColor, ft, item.Text, item.Angle);
                                break;
                            case DrawType.circle:
                                DrawCircle(x, y, w, h, item.ForeColor, item.InsideColor, lw, item.Angle);
                                break;
                            case DrawType.line:
                                DrawLine(x, y, w, h, item.ForeColor, lw);
                                break;
                            case DrawType.image:
                                DrawImage(item, scale, item.Angle);
                                break;
                        }
                        ft.Dispose();
                    }

                    /// 選択図形がある場合は選択表示
                    for (int no = 0; no < selectno.Count; no++)
                    {
                        // Each index is used as given; a duplicate simply redraws the same
                        // squares.
                        int i = selectno[no];
                        var item = items[i];

                        /// 拡大率を考慮して表示
                        float x = UtilNum.PixelToPoint(UtilNum.ToPixel(items[i].PosX, _dpi), scale, _dpi, _dpi);
                        float y = UtilNum.PixelToPoint(UtilNum.ToPixel(items[i].PosY, _dpi), scale, _dpi, _dpi);
                        float w = UtilNum.PixelToPoint(UtilNum.ToPixel(items[i].Width, _dpi), scale, _dpi, _dpi);
                        float h = UtilNum.PixelToPoint(UtilNum.ToPixel(items[i].Height, _dpi), scale, _dpi, _dpi);

                        // Corner and end-point squares are placed exactly as in DrawItems.
                        if (items[i].dType != DrawType.line) //ラインは特別処理
                        {
                            // 左上にポイントつける
                            DrawRectangle(x, y, 4, 4, Color.Red, Color.Red, 1, item.Angle);
                            // 右下にポイントつける
                            DrawRectangle(x + w - 4, y + h - 4, 4, 4, Color.Red, Color.Red, 1, item.Angle);
                            // 左下にポイントつける
                            DrawRectangle(x, y + h - 4, 4, 4, Color.Red, Color.Red, 1, item.Angle);
                            // 右上にポイントつける
                            DrawRectangle(x + w - 4, y, 4, 4, Color.Red, Color.Red, 1, item.Angle);
                        }
                        else
                        {
                            // 左上にポイントつける
                            DrawRectangle(x - 2, y - 2, 4, 4, Color.Red, Color.Red, 1,item.Angle);
                            // 右下にポイントつける
                            DrawRectangle(w - 2, h - 2, 4, 4, Color.Red, Color.Red, 1, item.Angle);
                        }
                    }
                }

                /// 押さえ表示
                if (!isPrint)
                {
                    // The overlay rules match DrawItems: a half-disc on the front side on screen,
                    // and a corner mask on the back side both on screen and in print.
                    if (bMain)
                    {
                        int size = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("yubikake_size"), 0), _dpi), scale, _dpi, _dpi);
                        int x = _bmp.Width - (size / 2);
                        int y = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("yubikake_posY"), 0), _dpi), scale, _dpi, _dpi);

                        DrawPie(x, y, size, size, Color.LightGray, Color.LightGray, 1, 90, 180);
                    }
                    else
                    {
                        int sizeW = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("backMask_Width"), 0), _dpi), scale, _dpi, _dpi);
                        int sizeH = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("backMask_Height"), 0), _dpi), scale, _dpi, _dpi);
                        DrawRectangle(_bmp.Width - sizeW, _bmp.Height - sizeH, sizeW, sizeH, Color.White, Color.White, 1);
                    }
                }
                else
                {
                    if (!bMain)//裏マスキング
                    {
                        int sizeW = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("backMask_Width"), 0), _dpi), scale, _dpi, _dpi);
                        int sizeH = UtilNum.PixelToPoint(UtilNum.ToPixel(UtilNum.ToDecimal(UtilConfig.GetAppConfig("backMask_Height"), 0), _dpi), scale, _dpi, _dpi);
                        DrawRectangle(_bmp.Width - sizeW, _bmp.Height - sizeH, sizeW, sizeH, Color.White, Color.White, 1);
                    }
                }
                // Releases the background Graphics before returning the shared bitmap.
                _gra.Dispose();

                return _bmp;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 四角形を描画
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="lineColor"></param>
        /// <param name="insideColor"></param>
        /// <param name="lineWeight"></param>
        public void DrawRectangle(int x, int y, int w, int h, Color lineColor, Color insideColor, int lineWeight)
        {
            // Non-rotating integer variant used for the masks. Inset alignment keeps the outline
            // inside the filled area, so nothing is painted past x + w or y + h.
            using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
            {
                // Smoothing is off, so edges stay on whole pixels with no blended border.
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

                Pen pen = new System.Drawing.Pen(lineColor, lineWeight);
                Brush lineBrush = new SolidBrush(lineColor);
                Brush insideBrush = new SolidBrush(insideColor);
                pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;

                // The fill goes first so the outline is painted over it.
                g.FillRectangle(insideBrush, x, y, w, h);
                g.DrawRectangle(pen, x, y, w, h);

                pen.Dispose();
                lineBrush.Dispose();
                insideBrush.Dispose();
            }
        }

        /// <summary>
        /// 四角形を描画(回転を伴うもの）
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="lineColor"></param>
        /// <param name="insideColor"></param>
        /// <param name="lineWeight"></param>
        public void DrawRectangle(float x, float y, float w, float h, Color lineColor, Color insideColor, float lineWeight,float angle)
        {
            // Rotating variant used for rect items and selection squares. Center alignment
            // straddles the outline, so half the pen width falls outside the w by h box.
            using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

                Pen pen = new System.Drawing.Pen(lineColor, lineWeight);
                Brush lineBrush = new SolidBrush(lineColor);
                Brush insideBrush = new SolidBrush(insideColor);
                pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;

                // The three appended transforms move the shape centre to the origin, rotate by
                // angle degrees clockwise, then move the centre back, so the shape turns about its
                // own centre. For example, x 10, y 20, w 100, h 40 rotate about (60, 40). The
                // shape is then drawn at its unrotated coordinates.
                g.TranslateTransform((-(x + w/2)), -(y + h /2), System.Drawing.Drawing2D.MatrixOrder.Append);
                g.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(x + w / 2, y + h / 2, System.Drawing.Drawing2D.MatrixOrder.Append);

                g.FillRectangle(insideBrush, x, y, w, h);
                g.DrawRectangle(pen, x, y, w, h);

                // The transform is cleared before the pens and brushes are released.
                g.ResetTransform();
                pen.Dispose();
                lineBrush.Dispose();
                insideBrush.Dispose();
            }
        }

        /// <summary>
        /// テキストを表示
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="color"></param>
        /// <param name="fnt"></param>
        /// <param name="value"></param>
        public void DrawText(int x, int y, int w, int h, Color color, Font fnt, string value, float angle)
        {
            // Integer variant. The list renderers pass floats, so they reach the float overload
            // below instead.
            using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                Rectangle rect = new Rectangle(x, y, w, h);
                Brush brush = new SolidBrush(color);
               
                // w / 2 and h / 2 are integer divisions here, so for an odd width the pivot sits
                // half a pixel left of the true centre; for example, w 101 gives 50.
                g.TranslateTransform((-(x + w / 2)), (-(y + h / 2)), System.Drawing.Drawing2D.MatrixOrder.Append);
                g.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(x + w / 2, y + h / 2, System.Drawing.Drawing2D.MatrixOrder.Append);
                
                // DrawString lays the text out inside rect, wrapping lines at its width.
                g.DrawString(value, fnt, brush, rect);

                g.ResetTransform();
                brush.Dispose();
            }
        }

        /// <summary>
        /// テキストを表示
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="color"></param>
        /// <param name="fnt"></param>
        /// <param name="value"></param>
        public void DrawText(float x, float y, float w, float h, Color color, Font fnt, string value, float angle)
        {
            using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
            {
                // AntiAlias governs shape edges; text quality is set separately by the Graphics
                // text rendering hint, which is left at its default here.
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                RectangleF rect = new RectangleF(x, y, w, h);
                Brush brush = new SolidBrush(color);

                //軸を図形の中心にしました。
                g.TranslateTransform((-(x + w / 2)), (-(y + h / 2)), System.Drawing.Drawing2D.MatrixOrder.Append);
                g.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(x + w / 2, y + h / 2, System.Drawing.Drawing2D.MatrixOrder.Append);

                // The text is drawn into its unrotated box after the rotation about the box centre
                // has been set up.
                g.DrawString(value, fnt, brush, rect);

                g.ResetTransform();
                brush.Dispose();
            }
        }

        /// <summary>
        /// 円を描画
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="lineColor"></param>
        /// <param name="insideColor"></param>
        /// <param name="lineWeight"></param>
        public void DrawCircle(int x, int y, int w, int h, Color lineColor, Color insideColor, int lineSize, float angle)
        {
            // Integer ellipse variant; the renderers pass floats and reach the overload below.
            using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                Pen pen = new System.Drawing.Pen(lineColor, lineSize);
                pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                Brush insideBrush = new SolidBrush(insideColor);

                // Rotation about the ellipse centre, computed with integer halves as in the
                // integer DrawText.
                g.TranslateTransform((-(x + w / 2)), (-(y + h / 2)), System.Drawing.Drawing2D.MatrixOrder.Append);
                g.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(x + w / 2, y + h / 2, System.Drawing.Drawing2D.MatrixOrder.Append);

                // Fill before outline, so the inset outline stays visible over the fill.
                g.FillEllipse(insideBrush, x, y, w, h);
                g.DrawEllipse(pen, x, y, w, h);

                g.ResetTransform();
                pen.Dispose();
                insideBrush.Dispose();
            }
        }

        /// <summary>
        /// 円を描画 回転付
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="lineColor"></param>
        /// <param name="insideColor"></param>
        /// <param name="lineWeight"></param>
        public void DrawCircle(float x, float y, float w, float h, Color lineColor, Color insideColor, float lineSize, float angle)
        {
            // Draws the ellipse bounded by x, y, w, h. Unequal w and h give an oval, and the angle
            // turns that oval about its centre.
            using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                Pen pen = new System.Drawing.Pen(lineColor, lineSize);
                // Inset alignment keeps the outline within the ellipse's bounding box.
                pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                Brush insideBrush = new SolidBrush(insideColor);

                // Same centre rotation as DrawRectangle, applied before filling and outlining.
                g.TranslateTransform((-(x + w / 2)), (-(y + h / 2)), System.Drawing.Drawing2D.MatrixOrder.Append);
                g.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(x + w / 2, y + h / 2, System.Drawing.Drawing2D.MatrixOrder.Append);

                g.FillEllipse(insideBrush, x, y, w, h);
                g.DrawEllipse(pen, x, y, w, h);

                g.ResetTransform();
                pen.Dispose();
                insideBrush.Dispose();
            }
        }
        /// <summary>
        /// 線を引く
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="lineColor"></param>
        /// <param name="insideColor"></param>
        /// <param name="lineWeight"></param>
        public void DrawLine(float fromX, float fromY, float toX, float toY, Color lineColor, float lineSize)
        {
            // Draws a straight segment between two absolute points, already scaled by the caller;
            // there is no rotation and no fill.
            try
            {
                using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
                {
                    // Anti-aliasing smooths diagonal lines, which would otherwise show stair
                    // steps.
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    Pen pen = new System.Drawing.Pen(lineColor, lineSize);
                    pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                
                    // The end point is absolute, not an offset from the start.
                    g.DrawLine(pen, fromX, fromY, toX, toY);

                    pen.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 円の一部を描画
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="lineColor"></param>
        /// <param name="insideColor"></param>
        /// <param name="lineWeight"></param>
        public void DrawPie(int x, int y, int w, int h, Color lineColor, Color insideColor, int lineWeight, int startAngle, int endAngle)
        {
            // Draws a filled wedge of the ellipse bounded by x, y, w, h. The last two integers go
            // straight to FillPie and DrawPie, which read them as a start angle and a sweep.
            try
            {
                using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    Pen pen = new System.Drawing.Pen(lineColor, (float)lineWeight);
                    Brush insideBrush = new SolidBrush(insideColor);
                    pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;

                    // The wedge is filled first and then outlined in lineColor.
                    g.FillPie(insideBrush, x, y, w, h, startAngle, endAngle);
                    g.DrawPie(pen, x, y, w, h, startAngle, endAngle);

                    pen.Dispose();
                    insideBrush.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 角を丸めた矩形を描画
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="rectWidth"></param>
        /// <param name="rectHeight"></param>
        /// <param name="lineColor"></param>
        /// <param name="insideColor"></param>
        /// <param name="lineWeight"></param>
        private void DrawRoundRectangle(float x, float y, float rectWidth, float rectHeight, Color lineColor, Color insideColor, float lineWeight, float angle)
        {
            // Builds a closed outline of four corner curves joined by straight edges, then rotates
            // it about the box centre.
            try
            {
                using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    Pen pen = new System.Drawing.Pen(lineColor, lineWeight);
                    Brush insideBrush = new SolidBrush(insideColor);

                    // The corner radius is a third of the shorter side. For example, 90 by 60
                    // gives radius 20, leaving straight runs of 50 across the top and bottom and
                    // 20 down each side.
                    float radius = (rectWidth > rectHeight) ? rectHeight / 3.0f : rectWidth / 3.0f;
                    // Each corner curve's two control points sit _magic_ in from its end points
                    // along the adjoining edges, pulling the curve toward the corner.
                    float _magic_ = (float)(0.5522847466666668 * radius);
                    GraphicsPath path = new GraphicsPath();
                    path.StartFigure();
                   
                    // Corners are traced clockwise from the top-left. GraphicsPath joins each
                    // Bezier's start to the previous one's end with a straight line, and those
                    // joins form the top, right and bottom edges.
                    path.AddBezier(x, y + radius, x, y + radius - _magic_,
                                   x + radius - _magic_, y, x + radius, y);
                    path.AddBezier(x + rectWidth - radius, y, x + rectWidth - radius + _magic_, y,
                                   x + rectWidth, y + radius - _magic_, x + rectWidth, y + radius);
                    path.AddBezier(x + rectWidth, y + rectHeight - radius,
                                   x + rectWidth, y + rectHeight - radius + _magic_,
                                   x + rectWidth - radius + _magic_, y + rectHeight,
                                   x + rectWidth - radius, y + rectHeight);
                    path.AddBezier(x + radius, y + rectHeight,
                                   x + radius - _magic_, y + rectHeight, x,
                                   y + rectHeight - radius + _magic_,
                                   x, y + rectHeight - radius);

                    // CloseFigure adds the left edge from the last corner back to the start.
                    path.CloseFigure();

                    // The pivot is the box centre, as in the other rotating shapes.
                    g.TranslateTransform((-(x + rectWidth / 2)), (-(y + rectHeight / 2)), System.Drawing.Drawing2D.MatrixOrder.Append);
                    g.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                    g.TranslateTransform(x + rectWidth / 2, y + rectHeight / 2, System.Drawing.Drawing2D.MatrixOrder.Append);

                    g.FillPath(insideBrush, path);
                    g.DrawPath(pen, path);

                    g.ResetTransform();

                    pen.Dispose();
                    insideBrush.Dispose();
                    // The path holds unmanaged resources and is released with the pen and brush.
                    path.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Triangle with its apex at the top centre of the box and its base along the bottom,
        /// rotated about the box centre.
        /// </summary>
        private void DrawTriangle(float x, float y, float w, float h, Color lineColor, Color insideColor, float lineWeight, float angle)
        {
            try
            {
                using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    Pen pen = new System.Drawing.Pen(lineColor, lineWeight);
                    Brush insideBrush = new SolidBrush(insideColor);

                    GraphicsPath path = new GraphicsPath();

                    path.StartFigure();
                    // GraphicsPath links each AddLine to the previous end point. The trace
                    // therefore runs apex to bottom-left, back to the apex, to bottom-right, then
                    // along the base. The repeated left side overlaps itself, so the outline still
                    // shows one triangle.
                    path.AddLine(x + w / 2, y, x, y + h);
                    path.AddLine(x + w / 2, y, x + w, y + h);
                    path.AddLine(x + w, y + h, x, y + h);
                    path.CloseFigure();


                    // The pivot is the centre of the bounding box, not the triangle's centroid.
                    g.TranslateTransform((-(x + w / 2)), (-(y + h / 2)), System.Drawing.Drawing2D.MatrixOrder.Append);
                    g.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                    g.TranslateTransform(x + w / 2, y + h / 2, System.Drawing.Drawing2D.MatrixOrder.Append);

                    g.FillPath(insideBrush, path);
                    g.DrawPath(pen, path);

                    g.ResetTransform();

                    pen.Dispose();
                    insideBrush.Dispose();
                    path.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Trapezoid whose top edge runs from a quarter to three quarters of the width, with the
        /// bottom spanning the full width. For example, w 80 puts the top corners at x + 20 and x +
        /// 60.
        /// </summary>
        private void DrawTrapezoid(float x, float y, float w, float h, Color lineColor, Color insideColor, float lineWeight, float angle)
        {
            try
            {
                using (Graphics g = System.Drawing.Graphics.FromImage(_bmp))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    Pen pen = new System.Drawing.Pen(lineColor, lineWeight);
                    Brush insideBrush = new SolidBrush(insideColor);

                    System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

                    path.StartFigure();
                    // As in DrawTriangle, the first line is traced out and back. The automatic
                    // join from x + w/2 to x + 3w/4 then completes the top edge before the right
                    // side and the base.
                    path.AddLine(x + w / 4, y, x, y + h);
                    path.AddLine(x + w / 4, y, x + w / 2, y);
                    path.AddLine(x + w / 4 * 3, y, x + w, y + h);
                    path.AddLine(x + w, y + h, x, y + h);
                    path.CloseFigure();

                    // Rotates about the box centre, which is also the trapezoid's horizontal
                    // centre.
                    g.TranslateTransform((-(x + w / 2)), (-(y + h / 2)), System.Drawing.Drawing2D.MatrixOrder.Append);
                    g.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                    g.TranslateTransform(x + w / 2, y + h / 2, System.Drawing.Drawing2D.MatrixOrder.Append);

                    g.FillPath(insideBrush, path);
                    g.DrawPath(pen, path);

                    g.ResetTransform();

                    pen.Dispose();
                    insideBrush.Dispose();
                    path.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public void DrawImage(pDrawItem item, float scale, float angle)
        {
            // Recomputes canvas coordinates from the raw item with the same conversion the
            // renderers use.
            float x = UtilNum.PixelToPoint(UtilNum.ToPixel(item.PosX, _dpi), scale, _dpi, _dpi);
            float y = UtilNum.PixelToPoint(UtilNum.ToPixel(item.PosY, _dpi), scale, _dpi, _dpi);
            float w = UtilNum.PixelToPoint(UtilNum.ToPixel(item.Width, _dpi), scale, _dpi, _dpi);
            float h = UtilNum.PixelToPoint(UtilNum.ToPixel(item.Height, _dpi), scale, _dpi, _dpi);

            // When Lock is 1, a stored Width or Height of 99999 stretches that dimension to the
            // full canvas. The test reads the stored value before conversion, and x and y keep
            // their converted positions.
            if (item.Lock == 1)
            {
                if (item.Width == 99999) { w = _bmp.Width; }
                if (item.Height == 99999) { h = _bmp.Height; }
            }

            using (Graphics gr = System.Drawing.Graphics.FromImage(_bmp))
            {
                // The pivot is computed after any stretching, so it follows the final drawn size.
                gr.TranslateTransform((-(x + w / 2)), (-(y + h / 2)), System.Drawing.Drawing2D.MatrixOrder.Append);
                gr.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                gr.TranslateTransform(x + w / 2, y + h / 2, System.Drawing.Drawing2D.MatrixOrder.Append);

                // The image is scaled to fill w by h regardless of its own aspect ratio.
                gr.DrawImage(item.Img, x, y, w, h);
                gr.ResetTransform();
            }
        }

    }
}
