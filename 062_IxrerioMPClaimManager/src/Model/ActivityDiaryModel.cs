/*
 * Backs the activity diary screen by building the process and expense list models from the claim
 * data and filling two lookup collections asynchronously. The base constructor runs first, so
 * EstData and its Xm8State are available when the list models are created. Each Load method
 * replaces its collection inside the table callback and only then runs the caller's onComplete, so
 * the caller can read the property once it is notified.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class ActivityDiaryModel : ClaimManagerModel
    {
        public ActivityDiaryModel([NotNull] EstData ed)
            : base(ed)
        {
            // The process list receives the claim's read-only status as its DisableNew flag; it is
            // read once here, so a later status change does not reach the list.
            ProcessSmartListModel = new ActivityDiaryProcessSmartListModel(Xm8State, ed.IsReadOnlyStatus());
            ExpenseSmartListModel = new ActivityDiaryExpenseSmartListModel(Xm8State.Translator);
        }

        public override string Template
        {
            // Fixed template key returned by every instance of this model.
            get { return "ACTIVITY_REPORT"; }
        }

        #region Public Properties

        [NotNull]
        public IXm8State Xm8State
        {
            get { return EstData.Xm8State; }
        }

        [NotNull]
        public ActivityDiaryProcessSmartListModel ProcessSmartListModel { get; private set; }

        [NotNull]
        public ActivityDiaryExpenseSmartListModel ExpenseSmartListModel { get; private set; }

        public bool IsBusy { get; set; }

        public bool IsInEditMode { get; set; }

        public string Process { get; set; }

        public string Activity { get; set; }

        public XWDateTime DateDue { get; set; }

        public XWDateTime DateCompleted { get; set; }

        public string Description { get; set; }

        public string LongDescription { get; set; }

        /// <summary>
        /// Null until LoadProcessSelectionItems has completed; the private setter means only the
        /// load callback replaces it.
        /// </summary>
        public ObservableCollection<ProcessSelectionItem> ProcessSelectionItems { get; private set; }

        public ObservableCollection<ProcessActivitySelectionItem> ActivitySelectionItems { get; private set; }

        #endregion Public Properties


        #region Public Methods

        public void LoadProcessSelectionItems(Action onComplete)
        {
            Xm8State.Xm8Tables.Process.GetSelectionItemsAsync(items =>
                                                              {
                                                                  // A null result from the table is replaced with an
                                                                  // empty collection, so after this callback the
                                                                  // property is never null.
                                                                  ProcessSelectionItems = items
                                                                                          ??
                                                                                          new ObservableCollection
                                                                                              <ProcessSelectionItem>
                                                                                              ();
                                                                  SysAction.RunAction(onComplete);
                                                              });
        }

        public void LoadActivitySelectionItems(Action onComplete)
        {
            // Passes null as the first argument to the table query; the callback handling matches
            // LoadProcessSelectionItems.
            Xm8State.Xm8Tables.ProcessActivity.GetSelectionItemsAsync(null, items =>
                                                                            {
                                                                                // Same fallback as the process list: null becomes an
                                                                                // empty collection before onComplete runs.
                                                                                ActivitySelectionItems = items
                                                                                                         ??
                                                                                                         new ObservableCollection
                                                                                                             <
                                                                                                             ProcessActivitySelectionItem
                                                                                                             >();
                                                                                SysAction.RunAction(onComplete);
                                                                            });
        }

        #endregion Public Methods
    }
}
