/*
 * Builds a printable Report tree from a report document and, when asked, strips content that has
 * nothing to print. A constructor or a RunDataCleanerFrom* call loads the document (from an XML
 * file or an existing ReportDocExt), deep-copies its sections into _report, and runs
 * RunDataCleaner to apply margins, orientation, letterhead and lookup-table values, then sort and
 * preprocess the tree. Clean must be called after that. For the body, header and footer it blanks
 * labels whose associated token is empty, then removes empty tokens and zero numerics. It also
 * collapses rows of grouped objects through ObjectGroup, and finally empties suppressible body
 * sections. _repDoc, _report and _cultureName carry state between these calls.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report.Print
{
    public class DataCleaner
    {
        /// <summary>
        /// Sets only the culture; _repDoc and _report stay unset until RunDataCleanerFromFile or
        /// RunDataCleanerFromDoc runs, so Clean, GetReport and ReportSection depend on one of those
        /// calls coming first.
        /// </summary>
        public DataCleaner(ICurrentCultureInfo currentCultureInfo, string culture)
        {
            _currentCultureInfo = currentCultureInfo;
            this._cultureName = culture;
        }

        /// <summary>
        /// Loads and prepares the report at once from the XML file path, without page events,
        /// progress handlers or a font.
        /// </summary>
        public DataCleaner(ICurrentCultureInfo currentCultureInfo, string XMLFile, string cultureName, OrientationData orientaion)
        {
            _currentCultureInfo = currentCultureInfo;
            this._cultureName = cultureName;
            RunDataCleanerFromFile(XMLFile, orientaion);
        }

        /// <summary>
        /// Prepares the report at once from an already loaded document, with no progress handlers.
        /// </summary>
        public DataCleaner(ICurrentCultureInfo currentCultureInfo, ReportDocExt repDocExt, string cultureName, OrientationData orientaion)
        {
            _currentCultureInfo = currentCultureInfo;
            this._cultureName = cultureName;
            RunDataCleanerFromDoc(repDocExt, orientaion);
        }

        /// <summary>
        /// Returns the same object as GetReport; null until a RunDataCleanerFrom* call has run.
        /// </summary>
        public Report ReportSection => _report;

        /// <summary>
        /// Parses the whole file text as a ReportDoc2. The report gets no page event helper, and
        /// its Name is taken from the file name rather than from the document.
        /// </summary>
        public void RunDataCleanerFromFile(string XMLFile, OrientationData orientaion)
        {
            _repDoc = new ReportDocExt(_currentCultureInfo, ReportDoc2.FromXmlString(System.IO.File.ReadAllText(XMLFile)));
            // LastIndexOf returns -1 when the path has no backslash, so slashPos + 1 is 0 and the
            // whole path is treated as the file name.
            int slashPos = XMLFile.LastIndexOf('\\');
            ReportDoc2 doc = _repDoc.Doc;
            _report = new Report(null, orientaion);
            _report.NodePath = ReportDocExt.GetNodePath(doc);
            // Drops the last four characters of the name after the final backslash and upper-cases
            // the rest. For "C:\\Reports\\quote.xml" the tail is "quote.xml" (length 9), so 5
            // characters are kept and the result is "QUOTE". A tail shorter than four characters
            // makes Substring throw.
            _report.Name = XMLFile.Substring(slashPos + 1, XMLFile.Substring(slashPos + 1).Length - 4).ToUpper();
            // The deep copy has to fill _report before RunDataCleaner reads its lookup table, body
            // and children.
            _repDoc.GetSectionDeepCopy(_report, "", false, true);
            RunDataCleaner();
        }

        /// <summary>
        /// Unlike the file path, this path passes on the document's page event helper, default font
        /// and font file name, and it sets ReportName and ReportDesc instead of Name. The progress
        /// handlers are attached to _report's events only when they are non-null.
        /// </summary>
        public void RunDataCleanerFromDoc(ReportDocExt repDocExt, OrientationData orientaion, PrintProgressInit initHandler = null, PrintProgressHandler stepHandler = null)
        {
            _repDoc = repDocExt;
            _report = new Report(repDocExt.Doc.PdfPageEventHelper, orientaion);
            _report.DefaultFont = ReportDocExt.GetFont(_repDoc.Doc.Font);
            _report.FontFileName = _repDoc.Doc.FontFileName;
            if (initHandler != null)
                _report.ProgressInit += initHandler;
            if (stepHandler != null)
                _report.ProgressStep += stepHandler;

            ReportDoc2 doc = _repDoc.Doc;
            _report.NodePath = ReportDocExt.GetNodePath(doc);
            // A null name or description becomes an empty string, so ReportName and
            // MultiLangString never receive null.
            string name = _repDoc.Doc.Name ?? "";
            MultiLangString desc = new MultiLangString(_repDoc.Doc.Description ?? "");
            _report.ReportName = name;
            _report.ReportDesc = desc;

            _repDoc.GetSectionDeepCopy(_report, "", false, true);
            RunDataCleaner();
        }

        private void RunDataCleaner()
        {
            // The out parameters come back in the order right, left, top, bottom and are assigned
            // to the margins by name.
            _repDoc.Doc.GetMargins(out var right, out var left, out var top, out var bottom);
            _report.LeftMargin = left;
            _report.TopMargin = top;
            _report.RightMargin = right;
            _report.BottomMargin = bottom;
            _report.Orientation = _repDoc.GetOrientation();
            _report.LetterHeadOption = _repDoc.GetLetterHead();

            // The lookup table is optional; when the report has none, no token or section is
            // filled from lookup values.
            Section lookupTable = _report.GetLookupTable();
            if (lookupTable != null)
                PopulateIterativeProperties(_report, lookupTable);

            _report.Children.SortObjectsByYX();

            _report.PreProcess(_cultureName);
            _report.RepositionChildren(true);
        }

        /// <summary>
        /// Walks the tree recursively and copies settings from the lookup section onto every
        /// section and token that has a positive Key. The match is found by Key in the lookup
        /// section and then cast to the concrete type chosen by TokenType, so each token gets its
        /// type-specific PopulateFromLookup. Items with Key 0 or less, or with no match, are left
        /// unchanged. The same lookup section is used at every depth.
        /// </summary>
        public void PopulateIterativeProperties(Section s, Section lookupSection)
        {
            if (s.Key > 0)
            {
                // The lookup match for a section is cast to Section and used only when found.
                TokenBase tokenBase = lookupSection.FindChildByKey(s.Key);
                Section lookupSection2 = null;
                if (tokenBase != null)
                    lookupSection2 = (Section)tokenBase;
                if (lookupSection2 != null)
                    s.PopulateFromLookup(lookupSection2);
            }
            if (s.SectionHeader != null)
                PopulateIterativeProperties(s.SectionHeader, lookupSection);
            for (int i = 0; i < s.ChildrenCount; i++)
            {
                if (s.Children[i] is Token token)
                {
                    int key = token.Key;
                    // Tokens without a positive key take no part in the lookup.
                    if (key <= 0) continue;

                    // A key that is missing from the lookup section leaves this token as it is.
                    var lookupToken = (Token)lookupSection.FindChildByKey(key);
                    if (lookupToken == null) continue;

                    switch (token.Type)
                    {
                        case TokenType.Check:
                            ((CheckToken)token).PopulateFromLookup((CheckToken)lookupToken);
                            break;
                        case TokenType.Date:
                            ((DateToken)token).PopulateFromLookup((DateToken)lookupToken);
                            break;
                        case TokenType.DateTime:
                            ((DateTimeToken)token).PopulateFromLookup((DateTimeToken)lookupToken);
                            break;
                        // Graphic tokens use "as" casts, so a type mismatch skips the token
                        // instead of throwing. Image bytes come from the lookup only when the
                        // token has none of its own, and this happens before PopulateFromLookup.
                        // If DontPrint is set after populating, the image and current value are
                        // cleared so nothing renders.
                        case TokenType.Graphic:
                            var graphicToken = token as GraphicToken;
                            var lookupGraphic = lookupToken as GraphicToken;
                            if (graphicToken == null || lookupGraphic == null) continue;

                            if (graphicToken.ImageBytes == null && lookupGraphic.ImageBytes != null)
                                graphicToken.ImageBytes = lookupGraphic.ImageBytes;
                            graphicToken.PopulateFromLookup(lookupGraphic);
                            // Here "continue" moves on to the next child; nothing follows the
                            // switch, so it acts like break.
                            if (!graphicToken.DontPrint) continue;

                            graphicToken.ImageBytes = null;
                            graphicToken.CurrentValue = string.Empty;
                            break;
                        // A label marked DontPrint after populating has its text set to null and
                        // its current value set to empty, so it prints blank.
                        case TokenType.Label:
                            var labelToken = (LabelToken)token;
                            labelToken.PopulateFromLookup((LabelToken)lookupToken);
                            if (!labelToken.DontPrint) continue;

                            labelToken.Text = null;
                            token.CurrentValue = "";
                            break;
                        case TokenType.Line:
                            ((LineToken)token).PopulateFromLookup((LineToken)lookupToken);
                            break;
                        case TokenType.Numeric:
                            ((NumericToken)token).PopulateFromLookup((NumericToken)lookupToken);
                            break;
                        case TokenType.Text:
                            ((TextToken)token).PopulateFromLookup((TextToken)lookupToken);
                            break;
                        case TokenType.Time:
                            ((TimeToken)token).PopulateFromLookup((TimeToken)lookupToken);
                            break;
                        // Other token types use the base PopulateFromLookup with the untyped
                        // lookup token.
                        default:
                            token.PopulateFromLookup(lookupToken);
                            break;
                    }

                }
                else
                {
                    // Child sections recurse with the same lookup section, so keys are matched
                    // against the whole lookup table at every depth.
                    if (s.Children[i] is Section sec)
                        PopulateIterativeProperties(sec, lookupSection);
                }
            }
            if (s.SectionHeader != null)
                PopulateIterativeProperties(s.SectionHeader, lookupSection);
        }

        /// <summary>
        /// For each of body, header and footer, the steps run in a fixed order: first blank labels
        /// whose associated token is missing or empty, then remove empty content, then reposition
        /// what is left. The body is fetched again afterwards, so RemoveEmptySections sees the
        /// repositioned body. _report must already be built.
        /// </summary>
        public void Clean()
        {
            Section body = _report.GetBody();
            if (body != null)
            {
                DeterminPrintOnAssoc(body);
                CleanItUp(body);
                body.RepositionChildren(true);
            }

            Section header = _report.GetHeader();
            if (header != null)
            {
                DeterminPrintOnAssoc(header);
                CleanItUp(header);
                header.RepositionChildren(true);
            }

            Section footer = _report.GetFooter();
            if (footer != null)
            {
                DeterminPrintOnAssoc(footer);
                CleanItUp(footer);
                footer.RepositionChildren(true);
            }

            if (body != null)
                RemoveEmptySections(_report.GetBody());
        }

        /// <summary>
        /// Files the object under its GroupID, creating a group the first time that ID is seen. It
        /// also resets the object's GroupID to 0. CleanItUp re-adds group members to the section
        /// and runs again, and this reset is what makes that second pass treat them as ungrouped
        /// instead of grouping them forever. Anything that is neither a Token nor a Section is
        /// filed under ID 0.
        /// </summary>
        private static void AddToGroup(List<ObjectGroup> groups, TokenBase o)
        {
            bool found = false;
            int groupID = 0;
            if (o is Token t)
            {
                groupID = t.GroupID;
                t.GroupID = 0;
            }
            else if (o is Section s)
            {
                groupID = s.GroupID;
                s.GroupID = 0;
            }
            foreach (ObjectGroup group in groups)
                if (group.GroupID == groupID)
                {
                    found = true;
                    group.AddObject(o);
                    break;
                }

            if (!found)
            {
                ObjectGroup group = new ObjectGroup();
                group.GroupID = groupID;
                group.AddObject(o);
                groups.Add(group);
            }
        }

        /// <summary>
        /// Cleans one section in three passes. Pass one takes grouped tokens and sections out into
        /// groups, and removes ungrouped tokens that are empty. Pass two removes orphaned labels
        /// and zero numerics. Pass three fixes each group and appends its objects back, then runs
        /// again. Example: A and B have GroupID 3 and C is empty with GroupID 0. Pass one removes C
        /// and moves A and B into group 3 with their IDs reset to 0. Pass three appends them back,
        /// and the rerun treats them as ordinary tokens and finds no groups, so it stops.
        /// </summary>
        private void CleanItUp(Section sec)
        {
            if (sec.SectionHeader != null)
                CleanItUp(sec.SectionHeader);

            List<ObjectGroup> groups = new List<ObjectGroup>();
            for (int i = 0; i < sec.Children.Count; i++)
            {
                TokenBase o = sec.Children[i];
                if (o is Token t)
                {
                    if (t.GroupID > 0)
                    {
                        //Save groups and remove
                        AddToGroup(groups, o);
                        sec.Remove(o);
                        // Stepping the index back after Remove keeps the loop on the item that
                        // moved into this slot.
                        i--;
                    }
                    else
                    {
                        CheckForSignature(t);
                        bool remove = PrintHelper.IsTokenEmpty(t, _cultureName);
                        if (remove)
                        {
                            sec.Remove(o);
                            i--;
                        }
                    }
                }
                else if (o is Section sub)
                {
                    // A child section is cleaned before its GroupID is checked, so a grouped
                    // section enters its group already cleaned.
                    CleanItUp(sub);
                    if (sub.GroupID > 0)
                    {
                        AddToGroup(groups, o);
                        sec.Remove(o);
                        i--;
                    }
                }
            }

            // Labels are checked against the children that remain after pass one. Tokens removed
            // as empty, or held in groups at this point, do not count as existing, so their
            // ungrouped labels are removed.
            for (int i = 0; i < sec.Children.Count; i++)
                if (sec.Children[i] is LabelToken labelToken)
                {
                    string tokenName = labelToken.AssociatedTokenName;
                    if (tokenName.Length > 0)
                    {
                        bool found = DoesTokenExist(tokenName, sec.Children);
                        if (!found)
                        {
                            sec.RemoveAt(i);
                            i--;
                        }
                    }
                }
                else if (sec.Children[i] is NumericToken t)
                {
                    // A numeric token is removed only if it does not print zeros, has no
                    // print-only-if condition, and its current value parses to zero. For example
                    // "0" is removed, while a value Converter cannot parse leaves the token in
                    // place.
                    if (!t.PrintIfZero && t.GetPrintOnlyIf(_cultureName).Length == 0)
                        if (Converter.StringToDouble(t.CurrentValue, out var num))
                        {
                            if (SysMath.IsZero(num))
                            {
                                sec.RemoveAt(i);
                                i--;
                            }
                        }
                }

            // regroup is true whenever at least one group was collected, which triggers one more
            // full pass over the section.
            bool regroup = false;
            for (int i = 0; i < groups.Count; i++)
            {
                ObjectGroup group = groups[i];
                group.FixGroup();
                sec.Children.AddRange(group.Objects);
                regroup = true;
            }
            if (regroup)
                CleanItUp(sec);
        }

        /// <summary>
        /// Sets HasSignature once any graphic token with the signature data path is seen. It is
        /// called for ungrouped tokens before the emptiness check, so a signature graphic counts
        /// even if it is then removed as empty.
        /// </summary>
        private void CheckForSignature(Token t)
        {
            if (t.Type == TokenType.Graphic && !_report.HasSignature && t.DataPath == SIGNATURE_DATA_PATH)
                _report.HasSignature = true;
        }

        /// <summary>
        /// Blanks labels whose associated token, looked up by name within the same section, is
        /// missing or empty. It recurses into child sections, so a nested label only looks for its
        /// token among its own section's tokens.
        /// </summary>
        private void DeterminPrintOnAssoc(Section secToCheck)
        {
            foreach (TokenBase child in secToCheck.Children)
                if (child is LabelToken label)
                {
                    if (label.AssociatedTokenName.Length > 0)
                    {
                        Token tok = secToCheck.GetToken(label.AssociatedTokenName);
                        if (tok == null || PrintHelper.IsTokenEmpty(tok, _cultureName))
                        {
                            label.CurrentValue = "";
                            label.Text = null;
                        }
                    }
                }
                else
                {
                    if (child is Section sec)
                        DeterminPrintOnAssoc(sec);
                }
        }

        /// <summary>
        /// Sorts children by Y and recurses depth-first, so inner sections are settled before their
        /// parent's loop moves on. Only sections marked SuppressIfEmpty are affected. Such a
        /// section with no children is simply set to size to contents. Otherwise it counts as empty
        /// when every token child is empty and it has no child section, and then its children are
        /// cleared. Sections are never removed from the tree, only emptied.
        /// </summary>
        private void RemoveEmptySections(Section s)
        {
            s.Children.SortObjectsByY(true);
            int count = s.Children.Count;
            for (int i = 0; i < count; i++)
                if (s.Children[i] is Section sec)
                {
                    RemoveEmptySections(sec);
                    // Any child section counts as content, even one that was itself emptied by the
                    // recursive call.
                    if (sec.Children.Count < 1 && sec.SuppressIfEmpty)
                        sec.SizeToContents = true;
                    else if (sec.SuppressIfEmpty)
                    {
                        bool empty = true;
                        for (int j = 0; j < sec.Children.Count; j++)
                            if (sec.Children[j] is Token tok)
                            {
                                if (!PrintHelper.IsTokenEmpty(tok, _cultureName))
                                {
                                    empty = false;
                                    break;
                                }
                            }
                            else if (sec.Children[j] is Section)
                            {
                                empty = false;
                                break;
                            }
                        if (empty)
                        {
                            sec.Children.Clear();
                            sec.SizeToContents = true;
                        }
                    }
                }
        }

        /// <summary>
        /// Scans the list in order for a Token whose Name matches exactly; items that are not
        /// Tokens are skipped.
        /// </summary>
        private static bool DoesTokenExist(string tokenName, List<TokenBase> tokens)
        {
            bool found = false;
            int count = tokens.Count;
            for (int i = 0; i < count; i++)
                if (tokens[i] is Token t && t.Name == tokenName)
                {
                    found = true;
                    break;
                }
            return found;
        }

        public Report GetReport()
        {
            return _report;
        }

        private ReportDocExt _repDoc;
        private Report _report;
        private readonly ICurrentCultureInfo _currentCultureInfo;
        private string _cultureName;
        /// <summary>
        /// Data path that CheckForSignature compares against to detect a signature graphic.
        /// </summary>
        private const string SIGNATURE_DATA_PATH = "(112,85)(2031)";

        /// <summary>
        /// Holds the objects taken out of one section under a shared GroupID. FixGroup treats them
        /// as rows, closes up the space left by empty rows and drops those rows, and CleanItUp then
        /// appends the objects back.
        /// </summary>
        private class ObjectGroup
        {
            public int GroupID
            {
                get => _groupID;
                set => _groupID = value;
            }

            public List<TokenBase> Objects => _objects;

            public void AddObject(TokenBase t)
            {
                _objects.Add(t);
            }

            /// <summary>
            /// Sorts the objects by Y and splits them into lines. An object joins the current line
            /// when its Top lies between the Top and Top + Height of the line's last object;
            /// otherwise it starts a new line. For example, if the last object has Top 100 and
            /// Height 12, an object at Top 110 joins the line and one at Top 113 starts a new one.
            /// Before that split, labels whose associated token in the group is absent or has an
            /// empty value are blanked.
            /// </summary>
            public void FixGroup()
            {
                _objects.SortObjectsByY(true);

                //determine lines
                List<List<TokenBase>> lines = new List<List<TokenBase>>();
                // With no objects the list still ends up holding one empty line. IsLineEmpty
                // treats that line as empty, but there is nothing to move or remove.
                List<TokenBase> newLine = new List<TokenBase>(0);
                for (int i = 0; i < _objects.Count; i++)
                {
                    if (_objects[i] is LabelToken &&
                        ((LabelToken)_objects[i]).AssociatedTokenName.Length > 0)
                        if (!ContainsValidToken(((LabelToken)_objects[i]).AssociatedTokenName))
                        {
                            ((LabelToken)_objects[i]).CurrentValue = "";
                            ((LabelToken)_objects[i]).Text = null;
                        }

                    if (newLine.Count == 0)
                        newLine.Add(_objects[i]);
                    else if (newLine[newLine.Count - 1] is Token)
                    {
                        float height = newLine[newLine.Count - 1].Height;
                        float top = newLine[newLine.Count - 1].Top;
                        float posY = _objects[i].Top;
                        if (posY >= top && posY <= top + height)
                            newLine.Add(_objects[i]);
                        else
                        {
                            lines.Add(newLine);
                            newLine = new List<TokenBase>(0);
                            newLine.Add(_objects[i]);
                        }
                    }
                    else if (newLine[newLine.Count - 1] is Section)
                    {
                        float height = newLine[newLine.Count - 1].Height;
                        float top = newLine[newLine.Count - 1].Top;
                        float posY = _objects[i].Top;
                        if (posY >= top && posY <= top + height)
                            newLine.Add(_objects[i]);
                        else
                        {
                            lines.Add(newLine);
                            newLine = new List<TokenBase>(0);
                            newLine.Add(_objects[i]);
                        }
                    }
                }
                lines.Add(newLine);

                //move lines/remove empty lines
                for (int i = 0; i < lines.Count; i++)
                {
                    List<TokenBase> line = lines[i];
                    if (IsLineEmpty(line))
                    {
                        // Every later line moves up by the gap between this line's top and the
                        // next line's top. For lines at 100, 120 and 140 with the first one empty,
                        // the gap is 20, so the later lines move to 100 and 120. Later comparisons
                        // then see these moved tops.
                        if (i < lines.Count - 1)
                        {
                            int nextLineNum = i + 1;
                            float amountToMove = (GetLineTop(lines[i + 1]) - GetLineTop(line));
                            while (nextLineNum < lines.Count && amountToMove > 0)
                            {
                                MoveObjectsUp(lines[nextLineNum], amountToMove);
                                nextLineNum++;
                            }
                        }

                        // Objects of an empty line leave the group, so they are not appended back
                        // to the section.
                        int count = line.Count;
                        for (int j = 0; j < count; j++)
                            _objects.Remove(line[j]);
                    }
                }
            }

            /// <summary>
            /// A line is empty only if every token in it is empty, checked with an empty culture
            /// name, and it contains no section. An empty list also counts as empty.
            /// </summary>
            private static bool IsLineEmpty(List<TokenBase> line)
            {
                line.SortObjectsByY(true);
                bool empty = true;
                for (int i = 0; i < line.Count; i++)
                    if (line[i] is Token)
                    {
                        empty = PrintHelper.IsTokenEmpty((Token)line[i], "");
                        if (!empty) break;
                    }
                    else if (line[i] is Section)
                    {
                        empty = false;
                        break;
                    }
                return empty;
            }

            /// <summary>
            /// Returns the Top of the first object, which is the topmost because lines are built
            /// from the Y-sorted objects. An empty line gives 0.
            /// </summary>
            private static float GetLineTop(List<TokenBase> line)
            {
                float y = 0;
                if (line.Count > 0)
                    y = line[0].Top;
                return y;
            }

            private static void MoveObjectsUp(List<TokenBase> objects, float changeAmount)
            {
                for (int j = 0; j < objects.Count; j++)
                    objects[j].Top = objects[j].Top - changeAmount;
            }

            /// <summary>
            /// Scans the group in order and stops at the first token with the given name; the
            /// result is true only if that token has a non-empty current value. A section met
            /// before that token makes the result true regardless of the token.
            /// </summary>
            private bool ContainsValidToken(string tokenName)
            {
                bool found = false;
                foreach (TokenBase o in _objects)
                    if (o is Token t)
                    {
                        if (t.Name == tokenName)
                        {
                            if (t.CurrentValue.Length > 0)
                                found = true;
                            break;
                        }
                    }
                    else if (o is Section)
                    {
                        found = true;
                        break;
                    }
                return found;
            }

            private int _groupID;

            private List<TokenBase> _objects = new List<TokenBase>(0);
        }
    }
}
