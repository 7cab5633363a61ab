/*
 * Holds one sample entry's editable fields, filled once in the constructor from a summary item
 * document. It sets a translated description, comma-joined room names and fixed defaults such as
 * unit "SF" and empty notes.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class LanneraSampleItemModel
    {
        readonly IXm8State _state;
        readonly EstData _estData;
        
        public LANNERAItemSampleType SampleType { get; set; }

        public bool IsSampleSubmission { get; set; }

        [CanBeNull]
        public string Category { get; set; }

        [CanBeNull]
        public string Selection { get; set; }

        [NotNull]
        public string SampleDescription { get; set; }

        [NotNull]
        public string RoomName { get; set; }

        [NotNull]
        public string UnitOfMeasure { get; set; }

        [NotNull]
        public bool AllowSquares { get; set; }

        public double LaborRate { get; set; }

        [CanBeNull]
        public string SampleColor { get; set; }

        public bool IsTestingForAsbestos { get; set; }

        public double LossArea { get; set; }

        [NotNull]
        public string Notes { get; set; }

        public int SumID { get; private set; }

        public LanneraSampleItemModel([NotNull] EstData estData, [NotNull] SumItemDoc itemDoc, LANNERAItemSampleType sampleType)
        {
            _estData = estData;
            _state = estData.Xm8State;
            SampleType = sampleType;

            IsSampleSubmission = true;
            Category = itemDoc.Cat;
            Selection = itemDoc.Sel;
            SampleDescription = _state.Translator.ItemDescToDisplay(itemDoc.Cat, itemDoc.Sel, itemDoc.Desc);
            RoomName = GetLanneraItemRooms(itemDoc.ID);
            // Squares are allowed only for categories SDG and RFG, compared case-insensitively
            // through ToUpper.
            AllowSquares = itemDoc.Cat.ToUpper() == "SDG" || itemDoc.Cat.ToUpper() == "RFG";
            UnitOfMeasure = "SF";
            Notes = string.Empty;

            SumID = itemDoc.ID;
        }


        /// <summary>
        /// Gathers the group ID of each quick-lookup link in order, then appends each group's
        /// translated description. Duplicate IDs repeat the name.
        /// </summary>
        [NotNull]
        string GetLanneraItemRooms(int sumID)
        {
            List<int> grpIDs = new List<int>();
            QuickLookupSum qlSum = _estData.QuickLookup.GetQLSum(sumID);
            for(int c =0; c< qlSum.LinLinkCount; c++)
            {
                grpIDs.Add(qlSum.GetNthLinLink(c).GrpID);
            }

            string roomName = string.Empty;
            foreach (int grpID in grpIDs)
            {
                // The comma is added before the lookup, so a group that is not found leaves an
                // empty slot; for example, a first group "A" and a missing second group give "A,".
                if (roomName.Length > 0) roomName += ",";
                GroupingDoc groupingDoc;
                if (_estData.Get(grpID, out groupingDoc))
                {
                    roomName += _state.Translator.GrpDescToDisplay(groupingDoc.Desc);
                }
            }

            return roomName;
        }
    }
}
