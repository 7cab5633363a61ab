/*
 * Fills token placeholders in a copy of a template. The base class copies the template to the
 * output path and repoints FilePath at the copy, so later edits leave the source alone. One
 * subclass hands legacy Word or Excel files to WordBusi or ExcelBusi. The other opens an Open XML
 * package and rewrites tokens inside every .xml part. Failures come back as false, with the
 * exception text in ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.IO.Packaging;
using System.IO;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using System.Security;
using Ixrerio.Busi;
using Ixrerio.Data;

namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// Tokens take the form [IXRERIO_NAME]. Lookup keys in TokenReplacements are the full token text in
	/// upper case, brackets included.
	/// </summary>
	public abstract class TemplateTokenReplacer
	{
		protected const string TOKEN_START = "[IXRERIO_";
		protected const string TOKEN_END = "]";

		protected Dictionary<string, string> TokenReplacements;
		protected string FilePath;

		public string ErrorMessage { get; protected set; }

		protected TemplateTokenReplacer(string filePath, Dictionary<string, string> tokenReplacements)
		{
			TokenReplacements = tokenReplacements;
			FilePath = filePath;
		}

		public abstract bool ReplaceTokens(string newFilePath = null);

		public bool SetOutputFilePath(string newFilePath)
		{
			try
			{
				// A null or unchanged path skips the copy, so replacement then edits FilePath in
				// place; an existing file at the new path is overwritten.
				if (newFilePath != null && newFilePath != FilePath)
				{
					File.Copy(FilePath, newFilePath, true);

					FilePath = newFilePath;
				}
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
				return false;
			}

			return true;
		}
	}

	class DocXlsTemplateTokenReplacer: TemplateTokenReplacer
	{
		protected Regex XMLTagRegEx;

		bool _isWord;

		public DocXlsTemplateTokenReplacer(string filePath, Dictionary<string, string> tokenReplacements, bool isWord)
			: base(filePath, tokenReplacements)
		{
			_isWord = isWord;
			XMLTagRegEx = new Regex(@"<.*?>", RegexOptions.Compiled | RegexOptions.Multiline);
		}

		public override bool ReplaceTokens(string newFilePath = null)
		{
			if (!SetOutputFilePath(newFilePath))
			{
				return false;
			}

			try
			{
				string tokenErrors;
				string tokenWarnings;

				// _isWord picks the Word or Excel routine; the token errors and warnings they
				// report are not kept.
				return _isWord ?
				          WordBusi.CreateFinalDraftOfFile(ref newFilePath, false, TokenReplacements, out tokenErrors, out tokenWarnings)
				          :
				          ExcelBusi.CreateFinalDraftOfFile(ref newFilePath, false, TokenReplacements, out tokenErrors, out tokenWarnings);
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
				return false;
			}
		}
	}

	class DocxTemplateTokenReplacer: TemplateTokenReplacer
	{
		protected Regex XMLTagRegEx;

		public DocxTemplateTokenReplacer(string filePath, Dictionary<string, string> tokenReplacements)
			: base(filePath, tokenReplacements)
		{
			XMLTagRegEx = new Regex(@"<.*?>", RegexOptions.Compiled | RegexOptions.Multiline);
		}

		public override bool ReplaceTokens(string newFilePath = null)
		{
			if (!SetOutputFilePath(newFilePath))
			{
				return false;
			}

			try
			{
				using (var package = Package.Open(FilePath, FileMode.Open, FileAccess.ReadWrite))
				{
					// Only parts whose URI ends in .xml, in any letter case, are rewritten; parts
					// such as images are left untouched.
					var parts = package.GetParts()
					                   .Select(part => new { part, path = part.Uri.ToString() })
					                   .Where(m => m.path != null && m.path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
					                   .Select(m => m.part)
					                   .ToList();

					// Because && short-circuits, once a part fails the remaining parts are skipped
					// and the result is false. Disposing the package at the end of the using block
					// saves the changed parts.
					return parts.Aggregate(true, (current, part) => (current && ReplaceTokensInXML(part)));
				}
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
				return false;
			}
		}

		protected bool ReplaceTokensInXML(PackagePart part)
		{
			try
			{
				string contents;

				using (var streamRead = part.GetStream(FileMode.Open, FileAccess.Read))
				{
					using (var textreader = new StreamReader(streamRead))
	                {
						contents = textreader.ReadToEnd();
	                }
				}

				var newContents = ReplaceXm8Tokens(contents);

				// Parts with no token are not rewritten; changed text is written out through
				// StreamWriter's default UTF-8 encoding.
				if (!newContents.Equals(contents))
				{
					using (var streamWrite = part.GetStream(FileMode.Open, FileAccess.Write))
					{
						// When stream is opened for write access, we need to first clean out the stream
						// to prevent any residual data
						streamWrite.SetLength(0);
						using (var textWriter = new StreamWriter(streamWrite))
						{
							textWriter.Write(newContents);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
				return false;
			}

			return true;
		}

		public string ReplaceXm8Tokens(string input)
		{
			var tag = "(<.*?>)*";
			// XML tags may sit between the prefix characters, and the part after the underscore
			// runs to the first closing bracket. For example, [X</w:t><w:t>M8_NAME] still matches;
			// removing the tags and upper-casing gives [XM8_NAME] as the lookup key.
			var pattern = @"\[" + tag + "(X|x)" + tag + "(M|m)" + tag + "8" + tag + "_[^\\]]*\\]";
			var regEx = new Regex(pattern);

			var tRegEx = new Regex(tag);

			var ret
			    = regEx.Replace(input, m =>
			    {
				    var ret1 = tRegEx.Replace(m.Value, "").ToUpper();
				    // Unknown keys become TokenSerializer.InvalidToken. Known values are
				    // XML-escaped, so characters such as & and < cannot break the part's markup.
				    if (!TokenReplacements.ContainsKey(ret1))
					    return TokenSerializer.InvalidToken;

				    return SecurityElement.Escape(TokenReplacements[ret1]);
			    });

			return ret;
		}
	}
}
