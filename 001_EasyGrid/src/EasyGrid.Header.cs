/*
 * Paints the grid's column header into a device context through Win32 wrappers and shades
 * rectangles with two-color gradients. headerDraw builds a GDI font from the grid font, picks the
 * header cell layout, paints the header background, highlights the cell at titleReverse, then
 * draws each comma-separated caption inside a bevelled frame. A StringBuilder records each step
 * reached, so a failure is rethrown with that trace, and the font handle is deleted in finally
 * even on the early return.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using EasyGrid.Model;
using EasyGrid.WindowsAPI;

namespace EasyGrid
{
    public partial class EasyGrid : UserControl
    {
		/// <summary>
		/// ItemNo indexes ItemFont; the new font keeps the control font's family and takes only
		/// size and style from the arguments.
		/// </summary>
		public void SetItemFontSize(int ItemNo, float fPoint, FontStyle fs)
        {
			_gData.ItemFont[ItemNo] = new System.Drawing.Font(Font.Name, fPoint, fs);
		}

		public void headerDraw(IntPtr hdc, IntPtr hdcC)
		{
			StringBuilder sb = new StringBuilder();
			// This handle is passed to every DrawText call below and released in the finally
			// block.
			IntPtr font = WindowsAPI.Win32API.SetFont(hdc, (int)_gData.ft.Size, new StringBuilder(_gData.ft.FontFamily.Name), _gData.ft.Style);
			try
			{
				sb.Append("Font PointerOK\n");

				ITEM_POINT[] point;
				// headerPoint takes precedence, and itemPoint is the fallback; when both are null
				// nothing is drawn.
				if (_gData.headerPoint != null)
				{
					point = _gData.headerPoint;
				}
				else
				{
					point = _gData.itemPoint;
				}
				if (point == null) return;

				sb.Append("Header巡回\n");

				// The flat branch fills band i of the header, while the gradient branch repaints
				// rows 0 to lineHeight-1 across the full width on every pass.
				for (int i = 0; i < _gData.columnsList.Count; i++)
				{
					sb.Append("i = " + i.ToString() + " / clmCount = " + _gData.columnsList.Count.ToString() + "\n");
					if (_gData.Gradation)
					{
						int lightR = _gData.headBackLightColor.R;
						int lightG = _gData.headBackLightColor.G;
						int lightB = _gData.headBackLightColor.B;
						int darkR = _gData.headBackDarkColor.R;
						int darkG = _gData.headBackDarkColor.G;
						int darkB = _gData.headBackDarkColor.B;
						long difR = lightR - darkR;
						long difG = lightG - darkG;
						long difB = lightB - darkB;

						sb.Append("Gradation\n");
						for (int j = 0; j < _gData.lineHeight; j++)
						{
							// lineHeight must be at least 2 for this divisor. For example, with
							// light R 240, dark R 120 and lineHeight 5, rows 0, 2 and 4 get 240,
							// 180 and 120, fading from light at the top to dark at the bottom.
							int R = lightR - ((int)(difR * j)) / (_gData.lineHeight - 1);
							int G = lightG - ((int)(difG * j)) / (_gData.lineHeight - 1);
							int B = lightB - ((int)(difB * j)) / (_gData.lineHeight - 1);
							WindowsAPI.Win32API.Line(hdc, 0, j, _gData.columnsAllWidth, j, 1, R, G, B, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
						}
					}
					else
					{
						WindowsAPI.Win32API.FillRect(hdc, 0, i * _gData.lineHeight, _gData.columnsAllWidth,
							(1+i)* _gData.lineHeight, _gData.headBackColor, 100);
					}
				}
				sb.Append("Point巡回\n");
				for (int i = 0; i < point.Length; i++)
				{
					sb.Append("i = " + i.ToString() + " / point = " + point.Length.ToString() + "\n");
					// Only the cell whose index equals titleReverse gets the light fill, so an
					// out-of-range value highlights nothing.
					if (i == _gData.titleReverse)
					{
						WindowsAPI.Win32API.FillRect(hdc, point[i].left, point[i].top, point[i].left + point[i].width - 1, point[i].top + point[i].height, _gData.headBackLightColor, 100);
					}
				}
				sb.Append("Header文字描画\n");
				if (_gData.headerString != "")
				{
					// The i-th caption pairs with point[i]. Captions beyond point.Length end the
					// loop, and zero-width cells are skipped.
					string[] header = _gData.headerString.Split(',');
					for (int i = 0; i < header.Length; i++)
					{
						sb.Append("i = " + i.ToString() + " / HeadLen = " + header.Length.ToString() + "\n");
						if (point.Length <= i) { break; }
						if (point[i].width != 0)
						{
							// For a caption such as "#BACKCOLOR(...):Name", the cell is filled
							// with the parsed color and only the text after the first colon is
							// drawn. Anything after a second colon is dropped.
							if (header[i].IndexOf("#BACKCOLOR(") >= 0)
							{
								sb.Append("BKC : " + header[i]);
								Color backColor = GetColorCode(GetMacroParamsOne(header[i]));
								if (header[i].Split(':').Length > 1)
								{
									header[i] = header[i].Split(':')[1];
								}
								WindowsAPI.Win32API.FillRect(hdc, point[i].left, point[i].top, point[i].left + point[i].width - 2, point[i].top + point[i].height - 1, backColor, 100);
							}
							// The next lines frame the cell with light top and left edges, dark
							// inner bottom and right edges, and black outer right and bottom
							// lines.
							WindowsAPI.Win32API.Line(hdc, point[i].left, point[i].top, point[i].left + point[i].width - 2, point[i].top, 1, _gData.headBackLightColor, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
							WindowsAPI.Win32API.Line(hdc, point[i].left, point[i].top, point[i].left, point[i].top + point[i].height - 1, 1, _gData.headBackLightColor, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
							WindowsAPI.Win32API.Line(hdc, point[i].left + point[i].width - 2, point[i].top + point[i].height - 1, point[i].left, point[i].top + point[i].height - 1, 1, _gData.headBackDarkColor, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
							WindowsAPI.Win32API.Line(hdc, point[i].left + point[i].width - 2, point[i].top, point[i].left + point[i].width - 2, point[i].top + point[i].height - 1, 1, _gData.headBackDarkColor, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
							WindowsAPI.Win32API.Line(hdc, point[i].left + point[i].width - 1, point[i].top, point[i].left + point[i].width - 1, point[i].top + point[i].height, 1, Color.Black, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
							WindowsAPI.Win32API.Line(hdc, point[i].left, point[i].top + point[i].height, point[i].left + point[i].width - 1, point[i].top + point[i].height, 1, Color.Black, 100, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
							// The caption is inset 2 pixels on every side of the cell.
							WindowsAPI.Win32API.DrawText(hdc, hdcC,
									point[i].left + 2, point[i].top + 2, point[i].left + point[i].width - 2, point[i].top + point[i].height - 2,
									font, new StringBuilder(header[i]),
								_gData.headForeColor.R, _gData.headForeColor.G, _gData.headForeColor.B, 100, true, "M");
						}
					}
				}
				sb.Append("終了\n");
				return;
			}
			catch (Exception ex)
			{
				// The appended trace shows the last step reached before the failure.
				throw new Exception(getFuncName() + " : " + ex.Message + "\n"+ sb.ToString());
			}
			finally
			{
				WindowsAPI.Win32API.DeleteObject(font);
			}
		}

		/// <summary>
		/// Shades the rectangle from c1 at the starting edge to c2 at the far edge. It also clears
		/// the shared flagSpanUD flag on every call. Any other BACK_GRADATION value draws nothing.
		/// </summary>
		private void FillGradation(IntPtr hdc, int sx,int sy, int ex, int ey,
			Color c1, Color c2, BACK_GRADATION bg)
		{
			int lightR = c1.R;
			int lightG = c1.G;
			int lightB = c1.B;
			int darkR = c2.R;
			int darkG = c2.G;
			int darkB = c2.B;
			long difR = lightR - darkR;
			long difG = lightG - darkG;
			long difB = lightB - darkB;

			_gData.flagSpanUD = false;
			if (bg == BACK_GRADATION.gLeft)
			{
				// The loop draws one vertical line per column, so the width ex - sx must be at
				// least 2.
				for (int j = 0; j < ex - sx; j++)
				{
					int R = lightR - ((int)(difR * j)) / (ex - sx - 1);
					int G = lightG - ((int)(difG * j)) / (ex - sx - 1);
					int B = lightB - ((int)(difB * j)) / (ex - sx - 1);
					WindowsAPI.Win32API.Line(hdc, sx + j, sy, sx + j, ey, 1, R, G, B, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
				}
			}
			else if ( bg == BACK_GRADATION.gMiddle )
			{
				// The left half runs from c1 to c2 and the right half runs back to c1. With an odd
				// width, for example sx 0 and ex 9, half is 4 and the last column, 8, stays
				// unpainted.
				int half = (ex - sx) / 2;
				for (int j = 0; j < half; j++)
				{
					int R = lightR - ((int)(difR * j)) / (half - 1);
					int G = lightG - ((int)(difG * j)) / (half - 1);
					int B = lightB - ((int)(difB * j)) / (half - 1);
					WindowsAPI.Win32API.Line(hdc, sx + j, sy, sx + j, ey, 1, R, G, B, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
				}

				// The difference is reversed so the second half starts at c2 and ends at c1.
				difR = darkR - lightR;
				difG = darkG - lightG;
				difB = darkB - lightB;

				for (int j = 0; j < half; j++)
				{
					int R = darkR - ((int)(difR * j)) / (half - 1);
					int G = darkG - ((int)(difG * j)) / (half - 1);
					int B = darkB - ((int)(difB * j)) / (half - 1);
					WindowsAPI.Win32API.Line(hdc, sx + half + j, sy, sx + half + j, ey, 1, R, G, B, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
				}

			}

			else if (bg == BACK_GRADATION.gTop)
			{
				// The loop draws one horizontal line per row, so the height ey - sy must be at
				// least 2.
				for (int j = 0; j < ey - sy; j++)
				{
					int R = lightR - ((int)(difR * j)) / (ey - sy - 1);
					int G = lightG - ((int)(difG * j)) / (ey - sy - 1);
					int B = lightB - ((int)(difB * j)) / (ey - sy - 1);
					WindowsAPI.Win32API.Line(hdc, sx, sy + j, ex, sy + j, 1, R, G, B, WindowsAPI.Win32API.PENSTYLE.PS_SOLID);
				}
			}
		}


	}
}
