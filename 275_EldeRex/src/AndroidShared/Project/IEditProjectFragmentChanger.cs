/*
 * Switches the edit-project fragment either by tag or by fragment instance; both animations
 * default to zero, and only the tag form has a first-time flag.
 */
namespace EldeRex.AndroidShared.Project
{
    public interface IEditProjectFragmentChanger
    {
        void NotifyFragmentChange(string newTag, int enterAnim = 0, int exitAnim = 0, bool isFirstTime = false);
        void NotifyFragmentChange(BaseEditProjectFragment fragment, int enterAnim = 0, int exitAnim = 0);

    }
}
