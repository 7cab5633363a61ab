using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

using _WdSaveOptions = Microsoft.Office.Interop.Word.WdSaveOptions;
using EstimateDoc = Ixrerio.Data.ProjDoc.EstimateDoc;
using Application = Microsoft.Office.Interop.Word.Application;
using ApplicationClass = Microsoft.Office.Interop.Word.ApplicationClass;
using File = System.IO.File;
using VsaFileAttributes = System.IO.FileAttributes;
using System;
using Core.Rpt.Print;
using Section = Microsoft.Office.Interop.Word.Section;

namespace Ixrerio.Rpt.ProjAB {
	public class WordBusi {
	    public const string OLD_SERVER_CLASS_TYPE = "Fendanex.DataServer";
        public const string OLDER_SERVER_CLASS_TYPE = "Ixrerio.DataServer";

        /// <summary>
        /// Creates a final draft output file for a template at the specified path.
        /// </summary>
        /// <param name="fileName"> NOT NULL. Path to Word Template. ByRef as template name changes if allowExtChange is true. </param>
        /// <param name="allowExtChange"> If true, output file extension will be ".doc" (word 97) for Word Templates ending ".dot", and ".docx" for Word Templates ending ".dotx".
        /// Also, the template file is deleted. If false, the file extension will be unchanged and the template file will still exist.</param>
        /// <param name="estDoc"> Estimate Document. NULL if called by older code without EstimateDoc. </param>
        /// <param name="xm8State"> IXRERIO State, needed to load documents, can be gotten from XApp.State if called from IXRERIO.App project </param>
        /// <param name="displayError">Where there is an error, this contains a user friendly error message which can be displayed</param>
        /// <param name="logError">Where there is an error, this contains an error message which should be logged...</param>
        /// <returns></returns>
        public static bool CreateFinalDraftOfFile(ref string fileName, bool allowExtChange, EstimateDoc estDoc, IXm8State xm8State, out string displayError, out string logError) {
            return CreateFinalDraftOfFile(ref fileName, allowExtChange, estDoc, xm8State, null, null, null, out displayError, out logError);
        }
        public static bool CreateFinalDraftOfFile(ref string fileName, bool allowExtChange, Dictionary<string, string> tokenReplacements, out string displayError, out string logError) {
            return CreateFinalDraftOfFile(ref fileName, allowExtChange, tokenReplacements, null, null, null, out displayError, out logError);
        }

