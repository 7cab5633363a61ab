/*
 * Shows a dialog for an ECS item given its existing projects.
 */
#region References

using Ixrerio.MP.Proj.ViewModel;

#endregion

namespace Ixrerio.MP.Proj.ECS
{
    public interface IExistingECSDialogOpener
    {
        void ShowDialog(ECSItem item, ISomeExistingECSProjects existingProjects);
    }
}
