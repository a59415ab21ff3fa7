/*
 * Handles the main form's editing events for a two-sided design: a front list _lstDrawData and a
 * back list _lstDrawData_back of pDrawItem, with cPB choosing which side is active and _Selectedno
 * (or selItem/selItem_back for multiple items) marking what is selected. Text boxes, colour
 * panels, the rotate button and slider, and the new/open/template/image commands change the active
 * list and then call SetImages. SetImages redraws through _draw into one bitmap, shows it on
 * pbMainImage and caches it as that side's thumbnail. SetTextbox copies the selected item back
 * into the property controls and enables them by lock state, selection count and draw type.
 * SetImages recomputes _dpi from pbMainImage's width, and SetTextRange, ReverseRectangle and
 * isOverMaxSize read that value, so it must have run at the current size before they are called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MireRia
{
    public partial class FormMain : Form
    {
        #region "イベント一覧"
        /// <summary>
        /// Scales pbMainImage's height by 1.2 for each zoom-in or zoom-out step, keeps it between
        /// paperHeight/5 and paperHeight*5, derives the width from the paper's mm ratio, redraws,
        /// and then centres the image in panel2.
        /// </summary>
        private void Zoom_Click(MousePattern mode)
        {

            // The active side's list is picked the same way in most handlers here: cPB equal to
            // pbImage means the front, anything else means the back.
            List<pDrawItem> lstDraw;
            if (cPB.Equals(pbImage))
            {
                lstDraw = _lstDrawData;
            }
            else
            {
                lstDraw = _lstDrawData_back;
            }

            if (mode == MousePattern.zoomIn)
            {
                // The bound is tested before the height changes, so a step that would overshoot
                // does nothing at all. With paperHeight 400 and height 1700, 1700 * 1.2 = 2040 >
                // 2000, so zooming in stops at 1700.
                if ((float)pbMainImage.Height * 1.2f > (paperHeight * 5)) return;
                pbMainImage.Height = Common.UtilNum.ConvI((float)pbMainImage.Height * 1.2f);
            }
            else
            {
                if ((float)pbMainImage.Height / 1.2f < (paperHeight / 5)) return;
                pbMainImage.Height = Common.UtilNum.ConvI((float)pbMainImage.Height / 1.2f);
            }

            // The width follows the height through the paper's mm aspect ratio. A height of 600
            // with 210 by 297 mm gives 600 * 0.707 ≈ 424.
            pbMainImage.Width = Common.UtilNum.ConvI((float)pbMainImage.Height * (paperWidthmm / paperHeightmm));

            // Redraws at the new size, because SetImages sizes its bitmap and _dpi from
            // pbMainImage's current width and height.
            SetImages(cPB, lstDraw,-1,true);

            // A page narrower than panel2 is centred; a wider one is pinned to the left edge at 0
            // instead of a negative offset.
            if (panel2.Width - pbMainImage.Width > 0)
                pbMainImage.Left = (panel2.Width - pbMainImage.Width) / 2;
            else
                pbMainImage.Left = 0;

            if (panel2.Height - pbMainImage.Height > 0)
                pbMainImage.Top = (panel2.Height - pbMainImage.Height) / 2;
            else
                pbMainImage.Top = 0;

            panel2.Refresh();

            // The 10-pixel margin is kept only on an axis where the image still fits inside
            // panel2, and it is dropped once the image is larger.
            int mex = pbMainImage.Width > panel2.Width ? 0 : 10;
            int mey = pbMainImage.Height > panel2.Height ? 0 : 10;
            panel2.Margin = new System.Windows.Forms.Padding(mex, mey, mex, mey);
        }

        /// <summary>
        /// テキストボックスのキープレスイベント
        /// 数値のみ入力可能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Textbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows only digits, backspace, '-' and '.'. The later checks narrow this for tbPrint
            // boxes, for a second decimal point and for the minus sign. Setting Handled discards
            // the key before it reaches the text.
            try
            {
                TextBox txt = (TextBox)sender;
                //０-９、バックスペース以外は入力しない
                if ((e.KeyChar < '0' || '9' < e.KeyChar) && e.KeyChar != 0x08 && e.KeyChar != '-'
                    && e.KeyChar != '.')                        
                {
                    e.Handled = true;
                }

                // Any text box whose name starts with "tbPrint" accepts neither a sign nor a
                // decimal point, so it takes non-negative whole numbers only.
                if (txt.Name.StartsWith("tbPrint") && (e.KeyChar == '-' || e.KeyChar == '.') )
                {
                    e.Handled = true;
                }

                // A second '.' is refused when the current text already contains one.
                if (e.KeyChar == '.' && txt.Text.Contains('.'))
                {
                    e.Handled = true;
                }
                //「-」は初回のみ入力を許可（2回目は削除）
                if (e.KeyChar == '-' && (txt.Text.Contains('-') || txt.SelectionStart > 0 || txt == txtLineWeight))
                {   //「-」入力不可（×）
                    // A minus is refused when the text already has one, when the caret is not at
                    // position 0, or when the box is txtLineWeight, which takes no negative value.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        /// <summary>
        /// テキストボックスのキー押下イベント
        /// Enter押下でテキストボックス変更をプレビューに加える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Textbox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter commits the box through SetPropertie, the same path Textbox_Leave uses
                // when focus leaves the box.
                if (e.KeyCode == Keys.Return)
                {
                    SetPropertie(sender);
                }
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }
        /// <summary>
        /// Updates text items live on each change: it stores the text, re-measures the box with
        /// SetTextRange, shows the new size and redraws only the active side. It returns early with
        /// no selection (-1) and ignores non-text items.
        /// </summary>
        private void txtText_TextChanged(object sender, EventArgs e)
        {
            try {
                if (_Selectedno<0) return;
                List<pDrawItem> lstDraw;
                if (cPB.Equals(pbImage))
                {
                    lstDraw = _lstDrawData;
                }
                else
                {
                    lstDraw = _lstDrawData_back;
                }
               
				       if (lstDraw[_Selectedno].dType == DrawType.text)
				       {
                    lstDraw[_Selectedno].Text = txtText.Text;
                    lstDraw[_Selectedno] = SetTextRange(lstDraw[_Selectedno]);
                    txtWidth.Text = convDotText(lstDraw[_Selectedno].Width);
                    txtHeight.Text = convDotText(lstDraw[_Selectedno].Height);
                    //mainformのpictureboxだけ更新
                    SetImages(cPB, lstDraw, _Selectedno);
                }
            } catch (Exception ex) {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        /// <summary>
        /// テキストボックスのリーブイベント
        /// テキストボックスのフォーカスが外れた際にプレビュー更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Textbox_Leave(object sender, EventArgs e)
        {
            try
            {
                SetPropertie(sender);
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        /// <summary>
        /// テキストボックス変更をプレビューに与える
        /// </summary>
        /// <param name="sender"></param>
        public void SetPropertie(object sender)
        {
            // Commits the value of one property text box to the selected item of the active side
            // and redraws. An empty box is refilled from the item rather than written. A box
            // holding exactly "0" for width, height or line weight shows a message, takes focus
            // back and returns without a redraw.
            List<pDrawItem> lstDraw;
            Bitmap bmp;
            if (cPB.Equals(pbImage))
            {
                lstDraw = _lstDrawData;
                bmp = _bmp;
            }
            else
            {
                lstDraw = _lstDrawData_back;
                bmp = _bmp_back;
            }
            TextBox txt = (TextBox)sender;
            if (_Selectedno < 0) return;

            // The value is parsed once up front. Only the position and size branches use f; the
            // line-weight branch parses the text again.
            float f = Common.UtilNum.StrToFloat(txt.Text);
            if (txt == txtText)
            {
                lstDraw[_Selectedno].Text = txt.Text;
            }
            else if (txt == txtPosX)
            {
                if (txt.Text.Length == 0)
                {
                    txt.Text = lstDraw[_Selectedno].PosX.ToString();
                }
                else
                {
                    lstDraw[_Selectedno].PosX = f;
                }
            }
            else if (txt == txtPosY)
            {
                if (txt.Text.Length == 0)
                {
                    txt.Text = lstDraw[_Selectedno].PosY.ToString();
                }
                else
                {
                    lstDraw[_Selectedno].PosY = f;
                }
            }
            else if (txt == txtWidth)
            {
                // A line may take a width of 0. For every other type, the exact text "0" is
                // refused.
                if (txt.Text == "0" && lstDraw[_Selectedno].dType != DrawType.line)
                {
                    MessageBox.Show("0より大きい数値を入力して下さい。");
                    txt.Focus();
                    return;
                }
                if (txt.Text.Length == 0)
                {
                    txt.Text = lstDraw[_Selectedno].Width.ToString();
                }
                else
                {
                    lstDraw[_Selectedno].Width = f;
                }
            }
            else if (txt == txtHeight && lstDraw[_Selectedno].dType != DrawType.line)
            {
                // This branch runs only for non-line items, so a height edit on a line falls
                // through to the redraw with no value changed.
                if (txt.Text == "0")
                {
                    MessageBox.Show("0より大きい数値を入力して下さい。");
                    txt.Focus();
                    return;
                }
                if (txt.Text.Length == 0)
                {
                    txt.Text = lstDraw[_Selectedno].Height.ToString();
                }
                else
                {
                    lstDraw[_Selectedno].Height = f;
                }
            }
            else if (txt == txtLineWeight)
            {
                // The same exact-"0" rule applies to line weight.
                if(txt.Text == "0")
                {
                    MessageBox.Show("0より大きい数値を入力して下さい。");
                    txt.Focus();
                    return;
                }
                // A text item is re-measured here instead of taking a pen size. SetTextbox then
                // refreshes every box from the updated item.
                if (lstDraw[_Selectedno].dType == DrawType.text)
                {
                    lstDraw[_Selectedno] = SetTextRange(lstDraw[_Selectedno]);
                }
                else
                {
                    lstDraw[_Selectedno].PenSize = Common.UtilNum.ToFloat(txt.Text);
                }
                SetTextbox(lstDraw[_Selectedno]);
            }
            //mainformのpictureboxだけ更新
            SetImages(cPB, lstDraw, _Selectedno);
        }

        /// <summary>
        /// カラーエリア選択時のイベント
        /// カラーピッカーを表示し、選択した色で変更をプレビューに与える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorPanel_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is created on first use and then reused, so it opens with the last
                // colour chosen.
                if (_cd == null) { _cd = new ColorDialog(); }

                List<pDrawItem> lstDraw;
                Bitmap bmp;
                if (cPB.Equals(pbImage))
                {
                    lstDraw = _lstDrawData;
                    bmp = _bmp;
                }
                else
                {
                    lstDraw = _lstDrawData_back;
                    bmp = _bmp_back;
                }

                if (_Selectedno < 0)
                {
                    return;
                }
                Panel pnl = (Panel)sender;
                // The panel's BackColor is Transparent when SetTextbox matched the item's colour
                // to a palette entry. Only a custom colour is preloaded into the dialog.
                if (pnl.BackColor != Color.Transparent) _cd.Color = pnl.BackColor;
                if (_cd.ShowDialog() == DialogResult.OK)
                {
                    pnl.BackColor = _cd.Color;
                    // pnlLineColor sets ForeColor, and any other panel sets InsideColor.
                    // SelectedColor -1 removes the palette highlight, because the colour now comes
                    // from the dialog. The redraw below also runs when the dialog is cancelled.
                    if (pnl == pnlLineColor)
                    {
                        lstDraw[_Selectedno].ForeColor = pnl.BackColor;
                        pnlLineColorList.SelectedColor = -1;
                        pnlLineColorList.Refresh();
                    }
                    else
                    {
                        lstDraw[_Selectedno].InsideColor = pnl.BackColor;
                        pnlInsideColorList.SelectedColor = -1;
                        pnlInsideColorList.Refresh();
                    }
                }
                //mainformのpictureboxだけ更新
                SetImages(cPB, lstDraw, _Selectedno);
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        /// <summary>
        /// 新規作成を押下した際の動作を実装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewCreate_Click(object sender, EventArgs e)
        {
            try
            {
                // The click does nothing while both sides are empty. Yes saves and then resets, No
                // resets without saving, and Cancel leaves everything as it is.
                if (_lstDrawData.Count > 0 || _lstDrawData_back.Count > 0)
                {
                    DialogResult rst = MessageBox.Show("現在作成中のデザインを保存しますか？",
                        "確認", MessageBoxButtons.YesNoCancel);
                    if (rst == DialogResult.Yes)
                    {
                        SaveImage();
                    }
                    else if (rst == DialogResult.Cancel)
                    {
                        return;
                    }
                    // After the reset, the front is drawn onto the main image. The back is drawn
                    // with MainImageUp false, so it updates only its thumbnail and the front stays
                    // on display.
                    FormInitialize(false);
                    panel2_Resize(null, null);
                    //復元する
                    SetImages(pbImage, _lstDrawData);
                    SetImages(pbBackImage, _lstDrawData_back, -1, false);
                }
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        private void btnTmplateRead_Click(object sender, EventArgs e)
        {
            // The template dialog is disposed in finally on every path, including the early
            // returns.
            SelectTemplate dlg = new SelectTemplate();
            try
            {
                
                dlg.ShowDialog();
                // A null SelectFile means nothing was chosen, so the method returns before asking
                // about saving.
                if (dlg.SelectFile == null) return;
                string fname;
                if (_lstDrawData.Count > 0 || _lstDrawData_back.Count > 0)
                {
                    DialogResult rst = MessageBox.Show("現在作成中のデザインを保存しますか？",
                        "確認", MessageBoxButtons.YesNoCancel);
                    if (rst == DialogResult.Yes)
                    {
                        SaveImage();
                    }
                    else if (rst == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // The form is reset once the save prompt passes, even when the chosen file turns
                // out to be missing.
                FormInitialize(false);
                fname = dlg.SelectFile;
                panel2_Resize(null, null);
                // The front side is read from the selected file. DeSerializeDalmeviaData fills
                // _lstDrawData in place.
                if (File.Exists(fname))
                {
                    DeSerializeDalmeviaData(fname, _lstDrawData);
                    //復元する
                    SetImages(pbImage, _lstDrawData);
                }
                // The back side comes from the same name with ".prt" replaced by ".prtb", so
                // "a.prt" becomes "a.prtb". The existence test is made on the selected file,
                // before the name is changed.
                if (File.Exists(fname))
                {
                    fname = fname.Replace(".prt", ".prtb");
                    DeSerializeDalmeviaData(fname, _lstDrawData_back);
                    //復元する
                    SetImages(pbBackImage, _lstDrawData_back, -1, false);
                }

                // Clears both single and multiple selections so that no stale index points into
                // the freshly loaded lists.
                _Selectedno = -1;
                //ロック後アンロック　再ロックで2度押し下げ回避
                selItem.Clear();
                //ロック後アンロック　再ロックで2度押し下げ回避
                selItem_back.Clear();
                pbMainImage.Cursor = Cursors.Default;

                // btnClearLock follows only the front list: it is enabled when the front has
                // items, whatever the back holds.
                if (_lstDrawData.Count > 0)
                {
                    btnClearLock.Enabled = true;
                }
                else
                {
                    btnClearLock.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }finally
            {
                dlg.Dispose();
            }
        }

        /// <summary>
        /// 編集を押下した際の動作を実装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRead_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same save, discard or cancel prompt as NewCreate_Click, then reads a
                // prd file through DalmeviaFile_Read.
                if (_lstDrawData.Count > 0 || _lstDrawData_back.Count > 0)
                {
                    DialogResult rst = MessageBox.Show("現在作成中のデザインを保存しますか？",
                        "確認", MessageBoxButtons.YesNoCancel);
                    if (rst == DialogResult.Yes)
                    {
                        SaveImage();
                    }
                    else if (rst == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                DalmeviaFile_Read(FileType.prd);
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        /// <summary>
        /// 配置イメージを押下した際の動作を実装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImage_Click(object sender, EventArgs e)
        {
            try
            {
                // Leaves any drawing mode and clears the tool button highlights before the file
                // dialog opens.
                MouseMode = MousePattern.None;
                ClearButton(pnlDrawItem.Controls);
                //ファイルを開くダイアログのインスタンスを生成
                using (var selectFileDialog = new OpenFileDialog())
                {
                    //ダイアログの初期設定を行います。
                    selectFileDialog.InitialDirectory = Common.UtilConfig.GetPath("ImgPath");
                    selectFileDialog.Filter = "イメージファイル |*.jpg;*.bmp;*.tif;*.png";

                    //ファイルダイアログが閉じる時、現在のディレクトリを復元する状態にします。
                    selectFileDialog.RestoreDirectory = true;

                    //[ キャンセル ]ボタンで閉じられたか判定し、キャンセル時は処理を抜けます
                    if (selectFileDialog.ShowDialog() == DialogResult.Cancel) return;

                    List<pDrawItem> lstDraw;
                    if (cPB.Equals(pbImage))
                    {
                        lstDraw = _lstDrawData;
                    }
                    else
                    {
                        lstDraw = _lstDrawData_back;
                    }
                    //選択されたファイルパスを取得
                    string fname = selectFileDialog.FileName;

                    //指定したファイルを開く、　Imageｸﾗｽの様式で新規変数に入れる
                    Image img = Image.FromFile(fname);

                    // The default size is 10 mm, whatever the zoom.
                    SizeF size = new SizeF(10f, 10f);
                    // Images from the configured ImgPath whose names start with the TemplateImage
                    // setting take their pixel size as mm, clipped to the paper. A 300 by 100
                    // image on 210 by 297 mm paper becomes 210 by 100. Other images start at 10 by
                    // 10 mm, and the longer side is tripled when it exceeds three times the other:
                    // 400 by 100 pixels becomes 30 by 10 mm.
                    if (Path.GetDirectoryName(fname).Equals(Common.UtilConfig.GetPath("ImgPath"))
                        &&  Path.GetFileNameWithoutExtension(fname).StartsWith(Common.UtilConfig.GetAppConfig("TemplateImage")))
                    {
                        size.Width = img.Width > paperWidthmm ? paperWidthmm : img.Width;
                        size.Height = img.Height > paperHeightmm ? paperHeightmm : img.Height;
                    } 
                    else
                    {
                        if (img.Width * 3 < img.Height) { size.Height *= 3; }
                        if (img.Height * 3 < img.Width) { size.Width *= 3; }
                    }

                    // The new image item starts unlocked at the origin, with fully transparent
                    // colours and pen size 1.
                    pDrawItem draw = new pDrawItem();
                    draw.fType = FileType.prd;
                    //drawタイプ書式はイメージで設定
                    draw.dType = DrawType.image;
                    draw.Lock = 0;
                    draw.PosX = 0;
                    draw.PosY = 0;
                    draw.Width = size.Width;
                    draw.Height = size.Height;
                    //画像描画用パレットの設定　0,0,0,0で初期化
                    Color altColor = Color.FromArgb(0, 0, 0, 0);
                    draw.InsideColor = altColor;
                    draw.ForeColor = altColor;
                    draw.Text = "";
                    draw.PenSize = 1;
                    draw.Angle = 0;
                    // Using the list count as the layer places the new item above every existing
                    // one.
                    draw.Layer = lstDraw == null ? 0 : lstDraw.Count;
                    draw.Img = img;
                    draw.FontStyle = new Font(this.Font, FontStyle.Regular);
                    lstDraw.Add(draw);
                    // The new item becomes the selection, so the property boxes and the highlight
                    // both show it.
                    _Selectedno = lstDraw.Count - 1;
                    SetTextbox(draw);
                    SetImages(cPB, lstDraw, _Selectedno);
                }
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from SaveImage surface as a dialog, and the form stays open.
                SaveImage();
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        private void Close_Click(object sender, EventArgs e)
        {
            try
            {
                // Close raises FormMain_FormClosing, which can still cancel the close when items
                // exist.
                Close();
            } catch (Exception ex)
            {
                throw ex;
            }
        }

        private void pbImage_Click(object sender, EventArgs e) {
            try {
                // Switches editing to the front side. It drops the selection and drag state,
                // redraws, and marks pbImage's thumbnail with a border.
                cPB = pbImage;
                selItem.Clear();
                _Selectedno = -1;
                isMouseDrag = false;
                pbMainImage.Cursor = Cursors.Default;
                SetImages(cPB, _lstDrawData);
                pbImage.BorderStyle = BorderStyle.FixedSingle;
                pbImageBack.BorderStyle = BorderStyle.None;

            } catch (Exception ex) {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        private void pbImageBack_Click(object sender, EventArgs e) {
            try {
                // cPB is set to pbBackImage, the value SetImages tests to draw the back side. The
                // thumbnail it updates and borders is pbImageBack.
                cPB = pbBackImage;
                selItem_back.Clear();
                _Selectedno = -1;
                isMouseDrag = false;
                pbMainImage.Cursor = Cursors.Default;
                SetImages(cPB, _lstDrawData_back);
                pbImage.BorderStyle = BorderStyle.None;
                pbImageBack.BorderStyle = BorderStyle.FixedSingle;
            } catch (Exception ex) {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }
        #endregion

        /// <summary>
        /// Rotates the single selected item, every item in the active side's multiple selection, or
        /// both. Adding 5 to 357.5 gives 362.5 % 360 = 2.5.
        /// </summary>
        private void btnRotate_Click(object sender, EventArgs e) {
            try {
                List<pDrawItem> lstDraw;
                List<int> selItemL = new List<int>();
                bool isMain = true;
                Bitmap bmp;
                if (cPB.Equals(pbImage))
                {
                    lstDraw = _lstDrawData;
                    selItemL = selItem;
                    bmp = _bmp;
                }
                else
                {
                    lstDraw = _lstDrawData_back;
                    selItemL = selItem_back;
                    bmp = _bmp_back;
                    isMain = false;
                }
                // Each click rotates by 5 degrees, a full turn starting again at 0 (the slider's
                // range). Lines are never rotated.
                if (_Selectedno > -1) {
                    if (lstDraw[_Selectedno].dType != DrawType.line)
                        lstDraw[_Selectedno].Angle = (lstDraw[_Selectedno].Angle + 5.0f) % 360;

                    SetImages(cPB, lstDraw, _Selectedno );
                }
                // A multiple selection is redrawn through DrawItemsRect together with the
                // selection list. That bitmap goes to pbMainImage only, and the side's cached
                // thumbnail is left unchanged. If every selected item is a line, the cached bitmap
                // of that side is shown instead.
                if (selItemL.Count > 0) {
                    for (int i = 0; i < selItemL.Count; i++) {
                        if (lstDraw[selItemL[i]].dType != DrawType.line) {
                            lstDraw[selItemL[i]].Angle = (lstDraw[selItemL[i]].Angle + 5.0f) % 360;
                            //mainformのpictureboxだけ更新
                            bmp = _draw.DrawItemsRect(lstDraw, selItemL, _dpi, _scale, isMain );
                        }
                    }
                    pbMainImage.Image = bmp;
                    pbMainImage.Refresh();
                }
            } catch (Exception ex) {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        private void FormMain_Resize(object sender, EventArgs e) {
            try {
                List<pDrawItem> lstDraw;
                if (cPB.Equals(pbImage))
                {
                    lstDraw = _lstDrawData;
                }
                else
                {
                    lstDraw = _lstDrawData_back;
                }

                // Redraws the active side so that the bitmap and _dpi follow pbMainImage's new
                // size. SetImages skips this while its width is 0.
                SetImages(cPB, lstDraw);
            }
            catch (Exception ex)
            {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                // Asks for confirmation only when some side has items; No cancels the close. The
                // close offers no save.
                if (_lstDrawData.Count > 0 || _lstDrawData_back.Count > 0)
                {
                    if (MessageBox.Show("終了しますか？", "確認", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                // From here on the renderer and both bitmaps are disposed and the lists replaced,
                // so no further redraw can use them.
                _draw.Dispose();
                if (_bmp != null) {
                    _bmp.Dispose();
                }
                if (_bmp_back != null) {
                    _bmp_back.Dispose();
                }
                _lstDrawData = new List<pDrawItem>();
                _lstDrawData_back = new List<pDrawItem>();
                MouseMode = MousePattern.None;
                ClearButton(pnlDrawItem.Controls);
                logger.Info("Priecoデザインツール終了");
            } catch (Exception ex) {
                Common.UtilMsg.ShowMessageDialog(ex.Message, Common.UtilMsg.MsgType.Error);
            }
        }

        private void ctmZoom_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            // Any item other than tsZoomIn counts as zoom out. MouseMode keeps the choice after
            // this step.
            if (e.ClickedItem == tsZoomIn) MouseMode = MousePattern.zoomIn;
            else MouseMode = MousePattern.zoomOut;
            Zoom_Click(MouseMode);
        }

        private void tbRotate_ValueChanged(object sender, EventArgs e) {
            List<pDrawItem> lstDraw;
            if (cPB.Equals(pbImage))
            {
                lstDraw = _lstDrawData;
            }
            else
            {
                lstDraw = _lstDrawData_back;
            }

            // Writes the slider value straight into Angle. The event also fires when SetTextbox
            // sets tbRotate.Value, which stores the converted whole value back into the item.
            if (_Selectedno > -1) {
                lstDraw[_Selectedno].Angle = tbRotate.Value;
                SetImages(cPB, lstDraw, _Selectedno);
            }
        }
        /// <summary>
        /// The central redraw. It draws items into one bitmap, with SelNo marking the selected
        /// item, and shows it on pbMainImage when MainImageUp is true. The same bitmap always
        /// becomes the thumbnail and cache (_bmp or _bmp_back) of the side pb names. Only
        /// pbBackImage draws as the back side.
        /// </summary>
        private void SetImages(PictureBox pb, List<pDrawItem> items, int SelNo = -1, bool MainImageUp = true) {
            if (pbMainImage.Width == 0)return;
            Bitmap bmp;
            bool isMain = true;
            if (pb.Equals(pbBackImage) ) {
                isMain = false;
            }

            // _dpi comes from pbMainImage's current width, the paper width in mm and _scale. Each
            // zoom therefore changes the dpi that every mm-to-pixel conversion here uses.
            _dpi = Common.UtilNum.GetDpi(pbMainImage.Width, paperWidthmm, _scale);
            _draw.SetBitmapSize(pbMainImage.Width, pbMainImage.Height, _dpi);
            bmp = _draw.DrawItems(items, SelNo, _dpi, _scale, isMain);
            if (MainImageUp) {
                pbMainImage.Image = bmp;
                pbMainImage.Refresh();
            }
            if (pb.Equals(pbImage)) {
                _bmp = bmp;
                pbImage.Image = _bmp;
            } else {
                _bmp_back = bmp;
                pbImageBack.Image = _bmp_back;
            }
        }

        public void setZoom(int imgsize, int ctrlSize) {
            try {
            } catch (Exception ex) {
                throw ex;
            }
        }

        #region "プロパティのツール使用パレット"
        /// <summary>
        /// Builds an item of zero size at the corner of r, whose width and height are ignored. size
        /// serves as both pen size and font size. The item is appended to the active list and
        /// selected.
        /// </summary>
        private void SetDrawItem(DrawType typ, RectangleF r, Color forecolor, Color insideColor, int size, string value, int layer) {
            pDrawItem tool = new pDrawItem();
            tool.dType = typ;
            tool.PosX = r.X;
            tool.PosY = r.Y;
            tool.Width = 0;
            tool.Height = 0;
            tool.InsideColor = insideColor;
            tool.ForeColor = forecolor;
            tool.Text = value;
            tool.PenSize = size;
            tool.FontStyle = new Font("MS UI Gothic", size);
            tool.Angle = 0;
            tool.Layer = layer;
            List<MireRia.pDrawItem> lstDraw;
            if (cPB.Equals(pbImage))
            {
                lstDraw = _lstDrawData;
            }
            else
            {
                lstDraw = _lstDrawData_back;
            }
            lstDraw.Add(tool);
            _Selectedno = lstDraw.Count - 1;
        }
        #endregion

        /// <summary>
        /// Shows item in the property controls. A null item disables input, and btnLock is then
        /// enabled only when there is a multiple selection. A non-null item is editable only when
        /// it is unlocked and no multiple selection exists. Otherwise everything is disabled except
        /// the align buttons, plus Delete when items are multi-selected.
        /// </summary>
        private void SetTextbox(pDrawItem item = null) {
            int iSelCount = 0;
            if (cPB.Equals(pbImage))
            {
                iSelCount = selItem.Count;
            }
            else
            {
                iSelCount = selItem_back.Count;
            }

            if (item == null) {
                InitInput();
                if (iSelCount > 0) {
                    btnLock.Enabled = true;
                }
                else {
                    btnLock.Enabled = false;
                }
            }
            else {
                // Only an unlocked item with no multiple selection opens the position, size,
                // colour and property controls.
                if(item.Lock == 0 && iSelCount == 0)
                {
                    pnlLineColor.Enabled = true;
                    pnlLineColorList.Enabled = true;
                    txtPosX.Enabled = true;
                    txtPosY.Enabled = true;
                    txtWidth.Enabled = true;
                    txtHeight.Enabled = true;
                    if (item.dType == DrawType.text)
                    {
                        foreach (Control ctrl in pnlTextInfo.Controls)
                        {
                            ctrl.Enabled = true;
                        }
                    }
                    else
                    {
                        foreach (Control ctrl in pnlTextInfo.Controls)
                        {
                            ctrl.Enabled = false;
                        }
                    }
                    foreach (Control ctrl in pnlProp.Controls)
                    {
                        // Fill colour is settled by the type switch below. The layer buttons need
                        // at least 2 items, the rotate slider is never enabled here for lines, and
                        // the align and rotate buttons are left untouched.
                        if (ctrl == pnlInsideColor || ctrl == pnlInsideColorList)
                        {

                        }
                        else if (ctrl.Equals(btnLayerDown) || ctrl.Equals(btnLayerUp))
                        {
                            List<MireRia.pDrawItem> lstDraw;
                            if (cPB.Equals(pbImage))
                            {
                                lstDraw = _lstDrawData;
                            }
                            else
                            {
                                lstDraw = _lstDrawData_back;
                            }
                            if (lstDraw.Count > 1)
                            {
                                ctrl.Enabled = true;
                            }
                        }
                        else if (ctrl.Equals(tbRotate))
                        {
                            if(item.dType != DrawType.line)
                            {
                                ctrl.Enabled = true;
                            }
                        }
                        else if (ctrl.Equals(btnLeft) || ctrl.Equals(btnCenter) || ctrl.Equals(btnRight) || ctrl.Equals(btnRotate))
                        {
                        }
                        else
                        {
                            ctrl.Enabled = true;
                        }
                    }
                 }
                else
                {
                    // InitInput leaves btnLeft, btnCenter and btnRight as they are. They are
                    // enabled here only when there is a multiple selection.
                    InitInput();
                    if (iSelCount>0)
                    {
                       btnLeft.Enabled = true;
                       btnCenter.Enabled = true;
                       btnRight.Enabled = true;
                       btnDelete.Enabled = true;
                    }
                }

                //選択中であれば
                if (iSelCount > 0 || _Selectedno > -1)
                {
                    // Lock is offered whenever anything is selected, including a locked item.
                    btnLock.Enabled = true;
                } else
                {
                    btnLock.Enabled = false;
                }

                // These type rules run after the lock branch. A text item gets the rotate slider
                // enabled even when it is locked or part of a multiple selection.
                if (item.dType == DrawType.text) {
                    pnlInsideColor.Enabled = false;
                    pnlInsideColorList.Enabled = false;
                    txtLineWeight.Enabled = false;
                    tbRotate.Enabled = true;

                } else if (item.dType == DrawType.line) {
                    pnlInsideColor.Enabled = false;
                    pnlInsideColorList.Enabled = false;
                    txtLineWeight.Enabled = true;
                } else {
                    pnlInsideColor.Enabled = true;
                    pnlInsideColorList.Enabled = true;
                    txtLineWeight.Enabled = true;
                }

                // The values are shown through convDotText, so whole numbers appear as "12.0".
                txtPosX.Text = convDotText( item.PosX);
                txtPosY.Text = convDotText( item.PosY);
                txtWidth.Text = convDotText( item.Width);
                txtHeight.Text = convDotText( item.Height);

                // A palette index is chosen when the colour is exactly equal to an entry, and the
                // last match wins. The custom panel then shows Transparent, which ColorPanel_Click
                // reads as "no custom colour".
                pnlInsideColorList.SelectedColor = -1;
                for (int i = 0; i < pnlInsideColorList.ColorList.Count; ++i )
                {
                    if(item.InsideColor == pnlInsideColorList.ColorList[i])
                    {
                        pnlInsideColorList.SelectedColor = i;
                    }
                }
                pnlInsideColor.BackColor = (pnlInsideColorList.SelectedColor < 0) ? item.InsideColor : Color.Transparent;

                pnlLineColorList.SelectedColor = -1;
                for (int i = 0; i < pnlLineColorList.ColorList.Count; ++i)
                {
                    if (item.ForeColor == pnlLineColorList.ColorList[i])
                    {
                        pnlLineColorList.SelectedColor = i;
                    }
                }
                pnlLineColor.BackColor = (pnlLineColorList.SelectedColor < 0) ? item.ForeColor : Color.Transparent;

                // Setting the slider raises tbRotate_ValueChanged, which writes this converted
                // angle back into the selected item.
                tbRotate.Value = Common.UtilNum.ConvI( item.Angle);
                txtText.Text = item.Text;

                // The font size is matched by parsing each combo entry as an integer, so a size
                // such as 10.5 matches no entry and the selection stays as it was.
                if (item.dType == DrawType.text)
                {
                   foreach(string itm in cmbFontSize.Items)
                    {
                        if(Common.UtilNum.StrToInt(itm) == item.FontStyle.Size)
                        {
                            cmbFontSize.SelectedItem = itm;
                            break;
                        }
                    }
                   foreach(string itm in cmbFontFamily.Items)
                    {
                        if( itm == item.FontStyle.FontFamily.Name)
                        {
                            cmbFontFamily.SelectedItem = itm;
                            break;
                        }
                    }
                }
                else
                {
                    txtLineWeight.Text = item.PenSize.ToString();
                }
            }
        }

        /// <summary>
        /// Appends ".0" when the float's text has no dot: 5 becomes "5.0", and 2.5 stays "2.5".
        /// </summary>
        private string convDotText(float n)
        {
            if (n.ToString().Contains('.'))
            { return n.ToString(); }
            else return n.ToString() + ".0";
        }

        /// <summary>
        /// Disables all text and property controls except the three align buttons, whose state the
        /// callers set themselves.
        /// </summary>
        private void InitInput()
        {
            foreach (Control ctrl in pnlTextInfo.Controls)
            {
                ctrl.Enabled = false;
            }

            foreach (Control ctrl in pnlProp.Controls)
            {
                if(!ctrl.Equals(btnLeft) && !ctrl.Equals(btnCenter) && !ctrl.Equals(btnRight))
                ctrl.Enabled = false;
            }
        }

        /// <summary>
        /// Sizes a text item's box from its text. The text is measured on the front bitmap _bmp,
        /// whichever side is active, and wraps at the bitmap width divided by _scale. The results
        /// are converted to mm and stored as whole values rounded up.
        /// </summary>
        private pDrawItem SetTextRange(pDrawItem item) {
            using (Graphics g = Graphics.FromImage(_bmp)) {
                // Measured in pixels at the drawing dpi, as UtilDraw draws it, then turned into mm.
                g.PageUnit = GraphicsUnit.Pixel;
                int wid = Common.UtilNum.ConvI(_bmp.Width / _scale);
                // The point size becomes pixels: points * _scale * _dpi / 72. A 10 pt font at 96
                // dpi and scale 1 gives about 13.33 px.
                Font tf = new Font(item.FontStyle.FontFamily, item.FontStyle.Size * _scale * _dpi / 72f, item.FontStyle.Style, GraphicsUnit.Pixel);
                SizeF fsize = g.MeasureString(item.Text, tf, wid, new StringFormat());
                fsize = new SizeF(Common.UtilNum.ToMM(fsize.Width, _dpi), Common.UtilNum.ToMM(fsize.Height, _dpi));
                // When the scaled width's fraction is below 0.1 (its text starts "0.0"), 0.8 mm is
                // added first. A width of 20.04 therefore goes on as 20.84 before the one-decimal
                // conversion and the ceiling. Height gets the same treatment below.
                fsize.Width = fsize.Width + ((fsize.Width / _scale % 1f).ToString().StartsWith("0.0") ? 0.8f : 0);
                item.Width = Common.UtilNum.ConvF(Math.Ceiling(Common.UtilNum.ConvD(fsize.Width / _scale,1)),1);
                fsize.Height = fsize.Height + ((fsize.Height / _scale % 1f).ToString().StartsWith("0.0") ? 0.8f : 0);
                item.Height = Common.UtilNum.ConvF(Math.Ceiling(Common.UtilNum.ConvD(fsize.Height / _scale, 1)),1);
            }
            return item;
        }

        /// <summary>
        /// Draws a dashed frame in screen coordinates, in the reversible mode that
        /// DrawReversibleFrame uses. A second call with the same arguments erases the frame. The
        /// position and size are converted through _dpi and _scale.
        /// </summary>
        private void ReverseRectangle(int x, int y, int w, int h) {
            Point mousePoint = new Point(Common.UtilNum.toPoint(x, _dpi, _dpi, _scale),
                            Common.UtilNum.toPoint(y, _dpi, _dpi, _scale));

            Rectangle rect = new Rectangle(pbMainImage.PointToScreen(mousePoint).X,
                            pbMainImage.PointToScreen(mousePoint).Y,
                            Common.UtilNum.PixelToPoint(Common.UtilNum.ToPixel((float)w, _dpi), _scale, _dpi, _dpi),
                            Common.UtilNum.PixelToPoint(Common.UtilNum.ToPixel((float)h, _dpi), _scale, _dpi, _dpi));

            //色の反転
            ControlPaint.DrawReversibleFrame(rect, Color.Black, FrameStyle.Dashed);
        }

        /// <summary>
        /// Comparison for sorting: a higher Lock comes first, and equal Lock values order by Layer
        /// ascending. Lock 1 at layer 5 precedes Lock 0 at layer 0; layers 2 and 7 with equal locks
        /// give -5, so layer 2 comes first.
        /// </summary>
        private static int SortDrawItem(pDrawItem itemA, pDrawItem itemB) {
            if (itemA.Lock > itemB.Lock) {
                return -1;
            }
            else if (itemA.Lock == itemB.Lock) {
                return itemA.Layer - itemB.Layer;
            }
            else {
                return 1;
            }
        }
        /// <summary>
        /// Resets the gradient of the line, circle, rectangle, select, text and triangle tool
        /// buttons to the default back colour, casting each to EasyPanel. A control whose exact
        /// type is Panel, not a subclass, has its BackColor reset as well.
        /// </summary>
        private void ClearButton(Control.ControlCollection ctrls) {
            foreach (Control ctrl in ctrls) {
                if (!(ctrl != btnLine && ctrl != btnCircle && ctrl != btnRect && ctrl != btnSelectItem && ctrl != btnText) 
                    || ctrl == btnTriangle) {
                    ((EasyGrid.Controls.EasyPanel)ctrl).Color1 = Control.DefaultBackColor;
                    ((EasyGrid.Controls.EasyPanel)ctrl).Color2 = Control.DefaultBackColor;
                }
                if (ctrl.GetType() == typeof(Panel)) {
                    ((Panel)ctrl).BackColor = Control.DefaultBackColor;
                }
            }
        }

        private bool isOverMaxSize(float pos, float size, int max) {
            // The limit is converted from points through pixels to mm with one decimal. The result
            // is true when pos is negative, when the far edge is negative, or when it passes the
            // limit minus 1 mm. With a 210 mm limit, pos 205 and size 6 reach 211, which is more
            // than 209, so the result is true.
            float tmp = Common.UtilNum.ConvF(Common.UtilNum.ToMM(Common.UtilNum.PointToPixel(max, _scale, _dpi, _dpi), _dpi), 1);
            if (pos < 0 || pos + size < 0 || pos + size > tmp-1) {
                return true;
            }
            else return false;
        }
        
    }
}
