/*
 * Turns a grouping display name into a grouping code. The name is passed through the Translator's
 * GrpDescToDisplay and then SketchClient.GetValidCodeFromName. A null name gives string.Empty
 * instead of a code.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class GroupingNameToCodeConverter
    {
        public Translator Translator { get; set; }

        public GroupingNameToCodeConverter(Translator translator)
        {
            Translator = translator;
        }

        /// <summary>
        /// A null name returns string.Empty without touching the Translator. Any other name,
        /// including an empty one, goes through both conversion steps.
        /// </summary>
        public string GetGroupingCode(string groupingDisplayName)
        {
            if (groupingDisplayName != null)
            {
                string grpDesc = groupingDisplayName;
                grpDesc = Translator.GrpDescToDisplay(grpDesc);
                return SketchClient.GetValidCodeFromName(grpDesc);
            }
            return string.Empty;
        }
    }
}
