using System;


namespace Core.UI.WinForms
{
    /// <summary>
    /// Delegate used to register the current token converter with the SL columns.
    /// </summary>
    /// <returns>The current token converter.</returns>
    public delegate ITokenConverter GetTokenConverterHandler();
}
