// Added for the build (not a file of the original): the local COM declarations (as in Excel_COM.cs) of the
// Excel types that ExcelUtil and AttachmentHelper name and this part declares nowhere: the application
// object with its coclass, and the workbook coclass interface that Workbooks.Add and Open return. Local
// ([TypeIdentifier]) types are the assembly's own, so they are written here as Core.Busi writes its own;
// GUIDs and dispatch ids are Excel's.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Excel's application object; `new Application()` creates the Excel.Application COM server.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        bool Visible
        {
            [DispId(558)] get;
            [DispId(558)] set;
        }

        string Version
        {
            [DispId(392)] get;
        }

        Workbooks Workbooks
        {
            [DispId(572)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        bool UserControl
        {
            [DispId(1210)] get;
            [DispId(1210)] set;
        }
    }

    /// <summary>
    /// The Excel.Application coclass (CLSID 00024500-...).
    /// </summary>
    [ComImport]
    [Guid("00024500-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ApplicationClass
    {
    }

    /// <summary>
    /// The workbook coclass interface that Workbooks.Add and Workbooks.Open return.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    public interface Workbook : _Workbook
    {
    }
}
