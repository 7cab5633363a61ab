/*
 * Chooses a control template from an import view model's ImportType. Receipts imports get
 * ReceiptsTemplate and every other type gets AdditionalInfoTemplate. Null or any other item type
 * yields null, and each template is null until it is assigned.
 */
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using System.Windows.Controls;
using Core.UI.WPF;

using Ixrerio.MP.EWD.Model.XactContents.Collaboration;

namespace Ixrerio.UI.EWD.XactContents.Collaboration
{
    /// <summary>
    /// Creates Data template depending on what type of import this is.
    /// </summary>
    public class ItemDataTemplateSelectorNew : ControlTemplateSelector
    {
        public ControlTemplate AdditionalInfoTemplate { get; set; }
        public ControlTemplate ReceiptsTemplate { get; set; }
        
        public override ControlTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            CollaborationImportViewModel viewModel = item as CollaborationImportViewModel;
            if (viewModel != null)
            {
                // Only Receipts gets the receipts template; any other ImportType value falls to
                // the else branch.
                if (viewModel.ImportType == CollaborationImportType.Receipts)
                {
                    return ReceiptsTemplate;
                }
                else
                {
                    return AdditionalInfoTemplate;
                }
                
            }
            return null;
        }
    }
}
