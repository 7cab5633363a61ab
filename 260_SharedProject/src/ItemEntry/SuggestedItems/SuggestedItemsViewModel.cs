/*
 * Drives the suggested-items panel: it works out which of type of loss and room type are still
 * unknown, picks a title and subtitle from that, and lets the user set either one. Type of loss is
 * read from and written to the coverage loss info of the item entry operations; room type is read
 * from the selected grouping and written through the first selected sketch object's group type
 * property. GetModelState takes a fresh snapshot of the unknowns on every title or subtitle
 * request, and suggestion fetching and group selection pass straight through to the model.
 */
using Shared.Data;
using Shared.Extensions;
using Shared.Logging;
using Shared.Managers;
using Shared.Res;
using Shared.Xm8Operations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Xm8Operations;

namespace Shared.Project.ItemEntry.SuggestedItems
{
    public sealed class SuggestedItemsViewModel
    {
        private readonly SuggestedItemsModel _model;
        private readonly ISketchOperations _sketchOperations;
        private readonly Core.Interface.ITables.Translator _translator;
        private readonly Shared.Interfaces.IPreferences _preferences;

		/// <summary>
		/// Fixed at construction from whether the contractor estimate feature is available; it
		/// swaps loss wording for estimate wording in titles and subtitles.
		/// </summary>
		public bool IsContractorType { get; }

        /// <summary>
        /// True outside the global region; inside it, only for the en-GB and en-AU culture codes.
        /// </summary>
        public bool IsSuggestedItemsSupported
        {
            get
            {
                var cultureCode = _preferences.CultureCode;
                return
                    !Shared.Util.RegionUtil.IsGlobal
                    || cultureCode ==  "en-GB"
                    || cultureCode ==  "en-AU";
            }
        }

        internal SuggestedItemsViewModel(SuggestedItemsModel model, ISketchOperations sketchOps, Core.Interface.ITables.Translator translator)
        {
            _model = model;
            _sketchOperations = sketchOps;
            _translator = translator;
			var xm8InitialEstimateOperations = new Xm8EstimateOperations(_model.Xm8ItemEntryOperations.EDPL.ED.Xm8State);
			IsContractorType = xm8InitialEstimateOperations.IsAvailable(AvailableEnum.Contractor); 
            _preferences = FactoryManager.PreferenceFactory.Create();
        }

        /// <summary>
        /// Loss counts as unknown when the displayed type-of-loss text is empty. Room comes from
        /// NeedsRoomType, and because GetSelectedGroupString is empty unless exactly one room is
        /// selected, selecting several groups outside contents-only mode always flags Room.
        /// Example: two groups selected with the loss known gives Room alone.
        /// </summary>
        private ModelState GetModelState()
        {
            var theTypeOfLoss = GetSelectedTypeOfLoss();
            var theRoomType = GetSelectedGroupString();

            var properties = UnknownProperties.None;
            var needsTypeOfLoss = string.IsNullOrEmpty(theTypeOfLoss);
            var needsRoomType = NeedsRoomType(theRoomType);

            if (needsTypeOfLoss)
            {
                properties |= UnknownProperties.Loss;
            }

            if (needsRoomType)
            {
                properties |= UnknownProperties.Room;
            }

            return new ModelState(properties, theTypeOfLoss, theRoomType);
        }

        /// <summary>
        /// Contents-only entry never asks for a room type, and an empty room type always does.
        /// </summary>
        private bool NeedsRoomType(string currentRoomType)
        {
            if (_model.IsContentsOnly)
            {
                return false;
            }

            if (string.IsNullOrEmpty(currentRoomType))
            {
                return true;
            }

            var groups = _model.SelectedGroups;
            if (groups.Count() != 1)
            {
                return false;
            }

            if (_model.Xm8ItemEntryOperations.GetGroupingDoc(groups.ElementAt(0), out GroupingDoc grouping))
            {
                // Only a room grouping reports a room type as needed, even when a room type string
                // is present (the groupings here carry no structure/room kind: the sketch says).
                return grouping != null && _sketchOperations.IsRoom(groups.ElementAt(0));
            }

            return false;
        }

