using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using Xunit;
using RS = Ixrerio.Data.Res.RS;
using XfrStatus = Ixrerio.Busi.DataTransfer.XfrStatus;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The results window after a data transfer (089's XfrResultsView): the transfer's tracker hands the groups it ran
    /// (XfrData, one a data type, their items as the engine leaves them) to 089's TrackerUIHelper.ShowXfrResults, which
    /// makes XfrResultsModel and XfrResultsPresenter over the user's profiles before the view's OnInitialize selects
    /// the first entry of the list, whose rows the grid then shows.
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
        public void TheResultsOfAFailedSendListTheProjectAsFailed()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "xfrresults");
            // A send of a project that failed, as the engine leaves it.
            var sent = new XfrData(XfrDataType.Project, state, state, null, new ConflictActions(), null) { Action = XfrAction.Send, Items = new XfrItems() };
            sent.Items.Add(XfrDataType.Project, "00", "SMITH-ROOF", null);
            sent.Items[0].Status = XfrStatus.Fail;
            Assert.True(sent.AnyFailed);

            // As TrackerUIHelper.ShowXfrResults makes the window's presenter, and the view's OnInitialize selects the
            // first entry of its list.
            var presenter = new XfrResultsPresenter(new XfrResultsModel(state.CoreTables.ProfileMethods, "Send", new List<XfrData> { sent }));
            var entry = Assert.Single(presenter.ListBoxItems);
            Assert.True(entry.Failures);
            presenter.SelectedIndexChanged(entry);

            var row = Assert.Single(presenter.DataGridItems.Rows.Cast<DataRow>());
            Assert.Equal("SMITH-ROOF", row[RS.CODE_COLUMN]);
            Assert.Equal(XfrData.GetStatusDisplayText(XfrStatus.Fail), row[RS.DATA_XFR_FILE_SL_STATUS]);
        }
    }
}
