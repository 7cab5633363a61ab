using System;


namespace Core.UI.WinForms
{
    /// <summary>
    /// Delegate that allows a client to set a delegate with a method that translate is yearly format
    /// to the new format that all years use except one older version.
    /// </summary>
    /// <param name="text">the text to translate</param>
    /// <param name="toDisplay">true, translation from yearly format to new format; false, the opposite</param>
    public delegate string TranslateColumnHeaderHandler( string text, bool toDisplay );
}
