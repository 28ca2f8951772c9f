/*
 * Declares COM interfaces for the Excel Sheets and Range objects. TypeIdentifier marks them as
 * local equivalents of the interop types with the same GUIDs, so the runtime treats them as one
 * type. Each member binds to Excel by its DispId.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// Import of interface Sheets
	/// {000208D7-0000-0000-C000-000000000046}
	/// </summary>
	[ComImport]
	[Guid("000208D7-0000-0000-C000-000000000046")]
	[DefaultMember("_Default")]
	[TypeIdentifier]
	public interface Sheets : System.Collections.IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard COM enumerator member; the custom marshaler wraps Excel's
		/// IEnumVARIANT as a .NET IEnumerator so foreach can walk the sheets.
		/// </summary>
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new System.Collections.IEnumerator  GetEnumerator();
	}

	/// <summary>
	/// Import of interface Range
	/// {00020846-0000-0000-C000-000000000046}
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("00020846-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Range : System.Collections.IEnumerable
	{
		Range Cells
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(238)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		Range Columns
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(241)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		int Count
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(118)]
			get;
		}

		Range Rows
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(258)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Text returns the cell's formatted display text as a variant, not its underlying value.
		/// </summary>
		object Text
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(138)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		/// <summary>
		/// IndexerName exposes the indexer as Excel's _Default member (DispId 0), so range[row,
		/// column] reads or writes one cell. In Excel both indices are 1-based relative to the
		/// range, and either may be omitted.
		/// </summary>
		[IndexerName("_Default")]
		object this [[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(0)]
			[param: In, Optional, MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}
}
