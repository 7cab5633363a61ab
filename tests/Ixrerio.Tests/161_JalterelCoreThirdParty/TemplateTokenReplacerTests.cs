/*
 * Tests run the template replacers and the WordBusi and ExcelBusi entry points against files in a
 * per-test temporary directory and against hand-built Office objects. Factory skips the factory's
 * constructor and plants the value dictionary by reflection. A test then picks a replacer by path
 * and calls ReplaceTokens with a Provider proxy that records WriteLog lines. WritePackage and
 * ReadPart write and read the parts of the OPC packages that the Open XML replacers open.
 * ExcelObject proxies and the W* classes let both ReplaceAllTokens methods run in-process, and the
 * tests inspect what was set or called on them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ThirdParty;
using Microsoft.Office.Interop.Word;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Filling Word/Excel templates with an estimate's token values (Jalterel.Core.ThirdParty) as
    /// Ixrerio.Busi.ThirdParty's TemplateCollectionReplacer drives it: the factory picks a replacer by
    /// the file's extension, the replacer fills the written file. Word and Excel are not here.
    /// </summary>
    public class TemplateTokenReplacerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own directory; the "N"
        /// format gives the GUID as 32 hex digits with no hyphens.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "tokrepl-" + Guid.NewGuid().ToString("N"));

        public TemplateTokenReplacerTests() { Directory.CreateDirectory(_dir); }

        /// <summary>
        /// The recursive delete also removes the templates and outputs the tests leave behind.
        /// </summary>
        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>
        /// The factory as the program has it after its constructor: the constructor computes the
        /// placeholder-to-value dictionary from a whole estimate (ProjAB), which these tests give directly.
        /// </summary>
        static TemplateTokenReplacerFactory Factory(Dictionary<string, string> values)
        {
            // GetUninitializedObject runs no constructor and no field initializers, so every field
            // stays at its default except the one set next.
            var factory = (TemplateTokenReplacerFactory)FormatterServices.GetUninitializedObject(typeof(TemplateTokenReplacerFactory));
            // The name must match the private field exactly; otherwise GetField returns null and
            // SetValue throws NullReferenceException. The dictionary object itself is stored, so
            // the factory reads the test's own instance.
            typeof(TemplateTokenReplacerFactory).GetField("_tokenReplacements", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(factory, values);
            return factory;
        }

        /// <summary>
        /// The program's IGeneralDataProvider as the replacers meet it: it keeps the log lines.
        /// </summary>
        sealed class Provider : RealProxy
        {
            /// <summary>
            /// Every WriteLog message, already formatted, in call order; the caller reaches it
            /// through Make.
            /// </summary>
            public readonly List<string> Log = new List<string>();
            /// <summary>
            /// Passing the interface type lets GetTransparentProxy return an object castable to
            /// IGeneralDataProvider, with every member call routed to Invoke.
            /// </summary>
            Provider() : base(typeof(IGeneralDataProvider)) { }

            /// <summary>
            /// The log is handed out through the out parameter because callers hold only the
            /// interface proxy, which has no Log member.
            /// </summary>
            public static IGeneralDataProvider Make(out List<string> log)
            {
                var p = new Provider();
                log = p.Log;
                return (IGeneralDataProvider)p.GetTransparentProxy();
            }

            /// <summary>
            /// Every call named WriteLog is logged, whatever the overload. A single argument is
            /// logged as it is; otherwise the first argument is used as a format string and the
            /// second as its object[] arguments. Every call then returns its type's default, so a
            /// bool method answers false, an int method 0 and a reference-typed one null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var ret = ((MethodInfo)call.MethodBase).ReturnType;
                if (call.MethodName == "WriteLog")
                    Log.Add(call.ArgCount == 1 ? (string)call.Args[0] : string.Format((string)call.Args[0], (object[])call.Args[1]));
                // void is excluded because Activator.CreateInstance cannot create an instance of
                // it.
                object result = ret.IsValueType && ret != typeof(void) ? Activator.CreateInstance(ret) : null;
                // No out arguments are returned (null, count 0); passing the call message ties the
                // reply to it.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Builds an OPC package, the zip container of .docx and .xlsx files, with one part per
        /// (uri, xml) pair. Each part gets the application/xml content type whatever its name, and
        /// FileMode.Create replaces an existing file.
        /// </summary>
        string WritePackage(string name, params (string uri, string xml)[] parts)
        {
            var path = Path.Combine(_dir, name);
            // Disposing the package writes it out and closes the file before the path is returned,
            // so a replacer can open it afterwards.
            using (var pkg = Package.Open(path, FileMode.Create))
                foreach (var (uri, xml) in parts)
                    using (var w = new StreamWriter(pkg.CreatePart(new Uri(uri, UriKind.Relative), "application/xml").GetStream()))
                        w.Write(xml);
            return path;
        }

        /// <summary>
        /// Reads one part as text, opening the package read-only so it works on templates and
        /// outputs alike; a missing part makes GetPart throw.
        /// </summary>
        static string ReadPart(string path, string uri)
        {
            using (var pkg = Package.Open(path, FileMode.Open, FileAccess.Read))
            using (var r = new StreamReader(pkg.GetPart(new Uri(uri, UriKind.Relative)).GetStream()))
                return r.ReadToEnd();
        }

        /// <summary>
        /// The extension decides the replacer, case-insensitively (LETTER.DOTM). A dot in a
        /// directory name does not count, so "v1.2/README" has no extension and, like .txt, gets no
        /// replacer.
        /// </summary>
        [Theory]
        [InlineData("letter.docx", "DocxTemplateTokenReplacer")]
        [InlineData("LETTER.DOTM", "DocxTemplateTokenReplacer")]
        [InlineData("sheet.xltx", "XlsxTemplateTokenReplacer")]
        [InlineData("old.dot", "DocXlsTemplateTokenReplacer")]
        [InlineData("old.xls", "DocXlsTemplateTokenReplacer")]
        [InlineData("notes.txt", null)]
        [InlineData("v1.2/README", null)]
        [InlineData("README", null)]
        public void Replacer_is_chosen_by_the_file_extension(string file, string replacer)
        {
            // The null-conditional turns a null replacer into a null name, matching the null rows;
            // the dictionary is empty because only the choice is checked.
            Assert.Equal(replacer, Factory(new Dictionary<string, string>()).GetTemplateReplacer(file)?.GetType().Name);
        }

        [Fact]
        public void Docx_copy_gets_the_values_in_every_part_and_the_template_stays()
        {
            // The body holds one token split over two runs ("[IXRER" and "IO_TOTAL]"), the same
            // token in lower case, an IXRERIO_ token with no value and a bracketed word without
            // the prefix.
            const string body = "<w:t>To [IXRERIO_NAME]: [IXRER</w:t></w:r><w:r><w:t>IO_TOTAL] [ixrerio_total] [IXRERIO_NOPE] [NOTE]</w:t>";
            // A .dotx template with a document part, a header part and a media part whose bytes
            // happen to spell a token.
            var template = WritePackage("t.dotx", ("/word/document.xml", body), ("/word/header1.xml", "<w:t>[IXRERIO_NAME]</w:t>"),
                ("/word/media/logo.bin", "[IXRERIO_NAME]"));
            // Output goes to a separate path so the template can be checked afterwards.
            var output = Path.Combine(_dir, "out.docx");
            // Keys carry their brackets and are upper case; the name contains & so XML escaping
            // shows.
            var values = new Dictionary<string, string> { ["[IXRERIO_NAME]"] = "Smith & Sons", ["[IXRERIO_TOTAL]"] = "1,250.00" };

            var replacer = Factory(values).GetTemplateReplacer(template);

            // ErrorMessage serves as the assertion's failure text, so a false result shows why.
            Assert.True(replacer.ReplaceTokens(Provider.Make(out _), output), replacer.ErrorMessage);
            // Expected: the split token is joined and the run markup between its pieces dropped.
            // The lower-case token is filled from the upper-case key, & is written as &amp;, the
            // unknown IXRERIO_ token becomes TokenSerializer.InvalidToken and [NOTE] stays.
            Assert.Equal("<w:t>To Smith &amp; Sons: 1,250.00 1,250.00 " + TokenSerializer.InvalidToken + " [NOTE]</w:t>", ReadPart(output, "/word/document.xml"));
            // Parts other than the main document are filled too.
            Assert.Equal("<w:t>Smith &amp; Sons</w:t>", ReadPart(output, "/word/header1.xml"));
            // The media part keeps its token text.
            Assert.Equal("[IXRERIO_NAME]", ReadPart(output, "/word/media/logo.bin"));
            // The template still holds the unfilled body, so the replacer wrote only to the output
            // copy.
            Assert.Equal(body, ReadPart(template, "/word/document.xml"));
        }

        [Fact]
        public void Xlsx_fills_the_shared_strings_and_fails_without_them()
        {
            var values = new Dictionary<string, string> { ["[IXRERIO_NAME]"] = "Ann Lee" };
            // One workbook whose shared-strings part holds a token, and one with no shared-strings
            // part at all.
            var book = WritePackage("book.xlsx", ("/xl/sharedStrings.xml", "<sst><si><t>Insured: [IXRERIO_NAME]</t></si></sst>"));
            var bare = WritePackage("bare.xlsx", ("/xl/workbook.xml", "<workbook/>"));
            var factory = Factory(values);

            // Template and output are the same path here, so the workbook is filled in place.
            Assert.True(factory.GetTemplateReplacer(book).ReplaceTokens(Provider.Make(out _), book));
            Assert.Equal("<sst><si><t>Insured: Ann Lee</t></si></sst>", ReadPart(book, "/xl/sharedStrings.xml"));

            var replacer = factory.GetTemplateReplacer(bare);
            // Without a shared-strings part the replacer returns false and sets an ErrorMessage.
            Assert.False(replacer.ReplaceTokens(Provider.Make(out _), bare));
            Assert.False(string.IsNullOrEmpty(replacer.ErrorMessage));
        }

        [Fact]
        public void Doc_through_the_factory_fails_quietly_without_Word()
        {
            var template = Path.Combine(_dir, "old.doc");
            // The .doc file holds plain text; only the copying and the failing Word start are
            // checked.
            File.WriteAllText(template, "binary word");
            var output = Path.Combine(_dir, "filled.doc");

            var replacer = Factory(new Dictionary<string, string>()).GetTemplateReplacer(template);

            Assert.False(replacer.ReplaceTokens(Provider.Make(out var log), output));
            // Unlike the .xlsx failure, this one leaves ErrorMessage null.
            Assert.Null(replacer.ErrorMessage);
            // The template was copied to the output path before Word was tried.
            Assert.Equal("binary word", File.ReadAllText(output));
            // Nothing was logged after the attempt to create the Word application.
            Assert.Equal("Creating Word Application", log.Last());
        }

        [Fact]
        public void Word_renames_a_dot_template_then_reports_Word_not_installed()
        {
            var fileName = Path.Combine(_dir, "letter.dot");
            File.WriteAllText(fileName, "x");

            // fileName goes by ref because the call may rename the file; display and logError
            // receive the two messages.
            var ok = WordBusi.CreateFinalDraftOfFile(ref fileName, true, new Dictionary<string, string>(), out var display, out var logError, Provider.Make(out _));

            Assert.False(ok);
            Assert.Equal("Word not installed", logError);
            Assert.Equal(Jalterel.Core.ResourceStrings.Data.RS.WORD_NOT_INSTALLED_NOTICE, display);
            // The .dot was renamed to .doc and the new name came back through the ref parameter;
            // the next line shows it was moved, not copied.
            Assert.Equal(Path.Combine(_dir, "letter.doc"), fileName);
            Assert.False(File.Exists(Path.Combine(_dir, "letter.dot")));
        }

        [Fact]
        public void Excel_fills_the_xlt_itself_when_its_xls_name_is_taken_then_reports_Excel_not_installed()
        {
            var fileName = Path.Combine(_dir, "sheet.xlt");
            File.WriteAllText(fileName, "template");
            // The .xls name of the template already belongs to another file.
            File.WriteAllText(Path.Combine(_dir, "sheet.xls"), "earlier");

            var ok = ExcelBusi.CreateFinalDraftOfFile(ref fileName, true, new Dictionary<string, string>(), out var display, out var logError, Provider.Make(out _));

            Assert.False(ok);
            Assert.Equal("Excel not installed", logError);
            // Since sheet.xls exists, the name stays .xlt and the earlier .xls keeps its content.
            Assert.Equal(Path.Combine(_dir, "sheet.xlt"), fileName);
            Assert.Equal("earlier", File.ReadAllText(Path.Combine(_dir, "sheet.xls")));
        }

        /// <summary>
        /// An Excel object as ExcelBusi meets it through Office's interop interfaces (named by reflection:
        /// Core.Busi, which this test project also references, declares some of the same names).
        /// </summary>
        sealed class ExcelObject : RealProxy
        {
            /// <summary>
            /// Property values keyed by name without the get_/set_ prefix. It also holds "Items", a
            /// 0-based array read by 1-based index, and "CellR,C" entries holding per-cell child
            /// proxies. Calls lists every member called, in order.
            /// </summary>
            public readonly Dictionary<string, object> Props = new Dictionary<string, object>();
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Given to cell children, so a cell is proxied as the same interface as its range.
            /// </summary>
            readonly Type _type;
            public ExcelObject(Type type) : base(type) { _type = type; }

            public object Proxy => GetTransparentProxy();

            /// <summary>
            /// A two-argument get_Item is a cell lookup, and a one-argument get_Item indexes Items
            /// from 1. Other get_X and set_X calls read and write Props["X"]. Any other method,
            /// such as AutoFit, is only recorded and returns null. Reading a property never set
            /// throws KeyNotFoundException, so each fake needs every property the code reads.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var name = call.MethodName;
                object result = null;
                Calls.Add(name);
                if (name == "get_Item" && call.ArgCount == 2)
                {
                    // For example, get_Item(1, 2) gives the key "Cell1,2".
                    var key = "Cell" + call.Args[0] + "," + call.Args[1];
                    // A cell's child is made on first access and reused, so values set on it can
                    // be read back and an untouched cell has no entry.
                    if (!Props.ContainsKey(key)) Props[key] = new ExcelObject(_type);
                    result = ((ExcelObject)Props[key]).Proxy;
                }
                else if (name == "get_Item")
                    result = ((object[])Props["Items"])[(int)call.Args[0] - 1];
                else if (name.StartsWith("get_"))
                    result = Props[name.Substring(4)];
                else if (name.StartsWith("set_"))
                    Props[name.Substring(4)] = call.Args[0];
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void Excel_replaces_tokens_cell_by_cell_and_writes_back_only_changed_sheets()
        {
            // The method is found by reflection, and the Excel interop types come from its
            // parameter's assembly, because of the name clash described above.
            var replaceAll = typeof(ExcelBusi).GetMethod("ReplaceAllTokens", BindingFlags.Public | BindingFlags.Static);
            // The second parameter is the Workbook interface; its assembly yields the Worksheet,
            // Range and Sheets types.
            var workbookType = replaceAll.GetParameters()[1].ParameterType;
            var excel = workbookType.Assembly;
            var rangeType = excel.GetType("Microsoft.Office.Interop.Excel.Range");

            // Builds a worksheet whose UsedRange has Value2 and Formula both set to the given
            // cells. Its EntireColumn is a separate range so AutoFit calls can be seen, and Cells
            // points back at the range so per-cell lookups land in its Props.
            ExcelObject Sheet(object cells, out ExcelObject range, out ExcelObject column)
            {
                column = new ExcelObject(rangeType);
                range = new ExcelObject(rangeType);
                range.Props["Value2"] = cells;
                range.Props["Formula"] = cells;
                range.Props["EntireColumn"] = column.Proxy;
                range.Props["Cells"] = range.Proxy;
                var sheet = new ExcelObject(excel.GetType("Microsoft.Office.Interop.Excel.Worksheet"));
                sheet.Props["UsedRange"] = range.Proxy;
                return sheet;
            }

            // A 2×2 array with lower bounds 1, as Excel returns for a multi-cell range; a plain
            // string serves as a single cell's value.
            var grid = (object[,])Array.CreateInstance(typeof(object), new[] { 2, 2 }, new[] { 1, 1 });
            // Only the known token should change: "[x]" has no prefix and "[IXRERIO_]" has an
            // empty name.
            grid[1, 1] = "[IXRERIO_NAME] [x] [IXRERIO_]";
            // An unknown token is expected to become its bare name, UNKNOWN, not the InvalidToken
            // the Open XML and Word paths write.
            grid[1, 2] = "[IXRERIO_UNKNOWN]";
            // Expected to become an empty string.
            grid[2, 1] = "[IXRERIO_COV_NAME_3]";
            // A number is not text, so this cell is expected never to be looked up.
            grid[2, 2] = 5.0;
            var one = Sheet("Total: [IXRERIO_TOTAL]", out var oneRange, out var oneColumn);
            var many = Sheet(grid, out var manyRange, out var manyColumn);
            var plain = Sheet("no tokens", out var plainRange, out var plainColumn);
            var sheets = new ExcelObject(excel.GetType("Microsoft.Office.Interop.Excel.Sheets"));
            sheets.Props["Count"] = 4;
            // The second item is a string rather than a Worksheet proxy; the test expects it to be
            // passed over without an error.
            sheets.Props["Items"] = new[] { one.Proxy, "a chart sheet", many.Proxy, plain.Proxy };
            var workbook = new ExcelObject(workbookType);
            workbook.Props["Worksheets"] = sheets.Proxy;
            var values = new Dictionary<string, string> { ["[IXRERIO_NAME]"] = "Ann", ["[IXRERIO_TOTAL]"] = "9.50" };
            var steps = 0;

            replaceAll.Invoke(null, new object[] { values, workbook.Proxy, (Jalterel.Core.Report.PrintProgressHandler)(s => steps++) });

            // A single-cell sheet gets its whole Value2 replaced.
            Assert.Equal("Total: 9.50", oneRange.Props["Value2"]);
            // The Formula written on a cell's child, or null when the cell was never looked up.
            object Written(string cell) => manyRange.Props.TryGetValue(cell, out var c) ? ((ExcelObject)c).Props["Formula"] : null;
            Assert.Equal(new object[] { "Ann [x] [IXRERIO_]", "UNKNOWN", "", null }, new[] { "Cell1,1", "Cell1,2", "Cell2,1", "Cell2,2" }.Select(Written));
            // The multi-cell sheet is written cell by cell through Formula, never through Value2
            // of the whole range.
            Assert.DoesNotContain("set_Value2", manyRange.Calls);
            // Each changed sheet has AutoFit called once on its columns.
            Assert.Equal(new[] { "AutoFit" }, oneColumn.Calls);
            Assert.Equal(new[] { "AutoFit" }, manyColumn.Calls);
            // A sheet without tokens gets no write and no AutoFit.
            Assert.DoesNotContain("set_Value2", plainRange.Calls);
            Assert.Empty(plainColumn.Calls);
            // Four progress steps, as many as Sheets.Count, the non-worksheet item included.
            Assert.Equal(4, steps);
        }

        // A Word document as WordBusi meets it: ranges whose Find replaces all its text as Word does.
        sealed class WRange : Range
        {
            public WRange(string text) { Text = text; }
            public string Text { get; set; }
            /// <summary>
            /// Each read builds a new WFind on this range, so Text and Replacement must be set, and
            /// Execute called, on one and the same Find object.
            /// </summary>
            public Find Find => new WFind(this);
        }

        sealed class WReplacement : Replacement
        {
            public string Text { get; set; }
            public void ClearFormatting() { }
        }

        sealed class WFind : Find
        {
            readonly WRange _range;
            public WFind(WRange range) { _range = range; }
            public string Text { get; set; }
            public Replacement Replacement { get; } = new WReplacement();
            public void ClearFormatting() { }

            /// <summary>
            /// Uses the Text and Replacement.Text properties, not the FindText and ReplaceWith
            /// arguments. It replaces every occurrence in the range at once and returns whether the
            /// text occurred.
            /// </summary>
            public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
                ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
                ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
                ref object MatchAlefHamza, ref object MatchControl)
            {
                Assert.Equal(WdReplace.wdReplaceAll, Replace);
                // Fails the test if any single replacement exceeds 255 characters, so long values
                // must arrive in pieces.
                Assert.True(Replacement.Text.Length <= 255, "Word takes at most 255 characters of replacement text");
                var found = _range.Text.Contains(Text);
                _range.Text = _range.Text.Replace(Text, Replacement.Text);
                return found;
            }
        }

        /// <summary>
        /// One list type serves as all five Word collections, so the test can fill sections,
        /// headers and footnotes with collection initializers.
        /// </summary>
        sealed class WItems : List<object>, Sections, HeadersFooters, Shapes, Comments, Footnotes { }

        /// <summary>
        /// Serves as both a header/footer and a footnote; each only needs its Range.
        /// </summary>
        sealed class WHeaderFooter : HeaderFooter, Footnote
        {
            public Range Range { get; set; }
        }

        sealed class WSection : Section
        {
            public HeadersFooters Headers { get; set; }
            public HeadersFooters Footers { get; set; }
        }

        /// <summary>
        /// A document without fields: Count is 0 and indexing throws.
        /// </summary>
        sealed class WNoFields : Fields
        {
            public int Count => 0;
            public Field this[int Index] => throw new IndexOutOfRangeException();
            public IEnumerator GetEnumerator() { yield break; }
        }

        /// <summary>
        /// Only Content, Sections and Footnotes carry data; Shapes and Comments are empty,
        /// BuiltInDocumentProperties is null, and Save and Close do nothing.
        /// </summary>
        sealed class WDocument : Document
        {
            public Range Content { get; set; }
            public Fields Fields { get; } = new WNoFields();
            public Sections Sections { get; set; }
            public Shapes Shapes { get; } = new WItems();
            public Comments Comments { get; } = new WItems();
            public Footnotes Footnotes { get; set; }
            public object BuiltInDocumentProperties => null;
            public bool Saved { get; set; }
            public void Activate() { }
            public void Save() { }
            public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
        }

        [Fact]
        public void Word_replaces_tokens_in_body_headers_and_footnotes_and_splits_long_values()
        {
            // Paragraphs end in \r as in Word text. "[IXRERIO_a b]", with a space and lower-case
            // letters, is expected to stay, and [IXRERIO_GONE] has no value.
            var body = new WRange("Dear [IXRERIO_NAME],\r[IXRERIO_NOTES]\r[IXRERIO_a b] [IXRERIO_GONE]");
            var header = new WRange("Claim of [IXRERIO_NAME]");
            var footnote = new WRange("See [IXRERIO_NAME]");
            var doc = new WDocument
            {
                Content = body,
                Sections = new WItems { new WSection { Headers = new WItems { new WHeaderFooter { Range = header } }, Footers = new WItems() } },
                Footnotes = new WItems { new WHeaderFooter { Range = footnote } },
            };
            // 40 × 18 characters = 720, beyond the 255 characters WFind allows, so the value must
            // be replaced in several steps.
            var notes = string.Concat(Enumerable.Repeat("roof and gutters\r\n", 40));
            var values = new Dictionary<string, string> { ["[IXRERIO_NAME]"] = "Ann Lee", ["[IXRERIO_NOTES]"] = notes };

            WordBusi.ReplaceAllTokens(values, doc, null, null);

            // The notes' \r\n line breaks come out as \r, and the unknown token comes out as
            // InvalidToken.
            Assert.Equal("Dear Ann Lee,\r" + notes.Replace("\r\n", "\r") + "\r[IXRERIO_a b] " + TokenSerializer.InvalidToken, body.Text);
            Assert.Equal("Claim of Ann Lee", header.Text);
            Assert.Equal("See Ann Lee", footnote.Text);
        }
    }
}
