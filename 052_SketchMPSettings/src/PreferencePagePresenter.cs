/*
 * Base presenter for preference pages: it hands a model constrained to IPreferenceModel to
 * Presenter<M>, leaves Initialized empty, and adds a HelpID that only derived presenters can set.
 */
using Core.Sys;
using Sketch.MP.Settings;

namespace Sketch.MP.Settings
{
    public abstract class PreferencePagePresenter<M> : Presenter<M> where M : IPreferenceModel
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencePagePresenter&lt;M&gt;"/> class.
        /// </summary>
        protected PreferencePagePresenter(M model) : base(model)
        {
        }

        #endregion

        public override void Initialized()
        {
        }

        #region Public Properties

        public int HelpID { get; protected set; }

        #endregion
    }
}
