using System;
using System.Data;
using System.Configuration;

namespace CalriRen.Controls {
	/// <summary>
	/// WebConfigMgr の概要の説明です
	/// </summary>
	public class WebConfigMgr {
		/// <summary>
		/// コンフィグ情報保管DataSet
		/// </summary>
		private DataSet _param;

		/// <summary>
		/// コンストラクター
		/// Web.Configからコンフィグ情報を取得する。<br>引数
		/// return： 無し
		/// </summary>
		public WebConfigMgr() {
			//Web.Configから、コンフィグ情報をすべて取得
			try {
				// Builds one row with one string column per appSettings key. GetKeyValue always
				// reads that row.
				string[] keys = ConfigurationManager.AppSettings.AllKeys;
				this._param = new DataSet();
				this._param.Tables.Add();
				for(int i = 0;i < keys.Length;i++) {
					this._param.Tables[0].Columns.Add(keys[i]);
				}
				DataRow dr = _param.Tables[0].NewRow();
				for(int i = 0;i < keys.Length;i++) {
					dr[keys[i]] = ConfigurationManager.AppSettings[keys[i]];
				}
				this._param.Tables[0].Rows.Add(dr);
			}
			catch(Exception err) {
				throw new Exception("生成に失敗しました"+err.Message);
			}
		}

		/// <summary>
		/// コンストラクター<br>
		/// コンフィグ情報をDataSet形式で受取る<br>引数
		/// ds： コンフィグがセットされているDataSet
		/// return： 無し
		/// </summary>
		public WebConfigMgr(DataSet ds) {
			this._param = ds;
		}

		/// <summary>
		/// 指定したキーの値を返す<br>引数
		/// Key： Key値
		/// return： 指定したキーの値
		/// </summary>
		public string GetKeyValue(string Key) {
			try {
				return _param.Tables[0].Rows[0][Key].ToString();
			}
			catch {
				// A missing key, table or row all raise this same message, and the original error
				// is dropped. A DataSet passed in needs table 0, row 0, and columns named after
				// the keys.
				throw new Exception("項目が存在しません。");
			}
		}

		/// <summary>
		/// DataSetを返す<br>引数
		/// return： 保持しているDataSetすべて
		/// </summary>
		public DataSet GetDataSet() {
			return this._param;
		}
	}
}
