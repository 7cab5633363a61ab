/*
 * Declares the presenter contract for picking what a data transfer includes. It holds one nullable
 * slot per kind of selectable list, a non-null presenter for system tables and a non-null model.
 * Callers pass the data type, destination and action through SetVariables, show the table or macro
 * smart lists, and read or change selections per data type.
 */
using System;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Global.ViewModel;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    public interface IXfrTableSelectPresenter : Core.Sys.IPresenter
    {
        bool XactNetHome { get; set; }
        [Core.Sys.CanBeNull]
        ArchivedProjectSLPresenter ArchivedProjectPresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        PLSelectListPresenter PriceListPresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        ArchivedPriceListSLPresenter ArchivedPriceListPresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        SketchTemplateSLPresenter SketchTemplatePresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        PLFilterSLPresenter PlFilterPresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        ActivityImportSLPresenter ProcessActivityPresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        IMacroSLPresenter MacroSLPresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        ResourcesSmartListPresenter ResourcesSmartListPresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        SchedulesSmartListPresenter SchedulesSLPresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        ReportTemplateSLPresenter ReportTemplatePresenter { get; [Core.Sys.CanBeNull] set; }
        [Core.Sys.CanBeNull]
        TemplateSLPresenter ProjMgmtTemplatePresenter { get; [Core.Sys.CanBeNull] set; }
        /// <summary>
        /// Unlike the other list slots, this one holds a view model rather than a presenter.
        /// </summary>
        [Core.Sys.CanBeNull]
        ProjectSmartListViewModel ProjectSmartListViewModel { get; [Core.Sys.CanBeNull] set; }
        /// <summary>
        /// Declared non-null, unlike the list slots above, yet still settable.
        /// </summary>
        [Core.Sys.NotNull]
        XfrCacheSLPresenter SystemTablePresenter { get; set; }
        [Core.Sys.NotNull]
        IXfrTableSelectModel Model { get; }

        void Initialized();
        void SetVariables(XfrDataType dataType, XfrDestinationType destType, XfrAction action);
        void Cleanup();
        void ShowTableSmartList();
        void SetProjectFocus();
        /// <summary>
        /// Returns the selection count for one data type as an int.
        /// </summary>
        int CurrentSelectedCount(XfrDataType dataType);
        void UpdateTableMarkedKeys();
        void ShowMacroSmartList();
        void ChangeAllSelections(XfrDataType dataType, bool selected);
        /// <summary>
        /// Receives a parameterless callback; its parameter name ties it to updating the current
        /// list box selection type.
        /// </summary>
        void SetTableSelectionChangedEvent(Action updateCurrentListBoxSelType);
    }
}