        /// <summary>
        /// Requires item entry not limited to contents, exactly one selected group, and a selected
        /// sketch object whose group type property offers at least one option. The options come
        /// from the sketch selection, not from the group list.
        /// </summary>
        public bool HasOneRoomSelected()
        {
            if (_model.IsContentsOnly)
            {
                return false;
            }

            if (_model.SelectedGroups.Count() != 1)
            {
                return false;
            }

            var possibleRoomTypes = GetPossibleRoomTypes();
            if (possibleRoomTypes.Count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// In the single-room branch the known value is named: loss unknown names the room, room
        /// unknown names the loss, and neither unknown names both. Outside it, Room alone falls to
        /// the default and names just the loss.
        /// </summary>
        public string GetTitle()
        {
            var modelState = GetModelState();

            if (HasOneRoomSelected())
            {
                switch (modelState.UnknownProperties)
                {
                    case UnknownProperties.Loss:
                        return RS.RELATED_TO(modelState.RoomType);

                    case UnknownProperties.Room:
                        return RS.RELATED_TO(modelState.TypeOfLoss);

                    case UnknownProperties.Loss | UnknownProperties.Room:
						if (!IsContractorType)
						{
							return RS.SET_LOSS_AND_ROOM_TYPE;
						}
						return RS.SET_ESTIMATE_AND_ROOM_TYPE;


                    default:
                        return RS.RELATED_TO_AND(modelState.TypeOfLoss, modelState.RoomType);
                }
            }

            switch (modelState.UnknownProperties)
            {
                case UnknownProperties.Loss:
                case UnknownProperties.Loss | UnknownProperties.Room:
					if (!IsContractorType)
					{
						return RS.SET_TYPE_OF_LOSS;
					}
					return RS.SET_TYPE_OF_ESTIMATE;
     
				default:
                    return RS.RELATED_TO(modelState.TypeOfLoss);
            }
        }

        /// <summary>
        /// Prompts for whichever value is missing and is empty once nothing is; without one room
        /// selected it prompts only while the loss is unknown.
        /// </summary>
        public string GetSubtitle()
        {
            var modelState = GetModelState();

            if (HasOneRoomSelected())
            {
                switch (modelState.UnknownProperties)
                {
                    case UnknownProperties.Loss:
						if (!IsContractorType)
						{
							return RS.SET_YOUR_TYPE_OF_LOSS_FOR;
						}
						return RS.SET_YOUR_TYPE_OF_ESIMATE_FOR;
                    case UnknownProperties.Room:
                        return RS.SET_YOUR_ROOM_TYPE_FOR;

                    case UnknownProperties.Loss | UnknownProperties.Room:
                        return RS.FOR_BETTER_SUGGESTIONS;

                    default:
                        return string.Empty;
                }
            }

            switch (modelState.UnknownProperties)
            {
                case UnknownProperties.Loss:
                case UnknownProperties.Loss | UnknownProperties.Room:
                    return RS.FOR_BETTER_SUGGESTIONS;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A new TypeOfLossModel is built from the global profile data on each call; nothing is
        /// cached here.
        /// </summary>
        public List<Shared.Data.LossTypeData> GetTypesOfLossList()
        {
            var types = new TypeOfLossModel(GlobalXm8StateWrapper.Xm8State.Xm8Tables.ProfileData, _translator);
            return types.TypeOfLossList;
        }

        /// <summary>
        /// Returns the display form of the stored code and description through the translator;
        /// GetModelState treats an empty result as loss unknown.
        /// </summary>
        public string GetSelectedTypeOfLoss()
        {
            var covLossDoc = _model.Xm8ItemEntryOperations.CoverageLossInfo;
            return _translator.TOLDescToDisplay(covLossDoc.TOLCode, covLossDoc.TOLDesc);
        }

        /// <summary>
        /// The call is ignored if either argument is empty. The untranslated description is what
        /// gets stored and logged, with the price list search page as the source, and translation
        /// happens only when reading in GetSelectedTypeOfLoss.
        /// </summary>
        public void SetSelectedTypeOfLoss(string tolCode, string untranslatedDesc)
        {
            if (string.IsNullOrEmpty(tolCode) || string.IsNullOrEmpty(untranslatedDesc))
            {
                return;
            }

            var tol = new TOLDoc
            {
                Code = tolCode,
                Desc = untranslatedDesc
            };

            _model.Xm8ItemEntryOperations.CoverageLossInfo.TOL = tol;
            ProjectLogger.TypeOfLossSelected(untranslatedDesc, NavigationPage.PLSearch);
        }

        /// <summary>
        /// Reads the first selected sketch object's properties and returns the display strings of
        /// its group type options. No selection, no such property or no options all give an empty
        /// list, never null.
        /// </summary>
        public List<string> GetPossibleRoomTypes()
        {
            var sketchBase = _sketchOperations.GetSelectedObjs();
            var props = new Sketch.Busi.Properties();
            sketchBase.FirstOrDefault()?.GetProperties(props);
            var roomTypeProp = props.FirstOrDefault(prop => prop.ID == Sketch.Busi.PropID.GroupType);
            var options = roomTypeProp?.GetOptions();
            return options?.Select(option => option.DisplayString)?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Only with one room selected and a grouping document found is the grouping's type turned
        /// into text through its description attribute; otherwise the result is empty.
        /// </summary>
        public string GetSelectedGroupString()
        {
            if (HasOneRoomSelected() &&
                _model.Xm8ItemEntryOperations.GetGroupingDoc(_model.SelectedGroups.First(), out GroupingDoc grouping))
            {
                return Core.Data.DescriptionRCCoreAttribute.GetDescription(grouping.Type);
            }

            return string.Empty;
        }

        /// <summary>
        /// The given display string is matched against the options, and a string with no match sets
        /// the value to null. SetProperty fills updateType by reference alongside the dependent
        /// properties, and that value is what UpdateAfterPropertyChange receives, so the two calls
        /// must stay in this order. Without a group type property nothing happens.
        /// </summary>
        public void SetRoomType(string roomType)
        {
            var sketchBase = _sketchOperations.GetSelectedObjs();
            var props = new Sketch.Busi.Properties();
            sketchBase.FirstOrDefault()?.GetProperties(props);
            var roomTypeProp = props.FirstOrDefault(prop => prop.ID == Sketch.Busi.PropID.GroupType);
            if (roomTypeProp != null)
            {
                var options = roomTypeProp.GetOptions();
                roomTypeProp.Value = options.FirstOrDefault(option => option.DisplayString == roomType)?.Item;
                var updateType = Sketch.Sys.UpdateType.NONE;
                var dependentProps = sketchBase.FirstOrDefault()?.GetDependentProps(roomTypeProp, props);
                sketchBase.FirstOrDefault()?.SetProperty(roomTypeProp, ref updateType, dependentProps);
                _sketchOperations.UpdateAfterPropertyChange(updateType);
            }
        }

        public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
        {
            _model.SelectedGroupsUpdated(newSelectedGroups);
        }

        public IEnumerable<string> GetSelectedRoomTypes()
        {
            return _model.SelectedRoomTypes;
        }

        public bool HasCachedSuggestedItems(PLCategoryType categoryType = PLCategoryType.None)
        {
            return _model.HasCachedSuggestedItems(categoryType);
        }

        /// <summary>
        /// ConfigureAwait(false) lets the result complete without returning to the caller's
        /// synchronization context.
        /// </summary>
        public async Task<SuggestedItemsResult> GetSuggestedItemsAsync(PLCategoryType categoryType, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await _model.GetSuggestedItemsAsync(categoryType, cancellationToken).ConfigureAwait(false);
        }

        public async Task<SuggestedItemsResult> GetSuggestedItemsForRecentlyAddedItemsAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return await _model.GetSuggestedItemsForRecentlyAddedItemsAsync(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Immutable snapshot of the unknown flags and the two display strings, used by a single
        /// title or subtitle call.
        /// </summary>
        struct ModelState
        {
            internal UnknownProperties UnknownProperties { get; }
            internal string TypeOfLoss { get; }
            internal string RoomType { get; }

            internal ModelState(UnknownProperties properties, string typeOfLoss, string roomType)
            {
                UnknownProperties = properties;
                TypeOfLoss = typeOfLoss;
                RoomType = roomType;
            }
        }        

        /// <summary>
        /// Flags combine: both unknown is Loss | Room, value 3, which the switches match as a case
        /// of its own.
        /// </summary>
        [Flags]
        private enum UnknownProperties
        {
            None = 0,
            Loss = 1 << 0,
            Room = 1 << 1
        }
    }
}
