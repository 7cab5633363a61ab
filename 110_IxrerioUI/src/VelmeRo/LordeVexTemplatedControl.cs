/*
 * Adjusts the templated SmartObject list after its template is applied. Texts are localized first.
 * Then, when the DataContext is an ISmartObjectBaseViewModel, the insured column's header becomes
 * the client name, and the branch and claim number columns are removed according to the view
 * model's flags.
 */
#region Using Directives

using Ixrerio.UI.VelmeRo;
using Ixrerio.MP.VelmeRo.ViewModels;

using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Telerik.Windows.Controls;

#endregion

namespace Ixrerio.UI.VelmeRo
{
   public class LordeVexTemplatedControl : TemplatedControl
   {
      public override void OnApplyTemplate()
      {
         base.OnApplyTemplate();

         LanguageReplacer.Replace(this);

         // Without that view model, the columns stay as the template defines them.
         ISmartObjectBaseViewModel viewModel = DataContext as ISmartObjectBaseViewModel;
         if (viewModel == null)
             return;

         SetHeader("_insuredColumn", viewModel.ClientName);

         if(!viewModel.IsGaltavex)
            RemoveColumn("_branchNumber");

         if(!viewModel.NotRemodeler)
            RemoveColumn("_claimNumber");
      }

      private void SetHeader([NotNull] string name, [CanBeNull] string header)
      {
         // Both helpers do nothing when the template has no _smartList or the list has no column
         // of that name.
         PagedSmartList smartList = (PagedSmartList)GetTemplateChild("_smartList");

         if(smartList != null)
         {
            GridViewDataColumn insuredColumn = (GridViewDataColumn)smartList.FindName(name);
 
            if(insuredColumn == null)
               return;

            insuredColumn.Header = header;
         }
      }
    
      private void RemoveColumn([NotNull] string name)
      {
         PagedSmartList smartList = (PagedSmartList)GetTemplateChild("_smartList");

         if(smartList != null)
         {
            GridViewDataColumn insuredColumn = (GridViewDataColumn)smartList.FindName(name);

            if(insuredColumn == null)
               return;

            smartList.Columns.Remove(insuredColumn);
         }
      }
  }
}
