/*
 * Exposes three project-preference flags from the shared ProjectPreferencesModel to a card, each
 * paired with a visibility property computed from Xm8State feature availability. The card as a
 * whole shows when at least one of the three flags is available, and hides when none are, even
 * though the model still holds their values. Each setter writes straight to the model and then
 * raises a change notification named after its property.
 */
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences;
using Ixrerio.MP.ControlCenter.Model.Preferences;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences
{
    public class ProjectAdministrativeCardPresenter : ProjectPreferencesChildPresenterBase
    {
        // ReSharper disable once MemberCanBePrivate.Global
        public bool AdministrativeCardVisible => 
            CatastropheCodeRequiredVisible || PreserveItemDescriptionVisible || InspectionNotPerformedVisible;

        public bool CatastropheCodeRequiredVisible =>
            Xm8State.IsAvailable(AvailableEnum.DataCenter);

        public bool CatastropheCodeRequired
        {
            get => Model.CatastropheCodeRequired;
            set
            {
                Model.CatastropheCodeRequired = value;
                OnChange(nameof(CatastropheCodeRequired));
            }
        }

        /// <summary>
        /// Both features must be available, so either one missing hides this flag.
        /// </summary>
        public bool PreserveItemDescriptionVisible =>
            Xm8State.IsAvailable(AvailableEnum.ExportLimited) && 
            Xm8State.IsAvailable(AvailableEnum.CoreVersion);

        public bool PreserveItemDescription
        {
            get => Model.PreserveItemDescription;
            set
            {
                Model.PreserveItemDescription = value;
                OnChange(nameof(PreserveItemDescription));
            }
        }

        public bool InspectionNotPerformedVisible =>
            Xm8State.IsAvailable(AvailableEnum.IXRERIO);

        public bool InspectionNotPerformed
        {
            get => Model.InspectionNotPerformed;
            set
            {
                Model.InspectionNotPerformed = value;
                OnChange(nameof(InspectionNotPerformed));
            }
        }

        /// <summary>
        /// This presenter holds no state of its own; the parent builds every sibling card on this
        /// same model instance.
        /// </summary>
        public ProjectAdministrativeCardPresenter(ProjectPreferencesModel model)
            : base(model)
        {
        }

        public override void Refresh()
        {
            // A null property name notifies every binding at once, so all flags and visibilities
            // are reread.
            OnChange(null);
        }
    }
}
