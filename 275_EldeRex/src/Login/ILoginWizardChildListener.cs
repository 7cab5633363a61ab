/*
 * Login wizard step callbacks: finish with a LoginContext, show help sections, finish global sync,
 * and finish profile selection with the profiles to sync.
 */
using Shared.Data;
using Shared.Models;
using System.Collections.Generic;

namespace EldeRex.Login
{
    public interface ILoginWizardChildListener
    {
        void OnFinish(LoginContext loginContext);
        void ShowLoginHelp(params LoginHelpFragment.HelpSection[] sections);
        void OnFinishGlobalSync();
        void OnFinishProfileSelection(List<ProfileItemSel> profilesToSync);
    }
}
