/*
 * Describes a collaboration change to an item as old and new description, quantity, age and cost,
 * plus images and a note attached with the update. Ages are set as separate year and month counts,
 * readable only through the combined, rounded fractional-year properties. The Changed flags
 * compare each old value with its new one. OldItemStr and NewItemStr each build one localized
 * summary line, and ToString joins them. ImageData carries the details of each image in NewImages.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Ixrerio.Data.Res;
using Core.Sys;
namespace Ixrerio.Busi.Collaboration
{
    public class AddInfoItem : CollabItem
    {
        /// <summary>
        /// The old format has eight slots and the new one adds two for the added-images label and
        /// its yes/no text. {5:0.#} prints age with at most one decimal, so 2.33 shows as 2.3, and
        /// {7:C} prints cost as currency in the current culture.
        /// </summary>
        const string _oldFormatStr = "{0} {1}; {2} {3}; {4} {5:0.#}; {6} {7:C}";
        const string _newFormatStr = "{0} {1}; {2} {3}; {4} {5:0.#}; {6} {7:C}; {8} {9}";

        //old
        public string OldDescription { get; set; }
        public int OldQuantity { get; set; }
        public int OldAgeMonths { private get; set; }
        public int OldAgeYears { private get; set; }
        /// <summary>
        /// Dividing by 12.0 keeps the month part fractional: 3 years and 6 months give 3.5, where
        /// integer division would drop the months.
        /// </summary>
        public double OldAge { get { return SysMath.Round(OldAgeYears + (OldAgeMonths / 12.0), 2); } }
        public double OldCost { get; set; }
        //new                                                                                         
        public string NewDescription { get; set; }
        public int NewQuantity { get; set; }
        public int NewAgeMonths { private get; set; }
        public int NewAgeYears { private get; set; }
        public double NewAge { get { return SysMath.Round(NewAgeYears + (NewAgeMonths / 12.0), 2); } }
        public double NewCost { get; set; }
        public IEnumerable<ImageData> NewImages { get; set; }
        public string NewImageStr { get { return ImagesAdded ? RS.EWD2_YES : RS.EWD2_NO; } }
        /// <summary>
        /// False for both a null and an empty sequence; Count() enumerates NewImages on every read.
        /// </summary>
        public bool ImagesAdded { get { return NewImages != null && NewImages.Count() > 0; } }
        public string Note { get; set; }
        public bool NoteAdded { get { return !string.IsNullOrEmpty(Note); } }
        //changed
        public bool DescriptionChanged { get { return OldDescription != NewDescription; } }
        public bool QtyChanged { get { return OldQuantity != NewQuantity; } }
        public bool AgeChanged { get { return OldAge != NewAge; } }
        public bool CostChanged { get { return OldCost != NewCost; } }
        //str
        public string OldItemStr
        {
            get { return string.Format(_oldFormatStr, RS.COLLAB_ORIGINAL_INFO, OldDescription, RS.EWD2_QTY, OldQuantity, RS.EWD2_AGE, OldAge, RS.COLLAB_COST_TO_REPLACE_EACH, OldCost); }
        }
        public string NewItemStr
        {
            get
            {
                return string.Format
                (
                    _newFormatStr,
                    RS.COLLAB_UPDATED_INFO,
                    NewDescription,
                    RS.EWD2_QTY,
                    NewQuantity,
                    RS.EWD2_AGE,
                    NewAge,
                    RS.COLLAB_COST_TO_REPLACE_EACH,
                    NewCost,
                    RS.COLLAB_ADDED_IMAGES,
                    NewImageStr
                );
            }
        }
        
        public override string ToString()
        {
            return string.Format("{0}\r\n{1}\r\n", OldItemStr, NewItemStr);
        }
    }

    public class ImageData
    {
        public string XssPath { get; set; }
        public string Desc { get; set; }
        public string Name { get; set; }
        public XWDateTime DateTaken { get; set; }
        public string TakenBy { get; set; }
    }
}
