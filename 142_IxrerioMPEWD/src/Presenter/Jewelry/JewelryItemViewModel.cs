/*
 * Holds the editable state of one jewelry line item and converts it to and from a JewelryItemDoc.
 * The owner supplies three callbacks at construction. The first is a dispatcher that RemoveStone
 * posts its work through. The second is a remover that receives this item. The third is an
 * importer that is handed a continuation, which fills EstimateID and Description. Setting Type
 * raises change notices for every property derived from it, and setting SettingMetalType does the
 * same for the prong-metal properties, so the view refreshes them. Stones are capped at
 * MAX_NUMBER_OF_STONES by toggling each stone's add command, and saving writes the ID, then the
 * settings, then the stones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    /// <summary>
    /// This viewmodel keeps tracks all the states associated with a specific item line UI 
    /// view element and coordinates interactions between different sub-ViewModels such as:
    /// <br/> <see cref="JewelryStoneViewModel"/>
    /// <br/>
    /// <br/>
    /// It does the following tasks:
    /// <br/>    Initializes all stone ViewModels
    /// <br/>    Prepares Logical states to be serialized for save
    /// <br/>
    /// </summary>
    public class JewelryItemViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// Shared by all instances. Once AddStone brings the count to this value it disables every
        /// stone's add command, and RemoveStone re-enables them once the count drops below it.
        /// </summary>
        private static int MAX_NUMBER_OF_STONES = 5;

        #region Construction/Initialization to present
        /// <summary>
        /// Only RemoveStone goes through this; when it is null, Dispatch drops the action without
        /// running it.
        /// </summary>
        public Action<Action> DispatchAction { get; set; }
        public Action<JewelryItemViewModel> RemoveAction { get; set; }
        /// <summary>
        /// The importer receives a continuation and passes it a JewelryImportItem, or null,
        /// whenever the import completes.
        /// </summary>
        public Action<Action<JewelryImportItem>> ImportAction { get; set; }
        /// <summary>
        /// -1 marks an item with no estimate ID; SaveItemDocID then gives it a generated ID from
        /// the caller's counter instead.
        /// </summary>
        public int EstimateID { get; set; }
        [NotNull]
        public JewelryItemViewModelTranslations Translations { get; private set; }

        /// <summary>
        /// Builds a blank item with default weight and length units, a single first stone, the full
        /// option lists, and the two prong-metal lists that ProngMetals chooses between.
        /// </summary>
        public JewelryItemViewModel(Action<Action> dispatchAction, Action<JewelryItemViewModel> removeAction, Action<Action<JewelryImportItem>> importAction)
        {
            Translations = new JewelryItemViewModelTranslations();
            EstimateID = -1;
            DispatchAction = dispatchAction;
            RemoveAction = removeAction;
            ImportAction = importAction;

            ExactWeight = new JewelryWeight();
            Length = new JewelryLength();

            // The lone stone is flagged as first; ClearStone and RestoreFromSave recreate this
            // same one-stone shape.
            Stones = new ObservableCollection<JewelryStoneViewModel>
            {
                new JewelryStoneViewModel(true, RemoveStone, AddStone, ClearStone)
            };

            Types = EnumWrapper<JewelryType>.GetValuesAsList();
            Genders = EnumWrapper<GenteelGender>.GetValuesAsList();
            SettingMetalTypes = EnumWrapper<JewelrySettingMetal>.GetValuesAsList();
            StoneSettings = EnumWrapper<StoneSettingWork>.GetValuesAsList();
            MetalWeights = EnumWrapper<JewelryMetalWeight>.GetValuesAsList();

            RemoveJewelryCommand = new RelayCommand(RemoveSelf);
            ImportFromEstimateCommand = new RelayCommand(ImportFromEstimate);

            _yellowGoldProngMetals = EnumWrapper<JewelryProngMetal>.GetValuesAsList();
            // Non-yellow metals are offered only Same and the two platinum prong choices, while
            // yellow gold gets every prong value.
            _whiteGoldProngMetals = EnumWrapper<JewelryProngMetal>.GetList(
                new[]
            {
                JewelryProngMetal.Same, 
                JewelryProngMetal._4ProngPlatinum, 
                JewelryProngMetal._6ProngPlatinum
            }.ToList());
        }

        public void Dispatch(Action action)
        {
            if (DispatchAction != null)
                DispatchAction(action);
        }

        public int ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                _itemNumber = value;
                // ItemNumberAsString is computed from _itemNumber, so its notice must be raised
                // here; no notice is raised for ItemNumber itself.
                OnChange(() => ItemNumberAsString);
            }
        }

        private int _itemNumber;
        
        public string ItemNumberAsString
        {
            get
            {
                // For example, an item number of 3 displays as "#3".
                return "#" + _itemNumber;
            }
        }

        /// <summary>
        /// Raises no change notice on its own; ImportFromEstimate signals it explicitly after
        /// changing it.
        /// </summary>
        public string Description { get; set; }

        #region Jewelry Settings
        public bool CustomSetting { get; set; }

        #region Weight
        public JewelryLength Length { get; set; }

        public JewelryWeight ExactWeight { get; set; }
        #endregion
        #endregion

        #region Lists

        private EnumWrapper<JewelryType> _type;

        public EnumWrapper<JewelryType> Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnChange(() => Type);

                // All of these derive from Type, mostly through AdditionalQuestion, so they are
                // re-announced here. ProngMetalVisibility is not among them because it depends
                // only on SettingMetalType.
                OnChange(() => GenderVisibility);
                OnChange(() => MetalStyles);
                OnChange(() => MetalStyleVisibility);
                OnChange(() => MetalWeightVisibility);
                OnChange(() => LengthVisibility);
                OnChange(() => StoneSettingVisibility);
                OnChange(() => ExactWeightVisibility);
                OnChange(() => CustomSettingVisibility);
                OnChange(() => SettingMetalTypeVisibility);
            }
        }

        public EnumWrapper<GenteelGender> Gender { get; set; }

        public EnumWrapper<JewelryMetalStyle> MetalStyle { get; set; }

        public EnumWrapper<JewelryProngMetal> ProngMetal { get; set; }

        public EnumWrapper<StoneSettingWork> StoneSetting { get; set; }

        private EnumWrapper<JewelrySettingMetal> _settingMetalType;

        public EnumWrapper<JewelrySettingMetal> SettingMetalType
        {
            get { return _settingMetalType; }
            set
            {
                // No notice is raised for SettingMetalType itself; only the two prong properties
                // computed from it are refreshed.
                _settingMetalType = value;

                OnChange(() => ProngMetalVisibility);
                OnChange(() => ProngMetals);
            }
        }

        public EnumWrapper<JewelryMetalWeight> MetalWeight { get; set; }

        public List<EnumWrapper<JewelryType>> Types { get; set; }

        public List<EnumWrapper<GenteelGender>> Genders { get; set; }

        List<EnumWrapper<JewelryProngMetal>> _whiteGoldProngMetals { get; set; }

        List<EnumWrapper<JewelryProngMetal>> _yellowGoldProngMetals { get; set; }

        public List<EnumWrapper<JewelryProngMetal>> ProngMetals
        {
            get
            {
                // Only the three yellow gold values select the full list; a null selection or any
                // other metal returns the restricted list.
                var isYellowOrNothingMetalTypeSelected = SettingMetalType != null
                    && (SettingMetalType.Value == JewelrySettingMetal._10YellowGold ||
                        SettingMetalType.Value == JewelrySettingMetal._14YellowGold ||
                        SettingMetalType.Value == JewelrySettingMetal._18YellowGold);

                return isYellowOrNothingMetalTypeSelected ? _yellowGoldProngMetals : _whiteGoldProngMetals;
            }
        }

        /// <summary>
        /// Earring offers every style except Standard, Pendant offers 4 prong and bezel, and
        /// Medallion offers standard and bezel. A null Type or any other type yields an empty list.
        /// </summary>
        public List<EnumWrapper<JewelryMetalStyle>> MetalStyles
        {
            get
            {
                List<EnumWrapper<JewelryMetalStyle>> items = null;

                if (Type != null)
                {
                    if (((JewelryType)Type) == JewelryType.Earring)
                    {
                        items = EnumWrapper<JewelryMetalStyle>.GetValuesAsList();
                        if (items != null)
                        {
                            items = items.Where(wrapper => wrapper != null && wrapper.Value != JewelryMetalStyle.Standard)
                                .ToList();
                        }
                    }
                    else if (((JewelryType)Type) == JewelryType.Pendant)
                    {
                        items = new List<EnumWrapper<JewelryMetalStyle>>
                        {
                            EnumWrapper<JewelryMetalStyle>.Get(JewelryMetalStyle._4Prong),
                            EnumWrapper<JewelryMetalStyle>.Get(JewelryMetalStyle.Bezel)
                        };
                    }
                    else if (((JewelryType)Type) == JewelryType.Medallion)
                    {
                        items = new List<EnumWrapper<JewelryMetalStyle>>
                        {
                            EnumWrapper<JewelryMetalStyle>.Get(JewelryMetalStyle.Standard),
                            EnumWrapper<JewelryMetalStyle>.Get(JewelryMetalStyle.Bezel)
                        };
                    }
                }

                items = items ?? new List<EnumWrapper<JewelryMetalStyle>>();
                // Reading this getter can change state. When the style question is shown and the
                // current MetalStyle is not among the offered items, MetalStyle is cleared without
                // a change notice. For example, a Standard style kept after switching to Earring
                // is dropped, provided Earring asks the MetalStyle question.
                if (MetalStyleVisibility == Visibility.Visible && !items.Contains(MetalStyle))
                {
                    MetalStyle = null;
                }

                return items;
            }
        }

        public List<EnumWrapper<StoneSettingWork>> StoneSettings { get; set; }

        public List<EnumWrapper<JewelrySettingMetal>> SettingMetalTypes { get; set; }

        public List<EnumWrapper<JewelryMetalWeight>> MetalWeights { get; set; }

        public ObservableCollection<JewelryStoneViewModel> Stones { get; private set; }
        #endregion

        #region Commands

        public RelayCommand RemoveJewelryCommand { get; set; }
        public RelayCommand ImportFromEstimateCommand { get; set; }

        #endregion
        #endregion

        #region View Properties
        /// <summary>
        /// Reads the AdditionalQuestion attribute of the selected type's value and returns null
        /// when no type is selected or the value has none. The visibility getters below and
        /// SaveItemDocAdditionalQuestion compare this text against fixed keys.
        /// </summary>
        private string AdditionalQuestion
        {
            get
            {
                if (Type == null)
                {
                    return null;
                }

                var info = Type.GetAttribute<AdditionalQuestion>();
                if (info == null)
                {
                    return null;
                }

                return info.Question;
            }
        }

        public Visibility GenderVisibility
        {
            get
            {
                return AdditionalQuestion == "Gender"
                    ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility MetalStyleVisibility
        {
            get
            {
                return AdditionalQuestion == "MetalStyle"
                    ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility MetalWeightVisibility
        {
            get
            {
                // The combined key "MetalWeightAndLength" shows both the weight field here and the
                // length field below.
                return (AdditionalQuestion == "MetalWeight"
                    || AdditionalQuestion == "MetalWeightAndLength")
                    ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility LengthVisibility
        {
            get
            {
                return AdditionalQuestion == "Length"
                    || AdditionalQuestion == "MetalWeightAndLength"
                    ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility StoneSettingVisibility
        {
            get
            {
                // Only StonesOnly shows the stone setting choice; a null Type collapses it.
                return Type != null && Type.Value == JewelryType.StonesOnly
                    ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility ExactWeightVisibility
        {
            get
            {
                // With no type selected this returns Visible, while SettingMetalTypeVisibility
                // returns Collapsed for the same state.
                return Type != null && Type.Value == JewelryType.StonesOnly
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }

        public Visibility CustomSettingVisibility
        {
            get
            {
                return Type != null && Type.Value == JewelryType.StonesOnly
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }

        public Visibility SettingMetalTypeVisibility
        {
            get
            {
                return Type != null && Type.Value != JewelryType.StonesOnly
                    ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility ProngMetalVisibility
        {
            get
            {
                // Visible only for the six yellow and white gold metals; a null selection or any
                // other metal collapses the prong choice.
                if (SettingMetalType != null)
                {
                    switch (SettingMetalType.Value)
                    {
                            case JewelrySettingMetal._10YellowGold:
                            case JewelrySettingMetal._14YellowGold:
                            case JewelrySettingMetal._18YellowGold:
                            case JewelrySettingMetal._10WhiteGold:
                            case JewelrySettingMetal._14WhiteGold:
                            case JewelrySettingMetal._18WhiteGold:
                        return Visibility.Visible;
                    }
                }

                return Visibility.Collapsed;
            }
        } 
        #endregion

        #region Behaviors

        /// <summary>
        /// Removal is left to the owner, which receives this instance; with no remover, nothing
        /// happens.
        /// </summary>
        public void RemoveSelf()
        {
            if (RemoveAction != null)
                RemoveAction(this);
        }

        /// <summary>
        /// The importer decides when the continuation runs. A null item leaves everything
        /// unchanged, and because EstimateID and Description do not notify on their own, their
        /// notices are raised here.
        /// </summary>
        public void ImportFromEstimate()
        {
            if (ImportAction != null)
                ImportAction(item =>
                {
                    if (item != null)
                    {
                        EstimateID = item.ItemID;
                        Description = item.Description;
                        OnChange(() => EstimateID);
                        OnChange(() => Description);
                    }
                });
        }

        public void RemoveStone(JewelryStoneViewModel stone)
        {
            // Runs through Dispatch, so with no dispatcher the stone is not removed. After a
            // removal brings the count below the cap, for example from 5 to 4, add is re-enabled
            // on every remaining stone.
            Dispatch(() =>
            {
                Stones.Remove(stone);

                if (Stones.Count < MAX_NUMBER_OF_STONES)
                {
                    foreach (var eachStone in Stones)
                    {
                        eachStone.AddStoneCommand.IsEnabled = true;
                    }
                }
            });
        }

        public void AddStone()
        {
            // The new stone is flagged first only when the list is empty. Unlike RemoveStone, this
            // runs directly rather than through Dispatch.
            var stone = new JewelryStoneViewModel(Stones.Count == 0, RemoveStone, AddStone, ClearStone);
            Stones.Add(stone);

            // Reaching the cap, for example on the fifth stone, disables add on every stone,
            // including the one just added.
            if (Stones.Count >= MAX_NUMBER_OF_STONES)
            {
                foreach (var eachStone in Stones)
                {
                    eachStone.AddStoneCommand.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Ignores its argument and empties the whole list from the end. It then adds one fresh
        /// first stone, so a cleared item keeps exactly one stone.
        /// </summary>
        public void ClearStone(JewelryStoneViewModel stone)
        {
            for (int i = Stones.Count; i > 0; --i)
            {
                Stones.RemoveAt(i - 1);
            }

            Stones.Add(new JewelryStoneViewModel(true, RemoveStone, AddStone, ClearStone));
        }
        #endregion

        #region Save and Restore
        /// <summary>
        /// Returns null for a null doc. It otherwise builds through the constructor, so the option
        /// lists and defaults are the same as for a new item, then overlays the saved values.
        /// </summary>
        public static JewelryItemViewModel RestoreFromSave(JewelryItemDoc saved, Action<Action> dispatchAction, Action<JewelryItemViewModel> removeAction, Action<Action<JewelryImportItem>> importAction)
        {
            if (saved == null) return null;

            var setting = saved.Setting;
            var self = new JewelryItemViewModel(dispatchAction, removeAction, importAction);

            // Drops the constructor's default stone, so that only the saved stones, or one fresh
            // stone, remain.
            self.Stones.Clear();
            
            // A saved ID of zero or below comes back as -1, so SaveItemDocID treats the item as
            // new again on the next save.
            self.EstimateID = saved.ID > 0 ? saved.ID : -1;
            self.Description = setting.Description;
            // Type must be set before RetrieveItemDocWeight, which skips everything when Type is
            // null or StonesOnly; setting it also raises the visibility notices.
            self.Type = EnumWrapper<JewelryType>.GetByName(setting.Type);
            self.CustomSetting = setting.CustomSetting;
            // Setting this through the property refreshes ProngMetals before ProngMetal is
            // assigned on the next line.
            self.SettingMetalType = EnumWrapper<JewelrySettingMetal>.GetByName(setting.MetalType);
            self.ProngMetal = EnumWrapper<JewelryProngMetal>.GetByName(setting.ProngHeadMetalType);

            self.Gender = EnumWrapper<GenteelGender>.GetByName(setting.Gender);
            self.MetalStyle = EnumWrapper<JewelryMetalStyle>.GetByName(setting.MetalStyle);
            self.StoneSetting = EnumWrapper<StoneSettingWork>.GetByName(setting.StoneSetting);

            // Only the number is restored, so the length unit stays at the constructor's default.
            self.Length.Length = setting.Length;

            self.RetrieveItemDocWeight(saved);

            var savedStones = saved.StoneItems;
            var doc = new JewelryStoneItemDoc();
            bool isFirstStone = true;
            // Walks the saved stones with GetFirst, then GetNext, stopping when GetNext returns
            // false or yields a null doc. Only the first restored stone is flagged as first.
            if (savedStones.GetFirst(doc))
            {
                do
                {
                    var stone = JewelryStoneViewModel.RestoreFromSave(doc, isFirstStone, self.RemoveStone, self.AddStone, self.ClearStone);
                    isFirstStone = false;

                    self.Stones.Add(stone);
                }
                while (savedStones.GetNext(doc, out doc) && doc != null);
            }
            else
            {
                // With no saved stones, one fresh first stone is added, matching the constructor's
                // state.
                isFirstStone = true;
                var freshStone = new JewelryStoneViewModel(isFirstStone, self.RemoveStone, self.AddStone, self.ClearStone);
                self.Stones.Add(freshStone);
            }

            return self;
        }

        /// <summary>
        /// The caller's counter is shared across items. Each item whose EstimateID is -1 takes its
        /// current value and decrements it, so a counter starting at -1 gives three new items -1,
        /// -2 and -3.
        /// </summary>
        public JewelryItemDoc SaveData(ref int idForCreatedItems)
        {
            var itemDoc = new JewelryItemDoc();

            SaveItemDocID(ref itemDoc, ref idForCreatedItems);
            SaveItemDocSetting(ref itemDoc);
            SaveItemDocStones(ref itemDoc);

            return itemDoc;
        }

        void SaveItemDocStones([NotNull] ref JewelryItemDoc itemDoc)
        {
            // Stones whose SaveData returns null are skipped without consuming an ID, so numbering
            // has no gaps. If the second of three returns null, the third is saved as 2.
            var id = 1;
            foreach (var eachStone in Stones)
            {
                var stoneItemDoc = eachStone.SaveData(id);
                if (stoneItemDoc != null)
                {
                    itemDoc.StoneItems.Add(stoneItemDoc);
                    ++id;
                }
            }
        }

        void SaveItemDocID([NotNull] ref JewelryItemDoc itemDoc, ref int idForAddedItems)
        {
            if (EstimateID == -1)
            {
                itemDoc.ID = idForAddedItems;
                --idForAddedItems;
            }
            else
            {
                itemDoc.ID = EstimateID;
            }
        }

        void SaveItemDocSetting([NotNull] ref JewelryItemDoc itemDoc)
        {
            // Null text and unselected choices become empty strings here, whereas
            // SaveItemDocAdditionalQuestion writes null for them.
            itemDoc.Setting.Description = Description != null ? Description.Trim() : string.Empty;
            itemDoc.Setting.Type = Type != null ? Type.Value.ToString() : string.Empty;
            itemDoc.Setting.CustomSetting = CustomSetting;
            itemDoc.Setting.MetalType = SettingMetalType != null ? SettingMetalType.Value.ToString() : string.Empty;
            itemDoc.Setting.ProngHeadMetalType = ProngMetal != null ? ProngMetal.Value.ToString() : string.Empty;

            SaveItemDocWeight(itemDoc);
            // Runs after SaveItemDocWeight, so for the MetalWeight and MetalWeightAndLength
            // questions the MetalWeight written there is written again, as null when none is
            // chosen.
            SaveItemDocAdditionalQuestion(ref itemDoc);
        }

        /// <summary>
        /// Mirrors SaveItemDocWeight: StonesOnly or typeless items restore no weight. The unit is
        /// looked up by its saved name.
        /// </summary>
        void RetrieveItemDocWeight([NotNull] JewelryItemDoc saved)
        {
            if (Type == null || Type.Value == JewelryType.StonesOnly) return;

            ExactWeight.Weight = saved.Setting.ExactMetalWeight;
            ExactWeight.Unit = EnumWrapper<JewelryWeightUnit>.GetByName(saved.Setting.MetalWeightType);
            MetalWeight = EnumWrapper<JewelryMetalWeight>.GetByName(saved.Setting.MetalWeight);
        }

        /// <summary>
        /// StonesOnly and typeless items save no weight. An exact weight above zero wins and is
        /// stored with its unit name. Otherwise, only the four listed types store a chosen
        /// MetalWeight, with the unit forced to Gram.
        /// </summary>
        void SaveItemDocWeight([NotNull] JewelryItemDoc itemDoc)
        {
            if (Type == null || Type.Value == JewelryType.StonesOnly) return;

            if (ExactWeight.Weight > 0)
            {
                itemDoc.Setting.ExactMetalWeight = ExactWeight.Weight;
                itemDoc.Setting.MetalWeightType = ExactWeight.Unit != null ? ExactWeight.Unit.Value.ToString() : string.Empty;
            }
            else if (Type.Value == JewelryType.MensRing ||
                     Type.Value == JewelryType.BridalSet ||
                     Type.Value == JewelryType.Necklace ||
                     Type.Value == JewelryType.BraceletStandard)
            {
                if (MetalWeight != null)
                {
                    itemDoc.Setting.MetalWeightType = JewelryWeightUnit.Gram.ToString();
                    itemDoc.Setting.MetalWeight = MetalWeight.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Writes only the field that matches the type's additional question, so the other question
        /// fields keep the new doc's defaults; an unset choice is written as null.
        /// </summary>
        void SaveItemDocAdditionalQuestion([NotNull] ref JewelryItemDoc itemDoc)
        {
            if (Type == null)
                return;

            var info = Type.GetAttribute<AdditionalQuestion>();
            if (info == null)
                return;

            var setting = itemDoc.Setting;
            switch (info.Question)
            {
                case "Gender":
                    setting.Gender = Gender != null ? Gender.Value.ToString() : null;
                    break;

                case "MetalStyle":
                    setting.MetalStyle = MetalStyle != null ? MetalStyle.Value.ToString() : null;
                    break;

                // No visibility getter uses this key; StoneSettingVisibility depends on the
                // StonesOnly type instead.
                case "StoneSetting":
                    setting.StoneSetting = StoneSetting != null ? StoneSetting.Value.ToString() : null;
                    break;

                case "MetalWeight":
                    setting.MetalWeight = MetalWeight != null ? MetalWeight.Value.ToString() : null;
                    break;

                case "MetalWeightAndLength":
                    setting.MetalWeight = MetalWeight != null ? MetalWeight.Value.ToString() : null;
                    // Length is saved here and also for a type asking only "Length".
                    setting.Length = Length.Length;
                    break;

                case "Length":
                    setting.Length = Length.Length;
                    break;
            }
        }
        #endregion
    }
}
