/*
 * Presents the sketch construction preference page as a thin layer over SketchConstructionModel.
 * Almost every property reads straight from the model; ProfileDefined is the only one written
 * back, and its setter raises the change notices a view needs after that write.
 * EnableInputControls also takes the model's read-only state into account.
 */
using System.ComponentModel;
using Sketch.Interface;
using Ixrerio.MP.Proj.Model.Preferences.Sketch;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Sketch
{
    public class SketchConstructionPresenter : PreferencePagePresenter<SketchConstructionModel>
    {
        /************************************
         *********** Construction ***********
         ***********************************/
        public SketchConstructionPresenter(SketchConstructionModel model)
            : base(model)
        {

        }
        
        /************************************
        ************ Initialized ***********
        ***********************************/
        public override void Initialized()
        {
        }

        /************************************
         ********* Public Variables *********
         ***********************************/
        /// <summary>
        /// Database being used by the application
        /// </summary>
        public Interface.ITables.IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        /// <summary>
        /// Not assigned by the constructor, so it stays null until set from outside this class.
        /// </summary>
        public SketchConstructionSLPresenter SLPresenter { get; set; }
        
        private bool _enableInputControls = true;
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            // False whenever the model is read-only, whatever value was stored: a stored true
            // combined with ReadOnly true yields false.
            get { return _enableInputControls && !_model.ReadOnly; }
            set { _enableInputControls = value; }
        }

        public bool ProfileDefined
        {
            get { return _model.ProfileDefined; }
            set
            {
                _model.ProfileDefined = value;
                // Besides its own name, five other property names are raised, so views bound to
                // the region document, radio button, defined-by-profile and region position
                // properties re-read them after the profile flag changes.
                OnChange("ProfileDefined");
                OnChange("RegionDocVisible");
                OnChange("RegionDocEditable");
                OnChange("RadioButtonVisible");
                OnChange("DefinedByProfile");
                OnChange("RegionControlPosition");
            }
        }

        public bool RegionDocVisible { get { return _model.RegionDocVisible; } }

        public bool NewUsers { get { return _model.NewUsers; } }
        public bool IsSystem { get { return _model.IsSystem; } }

        public bool RadioButtonVisible { get { return _model.RadioButtonVisible; } }

        public bool DefinedByProfile
        {
             get { return _model.DefinedByProfile; }
        }
    }
}
