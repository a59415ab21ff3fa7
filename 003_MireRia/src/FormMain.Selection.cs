/*
 * Aligns the selected drawing items horizontally and hit-tests items against a click point or a
 * drag rectangle, on either the front or the back side of the form. The picture box held in cPB
 * picks which side's item list, selection index list and bitmap are used. Alignment first builds
 * the bounding box of the whole selection, then moves each item's X coordinates inside it, and
 * finally redraws through _draw.DrawItemsRect into pbMainImage. For items of type line, PosX/PosY
 * hold the start point and Width/Height hold the end point, so every step handles lines apart from
 * box-shaped items, where Width and Height are sizes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using MireRia.Common;
using System.Xml.Serialization;
using System.Xml.Serialization.Advanced;

namespace MireRia
{
    public partial class FormMain : Form
    {
        #region Private Method

        /// <summary>
        /// Moves every selected item on the current side so it lines up left, centre or right
        /// within the selection's bounding box; only X values change, so vertical positions stay as
        /// they are.
        /// </summary>
        private void obj_Alighnment(objAlign align)
        {
            List<pDrawItem> lstData;
            Bitmap bmp;
            List<int> lstSelItem = new List<int>();
            bool isFront = true;

            // The side is chosen from the picture box in use. isFront tells the redraw which side
            // it is drawing.
            if (cPB.Equals(this.pbImage))
            {
                lstData = _lstDrawData;
                lstSelItem = this.selItem;
                bmp = _bmp;
            }
            else
            {
                lstData = _lstDrawData_back;
                lstSelItem = this.selItem_back;
                bmp = _bmp_back;
                isFront = false;
            }

            // Nothing is selected, so there is nothing to align and no redraw happens.
            if (!(lstSelItem.Count > 0)) return;

            // sPoint and ePoint become the top-left and bottom-right corners of the selection's
            // bounding box, seeded from the first selected item.
            PointF sPoint = new PointF();
            PointF ePoint = new PointF();

            if (lstData[lstSelItem[0]].dType == DrawType.line)
            {
                // A line's X ends are ordered so sPoint.X gets the smaller one; the Y values go
                // with their own end point, not sorted on their own.
                if (lstData[lstSelItem[0]].PosX < lstData[lstSelItem[0]].Width)
                {
                    sPoint.X = lstData[lstSelItem[0]].PosX;
                    sPoint.Y = lstData[lstSelItem[0]].PosY;
                    ePoint.X = lstData[lstSelItem[0]].Width;
                    ePoint.Y = lstData[lstSelItem[0]].Height;
                }
                else
                {
                    sPoint.X = lstData[lstSelItem[0]].Width;
                    sPoint.Y = lstData[lstSelItem[0]].Height;
                    ePoint.X = lstData[lstSelItem[0]].PosX;
                    ePoint.Y = lstData[lstSelItem[0]].PosY;
                }
            }
            else
            {
                sPoint.X = lstData[lstSelItem[0]].PosX;
                sPoint.Y = lstData[lstSelItem[0]].PosY;
                ePoint.X = lstData[lstSelItem[0]].PosX + lstData[lstSelItem[0]].Width;
                ePoint.Y = lstData[lstSelItem[0]].PosY + lstData[lstSelItem[0]].Height;
            }

            // Widens the box with each further item; a line contributes both of its end points, a
            // box its PosX..PosX+Width and PosY..PosY+Height spans.
            for (var i = 1; i < lstSelItem.Count; i++)
            {
                pDrawItem di = lstData[lstSelItem[i]];
                if (di.dType == DrawType.line)
                {
                    if (di.PosX >= di.Width)
                    {
                        if (sPoint.X > di.Width) { sPoint.X = di.Width; }
                        if (ePoint.X < di.PosX) { ePoint.X = di.PosX; }
                        if (sPoint.Y > di.Height) { sPoint.Y = di.Height; }
                        if (ePoint.Y < di.PosY) { ePoint.Y = di.PosY; }
                    }
                    else
                    {
                        if (sPoint.X > di.PosX) { sPoint.X = di.PosX; }
                        if (ePoint.X < di.Width) { ePoint.X = di.Width; }
                        if (sPoint.Y > di.PosY) { sPoint.Y = di.PosY; }
                        if (ePoint.Y < di.Height) { ePoint.Y = di.Height; }
                    }
                }
                else
                {
                    if (sPoint.X > di.PosX) { sPoint.X = di.PosX; }
                    if (ePoint.X < di.PosX + di.Width) { ePoint.X = di.PosX + di.Width; }
                    if (sPoint.Y > di.PosY) { sPoint.Y = di.PosY; }
                    if (ePoint.Y < di.PosY + di.Height) { ePoint.Y = di.PosY + di.Height; }
                }
            }

            // The box as a rectangle; its X and Width drive centring, and sPoint.X and ePoint.X
            // are the left and right targets.
            RectangleF selectedObj = new RectangleF(sPoint.X, sPoint.Y, ePoint.X - sPoint.X, ePoint.Y - sPoint.Y);

            switch (align)
            {
                case objAlign.left: //왼쪽 정렬
                    for (var i = 0; i < lstSelItem.Count; i++)
                    {
                        pDrawItem di = lstData[lstSelItem[i]];
                        if (di.dType == DrawType.line)
                        {
                            if (di.PosX < di.Width)
                            {
                                // Shifts both ends of the line by the same amount so its length
                                // stays the same, e.g. PosX 10, Width 30, sPoint.X 4 gives PosX 4,
                                // Width 24.
                                di.Width += sPoint.X - di.PosX;
                                di.PosX = sPoint.X;
                            }
                            else
                            {
                                // Here the end point (Width) is the left end, so it is placed on
                                // sPoint.X and the start point moves by the same offset.
                                di.PosX += sPoint.X - di.Width;
                                di.Width = sPoint.X;
                            }
                        }
                        else
                        {
                            di.PosX = sPoint.X;
                        }
                    }
                    break;
                case objAlign.center:   //가운데 정렬
                    for (var i = 0; i < lstSelItem.Count; i++)
                    {
                        pDrawItem di = lstData[lstSelItem[i]];
                        if (di.dType == DrawType.line)
                        {
                            if (di.PosX < di.Width)
                            {
                                float difX = selectedObj.X + (selectedObj.Width - (di.Width - di.PosX)) / 2;
                                di.Width += difX - di.PosX;
                                di.PosX = difX;
                            }
                            else
                            {
                                float difX = selectedObj.X + (selectedObj.Width - (di.PosX - di.Width)) / 2;
                                di.PosX += difX - di.Width;
                                di.Width = difX;
                            }
                        }
                        else
                        {
                            // Centres a box-shaped item by splitting the spare width evenly on
                            // both sides.
                            di.PosX = selectedObj.X + ((selectedObj.Width - di.Width) / 2);
                        }
                    }
                    break;
                case objAlign.right:    //오른쪽 정렬
                    for (var i = 0; i < lstSelItem.Count; i++)
                    {
                        pDrawItem di = lstData[lstSelItem[i]];
                        if (di.dType == DrawType.line)
                        {
                            if (di.PosX < di.Width)
                            {
                                // The right-hand end (Width) goes to ePoint.X and the start point
                                // moves by the same offset, keeping the length.
                                di.PosX += ePoint.X - di.Width;
                                di.Width = ePoint.X;
                            }
                            else
                            {
                                di.Width += ePoint.X - di.PosX;
                                di.PosX = ePoint.X;
                            }
                        }
                        else
                        {
                            // Simplifies to box right edge minus item width, so the item's right
                            // side meets ePoint.X.
                            di.PosX = (di.PosX + (selectedObj.X + selectedObj.Width)) - (di.PosX + di.Width);
                        }
                    }
                    break;
            }

            // Redraws the whole side with the selection still marked and shows the result in the
            // main picture box.
            bmp = _draw.DrawItemsRect(lstData, lstSelItem, _dpi, _scale, isFront, false);
            pbMainImage.Image = bmp;
            pbMainImage.Refresh();
        }

        #region Selected Reange
        //(1)선만 체크
        //선인 경우는 시작과 끝위치를 이어서 선을 그은 후, 전체 위치 근처에 선이 있는지 체크
        //(2)진행중인 시작과 끝 위치 vs 선 위치 또는 객체 전체 위치가 서로 겹치는지 체크
        //객체인 경우는 객체 전체 위치가 시작과 끝 위치와 겹치는지 체크
        private bool isSelectRangeItem(pDrawItem d, PointF sp, PointF ep)
        {
            // The item's rectangle grown by _SelectRange on every side; used for clicks on
            // box-shaped items.
            RectangleF rec = new RectangleF(d.PosX - _SelectRange, d.PosY - _SelectRange,
                    d.Width + (_SelectRange * 2), d.Height + (_SelectRange * 2));

            try
            {
                if (d.dType == DrawType.line)
                {
                    RectangleF recLine = (RectangleF)Rectangle.Empty;
                    // Equal points mean a single click rather than a drag rectangle.
                    if (sp == ep)
                    {
                        //(1)선만 체크
                        if (Math.Abs(d.PosX - d.Width) > d.PenSize * _SelectRange && Math.Abs(d.PosY - d.Height) > d.PenSize * _SelectRange)
                        {
                            // For a line that is slanted in both directions beyond the pen
                            // tolerance, slope and intercept from the two end points let the click
                            // be checked against the line itself; near-horizontal or near-vertical
                            // lines skip this and are judged by the box alone.
                            float sc = (d.PosY - d.Height) / (d.PosX - d.Width);
                            float si = d.PosY - (d.PosX * sc);

                            // Rejects the click when its Y is further from the line's Y at the
                            // same X than PenSize times _SelectRange, with the line's Y rounded to
                            // one decimal.
                            if (Math.Abs(Math.Round(sp.X * sc + si, 1) - sp.Y) > d.PenSize * _SelectRange) { return false; }
                        }

                        // Builds the line's bounding box with ordered corners, whichever way the
                        // line was drawn.
                        if (d.PosX > d.Width)
                        {
                            recLine.X = d.Width;
                            recLine.Width = d.PosX - d.Width;
                        }
                        else
                        {
                            recLine.X = d.PosX;
                            recLine.Width = d.Width - d.PosX;
                        }

                        if (d.PosY > d.Height)
                        {
                            recLine.Y = d.Height;
                            recLine.Height = d.PosY - d.Height;
                        }
                        else
                        {
                            recLine.Y = d.PosY;
                            recLine.Height = d.Height - d.PosY;
                        }

                        // Grows the box by the select range so clicks just beside short or thin
                        // lines still hit.
                        recLine.X -= _SelectRange;
                        recLine.Y -= _SelectRange;
                        recLine.Width += _SelectRange * 2;
                        recLine.Height += _SelectRange * 2;

                        // If the click lies outside this box the method falls through to return
                        // false.
                        if (recLine.Contains(sp)) { return true; }
                    }
                    else
                    {
                        // (2)진행중인 시작과 끝 위치 vs 선 위치 또는 객체 전체 위치가 서로 겹치는지 체크
                        recLine = new RectangleF(sp.X, sp.Y, ep.X - sp.X, ep.Y - sp.Y);

                        // For a drag, the line is selected if it crosses the top, right or bottom
                        // edge of the drag rectangle or its diagonal from bottom-right to
                        // top-left.
                        if (LineAndLine(recLine.Left, recLine.Top, recLine.Right, recLine.Top, d.PosX, d.PosY, d.Width, d.Height)) { return true; }//상단 수평선
                        if (LineAndLine(recLine.Right, recLine.Top, recLine.Right, recLine.Bottom, d.PosX, d.PosY, d.Width, d.Height)) { return true; }//우축 수직선
                        if (LineAndLine(recLine.Right, recLine.Bottom, recLine.Left, recLine.Bottom, d.PosX, d.PosY, d.Width, d.Height)) { return true; }//하단 수평선
                        if (LineAndLine(recLine.Right, recLine.Bottom, recLine.Left, recLine.Top, d.PosX, d.PosY, d.Width, d.Height)) { return true; }
                        // A line lying wholly inside the rectangle crosses no edge, so either end
                        // point inside also counts.
                        if (recLine.Contains(d.PosX, d.PosY)) { return true; }
                        if (recLine.Contains(d.Width, d.Height)) { return true; }
                    }
                }
                else
                {
                    // For box-shaped items a click hits when it falls inside the grown rectangle.
                    if (sp == ep)
                    {
                        if (rec.Contains(sp)) { return true; }
                    }
                    else
                    {
                        // 시작과 끝 위치 vs 선 위치 또는 객체 영역이 서로 겹치는지 체크
                        RectangleF selRect = new RectangleF(sp.X, sp.Y, ep.X - sp.X, ep.Y - sp.Y);

                        // Each empty branch is a case where the item lies fully to one side of the
                        // drag rectangle; only when none applies do they overlap and the item is
                        // selected.
                        if (d.PosX > selRect.X && d.PosX > selRect.X + selRect.Width) { }
                        else if (d.PosX + d.Width < selRect.X) { }
                        else if (d.PosY > selRect.Y + selRect.Height) { }
                        else if (d.PosY + d.Height < selRect.Y) { }
                        else { return true; }
                    }
                }
                // Reached when no test matched: the item is not hit.
                return false;
            }
            catch (Exception ex)
            {
                // Rethrows, so the caller handles any error from the hit test.
                throw ex;
            }
        }
        #endregion

        //교차점이 없는경우
        private bool LineAndLine(float A1x, float A1y, float A2x, float A2y, float B1x, float B1y, float B2x, float B2y)
        {
            // Tests whether segment A1-A2 crosses segment B1-B2 using cross products; AB and CD
            // show which side of one segment's line each end of the other lies on.
            float A, B, C, D, AB, CD;

            A = B2x - B1x;
            B = B2y - B1y;
            C = A1x - B1x;
            D = A1y - B1y;
            AB = A * D - B * C;

            A = B2x - B1x;
            B = B2y - B1y;
            C = A2x - B1x;
            D = A2y - B1y;
            CD = A * D - B * C;

            // Both ends of A lie strictly on the same side of B's line, so they cannot cross.
            if ((AB * CD) > 0) { return false; }

            A = A2x - A1x;
            B = A2y - A1y;
            C = B1x - A1x;
            D = B1y - A1y;
            AB = A * D - B * C;

            A = A2x - A1x;
            B = A2y - A1y;
            C = B2x - A1x;
            D = B2y - A1y;
            CD = A * D - B * C;

            // The same test the other way round: both ends of B on one side of A's line.
            if ((AB * CD) > 0) { return false; }

            // Touching end points or collinear segments give a zero product and are not rejected,
            // so they count as crossing; e.g. (0,0)-(10,0) and (5,-5)-(5,5) give products of -2500
            // both times and return true.
            return true;
        }

        #endregion

        #region Event Method

        /// <summary>
        /// Clicking the empty panel around the image clears the selection of the side now shown and
        /// redraws it.
        /// </summary>
        private void panel2_Click(object sender, EventArgs e)
        {
            try
            {
                // -1 means no single item is selected.
                _Selectedno = -1;
                pbMainImage.Cursor = System.Windows.Forms.Cursors.Default;

                List<pDrawItem> lst;

                if (this.cPB.Equals(this.pbImage))
                {
                    selItem.Clear();
                    lst = _lstDrawData;
                }
                else
                {
                    selItem_back.Clear();
                    lst = _lstDrawData_back;
                }

                // Redraws the current picture box from its list with no selected item.
                SetImages(this.cPB, lst, -1, true);
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user in an error dialog instead of escaping the
                // click handler.
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }

        #endregion

        #region Overridden Methods(재정의 메소드)

        /// <summary>
        ///     Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///     <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        ///     unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not during
            // finalisation.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form must still release its own resources in both cases.
            base.Dispose(disposing);
        }
        #endregion
    }
}
