/*
 * Two handler classes serve the managed security-handler calls by passing each call with mp_imp to
 * Module. A few calls give fixed answers instead: CryptStream returns its filter as is,
 * FillEncryptDict returns null, and GetHandlerDocName returns Standard. Authorize and
 * GetPermission both answer from the same native permission query. Clone asks the native side for
 * a copy and sets m_owner only on the clone.
 */
using System;

namespace pdftron.SDF
{
	/// <summary>
	/// A security handler of the native engine, seen as a managed one: each call goes to the
	/// native handler.
	/// </summary>
	internal partial class SecHdlrFwd
	{
		public override unsafe void Initialize(Doc doc, Obj encrypt_dict, int custom_data)
		{
			// doc and encrypt_dict must not be null, because their native pointers are read
			// directly.
			Module.SecHdlrInitialize(mp_imp, doc.mp_doc, encrypt_dict.mp_imp, custom_data);
		}
		public override unsafe bool Authorize(Permission p)
		{
			// Gives the same answer as GetPermission for the same p.
			return Module.SecHdlrGetPermission(mp_imp, (int)p);
		}
		public override bool GetAuthorizationData(Permission req_opr)
		{
			// SecHdlrFwd always answers false here.
			return false;
		}
		public override Filters.Filter CryptStream(Filters.Filter filter, Obj stm)
		{
			// Returns the given filter as is; stm is not read.
			return filter;
		}
		public override unsafe void CryptString(ref byte[] in_out_str, int obj_num, int gen_num)
		{
			// The native call receives the array itself, and the in_out_str reference is never
			// replaced.
			Module.SecHdlrCryptString(mp_imp, in_out_str, obj_num, gen_num);
		}
		public override Obj FillEncryptDict(Doc doc)
		{
			return null;
		}
		public override bool EditSecurityData(Doc doc)
		{
			return false;
		}
		public override unsafe SecurityHandler Clone()
		{
			SecHdlrFwd clone = new SecHdlrFwd();
			// The clone wraps a fresh native copy, and m_owner is set on the clone only; this
			// handler's flag is left as it was.
			clone.mp_imp = Module.SecHdlrClone(mp_imp);
			clone.m_owner = true;
			return clone;
		}
		public override unsafe bool GetPermission(Permission p)
		{
			return Module.SecHdlrGetPermission(mp_imp, (int)p);
		}
		/// <summary>
		/// Does nothing for SecHdlrFwd.
		/// </summary>
		public override void AuthorizeFailed()
		{
		}
		public override unsafe int GetKeyLength()
		{
			return Module.SecHdlrGetKeyLength(mp_imp);
		}
		public override unsafe int GetEncryptionAlgorithmID()
		{
			return Module.SecHdlrGetEncryptionAlgorithmID(mp_imp);
		}
		public override string GetHandlerDocName()
		{
			return "Standard";
		}
		public override unsafe bool IsModified()
		{
			return Module.SecHdlrIsModified(mp_imp);
		}
		public override unsafe void SetModified(bool is_modified)
		{
			Module.SecHdlrSetModified(mp_imp, is_modified);
		}
		public override void SetModified()
		{
			// The parameterless form always marks the handler as modified.
			SetModified(true);
		}
	}
	/// <summary>
	/// The standard (password) security handler; the native engine does the work.
	/// </summary>
	public partial class StdSecurityHandler
	{
		/// <summary>
		/// Works the same way as SecHdlrFwd.Initialize; doc and encrypt_dict must not be null.
		/// </summary>
		public override unsafe void Initialize(Doc doc, Obj encrypt_dict, int custom_data)
		{
			Module.SecHdlrInitialize(mp_imp, doc.mp_doc, encrypt_dict.mp_imp, custom_data);
		}
		public override unsafe bool Authorize(Permission p)
		{
			// Gives the same answer as GetPermission for the same p.
			return Module.SecHdlrGetPermission(mp_imp, (int)p);
		}
		public override Filters.Filter CryptStream(Filters.Filter filter, Obj stm)
		{
			return filter;
		}
		public override unsafe void CryptString(ref byte[] in_out_str, int obj_num, int gen_num)
		{
			Module.SecHdlrCryptString(mp_imp, in_out_str, obj_num, gen_num);
		}
		public override Obj FillEncryptDict(Doc doc)
		{
			return null;
		}
		public override unsafe SecurityHandler Clone()
		{
			StdSecurityHandler clone = new StdSecurityHandler();
			// As in SecHdlrFwd.Clone, only the clone gets m_owner set.
			clone.mp_imp = Module.SecHdlrClone(mp_imp);
			clone.m_owner = true;
			return clone;
		}
		public override unsafe bool GetPermission(Permission p)
		{
			return Module.SecHdlrGetPermission(mp_imp, (int)p);
		}
		public override unsafe int GetKeyLength()
		{
			return Module.SecHdlrGetKeyLength(mp_imp);
		}
		public override unsafe int GetEncryptionAlgorithmID()
		{
			return Module.SecHdlrGetEncryptionAlgorithmID(mp_imp);
		}
		public override string GetHandlerDocName()
		{
			return "Standard";
		}
		public override unsafe bool IsModified()
		{
			return Module.SecHdlrIsModified(mp_imp);
		}
		public override unsafe void SetModified(bool is_modified)
		{
			Module.SecHdlrSetModified(mp_imp, is_modified);
		}
		public override void SetModified()
		{
			// The parameterless form always marks the handler as modified.
			SetModified(true);
		}
	}
}
