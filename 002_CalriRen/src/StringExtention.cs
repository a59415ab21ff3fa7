namespace CalriRen {
	/// <summary>
	/// 文字列を拡張する
	/// </summary>
	public static class StringExtention {



		/// <summary>
		/// 文字列が、配列のいずれかの要素と一致するかを返します。<br>
		/// </summary>
		/// <param name="word">対象文字列</param>
		/// <param name="words">比較する文字列の配列</param>
		/// <returns>一致する要素がある場合true</returns>
		public static bool CompWordInWordArgs(string word, string[] words) {
			foreach (string w in words) {
				if (w == word) {
					return true;
				}
			}
			return false;
		}



		/// <summary>
		/// 関数形式 funcName(param) の括弧内の文字列を返します。<br>
		/// 例 getFuncParam("ENTERMOVE", "ENTERMOVE(TXTB)") → "TXTB"
		/// </summary>
		/// <param name="funcName">関数名</param>
		/// <param name="text">対象文字列</param>
		/// <returns>括弧内の文字列(無い場合は"")</returns>
		public static string getFuncParam(string funcName, string text) {
			int st = text.IndexOf(funcName + "(");
			if (st < 0) {
				return "";
			}
			st += funcName.Length + 1;
			int ed = text.IndexOf(")", st);
			if (ed < 0) {
				return "";
			}
			return text.Substring(st, ed - st);
		}
	}
}
