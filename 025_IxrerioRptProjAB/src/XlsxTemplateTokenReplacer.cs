using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// Fills an Open XML workbook template (xlsx, xltx, xlsm, xltm) by running the Word-package
	/// replacer's token replacement over the workbook's shared string table, where the cell text is.
	/// Written from TemplateTokenReplacerFactory's call, as the other version of the class
	/// (Jalterel.Core.ThirdParty's) does it; this part held no copy.
	/// </summary>
	class XlsxTemplateTokenReplacer : DocxTemplateTokenReplacer
	{
		public XlsxTemplateTokenReplacer(string filePath, Dictionary<string, string> tokenReplacements) : base(filePath, tokenReplacements)
		{ }

		public override bool ReplaceTokens(string newFilePath = null)
		{
			if (!SetOutputFilePath(newFilePath))
			{
				return false;
			}
			try
			{
				using (Package package = Package.Open(FilePath, FileMode.Open, FileAccess.ReadWrite))
				{
					// A workbook with no shared strings has no part to read: GetPart throws and the
					// failure is reported through ErrorMessage.
					PackagePart part = package.GetPart(new Uri("/xl/sharedStrings.xml", UriKind.Relative));
					return ReplaceTokensInXML(part);
				}
			}
			catch (Exception e)
			{
				ErrorMessage = e.Message;
				return false;
			}
		}
	}
}
