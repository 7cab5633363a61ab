using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Data;
using Core.Rpt.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Reporting;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The report designer (029 Ixrerio.UI.Reporting) as FrmMain joins it: the editor that reads a template's body
    /// into its grid, the grid's logical section tool, the property panel's custom tab built from a token's data path,
    /// and a label drawn by the grid.
    /// </summary>
    public class ReportingMendsTests : IDisposable
    {
        const string BODY_PATH = "/TEMPLATE[@Name=\"Estimate\"]/S[@Name=\"BODY\"]";

        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ReportingMendsTests-" + Guid.NewGuid().ToString("N"));
        private readonly bool _silent = ApplicationData.Silent;

        public ReportingMendsTests()
        {
            // Message boxes answer with their default button instead of waiting for a user.
            ApplicationData.Silent = true;
        }

        public void Dispose()
        {
            ApplicationData.Silent = _silent;
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            return ProductDatabase.State(_dataPath, "reportingmends");
        }

        /// <summary>The estimate definition with its body, as the palette loads it for the editor.</summary>
        private static ReportDocExt Definition()
        {
            var doc = new ReportDoc();
            Assert.True(doc.ReadFromString("<TEMPLATE Name=\"Estimate\"><S Name=\"BODY\"/></TEMPLATE>"));
            return new ReportDocExt(doc) { DefinitionDocType = DefinitionTypeEnum.Estimate };
        }

        private static LabelToken Label(string name, string text, float top)
        {
            var label = new LabelToken { Name = name, Top = top, Left = 0.5f, Width = 2f, Height = 0.2f };
            label.SetText("en-US", text);
            return label;
        }

        private static IEnumerable<string> AllNames(Section section)
        {
            foreach (TokenBase child in section.Children)
            {
                yield return child.Name;
                var sub = child as Section;
                if (sub != null)
                    foreach (string name in AllNames(sub))
                        yield return name;
            }
        }

        [Fact]
        public void OpeningATemplateShowsAndKeepsItsBodyTokens()
        {
            Xm8State state = NewState();
            // FrmMain hosts the editor in its dock panel; the grid looks four parents up for the main form.
            using (var form = new Form())
            {
                var host = new Panel { Size = new Size(800, 600) };
                form.Controls.Add(host);
                var editor = new FrmReportEditor { Size = new Size(800, 600) };
                host.Controls.Add(editor);
                editor.Initialize(state);
                editor.SetDefinitionDoc(Definition());

                var body = new Section { Name = "BODY", NodePath = BODY_PATH, Width = 7.5f, Height = 2f };
                body.Add(Label("TITLE", "Estimate summary", 0.25f));
                body.Add(Label("FOOT", "Thank you", 1f));
                editor.ReadReport(body);

                // The template's own body keeps its tokens, and the editor shows them.
                Assert.Equal(2, body.Children.Count);
                List<string> shown = AllNames(editor.GetReport()).ToList();
                Assert.Contains("TITLE", shown);
                Assert.Contains("FOOT", shown);
            }
        }

        /// <summary>The property panel on a form, as FrmMain docks it, over the test definition.</summary>
        private FrmProperty NewPropertyPanel(Form form)
        {
            var property = new FrmProperty();
            form.Controls.Add(property);
            property.Initialize(form, NewState());
            property.SetDefinitionDoc(Definition());
            return property;
        }

        [Fact]
        public void CustomTabListsEachParameterOfADataPathMixingBareAndDefaultedIds()
        {
            using (var form = new Form())
            {
                FrmProperty property = NewPropertyPanel(form);

                // "[12]" has no default; "[13,5]" defaults to 5.
                var token = new TextToken { Name = "AMOUNT", Customizable = true, DataPath = "ROOM[12].TOTAL[13,5]", Width = 2f, Height = 0.2f };
                var exception = Record.Exception(() => property.SetSelectedObjects(new List<TokenBase> { token }));
                Assert.Null(exception);

                var tabs = (TabControl)property.Controls.Find("_tabControl", true)[0];
                Assert.Equal("_tabCustom", tabs.TabPages[FrmProperty.VALUATION_TAB].Name);
                var grid = (DevExpress.XtraGrid.GridControl)property.Controls.Find("_propertyGrid2", true)[0];
                var rows = ((DataView)grid.DataSource).Cast<DataRowView>().Select(r => (string)r["col2"]).ToList();
                Assert.Equal(2, rows.Count);
                Assert.Contains("5", rows);
            }
        }

        [Fact]
        public void CustomTabStaysThirdAfterAMultipleSelection()
        {
            using (var form = new Form())
            {
                FrmProperty property = NewPropertyPanel(form);

                var token = new TextToken { Name = "AMOUNT", Customizable = true, DataPath = "TOTAL[13,5]", Width = 2f, Height = 0.2f };
                var other = new TextToken { Name = "NOTE", Width = 2f, Height = 0.2f };
                property.SetSelectedObjects(new List<TokenBase> { token });
                property.SetSelectedObjects(new List<TokenBase> { token, other });
                property.SetSelectedObjects(new List<TokenBase> { token });

                // The panel reads its pages by fixed index: properties, advanced, custom.
                var tabs = (TabControl)property.Controls.Find("_tabControl", true)[0];
                Assert.Equal(3, tabs.TabPages.Count);
                Assert.Equal("_tabCustom", tabs.TabPages[FrmProperty.VALUATION_TAB].Name);
            }
        }

        [Fact]
        public void ALabelForcedToUpperCaseIsDrawnInUpperCase()
        {
            Xm8State state = NewState();
            var label = Label("TITLE", "Estimate summary", 0f);
            label.ForceUpperCase = true;
            var gui = new GUILabelToken(state, 0f, 0f, 200f, 20f) { MyToken = label };

            using (var bitmap = new Bitmap(300, 100))
            using (var g = Graphics.FromImage(bitmap))
            {
                gui.Draw(g);
            }

            Assert.Equal("ESTIMATE SUMMARY", label.CurrentValue);
        }

        /// <summary>The grid as the editor hosts it, with the mouse clicks a user makes on it.</summary>
        internal class ClickedGrid : XWGrid
        {
            public void Click(int x, int y)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }
        }

        [Fact]
        public void EndingALogicalSectionBelowAllSectionsIsRefusedWithoutACrash()
        {
            Xm8State state = NewState();
            using (var form = new Form())
            {
                // The grid sits in the editor's panel, inside the editor, inside FrmMain's dock panel.
                Control parent = form;
                for (int i = 0; i < 3; i++)
                {
                    var panel = new Panel { Size = new Size(800, 600) };
                    parent.Controls.Add(panel);
                    parent = panel;
                }
                var grid = new ClickedGrid { Size = new Size(720, 100) };
                parent.Controls.Add(grid);
                grid.Initialize(state);
                grid.SetDefinitionDoc(Definition());
                var body = new Section { Name = "BODY", NodePath = BODY_PATH, Width = 7.5f, Height = 1f };
                body.Add(Label("TITLE", "Estimate summary", 0.25f));
                grid.ReadReport(body);
                // The grid is kept taller than its sections, which leaves an empty strip below them.
                grid.Height = 300;

                // The logical section tool, then its first click in the body and its second in the empty strip.
                grid.CreateCtrlObject(new Token());
                grid.CreatingLogicalSection = true;
                grid.Click(400, 60);
                var exception = Record.Exception(() => grid.Click(400, 250));

                Assert.Null(exception);
                Assert.DoesNotContain(AllNames(grid.GetReport()), n => n.StartsWith("LOGICAL_SECTION"));
            }
        }
    }
}
