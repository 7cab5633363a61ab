using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Data;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// FirstTime.exe's form under Mono: OK with a password that its confirmation does not match shows Core.UI's message
    /// box (whose user32 calls go to stubs/user32), and once the box is closed the form stays open, nothing saved.
    /// </summary>
    public class FirstTimeFormTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void OkWithMismatchedPasswordsShowsItsMessageAndTheFormStays()
        {
            bool silent = ApplicationData.Silent;
            ApplicationData.Silent = false;
            try
            {
                Type type = Assembly.Load("FirstTime").GetType("Core.App.FirstTime.FirstTimeForm", true);
                using (var form = (Form)Activator.CreateInstance(type, true))
                using (var timer = new Timer { Interval = 200 })
                {
                    object database = ((System.Collections.IEnumerable)type.GetField("_controls", Private).GetValue(form))
                        .Cast<object>().First(section => section.GetType().Name == "Database");
                    ((TextBox)database.GetType().GetField("_textBoxPassword", Private).GetValue(database)).Text = "abc";
                    ((TextBox)database.GetType().GetField("_textBoxConfirm", Private).GetValue(database)).Text = "abd";

                    // The message box is modal: the timer reads its texts and closes it, as its OK button would.
                    string shown = null;
                    timer.Tick += (sender, e) =>
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open is Core.UI.MessageDialog);
                        if (box == null) return;
                        timer.Stop();
                        shown = string.Join("|", box.Controls.Cast<Control>().Select(control => control.Text));
                        box.DialogResult = DialogResult.OK;
                    };
                    timer.Start();

                    // What a click on OK runs.
                    type.GetMethod("_buttonOK_Click", Private).Invoke(form, new object[] { null, EventArgs.Empty });

                    Assert.Contains("Passwords don't match", shown);
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    Assert.False(form.IsDisposed);
                }
            }
            finally
            {
                ApplicationData.Silent = silent;
            }
        }
    }
}
