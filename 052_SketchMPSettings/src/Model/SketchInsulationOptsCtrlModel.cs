/*
 * Presents one InsulationOpts object, held in the inherited _opts field, as bindable properties
 * for an insulation settings control. Each of the four string choices is paired with a list of
 * SKDDItem entries and a selected index. Every value property reads and writes straight through to
 * _opts, so the model keeps no copy of its own. LoadComboLists fills the lists and derives the
 * indices from the current values, and each string setter re-derives its own index. SetFields
 * pulls values in from an IInsulationOpts, GetOpts hands back the same _opts, and CompareData
 * reports whether another options object matches.
 */
using System.Collections.ObjectModel;
using Sketch.Interface;

/// <summary>
/// View model that represents the data for a data entry control
/// </summary>
namespace Sketch.MP.Settings.Model 
{
    public class SketchInsulationOptsCtrlModel : SketchOptionsCtrlModel
    {

        #region Fields

        /// <summary>
        /// Every property casts _opts to InsulationOpts on each access, so _opts must hold that
        /// type; any other SketchOpts type throws InvalidCastException. The five flags have no list
        /// or index.
        /// </summary>
        public bool DoCeilingInsul
        {
            get { return ((InsulationOpts)_opts).DoCeilingInsul; }
            set { ((InsulationOpts)_opts).DoCeilingInsul = value; }
        }

        public bool DoExtWallInsul
        {
            get { return ((InsulationOpts)_opts).DoExtWallInsul; }
            set { ((InsulationOpts)_opts).DoExtWallInsul = value; }
        }

        public bool DoFloorInsul
        {
            get { return ((InsulationOpts)_opts).DoFloorInsul; }
            set { ((InsulationOpts)_opts).DoFloorInsul = value; }
        }

        public bool DoIntWallInsul
        {
            get { return ((InsulationOpts)_opts).DoIntWallInsul; }
            set { ((InsulationOpts)_opts).DoIntWallInsul = value; }
        }

        public bool DoWallInsul
        {
            get { return ((InsulationOpts)_opts).DoWallInsul; }
            set { ((InsulationOpts)_opts).DoWallInsul = value; }
        }

        public string CeilingInsul
        {
            get { return ((InsulationOpts)_opts).CeilingInsul; }
            // The value is stored first and then located in CeilingInsulList, so the index follows
            // the value. The three setters below do the same with their own lists. Until a list
            // has been assigned, the list passed here is null.
            set
            {
                ((InsulationOpts)_opts).CeilingInsul = value;
                SelectedCeilingInsul = GetSelectedIndex(CeilingInsulList, CeilingInsul);
            }
        }

        public string ExtWallInsul
        {
            get { return ((InsulationOpts)_opts).ExtWallInsul; }
            set
            {
                ((InsulationOpts)_opts).ExtWallInsul = value;
                SelectedExtWallInsul = GetSelectedIndex(ExtWallInsulList, ExtWallInsul);
            }
        }

         public string FloorInsul
        {
            get { return ((InsulationOpts)_opts).FloorInsul; }
            set
            {
                ((InsulationOpts)_opts).FloorInsul = value;
                SelectedFloorInsul = GetSelectedIndex(FloorInsulList, FloorInsul);
            }
        }

        public string IntWallInsul
        {
            get { return ((InsulationOpts)_opts).IntWallInsul; }
            set
            {
                ((InsulationOpts)_opts).IntWallInsul = value;
                SelectedIntWallInsul = GetSelectedIndex(IntWallInsulList, IntWallInsul);
            }
        }

        #endregion  // Fields

        #region Data Collections

        public ObservableCollection<SKDDItem> IntWallInsulList { get; set; }
        /// <summary>
        /// These are plain auto-properties. Setting an index does not change the string in _opts,
        /// because only the value setters move an index, and only in that direction.
        /// </summary>
        public int SelectedIntWallInsul { get; set; }

