/*
 * Extends the smart object selection item with a serialized, free-text Notes field.
 */
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
    public class AssignmentSmartObjectSelectionItem : SmartObjectSelectionItem
    {
        [DataMember]
        public string Notes { get; set; }
    }
}