        /// <summary>
        /// Creates a final draft output file for a template at the specified path.
        /// </summary>
        /// <param name="fileName"> NOT NULL. Path to Word Template. ByRef as template name changes if allowExtChange is true. </param>
        /// <param name="allowExtChange"> If true, output file extension will be ".doc" (word 97) for Word Templates ending ".dot", and ".docx" for Word Templates ending ".dotx".
        /// Also, the template file is deleted. If false, the file extension will be unchanged and the template file will still exist.</param>
        /// <param name="estDoc"> Estimate Document, can be null. </param>
        /// <param name="xm8State"> IXRERIO State, needed to load documents, can be gotten from XApp.State if called from IXRERIO.App project, can be null</param>
        /// <param name="progInitDel"> Progress bar init delegate. Once the number of steps are known, this is invoked. Can be null. </param>
        /// <param name="progStepDel"> Delegate that's invoked for each step, can be null. </param>
        /// <param name="progCloseDel"> Delegate that's invoked to indicate progress is complete. Can be null.</param>
        /// <param name="displayError">Where there is an error, this contains a user friendly error message which can be displayed</param>
        /// <param name="logError">Where there is an error, this contains an error message which should be logged...</param>
        /// <returns> True if operation success.  False means something went wrong. </returns>
        public static bool CreateFinalDraftOfFile(ref string fileName, bool allowExtChange, EstimateDoc estDoc, IXm8State xm8State,
            PrintProgressInitWithAddlParams progInitDel, PrintProgressHandler progStepDel, PrintProgressHandler progCloseDel,  out string displayError, out string logError)
        {
            // Load estimate data...
            string errorMsg;
            EstData ed;
            if(estDoc == null || xm8State == null || !EstData.LoadFromDoc(estDoc, xm8State, out ed, out errorMsg) || ed == null) {
                // When data cannot be loaded, the method returns false with empty strings, not
                // null, so there is no message for the caller to show.
                displayError = logError = "";
                return false;
            }

            return CreateFinalDraftOfFile(ref fileName, allowExtChange,
                TemplateTokenReplacerFactory.GetTokenReplacements(ed),
                progInitDel, progStepDel, progCloseDel,
                out displayError, out logError);
        }
        /// <summary>
        /// Use the given token replacements to create a final draft.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="allowExtChange"></param>
        /// <param name="tokenReplacements"></param>
        public static bool CreateFinalDraftOfFile(ref string fileName, bool allowExtChange, Dictionary<string, string> tokenReplacements,
            PrintProgressInitWithAddlParams progInitDel, PrintProgressHandler progStepDel, PrintProgressHandler progCloseDel, out string displayError, out string logError) {

            // The read-only attribute is cleared first. Otherwise wordDoc.Save would fail on a
            // read-only file.
            var attr = File.GetAttributes(fileName);
            if ((attr & VsaFileAttributes.ReadOnly) == VsaFileAttributes.ReadOnly) {
                File.SetAttributes(fileName, attr & (~VsaFileAttributes.ReadOnly));
            }

            // IF we are allowing word to change the template, then simply allow the template to be changed to a file... :(
            if(allowExtChange) {
                // This happens before Word opens the file. Word opens and saves the renamed file,
                // and fileName is passed back to the caller with the new name.
                OfficeBusi.ChangeFromTemplate(ref fileName);
            }

            Log.WriteLog("Creating Word Application");
            Application wordApp;
            try {
                wordApp = new ApplicationClass();
                wordApp.Visible = false;
            }catch {
                displayError = RS.WORD_NOT_INSTALLED_NOTICE;
                logError = "Word not installed";
                return false; // word not installed? Office?
            }

            // If at any point we detect that progress should be cancelled, then these will be nulled...
            if(progInitDel != null && progStepDel != null && progCloseDel != null) {
                progInitDel("", new PrintProgress("", 0), RS.POPULATING_TOKENS, false);
            }else {
                progInitDel = null;
                progStepDel = null;
                progCloseDel = null;
            }


            // Open the target document...
            object tmplObject = fileName;
            object missing = Type.Missing;
            object trueObject = true;

            Log.WriteLog("Word Opening File {0}", fileName);
            // OPEN IN WORD (Technically, could be RTF. Still Word opening it).
            Document wordDoc = null;

            try {
                wordDoc = wordApp.Documents.Open(ref tmplObject, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref trueObject, ref missing,ref missing,ref missing,ref missing);

                Log.WriteLog("Replacing Tokens In Word Doc {0}", fileName);
                ReplaceAllTokens(tokenReplacements, wordDoc, progInitDel, progStepDel);

                // Save and close when done (Making sure all exceptions caught so document closed).
                Log.WriteLog("Saving Word Doc {0}", fileName);
                wordDoc.Save();

                displayError = logError = null;
            }catch(COMException exc) {
                displayError = RS.OFFICE_WORD_ERROR(exc.Message);
                logError = string.Format("Error returned from Word: {0}", exc.Message);
            }catch(Exception exc) {
                displayError = RS.OFFICE_WORD_ERROR_PROTECTED(exc.Message);
                logError = string.Format("Error returned from Word: {0}", exc.Message);
            }finally {
                // The document was already saved on success, so closing discards changes. If a
                // step failed, the partly replaced text is thrown away and nothing is saved.
                object doNotSaveChanges = _WdSaveOptions.wdDoNotSaveChanges;
                // Close and Quit are both inside one try. This lets errors during cleanup be
                // logged without replacing the error from the replacement step.
                try {
                    Log.WriteLog("Closing Word");
                    if(wordDoc != null) {
                        ((DocumentClass)wordDoc).Close(ref doNotSaveChanges, ref missing, ref missing);
                        Marshal.ReleaseComObject(wordDoc);
                    }

                    ((ApplicationClass)wordApp).Quit(ref doNotSaveChanges, ref missing, ref missing);
                    Marshal.ReleaseComObject(wordApp);
                }catch(Exception exc) {
                    Log.LogException(exc);
                }

                // Finish progress bar, etc...
                if(progCloseDel != null)
                    progCloseDel("");
            }

            // Both errors are null only when the replacements and the save finished without
            // throwing.
            return displayError == null && logError == null;
        }


