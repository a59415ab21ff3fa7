/*
 * Shows modal message boxes with only an OK button, choosing icon and caption by message type;
 * error messages are also written to the shared logger from UtilLog before the box appears.
 */
using System;
using System.Windows.Forms;

namespace MireRia.Common
{
    public class UtilMsg
    {
        /// <summary>メッセージの種別</summary>
        public enum MsgType
        {
            /// <summary>情報の場合</summary>
            Info,
            /// <summary>エラーの場合</summary>
            Error
        }

        private const string ERROR_CAPTION = "エラー";
        private const string INFO_CAPTION = "INFO";

        /// <summary>
        ///     メッセージダイアログを表示させます。
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="mType">メッセージ種別</param>
        public static void ShowMessageDialog(string message, MsgType mType)
        {
            // Any exception from logging or from showing the box is caught and dropped, so callers
            // never receive it.
            try
            {
                // A MsgType value matching neither case keeps these defaults: no icon and an empty
                // caption.
                MessageBoxIcon icon = MessageBoxIcon.None;
                string caption = string.Empty;

                switch (mType)
                {
                    case MsgType.Error:
                        icon = MessageBoxIcon.Error;
                        caption = ERROR_CAPTION;
                        log4net.ILog logger = UtilLog.getLogger();
                        // Logging comes before Show, which blocks until dismissed, so the error is
                        // recorded first.
                        logger.Error(message);
                        break;

                    case MsgType.Info:
                        icon = MessageBoxIcon.Information;
                        caption = INFO_CAPTION;
                        break;
                }

                System.Windows.Forms.MessageBox.Show(message, caption,
                    MessageBoxButtons.OK, icon);
            }
            catch (Exception)
            {

            }
        }

    }
}
