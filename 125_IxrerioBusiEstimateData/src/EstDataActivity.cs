namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Holds an activity in two forms: the stored value used for edits, and the possibly translated
    /// value used for display.
    /// </summary>
    public class EstDataActivity
    {
        /// <summary>
        /// the actual act we want to edit like in the SUMItem
        /// </summary>
        public string RealAct { get; set; }

        /// <summary>
        /// the act we want to display as it could have been translated
        /// </summary>
        public string DisplayAct { get; set; }

        /// <summary>
        /// the desc we want to display as it could have been translated
        /// </summary>
        public string DisplayDesc { get; set; }

        /// <summary>
        /// the actual desc we want to edit like in the SUMItem
        /// </summary>
        public string RealDesc { get; set; }

        /// <summary>
        /// The arguments come in the order act, display act, desc, display desc, which differs from
        /// the order of the properties.
        /// </summary>
        public EstDataActivity(string realAct, string displayAct, string realDesc, string displayDesc)
        {
            RealAct = realAct;
            DisplayAct = displayAct;
            RealDesc = realDesc;
            DisplayDesc = displayDesc;
        }
    }
}
