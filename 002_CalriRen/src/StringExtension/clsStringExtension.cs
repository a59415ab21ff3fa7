using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace CalriRen.StringExtension {
	/// <summary>
	/// 文字列を拡張する
	/// </summary>
	public class clsStringExtension {



		public clsStringExtension() {
		}



		/// <summary>
		/// カンマ区切りの文字列を分割し、各要素の前後の空白を除いて返します。<br>
		/// </summary>
		/// <param name="s">カンマ区切りの文字列</param>
		/// <returns>分割した配列(引数がnullの場合はnull)</returns>
		public string[] csvSplit(string s) {
			if (s == null) {
				return null;
			}
			string[] ret = s.Split(',');
			for (int i = 0;i < ret.Length;i++) {
				ret[i] = ret[i].Trim();
			}
			return ret;
		}



		/// <summary>
		/// 正規表現に一致した文字列を順に返します。<br>
		/// </summary>
		/// <param name="input">対象文字列</param>
		/// <param name="pattern">正規表現</param>
		/// <returns>一致した文字列の配列(一致しない場合は空の配列)</returns>
		public string[] getMatch(string input, string pattern) {
			List<string> ret = new List<string>();
			foreach (Match m in Regex.Matches(input, pattern)) {
				ret.Add(m.Value);
			}
			return ret.ToArray();
		}
	}
}
