using System.Drawing;

namespace CalriRen.Properties {
	/// <summary>
	/// ライブラリの画像リソース。
	/// 元の画像が無いため、空白の画像で代用している。
	/// </summary>
	internal class Resources {



		/// <summary>
		/// 縦線表示ボタンの背景画像(空白)
		/// </summary>
		internal static Bitmap checkVLine {
			get { return new Bitmap(34, 34); }
		}



		/// <summary>
		/// 横線表示ボタンの背景画像(空白)
		/// </summary>
		internal static Bitmap checkULine {
			get { return new Bitmap(34, 34); }
		}
	}
}
