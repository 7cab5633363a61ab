/*
 * Declares a factory producing mail parameters wrapped in a Result value.
 */
using Core.Sys;
using Core.Sys.Windows;
using MailParams = Core.Sys.Windows.MailParams;

namespace Ixrerio.Busi.Email
{
    public interface IMailParamsFactory
    {
        Result<MailParams> MakeMailParams();
    }
}
