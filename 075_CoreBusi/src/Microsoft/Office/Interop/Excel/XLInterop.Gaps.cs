using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	// Embedded COM interop declarations (as in XLInterop.cs) of the Excel types that ExcelUtils names
	// and the tree declares nowhere: the application object and its coclass, the workbook coclass
	// interface, and the enums and constants it sets. Values, GUIDs and dispatch IDs are Excel's.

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

		bool DisplayAlerts
		{
			[DispId(343)] get;
			[DispId(343)] set;
		}

		bool UserControl
		{
			[DispId(1210)] get;
			[DispId(1210)] set;
		}

		[DispId(302)]
		void Quit();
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
	/// The workbook coclass interface that Workbooks.Add returns.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("000208DA-0000-0000-C000-000000000046")]
	public interface Workbook : _Workbook
	{
	}

	public enum XlPageOrientation
	{
		xlLandscape = 2,
		xlPortrait = 1
	}

	public enum XlSaveAsAccessMode
	{
		xlExclusive = 3,
		xlNoChange = 1,
		xlShared = 2
	}

	public enum Constants
	{
		xlCenter = -4108,
		xlLeft = -4131,
		xlRight = -4152
	}
}
