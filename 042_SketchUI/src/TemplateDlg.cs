/*
 * A naming dialog for a template: on OK it checks the typed name and writes it into the template
 * passed in, which the caller reads back once the dialog returns OK. An empty name is refused with
 * a warning. If a template of that name already exists, the user must confirm replacing it. If
 * either check fails, focus goes back to the text box and the dialog stays open.
 */
using System;
using System.Windows.Forms;
using Core.UI;
using Sketch.UI.Logic;
using Sketch.Busi;
using Sketch.Sys;
using Sketch.Data.Res;

namespace Sketch.UI
{
    internal class TemplateDlg : SaveRenameCopyDlgWin
    {
        private Template _newTemplate;
        private WorkspaceController _controller;

        public TemplateDlg(WorkspaceController controller, Template newTemplate, string title)
        {
            _controller = controller;
            _newTemplate = newTemplate;
            this.Text = title;
            _label.Text = RC.GetStr("TEMPLATE_NAME_COLON");
            // Names are capped at 24 characters, and the special characters accepted by the text
            // box are underscore, backslash and hyphen.
            _textBox.MaxLength = 24;
            _textBox.AllowedSpecialChars = "_\\-".ToCharArray();
        }

        protected override void _btnOK_Click(Object sender, System.EventArgs e)
        {
            if (Validate())
            {
                SaveData();
                Close();
                DialogResult = DialogResult.OK;
            }
        }

        private bool Validate()
        {
            String newName = NewName;

            if (newName.Length == 0)
            {
                Core.UI.MessageBoxOld.Warning(this, RC.GetStr("SKT_RESULT_MSG_NAME_CANT_BE_EMPTY"));
                _textBox.Focus();
                return false;
            }

            if (SaveTemplateDlg.TemplateExists(_controller.IHost, newName))
            {
                if (Core.UI.MessageBoxOld.OKCancelQuestion(this, RC.GetStr("CONFIRM_REPLACE_TEMPLATE")) != DialogResult.OK)
                {
                    _textBox.Focus();
                    return false;
                }
            }

            return true;
        }

        private void SaveData()
        {
            _newTemplate.SetCode(NewName);
        }
    }
}
