/*
 * Maps each help document type to the name of its timestamp setting and to its PDF file name. Both
 * lookups are plain switches over HelpFileDocs. A type missing from a switch is logged as an error
 * through the logger resolved from the IoC container, and the lookup returns an empty string. A
 * new document type needs a case in both methods to get both a setting name and a file name.
 */
using Shared.IoC;
using Shared.Logging;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
    public class HelpFileModel
    {
        #region Static Methods
        /// <summary>
        /// Returns only the key string; no setting value is read here.
        /// </summary>
        public static string GetHelpFileStampByType(HelpFileDocs helpType)
        {
            string helpStampConfigName = string.Empty;
            switch (helpType)
            {
                case HelpFileDocs.General:
                    helpStampConfigName = "HELP_FILE_TIMESTAMP";
                    break;
                case HelpFileDocs.Login:
                    helpStampConfigName = "LOGIN_HELP_FILE_TIMESTAMP";
                    break;
                case HelpFileDocs.BreakStatus:
                    helpStampConfigName = "BREAK_STATUS__HELP_FILE_TIMESTAMP";
                    break;
                case HelpFileDocs.VoiceRoom:
                    helpStampConfigName = "VOICE_ROOMS_HELP_FILE_TIMESTAMP";
                    break;
                case HelpFileDocs.VoiceItem:
                    helpStampConfigName = "VOICE_ITEMS_HELP_FILE_TIMESTAMP";
                    break;
                case HelpFileDocs.License:
                    helpStampConfigName = "LICENSE_AGREEMENT_TIMESTAMP";
                    break;
                case HelpFileDocs.Privacy:
                    helpStampConfigName = "PRIVACY_POLICY_TIMESTAMP";
                    break;
                default:
                    // The logger is resolved on each call, so the container must have an
                    // IMobileLogger registered before an unhandled type arrives.
                    IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.None, "Error: not implemented help type");
                    break;
            }

            return helpStampConfigName;
        }

        /// <summary>
        /// Each type gets a distinct file name, paired with the key the method above returns for
        /// the same type.
        /// </summary>
        public static string GetHelpFileNameByType(HelpFileDocs helpType)
        {
            string fileName = string.Empty;
            switch (helpType)
            {
                case HelpFileDocs.General:
                    fileName = "Help.pdf";
                    break;
                case HelpFileDocs.Login:
                    fileName = "LoginHelp.pdf";
                    break;
                case HelpFileDocs.BreakStatus:
                    fileName = "BreakStatusHelp.pdf";
                    break;
                case HelpFileDocs.VoiceRoom:
                    fileName = "VoiceRoomsHelp.pdf";
                    break;
                case HelpFileDocs.VoiceItem:
                    fileName = "VoiceItemsHelp.pdf";
                    break;
                case HelpFileDocs.License:
                    fileName = "LicenseAgreement.pdf";
                    break;
                case HelpFileDocs.Privacy:
                    fileName = "PrivacyPolicy.pdf";
                    break;
                default:
                    IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.None, "Error: not implemented help type");
                    break;
            }

            return fileName;
        }
        
        #endregion
    }
}
