/*
 * Handles mouse input on the drawing canvas pbMainImage for whichever sheet cPB points to: the
 * front (pbImage with _lstDrawData, selItem, _bmp) or the back (pbBackImage with the _back
 * fields). MouseDown decides what a press starts: a zoom menu, a hand pan, a Shift toggle of the
 * selection, a group move, a new shape, a single-item drag or a rubber-band selection. MouseMove
 * carries that action out or, with no drag active, sets the hover cursor and resize handle.
 * MouseUp completes the action by normalising, validating or selecting items and redrawing. The
 * three handlers share state through fields: MouseMode, isMouseDrag, _Selectedno (one selected
 * index, -1 for none), the selItem lists for multi-selection, _pos in client pixels, and mDown/mUp
 * in millimetres converted with PointToPixel and ToMM using _scale and _dpi. The cursor shape is
 * itself part of that state: SizeAll means a group move, and the resize cursors or Cross mean a
 * resize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MireRia.Common;
using System.IO;
using System.Drawing;
using System.Reflection;

namespace MireRia
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// 描画イメージ上のマウスクリックイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pbMainImage_MouseDown(object sender, MouseEventArgs e)
		{
			// Any exception thrown below, including an out-of-range index on the item lists, ends
			// the handler and is shown as an error dialog; fields changed before the throw keep
			// their new values.
			try
			{
				//テキスト入力を考慮してフォーカスをpbMainImageに入れておく。
				// This comes before the selection changes, so that the Leave of a property box
				// still being typed in writes its value onto the item it was typed for.
				pbMainImage.Focus();

				List<pDrawItem> lstDrawData;
				List<int> lstSelItem = new List<int>();
				Bitmap bmp;
				bool isFront = true;

				// cPB chooses the front or back sheet. The locals below take that sheet's list,
				// selection and bitmap, so every later read and write goes to the chosen sheet.
				if (cPB.Equals(pbImage))
				{
					// cPB is reassigned to the value it already holds here; only the else branch
					// changes it, turning any value other than pbImage into pbBackImage.
					cPB = pbImage;
					lstDrawData = _lstDrawData;
					lstSelItem = selItem;
					bmp = _bmp;
				}
				else
				{
					cPB = pbBackImage;
					lstDrawData = _lstDrawData_back;
					lstSelItem = selItem_back;
					bmp = _bmp_back;
					isFront = false;
				}

				// In zoom modes a press selects nothing; the right button opens the ctmZoom menu
				// at the screen cursor position, and the zoom itself is applied on the left
				// button's MouseUp.
				if (MouseMode == MousePattern.zoomIn || MouseMode == MousePattern.zoomOut)
				{
					if (e.Button == MouseButtons.Right)
					{
						ctmZoom.Show(Cursor.Position);
					}

					return;
				}

				if (MouseMode == MousePattern.Hand)
				{
					// Hand mode starts a pan: the cursor is built from the embedded icon resource,
					// isMouseDrag is raised so MouseMove scrolls, and _pos keeps the start point
					// in client pixels for the first delta.
					System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
					System.IO.Stream myStream = myAssembly.GetManifestResourceStream("MireRia.CursorHand.ico");
					Cursor myCursor = new Cursor(new Icon(myStream).Handle);
					pbMainImage.Cursor = myCursor;

					isMouseDrag = true;
					_pos = new Point(pbMainImage.PointToClient(Cursor.Position).X, pbMainImage.PointToClient(Cursor.Position).Y);
					return;
				}

				#region Shiftが押されていた場合
				// The align buttons are disabled on every press that reaches this point and are
				// re-enabled only where a multi-item selection is shown: in the Shift branch
				// below, in the group move in MouseMove and in the rubber band in MouseUp.
				btnLeft.Enabled = false;
				btnCenter.Enabled = false;
				btnRight.Enabled = false;
				// ModifierKeys must equal Shift exactly, so Shift held together with Ctrl or Alt
				// falls through to normal click handling.
				if (Control.ModifierKeys.Equals(Keys.Shift))
				{
					// Each item is hit-tested against the click; passing the same point as both
					// corners of the range makes isSelectRangeItem a point test.
					for (int i = 0; i < lstDrawData.Count; i++)
					{
						bool isDel = false;
						RectangleF rectDraw = new RectangleF(lstDrawData[i].PosX, lstDrawData[i].PosY, lstDrawData[i].Width, lstDrawData[i].Height);

						//選択図形に追加する
						float selW = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.X, _scale, _dpi, _dpi), _dpi), 1);
						float selH = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.Y, _scale, _dpi, _dpi), _dpi), 1); 

						if (isSelectRangeItem(lstDrawData[i], new PointF(selW, selH), new PointF(selW, selH)))
						{
							// Clicking the single selected item again deselects it instead of
							// adding it to the list.
							if (i == _Selectedno)
							{
								_Selectedno = -1;
							}else
							{ 

							//Shiftキー押されていた場合
							for (int j = 0; j < lstSelItem.Count; j++)
							{
								if (lstSelItem[j] == i)
								{
									lstSelItem.RemoveAt(j);
									isDel = true;
									break;
								}
							}

							// An index that was already in the list has just been removed, so a
							// Shift-click toggles it; a new index is added only when the item's
							// Lock is below 1, so locked items cannot join this way.
							if (!isDel)
							{
								//ロックがかかってなかったら
								if (lstDrawData[i].Lock < 1)
								{
									lstSelItem.Add(i);
								}
							}
							}
						}

						//選択し直したものが1つだけだった場合()
						if (lstSelItem.Count > 0)
						{
							// Once the list holds anything, a pending single selection is folded
							// into it, so single and multi selection never coexist. Example: with
							// _Selectedno 2, a Shift-click on item 5 gives the list [5], then [5,
							// 2], and _Selectedno becomes -1.
							if (_Selectedno > -1)
							{
								lstSelItem.Add(_Selectedno);
								_Selectedno = -1;
							}
						}

						// The reverse also holds: a list of exactly one index is moved back into
						// _Selectedno and emptied. Example: a Shift-click on item 2 with the list
						// [5, 2] removes 2, leaving item 5 as the single selection.
						if (lstSelItem.Count == 1)
						{
							_Selectedno = lstSelItem[0];
							lstSelItem.Clear();
						}

					}

					//線を太くして選択中だということをわからせる
					bmp = _draw.DrawItemsRect(lstDrawData, lstSelItem, _dpi, _scale, isFront, false);
					// lstSelItem is the sheet's own selItem or selItem_back list, so the toggles
					// made above persist into MouseMove and MouseUp.
					pbMainImage.Image = bmp;
					pbMainImage.Refresh();

					if (lstSelItem.Count > 1)
					{
						btnLeft.Enabled = true;
						btnCenter.Enabled = true;
						btnRight.Enabled = true;
					}
					return;
				}
				#endregion

				#region Cursorが移動中だった場合
				// MouseMove sets SizeAll only while the pointer hovers inside the bounding box of
				// a multi-item selection. This press just records mDown in millimetres and keeps
				// the selection, and MouseMove then shifts the whole group by the distance from
				// mDown.
				if (pbMainImage.Cursor.Equals(Cursors.SizeAll))
				{
					mDown.X = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.X, _scale, _dpi, _dpi), _dpi), 1);
					mDown.Y = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.Y, _scale, _dpi, _dpi), _dpi), 1);
					return;
				}
				#endregion

				// Any other press discards both sheets' multi-selections before deciding what the
				// click selects.
				selItem.Clear();
				selItem_back.Clear();


				//クリック時の座標
				Point ppos = pbMainImage.PointToClient(Cursor.Position);
				// _pos holds the press point in client pixels; MouseMove takes its move deltas
				// from it.
				_pos = new Point(ppos.X, ppos.Y);

				//直前に選択していたオブジェクトをメモ
				int befNo = _Selectedno;

				// _Selectedno stays cleared while a new item is added, and is restored from befNo
				// in the select branch.
				_Selectedno = -1;

				//新規に追加する場合
				if (_isAddItem)
				{
					//新しいオブジェクト番号
					int cNo = lstDrawData == null ? 0 : lstDrawData.Count;

					//描画オブジェクトの初期値
					//線色
					Color lColor = Color.FromArgb(255, 0, 0, 0);
					//面色
					Color fColor = Color.FromArgb(0, 255, 255, 255);
					//初期テキストサイズ
					int TextSize = UtilNum.StrToInt(UtilConfig.GetAppConfig("DefaultFontSize"));
					//線幅
					int LineSize = UtilNum.StrToInt(UtilConfig.GetAppConfig("DefaultLineSize"));
					//テキスト初期値
					string defStr = UtilConfig.GetAppConfig("DefaultText");
					//クリック位置の矩形レンジ
					RectangleF cRect = new RectangleF(UtilNum.PointToPixel(ppos.X, _scale, _dpi, _dpi), UtilNum.PointToPixel(ppos.Y, _scale, _dpi, _dpi),
					UtilNum.PointToPixel(10, _scale, _dpi, _dpi), UtilNum.PointToPixel(10, _scale, _dpi, _dpi));

					#region 図形種類に応じた初期設定
					//描画データセット
					switch (_AddType)
					{
						// Only these seven types create an item. Shapes get the configured default
						// line width and an empty string, while text gets the default font size
						// and the default text. For any other _AddType nothing is added.
						case DrawType.line: //直線
						case DrawType.circle: //円・楕円
						case DrawType.rect: //矩形
						case DrawType.roundRect: //丸矩形
						case DrawType.triangle: //三角形
						case DrawType.trapezoid: //台形
							SetDrawItem(_AddType, cRect, lColor, fColor, LineSize, "", cNo);
							break;
						case DrawType.text: //テキスト
							SetDrawItem(_AddType, cRect, lColor, fColor, TextSize, defStr, cNo);
							break;
					}

					//サイズ変更
					pbMainImage.Cursor = Cursors.Cross;
					// Cross together with isMouseDrag makes MouseMove send every drag to
					// SetResize, so the new item grows from the press point while the button is
					// held.
					isMouseDrag = true;
					//新しく表示する座標格納
					lstDrawData[_Selectedno].PosX = UtilNum.ConvF(Math.Round(UtilNum.ToMM(UtilNum.PointToPixel(ppos.X, _scale, _dpi, _dpi), _dpi), 1), 1);
					lstDrawData[_Selectedno].PosY = UtilNum.ConvF(Math.Round(UtilNum.ToMM(UtilNum.PointToPixel(ppos.Y, _scale, _dpi, _dpi), _dpi), 1), 1);
					#endregion

					//マウスモードによって変更
					MouseMode = MousePattern.Add;
					//描画モードをサイズ変更に変更
					_resizePattern = ResizePattern.DownRight;
				}
				else //未登録の偽瀬有の場合はオブジェクトを検索
				{
					// Restores the index saved before the reset, so the tests below work on the
					// previous selection.
					_Selectedno = befNo;
					MouseMode = MousePattern.Select;

					//クリックした図形を探す
					PointF ClickPos = new PointF(UtilNum.ConvF(Math.Round(UtilNum.ToMM(UtilNum.PointToPixel(ppos.X, _scale, _dpi, _dpi), _dpi), 1), 1),
						UtilNum.ConvF(Math.Round(UtilNum.ToMM(UtilNum.PointToPixel(ppos.Y, _scale, _dpi, _dpi), _dpi), 1), 1));

					// With nothing selected before, SetSelectItemNo searches at the click point.
					// With an item already selected, a click inside it keeps it, and a click
					// outside clears it without picking another item.
					if (_Selectedno < 0)
					{
						SetSelectItemNo(ppos, lstDrawData, _Selectedno, false);
					}
					else
					{
						//前に選択していたオブジェクトをほじ
						pDrawItem item = lstDrawData[_Selectedno];

						//クリックしたオブジェクトが範囲内じゃなかったらはずす
						if (!isSelectRangeItem(item, ClickPos, ClickPos))
						{
							_Selectedno = -1;
							isMouseDrag = false;
						}
					}

					// An item still selected at this point means the press starts a drag, which
					// MouseMove turns into a move or a resize depending on the hover cursor.
					if (_Selectedno >= 0) isMouseDrag = true;
				}

				if (e.Button.Equals(MouseButtons.Right))
				{
					if (_Selectedno > -1)
					{
						if (lstDrawData[_Selectedno].dType.Equals(DrawType.text))
						{
						}
					}
				}

				// A press that selected nothing begins a rubber band: objSel marks it, and mDown
				// stores its start corner in millimetres for MouseUp.
				if (!isMouseDrag)
				{
					//オブジェクトが選択されていない場合
					objSel = true;
					mDown.X = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.X, _scale, _dpi, _dpi), _dpi), 1);
					mDown.Y = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.Y, _scale, _dpi, _dpi), _dpi), 1);
				}
			}
			catch (Exception ex)
			{
				UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
			}
		}

		/// <summary>
		/// 図形の拡大縮小・移動処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pbMainImage_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				//カーソルの座標をmmで表示
				StringBuilder sb = new StringBuilder();
				// The readout shows unrounded millimetre values and is updated on every move,
				// including in zoom and hand modes.
				sb.Append("Ｘ：");
				sb.Append(UtilNum.ToMM(UtilNum.PointToPixel(e.X, _scale, _dpi, _dpi), _dpi).ToString());
				sb.Append("　Ｙ：");
				sb.Append(UtilNum.ToMM(UtilNum.PointToPixel(e.Y, _scale, _dpi, _dpi), _dpi).ToString());
				txtMousePos.Text = sb.ToString();

				if (MouseMode == MousePattern.zoomIn || MouseMode == MousePattern.zoomOut)
				{
					return;
				}

				if (MouseMode == MousePattern.Hand)
				{
					// Panning happens only between a Hand press and its release; plain hovering in
					// Hand mode just returns.
					if (isMouseDrag)
					{
						int posX = 0;
						int posY = 0;

						// When the canvas is wider than panel2, the pan scrolls the panel.
						// AutoScrollPosition reads back negative offsets but is set with positive
						// ones, hence the sign flip. Example: a read X of -100 and a cursor moving
						// from 50 to 40 give 100 + 10 = 110, scrolling 10 pixels further right.
						if (pbMainImage.Width > panel2.Width)
						{
							posX = -panel2.AutoScrollPosition.X + (_pos.X - e.X);
						}
						else
						{
							// When the canvas fits inside the panel it cannot scroll, so the
							// picture box itself is moved by the cursor delta.
							pbMainImage.Left += -(_pos.X - e.X);
							posX = panel2.AutoScrollPosition.X;
						}

						if (pbMainImage.Height > panel2.Height)
						{
							posY = -panel2.AutoScrollPosition.Y + (_pos.Y - e.Y);
						}
						else
						{
							pbMainImage.Top += -(_pos.Y - e.Y);
							posY = panel2.AutoScrollPosition.Y; ;
						}

						panel2.AutoScrollPosition = new Point(posX, posY);
						// Moving the control shifts its client coordinates, so the reference point
						// is read again from the screen cursor instead of being taken from e.
						_pos = pbMainImage.PointToClient(Cursor.Position);
					}
					return;
				}


				// Every ordinary move sets Move, even with no button held; MouseUp passes whether
				// the mode is Move on to SetSelectItemNo.
				MouseMode = MousePattern.Move;

				List<pDrawItem> lstDrawData;
				List<int> lstSelItem = new List<int>();
				Bitmap bmp;
				bool isFront = true;

				if (cPB.Equals(pbImage))
				{
					lstDrawData = _lstDrawData;
					bmp = _bmp;
					lstSelItem = selItem;
				}
				else
				{
					lstDrawData = _lstDrawData_back;
					lstSelItem = selItem_back;
					bmp = _bmp_back;
					isFront = false;
				}



				Point dPoint = pbMainImage.PointToClient(Cursor.Position);

				//移動中だったら
				if (pbMainImage.Cursor.Equals(Cursors.SizeAll) && e.Button.Equals(MouseButtons.Left))
				{
					PointF lt = new PointF();
					PointF rb = new PointF();
					PointF cPoint = new PointF();
					// The current pointer in millimetres; the shift applied below is its distance
					// from mDown.
					cPoint.X = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.X, _scale, _dpi, _dpi), _dpi), 1);
					cPoint.Y = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.Y, _scale, _dpi, _dpi), _dpi), 1);

					if (cPB.Equals(pbImage))
					{
						lstSelItem = selItem;
					}
					else
					{
						lstSelItem = selItem_back;
					}

					for (int j = 0; j < lstSelItem.Count; j++)
					{
						pDrawItem chgItem = lstDrawData[lstSelItem[j]];

						if (j==0)
						{  //i=0の時初期化の意味だけ
							lt.X = chgItem.PosX;
							lt.Y = chgItem.PosY;
							rb.X = chgItem.PosX + chgItem.Width;
							rb.Y = chgItem.PosY + chgItem.Height;
						}
						
						if (lt.X > chgItem.PosX)
						{
							lt.X = chgItem.PosX;
						}
						if (lt.Y > chgItem.PosY)
						{

							lt.Y = chgItem.PosY;
						}
						if (rb.X < chgItem.PosX + chgItem.Width)
						{
							rb.X = chgItem.PosX + chgItem.Width;
						}
						if (rb.Y < chgItem.PosY + chgItem.Height)
						{
							rb.Y = chgItem.PosY + chgItem.Height;
						}
					}

					// Every selected item is shifted by the same delta. Lines also shift Width and
					// Height, because for lines these fields hold the end point's coordinates
					// rather than a size. Example: mDown.X 10.0 and cPoint.X 12.5 move each item
					// 2.5 mm to the right.
					for (int k = 0; k < lstSelItem.Count; k++)
					{
						//データ自体を書き換える
						pDrawItem chgItem = lstDrawData[lstSelItem[k]];
						chgItem.PosX = chgItem.PosX + (cPoint.X - mDown.X);
						chgItem.PosY = chgItem.PosY + (cPoint.Y - mDown.Y);
						if (chgItem.dType.Equals(DrawType.line))
						{
							chgItem.Width = chgItem.Width + (cPoint.X - mDown.X);
							chgItem.Height = chgItem.Height + (cPoint.Y - mDown.Y);
						}
					}

					//選択図形のみ外枠表示
					bmp = _draw.DrawItemsRect(lstDrawData, lstSelItem, _dpi, _scale, isFront, false);
					pbMainImage.Image = bmp;
					pbMainImage.Refresh();

					// mDown moves up to the current point, so each event applies only the delta
					// since the previous one.
					mDown = cPoint;

					btnLeft.Enabled = true;
					btnCenter.Enabled = true;
					btnRight.Enabled = true;
					return;
				}

				//リサイズ判定
				if (isMouseDrag && _Selectedno > -1)
				{
					//移動座標が同じだったら終了
					if (dPoint == _pos) return;

					// The hover cursor chosen in the branch below, or Cross for a new item,
					// selects resize over move; SetResize gets the pointer in client pixels, and
					// the edge or corner to drag was stored in _resizePattern when that cursor was
					// chosen.
					if (pbMainImage.Cursor == Cursors.SizeNWSE ||
						pbMainImage.Cursor == Cursors.SizeNESW ||
						pbMainImage.Cursor == Cursors.SizeNS ||
						pbMainImage.Cursor == Cursors.SizeWE ||
						pbMainImage.Cursor == Cursors.Cross) //カーソルがサイズ指定中だったら
					{
						//サイズ変更処理
						SetResize(dPoint, lstDrawData);
					}
					else
					{
						//オブジェクト移動処理
						float cX = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(UtilNum.ConvI(dPoint.X - _pos.X, 0), _scale, _dpi, _dpi), _dpi), 1);
						float cY = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(UtilNum.ConvI(dPoint.Y - _pos.Y, 0), _scale, _dpi, _dpi), _dpi), 1);

						if (lstDrawData[_Selectedno].dType.Equals(DrawType.line))
						{
							//Ｘ・Ｙが少数になることがあるのでそれを小数点第2位以下四捨五入
							lstDrawData[_Selectedno].Width = UtilNum.ConvF(Math.Round(UtilNum.ConvD(lstDrawData[_Selectedno].Width + cX, 1), 1), 1);
							lstDrawData[_Selectedno].Height = UtilNum.ConvF(Math.Round(UtilNum.ConvD(lstDrawData[_Selectedno].Height + cY, 1), 1), 1);
						}
						lstDrawData[_Selectedno].PosX = UtilNum.ConvF(Math.Round(UtilNum.ConvD(lstDrawData[_Selectedno].PosX + cX, 1), 1), 1);
						lstDrawData[_Selectedno].PosY = UtilNum.ConvF(Math.Round(UtilNum.ConvD(lstDrawData[_Selectedno].PosY + cY, 1), 1), 1);
					}

					//テキストボックスに値をセットする
					SetTextbox(lstDrawData[_Selectedno]);

					//ビットマップ用意
					SetImages(cPB, lstDrawData, _Selectedno, true);
				}
				else
				{
					// With no drag in progress, hovering over the single selected item picks the
					// cursor and the resize handle that the next press will use.
					if (_Selectedno >= 0)
					{
						//マウスポインタ取得
						Cursor sCur = Cursors.Default;

						pDrawItem tmpDraw = lstDrawData[_Selectedno];
						// sa is the hit tolerance in millimetres, so each handle reacts within 3
						// mm on either side, a 6 mm band.
						int sa = 3;

						// The hover cursor is left unchanged while a new item is being added.
						if (!_isAddItem)
						{
							float cX = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(UtilNum.ConvI(dPoint.X, 0), _scale, _dpi, _dpi), _dpi), 1);
							float cY = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(UtilNum.ConvI(dPoint.Y, 0), _scale, _dpi, _dpi), _dpi), 1); 
						
							//線の長さを変更する判定
							if (tmpDraw.dType.Equals(DrawType.line))
							{
								// A line has only two handles, its start at (PosX, PosY) and its
								// end at (Width, Height); anywhere else inside the box spanned by
								// those two points the cursor becomes Hand.
								if (tmpDraw.PosX - sa < cX && tmpDraw.PosX + sa > cX && tmpDraw.PosY - sa < cY && tmpDraw.PosY + sa > cY)
								{ 
									_resizePattern = ResizePattern.UpLeft;
									sCur = Cursors.SizeNWSE;
								}
								else if (tmpDraw.Width - sa < cX && tmpDraw.Width + sa > cX && tmpDraw.Height - sa < cY && tmpDraw.Height + sa > cY)
								{ 
									_resizePattern = ResizePattern.DownRight;
									sCur = Cursors.SizeNWSE;
								}
								else if (Math.Min(tmpDraw.PosX, tmpDraw.Width) <= cX && Math.Min(tmpDraw.PosY, tmpDraw.Height) <= cY && Math.Max(tmpDraw.PosX, tmpDraw.Width) >= cX && Math.Max(tmpDraw.PosY, tmpDraw.Height) >= cY)
								{
									sCur = Cursors.Hand;
								}
							}
							else
							{
								//大きさを変更する判定
								if (tmpDraw.PosX - sa < cX && tmpDraw.PosX + sa > cX && tmpDraw.PosY - sa < cY && tmpDraw.PosY + sa > cY)
								{ 
									// The tests run corners first, then edges, then the interior,
									// so near a corner the diagonal cursor wins over the edge
									// cursors; each edge test also needs the pointer strictly
									// between the two adjoining edges. Example: PosX 20 and Width
									// 30 put the right edge at 50, so cX 48.5 falls in the 47 to
									// 53 band.
									_resizePattern = ResizePattern.UpLeft;
									sCur = Cursors.SizeNWSE;
								}
								else if (tmpDraw.PosX + tmpDraw.Width - sa < cX && tmpDraw.PosX + tmpDraw.Width + sa > cX && tmpDraw.PosY + tmpDraw.Height - sa < cY && tmpDraw.PosY + tmpDraw.Height + sa > cY)
								{
									_resizePattern = ResizePattern.DownRight;
									sCur = Cursors.SizeNWSE;
								}
								else if (tmpDraw.PosX + tmpDraw.Width - sa < cX && tmpDraw.PosX + tmpDraw.Width + sa > cX && tmpDraw.PosY - sa < cY && tmpDraw.PosY + sa > cY)
								{ 
									_resizePattern = ResizePattern.UpRight;
									sCur = Cursors.SizeNESW;
								}
								else if (tmpDraw.PosX - sa < cX && tmpDraw.PosX + sa > cX && tmpDraw.PosY + tmpDraw.Height - sa < cY && tmpDraw.PosY + tmpDraw.Height + sa > cY)
								{ 
									_resizePattern = ResizePattern.DownLeft;
									sCur = Cursors.SizeNESW;
								}
								else if (tmpDraw.PosX - sa < cX && tmpDraw.PosX + sa > cX && tmpDraw.PosY < cY && tmpDraw.PosY + tmpDraw.Height > cY)
								{
									sCur = Cursors.SizeWE;
									_resizePattern = ResizePattern.left;
								}
								else if (tmpDraw.PosX + tmpDraw.Width - sa < cX && tmpDraw.PosX + tmpDraw.Width + sa > cX && tmpDraw.PosY < cY && tmpDraw.PosY + tmpDraw.Height > cY)
								{
									sCur = Cursors.SizeWE;
									_resizePattern = ResizePattern.right;
								}
								else if (tmpDraw.PosY - sa < cY && tmpDraw.PosY + sa > cY && tmpDraw.PosX < cX && tmpDraw.PosX + tmpDraw.Width > cX)
								{
									sCur = Cursors.SizeNS;
									_resizePattern = ResizePattern.up;
								}
								else if (tmpDraw.PosY + tmpDraw.Height - sa < cY && tmpDraw.PosY + tmpDraw.Height + sa > cY && tmpDraw.PosX < cX && tmpDraw.PosX + tmpDraw.Width > cX)
								{
									sCur = Cursors.SizeNS;
									_resizePattern = ResizePattern.down;
								}
								else if (tmpDraw.PosX <= cX && tmpDraw.PosY <= cY && tmpDraw.PosX + tmpDraw.Width >= cX && tmpDraw.PosY + tmpDraw.Height >= cY)
								{
									sCur = Cursors.Hand;
								}
							}
							// A pointer that passes none of the tests leaves the Default cursor.
							pbMainImage.Cursor = sCur;
						}
					}else
					{
						// With several items selected, a pointer over their combined bounding box
						// shows SizeAll, the cursor MouseDown checks to begin a group move.
						if (lstSelItem.Count > 1) 
						{
							float cX = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(dPoint.X, _scale, _dpi, _dpi), _dpi), 1);
							float cY = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(dPoint.Y, _scale, _dpi, _dpi), _dpi), 1);
							
							PointF lt = new PointF(); 
							PointF rb = new PointF(); 
							if (lstDrawData[lstSelItem[0]].dType.Equals(DrawType.line))
							{
								// For a line, the box runs from the smaller to the larger of its
								// start and end coordinates.
								lt.X = lstDrawData[lstSelItem[0]].PosX < lstDrawData[lstSelItem[0]].Width ? lstDrawData[lstSelItem[0]].PosX : lstDrawData[lstSelItem[0]].Width;
								lt.Y = lstDrawData[lstSelItem[0]].PosY < lstDrawData[lstSelItem[0]].Height ? lstDrawData[lstSelItem[0]].PosY : lstDrawData[lstSelItem[0]].Height;
								rb.X = lstDrawData[lstSelItem[0]].PosX < lstDrawData[lstSelItem[0]].Width ? lstDrawData[lstSelItem[0]].Width : lstDrawData[lstSelItem[0]].PosX;
								rb.Y = lstDrawData[lstSelItem[0]].PosY < lstDrawData[lstSelItem[0]].Height ? lstDrawData[lstSelItem[0]].Height : lstDrawData[lstSelItem[0]].PosY;
							}
							else
							{
								lt.X = lstDrawData[lstSelItem[0]].PosX;
								lt.Y = lstDrawData[lstSelItem[0]].PosY;
								rb.X = lstDrawData[lstSelItem[0]].PosX + lstDrawData[lstSelItem[0]].Width;
								rb.Y = lstDrawData[lstSelItem[0]].PosY + lstDrawData[lstSelItem[0]].Height;
							}

							
							for (int i = 1; i < lstSelItem.Count; i++)
							{
								pDrawItem item = lstDrawData[lstSelItem[i]];

								RectangleF itemRect = new RectangleF(item.PosX, item.PosY, item.Width, item.Height);
								// For a line, the rectangle is rebuilt from its two points.
								// Example: start X 40 and end X 10 give X 10 and Width 30, and
								// start 10 with end 40 keeps X 10 and gives Width 40 - 10 = 30.
								if (item.dType.Equals(DrawType.line))
								{
									float sa = 0;
									if (item.PosX > item.Width)
									{
										itemRect.X = item.Width;
										itemRect.Width = item.PosX - item.Width;
									}
									else
									{
										itemRect.Width -= item.PosX;
									}

									if (item.PosY > item.Height)
									{
										itemRect.Y = item.Height;
										itemRect.Height = item.PosY - item.Height;
									}
									else
									{
										itemRect.Height -= item.PosY;
									}

								}

								if (lt.X > itemRect.X)
								{
									lt.X = itemRect.X;
								}
								if (rb.X < itemRect.X + itemRect.Width)
								{
									rb.X = itemRect.X + itemRect.Width;
								}
								if (lt.Y > itemRect.Y)
								{

									lt.Y = itemRect.Y;
								}
								if (rb.Y < itemRect.Y + itemRect.Height)
								{
									rb.Y = itemRect.Y + itemRect.Height;
								}
							}
							// Subtracting lt from rb gives the box size, and the box is tested
							// against the pointer in millimetres.
							RectangleF rf = new RectangleF(lt.X,lt.Y,rb.X-lt.X,rb.Y-lt.Y);
							if (rf.Contains(cX, cY))
							{
								pbMainImage.Cursor = Cursors.SizeAll;
							}else
							{
								pbMainImage.Cursor = Cursors.Default;
							}
						}
					}
				}
				// Storing this point makes the next event's move delta start here; the group move
				// returns before this line and works from mDown instead.
				_pos = dPoint;
			}
			catch (Exception ex)
			{
				UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
			}
		}

		/// <summary>
		/// 描画イメージ上マウスボタンを離したイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pbMainImage_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				// lstSelItem starts as a new empty list, not the sheet's selection; only the
				// rubber band fills it and then makes it the sheet's selection.
				List<pDrawItem> lstDrawData;
				Bitmap bmp;
				List<int> lstSelItem=new List<int>();
				bool isFront = true;

				if (cPB.Equals(pbImage))
				{
					lstDrawData = _lstDrawData;
					bmp = _bmp;
				}
				else
				{
					lstDrawData = _lstDrawData_back;
					bmp = _bmp_back;
					isFront = false;
				}

				if (MouseMode == MousePattern.zoomIn || MouseMode == MousePattern.zoomOut)
				{
					// The zoom is applied on left-button release; a right-button press has already
					// opened the menu.
					if (e.Button == MouseButtons.Left)
					{
						Zoom_Click(MouseMode);
					}
					return;
				}
				else if (MouseMode == MousePattern.Hand)
				{
					// Ending a pan swaps in the second embedded hand icon and stops the drag.
					System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
					System.IO.Stream myStream = myAssembly.GetManifestResourceStream("MireRia.CursorHand2.ico");
					Cursor myCursor = new Cursor(new Icon(myStream).Handle);
					pbMainImage.Cursor = myCursor;

					isMouseDrag = false;
					return;
				}

				//ソートかける
				lstDrawData.Sort(new Comparison<pDrawItem>(SortDrawItem));

				// When a selection existed at the previous release, SetSelectItemNo checks the
				// release point again and is told whether the pointer moved; otherwise the current
				// selection is only remembered in _befSelectNo.
				if (_befSelectNo > -1)
				{
					SetSelectItemNo(new Point(e.X, e.Y), lstDrawData, _Selectedno, MouseMode.Equals(MousePattern.Move));
				}
				else
				{
					_befSelectNo = _Selectedno;
				}

				if (_Selectedno >= 0)
				{
					//マイナスだったら値をプラスに直す
					if (lstDrawData[_Selectedno].Width < 0 && !lstDrawData[_Selectedno].dType.Equals(DrawType.line))
					{
						// A drag past the opposite edge leaves a negative size, and this flips it
						// back. Example: PosX 50 with Width -20 becomes PosX 30 with Width 20.
						// Lines are left alone because their Width and Height are end coordinates.
						lstDrawData[_Selectedno].PosX = lstDrawData[_Selectedno].PosX + lstDrawData[_Selectedno].Width;
						lstDrawData[_Selectedno].Width = Math.Abs(lstDrawData[_Selectedno].Width);
					}
					if (lstDrawData[_Selectedno].Height < 0 && !lstDrawData[_Selectedno].dType.Equals(DrawType.line))
					{
						lstDrawData[_Selectedno].PosY = lstDrawData[_Selectedno].PosY + lstDrawData[_Selectedno].Height;
						lstDrawData[_Selectedno].Height = Math.Abs(lstDrawData[_Selectedno].Height);
					}

					//図形を追加した場合の処理
					if (_isAddItem && _AddType != DrawType.line)
					{
						//図形がちゃんと登録されているか確認する
						if (_AddType.Equals(DrawType.text))
						{//テキストだったらレンジを再セットする
							// A new text item has its range recomputed by SetTextRange instead of
							// going through the size check.
							lstDrawData[_Selectedno] = SetTextRange(lstDrawData[_Selectedno]);
						}
						else
						{


							//描画範囲が制限値より小さかったら削除する。
							if (lstDrawData[_Selectedno].Width < UtilNum.ToFloat(UtilConfig.GetAppConfig("MinSize"), 0) || lstDrawData[_Selectedno].Height < UtilNum.ToFloat(UtilConfig.GetAppConfig("MinSize"), 0))
							{
								// A new shape narrower or shorter than the configured MinSize is
								// removed, the selection is cleared and the sheet is redrawn
								// without it.
								lstDrawData.RemoveAt(_Selectedno);
								_Selectedno = -1;
								SetImages(cPB, lstDrawData, -1, true);
								isMouseDrag = false;
								return;
							}
						}
					}
					else if (_isAddItem)
					{
						//線の場合
						//図形がちゃんと登録されているか確認する
						if (lstDrawData[_Selectedno].Width == 0 && lstDrawData[_Selectedno].Height == 0)
						{
							// A new line is removed only when its Width and Height are both
							// exactly zero.
							lstDrawData.RemoveAt(_Selectedno);
							_Selectedno = -1;
							SetImages(cPB, lstDrawData, -1, true);
							isMouseDrag = false;
							return;
						}
					}

					//テキストボックスに値をセットする
					if (_Selectedno >= 0) SetTextbox(lstDrawData[_Selectedno]);

					//ビットマップ用意
					SetImages(cPB, lstDrawData, _Selectedno, true);

					//オブジェクト追加状態をOFF
					_isAddItem = false;

					//ボタンの枠表示をＯＦＦにする
					ClearButton(pnlDrawItem.Controls);
					// Adding ends after one item: ClearButton resets the tool buttons, and the
					// select button is shown highlighted.
					btnSelectItem.Color1 = Color.Orange;
					btnSelectItem.Color2 = Color.Orange;
				}
				else
				{
					//描画イメージ上で選択したかオブジェクトを全部選択した場合
					if (objSel)
					{
						objSel = false;
						mUp.X = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.X, _scale, _dpi, _dpi), _dpi), 1);
						mUp.Y = UtilNum.ConvF(UtilNum.ToMM(UtilNum.PointToPixel(e.Y, _scale, _dpi, _dpi), _dpi), 1);
						// The rubber band's end corner, in millimetres, is clamped to the paper: 0
						// to paperWidthmm and 0 to paperHeightmm.
						if (mUp.X < 0) mUp.X = 0;
						if (mUp.X > paperWidthmm) mUp.X = paperWidthmm;
						if (mUp.Y < 0) mUp.Y = 0;
						if (mUp.Y > paperHeightmm) mUp.Y = paperHeightmm;

						PointF lTop = new PointF();
						PointF rDown = new PointF();
						lTop = mDown;
						rDown= mUp;
						//左クリックした座標とボタンを離した座標で複数選択するため
						if (mDown.X > mUp.X)
						{
							// The corners are ordered on each axis, so a band dragged up or to the
							// left works too. Example: mDown (40, 30) and mUp (10, 50) give lTop
							// (10, 30) and rDown (40, 50).
							lTop.X = mUp.X;
							rDown.X = mDown.X;
						}

						if (mDown.Y > mUp.Y)
						{
							lTop.Y = mUp.Y;
							rDown.Y = mDown.Y;
						}

						//選択範囲
						RectangleF selRect = new RectangleF(lTop.X, lTop.Y, rDown.X - lTop.X, rDown.Y - lTop.Y);

						ReverseRectangle(UtilNum.ConvI(selRect.X, 0), UtilNum.ConvI(selRect.Y, 0),
							UtilNum.ConvI(selRect.Width, 0), UtilNum.ConvI(selRect.Height, 0));

						for (int i = 0; i < lstDrawData.Count; i++)
						{
							pDrawItem item = lstDrawData[i];
							// Items with Lock above 0 are never picked by the band, matching the
							// Lock-below-1 rule for Shift-click.
							if (item.Lock > 0) continue;
							if (isSelectRangeItem(item, lTop, rDown))
							{
								lstSelItem.Add(i);
							}
						}

						//選択図形のみ外枠表示
						bmp = _draw.DrawItemsRect(lstDrawData, lstSelItem, _dpi, _scale, isFront, false);
						pbMainImage.Image = bmp;
						pbMainImage.Refresh();


						if(lstSelItem.Count == 1)
						{
							// A band that catches exactly one item makes it the single selection
							// and shows its values in the text boxes; catching none or several
							// clears the boxes.
							_Selectedno = lstSelItem[0];
							lstSelItem.Clear();
							SetTextbox(lstDrawData[_Selectedno]);
						}
						else
						{ 
						//_Selectedno複数選択の場合初期化
						SetTextbox(null);
						}
						if(cPB.Equals(pbImage))
						{
							// The sheet's selection field now refers to this list, replacing the
							// list cleared in MouseDown.
							selItem = lstSelItem;
						}else
						{
							selItem_back = lstSelItem;
						}

					}

					// Align, delete and lock are enabled only when more than one item is selected.
					if (lstSelItem.Count > 1)
					{
						btnLeft.Enabled = true;
						btnCenter.Enabled = true;
						btnRight.Enabled = true;
						btnDelete.Enabled = true;
						btnLock.Enabled = true;
					}

					// _befSelectNo records this release's selection for the check in the next
					// MouseUp.
					_befSelectNo = _Selectedno;

					// Clear-lock is offered whenever the sheet holds any item.
					if (lstDrawData.Count > 0)
					{
						btnClearLock.Enabled = true;
					}
					else 
					{ 
						btnClearLock.Enabled = false; 
					}
				}

				// A release that reaches this point ends the drag and leaves Select or None,
				// depending on whether a single item is selected.
				MouseMode = _Selectedno < 0 ? MousePattern.None : MousePattern.Select;
				isMouseDrag = false;
				
			}
			catch (Exception ex)
			{
				UtilMsg.ShowMessageDialog(ex.Message, UtilMsg.MsgType.Error);
			}
		}


		/// <summary>
		/// Colours whichever EasyPanel raised the event MistyRose while the pointer is over it; the
		/// leave handler below sets it back to DarkRed.
		/// </summary>
		private void easyPanel8_MouseEnter(object sender, EventArgs e)
		{
			(sender as EasyGrid.Controls.EasyPanel).Color5 = Color.MistyRose;
		}

		private void easyPanel8_MouseLeave(object sender, EventArgs e)
		{
			(sender as EasyGrid.Controls.EasyPanel).Color5 = Color.DarkRed;
		}
	}
}
