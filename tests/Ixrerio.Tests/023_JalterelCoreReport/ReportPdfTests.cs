/*
 * Tests report output helpers. These fill a PDF form from mapping XML and flatten it, append every
 * page of a file, and turn check box text into 1 or 0. They render StringTemplate templates with
 * arithmetic and comparison helpers, match profile codes against a filter list, wrap coded text in
 * a very narrow box, and format dates by DateFormat. The PDFs are built with iTextSharp in memory
 * or in one temp file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Antlr4.StringTemplate;
using Core.Sys;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Jalterel.Core.Report.HyperForms;
using Jalterel.Core.Report.PDFMapping;
using Jalterel.Core.Report.Print;
using Xunit;
using PageSize = iTextSharp.text.PageSize;

namespace Ixrerio.Tests
{
    public class ReportPdfTests
    {
        // A one-page PDF form with a text field "Name" and a check box "Agree".
        private static byte[] MakeForm()
        {
            using (var ms = new MemoryStream())
            {
                var doc = new Document(PageSize.Letter);
                var writer = PdfWriter.GetInstance(doc, ms);
                doc.Open();
                doc.Add(new Paragraph("Claim form"));
                var name = new TextField(writer, new Rectangle(72, 600, 372, 630), "Name");
                writer.AddAnnotation(name.GetTextField());
                var agree = new RadioCheckField(writer, new Rectangle(72, 550, 92, 570), "Agree", "Yes");
                writer.AddAnnotation(agree.CheckField);
                doc.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Joins the decoded bytes of every stream object as Windows-1252 text, so a test can find
        /// text drawn anywhere in the file. Object numbers start at 1.
        /// </summary>
        private static string AllStreamText(PdfReader reader)
        {
            var sb = new StringBuilder();
            for (int i = 1; i < reader.XrefSize; i++)
            {
                var stream = PdfReader.GetPdfObject(reader.GetPdfObject(i)) as PrStream;
                if (stream != null)
                    sb.Append(Encoding.GetEncoding(1252).GetString(PdfReader.GetStreamBytes(stream)));
            }
            return sb.ToString();
        }

        [Fact]
        public void FillsAPdfFormFromTheMappingAndFlattensIt()
        {
            const string xml = "<MAPPING><FORM name=\"claim.pdf\" number=\"1\">" +
                               "<FIELD name=\"Name\">Jane Roe</FIELD><FIELD name=\"Agree\">true</FIELD></FORM></MAPPING>";
            var mapping = new PDFMappingXml(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            var form = Assert.Single(mapping.Forms);
            Assert.Equal("claim.pdf", form.Name);
            Assert.Equal("Jane Roe", form.FieldValues["Name"]);

            var output = new MemoryStream();
            // FillFromMapping takes the field-name-to-value map. Afterwards the output has no form
            // fields left, yet the name still appears in the stream text, which shows the values
            // were flattened into the content.
            new PdfStamper(new PdfReader(MakeForm()), output).FillFromMapping(form.FieldValues);

            var filled = new PdfReader(output.ToArray());
            Assert.Equal(1, filled.NumberOfPages);
            Assert.Empty(filled.AcroFields.Fields);
            Assert.Contains("Jane Roe", AllStreamText(filled));
        }

        [Fact]
        public void AddDocumentAppendsEveryPageOfAFile()
        {
            string file = Path.GetTempFileName();
            try
            {
                var source = new Document(PageSize.A4);
                // Close below finishes the two-page A4 file, which AddDocument then reads by its
                // path.
                PdfWriter.GetInstance(source, new FileStream(file, FileMode.Create));
                source.Open();
                source.Add(new Paragraph("one"));
                source.NewPage();
                source.Add(new Paragraph("two"));
                source.Close();

                var output = new MemoryStream();
                var merged = new Document();
                var writer = PdfWriter.GetInstance(merged, output);
                merged.Open();
                // Two pages in the output shows that every page was appended, not only the first.
                writer.AddDocument(file, merged);
                merged.Close();

                var reader = new PdfReader(output.ToArray());
                Assert.Equal(2, reader.NumberOfPages);
                Assert.Equal(PageSize.A4.Height, reader.GetPageSize(2).Height);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Per these cases: null and unknown words give 0, and text is trimmed. True and false give
        /// 1 and 0 in any case. A positive number gives 1, a negative one 0.
        /// </summary>
        [Theory]
        [InlineData(null, "0")]
        [InlineData(" 1 ", "1")]
        [InlineData("True", "1")]
        [InlineData("false", "0")]
        [InlineData("2.5", "1")]
        [InlineData("-3", "0")]
        [InlineData("maybe", "0")]
        public void CheckBoxValuesBecomeOneOrZero(string value, string expected)
        {
            Assert.Equal(expected, ItextsharpExtentions.ConvertToBoolString(value));
        }

        [Fact]
        public void TemplateRendersAddedValuesAndIgnoresUnknownNames()
        {
            var report = new StringTemplateReportTemplate(new Template("Dear $name$,", '$', '$'));
            report.AddToTemplate("name", "Jane");
            report.AddToTemplate("nosuch", 1);
            using (var reader = new StreamReader(report.RenderToStream()))
                Assert.Equal("Dear Jane,", reader.ReadToEnd());

            using (var reader = new StreamReader(new StringTemplateReportTemplate(null).RenderToStream()))
                Assert.Equal("This is a null template", reader.ReadToEnd());
        }

        [Theory]
        [InlineData("$v.plus2$", 5, "7")]
        [InlineData("$v.times3$", 5, "15")]
        [InlineData("$v.divide2$", 5, "2")]
        [InlineData("$v.ToBooleanInt$", 0, "0")]
        [InlineData("$Add(v,v)$", 5, "10")]
        public void MappingAdaptorAddsArithmeticToNumbers(string text, int value, string expected)
        {
            // AddPlusFunc registers helpers reached as properties of a number. plus2 adds 2,
            // times3 multiplies by 3, and divide2 drops the fraction, so 5 gives 2. ToBooleanInt
            // maps 0 to 0, and Add sums its two arguments.
            var template = new Template(text, '$', '$');
            ConvertableEqualAdaptor.AddPlusFunc(template, new Xm8CurrentCultureInfo());
            template.Add("v", value);
            Assert.Equal(expected, template.Render());
        }

        [Theory]
        [InlineData("$checkBoxIfEqual(v,w)$", 5, 5, "1")]
        [InlineData("$checkBoxIfEqual(v,w)$", 5, 6, "0")]
        [InlineData("$checkBoxIfNotEqual(v,w)$", 5, 6, "1")]
        [InlineData("$checkBoxIfNotEqual(v,w)$", 5, 5, "0")]
        public void MappingCheckBoxHelpersCompareTwoValues(string text, int v, int w, string expected)
        {
            // The helpers render 1 or 0 from comparing their two arguments, and the Not form
            // inverts the result.
            var template = new Template(text, '$', '$');
            ConvertableEqualAdaptor.AddConvertableEqualAdaptor(template, new Xm8CurrentCultureInfo());
            template.Add("v", v);
            template.Add("w", w);
            Assert.Equal(expected, template.Render());
        }

        [Fact]
        public void MappingCheckBoxHelperCountsANumberAndTextAsUnequal()
        {
            var template = new Template("$checkBoxIfEqual(v,w)$", '$', '$');
            ConvertableEqualAdaptor.AddConvertableEqualAdaptor(template, new Xm8CurrentCultureInfo());
            // The int 5 and the string "5" are counted as unequal, rather than compared by their
            // text.
            template.Add("v", 5);
            template.Add("w", "5");
            Assert.Equal("0", template.Render());
        }

        [Theory]
        [InlineData("C", "CTX,CTV", false)]
        [InlineData("CTX", "C,CTX", true)]
        [InlineData("C", "!CTX,!R", true)]
        [InlineData("R", "!CTX,!R", false)]
        public void ProfileFilterMatchesWholeCodesOnly(string code, string filter, bool included)
        {
            // The filter is comma-separated. A plain entry includes a code only when it matches
            // the whole entry, so C does not match CTX or CTV. An entry prefixed with ! excludes
            // that code, so C passes !CTX,!R but R does not.
            Assert.Equal(included, ProfileType.IsProfileIncluded(code, filter));
        }

        [Fact]
        public void CodedTextInABoxNarrowerThanOneCharacterStillWraps()
        {
            // The wrap runs on a task with a 20-second wait, so a box narrower than one character
            // fails the test instead of hanging it. The call must still return at least one line.
            var token = new TextToken(new OrientationData()) { Left = 0, Top = 0, Width = 0.01f, Height = 1, UseCodes = true, CurrentValue = "ab" };
            var run = System.Threading.Tasks.Task.Run(() => PrintHelper.GetCodedTokenWrapInfo(token, PrintFormat.PDF));
            Assert.True(run.Wait(TimeSpan.FromSeconds(20)));
            Assert.NotEmpty(run.Result);
        }

        [Theory]
        [InlineData(DateFormat.DD, "05")]
        [InlineData(DateFormat.DD_MM_YY_SLASH_SEPERATED, "05/03/24")]
        [InlineData(DateFormat.MM_DD_YYYY_SLASH_SEPERATED, "03/05/2024")]
        [InlineData(DateFormat.TEXT_MONTH_COMMA_YYYY, "March, 2024")]
        [InlineData(DateFormat.TEXT_MONTH_DD_YYYY, "March 05, 2024")]
        [InlineData(DateFormat.ShortDateFormat, "3/5/2024")]
        public void DatesPrintInTheTokensFormat(DateFormat format, string expected)
        {
            // The culture is set to en-US so the expected strings do not depend on the machine.
            // The finally block restores it for other tests.
            var saved = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal(expected, PrintHelper.GetDateString(new DateTime(2024, 3, 5), format, "en-US"));
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Fact]
        public void ADayMonthTwoDigitYearTemplateFormatLoadsAsItself()
        {
            // The same name must load as the matching enum value in both DateFormat types, the one
            // used here and the one in Core.Rpt.Data.
            Assert.Equal(DateFormat.DD_MM_YY_SLASH_SEPERATED, ReportDocExt.GetDateFormat("DD_MM_YY_SLASH_SEPERATED", "en-US"));
            Assert.Equal(global::Core.Rpt.Data.DateFormat.DD_MM_YY_SLASH_SEPERATED, global::Core.Rpt.Data.ReportDocExt.GetDateFormat("DD_MM_YY_SLASH_SEPERATED", "en-US"));
        }
    }
}
