/*
 * A deleted-estimate record that adds nothing to the selection item it extends.
 */
namespace Ixrerio.Interface.ITables
{
    public class DeletedEstimateRecord : DeletedEstimateSelectionItem
    {
        public DeletedEstimateRecord()
        {

        }
    }
}
