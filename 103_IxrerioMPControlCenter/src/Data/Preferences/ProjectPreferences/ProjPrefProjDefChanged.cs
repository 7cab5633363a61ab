/*
 * Holds one bool flag per project-default preference, each false until set, with tag-pane changes
 * kept in a nested TagPaneChangeFlags object that the constructor creates.
 */
using static Core.Data.PreferenceChanges;
using Ixrerio.MP.Global.Data;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences
{
    public class ProjPrefProjDefChanged : ChangeFlagsBase<ProjPrefProjDefChanged>
    {
        public bool CompanyHeaderChanged { get; set; }

        public bool ClaimRepChanged { get; set; }
        public bool ReferenceChanged { get; set; }
        public bool ContractorChanged { get; set; }
        public bool OpeningStatementChanged { get; set; }
        public bool ClosingStatementChanged { get; set; }
        public bool PricingFilterChanged { get; set; }
        public bool DoExportXmlChanged { get; set; }
        public bool ExportXmlPathChanged { get; set; }
        public bool CatastropheCodeRequiredChanged { get; set; }
        public bool PreserveItemDescChanged { get; set; }
        public bool InspectionNotPerformedChanged { get; set; }
        public bool TypeOfLossChanged { get; set; }
        public bool LossAddressChanged { get; set; }
        public bool DateOfLossChanged { get; set; }
        public bool CatCodeChanged { get; set; }
        public bool CauseOfLossChanged { get; set; }
        public bool ShowTagsChanged { get; set; }
        /// <summary>
        /// Settable, so a caller can swap in another flags object; TagsChanged reads whichever
        /// object is in place and needs it to be non-null.
        /// </summary>
        public TagPaneChangeFlags TagFlags { get; set; }

        /// <summary>
        /// Read-only and separate from ShowTagsChanged: it reflects only the nested tag flags, so
        /// setting ShowTagsChanged does not make it true.
        /// </summary>
        public bool TagsChanged
        {
            get { return TagFlags.AnyChanged(); }
        }

        public ProjPrefProjDefChanged() : base()
        {
            TagFlags = new TagPaneChangeFlags();
        }
    }
}