        public static void ReplaceAllTokens([NotNull] Dictionary<string, string> tokenReplacements,
                                            [NotNull] Document wordDoc, 
                                            [CanBeNull] PrintProgressInitWithAddlParams progInitDel, 
                                            [CanBeNull] PrintProgressHandler progStepDel) {
            wordDoc.Activate();

            // Iterate over document fields, unlinking/replacing tokens where found...
            List<string> oldStyleTokens = GetOldStyleTokens(wordDoc);

            // Gather list of XML tokens, then note the headers/footers they're in at the same time:
            List<HeaderFooter> headersWithTokens, footersWithTokens;
            List<Shape> shapesWithTokens;
            List<Comment> commentsWithTokens;
            List<Footnote> footnotesWithTokens;
            // Old-style fields are unlinked first. After that, their label text is plain document
            // text that ReplaceOldStyleTokens can find.
            List<string> newStyleTokens = GetNewStyleTokens(wordDoc, out headersWithTokens, out footersWithTokens, out shapesWithTokens, out commentsWithTokens, out footnotesWithTokens);

            // One step per old style token plus one step per new style token.
            if(progInitDel != null) {
                // The progress bar was first started with zero steps. Now it is restarted with one
                // step per distinct token of either style. For example, 3 old-style and 5
                // new-style tokens give 8 steps.
                progInitDel("", new PrintProgress("", newStyleTokens.Count + oldStyleTokens.Count), RS.POPULATING_TOKENS, false);
                progStepDel("");
            }

            ReplaceOldStyleTokens(oldStyleTokens, wordDoc, tokenReplacements, progStepDel);
            ReplaceNewStyleTokens(newStyleTokens, wordDoc, tokenReplacements, headersWithTokens, footersWithTokens, shapesWithTokens, commentsWithTokens, footnotesWithTokens, progStepDel);
        }

        public static string GetTokenNameFromFieldLabel([NotNull] string fieldLabel) {
            string[] bits = fieldLabel.Split('.');
            // The label must contain a '.'. Without one, bits has a single element and indexing
            // bits[1] throws.
            string tokenName = bits[1];
            return tokenName;
        }

        public static bool GetDocumentTitle(string filename, out string title) {
            // Now, if String.Empty, pull data from word document...
            Document docx = null;
            Application wordApp = null;
            object objAnything = Type.Missing;
            object trueObject = false;
            try {
                object tmplObject = filename;
                wordApp = new ApplicationClass();
                wordApp.Visible = false;

                // Visible is passed as false here. The same object is later given to Close and
                // Quit as their first argument, which is the save-changes option, so nothing is
                // saved.
                docx = wordApp.Documents.Open(ref tmplObject, ref objAnything, ref objAnything, ref objAnything, ref objAnything, ref objAnything, ref objAnything, ref objAnything,
                ref objAnything, ref objAnything, ref objAnything, ref trueObject, ref objAnything, ref objAnything, ref objAnything, ref objAnything);

                object items = docx.BuiltInDocumentProperties;
                // The built-in properties collection is reached through late binding, by calling
                // the Item and Value properties by name.
                object item = items.GetType().InvokeMember("Item",BindingFlags.GetProperty,null,items,new object[]{"Title"});
                title = item.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, item, new object[0]).ToString();
                
                // A title that is empty or missing counts as failure. Any exception gives a null
                // title and false.
                return !string.IsNullOrEmpty(title);
            }catch {
                title = null;
                return false;
            }finally {
                if(docx != null)
                    ((DocumentClass)docx).Close(ref trueObject, ref objAnything, ref objAnything);
                // Quit runs only if the application was created. Failures during Quit are logged,
                // not thrown, so they cannot hide the result.
                if(wordApp != null) {
                    try {
                        ((ApplicationClass)wordApp).Quit(ref trueObject, ref objAnything, ref objAnything);
                    }catch(Exception exc) {
                        Log.LogException(exc);
                    }
                }
            }
        }

