/*
 * Holds the state behind the sketch item-action screen: estimate data, the EDPL, filters, and the
 * flags and counters the UI reads, plus messaging passed through to the sketch workspace. Two text
 * properties are derived on every read. AddItemsStr uses the attention resource formatted with the
 * count when AttentionNeededForQuestion is set. ValbenixItemsVersion is empty whenever attention
 * is needed or items were added.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Core.Sys.Windows;
using Sketch.Interface;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.Sys.NoRes;

namespace Ixrerio.MP.EWD.Model
{
    public class SketchValbenixItemsActionModel : IModel
    {
        private ISketchWorkspace _sketchWorkspace;

        public EstData EstData { get; private set; }

        public EDPL EDPL { get; private set; }

        public ISketchWorkspace SketchWorkspace => _sketchWorkspace;

        public ObservableCollection<ValbenixItemActionItemFilter> Filters { get; set; }

        public bool ConflictResNeeded { get; set; }

        public bool IsProfileDefaultsSelected { get; set; }

        public bool ShowUserSetBtn { get; set; }

        public bool IsReadOnly { get; set; }

        public int NumOfAttentionNeededObjs { get; set; }

        /// <summary>
        /// The choice depends on AttentionNeededForQuestion, not on whether
        /// NumOfAttentionNeededObjs is above zero.
        /// </summary>
        public string AddItemsStr => AttentionNeededForQuestion ?
                                     RS.ADD_VALBENIX_ITEMS_ATTENTION(NumOfAttentionNeededObjs) :
                                     RS.ADD_VALBENIX_ITEMS;

        public bool AddValbenixItemsBtnIsValid { get; set; }

        public bool AttentionNeededForQuestion { get; set; }

        public bool ShowAllItems { get; set; }

        public bool ValbenixItemsAdded { get; set; }

        public string ValbenixItemsAddedText { get; set; }

        public bool CanValbenixItemsUndo { get; set; }

        public bool CanValbenixItemsRedo { get; set;}

        /// <summary>
        /// For example, NumOfAttentionNeededObjs 2 gives an empty string whatever
        /// ValbenixItemsAdded holds. Only a count of 0 with ValbenixItemsAdded false reads the
        /// workspace version.
        /// </summary>
        public string ValbenixItemsVersion => NumOfAttentionNeededObjs > 0 || ValbenixItemsAdded ? string.Empty : _sketchWorkspace.ValbenixItemsVersion;

        public bool ShowAnnotationsIsChecked { get; set; }




        public SketchValbenixItemsActionModel([NotNull] EstData estData, [NotNull]EDPL edpl, ISketchWorkspace sketchWorkspace)
        {
            EstData = estData;
            EDPL = edpl;
            // Filters begins as an empty collection, so callers can add to it straight away.
            Filters = new ObservableCollection<ValbenixItemActionItemFilter>();
            _sketchWorkspace = sketchWorkspace;
        }

        public void SendSketchMessage(MESSAGE_ID msg, List<object> data)
        {
            // A null workspace makes this call do nothing.
            _sketchWorkspace?.SendSketchMessage(msg, data);
        }
    }
}
