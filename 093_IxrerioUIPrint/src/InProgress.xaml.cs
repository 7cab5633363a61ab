/*
 * Defines a callback type that receives an InProgress instance and returns nothing.
 */
namespace Ixrerio.UI.Print
{
    public delegate void StartProc( InProgress dlg );
}
