using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XV.UI;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The XV writer's WinForms parts (074 XV.UI) as its pages join them: the writer child tool strip
    /// and the below-grade use list of the commercial structure section.
    /// </summary>
    public class XVUIMendsTests
    {
        [Fact]
        public void CheckingParametersKeepsTheToolStripFontUsable()
        {
            using (var tools = new WriterChildToolControl())
            {
                tools.Initialize(true);
                ToolStrip strip = tools.Controls.OfType<ToolStrip>().Single();
                Font shared = strip.Font;

                // The writer checks Parameters the first time its parameters page is shown.
                Assert.True(tools.CheckParametersItem());

                // Parameters had no font of its own, so it painted with the tool strip's; the strip
                // and its other items still paint with that font.
                Assert.True(shared.GetHeight() > 0);
            }
        }

        [Fact]
        public void ClearingBelowGradeUsesResetsTheTotal()
        {
            var tags = new List<string> { "AVG" };
            var descs = new List<string> { "Average" };
            using (var uses = new BelowGradeUse())
            {
                uses.AddItem("Office", "OFF", 60, tags, descs, 0);
                uses.AddItem("Storage", "STO", 40, tags, descs, 0);
                Assert.Equal(100, uses.Total);

                // The commercial structure section reloads its rows: clear, then add the uses again.
                uses.Clear();
                uses.AddItem("Retail", "RET", 0, tags, descs, 0);
                uses.AddItem("Storage", "STO", 0, tags, descs, 0);

                Assert.Equal(0, uses.Total);
            }
        }
    }
}
