/*
 * Declares the contract each estimate report tab meets: which of the six tabs it is, reacting to a
 * new report, refreshing, and saving its settings.
 */
using System.ComponentModel;
using Core.MP.Model;
using Jalterel.Core.Report;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.Print.Presenter {

    public enum EstimateReportTab {
        PrintOptions,
        LID,
        EBRCB,
        Images,
        Sketch,
        Info
        }
    public interface IEstimateTabPresenter : INavigationMenuBarItem, INotifyPropertyChanged {
        EstimateReportTab Tab { get; }
        void ReportChanged(ReportDocExt newReport);
        void Refresh();
        void SaveSettings();
        }
    }
