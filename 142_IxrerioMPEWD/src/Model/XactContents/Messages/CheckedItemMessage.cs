/*
 * Message carrying one settable flag, IsChecked, which defaults to false.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class CheckedItemMessage
    {
        public bool IsChecked { get; set; }
    }
}
