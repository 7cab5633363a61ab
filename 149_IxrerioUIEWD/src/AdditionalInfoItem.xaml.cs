/*
 * A control whose code-behind only loads its XAML-defined content in the constructor.
 */
#region using

using System.Windows.Controls;
using Core.UI;

#endregion

namespace Ixrerio.UI.EWD
{

    public partial class AdditionalInfoItem : ControlBase
    {

        #region constructors

        public AdditionalInfoItem()
        {
            InitializeComponent();
        }

        #endregion
    }
}
