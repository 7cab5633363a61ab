using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	/// <summary>
	/// IAttachmentDoc Extensions.
	/// </summary>
	public static class AttachmentDocExtensions
	{
		/// <summary>
		/// Copies every attachment field onto dest, overwriting what dest held, including the file
		/// reference.
		/// </summary>
		public static void CopyTo(this IAttachmentDoc source, IAttachmentDoc dest)
		{
			dest.ID = source.ID;
			dest.Type = source.Type;
			dest.Name = source.Name;
			dest.DateTime = source.DateTime;
			dest.Desc = source.Desc;
			dest.Notes = source.Notes;
			dest.OrigFilename = source.OrigFilename;
			dest.XNetGenerated = source.XNetGenerated;
			dest.Title = source.Title;
			source.FileReference.CopyTo(dest.FileReference, true);
		}

		/// <summary>
		/// Returns the existing xss file name, or null when none is set; never creates one.
		/// </summary>
		public static string GetExistingAttachmentFile(this IAttachmentDoc source, IAttachmentPathProvider attachmentPathProvider)
		{
			return GetXssFile(source, false, attachmentPathProvider);
		}

		/// <summary>
		/// Returns the existing xss file name, creating one only when none is set yet.
		/// </summary>
		public static string CreateAttachmentFile(this IAttachmentDoc source, IAttachmentPathProvider attachmentPathProvider)
		{
			return GetXssFile(source, true, attachmentPathProvider);
		}

		/// <summary>
		/// Clears the current xss file name first so a fresh one is always created, even when one
		/// already existed.
		/// </summary>
		public static string CreateNewAttachmentFile(this IAttachmentDoc source, IAttachmentPathProvider attachmentPathProvider)
		{
			RemoveXssFile(source);
			return GetXssFile(source, true, attachmentPathProvider);
		}

		public static void SetAttachmentFile(this IAttachmentDoc source, string xssFilename)
		{
			SetXssFile(source, xssFilename);
		}

		private static string GetXssFile(IAttachmentDoc source, bool create, IAttachmentPathProvider attachmentPathProvider)
		{
			// If an xss file already exists, return it.
			if (!string.IsNullOrWhiteSpace(source.FileReference.XssFileName))
				return source.FileReference.XssFileName;

			// If the xss file does not exist and we are not allowed to them create one, 
			// then we return null, since the caller has indicated that they don't
			// want to create a new file if one doesn't already exist.
			if (!create)
				return null;

			return source.FileReference.GetOrCreateXSSFilename(attachmentPathProvider);
		}

		private static void SetXssFile(IAttachmentDoc source, string xssFilename)
		{
			source.FileReference.XssFileName = xssFilename;
		}

		private static void RemoveXssFile(IAttachmentDoc source)
		{
			source.FileReference.XssFileName = string.Empty;
		}
	}
}
