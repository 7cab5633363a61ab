using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView;
using Ixrerio.UI.Low;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.UI.DataTransfer;
using System.Windows;
using Core.Busi;

using Core.Win32;
using Core.Data;
using Core.Sys;
using Core.Busi.XactNet;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Ixrerio.Db.Tables;
using Core.Db.Database;
using DataFormats = System.Windows.Forms.DataFormats;

using Ixrerio.UI;
using Core.UI;
using DragDropButton = Telerik.Windows.Controls.RadButton;
using Core.UI.XactNet;
using Telerik.Windows.DragDrop;
using Ixrerio.UI.XactNet;
using System.ComponentModel;
using Ixrerio.UI.Reporting;

namespace Ixrerio.App.Helper
{
    public class DataTransferButton : TabStripCommandButton
    {
        public event Action RefreshLists;

        public void OnDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            var dataObject = e.Data as DataObject;
            if (dataObject == null)
                return;

            // Drops that carry no file list, such as dragged text, end here without any effect.
            var fileDrops = (dataObject.GetData(DataFormats.FileDrop) as string[]);
            if (fileDrops == null || fileDrops.Length == 0)
                return;

            var firstDrop = fileDrops[0];
            // A drop counts as outgoing when the first path contains the temp folder path, and
            // only the first path is checked. For example, with a temp folder of C:\Temp, dropping
            // C:\Temp\a.xml then D:\b.xml is treated as a send, so nothing is imported.
            var sendOrRetrieve = firstDrop.Contains(Paths.TempPath)
                                    ? "SEND"
                                    : "RETRIEVE";

            // Only incoming drops are handled; a drop that starts inside the temp folder returns
            // without importing or raising RefreshLists.
            if (sendOrRetrieve == "RETRIEVE")
            {
                var fileFlattener = new FileFlattener();
                var flattenedFiles = fileFlattener.FlattenOneLevel(fileDrops);
                // The cast throws InvalidCastException unless FlattenOneLevel returns an actual
                // string array.
                fileDrops = (string[])flattenedFiles;

                // Only these transfer kinds are passed to the import; the list is rebuilt on every
                // drop.
                var retrieveTypes = new List<XfrDataType>
                { 
#if false // every member here names an XfrDataType of another product (survey/mapping: ProjectSF, ProjectNetMap, AutocadMapFile, DataSchema_*...); 017's XfrDataType holds none of them
                   XfrDataType.CustomerFile,
                   XfrDataType.FieldPrintsPackage, 
                   XfrDataType.CustomerIndex,
                   XfrDataType.ProjectSF,
                   XfrDataType.ProjectRawData,
                   XfrDataType.ProjectModel,
                   XfrDataType.ProjectAED,
                   XfrDataType.ProjectWizard,

                   XfrDataType.Presentation_Material_ppt,
                   XfrDataType.Presentation_Material_pps,
                   XfrDataType.ProjectReport,
                   XfrDataType.ProjectNetMap,
                   XfrDataType.ProjectNetworkAdjustment,
                   

                   XfrDataType.AutocadMapFile,
                   XfrDataType.DataSchema_CountRules,
                   XfrDataType.DataSchema_MapRules,
                   XfrDataType.DataSchema_MapsheetGrid,
                   XfrDataType.DataSchema_PointTypes,
                   XfrDataType.DataSchema_Rules,
                   XfrDataType.FieldMenu,
                   XfrDataType.ProjectGlobal,
                   XfrDataType.ProjectCodeList,
                   XfrDataType.ProjectTemplate,
                   XfrDataType.ProjectSettings,
                   XfrDataType.CompressedProject,
#endif
                };


                ControlCenterSingleton.Instance.XnetCommunication.DropDraggedFiles(fileDrops, retrieveTypes, false);

                // Listeners are notified only after DropDraggedFiles returns, so an exception from
                // the import skips the refresh.
                if (RefreshLists != null)
                    RefreshLists();
            }
        }
    }
}
