using System.Linq;
using System.Windows.Forms;
using Core.Data;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.UI's questions under Mono: the answer is the button that closed the dialog (FormBase2 reports it when the form
    /// closes).
    /// </summary>
    public class MessageBoxQuestionTests
    {
        [Fact]
        public void YesNoCancelQuestionReturnsThePressedButton()
        {
            bool silent = ApplicationData.Silent;
            ApplicationData.Silent = false;
            try
            {
                using (var timer = new Timer { Interval = 200 })
                {
                    // The dialog is modal: the timer presses its No button, as the user would.
                    timer.Tick += (sender, e) =>
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open is Core.UI.MessageDialog);
                        if (box == null) return;
                        timer.Stop();
                        box.Controls.OfType<Button>().First(button => button.DialogResult == DialogResult.No).PerformClick();
                    };
                    timer.Start();

                    Assert.Equal(DialogResult.No, Core.UI.MessageBoxOld.YesNoCancelQuestion("Save the changes?"));
                }
            }
            finally
            {
                ApplicationData.Silent = silent;
            }
        }
    }
}
