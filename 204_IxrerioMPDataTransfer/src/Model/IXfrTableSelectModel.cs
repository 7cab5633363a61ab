using System;
using System.Collections.Generic;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Low;

namespace Ixrerio.MP.DataTransfer.Model
{
    /// <summary>
    /// Holds the selection state for the transfer screen, with one smart list model per kind of
    /// data; any of them may be null when that kind is not in use.
    /// </summary>
    public interface IXfrTableSelectModel : Core.Sys.IModel
    {
        IXm8State Xm8State { get; set; }
        /// <summary>
        /// Read-only here, so it is set through SetVariables together with the data type and
        /// action.
        /// </summary>
        XfrDestinationType DestType { get; }
        bool Modal { get; }
        [Core.Sys.CanBeNull]
        IEnumerable<BaseXfrSelectItem> Items { get; [Core.Sys.CanBeNull] set; }
        XfrAction Action { get; set; }
        XfrDataType DataType { get; set; }
        bool XactNetHome { get; set; }
        [Core.Sys.CanBeNull]
        Dictionary<string, string> ProfileFilterAndLookup { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        ArchivedProjectSLModel ArchivedProjectModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        PLSelectListModel PriceListModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        ArchivedPriceListSLModel ArchivedPriceListModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        SketchTemplateSLModel SketchTemplateModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        PLFilterSLModel PlFilterModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        ActivityImportSLModel ProcessActivityModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        IMacroSLModel MacroSLModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        ResourcesSmartListModel ResourcesSmartListModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        SchedulesSmartListModel SchedulesSLModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        Core.MP.Model.SmartListModel CompanyHeaderSLModelBase { get; } // Base class has to be used here because of generics.
        [Core.Sys.CanBeNull]
        ReportTemplateSLModel ReportTemplateModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        Core.MP.Model.SmartListModel EstimatorModelBase { get; } // Base class has to be used here because of generics.
        [Core.Sys.CanBeNull]
        Core.MP.Model.SmartListModel ReferenceModelBase { get; } // Base class has to be used here because of generics.
        [Core.Sys.CanBeNull]
        Core.MP.Model.SmartListModel AgencyModelBase { get; } // Base class has to be used here because of generics.
        [Core.Sys.CanBeNull]
        Core.MP.Model.SmartListModel ContractorModelBase { get; } // Base class has to be used here because of generics.
        [Core.Sys.CanBeNull]
        Core.MP.Model.SmartListModel ContactModelBase { get; } // Base class has to be used here because of generics.
        [Core.Sys.CanBeNull]
        Core.MP.Model.SmartListModel CompanyModelBase { get; } // Base class has to be used here because of generics.
        [Core.Sys.CanBeNull]
        Core.MP.Model.SmartListModel NoteTemplateModelBase { get; } // Base class has to be used here because of generics.
        [Core.Sys.CanBeNull]
        TemplateSLModel ProjMgmtTemplateModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        ProjectSmartListModel ProjectSLModel { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        XfrCacheSLModel SystemTableModel { get; [Core.Sys.CanBeNull] set; }

        /// <summary>
        /// Sets data type, destination and action in one call so the three stay consistent with
        /// each other.
        /// </summary>
        void SetVariables(XfrDataType dataType, XfrDestinationType destType, XfrAction action);
        /// <summary>
        /// Releases the per-list models; only call it when the screen is done with them.
        /// </summary>
        void Cleanup();
        /// <summary>
        /// Returns the smart list flags shared by the transfer lists, so every list is configured
        /// alike.
        /// </summary>
        Core.MP.Model.SmartListModel.SLFlags GetBaseXferSLFlags();
    }
}
