namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// The intent of this message is to let any subscriber know that they too should clear their sort descriptors.
    /// </summary>
    public class ClearSortDescriptorsMessage
    {
        /// <summary>
        /// Required messageless constructor per MVVM.
        /// </summary>
        public ClearSortDescriptorsMessage()
        {
        }
    }
}
