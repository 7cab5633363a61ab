/*
 * Code-behind for the estimate save options window; its presenter and model types come from
 * EstimateSaveOptionsWrapper.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for EstimateSaveOptions.xaml
    /// </summary>
    public partial class EstimateSaveOptions : EstimateSaveOptionsWrapper
    {
        public EstimateSaveOptions()
        {            
            this.InitializeComponent();
        }        
    }
}
