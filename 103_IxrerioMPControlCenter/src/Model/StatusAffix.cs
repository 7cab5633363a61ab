/*
 * Kinds of status affix, with None as zero and five named kinds after it.
 */
namespace Ixrerio.MP.ControlCenter.Model
{
    public enum StatusAffix
    {
        None = 0,
        Assignment = 1,
        FieldAssignment = 2,
        QR = 3,
        Collaborate = 4,
        ProgressLock = 5
    }
}
