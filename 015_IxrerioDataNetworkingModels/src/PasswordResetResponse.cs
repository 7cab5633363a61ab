/*
 * Reply to a password reset, pairing the email with an Xid parameter error and response code.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class PasswordResetResponse
    {
        public string Email { get; set; }
        public XidParamError ParamError { get; set; }
        public XidResponseCode XidResponseCode { get; set; }
    }
}
