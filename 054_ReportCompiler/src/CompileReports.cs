/*
 * Compiles report templates by merging fragment documents into master reports. RunCompiler walks a
 * fixed list of directories under a base path; for each build file (*.txt) whose matching .xml
 * exists, ReadBuildFile turns its tab-indented lines into TopLevelSection entries. BuildReport
 * then loads the master .xml, empties its body and calls AddSection for each entry. AddSection
 * loads each fragment with LoadDocFromPath, stacks its body vertically and recurses for the
 * indented entries. BuildReport then rebuilds the document and writes it back over the same .xml.
 * Margins, flags, notes and id are carried over, and the newest last-modified time seen across
 * master and fragments is kept.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Core.Db.Tables;

using BuildType = Core.Data.BuildType;
using Section = Core.Rpt.Data.Section;

namespace ReportCompiler
{
    public class Compile
    {
        /// <summary>
        /// Schema used for both the master file and every fragment loaded through
        /// ReportTemplate.LoadDataSetFromFile.
        /// </summary>
        private const string SCHEMA_FILENAME = "rpttmps_rpttmpdocs_schema.xml";
        /// <summary>
        /// Format slots: {0} is the build file path with "txt" replaced by "xml", and {1} is the
        /// indented line after its tabs were removed.
        /// </summary>
        private const string SUBSECTION_WARNING = "WARNING: {0}\n\"{1}\" was entered as a subsection, but a top-level section does not exist for it to be attached to.  It has been treated as a top-level section.  Please make an appropriate correction.";
        private const string MSG_SUCCESS = "SUCCESS: {0}\n";
        private const string MSG_ERROR = "Error:  Serious issues with {0} when compiling reports.\n\n{1}\n\n";
        private const string TAB = "\t";
        private const string TWO_TABS = "\t\t";
        /// <summary>
        /// ReadBuildFile tests these prefixes longest first, so a line starting with three tabs is
        /// never read as a one- or two-tab entry.
        /// </summary>
        private const string THREE_TABS = "\t\t\t";

        /// <summary>
        /// Directories relative to the base path, compiled strictly in this order, with subdoc and
        /// nested folders ahead of their parent folder. Order matters when a later build file names
        /// an .xml that an earlier entry has already rewritten in place. Missing directories are
        /// skipped silently.
        /// </summary>
        private readonly string[] _buildOrder = {
                                                    @"estimate\subdoc",
                                                    @"estimate\nested",
                                                    @"estimate\company\[9]-SolveLio",
                                                    @"estimate",
                                                    @"Claim_Manager\subdoc",
                                                    @"Claim_Manager\company\[102]-Galtavex",
                                                    @"Claim_Manager",
                                                    @"pricelist\subdoc",
                                                    @"pricelist\nested",                                                    
                                                    @"pricelist",
                                                    @"workorder\subdoc",
                                                    @"workorder"
                                                };

        private readonly string _templateRootPath = "";
        /// <summary>
        /// Overwritten for each directory in the build order; after RunCompiler it holds only the
        /// files of the last existing directory.
        /// </summary>
        private FileInfo[] _buildFiles;


        /// <summary>
        /// Sets the product override once per instance before any template is loaded, then keeps
        /// basePath, which is joined to each build-order entry with a backslash.
        /// </summary>
        public Compile(string basePath)
        {
            BuildType.UtilityApplicationOverrideProduct(BuildType.GetUncachedProduct());
            _templateRootPath = basePath;
        }

        /// <summary>
        /// Every *.txt file in each listed directory is compiled with messages on. The return value
        /// of CompileSingleRpt is ignored, so a failing file does not stop the run.
        /// </summary>
        public void RunCompiler()
        {
            foreach (string path in _buildOrder)
            {
                var di = new DirectoryInfo(_templateRootPath + @"\" + path);
                if (di.Exists)
                {
                    _buildFiles = di.GetFiles(@"*.txt");
                    foreach (FileInfo fi in _buildFiles)
                    {
                        if (fi != null)
                        {
                            CompileSingleRpt(fi, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The build file and its report differ only in extension. For example, estimate\A.txt
        /// pairs with estimate\A.xml, and without that .xml nothing is read and false is returned.
        /// BuildReport prints its own load or table errors and returns normally, so only exceptions
        /// reach the catch. writeMsg only gates the error text; the success line is always printed.
        /// </summary>
        public bool CompileSingleRpt([NotNull] FileInfo fi, bool writeMsg)
        {
            var buildFile = fi.FullName;
            // Replace changes every ".txt" occurrence in the full path, not just the trailing
            // extension.
            var reportPath = buildFile.Replace(".txt", ".xml");

            if (File.Exists(reportPath))
            {
                var subDocs = ReadBuildFile(fi, writeMsg);
                // ReadBuildFile always builds a list, so an empty build file still goes to
                // BuildReport and yields a body with no fragment sections.
                if (subDocs != null)
                {
                    try
                    {
                        BuildReport(reportPath, subDocs);
                        Console.Write(string.Format(MSG_SUCCESS, reportPath));
                    }
                    catch (Exception e)
                    {
                        if (writeMsg)
                        {
                            Console.Write(string.Format(MSG_ERROR, fi.Name, e.Message));
                        }
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        #region Methods
        /// <summary>
        /// Rewrites the master in place. The master's body is kept only as an empty shell, and the
        /// fragments in subDocs are stacked into it. A new document is then built from the master's
        /// settings plus its header, footer and CONFIG copies, and serialized into the rpttmpdocs
        /// row. On a load failure, a dataset with one table or an empty first table, nothing is
        /// written.
        /// </summary>
        private static void BuildReport(string reportPath, [NotNull] System.Collections.Generic.IEnumerable<TopLevelSection> subDocs)
        {
            var errorMessage = string.Empty;
            DataSet ds;

            if (!ReportTemplate.LoadDataSetFromFile(new Core.Sys.RealFile(reportPath), SCHEMA_FILENAME, true, ref errorMessage, out ds) || ds == null)
            {
                DisplayError(errorMessage + "\n");
                return;
            }

            var numTables = ds.Tables.Count;
            if (numTables > 1)
            {
                var rows = ds.Tables[0].Rows;
                if(rows.Count < 1)
                {
                    return;
                }
                // Column 4 of the first row holds the document text, which is re-encoded as UTF-8
                // bytes for LoadFromBuffer.
                var rptDocBuffer = Encoding.UTF8.GetBytes(ds.Tables[1].Rows[0][4].ToString());
                // The id is read before the document is regenerated and written back unchanged
                // after, so the row keeps its identity.
                string id = (string)ds.Tables["rpttmpdocs"].Rows[0][2];
                var mainDoc = new ReportDocExt(new ReportDoc());
                mainDoc.Doc.LoadFromBuffer(rptDocBuffer);
                // Seed for the newest modification time; each fragment load can raise it through
                // the ref chain.
                XWDateTime lastModified = mainDoc.Doc.GetLastModified();

                Core.Sys.ScaledXML.Element head = mainDoc.Doc.HeadElement;
                var mainReport = new Report {NodePath = ReportDocExt.GetNodePath(head)};
                string rptName;
                MultiLangString rptDesc;

                mainDoc.Doc.GetNameAndDesc(out rptName, out rptDesc);
                var mainNotes = mainDoc.Doc.GetNotes();
                mainReport.Orientation = mainDoc.GetOrientation();
                // Static shared state set before the deep copy. LoadDocFromPath overwrites it for
                // each fragment, so after AddSection it holds the last fragment's orientation.
                OrientationData.orientationType = mainReport.Orientation;
                mainDoc.GetSectionDeepCopy(mainReport, string.Empty, false, false);

                float mainRight;
                float mainLeft;
                float mainTop;
                float mainBottom;

                //  Since we have modified our settings on left and right margins
                //  we need to reverse them in order to get them into report doc
                //  in the right order.
                mainDoc.Doc.GetMargins(out mainRight, out mainLeft, out mainTop, out mainBottom);

                mainReport.ReportName = rptName;
                mainReport.ReportDesc = rptDesc;
                mainReport.LeftMargin = mainLeft;
                mainReport.Version = mainDoc.Doc.GetVersion();
                mainReport.IncludeImgs = mainDoc.Doc.IncludeImages();
                mainReport.IncludeSkt = mainDoc.Doc.IncludbrimeRel();
                mainReport.IncludeLandscape = mainDoc.Doc.IncludeLandscape();
                mainReport.IncludePriceListFilter = mainDoc.Doc.IncludePriceListFilter;
                mainReport.IncludeSplitRR = mainDoc.Doc.IncludeSplitRR;
                mainReport.UIShowActivityFilter = mainDoc.Doc.UIShowActivityFilter;
                mainReport.UICategoryNoShow = mainDoc.Doc.UICategoryNoShow;
                mainReport.UICoverageNoShow = mainDoc.Doc.UICoverageNoShow;
                mainReport.UIAdditionOptNoShow = mainDoc.Doc.UIAdditionOptNoShow;
                mainReport.ExcludeFromParentSelectionList = mainDoc.Doc.ExcludeFromParentSelectionList;
                mainReport.Include = mainDoc.Profile;

                mainReport.TopMargin = mainTop;
                mainReport.RightMargin = mainRight;
                mainReport.BottomMargin = mainBottom;
                mainReport.LetterHeadOption = mainDoc.GetLetterHead();
                // These header and footer sections receive section page headers and footers copied
                // up from every fragment, including nested ones. The copies into main are taken
                // only after all AddSection calls.
                var rptHeaderSec = mainReport.GetHeader();
                var rptFooterSec = mainReport.GetFooter();

                var rptBody = mainReport.GetBody();
                if (rptBody == null)
                {
                    // A master without a body gets a fresh BODY section, so fragments always have
                    // a container.
                    rptBody = new Section {Name = "BODY", Description = new MultiLangString("ReportBody")};
                }
                else
                {
                    // remove back to shell - so we can append right back on
                    rptBody.RemoveChildren();
                }

                // Running vertical offset; each top-level fragment body is placed at it and then
                // advances it by its own height.
                var currentHeight = 0.0f;

                /*
                 * does this template include "table of content" children elements?
                 * if the name of the template starts with "SD", I know it is not.
                 */
                var includeInTableOfContents = !rptName.StartsWith("SD");

                // Entries are processed in build file order, which fixes their top-to-bottom
                // placement.
                foreach (var topLevelSection in subDocs)
                {
                    AddSection(topLevelSection.Filename, topLevelSection.SubsectionFiles, topLevelSection.EmbeddedSubsectionFiles, topLevelSection.DoubleEmbeddedSubsectionFiles, rptBody, includeInTableOfContents, ref currentHeight, ref rptHeaderSec, ref rptFooterSec, ref lastModified);    
                }

                 // output documents                                 

                    Report main = new Report
                    {
                        ReportName = mainReport.ReportName,
                        ReportDesc = mainReport.ReportDesc,
                        LeftMargin = mainReport.LeftMargin,
                        TopMargin = mainReport.TopMargin,
                        BottomMargin = mainReport.BottomMargin,
                        RightMargin = mainReport.RightMargin,
                        Orientation = mainReport.Orientation,
                        IncludeSkt = mainReport.IncludeSkt,
                        IncludeImgs = mainReport.IncludeImgs,
                        IncludePriceListFilter = mainReport.IncludePriceListFilter,
                        IncludeSplitRR = mainReport.IncludeSplitRR,
                        Include = mainReport.Include,
                        UIShowActivityFilter = mainReport.UIShowActivityFilter,
                        UICategoryNoShow = mainReport.UICategoryNoShow,
                        UICoverageNoShow = mainReport.UICoverageNoShow,
                        UIAdditionOptNoShow = mainReport.UIAdditionOptNoShow,
                        ExcludeFromParentSelectionList = mainReport.ExcludeFromParentSelectionList,
                        Version = mainReport.Version
                    };
                    // The body is added directly, while header, footer and CONFIG go in through
                    // Copy().
                    main.Add(rptBody);

                if (mainReport.GetHeader() != null)
                {
                    main.Add(mainReport.GetHeader().Copy());
                }

                if (mainReport.GetFooter() != null)
                {
                    main.Add(mainReport.GetFooter().Copy());
                }

                if (mainReport.GetSection("CONFIG") != null)
                {
                    main.Add(mainReport.GetSection("CONFIG").Copy());
                }

                mainDoc = new ReportDocExt(new ReportDoc());
                // The letterhead is written as Plain here, whatever GetLetterHead returned for the
                // master.
                mainDoc.CreateTemplateDoc(mainReport.ReportName, mainReport.ReportDesc.ToString(), mainReport.IncludeSkt, mainReport.IncludeImgs, mainReport.IncludeLandscape, mainReport.RightMargin, mainReport.LeftMargin, mainReport.TopMargin, mainReport.BottomMargin, mainReport.Orientation, LetterHeadEnum.Plain, mainReport.Version, lastModified);
                // Settings come from the fresh CreateTemplateDoc call plus the assigned report
                // copy. The flags below are set again on Doc, and the notes saved from the master
                // are restored after loading.
                mainDoc.LoadTemplateDoc(main.CopyReport());
                mainDoc.Doc.IncludePriceListFilter = mainReport.IncludePriceListFilter;
                mainDoc.Doc.IncludeSplitRR = mainReport.IncludeSplitRR;
                mainDoc.Doc.UIShowActivityFilter = mainReport.UIShowActivityFilter;
                mainDoc.Doc.UICategoryNoShow = mainReport.UICategoryNoShow;
                mainDoc.Doc.UICoverageNoShow = mainReport.UICoverageNoShow;
                mainDoc.Doc.UIAdditionOptNoShow = mainReport.UIAdditionOptNoShow;
                mainDoc.Doc.ExcludeFromParentSelectionList = mainReport.ExcludeFromParentSelectionList;
                mainDoc.Doc.SetNotes(mainNotes);
                byte[] report;
                mainDoc.Doc.Write(out report, false, true);
                // The serialized bytes replace the document text in column 4, then the whole
                // dataset overwrites the original .xml.
                ds.Tables["rpttmpdocs"].Rows[0][4] = Encoding.UTF8.GetString(report);
                ds.Tables["rpttmpdocs"].Rows[0][2] = id;

                ds.WriteXml(reportPath);
            }
            else
            {
                DisplayError("Incorrect table info when reading " + reportPath + "\n");
            }
        }

        /// <summary>
        /// Loads one fragment and appends its body to rptBody, with its Top at currentHeight.
        /// currentHeight then grows by the fragment's final height, subsections included. Recursive
        /// calls pass null for all three lists, so only the top-level entry expands indented lines.
        /// Every call, nested ones too, copies section page headers and footers up to the master.
        /// If the file cannot be loaded, nothing is added and the offset is unchanged.
        /// </summary>
        private static void AddSection(string filename, System.Collections.Generic.IEnumerable<string> subSections, System.Collections.Generic.IEnumerable<string> embeddedSubsections, System.Collections.Generic.IEnumerable<string> doubleEmbeddedSubSections, [NotNull] Section rptBody, bool includeInTableOfContents, ref float currentHeight, [CanBeNull] ref Section rptHeaderSec, [CanBeNull] ref Section rptFooterSec, ref XWDateTime lastModified)
        {
            var subFragment = LoadDocFromPath(filename, ref lastModified);

            if (subFragment != null)
            {
                var bReportE = subFragment.GetBody();

                if (bReportE != null)
                {
                    // Check for multiple BODY sections in the report
                    var numBodies = CountBodies(bReportE);
                    // CountBodies counts only sections named BODY beneath this body, not the body
                    // itself. So any nested BODY triggers the warning, and the fragment is still
                    // added.
                    if (numBodies > 0)
                    {
                        DisplayError("WARNING:  " + filename + " has more than one BODY section!\n");
                    }

                    bReportE.Top = currentHeight;

                    if (includeInTableOfContents)
                    {
                        bReportE.TableContent = true;
                    }

                    // Height is recomputed from the children before any subsections are appended,
                    // so the recursion below starts from the fragment's own content height.
                    bReportE.Height = Section.TotalHeight(bReportE.Children);

                    #region Load Embedded SubSections
                    Section firstSection;
                    Section secondSection;
                    // Top-level entries always have non-null lists, created lazily by
                    // TopLevelSection. This branch therefore only needs the body to have a first
                    // section that itself has a first section. The three-tab entries are placed
                    // inside that innermost section.
                    if (doubleEmbeddedSubSections != null && bReportE.GetFirstSection(out firstSection) && firstSection.GetFirstSection(out secondSection))
                    {
                        // the doc itself is a multi-page - _report as child of body (see load above)

                        var secondHeight = Section.TotalHeight(secondSection.Children);
                        foreach (var subSection in doubleEmbeddedSubSections)
                        {
                            // Nested fragments here get includeInTableOfContents false and are
                            // stacked from the second section's current content height.
                            AddSection(subSection, null, null, null, secondSection, false, ref secondHeight, ref rptHeaderSec, ref rptFooterSec, ref lastModified);
                        }
                        secondSection.Height = secondHeight;
                        // Heights are recomputed bottom-up after the insertion, so the outer
                        // sections reflect the enlarged inner one.
                        firstSection.Height = Section.TotalHeight(firstSection.Children);
                        bReportE.Height = Section.TotalHeight(bReportE.Children);
                    }

                    Section theSection;
                    // Two-tab entries go into the body's first section. Any double-embedded growth
                    // is already included because heights were recomputed above.
                    if (embeddedSubsections != null && bReportE.GetFirstSection(out theSection))
                    {
                        // we handle subsections of child B section           
                        var subHeight = Section.TotalHeight(theSection.Children);
                        foreach (var subSection in embeddedSubsections)
                        {
                            AddSection(subSection, null, null, null, theSection, false, ref subHeight, ref rptHeaderSec, ref rptFooterSec, ref lastModified);
                        }
                        theSection.Height = subHeight;
                        bReportE.Height = Section.TotalHeight(bReportE.Children);
                    }
                    #endregion

                    #region subSection Body
                    // One-tab entries are stacked after the fragment's content inside its own
                    // body. For example, with a body height of 2 and subsections of 1 and 1.5,
                    // they get Tops 2 and 3 and the body grows to 4.5.
                    if (subSections != null)
                    {
                        var subHeight = bReportE.Height;
                        foreach (var section in subSections)
                        {
                            // Unlike the embedded cases, these inherit the table-of-contents flag
                            // of the parent.
                            AddSection(section, null, null, null, bReportE, includeInTableOfContents, ref subHeight, ref rptHeaderSec, ref rptFooterSec, ref lastModified);
                        }
                        bReportE.Height = subHeight;
                    }
                    #endregion

                    currentHeight += bReportE.Height;
                    // The body section takes the fragment's report name, description and exclusion
                    // flag, so each appended block is identified by its source report.
                    bReportE.Name = subFragment.ReportName;
                    bReportE.Description = subFragment.ReportDesc;
                    bReportE.ExcludeFromParentSelectionList = subFragment.ExcludeFromParentSelectionList;
                    rptBody.Add(bReportE);
                }

                // do subsection pages

                CopySectionPgHeaders(subFragment, rptHeaderSec);
                CopySectionPgFooters(subFragment, rptFooterSec);
            }
        }

        /// <summary>
        /// Moves only header children whose name, after SysString.StripNumericFromEnd, is
        /// SECTION_PAGE_HEADER. Other header children and unnamed ones are ignored. If the master
        /// has no header, a warning is printed for each match and nothing is copied.
        /// </summary>
        private static void CopySectionPgHeaders([NotNull] Report bReport, [CanBeNull] Section rptHeaderSec)
        {
            var header = bReport.GetHeader();
            if(header != null)
            {
                var children = header.Children;
                foreach (Section child in children)
                {
                    if (child != null && !string.IsNullOrEmpty(child.Name))
                    {
                        var sectionBaseName = SysString.StripNumericFromEnd(child.Name);
                        if (sectionBaseName == "SECTION_PAGE_HEADER")
                        {
                            if (rptHeaderSec != null)
                            {
                                rptHeaderSec.Add(child);
                            }
                            else
                            {
                                DisplayError(string.Format("WARNING:  {0} has a section page header to copy, but its parent doesn't have a header to copy it into!\n", bReport.ReportName));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Footer counterpart of CopySectionPgHeaders: only children whose stripped name is
        /// SECTION_PAGE_FOOTER are added to the master footer, with a warning for each match when
        /// the master has none.
        /// </summary>
        private static void CopySectionPgFooters([NotNull] Report bReport, [CanBeNull] Section rptFooterSec)
        {
            var footer = bReport.GetFooter();
            if(footer != null)
            {
                var children = footer.Children;
                foreach (Section child in children)
                {
                    if (child != null && !string.IsNullOrEmpty(child.Name))
                    {
                        var sectionBaseName = SysString.StripNumericFromEnd(child.Name);
                        if (sectionBaseName == "SECTION_PAGE_FOOTER")
                        {
                            if (rptFooterSec != null)
                            {
                                rptFooterSec.Add(child);
                            }
                            else
                            {
                                DisplayError(string.Format("WARNING:  {0} has a section page footer to copy, but its parent doesn't have a footer to copy it into!\n", bReport.ReportName));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursive count over the whole subtree: each child section named BODY adds one, and its
        /// own descendants are counted too. Non-section children are skipped, and an empty section
        /// returns 0.
        /// </summary>
        private static int CountBodies([NotNull] Section s)
        {
            var numBodies = 0;
            var children = s.Children;
            foreach (var child in children)
            {
                var cs = child as Section;
                if (cs != null)
                {
                    if (cs.Name == "BODY")
                    {
                        numBodies++;
                    }
                    numBodies += CountBodies(cs);
                }
            }
            return numBodies;
        }

        /// <summary>
        /// Returns null when the file fails to load, when there is only one table, or when the
        /// first table has no rows; each case except the empty table prints an error. Otherwise it
        /// returns a Report holding the deep-copied sections, name, description, margins,
        /// letterhead and exclusion flag.
        /// </summary>
        [CanBeNull]
        private static Report LoadDocFromPath(string path, ref XWDateTime lastModified)
        {
            Report bReport = null;

            string errorMessage = string.Empty;
            DataSet ds;

            if (!ReportTemplate.LoadDataSetFromFile(new RealFile(path), SCHEMA_FILENAME, true, ref errorMessage, out ds) || ds == null)
            {
                DisplayError(errorMessage + "\n");
                return bReport;
            }
            var numTables = ds.Tables.Count;

            if (numTables > 1)
            {
                var rows = ds.Tables[0].Rows;
                if (rows.Count < 1)
                {
                    return bReport;
                }
                var rptDocBuffer = Encoding.UTF8.GetBytes(ds.Tables[1].Rows[0][4].ToString());
                var mainDoc = new ReportDocExt(new ReportDoc());
                mainDoc.Doc.LoadFromBuffer(rptDocBuffer);
                var rptLastModified = mainDoc.Doc.GetLastModified();
                // Keeps the maximum. For example, if the master is older than a fragment, the
                // fragment's time becomes the value written into the compiled document.
                if (rptLastModified > lastModified)
                {
                    lastModified = rptLastModified;
                }

                Core.Sys.ScaledXML.Element head = mainDoc.Doc.HeadElement;
                string rptName;
                MultiLangString rptDesc;
                bReport = new Report {NodePath = ReportDocExt.GetNodePath(head)};
                mainDoc.Doc.GetNameAndDesc(out rptName, out rptDesc);

                bReport.Orientation = mainDoc.GetOrientation();
                OrientationData.orientationType = bReport.Orientation;
                mainDoc.GetSectionDeepCopy(bReport, string.Empty, false, false);

                float mainRight;
                float mainLeft;
                float mainTop;
                float mainBottom;
                // Same out-parameter order as the master load in BuildReport, so right and left
                // are mapped the same way.
                mainDoc.Doc.GetMargins(out mainRight, out mainLeft, out mainTop, out mainBottom);
                bReport.ReportName = rptName;
                bReport.ReportDesc = rptDesc;
                bReport.LeftMargin = mainLeft;
                bReport.TopMargin = mainTop;
                bReport.RightMargin = mainRight;
                bReport.BottomMargin = mainBottom;
                bReport.LetterHeadOption = mainDoc.GetLetterHead();
                bReport.ExcludeFromParentSelectionList = mainDoc.Doc.ExcludeFromParentSelectionList;
            }
            else
            {
                DisplayError("Incorrect table info when reading " + path + "\n");
            }

            return bReport;
        }

        /// <summary>
        /// Each unindented line starts a new top-level entry, and tab-indented lines attach to the
        /// most recent one. One tab adds a subsection, two tabs an embedded subsection and three
        /// tabs a double-embedded one. Every path is combined with the build file's directory, and
        /// empty lines are skipped.
        /// </summary>
        [NotNull]
        private static System.Collections.Generic.List<TopLevelSection> ReadBuildFile([NotNull] FileInfo buildFile, bool writeMsg)
        {
            var subSections = new System.Collections.Generic.List<TopLevelSection>();
            TopLevelSection currentSection = null;

            string line;
            var file = new StreamReader(buildFile.FullName);
            // Reads until Peek reports end of stream.
            while (file.Peek() >= 0)
            {
                line = file.ReadLine();
                if (!string.IsNullOrEmpty(line))
                {
                    if (line.StartsWith(THREE_TABS))
                    {
                        // Replace removes every run of the prefix anywhere in the line, not only
                        // at the start.
                        line = line.Replace(THREE_TABS, string.Empty);
                        if (currentSection != null)
                        {
                            currentSection.AddDoubleEmbeddedSubsection(Path.Combine(buildFile.DirectoryName, line));
                            continue; //  Parsed.
                        }
                        // With no top-level entry yet, the warning is printed and execution falls
                        // through. The stripped line then usually matches neither tab test below
                        // and becomes a new top-level entry.
                        if(writeMsg)
                        {
                            Console.Write(string.Format(SUBSECTION_WARNING, buildFile.FullName.Replace("txt", "xml"), line));                            
                        }
                    }
                    // Not an else-if: it is reached for lines with fewer than three tabs and for
                    // orphaned three-tab lines after stripping.
                    if (line.StartsWith(TWO_TABS))
                    {
                        line = line.Replace(TWO_TABS, string.Empty);
                        if (currentSection != null)
                        {
                            currentSection.AddEmbeddedSubsection(Path.Combine(buildFile.DirectoryName, line));
                            continue; //  Parsed.
                        }
                        if(writeMsg)
                        {
                            Console.Write(string.Format(SUBSECTION_WARNING, buildFile.FullName.Replace("txt", "xml"), line));
                        }
                    }
                    else if (line.StartsWith(TAB))
                    {
                        line = line.Replace(TAB, string.Empty);
                        if (currentSection != null)
                        {
                            currentSection.AddSubsection(Path.Combine(buildFile.DirectoryName, line));
                            continue; //  Parsed.
                        }
                        if(writeMsg)
                        {
                            Console.Write(string.Format(SUBSECTION_WARNING, buildFile.FullName.Replace("txt", "xml"), line));
                        }
                    }

                    // Reached for unindented lines and for orphaned indented ones, which are
                    // promoted to top-level as the warning says.
                    currentSection = new TopLevelSection(Path.Combine(buildFile.DirectoryName, line));
                    subSections.Add(currentSection);
                }
            }

            return subSections;
        }

        /// <summary>
        /// All errors and warnings go to standard output; unlike CompileSingleRpt's messages, they
        /// are not gated by writeMsg.
        /// </summary>
        private static void DisplayError(string s)
        {
            Console.Write(s);
        }
        #endregion
    }

    #region TopLevelSection Class
    /// <summary>
    /// One top-level build entry: its fragment path plus the three kinds of indented paths, kept in
    /// file order.
    /// </summary>
    class TopLevelSection
    {
        private string _path;
        private System.Collections.Generic.List<string> _subSectionPaths;
        private System.Collections.Generic.List<string> _embeddedSubSectionPaths;
        private System.Collections.Generic.List<string> _doubleEmbeddedSubSectionPaths;


        public TopLevelSection(string sectionPath)
        {
            _path = sectionPath;
        }

        public void AddSubsection(string subsectionPath)
        {
            SubsectionFiles.Add(subsectionPath);
        }

        public void AddEmbeddedSubsection(string embeddedSubsectionPath)
        {
            EmbeddedSubsectionFiles.Add(embeddedSubsectionPath);
        }

        public void AddDoubleEmbeddedSubsection(string doubleEmbeddedSubsectionPath)
        {
            DoubleEmbeddedSubsectionFiles.Add(doubleEmbeddedSubsectionPath);
        }

        #region Properties
        /// <summary>
        /// A null path is replaced by an empty string on first read and stored, so callers never
        /// see null.
        /// </summary>
        public string Filename
        {
            get
            {
                if (_path == null)
                {
                    _path = "";
                }
                return _path;
            }
        }

        /// <summary>
        /// Created lazily on first access, so AddSection receives a non-null, possibly empty list
        /// for every top-level entry.
        /// </summary>
        public System.Collections.Generic.List<string> SubsectionFiles
        {
            get
            {
                if (_subSectionPaths == null)
                {
                    _subSectionPaths = new System.Collections.Generic.List<string>();
                }
                return _subSectionPaths;
            }
        }

        public System.Collections.Generic.List<string> EmbeddedSubsectionFiles
        {
            get
            {
                if (_embeddedSubSectionPaths == null)
                {
                    _embeddedSubSectionPaths = new System.Collections.Generic.List<string>();
                }
                return _embeddedSubSectionPaths;
            }
        }

        public System.Collections.Generic.List<string> DoubleEmbeddedSubsectionFiles
        {
            get
            {
                if (_doubleEmbeddedSubSectionPaths == null)
                {
                    _doubleEmbeddedSubSectionPaths = new System.Collections.Generic.List<string>();
                }
                return _doubleEmbeddedSubSectionPaths;
            }
        }
        #endregion

    }               
    #endregion
}
