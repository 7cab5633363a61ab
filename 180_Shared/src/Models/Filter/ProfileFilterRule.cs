/*
 * Preset filter rule for one profile code: adding or removing it toggles that profile's filtered
 * state on the model.
 */
using Shared.Interfaces;

namespace Shared.Models.Filter
{
    public class ProfileFilterRule : FilterRule
    {
        public string ProfileCode { get; private set; }
        
        private IProfileHelper _helper;

        public override RuleType Type { get { return RuleType.Preset; } }
        /// <summary>
        /// Looked up through the helper on each read, so the label follows its current translation.
        /// </summary>
        public override string DisplayName { get { return _helper.GetTranslatedProfileName(ProfileCode); } }

        public ProfileFilterRule(string code, IProfileHelper helper)
        {
            this._helper = helper;
            ProfileCode = code;
        }

        public override bool Equals(FilterRule rule)
        {
            // Non-profile rules give null here, so they match only when ProfileCode is itself
            // null.
            return (rule as ProfileFilterRule)?.ProfileCode == ProfileCode;
        }
        
        public override void AddToModel(ProjectFilterModel model)
        {
            model.SetProfileFilteredState(ProfileCode, true);
        }

        public override void RemoveFromModel(ProjectFilterModel model)
        {
            model.SetProfileFilteredState(ProfileCode, false);
        }
    }
}
