/*
 * Defines the base for estimate report tab presenters: each derived presenter names its tab, must
 * react to a changed report and save its settings, and hands its model to the navigation-menu-bar
 * base.
 */
namespace Ixrerio.MP.Print.Presenter {
    using Core.MP.Model;
    using Core.Sys.Windows;
    using Jalterel.Core.Report;
    using ReportDocExt = Core.Rpt.Data.ReportDocExt;
    using System.Windows;
    using Core.Sys;

    public abstract class EstimateTabPresenter<TModel> 
        : NavigationMenuBarItemPresenter<TModel>, IEstimateTabPresenter 
        where TModel : IModel {

        public abstract EstimateReportTab Tab { get; }

        public abstract void ReportChanged( ReportDocExt newReport );

        public abstract void SaveSettings();

        protected EstimateTabPresenter(TModel model)
            : base( model) {
        }
    }
}