        public ObservableCollection<SKDDItem> ExtWallInsulList { get; set; }
        public int SelectedExtWallInsul { get; set; }

        public ObservableCollection<SKDDItem> CeilingInsulList { get; set; }
        public int SelectedCeilingInsul { get; set; }

        public ObservableCollection<SKDDItem> FloorInsulList { get; set; }
        public int SelectedFloorInsul { get; set; }

        #endregion  // Data Collections

        protected override SketchOpts GetOptsCtrl()
        {
            return new InsulationOpts();
        }

        /// <summary>
        /// Returns 0 only when skOpts is an InsulationOpts whose nine values all equal this
        /// model's, and returns 1 otherwise, never a negative number. Strings compare by content. A
        /// null skOpts casts to null and gives 1. Example: if only DoWallInsul differs, the result
        /// is 1.
        /// </summary>
        public override int CompareData(SketchOpts skOpts)
        {
            InsulationOpts opt = (InsulationOpts)skOpts;
            if (opt != null && 
                opt.CeilingInsul == CeilingInsul &&
                opt.DoCeilingInsul == DoCeilingInsul &&
                opt.DoExtWallInsul == DoExtWallInsul &&
                opt.DoFloorInsul == DoFloorInsul &&
                opt.DoIntWallInsul == DoIntWallInsul &&
                opt.DoWallInsul == DoWallInsul &&
                opt.ExtWallInsul == ExtWallInsul &&
                opt.FloorInsul == FloorInsul &&
                opt.IntWallInsul == IntWallInsul)
            {
                return 0;
            }
            return 1;
        }

        public override void LoadComboLists()
        {
            // Each list is loaded by its key, and its index is then computed from the value
            // already in _opts, so values set before the lists existed get their index here.
            IntWallInsulList = LoadSKDDItems("SKDDIIW");
            SelectedIntWallInsul = GetSelectedIndex(IntWallInsulList, IntWallInsul);

            ExtWallInsulList = LoadSKDDItems("SKDDIEW");
            SelectedExtWallInsul = GetSelectedIndex(ExtWallInsulList, ExtWallInsul);

            CeilingInsulList = LoadSKDDItems("SKDDIC");
            SelectedCeilingInsul = GetSelectedIndex(CeilingInsulList, CeilingInsul);

            FloorInsulList = LoadSKDDItems("SKDDIF");
            SelectedFloorInsul = GetSelectedIndex(FloorInsulList, FloorInsul);
        }

        public IInsulationOpts GetOpts()
        {
            // The properties read from _opts itself, so these assignments store back the values it
            // already holds. The returned object is _opts, not a copy, so changes made through it
            // show in this model.
            var opt = (InsulationOpts)_opts;
            opt.CeilingInsul = CeilingInsul;
            opt.DoCeilingInsul = DoCeilingInsul;
            opt.DoExtWallInsul = DoExtWallInsul;
            opt.DoFloorInsul = DoFloorInsul;
            opt.DoIntWallInsul = DoIntWallInsul;
            opt.DoWallInsul = DoWallInsul;
            opt.ExtWallInsul = ExtWallInsul;
            opt.FloorInsul = FloorInsul;
            opt.IntWallInsul = IntWallInsul;

            return opt;
        }

        /// <summary>
        /// The flags are set first, then the strings, whose setters also refresh the selected
        /// indices. A null opts throws on the first line.
        /// </summary>
        public void SetFields(IInsulationOpts opts)
        {
            DoCeilingInsul = opts.DoCeilingInsul;
            DoExtWallInsul = opts.DoExtWallInsul;
            DoFloorInsul = opts.DoFloorInsul;
            DoIntWallInsul = opts.DoIntWallInsul;
            DoWallInsul = opts.DoWallInsul;
            CeilingInsul = opts.CeilingInsul;
            ExtWallInsul = opts.ExtWallInsul;
            FloorInsul = opts.FloorInsul;
            IntWallInsul = opts.IntWallInsul;
        }

    }
}
