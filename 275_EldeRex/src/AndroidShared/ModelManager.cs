/*
 * Holds the app-wide shared models as lazily created static singletons, so every caller that reads
 * a property gets the same cached instance until it is replaced or cleared. Most getters use
 * double-checked locking: a first null test without the lock, then a second test inside a lock on
 * _syncRoot, so only one thread builds the object. Several models are built from
 * GlobalXm8StateWrapper.Xm8State or Preferences.Instance on first read, so those must be ready
 * before the first access. RefreshLocalProjectListModel swaps in a new local list, and the Remove
 * methods clear a cached reference so the next read builds a fresh one.
 */
using Shared.Data;
using Shared.Models;
using Shared.Project;
using Shared.Xm8Operations;
using Jalterel.Core;
using Ixrerio.Interface.ITables;

namespace EldeRex.AndroidShared
{
    public static class ModelManager
    {
        /// <summary>
        /// Public Properties
        /// </summary>
        #region Public Properties

        /// <summary>
        /// Local Project List
        /// </summary>
        public static LocalProjectListModel LocalProjectListModel
        {
            get
            {
                // The unlocked null test keeps later reads cheap: once the model exists, no lock
                // is taken.
                if (_localProjectListModel == null)
                {
                    lock (_syncRoot)
                    {
                        // This repeat test inside the lock covers a thread that waited on the lock
                        // while another thread created the model; without it a second instance
                        // would replace the first.
                        if (_localProjectListModel == null)
                            _localProjectListModel = new LocalProjectListModel();
                    }
                }
                return _localProjectListModel;
            }
        }

        /// <summary>
        /// Saves a new local-type filter first, and only when SaveFilter reports success replaces
        /// the cached local list with one built from the given state; on failure the existing
        /// cached list stays as it was. Holding _syncRoot keeps this swap from interleaving with
        /// the lazy creation in the getter.
        /// </summary>
        public static void RefreshLocalProjectListModel(IXm8State xm8State)
        {
            lock (_syncRoot)
            {
                var cpfm = new ProjectFilterModel(ProjectFilterType.Local);
                if (cpfm.SaveFilter())
                {
                    _localProjectListModel = new LocalProjectListModel(xm8State);
                }
            }
        }

        /// <summary>
        /// Project Status Model
        /// </summary>
        public static ProjectStatusModel ProjectStatusModel
        {
            get
            {
                if (_projectStatusModel == null)
                {
                    lock (_syncRoot)
                    {
                        if (_projectStatusModel == null)
                        {
                            _projectStatusModel = new ProjectStatusModel();
                        }
                    }
                }
                return _projectStatusModel;
            }
        }

        /// <summary>
        /// Cloud Project List
        /// </summary>
        public static CloudProjectsListModel CloudProjectsListModel
        {
            get
            {
                if (_cloudProjectsListModel == null)
                {
                    lock (_syncRoot)
                    {
                        if (_cloudProjectsListModel == null)
                            _cloudProjectsListModel = new CloudProjectsListModel();
                    }
                }
                return _cloudProjectsListModel;
            }
        }

        /// <summary>
        /// Current Project
        /// </summary>
        public static ProjectModel CurrentProjectModel
        {
            get
            {
                if (_currentProjectModel == null)
                {
                    lock (_syncRoot)
                    {
                        if (_currentProjectModel == null)
                        {
                            // Built from the shared Xm8 state and the preferences data directory;
                            // after RemoveCurrentProject clears the field, the next read builds a
                            // new project model here.
                            _currentProjectModel = new ProjectModel(new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State), Preferences.Instance.DataDir);
                        }
                    }
                }
                return _currentProjectModel;
            }
        }

        /// <summary>
        /// Cloud Project Filters
        /// </summary>
        public static ProjectFilterModel CloudProjectFilterModel
        {
            get
            {
                if (_cloudProjectFilterModel == null)
                {
                    lock (_syncRoot)
                    {
                        if (_cloudProjectFilterModel == null)
                        {
                            _cloudProjectFilterModel = new ProjectFilterModel(ProjectFilterType.Server);
                            // This adjustment runs only once, when the server filter is first
                            // created; later reads return the already adjusted instance.
                            _cloudProjectFilterModel.TurnOffUnsupportedFiltersForMobile();
                        }
                    }
                }
                return _cloudProjectFilterModel;
            }
        }

        public static XactNetRegistrationModel XactNetRegistrationModel
        {
            get
            {
                if (_xactNetRegistrationModel == null)
                {
                    lock (_syncRoot)
                    {
                        if (_xactNetRegistrationModel == null)
                        {
                            _xactNetRegistrationModel = new XactNetRegistrationModel(Preferences.Instance);
                        }
                    }
                }
                return _xactNetRegistrationModel;
            }
        }

        public static TranslatorModel TranslatorModel
        {
            get
            {
                if (_translatorModel == null)
                {
                    lock (_syncRoot)
                    {
                        if (_translatorModel == null)
                        {
                            _translatorModel = new TranslatorModel(GlobalXm8StateWrapper.Xm8State);
                        }
                    }
                }

                // Runs on every read, not just the first, so the flag follows whichever project is
                // current; it reads the _currentProjectModel field rather than the property, so it
                // never forces a project model to be created, and it is false when there is no
                // current project or no pricelist.
                _translatorModel.IsPricelistNonEnglishBased = _currentProjectModel?.EDPL.PL?.IsNonEnglishBasedPL ?? false;

                return _translatorModel;
            }
        }

        public static SupplementCorrectionModel SupplementCorrectionModel
        {
            get
            {
                // Unlike the other getters this one takes no lock; it creates the model on any
                // read that finds the field null, including the first read after
                // RemoveSupplementCorrectionModel.
                if (_supplementCorrectionModel == null)
                {
                    _supplementCorrectionModel = new SupplementCorrectionModel(GlobalXm8StateWrapper.Xm8State);
                }
                return _supplementCorrectionModel;
            }
        }

        #endregion Public Properties

        // These needs to be volatile, which is "its value will always be read from memory, rather than from a register, 
        // and, thus, each access to it is serialized."
        private static volatile LocalProjectListModel _localProjectListModel;
        private static volatile CloudProjectsListModel _cloudProjectsListModel;
        private static volatile ProjectStatusModel _projectStatusModel;
        private static volatile ProjectModel _currentProjectModel;
        private static volatile ProjectFilterModel _cloudProjectFilterModel;
        private static volatile XactNetRegistrationModel _xactNetRegistrationModel;
        private static volatile TranslatorModel _translatorModel;
        private static volatile SupplementCorrectionModel _supplementCorrectionModel;

        /// <summary>
        /// One lock object is shared by every locked getter and by RefreshLocalProjectListModel, so
        /// building one model also blocks creation of the others.
        /// </summary>
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// Used to remove the current project model before disposal.   This gives the Finalizer a chance
        /// to finish up before actually disposal and the app will not crash.
        /// </summary>
        public static void  RemoveCurrentProject()
        {
            // Only drops the cached reference; the next CurrentProjectModel read constructs a new
            // project model, and TranslatorModel reads see a false non-English flag until then.
            _currentProjectModel = null;
        }

        public static void RemoveSupplementCorrectionModel()
        {
            // The next SupplementCorrectionModel read builds a new instance from the current Xm8
            // state.
            _supplementCorrectionModel = null;
        }
    }
}
