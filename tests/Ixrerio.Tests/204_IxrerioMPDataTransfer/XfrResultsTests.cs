using System;
using System.Collections.Generic;
using System.IO;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.MP.DataTransfer.Model;
using Xunit;
using RS = Ixrerio.Data.Res.RS;
using XfrStatus = Ixrerio.Busi.DataTransfer.XfrStatus;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The results window after a data transfer (089's XfrResultsView): the transfer's tracker hands the groups it ran
    /// (XfrData, one a data type, their items as the engine leaves them) to 089's TrackerUIHelper.ShowXfrResults, which
    /// makes XfrResultsModel and XfrResultsPresenter over the user's profiles before the view's OnInitialize selects
    /// the first entry of the list. The model makes the grid's rows under five column names that are Ixrerio.Data.Res
    /// strings; the tree ships that part's strings.resx empty (resources are not invented, see the README), so the five
    /// columns cannot be told apart and the first row is refused: in this tree the results of a transfer stop there,
    /// before the window opens.
    /// </summary>
    public class XfrResultsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "XfrResultsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void TheResultsOfASendStopWhereTheGridsColumnsWouldTakeTheirNamesFromTheMissingStrings()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "xfrresults");
            // A send of a project that failed, as the engine leaves it.
            var sent = new XfrData(XfrDataType.Project, state, state, null, new ConflictActions(), null) { Action = XfrAction.Send, Items = new XfrItems() };
            sent.Items.Add(XfrDataType.Project, "00", "SMITH-ROOF", null);
            sent.Items[0].Status = XfrStatus.Fail;
            Assert.True(sent.AnyFailed);

            // The column names the rows are written under are all the empty string here.
            Assert.All(new[] { RS.GLOBAL_PROFILE, RS.CODE_COLUMN, RS.DATA_XFR_SL_RENAMED, RS.DATA_XFR_FILE_SL_STATUS, RS.DATA_XFR_SL_DETAIL }, Assert.Empty);

            // As TrackerUIHelper.ShowXfrResults makes the window's model: its first row is refused.
            Assert.Throws<ArgumentException>(() => new XfrResultsModel(state.CoreTables.ProfileMethods, "Send", new List<XfrData> { sent }));
        }
    }
}
