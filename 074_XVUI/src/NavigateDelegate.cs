/*
 * Callback carrying a navigation command and the int ID of the target page.
 */
namespace XV.UI
{
    public delegate void NavigateDelegate(NavigateCommand navCmd, int pageID);
}
