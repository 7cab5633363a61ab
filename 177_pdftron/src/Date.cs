using System;

namespace pdftron
{
namespace PDF
{
	/// <summary>
	/// Represents the date/time construct (see A.7. Data Representation)
	/// and used in various functions in PDFNet, including signatures.
	/// </summary>
	public partial class Date
	{
		/// <summary>
		/// Points at native date storage; every property reads or writes through it, so it must
		/// stay valid while this wrapper is used.
		/// </summary>
		internal unsafe PDFCPP.PDF.Date* mp_imp;
		/// <summary>
		/// Holds the object that owns the native memory so the garbage collector cannot free it
		/// while mp_imp is still in use.
		/// </summary>
		internal object mp_keep_alive;

		/// <summary>
		/// Set this date object to p.
		/// <param name="p"></param>
		/// </summary>
		public unsafe void Set (Date p){op_Assign(this, p);}

		/// <summary>
		/// Gets/Sets year (e.g. 2005, 1994, etc.)
		/// </summary>
		public unsafe Int16 year{ get{Int16 ret = mp_imp->year; GC.KeepAlive(this); return ret;} set{mp_imp->year = value; GC.KeepAlive(this);} }

		/// <summary>
		/// Gets/Sets value representing month of the year (in range [1,12])
		/// </summary>
		public unsafe byte month{ get{byte ret = (byte)mp_imp->month; GC.KeepAlive(this); return ret;} set{mp_imp->month = (sbyte)value; GC.KeepAlive(this);} }

		/// <summary>
		/// Gets/Sets value representing day of the month(in range [1,31])
		/// </summary>
		public unsafe byte day{ get{byte ret = (byte)mp_imp->day; GC.KeepAlive(this); return ret;} set{mp_imp->day = (sbyte)value; GC.KeepAlive(this);} }

		/// <summary>
		/// Gets/Sets value representing hour of the day in 24‐hour format (in range [0,23])
		/// </summary>
		public unsafe byte hour{ get{byte ret = (byte)mp_imp->hour; GC.KeepAlive(this); return ret;} set{mp_imp->hour = (sbyte)value; GC.KeepAlive(this);} }

		/// <summary>
		/// Gets/Sets value representing a minute within the hour (in range [0,59])
		/// </summary>
		public unsafe byte minute{ get{byte ret = (byte)mp_imp->minute; GC.KeepAlive(this); return ret;} set{mp_imp->minute = (sbyte)value; GC.KeepAlive(this);} }

		/// <summary>
		/// Gets/Sets value representing second within minute (in range [0,59])
		/// </summary>
		public unsafe byte second{ get{byte ret = (byte)mp_imp->second; GC.KeepAlive(this); return ret;} set{mp_imp->second = (sbyte)value; GC.KeepAlive(this);} }

		/// <summary>
		/// Stored as sbyte natively and cast to byte here, so a native value of -1 reads back as
		/// 255 and the reverse on set.
		/// </summary>
		public unsafe byte UT{ get{byte ret = (byte)mp_imp->UT; GC.KeepAlive(this); return ret;} set{mp_imp->UT = (sbyte)value; GC.KeepAlive(this);} }

		/// <summary>
		/// Gets/Sets value representing hour value of the offset in hours from UTC (in range [0,23]).
		/// </summary>
		public unsafe byte UT_hour{ get{byte ret = (byte)mp_imp->UT_hour; GC.KeepAlive(this); return ret;} set{mp_imp->UT_hour = (sbyte)value; GC.KeepAlive(this);} }

		/// <summary>
		/// Gets/Sets value representing value of the offset in minutes from UTC (in range [0,59]).
		/// </summary>
		public unsafe byte UT_minutes{ get{byte ret = (byte)mp_imp->UT_minutes; GC.KeepAlive(this); return ret;} set{mp_imp->UT_minutes = (sbyte)value; GC.KeepAlive(this);} }

		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public void __dtor() { System.GC.SuppressFinalize(this); Finalize(); }
	};
}

}
