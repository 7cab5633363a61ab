using System;
using System.Collections.Generic;
using System.IO;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Export of a project through the data transfer view model layer (Ixrerio.MP.DataTransfer): the
    /// DataTransferManager the configuration view model hands the chosen items to, sending to a folder, which runs
    /// through the folder engine and the XfrEngineViewModel it sets up, from a project stored in the SQLite product
    /// database (set up as the Ixrerio.Db.Tables tests do). The project's document is saved compressed, which the
    /// Xceed licence check refuses here (see the README and 078's DataTransferTests), so the estimate table holds the
    /// project's record but no document and nothing can be written to the folder.
    /// </summary>
    public class DataTransferViewModelTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "DataTransferViewModelTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>New SQLite product database with every table of the managers created.</summary>
        private Xm8TableManagers NewDatabase()
        {
            var managers = ProductDatabase.Create(_dataPath, "ixrerio");
            TableManager.ConnectFailureEnum failure;
            string info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            return managers;
        }

        [Fact]
        public void SendingAProjectToAFolderReportsItFailedAndWritesNoFile()
        {
            Xm8Tables tables = NewDatabase().Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            var state = new Xm8State(tables);
            EstData project = EstData.CreateNewEst("00", "SMITH-ROOF", null, state);
            // The project's compressed save is refused by the licence check (which stays in force), so the table
            // keeps its record and no document.
            Exception refused = Record.Exception(() => project.Save(out byte[] _, true));
            Assert.IsType<System.ComponentModel.LicenseException>(refused is TypeInitializationException ? refused.InnerException : refused);
            Assert.True(tables.EstimateTable.Add(state, project));

            string folder = Path.Combine(_dataPath, "export");
            Directory.CreateDirectory(folder);
            var manager = new DataTransferManager(state);
            XfrEngineViewModel engine = null;
            manager.SetupEngineViewLogic += e => engine = e;
            List<XfrData> finished = null;
            manager.DoTransfer(0, new[] { new XfrItem(XfrDataType.Project, "00", "SMITH-ROOF", null) },
                XfrAction.Send, XfrDestinationType.Folder, folder, null, results => finished = new List<XfrData>(results));

            // The folder send ran the project through the engine the view model layer sets up, to the end. With no
            // document to send, the results handler gets the project's group with the item reported failed, and
            // the folder stays empty.
            Assert.NotNull(engine);
            XfrData sent = Assert.Single(finished);
            Assert.Equal(Ixrerio.Busi.DataTransfer.XfrStatus.Fail, sent.Items[0].Status);
            Assert.Null(sent.Items[0].Doc);
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void ANetworkSendThatCannotStageItsFilesReportsTheItemsFailed()
        {
            Xm8Tables tables = NewDatabase().Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            var state = new Xm8State(tables);
            // A file where the send's staging folder would go, so the folder cannot be made.
            string staging = Path.Combine(_dataPath, "staging");
            File.WriteAllText(staging, "");

            var manager = new DataTransferManager(state);
            List<XfrData> finished = null;
            manager.DoTransfer(0, new[] { new XfrItem(XfrDataType.Project, "00", "SMITH-ROOF", null) },
                XfrAction.Send, XfrDestinationType.Network, staging, null, results => finished = new List<XfrData>(results));

            // The results handler still hears back, with the project reported failed.
            Assert.NotNull(finished);
            XfrData sent = Assert.Single(finished);
            Assert.Equal(Ixrerio.Busi.DataTransfer.XfrStatus.Fail, sent.Items[0].Status);
        }
    }
}
