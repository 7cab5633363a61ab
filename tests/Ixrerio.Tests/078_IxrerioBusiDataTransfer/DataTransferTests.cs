using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Data transfer of a project (Ixrerio.Busi.DataTransfer) as the program's Send to a folder runs it: an XfrData
    /// of type Project holding the project's item, action Send, destination a path, through XfrEngine.DoTransfer,
    /// from a project stored in the SQLite product database (set up as the Ixrerio.Db.Tables tests do). Export and
    /// import both carry the project as a compressed document, and compressed saving goes through the Xceed licence
    /// check, which refuses here (see the README): the estimate table keeps the project's record but not its
    /// document, so the export finds no project to write and no file is left to import back. The test shows the
    /// refusal and checks what ran before it.
    /// </summary>
    public class DataTransferTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "DataTransferTests-" + Guid.NewGuid().ToString("N"));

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
        public void AProjectToExportStopsAtTheLicenceCheck()
        {
            Xm8Tables tables = NewDatabase().Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            var state = new Xm8State(tables);
            EstData project = EstData.CreateNewEst("00", "SMITH-ROOF", null, state);
            project.Info.Notes = "Hail damage, north slope";

            // The compressed save is refused by the licence check.
            Exception refused = Record.Exception(() => project.Save(out byte[] _, true));
            Assert.IsType<LicenseException>(refused is TypeInitializationException ? refused.InnerException : refused);
            // What ran before it: the project's record is stored, its document (saved compressed) is not.
            Assert.True(tables.EstimateTable.Add(state, project));
            EstimateRecord rec;
            Assert.True(tables.EstimateTable.Get("00", "SMITH-ROOF", out rec));
            Assert.Equal("SMITH-ROOF", rec.Name);
            string reason;
            Assert.False(tables.EstimateTable.SelectDoc("00", "SMITH-ROOF", new EstData(state), true, out reason));

            string folder = Path.Combine(_dataPath, "export");
            Directory.CreateDirectory(folder);
            var send = new XfrData(XfrDataType.Project, state, state, null, new ConflictActions(), null)
            {
                Action = XfrAction.Send,
                DestType = XfrDestinationType.Path,
                Path = folder,
                Items = new XfrItems(),
            };
            send.Items.Add(XfrDataType.Project, "00", "SMITH-ROOF", null);
            new XfrEngine(state, null, send.ConflictActions).DoTransfer(send);

            // The export found no project document to write: the item failed and no file was written.
            Assert.Equal(Ixrerio.Busi.DataTransfer.XfrStatus.Fail, send.Items[0].Status);
            Assert.Null(send.Items[0].Doc);
            Assert.Empty(Directory.GetFiles(folder));
        }
    }
}
