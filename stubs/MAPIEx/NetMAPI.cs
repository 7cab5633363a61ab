// Stand-in for the MAPIEx library (NetMAPI and MAPIMessage: Outlook mail through Extended MAPI),
// for this project. No mail program (MAPI subsystem) is there: NetMAPI.Init() reports false, the
// failure path Core.Sys.Outlook takes, and every other step reports failure the same way.
using System;
using System.Text;

namespace MAPIEx
{
    public class NetMAPI : IDisposable
    {
        /// <summary>
        /// Loads the MAPI subsystem; false, as no mail program is installed.
        /// </summary>
        public static bool Init()
        {
            return false;
        }

        public static void Term()
        {
        }

        public bool Login()
        {
            return false;
        }

        public void Logout()
        {
        }

        public bool GetProfileName(StringBuilder profileName)
        {
            return false;
        }

        public bool GetProfileEmail(StringBuilder email)
        {
            return false;
        }

        public bool OpenMessageStore()
        {
            return false;
        }

        public bool OpenDrafts()
        {
            return false;
        }

        public void Dispose()
        {
        }
    }

    public class MAPIMessage : IDisposable
    {
        public enum Importance
        {
            NormalImportance
        }

        public enum RecipientType
        {
            TO_RECIPIENT = 1,
            CC_RECIPIENT = 2
        }

        public bool Create(NetMAPI mapi, Importance importance)
        {
            return false;
        }

        public void SetSender(string name, string email)
        {
        }

        public void SetSubject(string subject)
        {
        }

        public bool AddRecipient(string email, RecipientType type)
        {
            return false;
        }

        public bool AddAttachment(string path)
        {
            return false;
        }

        public bool AddAttachment(string path, string name, string cid)
        {
            return false;
        }

        public void SetBody(string text)
        {
        }

        public void SetHTML(string html)
        {
        }

        /// <summary>
        /// Shows the message in the mail program's form; 0, as none was shown.
        /// </summary>
        public int ShowForm(NetMAPI mapi)
        {
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
