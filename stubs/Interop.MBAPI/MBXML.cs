// Stand-in for the Master Builder XML API COM library (IMBXMLClass), for this project. No Master
// Builder COM server is registered here: creating IMBXMLClass fails as an unregistered class does,
// and Core.Data.ThirdPartyApps.MBCom.InitAPIObject returns that error code.
using System.Runtime.InteropServices;

namespace MBAPI
{
    public class IMBXMLClass
    {
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public IMBXMLClass()
        {
            throw NotRegistered();
        }

        static COMException NotRegistered()
        {
            return new COMException("The Master Builder XML API COM class is not registered.", REGDB_E_CLASSNOTREG);
        }

        /// <summary>
        /// Sends a request document with the password and returns the response document.
        /// </summary>
        public string submitXML(ref string request, ref string password) { throw NotRegistered(); }
    }
}
