/*
 * Sets up a five-page quality review wizard shell and relays page changes to listeners. The
 * constructor registers the pages in a fixed order and configures the button bar. When
 * OnPageChange runs, it first records the new page as CurrentPage and then passes the name to any
 * ChangePage subscriber. Tasks lists the same five steps plus None.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;
using Core.MP.Model;
using Core.MP.ViewModel;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    internal class QualityReviewShellModel : SetupShellModel
    {
        #region Constructors

        public QualityReviewShellModel()
        {
            // Pages appear in the order added. Each page is identified by the string from its Rs
            // property, and every page uses the same image path for both image arguments.
            Pages.Add(new SetupShellPage(
                          RsInstructionsPage,
                          "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                          "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                          null));

            Pages.Add(new SetupShellPage(
                          RsReinspectionQuestionsPage,
                          "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                          "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                          null));

            Pages.Add(new SetupShellPage(
                          RsCompareInfoPage,
                          "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                          "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                          null));

            Pages.Add(new SetupShellPage(
                            RsOverallCommentsPage,
                            "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                            "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                            null));

            Pages.Add(new SetupShellPage(
                          RsResultsPage,
                          "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                          "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png",
                          null));

            // The OK, Cancel and Help buttons are placed on the right and flow right to left.
            // Cancel is hidden and OK reads Finish, so the wizard closes through Finish.
            OkCancelHelpButtonAlignment = HorizontalAlignment.Right;
            OkCancelHelpFlowDirection = FlowDirection.RightToLeft;
            CancelButtonIsVisible = false;
            OkBtnContent = RS.GLOBAL_FINISH;

            AddlButtonList = new ButtonListModel();
        }
        #endregion

        /// <summary>
        /// Carries the name of the page just shown, so subscribers can compare it with the Rs
        /// properties.
        /// </summary>
        protected internal event Action<string> ChangePage;

        #region Methods
        protected override void OnPageChange(string pageName)
        {
            // CurrentPage is set before the event is raised, so handlers already see the new page.
            CurrentPage = pageName;
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handler = ChangePage;
            if (handler != null) handler(pageName);
        }
        #endregion

        #region Properties
        /// <summary>
        /// These strings are the keys the pages are registered under. A handler that matches on a
        /// page name must use the same text.
        /// </summary>
        public string RsInstructionsPage { get { return "Instructions"; } }
        public string RsReinspectionQuestionsPage { get { return "Reinspection Questions"; } }
        public string RsCompareInfoPage { get { return "Compare Info"; } }
        public string RsOverallCommentsPage { get { return "Overall Comments"; } }
        public string RsResultsPage { get { return "Results"; } }
        #endregion
    }

    /// <summary>
    /// Its values follow the page order, with None after Results. The shell itself does not use
    /// this enum.
    /// </summary>
    public enum Tasks
    {
        Instructions,
        Questions,
        CompareInfo,
        Comments,
        Results,
        None
    }
}
