/*
 * Loads a file's associated icon on a worker thread and stores it in a shared Hashtable under a
 * key. The constructor splits "path\tkey". IconLoad then picks the size from the key and extracts
 * and resizes the icon. It writes the result under the table's SyncRoot lock, or null when the
 * file is missing or extraction fails.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace EasyGrid
{
    /// <summary>
    /// ファイルのアイコンをスレッドで読み込み、履歴（キー → Icon）へ格納する
    /// </summary>
    internal class IconLoadClass
    {
        private string _path;           // アイコンを取るファイル
        private string _key;            // 履歴のキー（"^S" で終われば小アイコン）
        private Hashtable _history;

        /// <param name="pathKey">"パス\tキー"</param>
        /// <param name="history">アイコン履歴</param>
        public IconLoadClass(string pathKey, ref Hashtable history)
        {
            // Without a tab, the path is also the key. With more than one tab, only the first two
            // parts are used.
            string[] parts = pathKey.Split('\t');
            _path = parts[0];
            _key = parts.Length > 1 ? parts[1] : parts[0];
            _history = history;
        }

        /// <summary>
        /// スレッドの本体
        /// 読めなかった時は履歴を null のままにする（描画側は null を描かない）
        /// </summary>
        public void IconLoad()
        {
            // A key such as "C:\a.txt^S" gives 16 × 16 pixels; any other key gives 32 × 32.
            IconSize size = _key.EndsWith("^S") ? IconSize.Small : IconSize.Large;
            Icon icon = null;
            try
            {
                if (File.Exists(_path))
                {
                    // The extracted icon is disposed once the resized copy has been made from it.
                    using (Icon ico = Icon.ExtractAssociatedIcon(_path))
                    {
                        if (ico != null)
                            icon = new Icon(ico, size == IconSize.Small ? 16 : 32, size == IconSize.Small ? 16 : 32);
                    }
                }
            }
            catch
            {
                icon = null;
            }
            lock (_history.SyncRoot)
            {
                _history[_key] = icon;
            }
        }
    }
}
