/*
 * Holds per-state depreciation defaults under a DEPRECIATION_DEFAULTS element and upgrades older
 * data. Lookups by state fall back to an entry for the unassigned state "00", which is created and
 * added the first time it is needed. A version attribute drives conversion: version-0 data kept
 * maxDepr and minDepr on the container itself. DoConvert0To1 pushes those values down into the
 * entries, removes them from the container, and sets the version to 1.
 */
using Core.Sys;
using System;

namespace Ixrerio.Data
{
    [ClassCertified(Review = ClassReview.Needs)]
    public class DepreciationDefaultsDoc : XactDocContainer<DepreciationDefaultDoc>
    {
        public const int CURRENT_VERSION = 1;
        public const string UnassignedStateName = "00";

        public XMLTag TagId
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Runs the upgrade at once, so an element whose stored version is below 1 is converted
        /// before any lookup.
        /// </summary>
        public DepreciationDefaultsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
            DoConvert();
        }

        /// <summary>
        /// A new element starts at the current version, so it never takes the conversion path.
        /// </summary>
        public DepreciationDefaultsDoc()
            : base(TAG_ID)
        {
            Version = CURRENT_VERSION;
        }

        public DepreciationDefaultsDoc([NotNull]DepreciationDefaultsDoc peer)
            : base(peer)
        {
        }

        public int Version
        {
            get { return ReadInt(ATTR_VERSION); }
            set { Write(ATTR_VERSION, value); }
        }

        /// <summary>
        /// Returns true when the state or the "00" entry is found; false means doc is a new empty
        /// "00" entry just added. Example: "TX" missing and "00" present gives the "00" entry and
        /// true; both missing gives a fresh "00" entry and false.
        /// </summary>
        public bool Get([NotNull] string state, [NotNull] out DepreciationDefaultDoc doc)
        {
            return base.Get(state, out doc) || GetDefaultsForUnassignedState(out doc);
        }

        /// <summary>
        /// The lookup itself changes the container when "00" is missing. A false result reports
        /// that the entry was just created rather than found.
        /// </summary>
        public bool GetDefaultsForUnassignedState([NotNull] out DepreciationDefaultDoc doc)
        {
            if (!base.Get(UnassignedStateName, out doc))
            {
                doc = new DepreciationDefaultDoc { State = UnassignedStateName };
                Add(doc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the version ends at CURRENT_VERSION. A stored version above it
        /// skips conversion and returns false.
        /// </summary>
        protected override bool CheckConvert()
        {
            base.CheckConvert();
            if (Version < CURRENT_VERSION)
            { DoConvert(); }
            return Version == CURRENT_VERSION;
        }

        private void DoConvert()
        {
            int version = Version;
            if (version < 1)
            { DoConvert0To1(); }
        }

        private void DoConvert0To1()
        {
            XMLTag tagMaxDepr = XMLTagStrings.GetTag("maxDepr");
            XMLTag tagMinDepr = XMLTagStrings.GetTag("minDepr");
            // NaN stands for an absent attribute, so a stored value of 0 is still carried over.
            double maxDepr = AttributeExists(tagMaxDepr) ? ReadDouble(tagMaxDepr) : double.NaN;
            double minDepr = AttributeExists(tagMinDepr) ? ReadDouble(tagMinDepr) : double.NaN;
            if (!double.IsNaN(maxDepr) || !double.IsNaN(minDepr))
            {
                DepreciationDefaultDoc doc;
                // Creates the "00" entry if needed, so the old container-level values survive even
                // when no state entries exist yet.
                Get(UnassignedStateName, out doc);
                if (!double.IsNaN(maxDepr))
                { doc.MaxDepreciation = maxDepr; }
                if (!double.IsNaN(minDepr))
                { doc.MinDepreciation = minDepr; }
                // Then writes the same values into every entry, "00" included, overwriting values
                // already stored there.
                if (GetFirst(out doc))
                {
                    do
                    {
                        if (!double.IsNaN(maxDepr))
                        { doc.MaxDepreciation = maxDepr; }
                        if (!double.IsNaN(minDepr))
                        { doc.MinDepreciation = minDepr; }
                    } while (GetNext(ref doc));
                }
            }
            // The old attributes are removed and the version set even when neither attribute
            // existed. With the version at 1, DoConvert never calls this method again.
            RemoveAttribute(tagMinDepr);
            RemoveAttribute(tagMaxDepr);
            Version = CURRENT_VERSION;
        }

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DEPRECIATION_DEFAULTS");
        private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
    }
}
