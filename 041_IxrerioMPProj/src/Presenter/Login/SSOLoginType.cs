/*
 * Login type choice: None, the zero default, EmbeddedBrowser or DefaultBrowser.
 */
namespace Ixrerio.MP.Proj.Presenter.Login
{
    public enum SSOLoginType
    {
        None,
        EmbeddedBrowser,
        DefaultBrowser
    }
}
