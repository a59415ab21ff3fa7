/*
 * Part of the main form. It keeps the preview picture box sized to the paper, finds which draw
 * item a click hits, and resizes the selected item as the mouse moves. It also copies items, loads
 * and saves the front and back item lists, prints one side, and drives the font and alignment
 * buttons. Most members share the two item lists `_lstDrawData` (front) and `_lstDrawData_back`
 * (back), the selected index `_Selectedno`, the active box `cPB` and the view scale `_scale`.
 * Reading and saving always handle the front file first, because the back file's name is derived
 * from it. `Print_Click` sets up the printer, and `pd.Print` then raises `pd_PrintPage`, which
 * renders the chosen side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml.Serialization;
using EasyGrid.Controls;
using MireRia.Common;
using MireRia.Properties;

namespace MireRia
{
    public partial class FormMain : Form
    {
        #region "フォーム"
        private void panel2_Resize(object sender, EventArgs e)
        {
            try
            {
                // Relayout only when the panel is at least as large as the image and no mouse drag
                // is in progress, so the box does not jump under the cursor. `DalmeviaFile_Read`
                // also calls this with null arguments to force a relayout.
                if (panel2.Width >= pbMainImage.Width && panel2.Height >= pbMainImage.Height && isMouseDrag == false)
                {
                    // Height fills the panel less the top margin at both ends, and width follows
                    // the paper's aspect ratio. Example: panel height 520 and margin 10 give nh =
                    // 500; a 210×297 mm sheet then gives nw ≈ 353.5.
                    float nh = panel2.Height - panel2.Margin.Top * 2;
                    float nw = nh * (paperWidthmm / paperHeightmm);
                    // A zero size would leave the box invisible and the scale zero, so the old
                    // layout is kept.
                    if (nw == 0 || nh == 0)
                    {
                        return;
                    }
                    pbMainImage.Width = UtilNum.ConvI(nw);
                    pbMainImage.Height = UtilNum.ConvI(nh);
                    // Centres the box horizontally; vertically it sits one margin below the top.
                    pbMainImage.Left = (panel2.Width - pbMainImage.Width) / 2;
                    pbMainImage.Top = panel2.Margin.Top;
                    // `_scale` is the factor later used to turn mouse pixels back into
                    // millimetres, so it must be refreshed before redrawing.
                    _scale = (pbMainImage.Width / paperWidth) * 0.1f;
                    // Redraws whichever side is active, pairing `cPB` with its own list.
                    SetImages(cPB, (cPB == pbImage) ? _lstDrawData : _lstDrawData_back, _Selectedno);
                }
            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }
        #endregion

        #region PictureBoxマウスイベント

        /// <summary>
        /// 枠線ぴっくりボックスの選択番号設定
        /// </summary>
        /// <param name="p"></param>
        private void SetSelectItemNo(Point p, List<pDrawItem> items, int beforeSelectNo, bool isMouseMove = false)
        {
            // The click point is converted from screen pixels to paper millimetres using the
            // current `_scale` and `_dpi`, so it can be compared with the items' stored positions.
            PointF chkPOS = new PointF(UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(p.X, _scale, _dpi, _dpi), _dpi), 1), UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(p.Y, _scale, _dpi, _dpi), _dpi), 1));
            // return when add, move
            if (MouseMode == MousePattern.Move || MouseMode == MousePattern.Add) return;

            // -1 means nothing was hit, and that value is stored in `_Selectedno` when the search
            // fails.
            int selectNo = -1;
            // チェック開始位置
            int chkno = beforeSelectNo <= 0 ? items.Count - 1 : beforeSelectNo - 1;
            // Searches downward from just below the previous selection, so repeated clicks on
            // stacked items cycle through them. Example with 5 items and previous selection 3: it
            // checks 2, 1, 0, wraps to 4, then stops at 3. With no previous selection (≤ 0) it
            // scans from the top item down to 0 without wrapping. An empty list skips the loop.
            for (int pcnt = chkno; pcnt >= 0; pcnt--)
            {
                pDrawItem wItem = items[pcnt];
                // Items with `Lock` of 1 or more are never hit-tested, so locked items cannot be
                // clicked.
                if (wItem.Lock < 1)
                {
                    // ドラッグの時は当たり判定をskip
                    if (isMouseMove) return;
                    // Tests a zero-size rectangle (the same point twice), so this is a
                    // point-in-item check.
                    if (isSelectRangeItem(wItem, chkPOS, chkPOS))
                    {
                        selectNo = pcnt;
                        break;
                    }
                }
                // 前回選択したアイテムでループ終了
                if (pcnt == beforeSelectNo) break;
                // listの最初から最後のアイテムを選択していたらlistの最後まで
                if (pcnt == 0 && chkno < items.Count - 1)
                    pcnt = items.Count;
            }

            // Overwrites the selection even when nothing was hit, which clears it.
            _Selectedno = selectNo;
            if (selectNo >= 0)
            {
                // Adopts the hit item's draw type as the current type and refreshes the edit boxes
                // from it.
                _AddType = items[_Selectedno].dType;
                SetTextbox(null);
            }
        }

        /// <summary>
        /// Recomputes the selected item's geometry from the mouse position and `_resizePattern`.
        /// For lines, `PosX`/`PosY` are the start point and `Width`/`Height` the end point, both in
        /// millimetres. For other shapes, `Width`/`Height` are sizes.
        /// </summary>
        private void SetResize(Point nowPos, List<pDrawItem> items)
        {
            pDrawItem item = items[_Selectedno];
            float px = 0, py = 0, pw = 0, ph = 0;

            int mX = _pos.X - nowPos.X;
            int mY = _pos.Y - nowPos.Y;

            if (item.dType == DrawType.line)
            {
                // shiftは角度調整
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    // With Shift held, the dragged end of the line follows the mouse but snaps to
                    // horizontal or vertical, depending on the angle from the fixed end.
                    if (_resizePattern == ResizePattern.DownRight)
                    {
                        px = item.PosX;
                        py = item.PosY;
                        pw = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.X, _scale, _dpi, _dpi), _dpi), 1);
                        ph = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.Y, _scale, _dpi, _dpi), _dpi), 1);
                        double deg = Math.Abs(UtilNum.GetDegrees(item.PosX, item.PosY, pw, ph));
                        // For angles in 45–135 or 225–315, copying the fixed end's X makes the
                        // segment vertical; otherwise copying its Y makes it horizontal.
                        if (deg > 45 && deg < 135)
                        {
                            pw = item.PosX;
                        }
                        else if (deg >= 135 && deg < 225)
                        {
                            ph = item.PosY;
                        }
                        else if (deg >= 225 && deg < 315)
                        {
                            pw = item.PosX;
                        }
                        else
                        {
                            ph = item.PosY;
                        }
                    }
                    else
                    {
                        // Any pattern other than `DownRight` moves the start point instead,
                        // snapping it against the fixed end point the same way.
                        px = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.X, _scale, _dpi, _dpi), _dpi), 1);
                        py = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.Y, _scale, _dpi, _dpi), _dpi), 1);
                        pw = item.Width;
                        ph = item.Height;
                        double deg = Math.Abs(UtilNum.GetDegrees(item.Width, item.Height, px, py));
                        if (deg > 45 && deg < 135)
                        {
                            px = item.Width;
                        }
                        else if (deg >= 135 && deg < 225)
                        {
                            py = item.Height;
                        }
                        else if (deg >= 225 && deg < 315)
                        {
                            px = item.Width;
                        }
                        else
                        {
                            py = item.Height;
                        }
                    }
                }
                else
                {
                    // Without Shift, the dragged end point simply follows the mouse.
                    if (_resizePattern == ResizePattern.DownRight)
                    {
                        px = item.PosX;
                        py = item.PosY;
                        pw = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.X, _scale, _dpi, _dpi), _dpi), 1);
                        ph = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.Y, _scale, _dpi, _dpi), _dpi), 1);
                    }
                    else
                    {
                        px = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.X, _scale, _dpi, _dpi), _dpi), 1);
                        py = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.Y, _scale, _dpi, _dpi), _dpi), 1);
                        pw = item.Width;
                        ph = item.Height;
                    }
                }
            }
            else
            {
                // The default treats the mouse as the bottom-right corner: size = mouse position −
                // origin. This default is kept while the cursor is `Cross`, and it is what the
                // `down` and `right` cases rely on for the axis they change.
                px = item.PosX;
                py = item.PosY;
                pw = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.X, _scale, _dpi, _dpi), _dpi), 1) - item.PosX;
                ph = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.Y, _scale, _dpi, _dpi), _dpi), 1) - item.PosY;
                if (pbMainImage.Cursor != Cursors.Cross)
                {
                    switch (_resizePattern)
                    {
                        // Moving the top-left corner shifts the origin and grows the size by the
                        // same amount, so the opposite corner stays put. Example: `PosX` 20 and
                        // `Width` 30 with the mouse at 15 give px 15 and pw 35, so the right edge
                        // stays at 50.
                        case ResizePattern.UpLeft:
                            px = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.X, _scale, _dpi, _dpi), _dpi), 1);
                            py = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.Y, _scale, _dpi, _dpi), _dpi), 1);
                            pw = item.Width + (item.PosX - px);
                            ph = item.Height + (item.PosY - py);
                            break;
                        case ResizePattern.UpRight:
                            py = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.Y, _scale, _dpi, _dpi), _dpi), 1);
                            ph = item.Height + (item.PosY - py);
                            break;
                        case ResizePattern.DownLeft:
                            px = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.X, _scale, _dpi, _dpi), _dpi), 1);
                            pw = item.Width + (item.PosX - px);
                            break;
                        case ResizePattern.up:
                            py = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.Y, _scale, _dpi, _dpi), _dpi), 1);
                            ph = item.Height + (item.PosY - py);
                            px = item.PosX;
                            pw = item.Width;
                            break;
                        case ResizePattern.down:
                            px = item.PosX;
                            pw = item.Width;
                            break;
                        case ResizePattern.left:
                            px = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(nowPos.X, _scale, _dpi, _dpi), _dpi), 1);
                            pw = item.Width + (item.PosX - px);
                            py = item.PosY;
                            ph = item.Height;
                            break;
                        case ResizePattern.right:
                            py = item.PosY;
                            ph = item.Height;
                            break;
                    }
                }
                // Uses `_AddType`, not the item's own type, to decide whether the minimum-size
                // rule applies.
                if (_AddType != DrawType.line)
                {
                    // サイズが小さかったら変更しない
                    if (_isAddItem == false && (pw < UtilNum.ToFloat(UtilConfig.GetAppConfig("MinSize")) || ph < UtilNum.ToFloat(UtilConfig.GetAppConfig("MinSize")))) return;
                }
            }
            // 1桁で丸め
            items[_Selectedno].PosX = UtilNum.ConvF(Math.Round(UtilNum.ConvD(px, 1), 1), 1);
            // Every coordinate is rounded to one decimal place in millimetres before being stored
            // back into the list.
            items[_Selectedno].PosY = UtilNum.ConvF(Math.Round(UtilNum.ConvD(py, 1), 1), 1);
            items[_Selectedno].Width = UtilNum.ConvF(Math.Round(UtilNum.ConvD(pw, 1), 1), 1);
            items[_Selectedno].Height = UtilNum.ConvF(Math.Round(UtilNum.ConvD(ph, 1), 1), 1);
        }
        #endregion
        #region "clone"

        /// <summary>
        /// Copies every field into a new item. `Font` and `Image` are reference types, so the copy
        /// shares the same `FontStyle` and `Img` objects with the source.
        /// </summary>
        private pDrawItem CopyDrawItem(pDrawItem item)
        {
            pDrawItem newItem = new pDrawItem();
            newItem.fType = item.fType;
            newItem.dType = item.dType;
            newItem.PosX = item.PosX;
            newItem.PosY = item.PosY;
            newItem.Width = item.Width;
            newItem.Height = item.Height;
            newItem.FontStyle = item.FontStyle;
            newItem.ForeColor = item.ForeColor;
            newItem.InsideColor = item.InsideColor;
            newItem.Angle = item.Angle;
            newItem.Layer = item.Layer;
            newItem.PenSize = item.PenSize;
            newItem.Selected = item.Selected;
            newItem.Lock = item.Lock;
            newItem.Text = item.Text;
            newItem.Img = item.Img;
            return newItem;
        }
        #endregion
        #region "File open/save"
        /// <summary>
        /// ファイル読み込み
        /// </summary>
        private void DalmeviaFile_Read(FileType ftype)
        {
            string dataFile = "";
            // The dialog is disposed in the `finally` block, whether the user picks a file,
            // cancels or an error occurs.
            OpenFileDialog fdlg = new OpenFileDialog();
            try
            {
                // The file type chooses the filter: `.prd` for data files, otherwise `.prt` for
                // templates.
                if (ftype == FileType.prd)
                {
                    fdlg.Filter = "Preico ファイル |*.prd";
                }
                else
                {
                    fdlg.Filter = "Preico テンプレート |*.prt";
                }
                fdlg.InitialDirectory = Settings.Default.SaveDataDir;
                // With no remembered folder, the dialog starts in the user's Documents folder.
                if (fdlg.InitialDirectory == "")
                {
                    fdlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                fdlg.RestoreDirectory = true;

                if (fdlg.ShowDialog() == DialogResult.Cancel) return;

                // The folder and base name are remembered so that `SaveImage` can prefill its save
                // dialog with them.
                Settings.Default.SaveDataDir = Path.GetDirectoryName(fdlg.FileName);
                Settings.Default.SaveDataName = Path.GetFileNameWithoutExtension(fdlg.FileName);

                // Clears the current layout before loading, because DeSerializeDalmeviaData appends
                // to the given list rather than replacing it.
                FormInitialize(false);

                // The front file is loaded only if it still exists, and it is drawn immediately
                // into `pbImage`.
                dataFile = fdlg.FileName;
                // 読み込みファイルのサイズにあせた図面データ領域サイズ
                panel2_Resize(null, null);

                if (File.Exists(dataFile))
                {
                    DeSerializeDalmeviaData(dataFile, _lstDrawData);
                    SetImages(pbImage, _lstDrawData, -1);
                }

                if (ftype == FileType.prd)
                {
                    // The back side is kept in a companion file next to the front: ".prd" pairs
                    // with ".prb" and ".prt" with ".prtb", whatever the case of the extension.
                    dataFile = Path.ChangeExtension(dataFile, ".prb");
                }
                else
                {
                    dataFile = Path.ChangeExtension(dataFile, ".prtb");
                }
                // A missing companion file is not an error; the back side then stays empty after
                // `FormInitialize`.
                if (File.Exists(dataFile))
                {
                    DeSerializeDalmeviaData(dataFile, _lstDrawData_back);
                    SetImages(pbBackImage, _lstDrawData_back, -1, false);
                }

                // Deserializing leaves `_Selectedno` on the last appended item, so the selection
                // and multi-selection state are reset here.
                _Selectedno = -1;
                _befSelectNo = -1;
                selItem.Clear();
                selItem_back.Clear();
                pbMainImage.Cursor = Cursors.Default;
                // The clear-lock button is enabled only when the front side has items; the back
                // side is not considered.
                if (_lstDrawData.Count > 0)
                {
                    btnClearLock.Enabled = true;
                }
                else
                {
                    btnClearLock.Enabled = false;
                }
                pbImage.Focus();
            }
            catch (Exception e)
            {
                // Exceptions propagate to the caller, which shows or handles them.
                throw e;
            }
            finally
            {
                fdlg.Dispose();
            }
        }
        /// <summary>
        /// Deserialize
        /// </summary>
        /// <param name="dsFile"></param>
        private void DeSerializeDalmeviaData(string dsFile, List<pDrawItem> items)
        {
            try
            {
                PreicoData p = new PreicoData();
                using (StreamReader sr = new StreamReader((dsFile)))
                {
                    // The serializer and the `PreicoData` shape must match what
                    // `SerializeDalmeviaData` writes, or `Deserialize` throws.
                    XmlSerializer serializer = new XmlSerializer(typeof(PreicoData));
                    p = (PreicoData)serializer.Deserialize(sr);
                    sr.Close();
                    sr.Dispose();
                }
                foreach (pItem item in p.Items)
                {
                    pDrawItem wItem = new pDrawItem();
                    wItem.fType = (FileType)item.fType;
                    wItem.dType = (DrawType)item.dType;
                    wItem.Lock = item.Lock;
                    wItem.PosX = item.PosX;
                    wItem.PosY = item.PosY;
                    wItem.Width = item.Width;
                    wItem.Height = item.Height;
                    wItem.Text = item.Text;
                    //色を#FFFFFFFFから復元させます
                    string hex = item.ForeColor;
                    Color Col;
                    if (hex.Length > 7)
                    {
                        // A value longer than seven characters is read as "#AARRGGBB" with alpha
                        // first, matching what SerializeDalmeviaData writes; a shorter one as
                        // "#RRGGBB" and comes out opaque. An empty or malformed string throws here
                        // and aborts the whole load.
                        Col = Color.FromArgb(int.Parse(hex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(7, 2), System.Globalization.NumberStyles.HexNumber));
                    }
                    else
                    {
                        Col = Color.FromArgb(int.Parse(hex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber));
                    }
                    wItem.ForeColor = Col;
                    // The inside colour follows the same length rule as the foreground colour.
                    hex = item.InsideColor;
                    if (hex.Length > 7)
                    {
                        Col = Color.FromArgb(int.Parse(hex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(7, 2), System.Globalization.NumberStyles.HexNumber));
                    }
                    else
                    {
                        Col = Color.FromArgb(int.Parse(hex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber),
                                                int.Parse(hex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber));
                    }
                    wItem.InsideColor = Col;
                    wItem.PenSize = item.PenSize;
                    wItem.Angle = item.Angle;
                    wItem.Layer = item.Layer;
                    // The font is rebuilt from its name, size and integer style. If that family is
                    // not installed, the resulting `Font` object comes from the GDI+ fallback
                    // rules, not the saved name.
                    wItem.FontStyle = new Font(item.FontName, item.FontSize, (FontStyle)item.FontStyle);
                    // Images are stored as bytes, and `ImageConverter` turns them back into an
                    // `Image`; items with no image keep `Img` null.
                    if (item.Img != null)
                    {
                        ImageConverter converter = new ImageConverter();
                        wItem.Img = (Image)converter.ConvertFrom(item.Img);
                    }
                    items.Add(wItem);
                    // Each append moves `_Selectedno` to the newest index; callers reset it
                    // afterwards.
                    _Selectedno = items.Count - 1;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
            }
        }

        /// <summary>
        /// 図面データを保存
        /// </summary>
        private void SaveImage()
        {
            // 画像保存
            bool isTemp = false;
            String outfile = "";

            // The `SaveAs` chooser's result picks the target: Yes saves a data file through `sfd`,
            // No saves a template, and Cancel or anything else aborts.
            using (var f = new SaveAs())
            {
                switch (f.ShowDialog())
                {
                    case DialogResult.Cancel:
                        // 何もしない
                        return;
                    case DialogResult.Yes:
                        // The save dialog is prefilled with the last folder and name used for
                        // opening or saving.
                        sfd.FileName = Settings.Default.SaveDataName;
                        sfd.InitialDirectory = Settings.Default.SaveDataDir;
                        if (sfd.ShowDialog() == DialogResult.Cancel) return;
                        outfile = sfd.FileName;
                        Settings.Default.SaveDataDir = Path.GetDirectoryName(sfd.FileName);
                        Settings.Default.SaveDataName = Path.GetFileNameWithoutExtension(sfd.FileName);
                        // Only this path persists the settings immediately.
                        Settings.Default.Save();
                        break;
                    case DialogResult.No:
                        isTemp = true;
                        using (var fdlg = new SaveTemplateName())
                        {
                            if (fdlg.ShowDialog() == DialogResult.Cancel) return;
                            // Templates go into a `Template` folder under the program's startup
                            // directory, and the typed name gets the `prt` extension. Example:
                            // "abc" becomes `Template\abc.prt`, and its back side becomes
                            // `abc.prtb`.
                            outfile = Path.Combine(Path.Combine(Application.StartupPath, "Template"), Path.ChangeExtension(fdlg.txtTemplateName.Text, "prt"));
                        }
                        break;
                    default:
                        return;
                }
            }
            try
            {
                // An exception from either write propagates; if the front write fails, the back
                // file is not written.
                SerializeDalmeviaData(outfile, _lstDrawData, isTemp);
                if (isTemp)
                {
                    // Writes the back side under the companion extension so DalmeviaFile_Read can
                    // find it; the front must be saved first since the name is derived from it.
                    outfile = Path.ChangeExtension(outfile, ".prtb");
                }
                else
                {
                    outfile = Path.ChangeExtension(outfile, ".prb");
                }
                SerializeDalmeviaData(outfile, _lstDrawData_back, isTemp);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Serialize
        /// </summary>
        /// <param name="dsFile"></param>
        /// <param name="lstData"></param>
        private void SerializeDalmeviaData(string dsFile, List<pDrawItem> items, bool isTemp)
        {
            try
            {
                PreicoData p = new PreicoData();
                // The header values are fixed and written into every file.
                p.SystemName = "Dalmevia";
                p.Version = "1.0.0";
                p.Items = new List<pItem>();
                for (int pcnt = 0; pcnt < items.Count; pcnt++)
                {
                    pDrawItem wData = items[pcnt];
                    pItem item = new pItem();
                    item.fType = (int)wData.fType;
                    item.dType = (int)wData.dType;
                    item.Lock = wData.Lock;
                    // 色は　#FFFFFFFFで保持します
                    item.ForeColor = String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}",
                                            wData.ForeColor.A, wData.ForeColor.R, wData.ForeColor.G, wData.ForeColor.B);
                    // Colours are written as `#AARRGGBB`, so alpha survives a round trip. Example:
                    // opaque red is written as `#FFFF0000`.
                    item.InsideColor = String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", wData.InsideColor.A, wData.InsideColor.R, wData.InsideColor.G, wData.InsideColor.B);
                    item.PosX = wData.PosX;
                    item.PosY = wData.PosY;
                    item.Width = wData.Width;
                    item.Height = wData.Height;
                    item.PenSize = wData.PenSize;
                    item.Angle = wData.Angle;
                    item.Layer = wData.Layer;
                    item.Text = wData.Text;
                    // The `Font` is stored as family name, integer style flags and size, the three
                    // values `DeSerializeDalmeviaData` needs to rebuild it.
                    item.FontName = wData.FontStyle.Name;
                    item.FontStyle = (int)wData.FontStyle.Style;
                    item.FontSize = wData.FontStyle.Size;
                    if (wData.Img != null)
                    {
                        ImageConverter ic = new ImageConverter();
                        // Images become a byte array through `ImageConverter`; items without an
                        // image leave `Img` unset.
                        item.Img = (byte[])ic.ConvertTo(wData.Img, typeof(byte[]));
                    }
                    p.Items.Add(item);
                }
                XmlSerializer serializer =
                    new XmlSerializer(typeof(PreicoData));
                // The file is overwritten (append is false) and encoded as UTF-8 without a
                // byte-order mark.
                using (StreamWriter sw = new StreamWriter((dsFile), false, new
                    UTF8Encoding(false)))
                {
                    serializer.Serialize(sw, p);
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
            }
        }
        #endregion

        #region "印刷"
        /// <summary>
        /// 印刷
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Print_Click(object sender, EventArgs e)
        {
            try
            {
                // 線の移動、描画モードの場合はNoneにして移動完了
                ClearButton(pnlDrawItem.Controls);
                MouseMode = MousePattern.None;
                // If both sides are empty, there is nothing to print and no dialog is shown.
                if (_lstDrawData.Count == 0 && _lstDrawData_back.Count == 0)
                {
                    return;
                }
                Rectangle rect = pd.DefaultPageSettings.Bounds;
                pd.OriginAtMargins = true;
                // The margin boxes are in millimetres, while `Margins` uses hundredths of an inch,
                // so each value is divided by 25.4 and multiplied by 100. Example: 10 mm becomes
                // about 39.
                pd.DefaultPageSettings.Margins = new Margins(UtilNum.ConvI(UtilNum.ToFloat(tbPrintLeft.Text) / 25.4f * 100f), UtilNum.ConvI(UtilNum.ToFloat(tbPrintRight.Text) / 25.4f * 100f),
                                                             UtilNum.ConvI(UtilNum.ToFloat(tbPrintTop.Text) / 25.4f * 100f), UtilNum.ConvI(UtilNum.ToFloat(tbPrintBottom.Text) / 25.4f * 100f));
                // Both dialogs must be confirmed; cancelling either stops printing. `pd_PrintPage`
                // later reads the side choice from `_sps.rbOmote`.
                if (_sps.ShowDialog() == DialogResult.Cancel) return;
                if (pdlg.ShowDialog() == DialogResult.Cancel) return;

                // The printer's horizontal resolution is kept so `pd_PrintPage` can render at that
                // dpi.
                _prtdpi = pd.DefaultPageSettings.PrinterResolution.X;
                // The paper size is also given in hundredths of an inch. Example: 210 mm becomes
                // about 827.
                int pprwth = UtilNum.ConvI(paperWidthmm / 25.4f * 100f);
                int pprht = UtilNum.ConvI(paperHeightmm / 25.4f * 100f);
                pd.DefaultPageSettings.PaperSize = new System.Drawing.Printing.PaperSize("dalmevia", pprwth, pprht);
                // Printing is forced to single-sided, because each print job renders only one
                // side.
                pd.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Simplex;

                pd.Print();
            }
            catch (Exception ex)
            {
                UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
            }
        }

        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Renders the chosen side into a bitmap sized to the paper in printer pixels. Example:
            // 210 mm at 600 dpi is about 4961 pixels wide.
            UtilDraw ud = new UtilDraw(UtilNum.ConvI(UtilNum.ToPixel(paperWidthmm, _prtdpi)), UtilNum.ConvI(UtilNum.ToPixel(paperHeightmm, _prtdpi)), _prtdpi);
            RectangleF marginBounds = (RectangleF)e.MarginBounds;
            if (_sps.rbOmote.Checked)
            {
                // With `rbOmote` checked the front list is drawn; otherwise the back list is
                // drawn. The fifth argument differs between the two sides.
                _prtbmp = ud.DrawItems(_lstDrawData, -1, _prtdpi, 1, true, true);
            }
            else
            {
                _prtbmp = ud.DrawItems(_lstDrawData_back, -1, _prtdpi, 1, false, true);
            }
            // The bitmap is tagged with the printer dpi and stretched into the margin bounds.
            // `HasMorePages` is not set, so one page is printed per job.
            _prtbmp.SetResolution(_prtdpi, _prtdpi);
            e.Graphics.DrawImage(_prtbmp, marginBounds);
            // The bitmap is disposed right after drawing, since a new one is built on each page.
            _prtbmp.Dispose();
        }
        #endregion

        #region "Drawing wizard"
        /// <summary>
        /// Fills the font combo with every installed family that supports the Regular style. It
        /// then selects the family whose name equals the configured `DefaultFontFamily`; if none
        /// matches, nothing is selected.
        /// </summary>
        private void SetFontFamily()
        {
            cmbFontFamily.Items.Clear();
            InstalledFontCollection ifs = new InstalledFontCollection();
            foreach (FontFamily f in ifs.Families)
            {
                if (f.IsStyleAvailable(FontStyle.Regular))
                {
                    cmbFontFamily.Items.Add(f.Name);
                }
            }
            foreach(var item in cmbFontFamily.Items)
            {
                if (item.ToString() == UtilConfig.GetAppConfig("DefaultFontFamily"))
                    cmbFontFamily.SelectedItem = item;
            }
        }

        private void SetFontSize()
        {
            // A fixed list of point sizes is offered; other sizes can still be typed and applied
            // with Enter.
            string[] si = { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" };
            cmbFontSize.Items.Clear();
            for (int i = 0; i < si.Count(); i++)
            {
                cmbFontSize.Items.Add(si[i]);
            }
        }

        /// <summary>
        /// Applies a font change from the style buttons or combos to the selected item on the
        /// active side, then resizes the item to fit its text and redraws.
        /// </summary>
        private void FontStyleChanged(object sender, EventArgs e)
        {
            // Without a selected item there is nothing to change.
            if (_Selectedno < 0) return;
            List<pDrawItem> items;
            Bitmap bmp;
            List<int> iSel = new List<int>();
            if (cPB.Equals(pbImage))
            {
                items = _lstDrawData;
                iSel = selItem;
                bmp = _bmp;
            }
            else
            {
                items = _lstDrawData_back;
                iSel = selItem_back;
                bmp = _bmp_back;
            }

            // Starts from the item's current font, so only the aspect tied to the sender changes.
            FontStyle fs = items[_Selectedno].FontStyle.Style;
            string family = items[_Selectedno].FontStyle.FontFamily.Name;
            float fsize = items[_Selectedno].FontStyle.Size;

            if (sender == btnFontBold)
            {
                if (items[_Selectedno].FontStyle.Bold)
                {
                    // The flag is known to be set here, so subtracting it clears just that bit.
                    // Example: Bold|Italic (3) − Bold (1) = Italic (2).
                    fs -= FontStyle.Bold;
                }
                else
                {
                    fs |= FontStyle.Bold;
                }
            }
            else if (sender == btnFontIta)
            {
                if (items[_Selectedno].FontStyle.Italic)
                {
                    fs -= FontStyle.Italic;
                }
                else
                {
                    fs |= FontStyle.Italic;
                }
            }
            else if (sender == btnFontUnder)
            {
                if (items[_Selectedno].FontStyle.Underline)
                {
                    fs -= FontStyle.Underline;
                }
                else
                {
                    fs |= FontStyle.Underline;
                }
            }
            else if (sender == cmbFontFamily)
            {
                family = cmbFontFamily.Text;
            }
            else if (sender == cmbFontSize)
            {
                // The typed size is parsed as an integer, so fractional sizes are dropped.
                fsize = UtilNum.StrToInt(cmbFontSize.Text);
            }
            items[_Selectedno].FontStyle = new Font(family, fsize, fs);
            // `SetTextRange` recomputes the item's extent for the new font, and the width and
            // height boxes are then refreshed from it.
            items[_Selectedno] = SetTextRange(items[_Selectedno]);
            txtWidth.Text = convDotText(items[_Selectedno].Width);
            txtHeight.Text = convDotText(items[_Selectedno].Height);
            SetImages(cPB, items, _Selectedno);
        }

        private void cmbFontSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter applies a typed size, and only when the text is a positive integer. The
            // size branch of `FontStyleChanged` is taken because the sender is `cmbFontSize`.
            if (e.KeyChar == (char)(Keys.Return))
            {
                int size;
                if (cmbFontSize.Text != "" && int.TryParse(cmbFontSize.Text, out size) && size > 0)
                {
                    FontStyleChanged(sender, e);
                }
            }
        }
        #endregion

        #region "objectの位置調整"
        /// <summary>
        /// 位置調整(左詰め)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            // Delegates to `obj_Alighnment` with the left option; the center and right buttons use
            // the same helper.
            obj_Alighnment(objAlign.left);
        }

        /// <summary>
        /// 位置調整(左右中央)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCenter_Click(object sender, EventArgs e)
        {
            obj_Alighnment(objAlign.center);
        }

        /// <summary>
        /// 位置調整(右詰め)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRight_Click(object sender, EventArgs e)
        {
            obj_Alighnment(objAlign.right);
        }
        #endregion
    }
}
