/*
 * Non-generic window base pairing DataTransferSelectViewModel with its event args type.
 */
using Core.UI;
using Ixrerio.MP.DataTransfer.ViewModel;

namespace Ixrerio.UI.DataTransfer
{
    public class DataTransferSelectViewWrapper : WindowBaseVM<DataTransferViewModelEventArgs, DataTransferSelectViewModel>
    {
    
    }
    
}
