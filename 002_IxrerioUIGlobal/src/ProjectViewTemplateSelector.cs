/*
 * Chooses the control template for a project smart list from the view type held by its view
 * model's data handler. The template is looked up by key in the container's own Resources. Any
 * other container or item, or a view type with no case, yields null.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI.WPF;
using Ixrerio.MP.Global.ViewModel;

namespace Ixrerio.UI.Global
{
    public class ProjectViewTemplateSelector : ControlTemplateSelector
    {
        public override ControlTemplate SelectTemplate(object item, DependencyObject container)
        {
            var templatedControl = container as TemplatedControl;
            if (templatedControl == null)
            {
                return null;
            }

            if (item is ProjectSmartListViewModel)
            {
                // The hard cast throws if DataHandler is some other type, and a null handler makes
                // the ViewType read throw.
                switch (((ProjectSmartListDataHandler)((ProjectSmartListViewModel)item).DataHandler).ViewType)
                {
                    case ProjectSmartListViewModel.ProjectSmartListViewType.RecentProjects:
                        return templatedControl.Resources["RecentProjectsTemplate"] as ControlTemplate;
                    case ProjectSmartListViewModel.ProjectSmartListViewType.ProjectsTab:
                        return templatedControl.Resources["ProjectTabTemplate"] as ControlTemplate;
                    case ProjectSmartListViewModel.ProjectSmartListViewType.SelectProject:
                        return templatedControl.Resources["SelectProjectTemplate"] as ControlTemplate;
                    case ProjectSmartListViewModel.ProjectSmartListViewType.CopyFromProject:
                        return templatedControl.Resources["CopyFromProjectTemplate"] as ControlTemplate;
                    // Uses the same template as SelectProject rather than one of its own.
                    case ProjectSmartListViewModel.ProjectSmartListViewType.SendProjectEstimatesToOnline:
                        return templatedControl.Resources["SelectProjectTemplate"] as ControlTemplate;
                }
            }

            return null;
        }
    }
}
