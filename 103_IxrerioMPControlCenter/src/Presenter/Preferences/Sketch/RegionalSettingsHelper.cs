/*
 * Holds two callbacks for regional settings: one reports whether the regional settings presenter
 * can be built, and one tells the user how to resolve a regional settings problem.
 */
using System;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch
{
    public class RegionalSettingsHelper
    {
        public RegionalSettingsHelper(Func<bool> canSafelyConstructRegionalSettingsPresenter, Action tellUserHowToResolveRegionalSettingsProblem)
        {
            // Either callback being null throws ArgumentNullException with no parameter name, so
            // both properties are non-null once constructed.
            if (canSafelyConstructRegionalSettingsPresenter == null)
            {
                throw new ArgumentNullException();
            }

            if (tellUserHowToResolveRegionalSettingsProblem == null)
            {
                throw new ArgumentNullException();
            }

            this.CanSafelyConstructRegionalSettingsPresenter = canSafelyConstructRegionalSettingsPresenter;
            this.TellUserHowToResolveRegionalSettingsProblem = tellUserHowToResolveRegionalSettingsProblem;
        }

        public Func<bool> CanSafelyConstructRegionalSettingsPresenter { get; }

        public Action TellUserHowToResolveRegionalSettingsProblem { get; }
    }
}
