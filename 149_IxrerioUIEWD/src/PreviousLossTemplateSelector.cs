/*
 * Chooses which of four settable data templates displays a previous-loss view model by testing the
 * item's runtime type against four view model types in a fixed order.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.EWD.ViewModel;

namespace Ixrerio.UI.EWD
{
    public class PreviousLossTemplateSelector : DataTemplateSelector
    {
         
        /// <summary>
        /// The checks run in order and the first type match wins. An item of none of these types
        /// gets null, and so does a matching type whose template property was left unset.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is PreviousLossXm8InfoViewModel)
            {
                return PreviousLossXm8InfoTemplate;
            }
            
            if (item is PreviousLossXm8SketchViewModel)
            {
                return PreviousLossXm8SketchTemplate;
            }

            if (item is PreviousLossIsoInfoViewModel)
            {
                return PreviousLossIsoInfoTemplate;
            }

            if (item is PreviousLossIsoInsuredViewModel)
            {
                return PreviousLossIsoInsuredTemplate;
            }
            
            return null;
        }

        public DataTemplate PreviousLossXm8InfoTemplate { get; set; }
        public DataTemplate PreviousLossXm8SketchTemplate { get; set; }
        public DataTemplate PreviousLossIsoInfoTemplate { get; set; }
        public DataTemplate PreviousLossIsoInsuredTemplate { get; set; }
    }
}
