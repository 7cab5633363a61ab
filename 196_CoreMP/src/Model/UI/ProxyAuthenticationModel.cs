/*
 * Holds a username, password and dialog result that only this assembly can set; it starts as
 * Cancel with an empty password and a null username.
 */
using Core.Sys;

namespace Core.MP.Model.UI
{
    public class ProxyAuthenticationModel : IModel
    {
        public ProxyAuthenticationModel()
        {
            this.DialogResult = Result.Cancel;
            this.Password = string.Empty;
        }

        public string Username { get; internal set; }
        public string Password { get; internal set; }
        public Result DialogResult { get; internal set; }
    }
}
