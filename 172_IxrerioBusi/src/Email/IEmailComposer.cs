/*
 * Declares a component that turns mail parameters into a composed email, which it returns as a
 * string.
 */
using Ixrerio.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Ixrerio.Data.ClaimDoc;
using Jalterel.MSOffice;
using MailParams = Core.Sys.Windows.MailParams;

namespace Ixrerio.Busi.Email
{
    public interface IEmailComposer
    {
        string ComposeEmail(MailParams mailParams);
    }
}
