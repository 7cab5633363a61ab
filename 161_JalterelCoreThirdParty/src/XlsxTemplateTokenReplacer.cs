/*
 * Applies the inherited token replacement to a workbook by opening it as a package for read-write
 * and passing only its shared strings part to ReplaceTokensInXML.
 */
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.IO;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.ThirdParty
{
    class XlsxTemplateTokenReplacer : DocxTemplateTokenReplacer
    {
        public XlsxTemplateTokenReplacer(string filePath, Dictionary<string, string> tokenReplacements) : base(filePath, tokenReplacements)
        { }

        public override bool ReplaceTokens(IGeneralDataProvider generalDataProvider, string newFilePath = null)
        {
            // The output path is settled first; a false result stops before the package is opened.
            if (!SetOutputFilePath(newFilePath))
            {
                return false;
            }
            try
            {
                using (Package package = Package.Open(FilePath, FileMode.Open, FileAccess.ReadWrite))
                {
                    // Only shared cell strings are edited; a workbook without this part makes
                    // GetPart throw, which is caught below.
                    PackagePart part = package.GetPart(new Uri("/xl/sharedStrings.xml", UriKind.Relative));

                    return ReplaceTokensInXML(part);
                }
            }
            catch (Exception e)
            {
                // Any failure becomes ErrorMessage and a false result; the using block has already
                // closed the package.
                ErrorMessage = e.Message;
                return false;
            }
            
        }
    }
}
