/*
 * Runs ReportCompiler.Compile end to end in a temporary folder. The helpers write a shared DataSet
 * schema and one template data file per template, and a text build list names the fragment files
 * in order. After compiling, the master's data file is read back into a DataSet, and its template
 * XML is queried with XPath. The finally block deletes the folder whether the test passes or
 * fails.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// ReportCompiler.Compile rebuilding a master report template from the fragments its build list
    /// names: the fragment bodies are stacked into the master's BODY and the master data file is
    /// written back in place.
    /// </summary>
    public class CompileTests
    {
        /// <summary>
        /// File name of the DataSet schema written into the test folder next to the templates.
        /// </summary>
        const string SCHEMA = "rpttmps_rpttmpdocs_schema.xml";

        /// <summary>
        /// Two tables: rpttmps with one id column, and rpttmpdocs with five generic columns c0 to
        /// c4. The test reads the template id from column 2 and the template XML from column 4.
        /// </summary>
        static DataSet NewDataSet()
        {
            var ds = new DataSet("rpttmps");
            ds.Tables.Add("rpttmps").Columns.Add("id");
            var docs = ds.Tables.Add("rpttmpdocs");
            for (int i = 0; i < 5; i++)
                docs.Columns.Add("c" + i);
            return ds;
        }

        static void WriteTemplate(string dir, string file, string name, float bodyChildHeight)
        {
            var body = new Section { Name = "BODY" };
            // A zero height leaves BODY empty, as for the master. A fragment gets one ROOMS
            // section of the given height.
            if (bodyChildHeight > 0)
                body.Add(new Section { Name = "ROOMS", Height = bodyChildHeight });
            var rpt = new Report();
            rpt.Add(body);
            var ext = new ReportDocExt(new ReportDoc());
            // Creates the template document under the given name, with 0.5 margins, portrait
            // orientation and a plain letterhead.
            ext.CreateTemplateDoc(name, name, false, false, false, 0.5f, 0.5f, 0.5f, 0.5f,
                PaperOrientation.Portrait, LetterHeadEnum.Plain, 1, XWDateTime.MinValue);
            ext.LoadTemplateDoc(rpt.CopyReport());
            byte[] buf;
            ext.Doc.Write(out buf, false, true);

            var ds = NewDataSet();
            ds.Tables[0].Rows.Add(name);
            // Columns c0 to c4 get two zero fields, the id "<name>-id", a filler value, and the
            // serialized template decoded as UTF-8 text.
            ds.Tables[1].Rows.Add("0", "0", name + "-id", "x", Encoding.UTF8.GetString(buf));
            ds.WriteXml(Path.Combine(dir, file));
        }

        [Fact]
        public void BuildListStacksFragmentBodiesIntoTheMaster()
        {
            var dir = Path.Combine(Path.GetTempPath(), "rptcomp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                NewDataSet().WriteXmlSchema(Path.Combine(dir, SCHEMA));
                WriteTemplate(dir, "E1.xml", "Master", 0);
                WriteTemplate(dir, "F1.xml", "Frag1", 2f);
                WriteTemplate(dir, "F2.xml", "Frag2", 1.5f);
                // One fragment file per line, in build order. The master the test reads later,
                // E1.xml, shares the list's base name.
                File.WriteAllText(Path.Combine(dir, "E1.txt"), "F1.xml\nF2.xml\n");

                var ok = new ReportCompiler.Compile(dir).CompileSingleRpt(new FileInfo(Path.Combine(dir, "E1.txt")), true);

                Assert.True(ok);
                var ds = NewDataSet();
                ds.ReadXml(Path.Combine(dir, "E1.xml"));
                // The master keeps its own id, so its row is rewritten rather than replaced by a
                // fragment's row.
                Assert.Equal("Master-id", ds.Tables["rpttmpdocs"].Rows[0][2]);
                var doc = new System.Xml.XmlDocument();
                doc.LoadXml(ds.Tables["rpttmpdocs"].Rows[0][4].ToString());
                // The fragments become the direct children of the master's BODY, in list order,
                // each under its own template name.
                var parts = doc.SelectNodes("/TEMPLATE[@Name='Master']/S[@Name='BODY']/S");
                Assert.Equal(2, parts.Count);
                Assert.Equal("Frag1", parts[0].Attributes["Name"].Value);
                Assert.Equal("Frag2", parts[1].Attributes["Name"].Value);
                // Frag2's ROOMS section is carried along inside it.
                Assert.NotNull(parts[1].SelectSingleNode("S[@Name='ROOMS']"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
