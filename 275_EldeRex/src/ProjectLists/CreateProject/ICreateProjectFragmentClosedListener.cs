/*
 * Close callback: create with CreateProjectArgs, or cancel with no arguments.
 */
namespace EldeRex.ProjectLists.CreateProject
{
    public interface ICreateProjectFragmentClosedListener
    {
        void OnCreate(CreateProjectArgs args);
        void OnCancel();
    }
}
