/*
 * Shows a preview of the selected project: either its notes or a rendered sketch image of one
 * level, with Next and Previous commands to step through levels. Selection changes are debounced
 * by a 200 ms DispatcherTimer, then the estimate is fetched asynchronously through the model. The
 * callback may run off the UI thread, so it discards replies for an older selection, swaps in a
 * new snapshot object and posts the redraw to the captured dispatcher. Readers take the volatile
 * snapshot into a local first, so each pass sees one consistent set of lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.MP.Proj.Model.App;
using global::Sketch.CoreInterface;

namespace Ixrerio.MP.Proj.Presenter.App
{
    public class ProjectPreviewPresenter: Presenter<IProjectPreviewModel>
    {
        #region Class Members:

        /// <summary>
        /// If either side of the image area is below this, no sketch is rendered; for example, 40
        /// by 300 is skipped.
        /// </summary>
        private const double MIN_IMAGE_DIMENSION = 50.0;
        public const string NOTE_TEXT_PROPERTY = "NoteText";

        #region multithrading logic:
        #region events:

        internal event Action<ProjectPreviewType> PreviewTypeChanged;

        #endregion

        private string _projCode;
        private string _profile;
        private string _projectUser;

        private readonly string _currentUserCode;
        private readonly bool _userCanViewAny;
        private double _imgWidth;
        private double _imgHeight;

        /// <summary>
        /// Captured in the constructor, so the presenter must be created on the UI thread that owns
        /// the bound properties.
        /// </summary>
        private readonly Dispatcher _dispatcher;


        private ProjectPreviewChangeInfo _projChangeInfo;
        private readonly DispatcherTimer _changeTimer;



        /// <summary>
        /// Always replaced as a whole when new estimate data arrives; volatile makes the new
        /// reference visible to readers on other threads.
        /// </summary>
        private volatile ProjPreviewDataAsSingleObject _projPreviewData;
        #endregion
        #endregion

        #region Constructor(s): 

        public ProjectPreviewPresenter([NotNull] IProjectPreviewModel model)
            : base(model)
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
            _changeTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            _currentUserCode = model.GetUserCode();
            _userCanViewAny = model.UserCanViewAnyEstimate();

            _projPreviewData = new ProjPreviewDataAsSingleObject
            {
                CurEstData = null,
                CurrentLevel = 0,
                Docs = new List<int>(),
                Ids = new List<Sketch.CoreEnumerations.SktID>(),
                Names = new List<string>()
            };

            NextSketchImageCommand = new RelayCommand(NextCommandHandler) { IsEnabled = false };
            PreviousSketchImageCommand = new RelayCommand(PrevCommandHandler) { IsEnabled = false };
        }

        #endregion

        #region Interface implementations:

        #region Presenter:

        public override void Initialized()
        {
            // Renders whatever the initial empty snapshot holds, which only clears the loading
            // flag.
            IsLoadingData = true;
            ChangePreview();
        }
        #endregion

        public void ProjectSelectionChanged([CanBeNull] ProjectPreviewChangeInfo changeInfo)
        {
            // Each call overwrites the pending info and restarts the timer. Several selections
            // within 200 ms therefore collapse into the last one.
            _projChangeInfo = changeInfo;
            if (_changeTimer.IsEnabled)
            {
                _changeTimer.Stop();
            }
            // Removing the handler before adding it keeps the tick handler subscribed only once,
            // however many times this runs.
            _changeTimer.Tick -= OnChangeTimerTick;
            _changeTimer.Tick += OnChangeTimerTick;
            _changeTimer.Start();
        }

        private void OnChangeTimerTick(object sender, EventArgs e)
        {
            // The timer acts as a one-shot: it unsubscribes and stops on the first tick.
            _changeTimer.Tick -= OnChangeTimerTick;
            _changeTimer.Stop();
            if (_projChangeInfo == null)
            {
                // A null change clears the selection by passing empty values through the same
                // path.
                ProjSelectionChange(string.Empty, string.Empty, string.Empty);
                return;
            }
            ProjSelectionChange(_projChangeInfo.ProjectUser, _projChangeInfo.ProfileCode, _projChangeInfo.ProjectCode);
        }

        public void ImageAreaSizeChanged(double width, double height)
        {
            // The size is always stored, so a later render uses it even when this call is too
            // small to redraw.
            _imgWidth = width;
            _imgHeight = height;
            if (_imgWidth >= MIN_IMAGE_DIMENSION && _imgHeight >= MIN_IMAGE_DIMENSION)
            {
                IsLoadingData = true;
                ChangePreview();
            }
        }

        private void ProjSelectionChange([CanBeNull] string projectUser, [CanBeNull] string profileCode, [CanBeNull] string projectCode)
        {
            IsInsufficientPrivMessageVisible = false;
            // The user comparison uses the raw argument, while the stored fields are normalized to
            // empty strings when the argument is null.
            bool userChange = _projectUser != projectUser;
            bool infoChange = profileCode != _profile || _projCode != projectCode;
            _projectUser = projectUser ?? string.Empty;
            _projCode = projectCode ?? string.Empty;
            _profile = profileCode ?? string.Empty;
            if (userChange || infoChange)
            {
                IsLoadingData = true;
                // The old note, image and label are cleared before the fetch, so the previous
                // project's preview is never shown during loading.
                NoteText = string.Empty;
                SketchImageBytes = null;
                SketchImageLabelText = string.Empty;
                if (HasPrivilegeToOpen(projectUser ?? string.Empty))
                {
                    _model.GetEstimateDataAsync(_projectUser, _profile, _projCode, OnEstDataRetrieved);
                }
                else
                {
                    // Without privilege no fetch happens, so the loading flag has to be cleared
                    // here.
                    IsInsufficientPrivMessageVisible = true;
                    IsLoadingData = false;
                }
            }
        }

        private void OnEstDataRetrieved([CanBeNull] EstData estimateData, [NotNull] string projUser, [NotNull] string profile, [NotNull] string projectCode)
        {
            // Drops stale replies. For example, if project A is selected and then B, A's late
            // callback returns here without touching the preview.
            if (profile != _profile || projectCode != _projCode || projUser != _projectUser)
            {
                return;
            }
            List<int> arDocs = new List<int>();
            List<Sketch.CoreEnumerations.SktID> arIds = new List<Sketch.CoreEnumerations.SktID>();
            List<string> nameList = new List<string>();
            // Null estimate data leaves all three lists empty, so LevelsForSketch is 0 and no
            // sketch is drawn.
            if (estimateData != null)
            {
                estimateData.SketchDocument.GetLevelNamesAndIds(nameList, arDocs, arIds);
            }
            // A new snapshot is built instead of mutating the current one, so code already holding
            // the old reference keeps a consistent view.
            _projPreviewData = new ProjPreviewDataAsSingleObject
            {
                CurEstData = estimateData,
                Docs = arDocs,
                Ids = arIds,
                Names = nameList,
                CurrentLevel = 0,
            };

            // The redraw touches bound properties, so it is marshalled to the UI thread.
            RunOnDispatcher(() =>
            {
                ChangePrevNextEnabled();
                ChangePreview();
            });
        }

        private void ChangePrevNextEnabled()
        {
            ProjPreviewDataAsSingleObject data = _projPreviewData;
            int curLevel = data.CurrentLevel;
            // With 3 levels at level 0, Next is enabled because 3 > 1 and Previous is disabled. At
            // level 2, 3 > 3 fails, so Next is disabled and Previous is enabled.
            NextSketchImageCommand.IsEnabled = data.LevelsForSketch > curLevel + 1;
            PreviousSketchImageCommand.IsEnabled = curLevel > 0;
        }

        private void RunOnDispatcher(Action toRunOnDispatcher)
        {
            // On the UI thread the action runs at once; otherwise it is queued asynchronously and
            // this method returns before it runs.
            if (_dispatcher.CheckAccess())
            {
                toRunOnDispatcher();
            }
            else
            {
                _dispatcher.BeginInvoke(toRunOnDispatcher, DispatcherPriority.Normal);
            }
        }

        private bool HasPrivilegeToOpen([NotNull] string projectUserCode)
        {
            // Allowed when the user may view any estimate or is the project's own user.
            return _userCanViewAny || _currentUserCode == projectUserCode;
        }

        private void ChangePreview()
        {
            // The volatile field is read once, so every value below comes from the same snapshot
            // even if a callback swaps it meanwhile.
            ProjPreviewDataAsSingleObject data = _projPreviewData;

            EstData curEstData = data.CurEstData;
            List<int> arDocs = data.Docs;
            List<Sketch.CoreEnumerations.SktID> arIds = data.Ids;
            List<string> nameList = data.Names;
            int curLevel = data.CurrentLevel;
            int levelsForSketch = data.LevelsForSketch;


            if (curEstData != null)
            {
                if (UseNotesInsteadOfSketch)
                {
                    NoteText = curEstData.Info.Notes;
                }
                else
                {
                    // Also covers a snapshot with no levels, where curLevel 0 >= 0 returns without
                    // drawing.
                    if (MIN_IMAGE_DIMENSION > _imgHeight || MIN_IMAGE_DIMENSION > _imgWidth || curLevel >= levelsForSketch)
                    {
                        IsLoadingData = false;
                        return;
                    }
                    // The three lists are indexed together by level: document id, sketch id and
                    // level name all use curLevel.
                    uint dispFlagPSketch = curEstData.SketchDocument.GetSketchWorkingViewDisplayFlags(arDocs[curLevel]);
                    // The image is rendered at the full stored area size.
                    byte[] bytes = curEstData.SketchDocument.GetLevelPrintImage(arDocs[curLevel],
                        new SketchRect(0, 0, _imgWidth, _imgHeight), arIds[curLevel], dispFlagPSketch, false);
                    SketchImageBytes = bytes;
                    SketchImageLabelText = curEstData.Translator.GrpDescToDisplay(nameList[curLevel]);
                }
            }
            // Reached in notes mode and when there is no estimate data; a null estimate leaves the
            // preview untouched.
            IsLoadingData = false;
        }

        private void ChangeImageIndex(int incrementBy)
        {
            // Stepping is ignored while a debounced selection change is still pending.
            if (_changeTimer.IsEnabled)
            {
                return;
            }
            ProjPreviewDataAsSingleObject data = _projPreviewData;
            int curLevel = data.CurrentLevel + incrementBy;
            if (curLevel < 0)
            {
                curLevel = 0;
            }
            int numLevels = data.LevelsForSketch;
            // Clamped into range; for example, at level 2 of 3, +1 gives 3, which becomes 2.
            if (curLevel >= numLevels)
            {
                curLevel = numLevels - 1;
            }
            // Unlike OnEstDataRetrieved, this mutates the current snapshot in place.
            data.CurrentLevel = curLevel;
            ChangePrevNextEnabled();
            ChangePreview();
        }

        #region event HANDLERS:;

        private void NextCommandHandler()
        {
            ChangeImageIndex(1);
        }

        private void PrevCommandHandler()
        {
            ChangeImageIndex(-1);
        }
        #endregion

        #region properties:
        public RelayCommand NextSketchImageCommand { get; private set; }

        public RelayCommand PreviousSketchImageCommand { get; private set; }

        [CanBeNull]
        public string NoteText
        {
            // Setting an equal value raises no change notification.
            get { return _noteText; }
            set
            {
                if (_noteText != value)
                {
                    _noteText = value;
                    OnChange(NOTE_TEXT_PROPERTY);
                }
            }
        }

        [CanBeNull]
        public string SketchImageLabelText
        {
            get { return _sketchImageLabelText; }
            private set
            {
                if (_sketchImageLabelText != value)
                {
                    _sketchImageLabelText = value;
                    OnChange("SketchImageLabelText");
                }
            }
        }

        [CanBeNull]
        public byte[] SketchImageBytes
        {
            // A zero-length array is reported as null, as the setter also normalizes it.
            get
            {
                if (_sketchImageBytes == null || _sketchImageBytes.Length > 0)
                {
                    return _sketchImageBytes;
                }
                return null;
            }
            private set
            {
                // This compares references, so a new array with identical contents still raises
                // the change.
                if (_sketchImageBytes != value)
                {
                    if (value != null && value.Length == 0)
                    {
                        _sketchImageBytes = null;
                    }
                    else
                    {
                        _sketchImageBytes = value;
                    }
                    OnChange("SketchImageBytes");
                }
            }
        }

        public bool UseNotesInsteadOfSketch
        {
            get { return _useNotesInsteadOfSketch; }
            set
            {
                if (_useNotesInsteadOfSketch != value)
                {
                    _useNotesInsteadOfSketch = value;
                    // Redraws first, then notifies PreviewTypeChanged listeners, then raises the
                    // property change.
                    ChangePreview();
                    Action<ProjectPreviewType> previewTypeChanged = PreviewTypeChanged;
                    if (previewTypeChanged != null)
                    {
                        previewTypeChanged(_useNotesInsteadOfSketch ? ProjectPreviewType.Note : ProjectPreviewType.Sketch);
                    }
                    OnChange("UseNotesInsteadOfSketch");
                }
            }
        }

        public bool IsInsufficientPrivMessageVisible
        {
            get { return _isInsufficientPrivMessageVisible; }
            private set
            {
                if (_isInsufficientPrivMessageVisible != value)
                {
                    _isInsufficientPrivMessageVisible = value;
                    OnChange("IsInsufficientPrivMessageVisible");
                }
            }
        }

        public bool IsLoadingData
        {
            get { return _isLoadingData; }
            private set
            {
                if (_isLoadingData != value)
                {
                    _isLoadingData = value;
                    OnChange("IsLoadingData");
                }
            }
        }
        private string _noteText;
        private string _sketchImageLabelText;
        private byte[] _sketchImageBytes;
        private bool _useNotesInsteadOfSketch;
        private bool _isInsufficientPrivMessageVisible;
        #endregion

        /// <summary>
        /// Bundles one estimate's level data so it can be swapped through a single reference.
        /// </summary>
        private class ProjPreviewDataAsSingleObject
        {
            // poor mans tuple.
            internal List<string> Names { get; set; }

            internal List<int> Docs { get; set; }

            internal List<Sketch.CoreEnumerations.SktID> Ids { get; set; }

            internal EstData CurEstData { get; set; }

            internal int LevelsForSketch
            {
                get
                {
                    // The level count comes from the sketch id list, so Docs and Names are assumed
                    // to be at least as long.
                    return Ids.Count;
                }
            }

            internal int CurrentLevel { get; set; }
        }
        private bool _isLoadingData;
        #endregion
    }
}
