/*
 * Callback signatures for print progress: two receive a sender and a PrintProgress, and one
 * receives only an action string.
 */
namespace Core.Rpt.Data {
    public delegate void PrintProgressInit( object sender, PrintProgress e );

    public delegate void PrintProgressInitWithAddlParams( object sender, PrintProgress e,
                                                          string dialogText, bool showCancelBtn );

    public delegate void PrintProgressHandler( string action );
}
