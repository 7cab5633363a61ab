/*
 * Backs one grid row describing a group of stones: the chosen stone type, cut, count, carat weight
 * and quality, plus the option lists the row's pickers bind to. The row does not remove, clear or
 * add rows itself; its commands hand the work to callbacks supplied by whoever owns the rows.
 * SaveData turns the row into a JewelryStoneItemDoc, storing each enum choice by name.
 * RestoreFromSave rebuilds a row from such a doc by looking those names up again.
 */
using Ixrerio.Data.Res;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    /// <summary>
    /// This is the view model for a grid row of stone selections and descriptions.
    /// </summary>
    public class JewelryStoneViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        private EnumWrapper<StoneType> _stone;

        public Action<JewelryStoneViewModel> RemoveAction { get; set; }
        public Action<JewelryStoneViewModel> ClearAction { get; set; }
        public RelayCommand RemoveStoneCommand { get; set; }
        public RelayCommand AddStoneCommand { get; set; }
        public RelayCommand ClearStoneCommand { get; set; }

        [NotNull]
        public JewelryStoneViewModelTranslations Translations { get; private set; }

        public EnumWrapper<StoneCut> Cut { get; set; }

        public EnumWrapper<StoneType> Stone
        {
            get { return _stone; }
            set
            {
                _stone = value;
                // IsDiamond has no setter and is computed from _stone, so raising its change here
                // is the only way bound views learn that it changed; without it, diamond-specific
                // inputs would not refresh when the stone type changes.
                OnChange(() => Stone);
                OnChange(() => IsDiamond);
            }
        }

        public int StoneCount { get; set; }

        public decimal WeightInCarats { get; set; }

        public JewelryStoneQuality Quality { get; set; }

        // The cuts and stones lists are in the view model; this code returns a value list
        // so the view can bind to it.
        public List<object> Cuts { get; set; }

        public List<EnumWrapper<StoneType>> Stones { get; set; }

        public string MainStoneOrOtherStoneText { get; set; }

        public bool IsMainStone { get; private set; }

        public bool IsDiamond
        {
            get
            {
                // No stone chosen counts as not a diamond.
                return _stone != null && _stone.Value == StoneType.Diamond;
            }
        }

        public Visibility RemoveButtonVisibility { get; set; }

        public JewelryStoneViewModel(bool isMainStone, [NotNull]Action<JewelryStoneViewModel> removeAction, [NotNull]Action addStoneAction, [NotNull]Action<JewelryStoneViewModel> clearAction)
        {
            Translations = new JewelryStoneViewModelTranslations();

            MainStoneOrOtherStoneText = isMainStone ? " Main Stone(s):" : "Other Stone(s):";
            IsMainStone = isMainStone;
            Quality = new JewelryStoneQuality();
            Cuts = GetCutsWithLineBreak();
            Stones = EnumWrapper<StoneType>.GetValuesAsList();
            RemoveAction = removeAction;
            RemoveStoneCommand = new RelayCommand(RemoveThis);
            // The add callback is wrapped directly and takes no argument, unlike remove and clear,
            // which pass this row to the owner.
            AddStoneCommand = new RelayCommand(addStoneAction);
            ClearAction = clearAction;
            ClearStoneCommand = new RelayCommand(ClearThis);
        }

        /// <summary>
        /// Gets the cuts with a line break (a <see cref="Separator"/>) after princess-cut.
        /// </summary>
        public List<object> GetCutsWithLineBreak()
        {
            // A single Separator instance is inserted right after the Princess entry, e.g. [A,
            // Princess, B] becomes [A, Princess, separator, B]; if Princess is absent, no
            // separator is added.
            var line = new Separator();
            var cutTypes = EnumWrapper<StoneCut>.GetValuesAsList();
            var cuts = new List<object>();
            foreach (var cut in cutTypes)
            {
                cuts.Add(cut);

                if (cut != null && cut.Value.Equals(StoneCut.Princess))
                {
                    cuts.Add(line);
                }
            }
            return cuts;
        }

        public void RemoveThis()
        {
            if (RemoveAction != null)
            {
                RemoveAction(this);
            }
        }

        public void ClearThis()
        {
            if (ClearAction != null)
            {
                ClearAction(this);
            }
        }

        // Copies the fields of the view model into a stone item doc.

        internal JewelryStoneItemDoc SaveData(int idForAddedItems)
        {
            // A row with no stone type chosen produces no doc, so callers must expect null.
            if (Stone == null)
            {
                return null;
            }

            // The caller supplies the ID; a missing cut is saved as null. Enum values are stored
            // by their names, which RestoreFromSave reads back with GetByName.
            var jsid = new JewelryStoneItemDoc()
            {
                ID = idForAddedItems,
                StoneType = Stone.Value.ToString(),
                Number = StoneCount,
                Cut = Cut != null ? Cut.Value.ToString() : null,
                CaratWeight = WeightInCarats
            };

            // Diamonds save only color and clarity, other stones only the general quality; the
            // fields that do not apply stay unset in the doc.
            if (Stone.Value == StoneType.Diamond)
            {
                jsid.Color = Quality.Color != null ? Quality.Color.Value.ToString() : null;
                jsid.Clarity = Quality.Clarity != null ? Quality.Clarity.Value.ToString() : null;
            }
            else
            {
                jsid.Quality = Quality.Quality != null ? Quality.Quality.Value.ToString() : null;
            }

            return jsid;
        }

        internal static JewelryStoneViewModel RestoreFromSave(
            [NotNull]JewelryStoneItemDoc savedStone,
            bool isFirst,
            [NotNull]Action<JewelryStoneViewModel> removeAction,
            [NotNull]Action addStoneAction,
            [NotNull]Action<JewelryStoneViewModel> clearAction)
        {
            // Stone is assigned through its property, so change notifications fire. The nested
            // Quality initializer sets members on the object the constructor created rather than
            // replacing it. All three quality fields are restored whatever the stone type, and
            // isFirst becomes the row's main-stone flag.
            return new JewelryStoneViewModel(isFirst, removeAction, addStoneAction, clearAction)
                   {
                       Stone = EnumWrapper<StoneType>.GetByName(savedStone.StoneType),
                       StoneCount = savedStone.Number,
                       Cut = EnumWrapper<StoneCut>.GetByName(savedStone.Cut),
                       WeightInCarats = savedStone.CaratWeight,
                       Quality =
                       {
                           Color = EnumWrapper<StoneColor>.GetByName(savedStone.Color),
                           Clarity = EnumWrapper<StoneClarity>.GetByName(savedStone.Clarity),
                           Quality = EnumWrapper<StoneQuality>.GetByName(savedStone.Quality)
                       }
                   };
        }
    }
}
