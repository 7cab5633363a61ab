/*
 * Declares four Excel COM interfaces with one member each: a border's line style, the borders
 * collection indexed by XlBordersIndex, a font's bold setting and the page orientation. All are
 * dispatch interfaces, so each member is reached through IDispatch by its DispId rather than by
 * slot order, and Borders hands out Border objects through its indexer.
 */
namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// TypeIdentifier with ComImport and the Guid lets the runtime match this type to other
	/// declarations of the same COM interface by Guid, so an object from Excel can be used through
	/// it.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifier]
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("00020854-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface Border
	{
		/// <summary>
		/// Typed object because it is marshalled as a VARIANT (UnmanagedType.Struct); callers
		/// assign boxed values and must cast what they read back.
		/// </summary>
		object LineStyle
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(119)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			get;
			// The setter repeats the getter's DispId because IDispatch identifies the property
			// once and tells reading from writing by the kind of call.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(119)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			set;
		}
	}

	[System.Runtime.InteropServices.TypeIdentifier]
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[System.Runtime.InteropServices.Guid("00020855-0000-0000-C000-000000000046")]
	public interface Borders
	{
		/// <summary>
		/// IndexerName _Default with DispId 0, the IDispatch default member, maps borders[index] to
		/// the collection's default property.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("_Default")]
		Border this[[System.Runtime.InteropServices.In] XlBordersIndex Index]
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(0)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}
	}

	[System.Runtime.InteropServices.TypeIdentifier]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[System.Runtime.InteropServices.Guid("0002084D-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.ComImport]
	public interface Font
	{
		object Bold
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(96)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			get;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(96)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			set;
		}
	}

	[System.Runtime.InteropServices.TypeIdentifier]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("000208B4-0000-0000-C000-000000000046")]
	public interface PageSetup
	{
		/// <summary>
		/// Unlike the other properties this is typed as the XlPageOrientation enum, so neither
		/// accessor needs a MarshalAs attribute.
		/// </summary>
		XlPageOrientation Orientation
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(134)]
			get;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(134)]
			[param: System.Runtime.InteropServices.In]
			set;
		}
	}
}
