using System.Windows.Forms;
using System.Collections;


namespace CalriRen.Controls {
	/// <summary>
	/// コントロールを拡張する
	/// </summary>
	public class ControlExtension {
		private Control[] allControls;



		public ControlExtension() {
		}



		/// <summary>
		/// 格納したアナライザしたコントロールを戻します。
		/// </summary>
		public Control[] getControls {
			get { return allControls;}
		}



		/// <summary>
		/// コントロール解析の対象とするコントロールを収集します。
		/// </summary>
		/// <param name="top">トップコントロール</param>
		public void initControlAnalize(Control top) {
			// This is a snapshot. Controls added to the form later are not found until this is
			// called again.
			allControls = GetAllControls(top);
		}



		/// <summary>
		/// 該当するコントロールのオブジェクトを返します。
		/// </summary>
		/// <param name="name">コントロール名</param>
		/// <returns>コントロール名がヒットしたオブジェクト(無い場合はnull)</returns>
		private Control GetControlNameByObject_orig(Control[] aryControl, string name) {
			// A null array means initControlAnalize has not run yet, and the lookup returns null.
			if (aryControl == null) {
				return null;
			}

			// The first exact, case-sensitive Name match wins, so with duplicate names the control
			// found earliest in pre-order is returned.
			foreach (Control tc in aryControl) {
				if (name == tc.Name) {
					return tc;
				}
			}
			return null;
		}



		/// <summary>
		/// 該当するコントロールのオブジェクトを返します。<br>
		/// initControlAnalize()メソッド起動後に使用できます。
		/// </summary>
		/// <param name="name">コントロール名</param>
		/// <returns>コントロール名がヒットしたオブジェクト(無い場合はnull)</returns>
		public Control GetControlNameByObject(string name) {
			return GetControlNameByObject_orig(allControls, name);
		}



		/// <summary>
		/// 該当するコントロールのオブジェクトを返します。<br>
		/// initControlAnalize()メソッド起動後に使用できます。
		/// </summary>
		/// <param name="name">コントロール名</param>
		/// <returns>コントロール名がヒットしたオブジェクト(無い場合はnull)</returns>
		public Control GetControlNameByObject(Control[] aryControl, string name) {
			return GetControlNameByObject_orig(aryControl, name);
		}



		/// <summary>
		/// 配下の全てのControlを取得
		/// </summary>
		/// <param name="top"></param>
		/// <returns></returns>
		private Control[] GetAllControls(Control top) {

			// Depth-first pre-order: each child comes before its own descendants, and siblings
			// keep the order of top.Controls. The top control itself is never included.
			ArrayList ret = new ArrayList();

			// 上位コントロールのすべてのコントロールに繰り返し
			foreach (Control c in top.Controls) {
				// そのコントロールをリストに加える
				ret.Add(c);

				// 再帰呼び出し
				ret.AddRange( GetAllControls(c) );
			}
			// 必要ならキャストして返す
			return (Control[])ret.ToArray(typeof(Control));
		}




	}
}
