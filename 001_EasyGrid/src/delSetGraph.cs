using System.Drawing;

namespace EasyGrid
{
    /// <summary>
    /// 画像読込スレッドから SetGraph を UI スレッドで呼ぶ
    /// </summary>
    public delegate void delSetGraph(string path, Bitmap bmp);
}