        internal static ProjAB GetProjAB(EstimateDoc estDoc, IXm8State xm8State) {
            string errorMsg;
            EstData ed;
            if(estDoc == null || xm8State == null || !EstData.LoadFromDoc(estDoc, xm8State, out ed, out errorMsg) || ed == null) {
                return null;
            }
            // Need to pass timezone information about the project
            TimeSpan diff;
            bool hasTime;
            ed.GetZipGmtDiff(out diff, out hasTime);
            ed.Adm.ZipUTCDiff = diff;

            var ab = new ProjAB(ed, ProjAmountsIgnore.IgnoreNone);
            // Activity Accumulation settings
            ab.SetActivityAccumSettingsBasedOnEstimate();
            ab.SetCategoryAccumSettingsBasedOnEstimate();
            ab.SetCoverageAccumSettingsBasedOnEstimate(false);

            // The three settings calls must come before accumulation, because they decide what
            // AccumulateProjAmounts gathers.
            ab.AccumulateProjAmounts();

            return ab;
        }
        /// <summary>
        /// Scans for "Legacy" tokens. This iterates through all word fields, which contain tokens that point to OLE Objects of IXRERIO.
        /// Where an OLE Object is found, we mark that token for Replacement and remove it.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        static List<string> GetOldStyleTokens(Document doc) {
            List<string> oldStyleTokens = new List<string>();
            int i = 1;
            int fieldsWCount = doc.Fields.Count;
            while(i <= fieldsWCount) {
                Field field = doc.Fields[i];
                OLEFormat ole = field.OLEFormat;
                // Only fields whose OLE class type starts with one of the two server class names
                // are treated as tokens.
                if(ole != null && ole.ClassType != null) {
                    string sClassType = ole.ClassType;
                    if(sClassType.StartsWith(OLD_SERVER_CLASS_TYPE) || sClassType.StartsWith(OLDER_SERVER_CLASS_TYPE)) {
                        // Replacement text is like A.ProjNum....
                        string fieldLabel = ole.Label;

                        // Each label is kept once, so the progress count and the number of
                        // replacement passes match the distinct labels.
                        if(!oldStyleTokens.Contains(fieldLabel))
                            oldStyleTokens.Add(fieldLabel);

                        // Remove link, which removes field..
                        field.Unlink();

                        // Since we removed a field, we need to compensate...
                        i--;
                        fieldsWCount--;
                    }
                }
                i++;
            }
            return oldStyleTokens;
        }

        static void ReplaceOldStyleTokens([NotNull] List<string> oldStyleTokens,
                                          [NotNull] Document doc,
                                          [NotNull] Dictionary<string, string> tokenReplacements,
                                          [CanBeNull] PrintProgressHandler projStepDel)
        {
            // Old-style replacement searches every header and footer in every section. The
            // new-style path searches only those found to contain a token.
            List<HeaderFooter> headers = new List<HeaderFooter>();
            List<HeaderFooter> footers = new List<HeaderFooter>();
            foreach(Section section in doc.Sections) {
                headers.AddRange(section.Headers.Cast<HeaderFooter>());
                footers.AddRange(section.Footers.Cast<HeaderFooter>());
            }

            // Replace all tokens.
            foreach(string fieldLabel in oldStyleTokens) {
                string tokenName = GetTokenNameFromFieldLabel(fieldLabel);
                // Old-style labels are looked up by the part after the first dot. For example,
                // "A.ProjNum" is looked up as "ProjNum".
                string replaceTxt = tokenReplacements.ContainsKey(tokenName) ? tokenReplacements[tokenName] : TokenSerializer.InvalidToken;
                if(replaceTxt != tokenName)
                    ReplaceString(fieldLabel, replaceTxt, doc, headers, footers, null, null, null);

                // Progress Bar (might be null)...
                if(projStepDel != null)
                    projStepDel("");
            }
        }
        [NotNull]
        private static List<string> GetNewStyleTokens([NotNull] Document wordDoc,
            [NotNull] out List<HeaderFooter> headersWithTokens, [NotNull] out List<HeaderFooter> footersWithTokens,
            [NotNull] out List<Shape> shapesWithTokens, [NotNull] out List<Comment> commentsWithTokens, [NotNull] out List<Footnote> footnotesWithTokens)
        {
            List<string> tokens = new List<string>();

            GetNewStyleTokensFromRangeText(wordDoc.Content.Text, tokens);

            headersWithTokens = new List<HeaderFooter>();
            footersWithTokens = new List<HeaderFooter>();
            shapesWithTokens = new List<Shape>();
            foreach(Section section in wordDoc.Sections) {
                foreach(HeaderFooter headerFooter in section.Headers) {
                    if(GetNewStyleTokensFromRangeText(headerFooter.Range.Text, tokens)) {
                        headersWithTokens.Add(headerFooter);
                    }
                }
                foreach(HeaderFooter headerFooter in section.Footers) {
                    if(GetNewStyleTokensFromRangeText(headerFooter.Range.Text, tokens)) {
                        footersWithTokens.Add(headerFooter);
                    }
                }
            }

            foreach(Shape shape in wordDoc.Shapes) {
                GetNewStyleTokensFromShape(shape, tokens, shapesWithTokens);
            }

            // Comments and footnotes are kept only when their text holds at least one valid token.
            // Their text also adds to the shared, de-duplicated token list.
            commentsWithTokens = (from Comment comment in wordDoc.Comments where GetNewStyleTokensFromRangeText(comment.Range.Text, tokens) select comment).ToList();
            footnotesWithTokens = (from Footnote footNote in wordDoc.Footnotes where GetNewStyleTokensFromRangeText(footNote.Range.Text, tokens) select footNote).ToList();

            return tokens;
        }

        // New tokens look like IXRERIO_BLAH_BLAH.
        static void ReplaceNewStyleTokens([NotNull] List<string> tokens, 
                                          [NotNull] Document wordDoc, 
                                          [NotNull] Dictionary<string, string> tokenReplacements,
                                          [NotNull] List<HeaderFooter> headersWithTokens, [NotNull] List<HeaderFooter> footersWithTokens,
                                          [NotNull] List<Shape> shapesWithTokens, [NotNull] List<Comment> commentsWithTokens,
                                          [NotNull] List<Footnote> footnotesWithTokens,
                                          [CanBeNull] PrintProgressHandler progStepDel) {
            foreach(string oldStyleToken in tokens) {
                string tokenName = GetTokenNameFromNewStyleToken(oldStyleToken);
                // When no key matches, the token is still replaced, using
                // TokenSerializer.InvalidToken.
                string replaceTxt = tokenReplacements.ContainsKey(tokenName) ? tokenReplacements[tokenName] : TokenSerializer.InvalidToken;
                // The replacement is skipped when the value equals the bracketed token itself. In
                // that case the text would be replaced with itself.
                if(replaceTxt != tokenName) {
                    ReplaceString(oldStyleToken, replaceTxt, wordDoc, headersWithTokens, footersWithTokens, shapesWithTokens, commentsWithTokens, footnotesWithTokens);
                }

                // Progress Bar (might be null)...
                if(progStepDel != null) {
                    progStepDel("");
                }
            }
        }
        private static void GetNewStyleTokensFromShape([NotNull] Shape shape, [NotNull] List<string> tokens, [NotNull] List<Shape> shapesWithTokens) {
            TextFrame textFrame = shape.TextFrame;
            // HasText is an Office tri-state value, where true is -1. So a value below zero means
            // the frame has text.
            if(textFrame != null && textFrame.HasText < 0 && GetNewStyleTokensFromRangeText(textFrame.TextRange.Text, tokens)) {
                shapesWithTokens.Add(shape);
            }
            // Groups, canvases and diagrams hold child shapes. These are searched recursively, and
            // each child that holds a token is added on its own.
            if(IsGroupShapeType(shape.Type)) {
                GroupShapes groupedShapes = shape.GroupItems;
                if(groupedShapes == null) {
                    return;
                }
                foreach(Shape groupedShape in groupedShapes) {
                    GetNewStyleTokensFromShape(groupedShape, tokens, shapesWithTokens);
                }
            }
        }
        private static bool GetNewStyleTokensFromRangeText([NotNull] string text, [NotNull] List<string> tokens) {
            bool gotToken = false;
            while(text.Length > 0) {
                int xm8Pos = text.IndexOf("IXRERIO_", StringComparison.Ordinal);
                if(xm8Pos < 0) {
                    break;
                }
                int closeBrackPos = text.IndexOf(']', xm8Pos);
                if(closeBrackPos < 0) {
                    break;
                }
                // The captured token excludes both brackets. In "[IXRERIO_NAME]" the token is
                // "IXRERIO_NAME", because the search starts at "IXRERIO_" and stops before ']'.
                string possibleToken = text.Substring(xm8Pos, closeBrackPos - xm8Pos);
                // Text such as "IXRERIO_a b]" is skipped but still consumed. gotToken is set only for
                // real tokens, so a range with none is not kept for replacement.
                if(CouldBeToken(possibleToken)) {
                    gotToken = true;
                    if(!tokens.Contains(possibleToken)) {
                        tokens.Add(possibleToken);
                    }
                }
                // The text is cut at the ']' itself, not after it. Every pass moves past at least
                // one "IXRERIO_" start, so the loop ends. A token is only recorded when a closing ']'
                // exists.
                text = text.Substring(closeBrackPos);
            }
            return gotToken;
        }

        [NotNull]
        static string GetTokenNameFromNewStyleToken([NotNull] string token) {
            // Replacement keys for new-style tokens are bracketed, so "IXRERIO_NAME" is looked up as
            // "[IXRERIO_NAME]".
            return '[' + token + ']';
        }

        static bool IsGroupShapeType(MsoShapeType shapeType) {
            switch(shapeType) {
                case MsoShapeType.msoGroup:
                case MsoShapeType.msoCanvas:
                case MsoShapeType.msoDiagram:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// A token must be "IXRERIO_" followed by at least one character, using only letters, digits or
        /// '_'. So "IXRERIO_" alone and "IXRERIO_A-B" are both rejected.
        /// </summary>
        static bool CouldBeToken([NotNull] string possibleToken) {
            if (!possibleToken.StartsWith("IXRERIO_"))
                return false;
            if (possibleToken.Length == "IXRERIO_".Length)
                return false;

            for (int i = "IXRERIO_".Length; i < possibleToken.Length; i++) {
                char ch = possibleToken[i];

                if (!char.IsLetterOrDigit(ch) && ch != '_') {
                    return false;
                }
            }

            return true;
        }

        static void ReplaceString([NotNull] string token,
                                  [NotNull] string val, 
                                  [NotNull] Document wordDoc, 
                                  [NotNull] List<HeaderFooter> headers, [NotNull] List<HeaderFooter> footers,
                                  [CanBeNull] List<Shape> shapes, [CanBeNull] List<Comment> comments, [CanBeNull] List<Footnote> footnotes) {
            // Both token styles are searched for wrapped in square brackets. For example, the
            // label "A.ProjNum" is searched as "[A.ProjNum]", and "IXRERIO_NAME" as "[IXRERIO_NAME]".
            string findTxt = string.Format("[{0}]", token);
            // A Word paragraph mark is a bare "\r". A CRLF in the replacement would not match how
            // Word stores paragraphs.
            string replaceTxt = val.Replace("\r\n", "\r"); // would break Find...

            ExecuteReplace(wordDoc.Content.Find, findTxt, replaceTxt);
            foreach(HeaderFooter hf in headers) {
                ExecuteReplace(hf.Range.Find, findTxt, replaceTxt);
            }
            foreach(HeaderFooter hf in footers) {
                ExecuteReplace(hf.Range.Find, findTxt, replaceTxt);
            }
            if(shapes != null) {
                foreach(Shape shape in shapes) {
                    ReplaceStringInShape(shape, findTxt, replaceTxt);
                }
            }
            if(comments != null) {
                foreach(Comment comment in comments) {
                    ExecuteReplace(comment.Range.Find, findTxt, replaceTxt);
                }
            }
            if(footnotes != null) {
                foreach(Footnote footNote in footnotes) {
                    ExecuteReplace(footNote.Range.Find, findTxt, replaceTxt);
                }
            }
        }
        /// <summary>
        /// Word 255 Character Limit causes findReplace to fail silently, no replacement.
        /// </summary>
        /// <param name="find"> Find to use to execute replacement...</param>
        /// <param name="findTxt"> Old Text... </param>
        /// <param name="replaceTxt"> New Text </param>
        static void ExecuteReplace([NotNull] Find find, [NotNull] string findTxt, [NotNull] string replaceTxt) {
            // Clear parameters of previous find/replace
            find.ClearFormatting();
            // Find and Replacement keep their settings between calls on the same range. That is
            // why formatting is cleared and the text reset every time.
            find.Text = findTxt;

            find.Replacement.ClearFormatting();

            // Workaround for 255 character limit...
            bool findReplaceNeeded = replaceTxt.Length > 255;
            if(findReplaceNeeded) {
                // Word's replace does nothing when the replacement is over 255 characters. So the
                // first 249 characters go in, followed by the 6-character marker, making 255 in
                // all, and the rest is carried on. For example, 600 characters go in as 249 plus
                // the marker, leaving 351. That is still over 255, so the next pass writes 249
                // more plus the marker, leaving 102, and a third pass replaces the marker with
                // those 102.
                find.Replacement.Text = replaceTxt.Substring(0, 249) + "xxmm88";
                replaceTxt = replaceTxt.Substring(249);
            }else {
                find.Replacement.Text = replaceTxt;
            }

            object missing = Type.Missing;

            // counterintuitively, the execute replace will silently fail if sizeof(nonTokenizedReplaceText) > 255
            // so we need to check the size, and effect a required replace operation as needed
            object ReplaceAll = WdReplace.wdReplaceAll;
            find.Execute(ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref ReplaceAll, ref missing, ref missing, ref missing, ref missing);

            // if NONTOKENIZEDREPLACEMENT (i.e. replaceTxt) is greater than 255 chars, then we need an additional find/replace to finish the job
            if(findReplaceNeeded) {
                // The same Find object is reused, so this pass replaces the marker within the same
                // range. It recurses until the remainder fits in 255 characters.
                ExecuteReplace(find, "xxmm88", replaceTxt); // findreplace till all replaced
            }
        }
        static void ReplaceStringInShape([NotNull] Shape shape, [NotNull] string findText, [NotNull] string replaceText) {
            TextFrame textFrame = shape.TextFrame;
            // This uses the same HasText check as when the tokens were gathered. Shapes with no
            // text frame or no text are skipped.
            if(textFrame != null && textFrame.HasText < 0) {
                ExecuteReplace(textFrame.TextRange.Find, findText, replaceText);
            }
        }
    }
}
