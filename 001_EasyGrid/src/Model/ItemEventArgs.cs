/*
 * Defines the shared shapes for grid layout and events. ITEM_POINT holds one cell's position and
 * size. ItemEventArgs carries the row, column, field name and mouse button of a cell or header
 * event, and LogEventArgs carries a debug message; each has its matching handler delegate.
 */
using System;
using System.Windows.Forms;

namespace EasyGrid.Model
{
    /// <summary>
    /// セル１つ分の表示位置（列文字列から作られる）
    /// </summary>
    public struct ITEM_POINT
    {
        /// <summary>
        /// Because this is a struct, reading an array element into a variable gives a copy.
        /// </summary>
        public int left;
        public int top;
        public int width;
        public int height;
        public int O_left;          // 列幅変更前の left
        public int O_width;         // 列幅変更前の width
        public int ColumnNo;
        public string editMark;     // controlString の編集マーク
        public string align;        // textAlignString の位置（L,M,R）
    }

    /// <summary>
    /// セル・ヘッダーのイベント引数
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        public int row;
        public int col;
        public int pageRow;         // ページング時の全ページ通しの行
        public string field;        // 列名
        public MouseButtons Button;
    }

    public delegate void ItemEventHandler(object sender, ItemEventArgs e);

    /// <summary>
    /// デバッグログのイベント引数
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        public string Message;
    }

    public delegate void LogEventHandler(object sender, LogEventArgs e);

    public delegate void ScrollTypeEventHandler(object sender, ScrollEventArgs e);
}
