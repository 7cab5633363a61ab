/*
 * Provides one process-wide in-process logger for XactNet messages, plus a static holder for a
 * shared XCWordDataServer whose GetAnswer forwards token lookups to event handlers.
 */
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
    public static class XnLog
    {
        /// <summary>
        /// Created once when the class is first used; InitLogger fixes the prefix, a seven-day span
        /// and disabled formatting.
        /// </summary>
        private static readonly InProcLogger _logger = InitLogger();

        private static InProcLogger InitLogger()
        {
            string prefix = ""; 

            prefix += "XactNet" ;

            return new InProcLogger(prefix, null, null, new System.TimeSpan(7, 0, 0, 0)) { AllowFormatting = false };
        } 

        public static void Clear()
        {
            _logger.Clear();
        }

        /// <summary>
        /// Each entry is tagged with the current OS user from ApplicationData.
        /// </summary>
        public static void WriteLog(LogLevel level, string msg)
        {
            _logger.WriteLog(level, ApplicationData.OSUser, msg, null);
        }
    }

    public class XCDataServer
    {
        private static XCWordDataServer _server = null;

        public static XCWordDataServer Server
        {
            get { return XCDataServer._server; }
            set { XCDataServer._server = value; }
        }
 
    }

    public class XCWordDataServer
    {
        public delegate bool ABGetAnswerHandler(object sender, string token, ref string answer);

        public XCWordDataServer()
        {
        }

        public event ABGetAnswerHandler ABGetAnswerEvent;
        /// <summary>
        /// With no subscriber, the answer stays empty and false is returned. With several, each
        /// handler receives through ref the answer left by the previous one, and the last handler's
        /// return value becomes the result.
        /// </summary>
        public bool GetAnswer(string szToken, out string szAnswer)
        {
            szAnswer = "";

            if (ABGetAnswerEvent == null)
                return false;

            return ABGetAnswerEvent(this, szToken, ref szAnswer);
        }
    }
}
