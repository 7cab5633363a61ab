/*
 * Fills a Word document with values from a token dictionary by driving Word through COM. The
 * public entry points either build the dictionary from estimate data or take one directly. They
 * open the file in a hidden Word instance, run ReplaceAllTokens, save, and then close and release
 * Word in a finally block. Replacement runs in two passes: embedded objects whose class type
 * matches either server constant are unlinked and their labels collected, then bracketed IXRERIO_
 * text tokens are scanned in the body, headers, footers, shapes, comments and footnotes. Each
 * distinct token is looked up once and replaced everywhere it was found, and the optional progress
 * callback steps once per token.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Report;
using Jalterel.Core.ResourceStrings.Data;
using PATH = System.IO.Path;
using FILE = System.IO.File;
using FileAttributes = System.IO.FileAttributes;
using Section = Microsoft.Office.Interop.Word.Section;

namespace Jalterel.Core.ThirdParty
{
    /// <summary>
    /// Fills Word report templates through Word automation. Tokens come in two forms: legacy
    /// embedded server objects, identified by their class type and unlinked in place, and bracketed
    /// IXRERIO_ text tokens that are found and replaced in the body, headers, footers, shapes, comments
    /// and footnotes.
    /// </summary>
    public class WordBusi
    {
        /// <summary>
        /// Matched by prefix against an embedded object's OLE class type; a class type starting
        /// with either constant marks that field as an old-style token.
        /// </summary>
        public const string OLD_SERVER_CLASS_TYPE = "Fendanex.DataServer";
        public const string OLDER_SERVER_CLASS_TYPE = "Ixrerio.DataServer";

        public static bool CreateFinalDraftOfFile(ICurrentCultureInfo currentCultureInfo, ref string fileName, bool allowExtChange, EstDataBase estData, out string displayError, out string logError, IGeneralDataProvider generalDataProvider, IFormsDataFactory formsDataFactory)
        {
            return CreateFinalDraftOfFile(currentCultureInfo, ref fileName, allowExtChange, estData, null, null, null, out displayError, out logError, generalDataProvider, formsDataFactory);
        }

        public static bool CreateFinalDraftOfFile(ref string fileName, bool allowExtChange, Dictionary<string, string> tokenReplacements, out string displayError, out string logError, IGeneralDataProvider generalDataProvider)
        {
            return CreateFinalDraftOfFile(ref fileName, allowExtChange, tokenReplacements, null, null, null, out displayError, out logError, generalDataProvider);
        }

        /// <summary>
        /// Returns false with empty error strings when estData is null, without starting Word;
        /// otherwise builds the dictionary from the estimate and forwards to the dictionary
        /// overload.
        /// </summary>
        public static bool CreateFinalDraftOfFile(ICurrentCultureInfo currentCultureInfo, ref string fileName, bool allowExtChange, EstDataBase estData, PrintProgressInitWithAddlParams progInitDel, PrintProgressHandler progStepDel, PrintProgressHandler progCloseDel, out string displayError, out string logError, IGeneralDataProvider generalDataProvider, IFormsDataFactory formsDataFactory)
        {
            displayError = logError = "";
            if (estData == null)
            {
                return false;
            }
            return CreateFinalDraftOfFile(ref fileName, allowExtChange, TemplateTokenReplacerFactory.GetTokenReplacements(currentCultureInfo, estData, formsDataFactory), progInitDel, progStepDel, progCloseDel, out displayError, out logError, generalDataProvider);
        }

        ///<summary>
        ///    Creates a print report
        ///</summary>
        ///<param name="fileName">the template file path, with full path (not full Dir, but full Filename</param>
        ///<param name="allowExtChange">should we iterate the extension, if the file is locked (dosn't work across the network)</param>
        ///<param name="tokenReplacements">token replacements</param>
        ///<param name="displayError">the error to be (optionally) displayed to the app user</param>
        ///<param name="logError">the error to be logged</param>
        ///<returns>success met</returns>
        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once UnusedMember.Global
        public static bool CreateFinalDraftOfFile(ref string fileName, bool allowExtChange, Dictionary<string, string> tokenReplacements, PrintProgressInitWithAddlParams progInitDel, PrintProgressHandler progStepDel, PrintProgressHandler progCloseDel, out string displayError, out string logError, IGeneralDataProvider generalDataProvider)
        {
            // Word later saves back to this path, so the read-only bit is cleared first; masking
            // out only that flag keeps every other attribute as it was.
            FileAttributes attributes = FILE.GetAttributes(fileName);
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                FILE.SetAttributes(fileName, attributes & ~FileAttributes.ReadOnly);
            }
            if (allowExtChange)
            {
                // fileName is passed by ref, so whatever path this settles on is both the file
                // Word opens and the path the caller gets back.
                OfficeBusi.ChangeFromTemplate(ref fileName);
            }

            generalDataProvider.WriteLog("Creating Word Application");
            Application wordApp;
            try
            {
                // Any failure to create the application is reported as Word not being installed;
                // nothing exists yet to clean up, so the method returns at once.
                var app = new ApplicationClass {Visible = false};
                wordApp = app;
            }
            catch
            {
                displayError = RS.WORD_NOT_INSTALLED_NOTICE;
                logError = "Word not installed";
                return false;
            }

            // Progress is used only when all three delegates are supplied; otherwise all are
            // nulled so every later null check skips them together.
            if (progInitDel != null && progStepDel != null && progCloseDel != null)
            {
                // Starts with a total of 0; ReplaceAllTokens re-initializes with the real total
                // once the tokens are counted.
                progInitDel("", new PrintProgress(string.Empty, 0), RS.POPULATING_TOKENS, false);
            }
            else
            {
                progInitDel = null;
                progStepDel = null;
                progCloseDel = null;
            }
            // The interop Open call takes every argument as ref object; Type.Missing leaves a
            // parameter at Word's default.
            object f = fileName;
            object noVal = Type.Missing;
            object yesVal = true;
            generalDataProvider.WriteLog("Word Opening File {0}", fileName);
            Document wordDoc = null;
            try
            {
                // The twelfth argument is Visible, set true; the document still lives inside the
                // hidden application created above.
                wordDoc = wordApp.Documents.Open(ref f, ref noVal, ref noVal, ref noVal, ref noVal, ref noVal, ref noVal, ref noVal, ref noVal, ref noVal, ref noVal, ref yesVal, ref noVal, ref noVal, ref noVal, ref noVal);
                generalDataProvider.WriteLog("Replacing Tokens In Word Doc {0}", fileName);
                ReplaceAllTokens(tokenReplacements, wordDoc, progInitDel, progStepDel);
                generalDataProvider.WriteLog("Saving Word Doc {0}", fileName);
                wordDoc.Save();
                // Both errors are null only when open, replacement and save all completed; the
                // final return tests exactly this.
                displayError = logError = null;
            }
            catch (COMException e)
            {
                // COMException comes from Word itself; any other exception is reported with the
                // protected-form message below.
                displayError = RS.OFFICE_WORD_ERROR(e.Message);
                logError = string.Format("Error returned from Word: {0}", e.Message);
            }
            catch (Exception e)
            {
                //typically this is hit because a form is protected form editing
                displayError = RS.OFFICE_WORD_ERROR_PROTECTED(e.Message);
                logError = string.Format("Error returned from Word: {0}", e.Message);
            }
            finally
            {
                // Close and Quit both discard changes. Wanted edits were already written by Save,
                // so when replacement throws, its partial edits are dropped and the file keeps its
                // content from before this run.
                object saveOptions = WdSaveOptions.wdDoNotSaveChanges;
                try
                {
                    generalDataProvider.WriteLog("Closing Word");
                    // The document is released before Word quits, and Word is released last. A
                    // failure here is only logged, so cleanup can never hide the outcome of the
                    // replacement. A document that failed to open is skipped.
                    if (wordDoc != null)
                    {
                        wordDoc.Close(ref saveOptions, ref noVal, ref noVal);
                        Marshal.ReleaseComObject(wordDoc);
                    }
                    wordApp.Quit(ref saveOptions, ref noVal, ref noVal);
                    Marshal.ReleaseComObject(wordApp);
                }
                catch(Exception e)
                {
                    generalDataProvider.LogException(e);
                }
                // Runs on both success and failure, after Word has been torn down.
                if (progCloseDel != null)
                {
                    progCloseDel("");
                }

            }
            // Success is judged only from the two error strings set in the try or catch blocks.
            return displayError == null && logError == null;
        }

        public static void ReplaceAllTokens(Dictionary<string, string> tokenReplacements, Document wordDoc, PrintProgressInitWithAddlParams progInitDel, PrintProgressHandler progStepDel)
        {
            wordDoc.Activate();
            // Collecting old-style tokens also unlinks each matching field, so the document has
            // changed before the new-style scan reads its text.
            var oldStyleTokens = GetOldStyleTokens(wordDoc);
            List<HeaderFooter> headersWithTokens, footersWithTokens;
            List<Shape> shapesWithTokens;
            List<Comment> commentsWithTokens;
            List<Footnote> footnotesWithTokens;
            // Besides the distinct token list, the scan records which headers, footers, shapes,
            // comments and footnotes held a token, so replacement later searches only those parts.
            var newStyleTokens = GetNewStyleTokens(wordDoc, out headersWithTokens, out footersWithTokens,
                out shapesWithTokens, out commentsWithTokens, out footnotesWithTokens);

            if (progInitDel != null)
            {
                // The total is distinct new-style plus distinct old-style tokens, matching the one
                // step each replace pass makes per token; the step below fires once straight after
                // init.
                progInitDel("", new PrintProgress(string.Empty, newStyleTokens.Count + oldStyleTokens.Count), RS.POPULATING_TOKENS, false);
                progStepDel("");
            }

            //Replace all the old style tokens
            ReplaceOldStyleTokens(oldStyleTokens, wordDoc, tokenReplacements, progStepDel);

            //Replace all the new style tokens
            ReplaceNewStyleTokens(newStyleTokens, wordDoc, tokenReplacements, headersWithTokens, footersWithTokens, shapesWithTokens, commentsWithTokens, footnotesWithTokens, progStepDel);
        }

        /// <summary>
        /// Takes the part after the first dot. A label with no dot throws IndexOutOfRangeException.
        /// For example, "Obj.IXRERIO_Name" gives "IXRERIO_Name".
        /// </summary>
        public static string GetTokenNameFromFieldLabel(string fieldLabel)
        {
            var tokens = fieldLabel.Split('.');
            return tokens[1];
        }

        #region old style tokens

        /// <summary>
        /// Returns each distinct label of an embedded server object, unlinking every such field in
        /// place.
        /// </summary>
        private static List<string> GetOldStyleTokens(Document doc)
        {
            var oldStyleTokens = new List<string>();
            int count = doc.Fields.Count;
            // Fields are 1-based. Unlinking removes a field from doc.Fields, so i and count both
            // drop by one to recheck the same index, which now holds the next field. Example: with
            // 3 fields and field 2 matching, i returns to 2 and count becomes 2, so the former
            // field 3 is checked next.
            for (int i = 1; i <= count; i++)
            {
                Field field = doc.Fields[i];
                OLEFormat oleFormat = field.OLEFormat;
                if (oleFormat != null && oleFormat.ClassType != null)
                {
                    var classType = oleFormat.ClassType;
                    if (classType.StartsWith(OLD_SERVER_CLASS_TYPE) || classType.StartsWith(OLDER_SERVER_CLASS_TYPE))
                    {
                        var label = oleFormat.Label;
                        // A repeated label is stored once, but every matching field is still
                        // unlinked.
                        if (!oldStyleTokens.Contains(label))
                        {
                            oldStyleTokens.Add(label);
                        }

                        field.Unlink();
                        i--;
                        count--;
                    }
                }
            }
            return oldStyleTokens;
        }

        /// <summary>
        /// Unlike the new-style pass, every header and footer of every section is searched, and
        /// shapes, comments and footnotes are not searched at all (nulls are passed below).
        /// </summary>
        private static void ReplaceOldStyleTokens(List<string> oldStyleTokens, Document doc, Dictionary<string, string> tokenReplacements, PrintProgressHandler projStepDel)
        {
            var headerRanges = new List<HeaderFooter>();
            var footerRanges = new List<HeaderFooter>();

            foreach (Section oSection in doc.Sections)
            {
                headerRanges.AddRange(oSection.Headers.Cast<HeaderFooter>());
                footerRanges.AddRange(oSection.Footers.Cast<HeaderFooter>());
            }

            foreach (var fieldLabel in oldStyleTokens)
            {

                // The dictionary key is the label part after the first dot, without brackets,
                // while ReplaceString searches for the whole label wrapped in brackets.
                var tokenName = GetTokenNameFromFieldLabel(fieldLabel);
                var replacementVal = ReplaceToken(tokenReplacements, tokenName);
                // Replacement is skipped only when the looked-up value equals the key itself; a
                // missing key yields empty text or TokenSerializer.InvalidToken, which is still
                // written.
                if (replacementVal != tokenName)
                {
                    ReplaceString(fieldLabel, replacementVal, doc, headerRanges, footerRanges, null, null, null);
                }
                // Steps once per label, whether or not a replacement happened.
                if (projStepDel != null)
                {
                    projStepDel("");
                }
            }
        }

        #endregion

        #region new style tokens

        /// <summary>
        /// One shared token list accumulates across every part scanned; each out list holds only
        /// the parts where at least one valid token was found.
        /// </summary>
        private static List<string> GetNewStyleTokens(Document wordDoc, out List<HeaderFooter> headersWithTokens, out List<HeaderFooter> footersWithTokens, out List<Shape> shapesWithTokens, out List<Comment> commentsWithTokens, out List<Footnote> footnotesWithTokens)
        {
            var tokens = new List<string>();
            // The body adds tokens but gets no list, because ReplaceString always searches the
            // whole content.
            GetNewStyleTokensFromRangeText(wordDoc.Content.Text, tokens);
            headersWithTokens = new List<HeaderFooter>();
            footersWithTokens = new List<HeaderFooter>();
            shapesWithTokens = new List<Shape>();

            foreach (Section oSection in wordDoc.Sections)
            {
                // The Where predicate has a side effect: evaluating it both adds tokens to the
                // shared list and decides whether the header is kept.
                foreach (HeaderFooter h in oSection.Headers.Cast<HeaderFooter>().Where(h => GetNewStyleTokensFromRangeText(h.Range.Text, tokens)))
                {
                    headersWithTokens.Add(h);
                }
                foreach (HeaderFooter f in oSection.Footers.Cast<HeaderFooter>().Where(f => GetNewStyleTokensFromRangeText(f.Range.Text, tokens)))
                {
                    footersWithTokens.Add(f);
                }
            }
            // Each top-level shape is scanned recursively, so shapes nested in groups are recorded
            // individually.
            foreach (Shape shape in wordDoc.Shapes)
            {
                GetNewStyleTokensFromShape(shape, tokens, shapesWithTokens);
            }
            commentsWithTokens = wordDoc.Comments.Cast<Comment>().Where(comment => GetNewStyleTokensFromRangeText(comment.Range.Text, tokens)).ToList();
            footnotesWithTokens = wordDoc.Footnotes.Cast<Footnote>().Where(footNote => GetNewStyleTokensFromRangeText(footNote.Range.Text, tokens)).ToList();

            return tokens;
        }


        /// <summary>
        /// Tokens are handled in discovery order, each replaced across the body and the parts
        /// recorded during the scan.
        /// </summary>
        private static void ReplaceNewStyleTokens(List<string> tokens, Document wordDoc, Dictionary<string, string> tokenReplacements, List<HeaderFooter> headersWithTokens, List<HeaderFooter> footersWithTokens, List<Shape> shapesWithTokens, List<Comment> commentsWithTokens, List<Footnote> footnotesWithTokens, PrintProgressHandler progStepDel)
        {
            foreach (var token in tokens)
            {
                // A scanned token excludes its brackets. The dictionary key is the bracketed form,
                // for example "IXRERIO_Name" is looked up as "[IXRERIO_Name]".
                var tokenName = GetTokenNameFromNewStyleToken(token);
                var replacementVal = ReplaceToken(tokenReplacements, tokenName);
                if (replacementVal != tokenName)
                {
                    ReplaceString(token, replacementVal, wordDoc, headersWithTokens, footersWithTokens, shapesWithTokens, commentsWithTokens, footnotesWithTokens);
                }
                if (progStepDel != null)
                {
                    progStepDel("");
                }
            }
        }

        /// <summary>
        /// Every lookup yields text: the mapped value, empty for a coverage token, or
        /// TokenSerializer.InvalidToken for any other unknown token.
        /// </summary>
        private static string ReplaceToken(Dictionary<string, string> tokenReplacements, string tokenName)
        {
            if (!tokenReplacements.ContainsKey(tokenName))
            {
                return TokenSerializer.IsCoverageToken(tokenName) ? string.Empty : TokenSerializer.InvalidToken;
            }
            return tokenReplacements[tokenName];
        }

        /// <summary>
        /// Records the shape itself when its frame holds a token, then descends into group members
        /// so nested shapes are recorded as well.
        /// </summary>
        private static void GetNewStyleTokensFromShape(Shape shape, List<string> tokens, List<Shape> shapesWithTokens)
        {
            var textFrame = shape.TextFrame;
            // HasText is an Office tri-state where true is -1, so a negative value means the frame
            // has text.
            if (textFrame != null && textFrame.HasText < 0 && GetNewStyleTokensFromRangeText(textFrame.TextRange.Text, tokens))
            {
                shapesWithTokens.Add(shape);
            }
            if (!IsGroupShapeType(shape.Type))
            {
                return;
            }
            var groupShape = shape.GroupItems;
            if (groupShape == null)
            {
                return;
            }
            foreach (Shape eShape in groupShape)
            {
                GetNewStyleTokensFromShape(eShape, tokens, shapesWithTokens);
            }
        }

        /// <summary>
        /// Returns true when this text held at least one valid token, adding any not yet in the
        /// shared list.
        /// </summary>
        private static bool GetNewStyleTokensFromRangeText(string text, List<string> tokens)
        {
            bool retVal = false;
            while (text.Length > 0)
            {
                // A token runs from "IXRERIO_" up to the next ']', and the bracket itself is left out.
                // The remaining text is searched again starting at that ']'. For example, "[IXRERIO_A]
                // [IXRERIO_B]" yields "IXRERIO_A" and then "IXRERIO_B".
                int indexOf = text.IndexOf("IXRERIO_", StringComparison.Ordinal);
                if (indexOf < 0)
                {
                    break;
                }
                // The closing bracket is searched from the prefix position onwards, so a ']'
                // before the prefix is ignored.
                int indexOfClose = text.IndexOf(']', indexOf);
                if (indexOfClose < 0)
                {
                    break;
                }
                string possibleToken = text.Substring(indexOf, indexOfClose - indexOf);
                // Spans that run past other characters are dropped, for example "IXRERIO_a b" from
                // the text "IXRERIO_a b]".
                if (CouldBeToken(possibleToken))
                {
                    retVal = true;
                    if (!tokens.Contains(possibleToken))
                    {
                        tokens.Add(possibleToken);
                    }
                }
                // The rest keeps the ']' at index 0; the next search passes over it because it
                // cannot start the prefix.
                text = text.Substring(indexOfClose);
            }
            return retVal;
        }

        private static string GetTokenNameFromNewStyleToken(string token)
        {
            return "[" + token + "]";
        }

        /// <summary>
        /// Only these shape types have their GroupItems walked during the scan.
        /// </summary>
        private static bool IsGroupShapeType(Microsoft.Office.Core.MsoShapeType shapeType)
        {
            switch (shapeType)
            {
                case Microsoft.Office.Core.MsoShapeType.msoGroup:
                case Microsoft.Office.Core.MsoShapeType.msoCanvas:
                case Microsoft.Office.Core.MsoShapeType.msoDiagram:
                    return true;
                default:
                    return false;
            }
        }

        private static bool CouldBeToken(string possibleToken)
        {
            if (!possibleToken.StartsWith("IXRERIO_")) { return false; }
            // A bare prefix is rejected. After the prefix only letters, digits and underscore are
            // allowed, so text such as "IXRERIO_a b" is not a token.
            if (possibleToken.Length == "IXRERIO_".Length) { return false; }
            for (int i = "IXRERIO_".Length; i < possibleToken.Length; i++)
            {
                char c = possibleToken[i];
                if (!Char.IsLetterOrDigit(c) && c != '_')
                {
                    return false;
                }
            }
            return true;
        }

        #endregion


        #region core replacement string funcs

        /// <summary>
        /// Example: token "IXRERIO_Name" is searched as "[IXRERIO_Name]", and value "a\r\nb" is
        /// written as "a\rb", since Word marks paragraphs with a single '\r'. The body is always
        /// searched; the header and footer lists must be non-null, and shapes, comments and
        /// footnotes are optional.
        /// </summary>
        private static void ReplaceString(string token, string val, Document wordDoc, List<HeaderFooter> headers, List<HeaderFooter> footers, List<Shape> shapes, List<Comment> comments, List<Footnote> footnotes)
        {
            var findText = string.Format("[{0}]", token);
            var replacementText = val.Replace("\r\n", "\r");
            ExecuteReplace(wordDoc.Content.Find, findText, replacementText);
            foreach (var hf in headers)
            {
                ExecuteReplace(hf.Range.Find, findText, replacementText);
            }
            foreach (var hf in footers)
            {
                ExecuteReplace(hf.Range.Find, findText, replacementText);
            }
            if (shapes != null)
            {
                foreach (var shape in shapes)
                {
                    ReplaceStringInShape(shape, findText, replacementText);
                }
            }
            if (comments != null)
            {
                foreach (var comment in comments)
                {
                    ExecuteReplace(comment.Range.Find, findText, replacementText);
                }
            }

            if (footnotes != null)
            {
                foreach (var footNote in footnotes)
                {
                    ExecuteReplace(footNote.Range.Find, findText, replacementText);
                }
            }
        }

        private static void ExecuteReplace(Find find, string findTxt, string replaceTxt)
        {
            find.ClearFormatting();
            find.Text = findTxt;
            find.Replacement.ClearFormatting();

            // A replacement longer than 255 characters is split: the first 249 characters plus a
            // marker are written, then the marker is replaced by the rest in a recursive call.
            // Example: 600 characters give 249 plus marker, leaving 351; that pass gives 249 plus
            // marker, leaving 102; the last pass writes the 102 directly.
            bool longString = replaceTxt.Length > 255;

            if (longString)
            {
                find.Replacement.Text = replaceTxt.Substring(0, 249) + "xxmm88";
                replaceTxt = replaceTxt.Substring(249);
            }
            else
            {
                find.Replacement.Text = replaceTxt;
            }

            // All Execute options except Replace stay at Word's defaults; a missing findText makes
            // Execute use the Text set on the Find above.
            object findText = Type.Missing;
            object matchWholeWord = Type.Missing;
            object matchWildcards = Type.Missing;
            object matchSoundsLike = Type.Missing;
            object matchAllWord = Type.Missing;
            object forward = Type.Missing;
            object wrap = Type.Missing;
            object replaceFormat = Type.Missing;
            object matchKashida = Type.Missing;
            object matchAlefHamza = Type.Missing;
            // wdReplaceAll replaces every occurrence in the Find's range, not just the first.
            object replace = WdReplace.wdReplaceAll;
            object matchCase = Type.Missing;
            object matchPrefix = Type.Missing;
            object matchSuffix = Type.Missing;
            object replaceFound = Type.Missing;
            find.Execute(ref findText, ref matchCase,
                ref matchWholeWord, ref matchPrefix, ref matchSuffix,
                ref matchWildcards, ref matchSoundsLike, ref matchAllWord,
                ref forward, ref wrap, ref replace, ref replaceFound,
                ref replaceFormat, ref matchKashida, ref matchAlefHamza);

            if (longString)
            {
                // Reuses the same Find, now searching for the marker, so each place the token was
                // replaced receives the full value.
                ExecuteReplace(find, "xxmm88", replaceTxt);
            }
        }

        /// <summary>
        /// Repeats the scan's HasText test; group children need no walk here because the scan
        /// listed them individually.
        /// </summary>
        private static void ReplaceStringInShape(Shape shape, string findText, string replaceText)
        {
            var textFrame = shape.TextFrame;
            if (textFrame != null && textFrame.HasText < 0)
            {
                ExecuteReplace(textFrame.TextRange.Find, findText, replaceText);
            }
        }
        #endregion

    }
}
