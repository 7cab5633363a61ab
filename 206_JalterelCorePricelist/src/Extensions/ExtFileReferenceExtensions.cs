/*
 * Copies file-reference fields; the copy of LegacyID can be turned off. It also sets the
 * attachment file name from the provider. GetOrCreateXSSFilename asks the provider only when
 * XssFileName is null or empty and stores the answer. GetNewXssFilename always replaces the name.
 * Both methods change self.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class ExtFileReferenceExtensions
	{
		public static void CopyTo(this IExtFileReference source, IExtFileReference dest, bool copyToIncludeExternalId = true)
		{
			if (copyToIncludeExternalId)
			{
				dest.LegacyID = source.LegacyID;
			}
			dest.IsArchived = source.IsArchived;
			dest.XssFileName = source.XssFileName;
		}

		public static string GetOrCreateXSSFilename(this IExtFileReference self, IAttachmentPathProvider attachmentPathProvider)
		{
			if (string.IsNullOrEmpty(self.XssFileName))
				self.XssFileName = attachmentPathProvider.GetAttachmentPath();

			return self.XssFileName;
		}

		public static string GetNewXssFilename(this IExtFileReference self, IAttachmentPathProvider attachmentPathProvider)
		{
			self.XssFileName = attachmentPathProvider.GetAttachmentPath();
			return self.XssFileName;
		}
	}
}
