/*
 * A tax jurisdiction grid row. Name reads the jurisdiction's Text, and a missing id is stored as
 * an empty string.
 */
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.Proj.Model
{
    public class TaxJurisdictionGridRow
    {
        public string Name => Jurisdiction.Text;
        public JurisdictionList Jurisdiction { get; }
        public bool IsSelectable { get; }

        public TaxJurisdictionGridRow(
            string jurisdiction,
            string id = null,
            bool selectable = true)
        {
            Jurisdiction = new JurisdictionList(jurisdiction);
            Jurisdiction.JurisdictionId = id ?? "";
            IsSelectable = selectable;
        }
    }
}
