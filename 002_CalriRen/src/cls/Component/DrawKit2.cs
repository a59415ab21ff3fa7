/*
 * Shows one bitmap drawing in a panel and lets the user pan it, zoom it, place red check marks on
 * it, drag or delete those marks, and move two tan guide bars. Mark positions are kept in bitmap
 * coordinates, one list per key given to LoadStream, and are converted to display coordinates each
 * time they are drawn. A scaled copy of the drawing, bmpBackGroundPic, is rebuilt by screenFit and
 * SetZoomRate, and it must exist before anything is painted. In Check mode a gray tracker item
 * numbered 99999 follows the cursor. A click turns the tracker's position into a new numbered
 * mark. The mouse handlers share state in _statusMain, _statusScale and _checkOnMouseNo, which
 * cursorShape refreshes after every mouse move.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using CalriRen.Properties;

namespace CalriRen.cls.Component
{
    /// <summary>
    /// 図面表示コントロール
    /// </summary>
    public class DrawKit2 : UserControl
    {
        /// <summary>
        /// メニュー配置パターン
        /// </summary>
        public enum MENU_DOCK
        {
            /// <summary>上</summary>
            Top,
            /// <summary>左</summary>
            Left,
        }
        /// <summary>
        /// メニュー配置パターン設定・取得
        /// </summary>
        public MENU_DOCK Menu_Dock {
            get { return this._menuDock; }
            // Setting the property lays out the toolbar again at once, so a value set before the
            // control is shown still takes effect.
            set { this._menuDock = value; MenuDock(value); }
        }

        /// <summary>
        /// 縦軸表示フラグ設定・取得
        /// </summary>
        public bool traceVLine {
            // DrawChecked reads this checkbox directly, so turning it on makes each new mark move
            // the vertical guide bar to the mark.
            get { return chkVLine.Checked; }
            set { chkVLine.Checked = value; }
        }
        /// <summary>
        /// 横軸表示フラグ設定・取得
        /// </summary>
        public bool traceHLine {
            get { return chkHLine.Checked; }
            set { chkHLine.Checked = value; }
        }

        /// <summary>
        /// ボタン表示形態
        /// </summary>
        public enum BUTTON_STATUS
        {
            /// <summary>手形</summary>
            Hand,
            /// <summary>虫眼鏡</summary>
            Zoom,
            /// <summary>チェック</summary>
            Check,
            /// <summary>削除</summary>
            Delete,
        }
        /// <summary>
        /// マウス押下状態
        /// </summary>
        public enum MOUSE_STATUS
        {
            /// <summary>左</summary>
            LButtonDown,
            /// <summary>右</summary>
            RButtonDown,
            /// <summary>なし</summary>
            None,
        }
        /// <summary>
        /// パネル移動方向
        /// </summary>
        public enum MOVE_DIREC
        {
            /// <summary>左</summary>
            Left,
            /// <summary>右</summary>
            Right,
            /// <summary>上</summary>
            Up,
            /// <summary>下</summary>
            Down,
        }
        /// <summary>
        /// KEY情報クラス
        /// </summary>
        public class clsMainStatus
        {
            /// <summary>ボタン表示形態</summary>
            public BUTTON_STATUS nowBtnStatus;
            /// <summary>押下状態</summary>
            public MouseButtons nowMouseStatus;
            /// <summary>ズーム率</summary>
            public decimal zoomRate = 1.2M;
            /// <summary>現在ズーム率</summary>
            public decimal nowRate = 1M;
            /// <summary>マウス押下時位置</summary>
            public System.Drawing.Point baseMousePosition;
            /// <summary>Picture押下時位置</summary>
            public System.Drawing.Point basePicPosition;
            /// <summary>✔サイズ</summary>
            public SizeF picCheckWH;
            /// <summary>✔サイズ</summary>
            public SizeF bmpCheckWH;
        }
        /// <summary>
        /// Item情報クラス
        /// </summary>
        public class clsItemData
        {
            /// <summary>番号情報</summary>
            public int no;
            /// <summary>描画位置情報</summary>
            public System.Drawing.Point XY;
            /// <summary>描画文字</summary>
            public float strSize;
            /// <summary>押下状態情報</summary>
            public MouseButtons nowMouseStatus;
            /// <summary>ポインター位置Base情報</summary>
            public System.Drawing.Point baseMousePosition;
            /// <summary>チェックマークBase位置情報</summary>
            public System.Drawing.Point baseCheckPosition;
        }
        /// <summary>
        /// スケール情報
        /// </summary>
        public class clsScaleStatus
        {
            /// <summary>スケールバー方向判定</summary>
            public enum SCALE_DIREC
            {
                /// <summary>縦方向</summary>
                vertical,
                /// <summary>横方向</summary>
                horizon,
                /// <summary>なし</summary>
                none
            }
            
            /// <summary>押下状態</summary>
            public MouseButtons nowMouseStatus;
            /// <summary>押下状態</summary>
            public SCALE_DIREC nowSelect = SCALE_DIREC.none;
            /// <summary>マウス押下時位置</summary>
            public System.Drawing.Point baseMousePosition;
            /// <summary>スケールバー押下時位置</summary>
            public System.Drawing.Point baseScalePosition;
        }

        /// <summary>基本KEY情報</summary>
        clsMainStatus _statusMain = new clsMainStatus();
        /// <summary>基本スケール情報</summary>
        clsScaleStatus _statusScale = new clsScaleStatus();
        /// <summary>マウスにチェックマークが置かれているか</summary>
        int _checkOnMouseNo = -1;
        /// <summary>図面表示名</summary>
        string _baseFileName = "";
        /// <summary>表示情報(Key:ファイル名、List:描画情報)</summary>
        Dictionary<string, List<clsItemData>> _dicItemData = new Dictionary<string, List<clsItemData>>();
        /// <summary>チェックマークフォント情報保持</summary>
        FontFamily _checkFont;

        /// <summary>
        /// 図面表示コントロール
        /// </summary>
        public DrawKit2()
        {
            // The single font family built here is used for every check-mark font in screenFit,
            // SetZoomRate and itemDraw.
            InitializeComponent();

            _checkFont = new FontFamily(this.Font.Name);
        }
        /// <summary>
        /// 図面ファイル読み込み・表示後
        /// </summary>
        /// <param name="uniqKey">図面表示ユニークキー</param>
        /// <param name="data">データストリーム</param>
        public void LoadStream(string uniqKey,byte[] data)
        {
            // 図面表示ファイル名セット
            _baseFileName = uniqKey;
            // データストリーム変換
            System.IO.MemoryStream st = new System.IO.MemoryStream(data);
            // 図面表示(ストリームを閉じても使えるよう複製する)
            using (Bitmap bmpStream = new Bitmap(st))
                bmpPicture = new Bitmap(bmpStream);
            // The bitmap was copied inside the using block, so the stream can be closed here while
            // bmpPicture stays usable.
            st.Close();
            // 図面+チェックマーク情報追加
            _dicItemData.Add(_baseFileName, new List<clsItemData>());
            // 図面スクリーンロードFIT
            screenFit();
        }
        /// <summary>
        /// コントロール表示パターン
        /// </summary>
        /// <param name="md">メニュー配置パターン</param>
        public void MenuDock(MENU_DOCK md)
        {
            int step_X = 0;
            int offset_X = 0;
            int offset_Y = 0;
            int step_Y = 0;
            // 配置
            if (md == MENU_DOCK.Top)
            {
                // In the top layout the buttons advance along X. In the left layout they advance
                // along Y by the same 36-pixel step.
                pnlTop.Dock = DockStyle.Top;
                pnlTop.Height = 40;
                step_X = 36;
                step_Y = 0;
            }
            else
            {
                pnlTop.Dock = DockStyle.Left;
                pnlTop.Width = 40;
                step_X = 0;
                step_Y = 36;
            }

            // ボタン再配置
            for (int i = 1; i < 100; i++)
            {
                // Tags run M1 to M10 in the designer code, so the loop stops at M11. Any gap in
                // the numbering ends the layout early.
                Control cp = getToolButton("M" + i.ToString());
                if (cp == null)
                    break;
                cp.Left = 3 + offset_X;
                cp.Top = 3 + offset_Y;

                // 配置向上
                offset_X = offset_X + step_X;
                // offset_X and offset_Y hold the running position, while step_X and
                // step_Y hold the step. In the top layout the lefts come out as 3, 39 and 75,
                // then 111 for the M4 separator. The separator adds 40 more, so M5 lands at 187.
                offset_Y = offset_Y + step_Y;
                // 分割線の場合は追加で移動距離を加算
                if (cp is Panel)
                {
                    // Only one of the two steps is nonzero, so an empty Panel separator adds a
                    // 40-pixel gap in the direction the buttons run.
                    offset_X = offset_X + (step_X != 0 ? 40 : 0);
                    offset_Y = offset_Y + (step_Y != 0 ? 40 : 0);
                }
            }
        }
        /// <summary>
        /// Keyに対応するボタン情報を返却
        /// </summary>
        /// <param name="Tag">Key情報</param>
        /// <returns>ボタン情報</returns>
        Control getToolButton(string Tag)
        {
            // Every child of pnlTop must have a Tag, because Tag.ToString() is called on each one.
            // The first control whose tag matches is returned.
            foreach (Control tsb in pnlTop.Controls)
            {
                if (tsb.Tag.ToString() == Tag)
                    return tsb;
            }
            return null;
        }
        /// <summary>
        /// スケールバー移動処理
        /// </summary>
        /// <param name="md"></param>
        public void ScaleMove(MOVE_DIREC md)
        {
            // Each call moves one guide bar a fixed 10 pixels. Up and Down move the horizontal
            // bar, while Left and Right move the vertical bar.
            if (md == MOVE_DIREC.Up)
            {
                pnlScaleHorizon.Top = pnlScaleHorizon.Top - 10;
            }
            if (md == MOVE_DIREC.Down)
            {
                pnlScaleHorizon.Top = pnlScaleHorizon.Top + 10;
            }

            if (md == MOVE_DIREC.Left)
            {
                pnlScaleVertical.Left = pnlScaleVertical.Left - 10;
            }
            if (md == MOVE_DIREC.Right)
            {
                pnlScaleVertical.Left = pnlScaleVertical.Left + 10;
            }

        }
        #region EVENT
        /// <summary>
        /// 起動時処理
        /// </summary>
        private void clsDrawKit2_Load(object sender, EventArgs e)
        {
            // Before any LoadStream this returns at once, because screenFit needs bmpPicture.
            screenFit();
        }
        /// <summary>
        /// サイズ変更時処理(初期表示・サイズ変更時)
        /// </summary>
        private void clsDrawKit2_Resize(object sender, EventArgs e)
        {
            // The guide bars are stretched to the full control size, so they span the drawing at
            // any position.
            pnlScaleVertical.Height = this.Height;
            pnlScaleHorizon.Width = this.Width;
            // Resizing fits the drawing again, which discards any earlier pan or zoom.
            screenFit();
        }
        /// <summary>
        /// ピクチャーイベント
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // 押下情報保持
            _statusMain.nowMouseStatus = e.Button;

            // ドラッグ対Tracks
            if (_checkOnMouseNo >= 0)
            {
                // The mark's own button state is what lets MouseMove drag it. It also stops
                // cursorShape from dropping _checkOnMouseNo while the drag lasts.
                _dicItemData[_baseFileName][_checkOnMouseNo].nowMouseStatus = e.Button;
            }

            // モードによって表示を切り替え
            if (_statusMain.nowBtnStatus == BUTTON_STATUS.Hand || e.Button == MouseButtons.Right)
            {
                // Screen coordinates are stored instead of e.Location, because the picture box
                // moves under the cursor while it is panned.
                _statusMain.baseMousePosition = System.Windows.Forms.Cursor.Position;
                _statusMain.basePicPosition = pictureBox1.Location;
            }
            // A left click over an existing mark starts a drag from its stored position. A click
            // anywhere else adds a new numbered mark at the cursor.
            if (_statusMain.nowBtnStatus == BUTTON_STATUS.Check && e.Button == MouseButtons.Left)
            {
                if (_checkOnMouseNo >= 0)
                {
                    _dicItemData[_baseFileName][_checkOnMouseNo].baseMousePosition = System.Windows.Forms.Cursor.Position;
                    _dicItemData[_baseFileName][_checkOnMouseNo].baseCheckPosition = _dicItemData[_baseFileName][_checkOnMouseNo].XY;
                }
                else
                    DrawChecked(false);
            }
            if (_statusMain.nowBtnStatus == BUTTON_STATUS.Delete)
            {
                checkDelete();
            }
        }
        /// <summary>
        /// ピクチャーイベント
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // 押下情報保持
            _statusMain.nowMouseStatus = MouseButtons.None;

            // ドラッグ対Tracks
            if (_checkOnMouseNo >= 0)
            {
                // Clearing the item's state ends its drag, so the next cursorShape may pick a
                // different mark.
                _dicItemData[_baseFileName][_checkOnMouseNo].nowMouseStatus = MouseButtons.None;
            }
        }
        /// <summary>
        /// ピクチャーイベント
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // モードによって表示を切り替え
            if (_statusMain.nowBtnStatus == BUTTON_STATUS.Hand || e.Button == MouseButtons.Right)
            {
                // The right button pans in every mode. The left button pans only in Hand mode.
                if (_statusMain.nowMouseStatus == MouseButtons.Left || e.Button == MouseButtons.Right)
                {
                    // The picture keeps its press-time location plus the cursor's screen offset.
                    // For example, a picture at (100,50) pressed at (400,300) with the cursor now
                    // at (430,280) moves to (130,30).
                    pictureBox1.Left = _statusMain.basePicPosition.X + (Cursor.Position.X - _statusMain.baseMousePosition.X);
                    pictureBox1.Top = _statusMain.basePicPosition.Y + (Cursor.Position.Y - _statusMain.baseMousePosition.Y);
                }
            }
            if (_statusMain.nowBtnStatus == BUTTON_STATUS.Check)
            {
                if (_checkOnMouseNo >= 0)
                {
                    if (_dicItemData[_baseFileName][_checkOnMouseNo].nowMouseStatus == MouseButtons.Left)
                    {
                        // The ratios turn screen pixels into bitmap units. With a 2000-wide bitmap
                        // shown 500 wide the ratio is 4, so moving 10 pixels moves the mark 40
                        // units.
                        float ZoomWidth = (float)bmpPicture.Width / (float)pictureBox1.Width;
                        float ZoomHeight = (float)bmpPicture.Height / (float)pictureBox1.Height;
                        _dicItemData[_baseFileName][_checkOnMouseNo].XY.X = _dicItemData[_baseFileName][_checkOnMouseNo].baseCheckPosition.X + (int)((float)(Cursor.Position.X - _dicItemData[_baseFileName][_checkOnMouseNo].baseMousePosition.X) * ZoomWidth);
                        _dicItemData[_baseFileName][_checkOnMouseNo].XY.Y = _dicItemData[_baseFileName][_checkOnMouseNo].baseCheckPosition.Y + (int)((float)(Cursor.Position.Y - _dicItemData[_baseFileName][_checkOnMouseNo].baseMousePosition.Y) * ZoomHeight);
                    }
                    // The full refresh repaints the background and every mark from the stored
                    // data, so the mark's old image is cleared.
                    pictureBox1.Refresh();
                }
                else
                    drawCursorTracks();
            }
            // This runs after every move in every mode, so the cursor shape and the mark under the
            // cursor stay current.
            cursorShape();
        }
        /// <summary>
        /// ピクチャー再描画
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // There is nothing to paint until a fit or zoom has built the background, or while the
            // picture box has zero size.
            if (bmpBackGroundPic == null)
                return;
            //図面表示
            e.Graphics.DrawImage(bmpBackGroundPic, new System.Drawing.Point(0, 0));
            // ✔描画
            itemDraw(e.Graphics);
        }
        /// <summary>
        /// 手形・虫眼鏡選択イベント
        /// </summary>
        private void rdoZoom_CheckedChanged(object sender, EventArgs e)
        {
            // All three radio buttons share this handler. It runs once for the button being
            // unchecked and once for the button being checked.
            if (rdoHand.Checked)
            {
                _statusMain.nowBtnStatus = BUTTON_STATUS.Hand;
            }
            if (rdoCheck.Checked)
            {
                _statusMain.nowBtnStatus = BUTTON_STATUS.Check;
                // Both the radio left and the one chosen raise this event, so the tracker is added
                // only when the list has none.
                if (getTracksNo() < 0)
                    DrawChecked(true);
            }
            else
                cursorCheckDelete();
            // Removing the tracker in the step above is what takes the gray mark away when Hand or
            // Delete is chosen.
            if (rdoDelete.Checked)
            {
                _statusMain.nowBtnStatus = BUTTON_STATUS.Delete;
            }
        }
        /// <summary>
        /// 拡大・縮小イベント
        /// </summary>
        private void btnZoomUp_Click(object sender, EventArgs e)
        {
            // Both zoom buttons share this handler, and the control name tells them apart.
            if ((sender as Control).Name == "btnZoomUp")
            {
                SetZoomRate(true);
            }
            else
            {
                SetZoomRate(false);
            }
        }
        /// <summary>
        /// フィットイベント
        /// </summary>
        private void btnFit_Click(object sender, EventArgs e)
        {
            screenFit();
        }
        /// <summary>
        /// スケールバー移動イベント(Down)
        /// </summary>
        private void pnlSceelHorizon_MouseDown(object sender, MouseEventArgs e)
        {
            _statusScale.nowMouseStatus = e.Button;
            // Both guide bars share these handlers. The sender's name decides whether the drag
            // moves Left or Top.
            _statusScale.nowSelect = (sender as Control).Name == "pnlScaleVertical" ? clsScaleStatus.SCALE_DIREC.vertical : clsScaleStatus.SCALE_DIREC.horizon;
            _statusScale.baseMousePosition = System.Windows.Forms.Cursor.Position;
            _statusScale.baseScalePosition = (sender as Control).Location;
        }
        /// <summary>
        /// スケールバー移動イベント(Move)
        /// </summary>
        private void pnlSceelHorizon_MouseMove(object sender, MouseEventArgs e)
        {
            // The new position is accepted only strictly between 0 and the body size minus 32.
            // With a body 603 high the top may be 1 to 570, and any move outside that range is
            // ignored.
            int check = 0;
            // 押下中
            if (_statusScale.nowMouseStatus == MouseButtons.Left)
            {
                // 縦方向
                if (_statusScale.nowSelect == clsScaleStatus.SCALE_DIREC.horizon)
                {
                    // マウス押下からの移動値チェック
                    check = _statusScale.baseScalePosition.Y + (Cursor.Position.Y - _statusScale.baseMousePosition.Y);
                    if (check > 0 && check < pnlBody.Height - 32)
                        (sender as Control).Top = check;
                }
                else
                {
                    // マウス押下からの移動値チェック
                    check = _statusScale.baseScalePosition.X + (Cursor.Position.X - _statusScale.baseMousePosition.X);
                    if (check > 0 && check < pnlBody.Width - 32)
                        (sender as Control).Left = check;
                }
            }

        }
        /// <summary>
        /// スケールバー移動イベント(Up)
        /// </summary>
        private void pnlSceelHorizon_MouseUp(object sender, MouseEventArgs e)
        {
            // Clearing the button stops MouseMove from moving the bar after release.
            _statusScale.nowMouseStatus = MouseButtons.None;
        }
        #endregion

        #region Grafix Logic
        /// <summary>図面</summary>
        Bitmap bmpPicture;
        /// <summary>表示対応図面</summary>
        Bitmap bmpBackGroundPic;
        /// <summary>
        /// 図面フィット
        /// </summary>
        private void screenFit()
        {
            // 判定対象無し
            if (bmpPicture == null)
                return;

            // 縦長図形の場合センター
            if (bmpPicture.Width <= bmpPicture.Height)
            {
                // Only a drawing at least as tall as it is wide is resized and centered to the
                // body height. For example, a 1000x2000 bitmap in a body 956x603 becomes 301x603
                // placed at (327,0). A wider drawing keeps the picture box's current size and
                // position.
                double ZoomRate = (double)pnlBody.Height / (double)bmpPicture.Height;
                pictureBox1.Width = (int)(bmpPicture.Width * ZoomRate);
                pictureBox1.Height = (int)(bmpPicture.Height * ZoomRate);
                pictureBox1.Left = (pnlBody.Width - pictureBox1.Width) / 2;
                pictureBox1.Top = (pnlBody.Height - pictureBox1.Height) / 2;
            }

            // 保持ピクチャーへセット(拡大表示対策)
            if (bmpBackGroundPic != null)
                bmpBackGroundPic.Dispose();
            // A zero width or height would make the Bitmap constructor throw, so the rebuild stops
            // there, and nothing is drawn until the next fit.
            if (bmpPicture != null)
            {
                // Width・Heightチェック(動的に計算で注意)
                if (pictureBox1.Width == 0 || pictureBox1.Height == 0)
                {
                    // With the background set to null, Paint draws nothing until a later fit or
                    // zoom succeeds.
                    bmpBackGroundPic = null;
                    return;
                }
                // 保持ピクチャーに貼付
                bmpBackGroundPic = new Bitmap(bmpPicture, new Size(pictureBox1.Width, pictureBox1.Height));
                // picCheckWH is the mark size at the current zoom, in display pixels. bmpCheckWH
                // is the size at 30 points, and it is used as the mark's box in bitmap units.
                Graphics g = Graphics.FromImage(bmpBackGroundPic);
                // 拡大率計算用チェックWidth取得(拡大率適用)
                _statusMain.picCheckWH = g.MeasureString("✔", new Font(_checkFont, GetBmpFontPointToPictureFontPoint(30)));
                // Width取得(拡大率を適用しない)
                _statusMain.bmpCheckWH = g.MeasureString("✔", new Font(_checkFont, 30));
                // The original bitmap is drawn over the whole target rectangle, scaling it to the
                // picture box size.
                g.DrawImage(bmpPicture, new Rectangle(0, 0, pictureBox1.Width, pictureBox1.Height),
                            0, 0, bmpPicture.Width, bmpPicture.Height, GraphicsUnit.Pixel);

                pictureBox1.Refresh();
            }
        }
        /// <summary>
        /// マウスポイント移動に対し画像描画を変更
        /// </summary>
        private void cursorShape()
        {
            // ドラグ検知数がある場合カーソル移動を制御
            if (_checkOnMouseNo >= 0)
                if (_checkOnMouseNo < _dicItemData[_baseFileName].Count)
                    if (_dicItemData[_baseFileName][_checkOnMouseNo].nowMouseStatus == MouseButtons.Left)
                        return;
            // ドラグ検知数初期化
            _checkOnMouseNo = -1;

            // In Delete mode the mark under the cursor only changes the cursor shape.
            // _checkOnMouseNo stays -1, so a click deletes through checkDelete instead of
            // dragging.
            if (_statusMain.nowBtnStatus == BUTTON_STATUS.Delete)
            {
                if (getCheckFromMouseposition() >= 0)
                    pictureBox1.Cursor = Cursors.Hand;
                else
                    pictureBox1.Cursor = Cursors.Arrow;
            }
            if (_statusMain.nowBtnStatus == BUTTON_STATUS.Check)
            {
                int cur = getCheckFromMouseposition();
                // This is the only place that sets _checkOnMouseNo to a mark index, so dragging a
                // mark can start only in Check mode.
                _checkOnMouseNo = cur;
                if (cur >= 0)
                    pictureBox1.Cursor = Cursors.SizeAll;
                else
                    pictureBox1.Cursor = Cursors.Arrow;
            }
            if (_statusMain.nowBtnStatus == BUTTON_STATUS.Hand)
            {
                // Hand mode shows the move cursor everywhere on the picture.
                pictureBox1.Cursor = Cursors.SizeAll;
            }
        }
        /// <summary>
        /// マウスカーソル位置にマウス移動
        /// </summary>
        private void drawCursorTracks()
        {
            // Tracks情報番号取得
            int tracksNo = getTracksNo();
            // A drawing loaded while in Check mode has no tracker yet: it is added at the cursor.
            if (tracksNo < 0)
            {
                // When this path adds a tracker, nothing is erased or redrawn here. DrawChecked
                // places the tracker and refreshes the picture itself.
                cursorCheckAdd();
                return;
            }

            // 作画
            Graphics g = pictureBox1.CreateGraphics();
            // Tracks位置座標→表示座標に変換
            System.Drawing.Point tracksPoint = GetBmpPointToPicturePoint(_dicItemData[_baseFileName][tracksNo].XY);
            // 現在表示時の親画面をチェックマーク描画範囲分リフレッシュ
            g.DrawImage(bmpBackGroundPic,
                        new Rectangle(tracksPoint.X, tracksPoint.Y, (int)_statusMain.picCheckWH.Width, (int)_statusMain.picCheckWH.Height),
                        new Rectangle(tracksPoint.X, tracksPoint.Y, (int)_statusMain.picCheckWH.Width, (int)_statusMain.picCheckWH.Height),
                        GraphicsUnit.Pixel);

            // カーソル表示位置をチェックマーク描画位置に変換
            System.Drawing.Point markPoint = GetPicturePointToBmpPoint(pictureBox1.PointToClient(Cursor.Position));
            // Instead of a full Refresh, only the old tracker's rectangle is restored from
            // bmpBackGroundPic, and then all marks are redrawn. Subtracting the mark's size puts
            // the cursor at the bottom-right corner of the mark's box.
            markPoint.X = markPoint.X - (int)_statusMain.bmpCheckWH.Width;
            markPoint.Y = markPoint.Y - (int)_statusMain.bmpCheckWH.Height;
            // Tracks情報更新
            _dicItemData[_baseFileName][tracksNo].XY = markPoint;

            // 描画
            itemDraw(g);
            // The graphics come from CreateGraphics, so what is drawn here lasts only until the
            // next Paint, which redraws the same marks from the stored data.
            g.Dispose();
        }
        /// <summary>
        /// △描画
        /// </summary>
        /// <param name="noAdd">追随表示か</param>
        private void DrawChecked(bool noAdd)
        {
            // 判定対象無し
            if (bmpPicture == null)
                return;
            // ドラグ開始位置を図面のどこかに置いて作画する為、ドラッグ時の座標をチェックマーク描画位置に変換
            System.Drawing.Point markPoint = GetPicturePointToBmpPoint(pictureBox1.PointToClient(Cursor.Position));
            // The same offset as the tracker's is used, so a clicked mark lands where the gray
            // tracker was shown.
            markPoint.X = markPoint.X - (int)_statusMain.bmpCheckWH.Width;
            markPoint.Y = markPoint.Y - (int)_statusMain.bmpCheckWH.Height;
            // ✔追加
            int no = 1;
            // A new mark gets one more than the largest no in the list, with 1 as the floor. An
            // empty list gives 2, and nos 2 and 5 give 6. The tracker always gets 99999.
            if (!noAdd)
            {
                // 最大値取得
                foreach (clsItemData dt in _dicItemData[_baseFileName])
                {
                    if (dt.no > no)
                        no = dt.no;
                }
                no++;
            }
            clsItemData Item = new clsItemData();
            Item.no = (!noAdd ? no : 99999); // ドラッグ情報は最後に移動
            Item.XY = markPoint;
            // Marks are appended, so list order is draw order, and later marks are drawn over
            // earlier ones.
            _dicItemData[_baseFileName].Add(Item);

            // 再描画
            pictureBox1.Refresh();

            // トレースを移動
            if (chkHLine.Checked && markPoint.X > 0)
            {
                // Guide bars live in pnlBody coordinates, so the picture box offset is added. The
                // horizontal bar goes just below the mark, and the vertical bar goes 5 pixels left
                // of it.
                pnlScaleHorizon.Top = GetBmpPointToPicturePoint(markPoint).Y + (int)_statusMain.picCheckWH.Height + pictureBox1.Top;
            }
            if (chkVLine.Checked && markPoint.X > 0)
            {
                pnlScaleVertical.Left = GetBmpPointToPicturePoint(markPoint).X - 5 + pictureBox1.Left;
            }
        }
        /// <summary>
        /// チェックマーク削除(該当がある場合)
        /// </summary>
        private void checkDelete()
        {
            // Hit testing skips the tracker, so only numbered marks can be deleted.
            int index = getCheckFromMouseposition();
            if (index >= 0)
            {
                _dicItemData[_baseFileName].RemoveAt(index);
                pictureBox1.Refresh();
            }
        }
        /// <summary>
        /// △描画(再描画時)
        /// </summary>
        /// <param name="g"></param>
        private void itemDraw(Graphics g)
        {
            // Each mark is converted from bitmap to display coordinates on every call, so marks
            // follow any pan or zoom without their stored positions changing.
            foreach (clsItemData data in _dicItemData[_baseFileName])
            {
                // 表示位置取得
                System.Drawing.Point point = GetBmpPointToPicturePoint(data.XY);
                // フォント指定(現ズーム状態の図面に対し拡大指定)
                // The font size follows the width zoom ratio, so marks scale with the picture. For
                // example, 30 points on a 2000-wide image shown 500 wide gives 7.5 points.
                using (Font fo = new Font(_checkFont, GetBmpFontPointToPictureFontPoint(30)))
                using (SolidBrush br = new SolidBrush(data.no == 99999 ? Color.Gray : Color.Red))
                    g.DrawString("✔", fo, br, point);
            }
        }

        /// <summary>
        /// ズームレート設定
        /// </summary>
        /// <param name="ZoomUp">拡大・縮小判定</param>
        private void SetZoomRate(bool ZoomUp)
        {
            // 判定対象無し
            if (bmpPicture == null)
                return;
            // 拡大・縮小判定
            if (ZoomUp)
            {
                // Each step scales by zoomRate, 1.2, and truncates. For example, 500x400 grows to
                // 600x480 and shrinks to 416x333. The picture box location is not changed, so the
                // size changes from its top-left corner.
                pictureBox1.Width = (int)((decimal)pictureBox1.Width * _statusMain.zoomRate);
                pictureBox1.Height = (int)((decimal)pictureBox1.Height * _statusMain.zoomRate);
            }
            else
            {
                // 幅・高さ0の Bitmap は作れないので、それ以上は縮小しない
                if ((int)((decimal)pictureBox1.Width / _statusMain.zoomRate) == 0 || (int)((decimal)pictureBox1.Height / _statusMain.zoomRate) == 0)
                    return;
                // The check before this keeps either side from truncating to zero when the picture
                // shrinks.
                pictureBox1.Width = (int)((decimal)pictureBox1.Width / _statusMain.zoomRate);
                pictureBox1.Height = (int)((decimal)pictureBox1.Height / _statusMain.zoomRate);
            }
            // 幅・高さ0の Bitmap は作れないので、保持ピクチャーはそのまま(フィットで戻す)
            if (pictureBox1.Width == 0 || pictureBox1.Height == 0)
                return;

            // 保持ピクチャーに貼付
            bmpBackGroundPic.Dispose();
            // The background is redrawn from the original bitmap each time, not from the previous
            // zoom level, so repeated zooms do not add blur.
            bmpBackGroundPic = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            // 表示対応図面を変更
            Graphics g = Graphics.FromImage(bmpBackGroundPic);
            // The mark sizes are measured again because the display font size depends on the new
            // width ratio.
            _statusMain.picCheckWH = g.MeasureString("✔", new Font(_checkFont, GetBmpFontPointToPictureFontPoint(30)));
            _statusMain.bmpCheckWH = g.MeasureString("✔", new Font(_checkFont, 30));
            g.DrawImage(bmpPicture, new Rectangle(0, 0, pictureBox1.Width, pictureBox1.Height),
                        0, 0, bmpPicture.Width, bmpPicture.Height, GraphicsUnit.Pixel);

            // Refresh repaints with the new background and the marks scaled to the new size.
            pictureBox1.Refresh();
        }
        /// <summary>
        /// 図面座標を表示ポイントに変換
        /// </summary>
        /// <param name="pnt">図面座標</param>
        /// <returns>表示ポイント</returns>
        private float GetBmpFontPointToPictureFontPoint(float pnt)
        {
            // 対象のWidthの変換比率を保持
            float ZoomWidth = (float)pictureBox1.Width / (float)bmpPicture.Width;
            // point情報を取得
            return (pnt * ZoomWidth);
        }
        /// <summary>
        /// 画像Tracksの座標を画面上に表示する座標に変換する
        /// </summary>
        /// <param name="BmpXY">z座標</param>
        /// <returns>xy座標</returns>
        private System.Drawing.Point GetBmpPointToPicturePoint(System.Drawing.Point BmpXY)
        {
            // Each axis is scaled by its own ratio and truncated toward zero. For example, with a
            // 2000-wide bitmap shown 500 wide, X 1003 becomes 250.
            System.Drawing.Point picturePoint = new System.Drawing.Point(BmpXY.X, BmpXY.Y);

            // 対象のWidthの変換比率を保持
            float ZoomWidth = (float)pictureBox1.Width / (float)bmpPicture.Width;
            // 対象のHeightの変換比率を保持
            float ZoomHeight = (float)pictureBox1.Height / (float)bmpPicture.Height;
            // point情報を取得
            picturePoint.X = (int)(picturePoint.X * ZoomWidth);
            picturePoint.Y = (int)(picturePoint.Y * ZoomHeight);

            return picturePoint;
        }
        /// <summary>
        /// 画面表示後の座標を画像Tracksの座標に変換する
        /// </summary>
        /// <param name="PictureXY">xy座標</param>
        /// <returns>z座標</returns>
        private System.Drawing.Point GetPicturePointToBmpPoint(System.Drawing.Point PictureXY)
        {
            // This is the reverse of GetBmpPointToPicturePoint. Both truncate, so a round trip can
            // lose precision. Display 250 maps back to bitmap 1000, not 1003.
            System.Drawing.Point bmpPoint = new System.Drawing.Point(PictureXY.X, PictureXY.Y);

            // 対象のWidthの変換比率を保持
            float ZoomWidth = (float)bmpPicture.Width / (float)pictureBox1.Width;
            // 対象のHeightの変換比率を保持
            float ZoomHeight = (float)bmpPicture.Height / (float)pictureBox1.Height;
            // point情報を取得
            bmpPoint.X = (int)(bmpPoint.X * ZoomWidth);
            bmpPoint.Y = (int)(bmpPoint.Y * ZoomHeight);

            return bmpPoint;
        }
        /// <summary>
        /// TracksNo情報を取得
        /// </summary>
        /// <returns></returns>
        private int getTracksNo()
        {
            // 表示情報がある場合
            if (_dicItemData.Count > 0)
            {
                // The first item numbered 99999 is returned. The earlier check only tests whether
                // the dictionary holds any key, so the current key must be one of them.
                for (int i = 0; i < _dicItemData[_baseFileName].Count; i++)
                {
                    // 端数99999にTracksが入っている
                    if (_dicItemData[_baseFileName][i].no == 99999)
                        return i;
                }
            }
            // -1 means there is no tracker, and callers treat it as a request to create one.
            return -1;
        }
        /// <summary>
        /// チェックマーク位置待機ドラッグ情報を削除
        /// </summary>
        private void cursorCheckDelete()
        {
            // 表示情報がある場合
            if (_dicItemData.Count > 0)
            {
                // RemoveAt(i--) steps the index back so the item that slides into slot i is also
                // checked, and every tracker entry is removed.
                for (int i = 0; i < _dicItemData[_baseFileName].Count; i++)
                {
                    // 端数99999を削除
                    if (_dicItemData[_baseFileName][i].no == 99999)
                        _dicItemData[_baseFileName].RemoveAt(i--);
                }
            }
        }
        /// <summary>
        /// チェックマーク位置待機ドラッグ情報を追加
        /// </summary>
        private void cursorCheckAdd()
        {
            // チェックマーク情報追加
            DrawChecked(true);
        }
        /// <summary>
        /// マウスポイント位置のチェックマークを取得
        /// </summary>
        /// <returns>チェックマーク情報位置</returns>
        private int getCheckFromMouseposition()
        {
            // 判定対象無し
            if (bmpPicture == null)
                return -1;
            // カーソル表示位置をチェックマーク描画位置に変換
            System.Drawing.Point cursorPoint = GetPicturePointToBmpPoint(pictureBox1.PointToClient(Cursor.Position));

            // 図面詳細情報
            for(int i=0;i<_dicItemData[_baseFileName].Count;i++)
            {
                // Marks are tested in list order and the first hit is returned, so overlapping
                // marks resolve to the earliest one.
                clsItemData data = _dicItemData[_baseFileName][i];
                // 待機情報の場合は除外
                if (data.no == 99999)
                    continue;

                // The box is the mark's stored top-left plus bmpCheckWH, both in bitmap units.
                // Both tests are strict, so a cursor exactly on an edge does not hit.
                if ((data.XY.X < cursorPoint.X) && (data.XY.X + _statusMain.bmpCheckWH.Width > cursorPoint.X))
                    if ((data.XY.Y < cursorPoint.Y) && (data.XY.Y + _statusMain.bmpCheckWH.Height > cursorPoint.Y))
                        return i;
            }

            return -1;
        }
        #endregion

        #region ユーザコードによって生成されたコード
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. Child controls are released by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private System.ComponentModel.IContainer components;
        #endregion
        /// <summary>
        /// Menu/描画Panel
        /// </summary>
        private Panel pnlTop;
        /// <summary>
        /// The body panel hosts the picture box and both guide bars. Its height and width bound the
        /// fit and the guide bar drags.
        /// </summary>
        private Panel pnlBody;
        private PictureBox pictureBox1;
        private ImageList iglIcon;
        private RadioButton rdoHand;
        private Button btnZoomUp;
        private Button btnZoomDown;
        private RadioButton rdoCheck;
        /// <summary>
        /// The two guide bars share the mouse handlers. Their names decide the drag direction, and
        /// their size is reset in the Resize handler.
        /// </summary>
        private Panel pnlScaleVertical;
        private Panel pnlScaleHorizon;
        private RadioButton rdoDelete;
        private Button btnFit;
        /// <summary>
        /// This empty panel, tagged M4, is a separator that MenuDock moves by an extra 40 pixels.
        /// </summary>
        private Panel pnlSplit1;
        private CheckBox chkHLine;
        private CheckBox chkVLine;
        /// <summary>
        /// Another empty panel, tagged M8, separates the zoom buttons from the guide line toggles
        /// in the MenuDock layout.
        /// </summary>
        private Panel panel1;
        /// <summary>
        /// 配置、タグは変位させない
        /// </summary>
        MENU_DOCK _menuDock;

        /// <summary>
        /// Design上のタグは変更不可
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawKit2));
            this.pnlTop = new Panel();
            this.panel1 = new Panel();
            this.chkVLine = new CheckBox();
            this.chkHLine = new CheckBox();
            this.pnlSplit1 = new Panel();
            this.btnFit = new Button();
            this.rdoDelete = new RadioButton();
            this.rdoCheck = new RadioButton();
            this.btnZoomUp = new Button();
            this.btnZoomDown = new Button();
            this.rdoHand = new RadioButton();
            this.pnlBody = new Panel();
            this.pnlScaleHorizon = new Panel();
            this.pnlScaleVertical = new Panel();
            this.iglIcon = new ImageList(this.components);
            this.pictureBox1 = new PictureBox();
            this.pnlTop.SuspendLayout();
            this.pnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = Color.WhiteSmoke;
            this.pnlTop.BorderStyle = BorderStyle.FixedSingle;
            this.pnlTop.Controls.Add(this.chkVLine);
            this.pnlTop.Controls.Add(this.panel1);
            this.pnlTop.Controls.Add(this.chkHLine);
            this.pnlTop.Controls.Add(this.pnlSplit1);
            this.pnlTop.Controls.Add(this.btnFit);
            this.pnlTop.Controls.Add(this.rdoDelete);
            this.pnlTop.Controls.Add(this.rdoCheck);
            this.pnlTop.Controls.Add(this.btnZoomUp);
            this.pnlTop.Controls.Add(this.btnZoomDown);
            this.pnlTop.Controls.Add(this.rdoHand);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(956, 40);
            this.pnlTop.TabIndex = 0;
            // 
            // pnlSplit1
            // 
            this.pnlSplit1.Location = new System.Drawing.Point(153, 11);
            this.pnlSplit1.Name = "pnlSplit1";
            this.pnlSplit1.Size = new System.Drawing.Size(24,22);
            this.pnlSplit1.TabIndex = 11;
            this.pnlSplit1.Tag = "M4";
            // 
            // pnlBody
            // 
            this.pnlBody.AutoScroll = true;
            this.pnlBody.BackColor = Color.Gray;
            this.pnlBody.Controls.Add(this.pnlScaleHorizon);
            this.pnlBody.Controls.Add(this.pnlScaleVertical);
            this.pnlBody.Controls.Add(this.pictureBox1);
            this.pnlBody.Dock = DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 40);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(956, 603);
            this.pnlBody.TabIndex = 1;
            // 
            // pnlScaleHorizon
            // 
            this.pnlScaleHorizon.BackColor = Color.Tan;
            this.pnlScaleHorizon.BorderStyle = BorderStyle.FixedSingle;
            this.pnlScaleHorizon.Cursor = Cursors.SizeNS;
            this.pnlScaleHorizon.Location = new System.Drawing.Point(0, 5);
            this.pnlScaleHorizon.Name = "pnlScaleHorizon";
            this.pnlScaleHorizon.Size = new System.Drawing.Size(950, 4);
            this.pnlScaleHorizon.TabIndex = 1;
            this.pnlScaleHorizon.MouseDown += new MouseEventHandler(this.pnlSceelHorizon_MouseDown);
            this.pnlScaleHorizon.MouseMove += new MouseEventHandler(this.pnlSceelHorizon_MouseMove);
            this.pnlScaleHorizon.MouseUp += new MouseEventHandler(this.pnlSceelHorizon_MouseUp);
            // 
            // pnlScaleVertical
            // 
            this.pnlScaleVertical.BackColor = Color.Tan;
            this.pnlScaleVertical.BorderStyle = BorderStyle.FixedSingle;
            this.pnlScaleVertical.Cursor = Cursors.SizeWE;
            this.pnlScaleVertical.Location = new System.Drawing.Point(5, 0);
            this.pnlScaleVertical.Name = "pnlScaleVertical";
            this.pnlScaleVertical.Size = new System.Drawing.Size(4, 443);
            this.pnlScaleVertical.TabIndex = 2;
            this.pnlScaleVertical.MouseDown += new MouseEventHandler(this.pnlSceelHorizon_MouseDown);
            this.pnlScaleVertical.MouseMove += new MouseEventHandler(this.pnlSceelHorizon_MouseMove);
            this.pnlScaleVertical.MouseUp += new MouseEventHandler(this.pnlSceelHorizon_MouseUp); 
            // 
            // iglIcon
            // 
            this.iglIcon.ColorDepth = ColorDepth.Depth8Bit;
            this.iglIcon.ImageSize = new Size(16, 16);
            this.iglIcon.TransparentColor = Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(443, 11);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(24, 22);
            this.panel1.TabIndex = 13;
            this.panel1.Tag = "M8";
            //
            // pictureBox1
            //
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.pictureBox1.Location = new System.Drawing.Point(235, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(471, 427);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // chkVLine
            // 
            this.chkVLine.Appearance = Appearance.Button;
            this.chkVLine.BackgroundImage = Resources.checkVLine;
            this.chkVLine.BackgroundImageLayout = ImageLayout.Stretch;
            this.chkVLine.Location = new System.Drawing.Point(526, 2);
            this.chkVLine.Name = "chkVLine";
            this.chkVLine.Size = new System.Drawing.Size(34, 34);
            this.chkVLine.TabIndex = 14;
            this.chkVLine.Tag = "M10";
            this.chkVLine.UseVisualStyleBackColor = true;
            // 
            // chkHLine
            // 
            this.chkHLine.Appearance = Appearance.Button;
            this.chkHLine.BackgroundImage = Resources.checkULine;
            this.chkHLine.BackgroundImageLayout = ImageLayout.Stretch;
            this.chkHLine.Location = new System.Drawing.Point(486, 2);
            this.chkHLine.Name = "chkHLine";
            this.chkHLine.Size = new System.Drawing.Size(34, 34);
            this.chkHLine.TabIndex = 12;
            this.chkHLine.Tag = "M9";
            this.chkHLine.UseVisualStyleBackColor = true;
            // 
            // btnFit
            // 
            this.btnFit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFit.BackgroundImage")));
            this.btnFit.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnFit.Location = new System.Drawing.Point(353, 2);
            this.btnFit.Name = "btnFit";
            this.btnFit.Size = new System.Drawing.Size(34, 34);
            this.btnFit.TabIndex = 10;
            this.btnFit.TabStop = false;
            this.btnFit.Tag = "M6";
            this.btnFit.UseVisualStyleBackColor = true;
            this.btnFit.Click += new EventHandler(this.btnFit_Click);
            // 
            // rdoDelete
            // 
            this.rdoDelete.Appearance = Appearance.Button;
            this.rdoDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdoDelete.BackgroundImage")));
            this.rdoDelete.BackgroundImageLayout = ImageLayout.Stretch;
            this.rdoDelete.Location = new System.Drawing.Point(82, 2);
            this.rdoDelete.Name = "rdoDelete";
            this.rdoDelete.Size = new System.Drawing.Size(34, 34);
            this.rdoDelete.TabIndex = 9;
            this.rdoDelete.Tag = "M3";
            this.rdoDelete.TextAlign = ContentAlignment.MiddleCenter;
            this.rdoDelete.UseVisualStyleBackColor = true;
            this.rdoDelete.CheckedChanged += new EventHandler(this.rdoZoom_CheckedChanged);
            // 
            // rdoCheck
            // 
            this.rdoCheck.Appearance = Appearance.Button;
            this.rdoCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdoCheck.BackgroundImage")));
            this.rdoCheck.BackgroundImageLayout = ImageLayout.Stretch;
            this.rdoCheck.Location = new System.Drawing.Point(42, 2);
            this.rdoCheck.Name = "rdoCheck";
            this.rdoCheck.Size = new System.Drawing.Size(34, 34);
            this.rdoCheck.TabIndex = 7;
            this.rdoCheck.Tag = "M2";
            this.rdoCheck.TextAlign = ContentAlignment.MiddleCenter;
            this.rdoCheck.UseVisualStyleBackColor = true;
            this.rdoCheck.CheckedChanged += new EventHandler(this.rdoZoom_CheckedChanged);
            // 
            // btnZoomUp
            // 
            this.btnZoomUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnZoomUp.BackgroundImage")));
            this.btnZoomUp.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnZoomUp.Location = new System.Drawing.Point(393, 2);
            this.btnZoomUp.Name = "btnZoomUp";
            this.btnZoomUp.Size = new System.Drawing.Size(34, 34);
            this.btnZoomUp.TabIndex = 6;
            this.btnZoomUp.TabStop = false;
            this.btnZoomUp.Tag = "M7";
            this.btnZoomUp.UseVisualStyleBackColor = true;
            this.btnZoomUp.Click += new EventHandler(this.btnZoomUp_Click);
            // 
            // btnZoomDown
            // 
            this.btnZoomDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnZoomDown.BackgroundImage")));
            this.btnZoomDown.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnZoomDown.Location = new System.Drawing.Point(313, 2);
            this.btnZoomDown.Name = "btnZoomDown";
            this.btnZoomDown.Size = new System.Drawing.Size(34, 34);
            this.btnZoomDown.TabIndex = 5;
            this.btnZoomDown.TabStop = false;
            this.btnZoomDown.Tag = "M5";
            this.btnZoomDown.UseVisualStyleBackColor = true;
            this.btnZoomDown.Click += new EventHandler(this.btnZoomUp_Click);
            // 
            // rdoHand
            // 
            this.rdoHand.Appearance = Appearance.Button;
            this.rdoHand.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdoHand.BackgroundImage")));
            this.rdoHand.BackgroundImageLayout = ImageLayout.Stretch;
            this.rdoHand.Checked = true;
            this.rdoHand.Location = new System.Drawing.Point(2, 2);
            this.rdoHand.Name = "rdoHand";
            this.rdoHand.Size = new System.Drawing.Size(34, 34);
            this.rdoHand.TabIndex = 3;
            this.rdoHand.TabStop = true;
            this.rdoHand.Tag = "M1";
            this.rdoHand.TextAlign = ContentAlignment.MiddleCenter;
            this.rdoHand.UseVisualStyleBackColor = true;
            this.rdoHand.CheckedChanged += new EventHandler(this.rdoZoom_CheckedChanged);
            // 
            // DrawKit2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlTop);
            this.Name = "clsDrawKit2";
            this.Size = new System.Drawing.Size(956, 643);
            this.Load += new EventHandler(this.clsDrawKit2_Load);
            this.Resize += new EventHandler(this.clsDrawKit2_Resize);
            this.pnlTop.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
