using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text.RegularExpressions;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.ThirdParty
{
    /// <summary>
    /// Handles Open XML files (.docx/.dotx/.docm/.dotm) by rewriting the XML parts of the package
    /// directly, without starting Word.
    /// </summary>
    public class DocxTemplateTokenReplacer : TemplateTokenReplacer
    {
        private const string xmlTag = "(<[^>]+>)*"; // XML open and close tags, any number
        protected static Regex XmlTagRegEx = new Regex(xmlTag, RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);

        // Pattern match with any number of XML tags between the token characters.  Editors may insert XML tags around spell checked words so "IXRERIO_something" may appear as "IX</b>RER<b>IO_something", etc.  
        //  This could have a bad effect on a token that was split 1/2; but this is merely an attempt to do the best we can without bulldozing over intentional token splits.
        protected static Regex Xm8TokRegEx = new Regex(@"\[(<[^>]+>)*I(<[^>]+>)*X(<[^>]+>)*R(<[^>]+>)*E(<[^>]+>)*R(<[^>]+>)*I(<[^>]+>)*O(<[^>]+>)*_[^\]]+\]", RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public DocxTemplateTokenReplacer(string filePath, Dictionary<string, string> tokenReplacements) : base(filePath, tokenReplacements)
        {
        }

        public override bool ReplaceTokens(IGeneralDataProvider generalDataProvider, string newFilePath = null)
        {
            if (!SetOutputFilePath(newFilePath))
                return false;

            try
            {
                using (var pkg = Package.Open(FilePath, FileMode.Open, FileAccess.ReadWrite))
                {
                    // Every part ending in ".xml" is scanned. Once one part fails, the &&
                    // short-circuits and later parts are left unprocessed.
                    return pkg.GetParts().Select(part => new {part, path = part.Uri.ToString()})
                        .Where(m => null != m.path && m.path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                        .Select(m => m.part)
                        .ToList()  // convert to list so selector resolved immediately to avoid changing an IEnumerable in the loop, which causes a run-time error
                        .Aggregate(true, (current, part) => current && ReplaceTokensInXML(part));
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
                string xmlString;
                using (var sr = new StreamReader(part.GetStream(FileMode.Open, FileAccess.Read)))
                {
                    xmlString = sr.ReadToEnd();
                }

                var outputXmlString = ReplaceXm8Tokens(xmlString);

                // A part is only rewritten when some token actually changed, so untouched parts
                // keep their original bytes.
                if (!outputXmlString.Equals(xmlString))
                {
                    // reopen an output stream and rewrite with replaced tokens
                    var stream = part.GetStream(FileMode.Open, FileAccess.Write);
                    // Truncation is needed because the new text may be shorter than the old;
                    // without it, trailing bytes of the old XML would remain and corrupt the part.
                    stream.SetLength(0);
                    using (var sw = new StreamWriter(stream))
                    {
                        sw.Write(outputXmlString);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                return false;
            }
            return true;
        }

        public string ReplaceXm8Tokens(string input)
        {
            return Xm8TokRegEx.Replace(input, ReplaceXm8Token);
        }

        private string ReplaceXm8Token(Match m)
        {
            // Use the regex to remove any XML tags inside the token prior to searching for replacements
            //   Then, we reload them, so we don't break the reports.
            var xm8Token = XmlTagRegEx.Replace(m.Value, "").ToUpper();
            if (TokenReplacements.ContainsKey(xm8Token))
            {
                // The value is XML-escaped because it is inserted straight into the part's XML,
                // and a raw '&' or '<' would make the document unreadable.
                return System.Security.SecurityElement.Escape(TokenReplacements[xm8Token]);
            }
            
            // An unmatched coverage token becomes empty, since templates may hold more coverage
            // slots than the estimate has. Any other unknown token is marked with InvalidToken.
            return TokenSerializer.IsCoverageToken(OfficeBusi.StripTokenBrackets(xm8Token)) ? string.Empty : TokenSerializer.InvalidToken;
        }
    }
}
