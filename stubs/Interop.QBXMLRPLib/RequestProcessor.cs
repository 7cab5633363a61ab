// Stand-in for the QuickBooks qbXML request processor COM library (RequestProcessorClass and
// QBFileMode), for this project. No request processor COM server is registered here: creating
// RequestProcessorClass fails as an unregistered class does, the path Core.Data.ThirdPartyApps.QBCom
// takes when QuickBooks is not installed.
using System.Runtime.InteropServices;

namespace QBXMLRPLib
{
    public enum QBFileMode
    {
        qbFileOpenDoNotCare
    }

    public class RequestProcessorClass
    {
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public RequestProcessorClass()
        {
            throw NotRegistered();
        }

        static COMException NotRegistered()
        {
            return new COMException("The qbXML request processor COM class is not registered.", REGDB_E_CLASSNOTREG);
        }

        public void OpenConnection(string appID, string appName) { throw NotRegistered(); }

        public void CloseConnection() { throw NotRegistered(); }

        public string BeginSession(string companyFile, QBFileMode mode) { throw NotRegistered(); }

        public void EndSession(string ticket) { throw NotRegistered(); }

        /// <summary>
        /// The qbXML versions the session supports, as an array of strings.
        /// </summary>
        public object get_QBXMLVersionsForSession(string ticket) { throw NotRegistered(); }

        public string ProcessRequest(string ticket, string requestXML) { throw NotRegistered(); }
    }
}
