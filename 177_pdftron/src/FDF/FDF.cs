/*
 * Managed wrappers around native FDF objects, each holding a raw pointer to its native counterpart
 * and a keep-alive reference. The iterator's equality operators deal with null before delegating
 * to Equals. FDFDoc frees its native document once, through either Dispose or Close.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Reflection;
using pdftron;
using pdftron.Common;

namespace pdftron.FDF
{
	public partial class FDFField
	{
		internal unsafe PDFCPP.FDF.FDFField *mp_imp;
		internal bool m_owner;
		internal object mp_keep_alive;
		public void Set(FDFField f)
		{
			op_Assign(this, f);
		}
	}
	public class FDFFieldIterator
	{
		internal unsafe PDFCPP.FDF.FDFFieldIterator *mp_itr;
		internal object mp_keep_alive;
		public static bool operator == (FDFFieldIterator l, FDFFieldIterator r)
		{
			// Casting to object compares references without calling this operator again, so two
			// nulls are equal and a single null is not.
			if((object)l == null) return (object)r == null;
			if((object)r == null) return false;
			return l.Equals(r);
		}
		public static bool operator != (FDFFieldIterator l, FDFFieldIterator r)
		{
			if((object)l == null) return (object)r != null;
			if((object)r == null) return true;
			return !(l.Equals(r));
		}
	}
	public class FDFDoc: IDisposable
	{
		internal unsafe PDFCPP.FDF.FDFDoc *mp_doc;
		internal object mp_keep_alive;
		private bool disposed = false;
		public void Close()
		{
			this.Dispose();
		}
		private unsafe void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			// The disposed flag makes repeated Close or Dispose calls do nothing. Native memory is
			// freed only while the library has not been terminated, but the pointer and keep-alive
			// reference are cleared either way.
			if(!disposed)
			{
				if(Module.s_terminated == 0)
				{
					PDFCPP.FDF.FDFDoc *_doc = mp_doc;
					if(_doc != null)
					{
						Module.DestroyFDFDoc(_doc);
						Module.delete(_doc);
					}
				}
				mp_doc = null;
				mp_keep_alive = null;
			}
			disposed = true;
		}
		public virtual void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
