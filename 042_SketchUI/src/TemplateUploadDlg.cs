/*
 * Collects a title, description, tags and gallery credentials for a template, then posts the
 * template document to the gallery service when Upload is clicked. The internal constructor fills
 * the title from the template code and the credentials from the user preferences. The Upload click
 * runs Validate and then SaveData; the second runs only if the first passes, and the dialog stays
 * open unless both succeed. On Platform builds the credential group is hidden, is not validated,
 * and a KEY field is posted in place of USER and PASS.
 */
#region Using

using System;
using System.Text;
using System.Windows.Forms;
using System.Web;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.UI;
using Core.UI.Extended;
using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;

#endregion

namespace Sketch.UI
{
    public partial class TemplateUploadDlg : FormBase
    {
        /// <summary>
        /// Set only by the internal constructor; the parameterless constructor leaves both null,
        /// yet SaveData reads both.
        /// </summary>
        private readonly Template _newTemplate;
        private readonly WorkspaceController _controller;

        public TemplateUploadDlg()
        {
            InitializeComponent();

            ReplaceLanguage("Sketch.UI.TemplateUploadDlg");
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the designer controls exist before the
        /// fields below are filled.
        /// </summary>
        internal TemplateUploadDlg(WorkspaceController controller, Template newTemplate)
            : this()
        {
            _controller = controller;
            _newTemplate = newTemplate;

            _fldTitle.Text = newTemplate.GetCode();

            UserPreferences userPrefs = SysCore.GetUserPrefs(_controller.StateVars);
            _fldUserName.UnmaskedText = userPrefs.UploadUserName;
            // The password box is preloaded with the stored token rather than a typed password;
            // SaveData compares against this to tell whether the user changed it.
            _fldPassword.UnmaskedText = userPrefs.UploadToken;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (BuildType.Product == BuildProductEnum.Platform)
            {
                // Since Platform doesn't need to have username or password, hide those fields
                // Resize the window to accommodate no username/password
                groupBox1.Visible = false;
                // The Upload and Cancel buttons are anchored Bottom|Right, so shrinking the form
                // by the group's height (76 px as designed) moves them up into the freed space.
                Height -= groupBox1.Height;
            }
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _btnUpload_Click(object sender, EventArgs e)
        {
            // Validate runs first and short-circuits, so nothing is loaded or posted while a
            // required field is empty.
            if (Validate() && SaveData())
            {
                Close();
                DialogResult = DialogResult.OK;
            }
            else
            {
                // The button's own DialogResult is OK, which would close the modal form; resetting
                // it to None keeps the dialog open after a failed check or upload.
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Checks title, user name and password in that order, focusing the first empty field. The
        /// user name and password are not required on Platform, where their group is hidden.
        /// </summary>
        private bool Validate()
        {
            string title = _fldTitle.UnmaskedText;

            if (title.Length == 0)
            {
                MessageBoxOld.Warning(this, RC.GetStr("SKT_RESULT_MSG_NAME_CANT_BE_EMPTY"));
                _fldTitle.Focus();
                return false;
            }

            string username = _fldUserName.UnmaskedText;

            if (BuildType.Product != BuildProductEnum.Platform && username.Length == 0)
            {
                MessageBoxOld.Warning(this, RC.GetStr("SKT_RESULT_MSG_USERNAME_CANT_BE_EMPTY"));
                _fldUserName.Focus();
                return false;
            }

            string password = _fldPassword.UnmaskedText;

            if (BuildType.Product != BuildProductEnum.Platform && password.Length == 0)
            {
                MessageBoxOld.Warning(this, RC.GetStr("SKT_RESULT_MSG_PASSWORD_CANT_BE_EMPTY"));
                _fldPassword.Focus();
                return false;
            }

            return true;
        }

        private bool SaveData()
        {
            using (WaitIndicator wi = new WaitIndicator())
            {
                Document xmlDoc = new Document();
                // LoadTemplate fills xmlDoc through the ref parameter; a false result returns at
                // once, without the generic failure message shown at the end.
                if (!_controller.IHost.LoadTemplate(_newTemplate.GetCode(), ref xmlDoc))
                {
                    return false;
                }
                
                XInStream.FixDuplicateLabelIDs(xmlDoc);
                
                string templateDoc = xmlDoc.ToString();
                // The whole serialized document is URL-encoded because it goes into the form body
                // as the DOC value.
                templateDoc = HttpUtility.UrlEncode(templateDoc);

                UserPreferences userPrefs = SysCore.GetUserPrefs(_controller.StateVars);
                // The user name is saved to the preferences before the post, so it is kept even
                // when the upload fails.
                userPrefs.UploadUserName = _fldUserName.UnmaskedText;

                // Hash the password if it has changed
                if (userPrefs.UploadToken != _fldPassword.UnmaskedText)
                {
                    string passwordHash = SysString.ComputeHash(_fldPassword.UnmaskedText);
                    _controller.IHost.UpdateGalleryCredentials(userPrefs.UploadUserName, passwordHash, _controller.StateVars);
                    userPrefs.UploadToken = passwordHash;
                }

                string profile = _controller.StateVars.ProfileCode;

                // Each field is appended as NAME=value followed by '&', so the body also ends with
                // '&'.
                StringBuilder postData = new StringBuilder();

                if (BuildType.Product == BuildProductEnum.Platform)
                {
                    postData.AppendFormat("KEY={0}&", TemplateGallery.GetKey(_controller.StateVars.CoreState));
                }
                else
                {
                    postData.AppendFormat("USER={0}&", HttpUtility.UrlEncode(userPrefs.UploadUserName));
                    postData.AppendFormat("PASS={0}&", HttpUtility.UrlEncode(userPrefs.UploadToken));
                }

                postData.AppendFormat("TITLE={0}&", HttpUtility.UrlEncode(_fldTitle.UnmaskedText));
                postData.AppendFormat("DESC={0}&", HttpUtility.UrlEncode(_fldDesc.Text));
                postData.AppendFormat("TAGS={0}&", HttpUtility.UrlEncode(_fldTags.UnmaskedText));
                postData.AppendFormat("VER={0}&", 127);
                postData.AppendFormat("PROF={0}&", profile);
                postData.AppendFormat("PROD={0}&", BuildType.Product);
                postData.AppendFormat("DOC={0}&", templateDoc);

                // The base URL comes from the GalleryService entry, and only its path is replaced.
                UrlHelper uh = Urls.GetUrlHelper(UrlEnum.GalleryService, BuildProductEnum.Sketchup);
                uh.Path = "/gallery/Template/Upload";

                HttpUtils uploadUtil = new HttpUtils();
                string response;
                bool success = uploadUtil.Post(uh.ToString(), postData.ToString(), out response);

                GalleryResponse status;
                if (success && Enum.TryParse(response, out status))
                {
                    // A response that is not a GalleryResponse name or value falls through to the
                    // failure message.
                    switch (status)
                    {
                        // Any other parsed status leaves the switch and reaches the generic
                        // failure warning below.
                        case GalleryResponse.SUCCESS:
                            MessageBoxOld.Info(this, RC.GetStr("SKT_RESULT_MSG_SUCCESSFUL_UPLOAD"));
                            return true;
                        case GalleryResponse.INVALID_USER_PASS_COMBO:
                            MessageBoxOld.Warning(this, RC.GetStr("SKT_RESULT_MSG_INVALID_USER_PASS_COMBO"));
                            return false;
                    }
                }

                // If we get this far then we didn't succeed
                MessageBoxOld.Warning(this, RC.GetStr("SKT_RESULT_MSG_UNABLE_TO_UPLOAD"));
                return false;
            }
        }
    }
}
