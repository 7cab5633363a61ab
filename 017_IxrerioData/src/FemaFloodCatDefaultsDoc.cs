/*
 * Holds FEMA_FLOOD_CAT_DEFAULT entries and answers whether a category and selector pair has its
 * own flood defaults of one kind. Both public queries pass a DefaultType to one private scan. The
 * scan walks the children with GetFirst and GetNext and returns true at the first entry that fits.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class FemaFloodCatDefaultsDoc : XactDocContainer<FemaFloodCatDefaultDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FEMA_FLOOD_CAT_DEFAULTS");

        public FemaFloodCatDefaultsDoc()
            : base(TAG_NAME)
        {
        }

        public FemaFloodCatDefaultsDoc([Core.Sys.NoRes.NotNull] FemaFloodCatDefaultsDoc peer) : base(peer)
        {
        }

        public FemaFloodCatDefaultsDoc([Core.Sys.NoRes.NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        public bool DoesCatHaveSpecificFemaFloodOPDefaults(string cat, string sel)
        {
            return DoesCatHaveDefault(cat, sel, FemaFloodCatDefaultDoc.DefaultType.NonOP);
        }

        public bool DoesCatHaveSpecificFemaFloodNonRecoverableDefaults(string cat, string sel)
        {
            return DoesCatHaveDefault(cat, sel, FemaFloodCatDefaultDoc.DefaultType.NonRecoverableDepreciation);
        }

        /// <summary>
        /// Walks the children in order. An entry counts only if its flag for the requested type is
        /// set and its Cat equals cat exactly, which is a case-sensitive comparison. An empty Sel
        /// then matches any selector. With SelStartsWith set, sel must begin with Sel; otherwise
        /// sel must equal Sel. Example: an entry with Cat "WTR", Sel "EQ" and SelStartsWith true
        /// matches sel "EQU" but not "XEQ". Returns false when there are no children or none fit.
        /// </summary>
        private bool DoesCatHaveDefault(string cat, string sel, FemaFloodCatDefaultDoc.DefaultType type)
        {
            if (GetFirst(out FemaFloodCatDefaultDoc def))
            {
                do
                {
                    if (type == FemaFloodCatDefaultDoc.DefaultType.NonOP && !def.NonOPDefault)
                    {
                        // Inside a do-while, continue jumps to the GetNext condition, so the scan
                        // moves on to the next entry rather than restarting.
                        continue;
                    }

                    if (type == FemaFloodCatDefaultDoc.DefaultType.NonRecoverableDepreciation && !def.NonRecoverableDepreciationDefault)
                    {
                        continue;
                    }

                    //Cat needs to match
                    if (cat != def.Cat)
                    {
                        continue;
                    }

                    //If there is no default sel code then the match is complete
                    if (string.IsNullOrEmpty(def.Sel))
                    {
                        return true;
                    }

                    if (def.SelStartsWith)
                    {
                        // A failed prefix test skips the exact-equality check below.
                        if (sel.StartsWith(def.Sel)) return true;
                        continue;
                    }
                    else
                    {
                        //Sel needs to match
                        if (sel != def.Sel)
                        {
                            continue;
                        }
                    }

                    //If we get here then the cat and sel match
                    return true;
                } while (GetNext(ref def));
            }
            return false;
        }
    }
}
