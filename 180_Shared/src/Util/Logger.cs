using System;
using Shared.Logging;

namespace Shared.Util
{
    [Obsolete]
    public class Logger
    {
        private static bool _silentMode = false;
        private static MessageLevel _filterLevel = MessageLevel.E;

        public static void Log(MessageLevel level, string msg)
        {
            if (SilentMode)
            {
                return;
            }
            switch (level)
            {
                case MessageLevel.C:
                 Critical(msg);
                 break;
                case MessageLevel.E:
                 Error(msg);
                 break;
                case MessageLevel.W:
                 Warning(msg);
                 break;
                case MessageLevel.D:
                 Debug(msg);
                 break;
            }
        }

        static private void Critical(string msg)
        {
            if (FilterLevel <= MessageLevel.C)
            {
                Console.WriteLine(string.Format("CRITICAL: {0}", msg));
            }
        }

        static private void Error(string msg)
        {
            if (FilterLevel <= MessageLevel.E)
            {
                Console.WriteLine(string.Format("ERROR: {0}", msg));
            }
        }

        static private void Warning(string msg)
        {
            if (FilterLevel <= MessageLevel.W)
            {
                Console.WriteLine(string.Format("WARNING: {0}", msg));
            }
        }

        static private void Debug(string msg)
        {
            if (FilterLevel > MessageLevel.D)
            {
                return;
            }
        }

        static public MessageLevel FilterLevel
        {
            get { return _filterLevel; }
            set { _filterLevel = value; }
        }

        public static bool SilentMode
        {
            get { return _silentMode; }
            set { _silentMode = value; }
        }
    }
}
