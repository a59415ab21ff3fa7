/*
 * Hands out one shared log4net logger named "LogConfig", created lazily on the first getLogger
 * call and then reused.
 */
using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Layout;
namespace MireRia.Common
{
    public class UtilLog
    {
        private static ILog logger = null;

        public static ILog getLogger()
        {
            if (logger == null)
            {
                logger = LogManager.GetLogger("LogConfig");
            }

            return logger;
        }
    }
}
