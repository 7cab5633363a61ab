using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Data;
using Ixrerio.UI.EWD;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// 149's reprice progress dialog (Windows Forms, so it runs here) as Reprice drives it: an item paused for the
    /// user's answer waits in WaitForButton while the dialog pumps messages.
    /// </summary>
    public class RepriceProgressMendsTests
    {
        private static readonly FieldInfo Waiting = typeof(Progress).GetField("_waiting", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Closing the dialog while it waits asks whether to abort; answering No keeps the dialog open and the item
        /// waiting, so the user can still pick a button (Skip here) and the wait ends.
        /// </summary>
        [Fact]
        public void ClosingWhileWaitingAndAnsweringNoKeepsTheDialogWaiting()
        {
            bool silent = ApplicationData.Silent;
            ApplicationData.Silent = false;
            bool closedWhileWaiting = false;
            int step = 0;
            try
            {
                using (var progress = new Progress())
                using (var closer = new Timer { Interval = 200 })
                using (var user = new Timer { Interval = 200 })
                {
                    progress.Show();
                    // FillInfo sets this for an item whose action is Pause, before Reprice calls WaitForButton.
                    Waiting.SetValue(progress, true);

                    // The user closes the dialog. A timer does not tick again while its handler runs, so the abort
                    // question this brings up is answered by the other timer.
                    closer.Tick += (sender, e) =>
                    {
                        closer.Stop();
                        step = 1;
                        progress.Close();
                        step = 2;
                    };
                    user.Tick += (sender, e) =>
                    {
                        if (step == 1)
                        {
                            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open is Core.UI.MessageDialog);
                            if (box != null)
                            {
                                box.Controls.OfType<Button>().First(button => button.DialogResult == DialogResult.No).PerformClick();
                            }
                        }
                        else if (step == 2)
                        {
                            user.Stop();
                            if (progress.IsDisposed || !progress.Visible)
                            {
                                // The dialog is gone but the item still waits: nothing could end the wait, so it ends here.
                                closedWhileWaiting = true;
                                Waiting.SetValue(progress, false);
                            }
                            else
                            {
                                var skip = (Button)typeof(Progress).GetField("_skipButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(progress);
                                skip.PerformClick();
                            }
                        }
                    };
                    closer.Start();
                    user.Start();

                    progress.WaitForButton();

                    Assert.False(closedWhileWaiting, "the dialog closed while the item still waited for a button");
                }
            }
            finally
            {
                ApplicationData.Silent = silent;
            }
        }
    }
}
