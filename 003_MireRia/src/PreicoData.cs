/*
 * Serializable root of a drawing data file, holding a system name, a version string and the list
 * of pItem entries.
 */
using System;
using System.Collections.Generic;

namespace MireRia
{
    /// <summary>
    /// 図面データファイル(XML)のルート
    /// </summary>
    [Serializable]
    public class PreicoData
    {
        public string SystemName { get; set; }
        public string Version { get; set; }
        public List<pItem> Items { get; set; }
    }
}
