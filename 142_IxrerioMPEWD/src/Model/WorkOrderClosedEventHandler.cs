/*
 * Delegate type for a handler told, by one bool, whether to save.
 */
namespace Ixrerio.MP.EWD.Model
{
    public delegate void WorkOrderClosedEventHandler(bool save);
}
