using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using iTextSharp.text.pdf;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataParse;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// A project report as the program prints one: the report template stored in the product database's
    /// ReportTemplate table, Ixrerio.Rpt.DataParse's DataPrinter reading it from the program state's tables,
    /// parsing it against the estimate's ProjAB answer base, cleaning it and rendering it to a PDF.
    /// </summary>
    public class EstimateReportPdfTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EstimateReportPdfTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>
        /// EstimateBuilder's blank program state where one getter answers with the given object (the state's
        /// Xm8Tables and Translator, the tables' Core, the core tables'
        /// ReportTemplate and ReportDefinition).
        /// </summary>
        internal sealed class With : RealProxy
        {
            readonly object _blank;
            readonly string _getter;
            readonly object _value;

            With(Type type, object blank, string getter, object value) : base(type)
            {
                _blank = blank;
                _getter = getter;
                _value = value;
            }

            public static T Make<T>(T blank, string getter, object value) => (T)new With(typeof(T), blank, getter, value).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == _getter)
                    return new ReturnMessage(_value, null, 0, call.LogicalCallContext, call);
                if (call.MethodName == "ConstructICopy")
                    return new ReturnMessage(GetTransparentProxy(), null, 0, call.LogicalCallContext, call);
                return RemotingServices.GetRealProxy(_blank).Invoke(msg);
            }
        }

        /// <summary>A new SQLite product database with all tables, as IxrerioDbTablesTests makes it.</summary>
        private Xm8Tables NewDatabase()
        {
            TestRun.SetDataPathIfUnset();
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            var saved = new Core.Sys.Settings(_dataPath, false)
            {
                Driver = DriverEnum.SQLite,
                Server = databaseFolder,
                Database = "ixrerio",
                Owner = "",
                User = "",
                Password = Server.Encrypt(""),
            };
            string reason;
            Assert.True(saved.SaveToXml(out reason), reason);

            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(new SharedTables())));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            Assert.True(managers.Core.Database.Create());
            info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            var failed = new List<TableResult>();
            Assert.True(managers.CreateAllTables(failed, new List<Table>(), null, true, true),
                string.Join("; ", failed.ConvertAll(f => f.ToString())));
            info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            managers.Ixrerio.Instance = 3;
            return managers.Ixrerio;
        }

        static string Id(ABID id) => ((int)id).ToString();

        /// <summary>
        /// The smallest estimate report: one line per line item of each room (its description and total) and
        /// the estimate's line item total. The paths are in the program's own numbering, as its templates and
        /// DataCleaner's (112,85)(2031) write them: (112,GROUPING)(GROUPING,?) walks the groups from the root
        /// group, (ITEM) the items of a group; (112,ITEM) answers about the item found by the enclosing
        /// section, (112,ESTIMATE)(REPORT_TOTALS) about the estimate's report totals. A line's total is its
        /// activities' RCV (ACT_ACCUM, value type RCV), of which the question asks the material piece:
        /// ProjAB's end filter names no question for the whole extended price (Total), and these lines are
        /// priced with material only.
        /// </summary>
        static string Template()
        {
            string groups = "(112," + Id(ABID.GROUPING) + ")";
            string group = "(" + Id(ABID.GROUPING) + ",?)";
            string item = "(112," + Id(ABID.ITEM) + ")(" + Id(ABID.ITEM) + ",?)";
            return
                "<TEMPLATE Name=\"EST_LINES\">" +
                  "<S Name=\"BODY\" Width=\"7.5|10\" Height=\"0.2\">" +
                    "<S Name=\"ROOT\" Iterative=\"1\" Width=\"7.5|10\" Height=\"0.2\" DataPath=\"" + groups + "(" + Id(ABID.GROUPING) + ")\">" +
                      "<S Name=\"ROOMS\" Iterative=\"1\" Width=\"7.5|10\" Height=\"0.2\" DataPath=\"" + groups + group + "(" + Id(ABID.GROUPING) + ")\">" +
                        "<S Name=\"LINES\" Iterative=\"1\" Width=\"7.5|10\" Height=\"0.2\" DataPath=\"" + groups + group + group + "(" + Id(ABID.ITEM) + ")\">" +
                          "<T Name=\"DESC\" Type=\"TEXT\" Iterative=\"1\" Left=\"0.5\" Top=\"0\" Width=\"4|6\" Height=\"0.2\" DataPath=\"" + item + "(" + Id(ABID.PREFIXED_DESC) + ")\"/>" +
                          "<T Name=\"TOTAL\" Type=\"NUMERIC\" Iterative=\"1\" Left=\"5\" Top=\"0\" Width=\"2|3\" Height=\"0.2\" Decimal=\"2\" DataPath=\"" + item +
                            "(" + Id(ABID.ACT_ACCUM) + ",*)(" + Id(ABID.VAL_TYPE) + "," + Id(ABID.RCV) + ")(" + Id(ABID.MATERIAL) + ")\"/>" +
                        "</S>" +
                      "</S>" +
                    "</S>" +
                    "<S Name=\"TOTALS\" Width=\"7.5|10\" Height=\"0.2\">" +
                      "<T Name=\"LINE_ITEM_TOTAL\" Type=\"NUMERIC\" Left=\"5\" Top=\"0\" Width=\"2|3\" Height=\"0.2\" Decimal=\"2\" DataPath=\"(112," + Id(ABID.ESTIMATE) + ")(" + Id(ABID.REPORT_TOTALS) + ",0)(" + Id(ABID.ITEM_TOTAL) + ")\"/>" +
                    "</S>" +
                  "</S>" +
                "</TEMPLATE>";
        }

        /// <summary>Appends a line of the quantity and unit (material) price to the room, as an import does.</summary>
        internal static void Line(EstData est, int roomID, int coverageID, string cat, string desc, double qty, double unitPrice)
        {
            var line = TransferItemDoc.Create();
            line.Cat = cat;
            line.Sel = "1";
            line.Act = "+";
            line.Unit = "SF";
            line.Desc = desc;
            line.Calc = qty.ToString(System.Globalization.CultureInfo.InvariantCulture);
            line.Qty = qty;
            line.KnownCoverageID = coverageID;
            line.FindActivityCreateIfNeeded("+").MatNCS = unitPrice;
            Assert.True(est.LIN_AppendItem(roomID, est.NextAvailLinID, line, 0, LinInsertSource.Standard, true));
        }

        /// <summary>
        /// A template document as the document column holds it: a zip with one entry named after the table and
        /// column. The table's own writer (ReportTemplateDoc.Add, through CompressDoc) deflates it with the
        /// licensed compression library, which refuses here; an entry stored without compression is read back
        /// by the table without that library.
        /// </summary>
        static byte[] StoredZip(ReportTemplateDoc docs, string xml)
        {
            Core.Db.Database.Column column = docs.Layout.Columns[ReportTemplateDoc.colDoc];
            string entry = docs.GetName(NameStyleEnum.Database) + "." + column.GetName(NameStyleEnum.Database) + column.ExportExtension;
            var bytes = new MemoryStream();
            using (var zip = new System.IO.Compression.ZipArchive(bytes, System.IO.Compression.ZipArchiveMode.Create, true))
            using (Stream stream = zip.CreateEntry(entry, System.IO.Compression.CompressionLevel.NoCompression).Open())
            {
                byte[] data = Encoding.UTF8.GetBytes(xml);
                stream.Write(data, 0, data.Length);
            }
            return bytes.ToArray();
        }

        /// <summary>The text drawn on the PDF's pages (the strings of its content streams).</summary>
        static string PdfText(string file)
        {
            var reader = new PdfReader(file);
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
        public void AProjectReportPrintsEachLineWithItsTotalAndTheEstimatesTotalToAPdf()
        {
            EstimateBuilder.UseLocalCachesAndNoSketches();
            Xm8Tables tables = NewDatabase();
            // The template's document row, zipped as the table keeps it; then its link row through the table.
            var core = (CoreTables)tables.Core;
            ReportTemplateDoc docs = core.ReportTemplateDocTable;
            Assert.True(docs.Insert(new[]
            {
                new ColumnValue(docs.BaseInstanceColumn, core.BaseInstance),
                new ColumnValue(ReportTemplateDoc.colName, "EST_LINES"),
                new ColumnValue(ReportTemplateDoc.colType, new TemplateType().TemplateTypeList.GetDbValue(TemplateTypeEnum.Estimate)),
                new ColumnValue(ReportTemplateDoc.colPermanent, false),
                new ColumnValue(ReportTemplateDoc.colDesc, "Lines"),
                new ColumnValue(ReportTemplateDoc.colDoc, StoredZip(docs, Template())),
            }));
            string reason = null;
            Assert.True(core.ReportTemplate.UpdateOrAdd(new ReportTemplateRec { DocRec = null, Name = "EST_LINES" }, ref reason), reason);

            IXm8State blank = EstimateBuilder.State();
            ICoreTables coreTables = With.Make(With.Make(blank.Xm8Tables.Core, "get_ReportTemplate", tables.Core.ReportTemplate),
                "get_ReportDefinition", tables.Core.ReportDefinition);
            IXm8State state = With.Make(blank, "get_Xm8Tables", With.Make(blank.Xm8Tables, "get_Core", coreTables));
            // The translator the program's state always holds (it translates nothing until a culture's tables are loaded).
            state = With.Make(state, "get_Translator", new Ixrerio.Interface.ITables.Translator(state));
            // An estimate with one coverage and a room of two lines, as ProjAccumTests makes it.
            EstData est = EstData.CreateNewEst("XX", "SMITH", null, state);
            est.Info.ProjectGUID = Guid.NewGuid().ToString();
            int coverage = est.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = est.NextAvailGrpID };
            Assert.True(est.AddNewGroup(est.RootGroup, null, room));
            Line(est, room.ID, coverage, "DRY", "Hang drywall", 100, 2.50);     // 250.00
            Line(est, room.ID, coverage, "PNT", "Paint the walls", 48, 1.25);   //  60.00

            var projAB = new Ixrerio.Rpt.ProjAB.ProjAB(est, ProjAmountsIgnore.IgnoreNone);
            ParseTemplate.SetUpProjAB(ref projAB, true, true, true, true, false, false);
            string pdf = Path.Combine(_dataPath, "report.pdf");
            var printer = new DataPrinter(est, PrintFormat.PDF, "EST_LINES", pdf);
            Assert.True(printer.RunPrintEngine(true, projAB, "en-US"));

            Assert.False(printer.IsPagesRenderedEmpty);
            string text = PdfText(pdf);
            Assert.Contains("Hang drywall", text);
            Assert.Contains("Paint the walls", text);
            Assert.Contains("250.00", text);
            Assert.Contains("60.00", text);
            Assert.Contains("310.00", text);
        }
    }
}
