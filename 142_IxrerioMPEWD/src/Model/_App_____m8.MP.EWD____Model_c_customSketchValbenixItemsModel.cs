/*
 * Holds the line-item state for the sketch items screen: estimate data, the EDPL and the
 * workspace, all fixed at construction, plus three item collections, a generated-item count and UI
 * selection state. The three collections are created empty once and their references cannot be
 * replaced, so callers must change their contents instead. Only LineItemsToDisplay is observable.
 */
using Core.Sys.Windows;
using Sketch.Interface;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Ixrerio.MP.EWD.Model
{
    public class SketchValbenixItemsModel : IModel
    {
        public ObservableCollection<IValbenixItemsLineItem> LineItemsToDisplay { get; }
        
        public List<IValbenixItemsLineItem> LineItems { get; }

        public List<IValbenixItemsLineItem> ItemsFromSelection { get; }

        public int NumOfValbenixItemsGenerated { get; set; }

        public EDPL EDPL { get; }

        public EstData EstData { get; }

        public ISketchWorkspace SketchWorkspace { get; }

        public bool GroupToggleBtnChecked { get; set; }

        public int DisplayModeComboBoxSelIndex { get; set; }

        /// <summary>
        /// Both text properties read their resource on every access.
        /// </summary>
        public string ItemNotFoundInPlDialogMsg => RS.VALBENIX_ITEMS_ITEM_NOT_FOUND_IN_PL_DIALOG_MSG;

        public string ValbenixItems => RS.VALBENIX_ITEMS;

        public SketchValbenixItemsModel([NotNull]EstData estData, [NotNull]EDPL edpl, [NotNull]ISketchWorkspace sketchWorkspace)
        {
            EstData = estData;
            EDPL = edpl;
            SketchWorkspace = sketchWorkspace;
            LineItemsToDisplay = new ObservableCollection<IValbenixItemsLineItem>();
            LineItems = new List<IValbenixItemsLineItem>();
            ItemsFromSelection = new List<IValbenixItemsLineItem>();
        }
    }
}
