/*
 * Save receives the project name and the profile code, while cancel receives nothing.
 */
using Android.App;

namespace EldeRex.ClaimInfo.Insured
{
    public interface IProjectNameEditDialogListener
    {
        void OnSave(string projectName, string profileCode);

        void OnCancel();
    }
}
