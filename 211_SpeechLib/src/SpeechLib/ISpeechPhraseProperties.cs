/*
 * An indexed collection of phrase properties, walked by position from 0 to Count - 1 through Item.
 * The same type also holds a property's children.
 */
namespace SpeechLib
{    
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("08166B47-102E-4B23-A599-BDB98DBFD1F4")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    [System.Reflection.DefaultMember("Item")]
    public interface ISpeechPhraseProperties : System.Collections.IEnumerable
    {
        
        int Count
        {
            [System.Runtime.InteropServices.DispId(1)]
            get;
        }
        
        /// <summary>
        /// DispId 0 makes Item the default member, which agrees with the DefaultMember attribute on
        /// the interface.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SpeechLib.ISpeechPhraseProperty Item([System.Runtime.InteropServices.In()] int Index);
    }
}
