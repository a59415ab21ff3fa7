/*
 * Paints rows srow through erow of the grid's data area onto hdc, using the layout, colours and
 * data held in _gData. It selects a font, clips out any visible scroll bars and creates brushes
 * and pens. It then paints the background and, for each record, picks a row colour and applies
 * cursor or selection fills. Next it walks itemPoint to draw grid lines and cell content, chosen
 * by prefixes in the cell text or by the column's editMark. Per-cell tags come from
 * SearchTextExpand into dcTextDispControl. Icons and image files come from the IconHistory and
 * FileGraph caches, which background threads fill, so missing ones appear on a later repaint.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.Threading;
using System.Collections.Generic;
using EasyGrid.Model;
using EasyGrid.WindowsAPI;
using System.Drawing.Drawing2D;

namespace EasyGrid
{
  public partial class EasyGrid : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// データエリアの描画
    /// </summary>
    /// <param name="hdc">グリッドエリアのdc</param>
    /// <param name="hdcC">ドキュメントのdc</param>
    /// <param name="srow">描画開始行</param>
    /// <param name="erow">描画最終行</param>
    /// <param name="ActiveRow">アクティブな行</param>
    /// <param name="scrollPos">スクロール位置</param>
    private void lineDraw(IntPtr hdc, IntPtr hdcC, int srow, int erow, int ActiveRow,int scrollPos)
    {
      // This call and the CheckDebugLog("終了") call near the end bracket the drawing. The closing
      // one is reached only when nothing threw.
      CheckDebugLog("");
      // When GraphThreading is set and gDraw is false, the method leaves before any GDI object
      // exists. Nothing is painted and nothing needs releasing, because the try block has not been
      // entered yet.
      if (GraphThreading && !gDraw) return;
      IntPtr hRgn = IntPtr.Zero;
      IntPtr ftn = IntPtr.Zero;
      // ftn is the font handle used for text in the current column. Per-column fonts replace it
      // and restore it, and the finally block deletes whichever handle it holds at the end.
      ftn = WindowsAPI.Win32API.SetFont(hdc, (int)_gData.ft.Size, new StringBuilder(_gData.ft.FontFamily.Name), _gData.ft.Style);
      IntPtr m_BortFillBrush = IntPtr.Zero;
      IntPtr m_GridFillBrushO = IntPtr.Zero;//描画データの奇数列の色ブラシ
      IntPtr m_GridFillBrushE = IntPtr.Zero;//描画データの偶数列の色ブラシ
      IntPtr m_GridFillBrushR = IntPtr.Zero;//描画データの反転色の色ブラシ
      IntPtr m_GridFillBrushS = IntPtr.Zero;//選択行の色ブラシ
      IntPtr m_GridFillBrushW = IntPtr.Zero;//書き込み用の色ブラシ
      IntPtr m_GridFillBrushG = IntPtr.Zero;//書き込みディス化用の色ブラシ
      IntPtr m_GridFillBrushX = IntPtr.Zero;//書き込み中用の背景色ブラシ
      IntPtr solidPenRGB = IntPtr.Zero;//ペンの初期化 黒の線
      IntPtr linepen = IntPtr.Zero;//ペンの初期化 灰色の線
      IntPtr cupen = IntPtr.Zero;//カーソル線
      IntPtr  eupen = IntPtr.Zero;//書き込み線
      IntPtr sspen = IntPtr.Zero;//書き込み線
      // align keeps a column's own alignment while a #ALIGN tag overrides it for one cell. An
      // empty string means there is nothing to put back.
      string align   = "";
      // textInset is 1 after an edit box border has been drawn, so the text rectangle shrinks by
      // one pixel on each side.
      int textInset = 0;
      bool rowFilled = false;
      // loadGraph becomes true when a #ICON# cell names an image file that FileGraph has no key
      // for. After the row loop it starts the GraphicsLoad thread.
      bool loadGraph = false;

      try
      {
        // The clip rectangle is the whole control minus the scroll bars that are showing. With
        // Width 400 and a visible 17 pixel vertical bar, nothing right of x = 383 is painted.
        hRgn = WindowsAPI.Win32API.CreateRectRgn(0, 0, Width - (scrollBarVisible ? (vscrBar.Width) : 0), Height - (HscrollBarVisible ? (hscrBar.Height) : 0));
        WindowsAPI.Win32API.SelectClipRgn(hdc, hRgn);

        // shadeLevel is 100 unless DrawDisable is set, in which case DrawTransRate is used. It is
        // passed to ColorRef for the pens and for brushes made per row, not for the six base
        // brushes below.
        int shadeLevel = this._gData.DrawDisable ? DrawTransRate : 100;
        // width spans all columns. height is one record's height: each record occupies
        // columnsList.Count lines, so two lines of 20 pixels give 40. linetop below uses the same
        // multiplication.
        int width = _gData.columnsAllWidth;
        int height = _gData.columnsList.Count * _gData.lineHeight;
        //ブラシの初期化
        m_BortFillBrush = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(_gData.backColor));
        m_GridFillBrushO = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(_gData.gridBackColor1));
        m_GridFillBrushE = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(_gData.gridBackColor2));
        m_GridFillBrushW = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(Color.White));
        m_GridFillBrushX = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(Color.LightGray));
        m_GridFillBrushG = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(_gData.cellBackColorTextBox));

        //ペンの初期化
        solidPenRGB = WindowsAPI.Win32API.CreatePen(PS_SOLID, 1, WindowsAPI.Win32API.ColorRef(Color.Black, shadeLevel));
        linepen = WindowsAPI.Win32API.CreatePen(PS_SOLID, 1, WindowsAPI.Win32API.ColorRef(Color.Gray, shadeLevel));
        cupen = WindowsAPI.Win32API.CreatePen(PS_SOLID, 1, WindowsAPI.Win32API.ColorRef(_gData.cursorBorderColor, shadeLevel));
        eupen = WindowsAPI.Win32API.CreatePen(PS_SOLID, 1, WindowsAPI.Win32API.ColorRef(Color.Blue, shadeLevel));
        sspen = WindowsAPI.Win32API.CreatePen(PS_SOLID, 1, WindowsAPI.Win32API.ColorRef(Color.Silver, shadeLevel));

        // Transparent background mode keeps text output from painting a box behind the glyphs, so
        // the row and cell fills stay visible.
        WindowsAPI.Win32API.SetBkMode(hdc, WindowsAPI.Win32API.TRANSPARENT);

        // ccFont remembers the last colour passed to SetTextColor, so the non-wrapping text path
        // calls SetTextColor only when a cell's colour differs.
        Color ccFont = Color.Black;
        //行の描画
        if (srow != erow)//行の数が１行以上の場合は、領域の全体に色を付ける
        {
          if ((int)backGradation == 0)
            WindowsAPI.Win32API.FillRectEx(hdc, 0, ((_gData.headerDisplay?1:0) * height) + ((Count - scrollPos) * height), this.Width, this.Height, m_BortFillBrush);
          else
            // グラデーション
            FillGradation(hdc, 0, 0, this.Width, this.Height, _gData.gridBackColor1, _gData.gridBackColor2, backGradation);
        }
        else if (srow == erow && _gData.selectionMode == SELECTION_MODE.sCell)
        {
          // For a single record in cell selection mode, only that record's band is filled. srow 5,
          // scrollPos 2, lineHeight 20 and two lines per record give top 120 and bottom 160.
          if ((int)backGradation == 0)
            WindowsAPI.Win32API.FillRectEx(hdc, 0, 0 + ((srow - scrollPos) * _gData.lineHeight * _gData.columnsList.Count), width, height + ((srow - scrollPos) * _gData.lineHeight * _gData.columnsList.Count), m_GridFillBrushO);
          else
            // グラデーション
            FillGradation(hdc, 0, 0 + ((srow - scrollPos) * _gData.lineHeight * _gData.columnsList.Count), this.Width, height + ((srow - scrollPos) * _gData.lineHeight * _gData.columnsList.Count), _gData.gridBackColor1, _gData.gridBackColor2, backGradation);
        }
        else if ((int)backGradation != 0)
        {
          // グラデーション
          FillGradation(hdc, 0, 0 + ((srow - scrollPos) * _gData.lineHeight * _gData.columnsList.Count), this.Width, height + ((srow - scrollPos) * _gData.lineHeight * _gData.columnsList.Count), _gData.gridBackColor1, _gData.gridBackColor2, backGradation);
        }
        else
        {
          // For any other single record without a gradient, the same band is cleared with the
          // control background brush instead of the odd-row brush.
          WindowsAPI.Win32API.FillRectEx(hdc, 0, 0 + ((srow - scrollPos) * _gData.lineHeight * _gData.columnsList.Count), width, height + ((srow - scrollPos) * _gData.lineHeight * _gData.columnsList.Count), m_BortFillBrush);
        }
        // The range is inclusive, so srow == erow draws exactly one record.
        for (int r = srow; r <= erow; r++)
        {
          if (!DesignMode)
          {
            // At the header position the method returns from the whole call, not just this record,
            // so later records are not drawn; the finally block still releases everything.
            if (r - scrollPos == 0 && _gData.headerDisplay) return;
            // A position past Count ends the loop, and the boost-mode lines and image loading
            // after it still run.
            if (r > Count)
              break;
          }
          // linetop is the pixel top of the record relative to the scrolled view. For example, r
          // 5, scrollPos 2, lineHeight 20 and two lines per record give 3 * 40 = 120.
          int linetop = (r - scrollPos) * _gData.lineHeight * _gData.columnsList.Count;

          // sbIcon is scratch space: first for BACK_COLOR values, later for icon file paths.
          StringBuilder sbIcon = new StringBuilder();

          if (_gData.item.Tables.Count > 0)
          {
            // With 8 data rows and the header shown, positions 9 and beyond have no data. The rest
            // of the view gets the background, unless NoClearDraw is set, and the loop ends.
            if (r >= _gData.item.Tables[0].Rows.Count + (_gData.headerDisplay ? 1 : 0))
            {
              if (NoClearDraw == true) break;
              if ((int)backGradation == 0)
                WindowsAPI.Win32API.FillRectEx(hdc, 0, 0 + linetop, width, height + linetop, m_BortFillBrush);
              else
                // グラデーション
                FillGradation(hdc, 0, 0 + linetop, this.Width, height + linetop, _gData.gridBackColor1, _gData.gridBackColor2, backGradation);
              break;
            }
          }

          //ここから描く
          //カラム情報がない場合は描画しない
          if (_gData.columnsList.Count > 0)
          {
            // The scrollPos terms cancel, so rownum is r, or r - 1 when the header occupies
            // position 0. It indexes Tables[0].Rows.
            int rownum = r - scrollPos + (scrollPos);
            if (_gData.headerDisplay)
              rownum = r - scrollPos-1 + (scrollPos);

            //背景の色を決める
            Color rowColor = (r & 0x1) == 0x1 ? _gData.gridBackColor1 : _gData.gridBackColor2;

            //背景色の指定が行にある場合は、それを採用
            if (rownum >= 0 && _gData.item.Tables.Count != 0)
            {
              // IsBackColor is switched off once a record finds no BACK_COLOR column, so later
              // records and calls skip this lookup.
              if (IsBackColor)
              {
                bool backColorFound = false;
                sbIcon.Length = 0;
                if (_gData.item.Tables[0].Columns.Contains("BACK_COLOR"))
                {
                  sbIcon.Append(_gData.item.Tables[0].Rows[rownum]["BACK_COLOR"].ToString());
                  backColorFound = true;
                }

                // BACK_COLOR is read first; for i from 2 to 9, an existing BACK_COLORi column
                // replaces the text. Each pass parses whatever sbIcon holds. The final colour
                // therefore comes from the highest-numbered existing column with a non-empty
                // value.
                for (int i = 1; i < 10; i++)
                {
                  if(i>=2)
                    if (_gData.item.Tables[0].Columns.Contains("BACK_COLOR"+i))
                    {
                      backColorFound = true;
                      sbIcon.Length = 0;
                      sbIcon.Append(_gData.item.Tables[0].Rows[rownum]["BACK_COLOR"+i].ToString());
                    }

                  if (sbIcon.ToString().Trim() != "")
                  {
                    // Text with a comma is read as "R,G,B". "255,0,0" becomes Color.FromArgb(255,
                    // 0, 0), any other count of parts leaves rowColor unchanged, and non-numeric
                    // parts throw from int.Parse.
                    if (sbIcon.ToString().IndexOf(",") >= 0)
                    {
                      //R,G,Bの数値形式
                      string[] strColor = sbIcon.ToString().Split(new char[] { ',' });
                      if (strColor.Length == 3)
                      {
                        rowColor = Color.FromArgb(int.Parse(strColor[0]), int.Parse(strColor[1]), int.Parse(strColor[2]));
                      }
                    }
                    else
                    {
                      rowColor = GetColorCode(sbIcon.ToString());
                    }
                  }
                }

                if (!backColorFound) IsBackColor = false;
              }
            }
            // currentRowColor starts as the plain row colour. The cursor and mark branches replace
            // it, and it is the colour blended with rowColor when RowColorBlend is on.
            Color currentRowColor = rowColor;

            //行の情報
            //行色の方法2
            bool masterRow = false;
            rowFilled = false;

            if (_gData.reverseRow.Count != 0)
            {
              // reverseRow is looked up by the data index, the position minus the header row. A
              // true value marks the record as selected.
              if (_gData.reverseRow.Contains(r - (headerDisplay ? 1 : 0)))
              {
                if ((bool)_gData.reverseRow[r - (headerDisplay ? 1 : 0)])
                {
                  masterRow = true;
                }
              }
            }

            //セルカーソルがなしの場合
            //参照モードの場合
            //カーソルモードが行で選択マスターの行の場合
            if (!_gData.CursorOff )
            {
              // In CELL mode every row is considered; in LINE mode only marked rows reach the
              // selection fills below.
              if (_gData.CursorMode == CURSOR_MODE.CELL || (_gData.CursorMode == CURSOR_MODE.LINE && masterRow))
              {
                //選択をサポートしている場合（かつ）行情報を持っている場合（かつ）フォーカス行に色を付ける 
                if (_gData.selectionMode != SELECTION_MODE.sNone && _gData.reverseRow.Count != 0)
                {
                  // The length check keeps the indexer inside reverseRow for positions past the
                  // selection data.
                  if (_gData.reverseRow.Count > r - (headerDisplay ? 1 : 0))
                  {
                    // A row qualifies when it is marked or is the active row.
                    if ((bool)_gData.reverseRow[r - (headerDisplay ? 1 : 0)] || ActiveRow == r)
                    {
                      //セルの場合
                      if (_gData.selectionMode == SELECTION_MODE.sCell)
                      {
                        // activeCell.X of -1 means no active column, so nothing is highlighted and
                        // rowFilled stays false; the plain fill below then paints the row.
                        if (_gData.activeCell.X != -1)
                        {
                          //色を選択行の色に
                          if (ActiveRow == r)
                          {
                            currentRowColor = _gData.cellBackColor;
                          }
                          //反転行の場合は反転色を使用する
                          if ((bool)_gData.reverseRow[r - (headerDisplay ? 1 : 0)])
                          {
                            // When a row is both active and marked, the mark colour wins because
                            // it is assigned last.
                            currentRowColor = _gData.markBackColor;
                          }
                          //色を塗る
                          if (rowColor != _gData.gridBackColor1 && rowColor != _gData.gridBackColor2)
                          {
                            IntPtr m_GridFillBrushRowColor = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(rowColor,shadeLevel));
                            WindowsAPI.Win32API.FillRectEx(hdc, 0, 0 + linetop, width, height + linetop, m_GridFillBrushRowColor);
                            WindowsAPI.Win32API.DeleteObject(m_GridFillBrushRowColor);
                          }
                          else
                          {
                            WindowsAPI.Win32API.FillRectEx(hdc, 0, 0 + linetop, width, height + linetop, rowColor == _gData.gridBackColor1 ? m_GridFillBrushO : m_GridFillBrushE);
                          }

                          //カーソル行色の配色をChangeする
                          int rred, rgreen, rblue;
                          if (RowColorBlend)
                          {
                            byte c1red = rowColor.R;
                            byte c1green = rowColor.G;
                            byte c1blue = rowColor.B;
                            byte c2red = currentRowColor.R;
                            byte c2green = currentRowColor.G;
                            byte c2blue = currentRowColor.B;
                            long diffR = c1red - c2red;
                            long diffG = c1green - c2green;
                            long diffB = c1blue - c2blue;
                            // Blending takes the midpoint of the two colours per channel. A row
                            // red of 200 and a highlight red of 100 give diff 100, so 200 - 50 =
                            // 150; integer division drops any half.
                            rred = c1red - (int)diffR / 2;
                            rgreen = c1green - (int)diffG / 2;
                            rblue = c1blue - (int)diffB / 2;
                          }
                          else
                          {
                            rred = currentRowColor.R;
                            rgreen = currentRowColor.G;
                            rblue = currentRowColor.B;
                          }

                          // Without blending, the highlight brush is made once and kept for later
                          // rows until the finally block. With blending, it is deleted after each
                          // use because the mixed colour depends on each row's rowColor.
                          if (m_GridFillBrushR == IntPtr.Zero)
                          {
                            m_GridFillBrushR = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(rred, rgreen, rblue, shadeLevel));
                          }
                          // The rectangle is the active column's layout cell shifted down by
                          // linetop, so only that cell shows the highlight.
                          WindowsAPI.Win32API.FillRectEx(hdc, _gData.itemPoint[_gData.activeCell.X].left, _gData.itemPoint[_gData.activeCell.X].top + linetop,
                            _gData.itemPoint[_gData.activeCell.X].left + _gData.itemPoint[_gData.activeCell.X].width,
                            _gData.itemPoint[_gData.activeCell.X].top + _gData.itemPoint[_gData.activeCell.X].height + linetop, m_GridFillBrushR);
                          rowFilled = true;

                          if (RowColorBlend)
                          {
                            WindowsAPI.Win32API.DeleteObject(m_GridFillBrushR);
                            m_GridFillBrushR = IntPtr.Zero;
                          }
                        }
                      }
                      else
                      {
                        //色を選択行の色に
                        if (ActiveRow == r)
                        {
                          currentRowColor = _gData.cellBackColor;
                        }
                        //反転行の場合は反転色を使用する
                        if ((bool)_gData.reverseRow[r - (headerDisplay ? 1 : 0)])
                        {
                          currentRowColor = _gData.markBackColor;

                        }
                        //色を塗る（選択行を塗るを含む、反転行が含む）
                        if ((_gData.selectRowBackColor || (bool)_gData.reverseRow[r - (headerDisplay ? 1 : 0)]))
                        {
                          //印刷中に適用させる
                          if (!DrawDisable || (bool)_gData.reverseRow[r - (headerDisplay ? 1 : 0)])
                          {
                            //カーソル行色の配色をChangeする
                            int rred, rgreen, rblue;
                            if (RowColorBlend)
                            {
                              byte c1red = rowColor.R;
                              byte c1green = rowColor.G;
                              byte c1blue = rowColor.B;
                              byte c2red = currentRowColor.R;
                              byte c2green = currentRowColor.G;
                              byte c2blue = currentRowColor.B;
                              long diffR = c1red - c2red;
                              long diffG = c1green - c2green;
                              long diffB = c1blue - c2blue;
                              rred = c1red - (int)diffR / 2;
                              rgreen = c1green - (int)diffG / 2;
                              rblue = c1blue - (int)diffB / 2;
                            }
                            else
                            {
                              rred = currentRowColor.R;
                              rgreen = currentRowColor.G;
                              rblue = currentRowColor.B;
                            }

                            // The selection brush is created for this row and deleted right after
                            // filling, so each row can use its own blended colour.
                            if (m_GridFillBrushS == IntPtr.Zero)
                            {
                              m_GridFillBrushS = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(rred, rgreen, rblue, shadeLevel));
                            }
                            // 行の描画
                            WindowsAPI.Win32API.FillRectEx(hdc, 0, 0 + linetop, width, height + linetop, m_GridFillBrushS);
                            rowFilled = true;

                            WindowsAPI.Win32API.DeleteObject(m_GridFillBrushS);
                            m_GridFillBrushS = IntPtr.Zero;
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
            // rowFilled tells whether a cursor or selection fill already covered the row. Rows without
            // one get the plain background, but only when no gradient is in use, so the gradient
            // painted earlier stays visible.
            if (!rowFilled)
            {
              if ((int)backGradation == 0)
              {
                // The stock colours reuse the O and E brushes, which were made without shadeLevel.
                // A custom BACK_COLOR gets a temporary brush with shadeLevel.
                if (rowColor != _gData.gridBackColor1 && rowColor != _gData.gridBackColor2)
                {
                  IntPtr m_GridFillBrushRowColor = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(rowColor, shadeLevel));
                  WindowsAPI.Win32API.FillRectEx(hdc, 0, 0 + linetop, width, height + linetop, m_GridFillBrushRowColor);
                  WindowsAPI.Win32API.DeleteObject(m_GridFillBrushRowColor);
                }
                else
                {
                  WindowsAPI.Win32API.FillRectEx(hdc, 0, 0 + linetop, width, height + linetop, rowColor == _gData.gridBackColor1 ? m_GridFillBrushO : m_GridFillBrushE);
                }
              }
            }
          }

          //*カーソルとバックカラーの描画
          //データ内容の描画
          if (_gData.columnsList.Count > 0)
          {
            // textInset goes back to 0 only here, once per record.
            textInset = 0;
            int rownum = r - scrollPos - (_gData.headerDisplay ? 1 : 0) + (scrollPos);
            //テーブルが1行も無い場合は抜ける
            if (_gData.item.Tables.Count > 0)
            {
              // This second check stops before cells are read from a row index the table does not
              // have.
              if (r >= _gData.item.Tables[0].Rows.Count + (_gData.headerDisplay ? 1 : 0))
                break;
            }
            // itemPoint holds one layout entry per data column: left, top, width, height, align
            // and editMark. Table column c supplies its text.
            for (int c = 0; c < _gData.itemPoint.Length; c++)
            {
              //項目の列の幅があり表示されている場合は表示する
              if (_gData.itemPoint[c].width != 0)
              {
                //文字指定
                if (_gData.blTextDispControl && !DesignMode)
                {
                  // dcTextDispControl is cleared only here. When tag parsing is off or in
                  // DesignMode, the checks below see whatever it already holds.
                  _gData.dcTextDispControl.Clear();
                  SearchTextExpand(_gData.item.Tables[0].Rows[rownum][c].ToString());
                }

                // #CELLCOLOR fills the cell with its colour, except the active cell in sCell mode,
                // so the cursor highlight is not covered. The right edge stops one pixel short to
                // leave the grid line.
                if (_gData.dcTextDispControl.ContainsKey("#CELLCOLOR"))
                {
                  //アクティブセルではなく、
                  if (selectionMode != SELECTION_MODE.sCell || (activeCell.X != c || ActiveRow - (_gData.headerDisplay ? 1 : 0) != rownum))
                  {
                    IntPtr m_GridFillBrushRowColor = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(GetColorCode(GetMacroParamsOne(_gData.dcTextDispControl["#CELLCOLOR"])), shadeLevel));
                    WindowsAPI.Win32API.FillRectEx(hdc, _gData.itemPoint[c].left, _gData.itemPoint[c].top + linetop,
                            _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1,
                            _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop, m_GridFillBrushRowColor);

                    WindowsAPI.Win32API.DeleteObject(m_GridFillBrushRowColor);
                  }
                }
                //ブーストモードで複数行を描画する場合は、線描画をスキップ
                if (!BoostMode || (srow == erow))
                {
                  if (_gData.GridLine)
                  {
                    if (!_gData.dcTextDispControl.ContainsKey("#NLR"))
                    {
                      // The column whose ColumnNo is FixedColumns - 1 gets a blue right edge. With
                      // FixedColumns 2, that is ColumnNo 1. #NLR suppresses the right line and
                      // #NLD the bottom one.
                      if (_gData.itemPoint[c].ColumnNo == _gData.FixedColumns - 1)
                      {
                        WindowsAPI.Win32API.LineEx(hdc, _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1,
                            _gData.itemPoint[c].top + linetop, _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1,
                            _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop, eupen);
                      }
                      else
                      {
                        WindowsAPI.Win32API.LineEx(hdc, _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1,
                            _gData.itemPoint[c].top + linetop, _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1,
                            _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop, linepen);
                      }
                    }
                    if (!_gData.dcTextDispControl.ContainsKey("#NLD"))
                    {
                      // The bottom line runs from one pixel left of the cell to its right edge, so
                      // it joins the previous column's vertical line.
                      WindowsAPI.Win32API.LineEx(hdc, _gData.itemPoint[c].left - 1,
                          _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop, _gData.itemPoint[c].left + _gData.itemPoint[c].width,
                          _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop, linepen);
                    }
                  }
                }

                //セルの文字色のチェック
                StringBuilder sb = new StringBuilder();
                // sbFontColor first holds the row's FONTCOLOR. The icon branches later reuse it
                // for the cache key.
                StringBuilder sbFontColor = new StringBuilder();
                if (DesignMode)
                {
                  // In the designer no data is read, and every cell shows "TEXT" in black.
                  sb.Append("TEXT");
                  sbFontColor.Append("Black");
                }
                else
                {
                  sb.Append(_gData.item.Tables[0].Rows[rownum][c].ToString());
                  if (_gData.item.Tables[0].Columns.Contains("FONTCOLOR"))
                  {
                    if (_gData.item.Tables[0].Rows[rownum]["FONTCOLOR"].ToString() != "")
                      sbFontColor.Append(_gData.item.Tables[0].Rows[rownum]["FONTCOLOR"].ToString());
                  }

                  //1行目と最終行の処理は戻る
                  if (r - scrollPos == 0 && _gData.headerDisplay ||
                      _gData.item == null ||
                      _gData.item.Tables.Count == 0 ||
                      _gData.item.Tables[0].Rows.Count <= rownum ||
                      _gData.item.Tables[0].Columns.Count <= c) continue;
                }
                // Content is drawn when editMark is empty, in DesignMode, or in iVirtual input
                // mode when editMark does not start with "C". A column marked "E" in any other
                // input mode draws nothing here.
                if (_gData.itemPoint[c].editMark == "" || DesignMode
                  || (_gData.itemPoint[c].editMark.IndexOf("C") != 0 && inputMode == INPUT_MODE.iVirtual))
                {
                  Color textColor;
                  if (sbFontColor.ToString() != "")
                    textColor = GetColorCode(sbFontColor.ToString());
                  else
                    textColor = _gData.foreColor;

                  // "#IMG#[1];[3]" splits on ';' or ':' into "#IMG#[1]" and "[3]". Images 1 and 3
                  // of _imgList are drawn side by side, and text without "[" is ignored.
                  if (sb.ToString().IndexOf("#IMG#") == 0)
                  {
                    int xx = _gData.itemPoint[c].left + 1;
                    int yy = _gData.itemPoint[c].top + linetop + 1;
                    int ex = _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1;
                    int ey = _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop - 1;
                    string[] imgNo = sb.ToString().TrimEnd(new char[] { ';', ':' }).Split(new char[] { ';', ':' });
                    int maxWidth = 0;
                    if (imgNo.Length <= 1)
                    {
                      // Horizontal alignment applies only to a single image. With left 10, width
                      // 60 and a 16 pixel image, M gives 11 + (58 - 16) / 2 = 32, and R gives 69 -
                      // 16 = 53.
                      if (_gData.itemPoint[c].align == "M")
                        xx = xx + (Math.Abs((ex - xx) - _imgList.ImageSize.Width) / 2);

                      if (_gData.itemPoint[c].align == "R")
                        xx = ex - _imgList.ImageSize.Width;

                    }

                    // The images are centred vertically in the same way, using the image list's
                    // height.
                    yy = yy + (Math.Abs((ey - yy) - _imgList.ImageSize.Height) / 2);

                    foreach (string w in imgNo)
                    {
                      string[] imgIndex = w.Split(new char[] { '[' });
                      if (imgIndex.Length >= 2)
                      {
                        int ix = int.Parse(imgIndex[1].Split(new char[] { ']' })[0]);
                        if (_imgList.Images.Count > ix)
                        {
                          // Each image becomes a bitmap selected into a memory DC and is copied
                          // with TransparentBlt. The colour of its top-left pixel is treated as
                          // transparent. The bitmap, handle and DC are released right after.
                          var image = new System.Drawing.Bitmap(_imgList.Images[ix]);
                          var hBitmap = image.GetHbitmap();
                          IntPtr hdcS = IntPtr.Zero;
                          hdcS = WindowsAPI.Win32API.CreateCompatibleDC(IntPtr.Zero);
                          WindowsAPI.Win32API.SelectObject(hdcS, hBitmap);
                          int rgb = WindowsAPI.Win32API.GetPixel(hdcS, 0, 0);

                          WindowsAPI.Win32API.TransparentBlt(hdc, xx + (maxWidth * image.Width)
                            , yy, image.Width, image.Height, hdcS, 0, 0, image.Width, image.Height, rgb);

                          image.Dispose();
                          WindowsAPI.Win32API.DeleteDC(hdcS);
                          WindowsAPI.Win32API.DeleteObject(hBitmap);
                        }
                        // maxWidth counts every bracketed entry, including indices beyond the
                        // list. An out-of-range entry therefore leaves a blank slot of one image
                        // width.
                        maxWidth++;
                      }
                    }
                  }

                  else if (sb.ToString().IndexOf("#ICON#") == 0)
                  {
                    // A missing FULLPATH column throws; the outer catch rethrows it with the
                    // method name in front.
                    if (!_gData.item.Tables[0].Columns.Contains("FULLPATH"))
                    {
                      throw new Exception("FULLPATHフィールドにパスを指定して下さい。");
                    }

                    sbIcon.Length = 0;
                    sbFontColor.Length = 0;
                    // "#ICON#|x.txt" takes the path after the first bar; without a bar, the row's
                    // FULLPATH is used. The cache key then starts as the upper-cased extension,
                    // here ".TXT".
                    if (sb.ToString().IndexOf("|") >= 0)
                    {
                      sbIcon.Append(sb.ToString().Split(new char[] { '|' })[1]);
                    }
                    else
                    {
                      sbIcon.Append(_gData.item.Tables[0].Rows[rownum]["FULLPATH"].ToString());
                    }

                    sbFontColor.Append(Path.GetExtension(sbIcon.ToString()).ToUpper());

                    // For rows whose EXT is " <DIR>", the key becomes the folder's own name when
                    // the ATTR value has bit 4 set. Otherwise it is the shared " <DIR>" key, or
                    // the same when there is no ATTR column.
                    if (_gData.item.Tables[0].Columns.Contains("EXT") &&
                      _gData.item.Tables[0].Rows[rownum]["EXT"].ToString() == " <DIR>")
                    {
                      if (_gData.item.Tables[0].Columns.Contains("ATTR"))
                      {
                        if ((int.Parse(_gData.item.Tables[0].Rows[rownum]["ATTR"].ToString()) & 4) > 0)
                        {
                          sbFontColor.Length = 0;
                          sbFontColor.Append(Path.GetFileName(sbIcon.ToString()).ToUpper());
                        }
                        else
                        {
                          sbFontColor.Length = 0;
                          sbFontColor.Append(" <DIR>");
                        }
                      }
                      else
                      {
                        sbFontColor.Length = 0;
                        sbFontColor.Append(" <DIR>");
                      }
                    }

                    string ext = sbFontColor.ToString().ToUpper();

                    // Image files use FileGraph. An absent key requests a background load, a null
                    // entry draws nothing, and a loaded bitmap is copied at its natural size to
                    // the cell's top-left corner plus one pixel.
                    if (ext == ".JPG" || ext == ".JPEG" || ext == ".JPE" || ext == ".GIF" || ext == ".BMP" || ext == ".TIF" || ext == ".PNG")
                    {
                      if (!FileGraph.ContainsKey(sbIcon.ToString())) {
                        //画像ファイルの場合は、非同期で読み込む
                        loadGraph = true;
                      }
                      else if (FileGraph[sbIcon.ToString()] != null)
                      {
                        IntPtr m_pBitmap = IntPtr.Zero;
                        try
                        {
                          m_pBitmap = FileGraph[sbIcon.ToString()].GetHbitmap();
                          IntPtr m_hDC = IntPtr.Zero;
                          m_hDC = WindowsAPI.Win32API.CreateCompatibleDC(IntPtr.Zero);
                          WindowsAPI.Win32API.SelectObject(m_hDC, m_pBitmap);
                          int xx = _gData.itemPoint[c].left + 1;
                          int yy = _gData.itemPoint[c].top + linetop + 1;
                          WindowsAPI.Win32API.StretchBlt(hdc, xx, yy, FileGraph[sbIcon.ToString()].Width, FileGraph[sbIcon.ToString()].Height
                            , m_hDC, 0, 0, FileGraph[sbIcon.ToString()].Width, FileGraph[sbIcon.ToString()].Height, Win32API.SRCCOPY);
                          WindowsAPI.Win32API.DeleteDC(m_hDC);
                          WindowsAPI.Win32API.DeleteObject(m_pBitmap);
                        }
                        catch
                        {
                          m_pBitmap = System.IntPtr.Zero;
                          try
                          {
                            //エントリーを削除して、再描画する。
                            try
                            {
                              FileGraph[sbIcon.ToString()].Dispose();
                            }
                            catch
                            {
                            }
                          }
                          finally
                          {
                            FileGraph.Remove(sbIcon.ToString());
                          }
                        }
                      }
                    }
                    else
                    {
                      // .EXE and .LNK files are keyed by file name, so each such file gets its own
                      // cache entry instead of one per extension.
                      if (sbFontColor.ToString().ToUpper() == ".EXE" || sbFontColor.ToString().ToUpper() == ".LNK")
                      {
                        sbFontColor.Length = 0;
                        sbFontColor.Append(Path.GetFileName(sbIcon.ToString()).ToUpper());
                      }

                      // The "^S" suffix keeps these 16 pixel icon keys apart from #LICON# keys,
                      // which have no suffix.
                      sbFontColor.Append("^S");
                      if (!IconHistory.Contains(sbFontColor.ToString()) && _gData.FileIConDraw)
                      {
                        // Storing null claims the key first, so other cells and repaints do not
                        // start another load. The icon is drawn only after the loader thread puts
                        // an Icon with a non-zero handle under the key.
                        IconHistory[sbFontColor.ToString()] = null;
                        NoIconList.Add(sbIcon.ToString() + "\t" + sbFontColor.ToString());

                        // The timer and the "path<TAB>key" entry in NoIconList are set up together
                        // with the loader thread. IconLoadClass gets IconHistory by reference.
                        tmrIcon.Interval = 200;
                        tmrIcon.Enabled = true;

                        //スレッドの開始
                        IconLoadClass icl = new IconLoadClass(sbIcon.ToString() + "\t" + sbFontColor.ToString(), ref IconHistory);
                        Thread th = new Thread(new ThreadStart(icl.IconLoad));
                        th.Start();
                      }
                      // The icon is centred in the column: wid is half the column's free width.
                      int wid = (_gData.itemPoint[c].width - 16) / 2;
                      if (IconHistory.Contains(sbFontColor.ToString()) && IconHistory[sbFontColor.ToString()] != null && ((Icon)IconHistory[sbFontColor.ToString()]).Handle != IntPtr.Zero)
                      {
                        WindowsAPI.Win32API.DrawIconEx(hdc, _gData.itemPoint[c].left + wid,
                           _gData.itemPoint[c].top + linetop + 1, ((Icon)IconHistory[sbFontColor.ToString()]).Handle,
                           16, 16, 0, 0, (uint)WindowsAPI.Win32API.DI_NORMAL);
                      }
                    }
                  }
                  else if (sb.ToString().IndexOf("#LICON#") == 0)
                  {
                    if (!_gData.item.Tables[0].Columns.Contains("FULLPATH"))
                    {
                      throw new Exception("FULLPATHフィールドにパスを指定して下さい。");
                    }
                    // "#LICON#|path|caption" gives the path and a caption drawn under a 32 pixel
                    // icon. The caption is used only when the text splits into exactly three
                    // parts.
                    StringBuilder sbCaption = new StringBuilder();
                    sbIcon.Length = 0;
                    if (sb.ToString().IndexOf("|") >= 0)
                    {
                      string[] p = sb.ToString().Split(new char[] { '|' });
                      sbIcon.Append(p[1]);
                      if (p.Length == 3)
                      {

                        sbCaption.Append(p[2]);
                      }
                    }
                    else
                    {
                      sbIcon.Append(_gData.item.Tables[0].Rows[rownum]["FULLPATH"].ToString());
                    }

                    sbFontColor.Length = 0;
                    sbFontColor.Append(Path.GetExtension(sbIcon.ToString()).ToUpper());
                    // Here the file name is appended to the extension, so "app.exe" gives the key
                    // ".EXEAPP.EXE".
                    if (sbFontColor.ToString().ToUpper() == ".EXE" || sbFontColor.ToString().ToUpper() == ".LNK")
                    {
                      sbFontColor.Append(Path.GetFileName(sbIcon.ToString()).ToUpper());
                    }
                    // The icon and the caption are drawn only when the file exists on disk.
                    if (File.Exists(sbIcon.ToString()))
                    {
                      if (!IconHistory.Contains(sbFontColor.ToString()) && _gData.FileIConDraw)
                      {
                        NoIconList.Add(sbIcon.ToString() + "\t" + sbFontColor.ToString());

                        tmrIcon.Interval = 200;
                        tmrIcon.Enabled = true;
                        //スレッドの開始
                        IconLoadClass icl = new IconLoadClass(sbIcon.ToString() + "\t" + sbFontColor.ToString(), ref IconHistory);

                        Thread th = new Thread(new ThreadStart(icl.IconLoad));
                        th.Start();
                      }
                      // With a 100 pixel column, wid = (100 - 32) / 2 = 34, which centres the
                      // icon.
                      int wid = (_gData.itemPoint[c].width - 32) / 2;
                      if (IconHistory.Contains(sbFontColor.ToString()) && IconHistory[sbFontColor.ToString()] != null && ((Icon)IconHistory[sbFontColor.ToString()]).Handle != IntPtr.Zero)
                      {
                        WindowsAPI.Win32API.DrawIconEx(hdc, _gData.itemPoint[c].left + wid,
                            _gData.itemPoint[c].top + linetop + 1, ((Icon)IconHistory[sbFontColor.ToString()]).Handle,
                            32, 32, 0, 0, (uint)WindowsAPI.Win32API.DI_NORMAL);
                      }
                      // The caption is drawn 32 pixels lower, under the icon.
                      if (sbCaption.ToString() != "")
                      {
                        //アイコンの下
                        WindowsAPI.Win32API.DrawText(hdc, hdcC,
                     _gData.itemPoint[c].left + 1,
                     _gData.itemPoint[c].top + linetop + 1 + 32,
                     _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1,
                     _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop - 1,
                     ftn, sbCaption, textColor.R, textColor.G,
                     textColor.B, shadeLevel, false, _gData.itemPoint[c].align);
                      }
                    }
                  }
                  /////////////////////////////////////////////////////////
                  //バックカラーモードの処理
                  else if (sb.ToString().IndexOf("BColor(") == 0)
                  {
                    // "BColor(Red)" draws a swatch of the named colour inset by a quarter line
                    // height on all sides. With lineHeight 20, the inset is 5 pixels, and linepen
                    // outlines it. Only the part before the first ':' is used as the colour name.
                    int xx = _gData.itemPoint[c].left + 1 + _gData.lineHeight / 4;
                    int yy = _gData.itemPoint[c].top + linetop + 1 + _gData.lineHeight / 4;
                    int ex = _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1 - _gData.lineHeight / 4;
                    int ey = _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop - 1 - _gData.lineHeight / 4;
                    string[] rgbInfo = sb.ToString().Replace("BColor(", "").Replace(")", "").Split(new char[] { ':' });

                    WindowsAPI.Win32API.FillRect(hdc, xx, yy, ex, ey,
                      Color.FromName(rgbInfo[0]), shadeLevel);
                    WindowsAPI.Win32API.LineEx(hdc, xx, yy, ex, yy, linepen);
                    WindowsAPI.Win32API.LineEx(hdc, xx, ey, ex, ey, linepen);
                    WindowsAPI.Win32API.LineEx(hdc, xx, yy, xx, ey, linepen);
                    WindowsAPI.Win32API.LineEx(hdc, ex, yy, ex, ey, linepen);
                  }
                  else
                  {
                    //＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋
                    //通常モードの処理
                    //＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋
                    //オリジナルのフォントを指定されてた場合は変更
                    if (_gData.ItemFont.Count > 0)
                    {
                      // A column with its own entry in ItemFont replaces ftn for this cell. The
                      // same check after the text restores the default font.
                      if (_gData.ItemFont.Contains(c))
                      {
                        //フォントのリソースを解放
                        WindowsAPI.Win32API.DeleteObject(ftn);
                        ftn = WindowsAPI.Win32API.SetFont(hdc, (int)((Font)_gData.ItemFont[c]).Size, new StringBuilder(((Font)_gData.ItemFont[c]).Name), ((Font)_gData.ItemFont[c]).Style);
                      }
                    }
                    bool wordWrapMode;

                    /* Editコントロールの描画 */
                    if (_gData.VirtualModeNoEditView ||
                       (activeCell.Y == rownum && (activeCell.X == c && !_gData.VirtualModeNoEditView) || DesignMode))
                    {
                      // Any editMark containing "E" gets an edit box. #NOVISIBLE or #LABEL
                      // suppresses it.
                      if (_gData.itemPoint[c].editMark.IndexOf("E") >= 0 ||
                        _gData.itemPoint[c].editMark.IndexOf("ED") >= 0 ||
                        _gData.itemPoint[c].editMark.IndexOf("EDC") >= 0)
                      {
                        //NOVISIBLEタグがありLABELタグがない状態の場合は描画を行わない
                        if (!_gData.dcTextDispControl.ContainsKey("#NOVISIBLE") && !_gData.dcTextDispControl.ContainsKey("#LABEL"))
                        {
                          int boxHeight = tx.Height;
                          // boxOffset is the free vertical space in the cell; it then becomes the offset
                          // that centres a box of the edit control's height. A 40 pixel cell with
                          // tx.Height 22 gives boxOffset = 38, then (38 - 22) / 2 - 1 = 7.
                          int boxOffset = _gData.itemPoint[c].height + linetop - 1 - (linetop + 1);
                          //中央寄せ移動座標の計算
                          boxOffset = (boxOffset - boxHeight) / 2 - 1;
                          //四角形の描画
                          if (_gData.dcTextDispControl.ContainsKey("#READONLY"))
                          {
                            WindowsAPI.Win32API.FillRectEx(hdc, _gData.itemPoint[c].left + 1, _gData.itemPoint[c].top + linetop + 1 + boxOffset,
                            _gData.itemPoint[c].left + _gData.itemPoint[c].width - 2,
                            _gData.itemPoint[c].top + linetop + 1 + boxOffset + boxHeight, m_GridFillBrushX);
                          }
                          else if ((activeCell.X == c && activeCell.Y == rownum)|| _gData.VirtualModeNoEditView)
                          {
                            //文字列の範囲色の変更
                            IntPtr cBrush = IntPtr.Zero;
                            if (_gData.dcTextDispControl.ContainsKey("#TEXTBKCOLOR"))
                              cBrush = WindowsAPI.Win32API.CreateSolidBrush(WindowsAPI.Win32API.ColorRef(GetColorCode(GetMacroParamsOne(_gData.dcTextDispControl["#TEXTBKCOLOR"])),shadeLevel));
                            WindowsAPI.Win32API.FillRectEx(hdc, _gData.itemPoint[c].left + 1, _gData.itemPoint[c].top + linetop + 1 + boxOffset,
                            _gData.itemPoint[c].left + _gData.itemPoint[c].width - 2,
                            _gData.itemPoint[c].top + linetop + 1 + boxOffset + boxHeight
                              , cBrush == IntPtr.Zero ? m_GridFillBrushG : cBrush);
                            if (cBrush != IntPtr.Zero)
                              WindowsAPI.Win32API.DeleteObject(cBrush);
                          }
                          else
                          {
                            WindowsAPI.Win32API.FillRectEx(hdc, _gData.itemPoint[c].left + 1, _gData.itemPoint[c].top + linetop + 1 + boxOffset,
                            _gData.itemPoint[c].left + _gData.itemPoint[c].width - 2,
                            _gData.itemPoint[c].top + linetop + 1 + boxOffset + boxHeight
                              , m_GridFillBrushW);
                          }

                          // ControlMargin is added on all four sides, so positive Right and Bottom
                          // values push the border outward. The top and left sides use the grey
                          // pen, the right and bottom ones the silver pen.
                          int left = _gData.itemPoint[c].left + 1 + _gData.ControlMargin.Left;
                          int top = _gData.itemPoint[c].top + linetop + 1 + boxOffset + _gData.ControlMargin.Top;
                          int right = _gData.itemPoint[c].left + _gData.itemPoint[c].width - 2 + _gData.ControlMargin.Right;
                          int bottom = _gData.itemPoint[c].top + linetop + 1 + boxOffset + boxHeight + _gData.ControlMargin.Bottom;

                          WindowsAPI.Win32API.LineEx(hdc, left, top,
                          right,
                          top, linepen);
                          WindowsAPI.Win32API.LineEx(hdc, left, top,
                          left,
                          bottom, linepen);
                          WindowsAPI.Win32API.LineEx(hdc,
                            right,
                          top,
                          right,
                          bottom, sspen);
                          WindowsAPI.Win32API.LineEx(hdc, left, bottom,
                          right,
                          bottom, sspen);

                          // textInset = 1 moves the text one pixel inward on each side so it stays inside
                          // the box border. It is reset to 0 only once per row, so later cells in
                          // the same row keep the shift.
                          textInset = 1;
                        }
                      }
                    }
                    //*Editコントロールの描画
                    //*該当タグが入っていた場合の描画
                    int buttonWidth = 0;
                    /* 該当タグが入っていた場合の描画 */
                    if (_gData.VirtualModeNoEditView ||
                       (activeCell.Y == rownum && (activeCell.X == c && !_gData.VirtualModeNoEditView) || DesignMode))
                    {
                      // For "B" marks, or marks starting with "D", the stored value "#2" means
                      // blank and is shown as an empty string.
                      if (_gData.itemPoint[c].editMark.IndexOf("B") >= 0 || _gData.itemPoint[c].editMark.IndexOf("D") == 0)
                      {
                        //ブランク指定の場合。値をブランクにしておく
                        if (sb.ToString() == "#2")
                        {
                          sb.Length = 0;
                        }
                      }
                      // "M" marks and marks starting with "D" draw a combo box in the centred box.
                      // The combo is editable unless #READONLY is present, and afterwards ftn is
                      // selected again for the text that follows.
                      if (_gData.itemPoint[c].editMark.IndexOf("M") >= 0 || _gData.itemPoint[c].editMark.IndexOf("D") == 0)
                      {
                        int boxHeight = tx.Height;
                        int boxOffset = _gData.itemPoint[c].height + linetop - 1 - (linetop + 1);
                        //中央寄せ移動座標の計算
                        boxOffset = (boxOffset - boxHeight) / 2 - 1;

                        //NOVISIBLEタグがついている場合は四角の描画を行わない
                        if (!_gData.dcTextDispControl.ContainsKey("#NOVISIBLE"))
                        {
                          //コンボの描画
                          VComboDraw(hdc, hdcC, ftn, _gData.itemPoint[c].left + 1,
                            _gData.itemPoint[c].top + linetop + 1 + boxOffset, _gData.itemPoint[c].left + _gData.itemPoint[c].width - 2,
                            _gData.itemPoint[c].top + linetop + 1 + boxOffset + boxHeight,
                            !_gData.dcTextDispControl.ContainsKey("#READONLY"));
                          WindowsAPI.Win32API.SelectObject(hdc, ftn);
                        }
                        // buttonWidth reserves 15 pixels on the right for the combo button, so text does
                        // not run under it.
                        buttonWidth = 15;

                        //Dの場合は、yyyy/mm/ddに変換する。
                        if (_gData.itemPoint[c].editMark.IndexOf("D") == 0)
                        {
                          // Date marks reformat the value: D0 and D3 use slashes, D1 and D4
                          // hyphens, D2 and D5 Japanese units, with D3 to D5 adding the time.
                          // Unparseable text becomes the current time first, and other D marks
                          // leave the text unchanged.
                          string text = "";

                          if (sb.ToString().Trim() != "")
                          {
                            try
                            {
                              //時間形式のチェック
                              DateTime.Parse(sb.ToString());
                            }
                            catch
                            {
                              //時間形式でない場合は、当日を入れる
                              sb.Length = 0;
                              sb.Append(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                            }

                            if (_gData.itemPoint[c].editMark == "D0")
                            {
                              text = DateTime.Parse(sb.ToString()).ToString("yyyy/MM/dd");
                            }
                            //ハイフン版
                            if (_gData.itemPoint[c].editMark == "D1")
                            {
                              text = DateTime.Parse(sb.ToString()).ToString("yyyy-MM-dd");
                            }
                            //日本語版
                            if (_gData.itemPoint[c].editMark == "D2")
                            {
                              text = DateTime.Parse(sb.ToString()).ToString("yyyy年MM月dd日");
                            }
                            //D3
                            if (_gData.itemPoint[c].editMark == "D3")
                            {
                              text = DateTime.Parse(sb.ToString()).ToString("yyyy/MM/dd HH:mm:ss");
                            }
                            //ハイフン版
                            if (_gData.itemPoint[c].editMark == "D4")
                            {
                              text = DateTime.Parse(sb.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            //日本語版
                            if (_gData.itemPoint[c].editMark == "D5")
                            {
                              text = DateTime.Parse(sb.ToString()).ToString("yyyy年MM月dd日 HH時mm分ss秒");
                            }
                          }
                          if (text != "")
                          {
                            sb.Length = 0;
                            sb.Append(text);
                          }
                        }
                      }
                    }

                    /*プログレスバータグの処理の場合 */
                    if (_gData.itemPoint[c].editMark.IndexOf("P") >= 0)
                    {
                      int boxHeight = tx.Height;

                      int boxOffset = _gData.itemPoint[c].height + linetop - 1 - (linetop + 1);
                      //中央寄せ移動座標の計算
                      boxOffset = (boxOffset - boxHeight) / 2 - 1;

                      //プログレスバーの描画
                      VProgressDraw(hdc, _gData.itemPoint[c].left + 1,
                        _gData.itemPoint[c].top + linetop + 1 + boxOffset, _gData.itemPoint[c].left + _gData.itemPoint[c].width - 2,
                        _gData.itemPoint[c].top + linetop + 1 + boxOffset + boxHeight, sb.ToString());
                    }
                    /* Bar描画 */
                    if (sb.ToString().IndexOf("#BAR:") == 0)
                    {
                      int lh = _gData.lineHeight / 2;
                      lh = lh / 2;
                      VBarDraw(hdc, _gData.itemPoint[c].left, _gData.itemPoint[c].top + linetop + lh,
                        _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1, _gData.itemPoint[c].top + linetop + lh * 3, sb.ToString());
                    }
                    else
                    {
                      //*Barの描画

                      //*表示する文字の色の変更
                      //文字指定ではない場合
                      /* 表示する文字の色とテキストの表示 */
                      int span = 0;
                      int wUp = 0;
                      if (_gData.blTextDispControl)
                      {
                        // #SPAN n widens the text rectangle to end at column c + n. #SPAND n
                        // lowers the bottom by n lines and #SPANU n raises it. Both set
                        // flagSpanUD, and #SPANU wins when both are present.
                        if (_gData.dcTextDispControl.ContainsKey("#SPAN"))
                        {
                          string[] spanV = GetMacroParams(_gData.dcTextDispControl["#SPAN"]);
                          if (spanV.Length != 0)
                          {
                            span = int.Parse(spanV[0]);
                          }
                        }
                        if (_gData.dcTextDispControl.ContainsKey("#SPAND"))
                        {
                          string[] spanV = GetMacroParams(_gData.dcTextDispControl["#SPAND"]);
                          _gData.flagSpanUD = true;
                          if (spanV.Length != 0)
                          {
                            wUp = int.Parse(spanV[0]) * lineHeight;
                          }
                        }
                        if (_gData.dcTextDispControl.ContainsKey("#SPANU"))
                        {
                          string[] spanV = GetMacroParams(_gData.dcTextDispControl["#SPANU"]);
                          _gData.flagSpanUD = true;
                          if (spanV.Length != 0)
                          {
                            wUp = (int.Parse(spanV[0]) * lineHeight) * -1;
                          }
                        }


                        // #ALIGN changes the column's align in itemPoint for this cell and keeps
                        // the old value in align. With no parameter, align stays empty and nothing
                        // is changed.
                        if (_gData.dcTextDispControl.ContainsKey("#ALIGN"))
                        {
                          align = "";
                          string[] alignV = GetMacroParams(_gData.dcTextDispControl["#ALIGN"]);

                          if (alignV.Length != 0)
                          {
                            align = _gData.itemPoint[c].align;

                            _gData.itemPoint[c].align = alignV[0];
                          }
                        }
                      }

                      // The text rectangle spans from this column to the span column's right edge,
                      // minus the combo button and the inset. Left 100 and width 80 with a combo
                      // give right = 100 + 79 - 15 = 164.
                      int left = _gData.itemPoint[c].left + 1 + textInset;
                      int top = _gData.itemPoint[c].top + linetop + 1;
                      int right = _gData.itemPoint[c + span].left + _gData.itemPoint[c + span].width - 1 - buttonWidth - textInset;
                      int bottom = _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop - 1 + wUp;

                      //タグ情報を外したコードに変更する
                      if (_gData.blTextDispControl)
                      {
                        if (_gData.dcTextDispControl.Count > 0)
                        {
                          // Each tag value followed by a colon is cut out of the text, so only the
                          // visible part is drawn.
                          foreach (string key in _gData.dcTextDispControl.Keys)
                          {
                            sb = sb.Replace(_gData.dcTextDispControl[key] + ":", "");
                          }
                        }

                        //カンマを入れる項目の場合
                        if (_gData.dcTextDispControl.ContainsKey("#CAMMA") || _gData.itemPoint[c].editMark.IndexOf("EDC") >= 0)
                        {
                          long d = 0;
                          try
                          {
                            d = long.Parse(sb.ToString());
                            sb.Length = 0;
                            sb.Append(d.ToString("#,##0"));
                          }
                          catch
                          {
                          }
                        }
                      }
                      if (_gData.dcTextDispControl.ContainsKey("#NOVISIBLE"))
                      {
                        sb.Length = 0;
                      }

                      // #WORDWRAP TRUE or any other value overrides the grid-wide wordWrap setting
                      // for this cell only.
                      wordWrapMode = _gData.wordWrap;
                      if (_gData.dcTextDispControl.ContainsKey("#WORDWRAP"))
                      {
                        string[] wordWrapV = GetMacroParams(_gData.dcTextDispControl["#WORDWRAP"]);
                        if (wordWrapV.Length != 0)
                        {
                          //結果がTRUEのとき
                          if (wordWrapV[0].ToUpper() == "TRUE")
                          {
                            wordWrapMode = true;
                          }
                          else
                          {
                            wordWrapMode = false;
                          }
                        }
                      }

                      if (!wordWrapMode)
                      {
                        if (ccFont != textColor)
                        {
                          ccFont = textColor;
                          WindowsAPI.Win32API.SetTextColor(hdc,
                           WindowsAPI.Win32API.ColorRef(textColor, shadeLevel));

                        }
                        // Boost mode draws with ExtTextOut inside the column's own rectangle. It
                        // ignores spans, margins, TopPadding and the #FONT and #BAR_TEXTOUT tags.
                        if (BoostMode)
                        {
                          /* 高速モード（描画結果がおかしくなる場合がある）の場合 */
                          WindowsAPI.Win32API.ExtTextOut(hdc, _gData.itemPoint[c].left + 1 + textInset,
                            _gData.itemPoint[c].top + linetop + 1,
                            _gData.itemPoint[c].left + _gData.itemPoint[c].width - 1 - buttonWidth - textInset,
                            _gData.itemPoint[c].top + _gData.itemPoint[c].height + linetop - 1, sb,
                            _gData.itemPoint[c].align);
                        }
                        else
                        {
                          //バーじゃない場合は、出力、バーで文字列を表示しない指定がされている場合は描かない
                          bool textOutSW = true;
                          // A "P" column whose #BAR_TEXTOUT parameter is not TRUE shows only the
                          // bar, without its text.
                          if (_gData.itemPoint[c].editMark.IndexOf("P") >= 0 && _gData.dcTextDispControl.ContainsKey("#BAR_TEXTOUT"))
                          {
                            string[] textOut = GetMacroParams(_gData.dcTextDispControl["#BAR_TEXTOUT"]);
                            if (textOut.Length >= 1 && textOut[0].ToUpper().Trim() != "TRUE")
                            {
                              textOutSW = false;
                            }
                          }

                          if (textOutSW)
                          {

                            // #FONT takes a face name, a style (Normal, Bold, Italic or Underline,
                            // anything else Regular), a size, and optionally a colour. With fewer
                            // than three parameters, testft stays zero and that handle is what
                            // DrawTextEx receives.
                            if (_gData.dcTextDispControl.ContainsKey("#FONT"))
                            {
                              string[] fontSetting = GetMacroParams(_gData.dcTextDispControl["#FONT"]);
                              //フォント描画
                              for (int idx = 0; idx < fontSetting.Length; idx++)
                                fontSetting[idx] = fontSetting[idx].Trim();

                              //一時的に設定するフォント
                              IntPtr testft = IntPtr.Zero;
                              if (fontSetting.Length >= 3)
                              {
                                FontStyle fs = (fontSetting[1] == "Normal" ? FontStyle.Regular :
                                  (fontSetting[1] == "Bold" ? FontStyle.Bold :
                                  (fontSetting[1] == "Italic" ? FontStyle.Italic :
                                  (fontSetting[1] == "Underline" ? FontStyle.Underline : FontStyle.Regular))));

                                testft = WindowsAPI.Win32API.SetFont(hdc, int.Parse(fontSetting[2]), new StringBuilder(fontSetting[0]), fs);
                              }

                              Color cs = textColor;
                              if (fontSetting.Length >= 4)
                              {
                                cs = GetColorCode(fontSetting[3]);
                                WindowsAPI.Win32API.SetTextColor(hdc,
                                 WindowsAPI.Win32API.ColorRef(cs, shadeLevel));
                              }

                              // TextMargin moves all four edges, and TopPadding moves the top as
                              // well.
                              WindowsAPI.Win32API.DrawTextEx(hdc, hdcC, left + _gData.TextMargin.Left, top + _gData.TopPadding + _gData.TextMargin.Top,
                                right + _gData.TextMargin.Right, bottom + _gData.TextMargin.Bottom, testft,
                                sb, false, _gData.itemPoint[c].align);
                              // textColor goes back to the cached colour, so later cells are not drawn in
                              // the #FONT colour.
                              textColor = ccFont;
                              WindowsAPI.Win32API.SetTextColor(hdc,
                                    WindowsAPI.Win32API.ColorRef(textColor, shadeLevel));
                              // ftn is selected again before testft is deleted, so the DC does not
                              // keep the temporary font.
                              WindowsAPI.Win32API.SelectObject(hdc, ftn);
                              WindowsAPI.Win32API.DeleteObject(testft);
                            }
                            else
                            {
                              WindowsAPI.Win32API.DrawTextEx(hdc, hdcC, left + _gData.TextMargin.Left, top + _gData.TopPadding + _gData.TextMargin.Top,
                                right + _gData.TextMargin.Right, bottom + _gData.TextMargin.Bottom, ftn,
                                sb, false, _gData.itemPoint[c].align);

                            }
                          }
                        }

                        //RUBI記法の描画

                        if (_gData.dcTextDispControl.ContainsKey("#RUBI"))
                        {
                          string rubiText = "";
                          string[] fontSetting = GetMacroParams(_gData.dcTextDispControl["#RUBI"]);
                          //フォント描画
                          for (int idx = 0; idx < fontSetting.Length; idx++)
                            fontSetting[idx] = fontSetting[idx].Trim();

                          //一時的に設定するフォント
                          IntPtr testft = IntPtr.Zero;
                          // #RUBI parameters are name, style, size, colour, ruby text, align.
                          // With four, the fourth is the ruby text; without an align it is "L".
                          if (fontSetting.Length >= 3)
                          {
                            FontStyle fs = (fontSetting[1] == "Normal" ? FontStyle.Regular :
                              (fontSetting[1] == "Bold" ? FontStyle.Bold :
                              (fontSetting[1] == "Italic" ? FontStyle.Italic :
                              (fontSetting[1] == "Underline" ? FontStyle.Underline : FontStyle.Regular))));

                            testft = WindowsAPI.Win32API.SetFont(hdc, int.Parse(fontSetting[2]), new StringBuilder(fontSetting[0]), fs);

                            if (fontSetting.Length >= 4)
                              rubiText = fontSetting[3];
                          }

                          Color cs = textColor;
                          // With five or more parameters, index 3 is read as the colour and index
                          // 4 replaces the ruby text taken from index 3.
                          if (fontSetting.Length >= 5)
                          {
                            cs = GetColorCode(fontSetting[3]);
                            rubiText = fontSetting[4];
                          }

                          //フォントサイズを取るため見栄えは悪いが一時的に位置を下にずらす。
                          Point tSize = Win32API.getTextSize(hdc, new StringBuilder("A"));

                          WindowsAPI.Win32API.DrawText(hdc, hdcC, left, top - 1,
                            right, top + tSize.Y, testft,
                            new StringBuilder(rubiText), cs.R, cs.G, cs.B, 100, true, fontSetting.Length >= 6 ? fontSetting[5] : "L");
                          WindowsAPI.Win32API.DeleteObject(testft);
                          WindowsAPI.Win32API.SelectObject(hdc, ftn);
                          WindowsAPI.Win32API.SetTextColor(hdc,
                                WindowsAPI.Win32API.ColorRef(textColor, shadeLevel));
                        }
                      }
                      else
                      {
                        //ワードラップの場合

                        try
                        {

                          //バーじゃない場合は、出力、バーで文字列を表示しない指定がされている場合は描かない
                          bool textOutSW = true;
                          if (_gData.itemPoint[c].editMark.IndexOf("P") >= 0 && _gData.dcTextDispControl.ContainsKey("#BAR_TEXTOUT"))
                          {
                            string[] textOut = GetMacroParams(_gData.dcTextDispControl["#BAR_TEXTOUT"]);
                            if (textOut.Length >= 1 && textOut[0].ToUpper().Trim() != "TRUE")
                            {
                              textOutSW = false;
                            }
                          }

                          if (textOutSW)
                          {
                            if (_gData.dcTextDispControl.ContainsKey("#FONT"))
                            {
                              string[] fontSetting = GetMacroParams(_gData.dcTextDispControl["#FONT"]);
                              //フォント描画
                              for (int idx = 0; idx < fontSetting.Length; idx++)
                                fontSetting[idx] = fontSetting[idx].Trim();

                              //一時的に設定するフォント
                              IntPtr testft = IntPtr.Zero;
                              if (fontSetting.Length >= 3)
                              {
                                FontStyle fs = (fontSetting[1] == "Normal" ? FontStyle.Regular :
                                  (fontSetting[1] == "Bold" ? FontStyle.Bold :
                                  (fontSetting[1] == "Italic" ? FontStyle.Italic :
                                  (fontSetting[1] == "Underline" ? FontStyle.Underline : FontStyle.Regular))));

                                testft = WindowsAPI.Win32API.SetFont(hdc, int.Parse(fontSetting[2]), new StringBuilder(fontSetting[0]), fs);
                              }

                              Color cs = textColor;
                              if (fontSetting.Length >= 4)
                              {
                                cs = GetColorCode(fontSetting[3]);
                              }
                              // Word-wrapped text uses DrawText with the colour passed directly at
                              // level 100 and the wrap flag true. It does not use the cached text
                              // colour.
                              WindowsAPI.Win32API.DrawText(hdc, hdcC, left + _gData.TextMargin.Left, top + _gData.TopPadding + _gData.TextMargin.Top,
                                right + _gData.TextMargin.Right, bottom + _gData.TextMargin.Bottom, testft,
                                sb, cs.R, cs.G,
                                cs.B, 100, true, _gData.itemPoint[c].align);

                              WindowsAPI.Win32API.DeleteObject(testft);
                              WindowsAPI.Win32API.SelectObject(hdc, ftn);

                            }
                            else
                            {
                              WindowsAPI.Win32API.DrawText(hdc, hdcC, left + _gData.TextMargin.Left, top + _gData.TopPadding + _gData.TextMargin.Top,
                                right + _gData.TextMargin.Right, bottom + _gData.TextMargin.Bottom, ftn,
                                sb, textColor.R, textColor.G,
                                textColor.B, 100, true, _gData.itemPoint[c].align);
                            }
                          }

                          //RUBI記法の描画

                          if (_gData.dcTextDispControl.ContainsKey("#RUBI"))
                          {
                            string rubiText = "";
                            string alignRUBI = "L";
                            string[] fontSetting = GetMacroParams(_gData.dcTextDispControl["#RUBI"]);
                            //フォント描画
                            for (int idx = 0; idx < fontSetting.Length; idx++)
                              fontSetting[idx] = fontSetting[idx].Trim();
                            //一時的に設定するフォント
                            IntPtr testft = IntPtr.Zero;
                            if (fontSetting.Length >= 3)
                            {
                              FontStyle fs = (fontSetting[1] == "Normal" ? FontStyle.Regular :
                                (fontSetting[1] == "Bold" ? FontStyle.Bold :
                                (fontSetting[1] == "Italic" ? FontStyle.Italic :
                                (fontSetting[1] == "Underline" ? FontStyle.Underline : FontStyle.Regular))));

                              testft = WindowsAPI.Win32API.SetFont(hdc, int.Parse(fontSetting[2]), new StringBuilder(fontSetting[0]), fs);

                              if (fontSetting.Length >= 4)
                                rubiText = fontSetting[3];
                              if (fontSetting.Length >= 6)
                                alignRUBI = fontSetting[5];
                            }

                            Color cs = textColor;
                            // As in the plain-text branch, the colour and the ruby text come with
                            // five parameters or more.
                            if (fontSetting.Length >= 5)
                            {
                              cs = GetColorCode(fontSetting[3]);
                              rubiText = fontSetting[4];
                            }

                            //フォントサイズを取るため見栄えは悪いが一時的に位置を下にずらす。
                            Point tSize = Win32API.getTextSize(hdc, new StringBuilder("A"));

                            // In wrap mode the ruby band also moves with TextMargin, which the
                            // non-wrapping path does not apply.
                            WindowsAPI.Win32API.DrawText(hdc, hdcC, left + _gData.TextMargin.Left, top - 1 + _gData.TextMargin.Top,
                              right + _gData.TextMargin.Right, top + tSize.Y + _gData.TextMargin.Bottom, testft,
                              new StringBuilder(rubiText), cs.R, cs.G, cs.B, 100, true, alignRUBI);
                            WindowsAPI.Win32API.DeleteObject(testft);
                            WindowsAPI.Win32API.SelectObject(hdc, ftn);

                            WindowsAPI.Win32API.SetTextColor(hdc,
                                  WindowsAPI.Win32API.ColorRef(textColor, shadeLevel));
                          }
                        }
                        catch
                        {
                        }
                      }
                      // Restores the column alignment saved before #ALIGN changed it.
                      if (align != "")
                      {
                        _gData.itemPoint[c].align = align;
                        align = "";
                      }
                      //フォントを戻す
                      if (_gData.ItemFont.Count > 0)
                      {
                        if (_gData.ItemFont.Contains(c))
                        {
                          //フォントのリソースを解放
                          WindowsAPI.Win32API.DeleteObject(ftn);
                          // The default font is recreated after a per-column font. The following
                          // cells and the finally block then work with the standard ftn.
                          ftn = WindowsAPI.Win32API.SetFont(hdc, (int)_gData.ft.Size, new StringBuilder(_gData.ft.FontFamily.Name), _gData.ft.Style);
                        }
                      }
                    }//通常描画モードの場合
                  }
                }
              }
            }
          }
          //アクティブセルカーソルの描画
          if (_gData.selectionMode != SELECTION_MODE.sNone && !_gData.DrawDisable && !_gData.CursorOff &&

            _gData.reverseRow.Count != 0 && ActiveRow == r && _gData.selectBorder)
          {
            int left = 0;
            int top = 0 + linetop;
            int right = width - 2;
            int bottom = height - 2 + linetop;
            // In CELL mode the frame surrounds the whole record, with SelectBorderWidth nested
            // lines on each side; a width of 2 draws two rectangles one pixel apart. Other modes
            // draw a single line under the record.
            if (_gData.CursorMode == CURSOR_MODE.CELL)
            {
              for (int y = 0; y < _gData.SelectBorderWidth; y++)
              {
                WindowsAPI.Win32API.LineEx(hdc, left + y, top,
                    left + y, bottom, cupen);
                WindowsAPI.Win32API.LineEx(hdc, left, top + y,
                  right, top + y, cupen);
                WindowsAPI.Win32API.LineEx(hdc,
                  right - y, bottom,
                  right - y,
                  top, cupen);
                WindowsAPI.Win32API.LineEx(hdc, right, bottom - y,
                    left, bottom - y, cupen);
              }
            }
            else
            {
              WindowsAPI.Win32API.LineEx(hdc, right, bottom,
                  left, bottom, cupen);
            }
          }
        }
        //ブーストモードの時の罫線描画
        if (BoostMode && _gData.GridLine)
        {
          // endRow is the position one past the last data row, counting the header.
          int endRow = _gData.item.Tables[0].Rows.Count + (_gData.headerDisplay ? 1 : 0);

          // Boost-mode horizontal lines are placed relative to srow, one lineHeight apart, at (r -
          // srow + 1) * lineHeight - 1.
          for (int r = srow; r <= erow; r++)
          {
            if (_gData.item.Tables.Count > 0)
            {
              // Positions past endRow get no line, so empty space below the data stays unruled.
              if (r > endRow) break;
            }

            WindowsAPI.Win32API.LineEx(hdc,
                 0,
                (r - srow + 1) * _gData.lineHeight - 1,
                this.Width - vscrBar.Width,
                 (r - srow + 1) * _gData.lineHeight - 1,
                linepen);
          }

          // Vertical lines run one pixel left of each column, from one record height down to the
          // end of the data. With 8 rows plus the header, scrollPos 2 and 20 pixel records, they
          // end at (9 - 2) * 20 = 140.
          for (int c = 0; c < _gData.itemPoint.Length; c++)
          {
            WindowsAPI.Win32API.LineEx(hdc, _gData.itemPoint[c].left - 1,
                _gData.lineHeight * _gData.columnsList.Count,
                 _gData.itemPoint[c].left - 1,
                (endRow - scrollPos) * _gData.lineHeight * _gData.columnsList.Count, linepen);
          }
        }
        //非同期読み込みの開始
        if (loadGraph && !GraphThreading)
        {
          Thread th = new Thread(new ThreadStart(GraphicsLoad));
          th.Start();
        }

        CheckDebugLog("終了");
      }
      catch (Exception e)
      {
        // Any failure is rethrown as a new Exception whose message is the getFuncName() result, "
        // : " and the original message. The finally block still runs.
        throw new Exception(getFuncName() + " : " + e.Message);
      }
      finally
      {
        // Brushes are deleted only when they were created. The pens, the current font handle and
        // the clip region are deleted unconditionally, including after an early failure.
        if (m_BortFillBrush != IntPtr.Zero)
          WindowsAPI.Win32API.DeleteObject(m_BortFillBrush);
        if (m_GridFillBrushO != IntPtr.Zero)
          WindowsAPI.Win32API.DeleteObject(m_GridFillBrushO);
        if (m_GridFillBrushE != IntPtr.Zero)
          WindowsAPI.Win32API.DeleteObject(m_GridFillBrushE);
        if (m_GridFillBrushR != IntPtr.Zero)
          WindowsAPI.Win32API.DeleteObject(m_GridFillBrushR);
        if (m_GridFillBrushS != IntPtr.Zero)
          WindowsAPI.Win32API.DeleteObject(m_GridFillBrushS);
        if (m_GridFillBrushW != IntPtr.Zero)
          WindowsAPI.Win32API.DeleteObject(m_GridFillBrushW);
        if (m_GridFillBrushX != IntPtr.Zero)
          WindowsAPI.Win32API.DeleteObject(m_GridFillBrushX);
        if (m_GridFillBrushG != IntPtr.Zero)
          WindowsAPI.Win32API.DeleteObject(m_GridFillBrushG);
        WindowsAPI.Win32API.DeleteObject(solidPenRGB);
        WindowsAPI.Win32API.DeleteObject(linepen);
        WindowsAPI.Win32API.DeleteObject(cupen);
        WindowsAPI.Win32API.DeleteObject(eupen);
        WindowsAPI.Win32API.DeleteObject(sspen);
        WindowsAPI.Win32API.DeleteObject(ftn);
        WindowsAPI.Win32API.DeleteObject(hRgn);
        // The "ALIGN" key is removed from dcTextDispControl after every call, whether the drawing
        // finished or threw.
        _gData.dcTextDispControl.Remove("ALIGN");
      }
    }
  }
}
