/*
 * Initializes the property adjuster transmittal view's designer-built controls, then sets the
 * comments control's maximum text length to 32767 characters.
 */
using Core.UI;
using Ixrerio.MP.ClaimManager;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Property Adjuster Transmittal View Code
    /// </summary>
    public partial class PropertyAdjTransmittalView : PropertyAdjTransmittalViewWrapper
    {
        public PropertyAdjTransmittalView()
        {
            InitializeComponent();
            _commentsRft.MaxLength = 32767;
        }
    }
}
