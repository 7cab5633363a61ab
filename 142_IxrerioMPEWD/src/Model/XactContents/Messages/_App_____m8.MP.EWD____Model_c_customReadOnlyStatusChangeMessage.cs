/*
 * Message whose read-only flag is set once at construction and only read afterward.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class ReadOnlyStatusChangeMessage
    {
        public bool IsReadOnly { get; private set; }

        public ReadOnlyStatusChangeMessage(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
        }

    }
}
