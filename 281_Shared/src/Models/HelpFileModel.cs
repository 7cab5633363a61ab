/*
 * Maps each HelpFileDocs value to two strings: a timestamp key and a PDF file name. Both static
 * methods switch over the same seven values, so a value added to the enum has to be added to both
 * switches. An unhandled value logs an error through the logger resolved from the IoC container
 * and returns an empty string instead of throwing. The class holds no state.
 */
using Shared.IoC;
using Shared.Logging;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
    public class HelpFileModel
    {
        /// <summary>
        /// For an unmapped type the caller gets an empty string rather than an exception, and every
        /// such call logs another error.
        /// </summary>
        public static string GetHelpFileStampByType(HelpFileDocs helpType)
        {
            var timestampKey = string.Empty;

            switch (helpType)
            {
                case HelpFileDocs.Main:
                {
                    timestampKey = "HELP_FILE_TIMESTAMP";
                    break;
                }
                case HelpFileDocs.LoginScreen:
                {
                    timestampKey = "LOGIN_HELP_FILE_TIMESTAMP";
                    break;
                }
                case HelpFileDocs.BreakStatus:
                {
                    timestampKey = "BREAK_STATUS__HELP_FILE_TIMESTAMP";
                    break;
                }
                case HelpFileDocs.VoiceRooms:
                {
                    timestampKey = "VOICE_ROOMS_HELP_FILE_TIMESTAMP";
                    break;
                }
                case HelpFileDocs.VoiceItems:
                {
                    timestampKey = "VOICE_ITEMS_HELP_FILE_TIMESTAMP";
                    break;
                }
                case HelpFileDocs.LicenseAgreement:
                {
                    timestampKey = "LICENSE_AGREEMENT_TIMESTAMP";
                    break;
                }
                case HelpFileDocs.PrivacyPolicy:
                    timestampKey = "PRIVACY_POLICY_TIMESTAMP";
                    break;
                // The logger is resolved only on this path, so the IoC container must already be
                // set up by the time an unmapped type arrives.
                default:
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.None,
                        "Error: not implemented help type");
                    break;
                }
            }

            return timestampKey;
        }

        /// <summary>
        /// Pairs with GetHelpFileStampByType case for case. For example, HelpFileDocs.VoiceItems
        /// gives "VoiceItemsHelp.pdf" here and "VOICE_ITEMS_HELP_FILE_TIMESTAMP" from the timestamp
        /// lookup.
        /// </summary>
        public static string GetHelpFileNameByType(HelpFileDocs helpType)
        {
            var helpFileName = string.Empty;

            switch (helpType)
            {
                case HelpFileDocs.Main:
                {
                    helpFileName = "Help.pdf";
                    break;
                }
                case HelpFileDocs.LoginScreen:
                {
                    helpFileName = "LoginHelp.pdf";
                    break;
                }
                case HelpFileDocs.BreakStatus:
                {
                    helpFileName = "BreakStatusHelp.pdf";
                    break;
                }
                case HelpFileDocs.VoiceRooms:
                {
                    helpFileName = "VoiceRoomsHelp.pdf";
                    break;
                }
                case HelpFileDocs.VoiceItems:
                {
                    helpFileName = "VoiceItemsHelp.pdf";
                    break;
                }
                case HelpFileDocs.LicenseAgreement:
                {
                    helpFileName = "LicenseAgreement.pdf";
                    break;
                }
                case HelpFileDocs.PrivacyPolicy:
                    helpFileName = "PrivacyPolicy.pdf";
                    break;
                // Uses the same fallback as the timestamp lookup: it logs the error and returns an
                // empty file name.
                default:
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.None,
                        "Error: not implemented help type");
                    break;
                }
            }

            return helpFileName;
        }
    }
}
