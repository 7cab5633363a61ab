/*
 * Hosts the project management control center and hands out one presenter for each of its areas:
 * schedules, summary charts, templates, setup and resources. Each is created on first read from
 * its own model built over the shared Xm8State. It is initialized at once and then reused on later
 * reads. Disposing drops the held presenters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Core.Sys;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class ProjManControlCenterPresenter : Presenter<ProjManControlCenterModel>, IDisposable
    {
        #region Properties

        [NotNull]
        public SchedulesPresenter SchedulesPresenter
        {
            get
            {
                // Built once on first read and then cached. Every area presenter below follows
                // this pattern, each with a model over the same Xm8State.
                if (_schedulesPresenter == null)
                {
                    _schedulesPresenter = new SchedulesPresenter(new SchedulesManagerModel(_model.Xm8State));
                    _schedulesPresenter.Initialized();
                }

                return _schedulesPresenter;
            }
        }
        private SchedulesPresenter _schedulesPresenter;

        [NotNull]
        public GanttChartSummaryPresenter ChartsPresenter
        {
            get
            {
                if (_chartsPresenter == null)
                {
                    _chartsPresenter = new GanttChartSummaryPresenter(new GanttChartModel(_model.Xm8State));
                    // Initialized on the summary presenter has an empty body, but the call keeps
                    // the same sequence as the other areas.
                    _chartsPresenter.Initialized();
                }

                return _chartsPresenter;
            }
        }
        private GanttChartSummaryPresenter _chartsPresenter;

        [NotNull]
        public TemplatesPresenter TemplatesPresenter
        {
            get
            {
                if (_templatesPresenter == null)
                {
                    _templatesPresenter = new TemplatesPresenter(new TemplatesModel(_model.Xm8State));
                    _templatesPresenter.Initialized();
                }

                return _templatesPresenter;
            }
        }
        private TemplatesPresenter _templatesPresenter;

        [NotNull]
        public SetupPresenter SetupPresenter
        {
            get
            {
                if (_setupPresenter == null)
                {
                    _setupPresenter = new SetupPresenter(new SetupModel(_model.Xm8State));
                    _setupPresenter.Initialized();
                }

                return _setupPresenter;
            }
        }
        private SetupPresenter _setupPresenter;

        [NotNull]
        public ResourcesSmartListManagerPresenter ResourcePresenter
        {
            get
            {
                if (_resourcePresenter == null)
                {
                    // Initialized is called through the Presenter<ResourcesSmartListManagerModel>
                    // type, so that type's Initialized is the one invoked.
                    _resourcePresenter = new ResourcesSmartListManagerPresenter(new ResourcesSmartListManagerModel(_model.Xm8State));
                    ((Presenter<ResourcesSmartListManagerModel>)_resourcePresenter).Initialized();
                }

                return _resourcePresenter;
            }
        }
        private ResourcesSmartListManagerPresenter _resourcePresenter;
        #endregion

        #region Constructors

        public ProjManControlCenterPresenter([NotNull]ProjManControlCenterModel model)
            : base(model)
        {
        }

        #endregion

        #region Public Methods

        public override void Initialized()
        {

        }

        #endregion

        #region IDisposable members and support methods

        // IDisposable
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to finalize this object, since cleanup has already run.
            GC.SuppressFinalize(this);
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls find Disposed already set and do nothing.
            if (!this.Disposed)
            {
                // Only a call from Dispose drops the child presenters. They are released, not
                // disposed, and CleanUp is not called on the charts presenter. The getters do not
                // check Disposed, so reading one after disposal builds a fresh presenter.
                if (disposing)
                {
                    _schedulesPresenter = null;
                    _chartsPresenter = null;
                    _templatesPresenter = null;
                    _setupPresenter = null;
                    _resourcePresenter = null;
                }

                this.Disposed = true;
            }
        }

        /// <summary>
        /// Set once by Dispose(bool) and never cleared.
        /// </summary>
        protected bool Disposed { get; private set; }

        #endregion


    }
}
