/*
 * Obj methods pass the native pointer to Module and wrap any returned native object in a new Obj
 * or DictIterator that takes this object's owner, so everything reached from one document keeps
 * that document reachable. GC.KeepAlive after each native call keeps the wrapper reachable until
 * the call returns. DictIterator compares through a native call and hashes through its native
 * position, and Accept sends each object to an ObjVisitor according to its native type code.
 */
using System;

namespace pdftron.SDF
{
	public partial class Obj
	{
		/// <summary>
		/// Elements of an array, entries of a dictionary.
		/// </summary>
		public unsafe int Size()
		{
			int result = Module.ObjSize(mp_imp);
			// Called after the native call, so this wrapper cannot be collected while ObjSize
			// still uses mp_imp.
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// The array element at index, borrowed from the same owner as this object.
		/// </summary>
		public unsafe Obj GetAt(int index)
		{
			// The element takes this object's owner rather than this wrapper, so the element can
			// outlive the Obj it was read from.
			Obj result = new Obj(Module.ObjGetAt(mp_imp, index), mp_keep_alive);
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// Iterators from DictBegin and DictEnd share this object's owner; == compares them through
		/// the native equality call.
		/// </summary>
		public unsafe DictIterator DictBegin()
		{
			DictIterator result = new DictIterator(Module.DictBegin(mp_imp), mp_keep_alive);
			GC.KeepAlive(this);
			return result;
		}
		public unsafe DictIterator DictEnd()
		{
			DictIterator result = new DictIterator(Module.DictEnd(mp_imp), mp_keep_alive);
			GC.KeepAlive(this);
			return result;
		}
		public unsafe bool IsEqual(Obj to)
		{
			// to must not be null; both wrappers stay reachable until the comparison returns.
			bool result = Module.ObjIsEqual(mp_imp, to.mp_imp);
			GC.KeepAlive(this);
			GC.KeepAlive(to);
			return result;
		}
		/// <summary>
		/// Calls the visitor's Visit method for this object's type.
		/// </summary>
		public unsafe void Accept(ObjVisitor visitor)
		{
			// Any type code outside the seven listed reaches VisitNull.
			switch ((ObjType)Module.ObjGetType(mp_imp))
			{
				case ObjType.e_bool: visitor.VisitBool(this); break;
				case ObjType.e_number: visitor.VisitNumber(this); break;
				case ObjType.e_name: visitor.VisitName(this); break;
				case ObjType.e_string: visitor.VisitStr(this); break;
				case ObjType.e_dict: visitor.VisitDict(this); break;
				case ObjType.e_array: visitor.VisitArray(this); break;
				case ObjType.e_stream: visitor.VisitStream(this); break;
				default: visitor.VisitNull(this); break;
			}
		}
	}
	/// <summary>
	/// A position among a dictionary's entries; it owns its native position and borrows the
	/// dictionary.
	/// </summary>
	public class DictIterator
	{
		internal unsafe PDFCPP.SDF.DictIterator *mp_itr;
		internal object mp_keep_alive;
		/// <summary>
		/// The iterator takes the native position and frees it in its finalizer.
		/// </summary>
		internal unsafe DictIterator(PDFCPP.SDF.DictIterator *itr, object keep_alive)
		{
			mp_itr = itr;
			mp_keep_alive = keep_alive;
		}
		unsafe ~DictIterator()
		{
			// Nothing is freed after module termination; the pointer is nulled in both cases.
			if(Module.s_terminated == 0 && mp_itr != null)
			{
				Module.delete(mp_itr);
			}
			mp_itr = null;
		}
		public unsafe Obj Key()
		{
			Obj result = new Obj(Module.DictIteratorKey(mp_itr), mp_keep_alive);
			GC.KeepAlive(this);
			return result;
		}
		public unsafe Obj Value()
		{
			Obj result = new Obj(Module.DictIteratorValue(mp_itr), mp_keep_alive);
			GC.KeepAlive(this);
			return result;
		}
		public unsafe void Next()
		{
			Module.DictIteratorNext(mp_itr);
			GC.KeepAlive(this);
		}
		public override unsafe bool Equals(object obj)
		{
			DictIterator other = obj as DictIterator;
			// A null or a non-DictIterator argument gives false without a native call.
			if((object)other == null) return false;
			bool result = Module.DictIteratorEquals(mp_itr, other.mp_itr);
			GC.KeepAlive(this);
			GC.KeepAlive(other);
			return result;
		}
		public override unsafe int GetHashCode()
		{
			// The hash is the native position field pos.
			return mp_itr->pos;
		}
		public static bool operator == (DictIterator l, DictIterator r)
		{
			// Two nulls are equal, and a null against a non-null is unequal; otherwise Equals
			// decides.
			if((object)l == null) return (object)r == null;
			if((object)r == null) return false;
			return l.Equals(r);
		}
		public static bool operator != (DictIterator l, DictIterator r)
		{
			if((object)l == null) return (object)r != null;
			if((object)r == null) return true;
			return !(l.Equals(r));
		}
	}
}
