/*
 * Answers whether a cat/sel pair has a default of the requested DefaultType by scanning the
 * contained entries in order with GetFirst and GetNext. Both public checks go through
 * DoesCatHaveDefault. It skips entries whose flag for that type is off or whose Cat differs. It
 * then accepts an entry with an empty Sel, a prefix match when SelStartsWith is set, or otherwise
 * an exact match. The first accepted entry ends the scan with true, and an empty container or no
 * accepted entry gives false.
 */
using Core.Data;
using Core.Sys;
using System;
using Jalterel.Core.Project;

namespace Ixrerio.Data
{
    public class FemaFloodCatDefaultsDoc : XactDocContainer<FemaFloodCatDefaultDoc>
    {
        public bool DoesCatHaveSpecificFemaFloodOPDefaults(string cat, string sel)
        {
            return DoesCatHaveDefault(cat, sel, FemaFloodCatDefaultDoc.DefaultType.NonOP);
        }

        public bool DoesCatHaveSpecificFemaFloodNonRecoverableDefaults(string cat, string sel)
        {
            return DoesCatHaveDefault(cat, sel, FemaFloodCatDefaultDoc.DefaultType.NonRecoverableDepreciation);
        }

        private bool DoesCatHaveDefault(string cat, string sel, FemaFloodCatDefaultDoc.DefaultType type)
        {
            FemaFloodCatDefaultDoc doc;
            if (GetFirst(out doc))
            {
                do
                {
                    if (type == FemaFloodCatDefaultDoc.DefaultType.NonOP && !doc.NonOPDefault) continue;

                    if (type == FemaFloodCatDefaultDoc.DefaultType.NonRecoverableDepreciation && !doc.NonRecoverableDepreciationDefault) continue;

                    if (cat != doc.Cat) continue;

                    // An entry with no Sel matches every sel in its category, including a null
                    // sel.
                    if (string.IsNullOrEmpty(doc.Sel))
                        return true;

                    if (doc.SelStartsWith)
                    {
                        if (!sel.StartsWith(doc.Sel))
                            continue;

                        return true;
                    }

                    if (sel != doc.Sel)
                        continue;

                    return true;
                } while (GetNext(ref doc));
            }
            return false;
        }
    } 
}
