using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MireRia.Controls
{
    /// <summary>
    /// 色リストを同じ幅の色見本として並べて描くパネル。SelectedColorの見本に枠を付ける(-1は選択なし)。
    /// </summary>
    public class ExColorPanel : Panel
    {
        public List<Color> ColorList { get; set; } = new List<Color>();
        public int SelectedColor { get; set; } = -1;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ColorList == null || ColorList.Count == 0) return;
            int sepWidth = Width / ColorList.Count;
            for (int i = 0; i < ColorList.Count; i++)
            {
                Rectangle r = new Rectangle(i * sepWidth, 0, sepWidth - 1, Height - 1);
                using (SolidBrush b = new SolidBrush(ColorList[i]))
                {
                    e.Graphics.FillRectangle(b, r);
                }
                // 透明は斜線で示す
                if (ColorList[i] == Color.Transparent)
                {
                    e.Graphics.DrawLine(Pens.Red, r.Left, r.Bottom, r.Right, r.Top);
                }
                e.Graphics.DrawRectangle(Pens.Gray, r);
            }
            if (SelectedColor > -1 && SelectedColor < ColorList.Count)
            {
                using (Pen p = new Pen(Color.Orange, 3))
                {
                    e.Graphics.DrawRectangle(p, SelectedColor * sepWidth + 1, 1, sepWidth - 3, Height - 3);
                }
            }
        }
    }
}
