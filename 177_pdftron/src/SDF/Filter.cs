/*
 * Helpers and wrappers for the low-level object layer. Two ObjVisitor subclasses route object
 * kinds to single hooks, and ContainerVisitor recurses into array elements and dictionary or
 * stream entries. Obj wraps a native object pointer either as its owner or as a borrower kept
 * alive through another object. SecurityManager maps handler names to factory delegates in a
 * static table, and Doc frees its native document on disposal only when it owns it.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Reflection;
using pdftron;
using pdftron.Common;

namespace pdftron.SDF
{
	/// <summary>
	/// Funnels the five scalar kinds (bool, number, null, string and name) into VisitAtom, so a
	/// subclass overrides one method instead of five. The default VisitAtom does nothing.
	/// </summary>
	public class AtomVisitor: ObjVisitor
	{
		public AtomVisitor()
		{
		}
		public virtual void VisitAtom(Obj obj)
		{
		}
		public override void VisitBool(Obj obj)
		{
			VisitAtom(obj);
		}
		public override void VisitNumber(Obj obj)
		{
			VisitAtom(obj);
		}
		public override void VisitNull(Obj obj)
		{
			VisitAtom(obj);
		}
		public override void VisitStr(Obj obj)
		{
			VisitAtom(obj);
		}
		public override void VisitName(Obj obj)
		{
			VisitAtom(obj);
		}
	}
	public class ContainerVisitor: ObjVisitor
	{
		public ContainerVisitor()
		{
		}
		public virtual void VisitContainer(Obj obj)
		{
		}
		/// <summary>
		/// VisitContainer runs for the array itself before any element. Elements are then visited
		/// in index order from 0, each through Accept, so nested containers recurse. The count
		/// check guards the do-while, so an empty array gets only the VisitContainer call.
		/// </summary>
		public override void VisitArray(Obj obj)
		{
			VisitContainer(obj);
			UInt32 count = (uint) obj.Size();
			{
				UInt32 i = 0U;
				if (0U < count)
				do {
					obj.GetAt((int) i).Accept(this);
					i++;
				} while (i < count);
			}
		}
		/// <summary>
		/// Visits the dictionary first, then each entry's key before its value. The end iterator is
		/// fetched again on every pass, and an empty dictionary skips the loop.
		/// </summary>
		public override void VisitDict(Obj obj)
		{
			VisitContainer(obj);
			DictIterator itr = obj.DictBegin();
			if (itr != obj.DictEnd())
			do {
				itr.Key().Accept(this);
				itr.Value().Accept(this);
				itr.Next();
			} while (itr != (pdftron.SDF.DictIterator) obj.DictEnd());
		}
		/// <summary>
		/// A stream is walked like a dictionary: after VisitContainer, only the entries of its
		/// dictionary are visited, not its data.
		/// </summary>
		public override void VisitStream(Obj obj)
		{
			VisitContainer(obj);
			DictIterator itr = obj.DictBegin();
			if (itr != obj.DictEnd())
			do {
				itr.Key().Accept(this);
				itr.Value().Accept(this);
				itr.Next();
			} while (itr != (pdftron.SDF.DictIterator) obj.DictEnd());
		}
	}
	public partial class Obj
	{
		internal unsafe PDFCPP.SDF.Obj *mp_imp;
		internal bool m_owner;
		internal object mp_keep_alive;
		/// <summary>
		/// Null checks cast to object so they compare references. Otherwise IsEqual decides, and
		/// GC.KeepAlive keeps both wrappers reachable until that native comparison returns.
		/// </summary>
		public static bool operator == (Obj lhs, Obj rhs)
		{
			if((object)lhs == null) return (object)rhs == null;
			if((object)rhs == null) return false;
			bool result = lhs.IsEqual(rhs);
			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);
			return result;
		}
		public static bool operator != (Obj lhs, Obj rhs)
		{
			if((object)lhs == null) return (object)rhs != null;
			if((object)rhs == null) return true;
			bool result = !(lhs.IsEqual(rhs));
			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);
			return result;
		}
		public enum ObjType
		{
			e_stream = 7,
			e_array = 6,
			e_dict = 5,
			e_string = 4,
			e_name = 3,
			e_number = 2,
			e_bool = 1,
			e_null = 0
		}
		/// <summary>
		/// Takes the raw pointer out of the native smart pointer and sets the source slot to null,
		/// so afterwards only this wrapper holds it. m_owner is true and the wrapper serves as its
		/// own keep-alive.
		/// </summary>
		internal unsafe Obj(std.ObjPtr *ptr)
		{
			PDFCPP.SDF.Obj *to_take_own_from_ptr = *((PDFCPP.SDF.Obj **) ptr);
			*((PDFCPP.SDF.Obj **) ptr) = ((PDFCPP.SDF.Obj *)0);
			mp_imp = to_take_own_from_ptr;
			m_owner = true;
			mp_keep_alive = (object) this;
		}
		/// <summary>
		/// Borrowing constructor: m_owner is false, and keep_alive is held so that the object
		/// owning the native memory stays reachable.
		/// </summary>
		internal unsafe Obj(PDFCPP.SDF.Obj *obj, object keep_alive)
		{
			mp_imp = obj;
			m_owner = false;
			mp_keep_alive = keep_alive;
		}
	}
	public abstract class SecurityHandler
	{
		internal unsafe PDFCPP.SDF.SecurityHandler *mp_imp;
		internal bool m_owner;
		internal object mp_keep_alive;
		public enum Permission
		{
			e_all = 1,
			e_doc_open = 2,
			e_doc_secure = 3,
			e_doc_modify = 4,
			e_print = 5,
			e_print_high = 6,
			e_extract_content = 7,
			e_mod_annot = 8,
			e_fill_forms = 9,
			e_access_support = 10,
			e_assemble_doc = 11
		}
		public abstract void Initialize(Doc doc, Obj encrypt_dict, int custom_data);
		public abstract bool Authorize( Permission p);
		public abstract bool GetAuthorizationData( Permission req_opr);
		public abstract Filters.Filter CryptStream( Filters.Filter filter, Obj stm);
		public abstract void CryptString(ref byte[] in_out_str, int obj_num, int gen_num);
		public abstract Obj FillEncryptDict( Doc doc);
		public abstract bool EditSecurityData( Doc doc);
		public abstract SecurityHandler Clone();
		public abstract bool GetPermission( Permission p);
		public abstract void AuthorizeFailed();
		public abstract int GetKeyLength();
		public abstract int GetEncryptionAlgorithmID();
		public abstract string GetHandlerDocName();
		public abstract bool IsModified();
		public abstract void SetModified(bool is_modified);
		public abstract void SetModified();
		internal unsafe SecurityHandler()
		{
			mp_imp = null;
			m_owner = false;
			mp_keep_alive = null;
		}
	}
	internal partial class SecHdlrFwd: SecurityHandler
	{
	}
	public partial class StdSecurityHandler: SecurityHandler
	{
		/// <summary>
		/// The standard handler returns false here and from EditSecurityData, and AuthorizeFailed
		/// does nothing.
		/// </summary>
		public override bool GetAuthorizationData(  Permission req_opr)
		{
			return false;
		}
		public override void AuthorizeFailed()
		{
		}
		public override bool EditSecurityData( Doc doc)
		{
			return false;
		}
	}
	public class SecurityDescriptor
	{
		internal string m_gui_name;
		internal CreateDelegate m_factory_method;
		public SecurityDescriptor(string gui_name, CreateDelegate factory_method)
		{
			{
				m_gui_name = gui_name;
				m_factory_method = factory_method;
			}
		}
	}
	public class SecurityManager
	{
		private static global::System.Collections.Hashtable m_handlers;
		internal unsafe PDFCPP.SDF.SecurityManager *mp_imp;
		/// <summary>
		/// Looks up handler_name in the static table. A registered factory is called with the name,
		/// key length and encryption code, and its result is marked not owned. An unknown name
		/// returns null.
		/// </summary>
		internal SecurityHandler GetSecurityHandler(string handler_name, int key_len, int enc_code)
		{
			object factory_entry = m_handlers[handler_name];
			if(factory_entry != null)
			{
				SecurityHandler sec_handler = (factory_entry as CreateDelegate)(handler_name, key_len, enc_code);
				sec_handler.m_owner = false;
				return sec_handler;
			}
			return null;
		}
		internal unsafe SecurityManager(PDFCPP.SDF.SecurityManager* ptr)
		{
			mp_imp = ptr;
		}
		/// <summary>
		/// The table is created once, before any SecurityManager member is used, and all instances
		/// share it.
		/// </summary>
		static SecurityManager()
		{
			m_handlers = new global::System.Collections.Hashtable();
		}
	}
	public class SecurityManagerSingleton
	{
		/// <summary>
		/// Each call returns a new wrapper around the pointer from Module.GetSecurityManager.
		/// </summary>
		public static unsafe SecurityManager Instance()
		{
			return new SecurityManager(Module.GetSecurityManager());
		}
	}
	public class Doc: IDisposable
	{
		internal unsafe PDFCPP.SDF.Doc *mp_doc;
		internal bool m_owner;
		internal object mp_keep_alive;
		private bool disposed = false;
		public void Close()
		{
			this.Dispose();
		}
		/// <summary>
		/// Only an owning Doc frees anything. When m_owner is false the pointer is left as it is,
		/// but disposed is still set, so later calls do nothing. Freeing is skipped once the
		/// library has been terminated.
		/// </summary>
		private unsafe void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			if(!disposed && m_owner)
			{
				if(Module.s_terminated == 0)
				{
					PDFCPP.SDF.Doc *_doc = mp_doc;
					if(_doc != null)
					{
						Module.DestroyDoc(_doc);
						Module.delete(_doc);
					}
				}
				mp_doc = null;
			}
			disposed = true;
		}
		public virtual void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		/// <summary>
		/// The values are distinct powers of two, so options combine with bitwise OR; for example,
		/// e_incremental | e_remove_unused gives 3.
		/// </summary>
		public enum SaveOptions
		{
			e_incremental = 1,
			e_remove_unused = 2,
			e_hex_strings = 4,
			e_omit_xref = 8
		}
	}
	public class XRefRebuilder
	{
		internal unsafe PDFCPP.SDF.XRefRebuilder *mp_imp;
	}
	public partial class NameTreeIterator
	{
		internal unsafe PDFCPP.SDF.NameTreeIterator *mp_itr;
		internal object mp_keep_alive;
		public void Set(NameTreeIterator p)
		{
			op_Assign(this, p);
		}
		public static bool operator == (NameTreeIterator lhs, NameTreeIterator rhs)
		{
			if((object)lhs == null) return (object)rhs == null;
			if((object)rhs == null) return false;
			return lhs.Equals(rhs);
		}
		public static bool operator != (NameTreeIterator lhs, NameTreeIterator rhs)
		{
			if((object)lhs == null) return (object)rhs != null;
			if((object)rhs == null) return true;
			return !(lhs.Equals(rhs));
		}
	}
	public partial class NameTree
	{
		internal unsafe PDFCPP.SDF.NameTree *mp_imp;
		internal object mp_keep_alive;
		public void Set(NameTree p)
		{
			op_Assign(this, p);
		}
	}
	public partial class NumberTreeIterator
	{
		internal unsafe PDFCPP.SDF.NumberTreeIterator *mp_itr;
		internal object mp_keep_alive;
		public void Set(NumberTreeIterator p)
		{
			op_Assign(this, p);
		}
		/// <summary>
		/// Null equals only null; two non-null iterators are compared by Equals.
		/// </summary>
		public static bool operator == (NumberTreeIterator lhs, NumberTreeIterator rhs)
		{
			if((object)lhs == null) return (object)rhs == null;
			if((object)rhs == null) return false;
			return lhs.Equals(rhs);
		}
		public static bool operator != (NumberTreeIterator lhs, NumberTreeIterator rhs)
		{
			if((object)lhs == null) return (object)rhs != null;
			if((object)rhs == null) return true;
			return !(lhs.Equals(rhs));
		}
	}
	public partial class NumberTree
	{
		internal unsafe PDFCPP.SDF.NumberTree *mp_imp;
		internal object mp_keep_alive;
		public void Set(NumberTree p)
		{
			op_Assign(this, p);
		}
	}
}
