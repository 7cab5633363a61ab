/*
 * Binds the roof-wall construction options, held in the inherited _opts object, to a settings
 * control. Properties read and write _opts, and setters keep a selected index in step with each
 * drop-down list. String options use GetSelectedIndex, the stud center is matched by its display
 * text, and the trimmer style by its integer value. LoadComboLists builds the four lists and sets
 * each selection. The center and trimmer setters loop over those lists, so the lists must be built
 * first. GetOpts, SetFields and CompareData handle all six values together.
 */
using Sketch.Interface;
using Sketch.Data;
using Sketch.Data.Res;
using System.Collections.ObjectModel;

namespace Sketch.MP.Settings.Model
{
    public class SketchRoofWallOptsCtrlModel : SketchOptionsCtrlModel
    {
        public WallConstructionID RoofWallConst
        {
            get { return ((RoofWallConstrOpts)_opts).RoofWallConst; }
            set { ((RoofWallConstrOpts)_opts).RoofWallConst = value; }
        }

        public string RoofWallFrameMat
        {
            get { return ((RoofWallConstrOpts)_opts).RoofWallFrameMat; }
            set
            {
                ((RoofWallConstrOpts)_opts).RoofWallFrameMat = value;
                // Rereads the stored value through the getter to find its position in
                // RoofWallFrameMatList.
                SelectedRoofWallFrameMat = GetSelectedIndex(RoofWallFrameMatList, RoofWallFrameMat);
            }
        }

        public FramingCenterID RoofFramingWallCenter
        {
            get { return ((RoofWallConstrOpts)_opts).RoofFramingWallCenter; }
            set
            {
                ((RoofWallConstrOpts)_opts).RoofFramingWallCenter = value;
                // Matches by display text rather than by the enum's integer, because the list
                // follows the order of StudCenters, not the enum's numbering. With no break the
                // last match wins, and with no match the old selection stays.
                for (int i = 0; i < RoofFramingWallCenterList.Count; i++)
                {
                    if (RoofFramingWallCenterList[i] == RC.GetStr(SketchResIDAttribute.GetSketchResID(RoofFramingWallCenter)))
                    {
                        SelectedRoofFramingWallCenter = i;
                    }
                }
            }
        }

        public FrameWallTrimmerStyleID RoofFramingWallTrimmerStyle
        {
            get { return ((RoofWallConstrOpts)_opts).RoofFramingWallTrimmerStyle; }
            set
            {
                ((RoofWallConstrOpts)_opts).RoofFramingWallTrimmerStyle = value;
                // Selects position (int)value when it lies inside the list. For example, value 1
                // with two entries selects 1, while a larger value leaves the old selection.
                for (int i = 0; i < RoofFramingWallTrimmerStyleList.Count; i++)
                {
                    if (i == (int)RoofFramingWallTrimmerStyle)
                    {
                        SelectedRoofFramingWallTrimmerStyle = i;
                    }
                }
            }
        }

        public string RoofFramingWallSheathing
        {
            get { return ((RoofWallConstrOpts)_opts).RoofFramingWallSheathing; }
            set
            {
                ((RoofWallConstrOpts)_opts).RoofFramingWallSheathing = value;
                SelectedRoofFramingWallSheathing = GetSelectedIndex(RoofFramingWallSheathingList, RoofFramingWallSheathing);
            }
        }

        public bool RoofFramingUsePlates
        {
            get { return ((RoofWallConstrOpts)_opts).RoofFramingUsePlates; }
            // Neither UsePlates nor RoofWallConst has a list, so no index is updated for them.
            set { ((RoofWallConstrOpts)_opts).RoofFramingUsePlates = value; }
        }

        public ObservableCollection<SKDDItem> RoofWallFrameMatList { get; set; }
        public int SelectedRoofWallFrameMat { get; set; }
        public ObservableCollection<string> RoofFramingWallCenterList { get; private set; }
        public int SelectedRoofFramingWallCenter { get; set; }
        public ObservableCollection<string> RoofFramingWallTrimmerStyleList { get; private set; }
        public int SelectedRoofFramingWallTrimmerStyle { get; set; }
        public ObservableCollection<SKDDItem> RoofFramingWallSheathingList { get; set; }
        public int SelectedRoofFramingWallSheathing { get; set; }

        #region SketchOptionsCtrlModel Members

        protected override SketchOpts GetOptsCtrl()
        {
            return new RoofWallConstrOpts();
        }

        public override int CompareData(SketchOpts skOpts)
        {
            // The as cast turns null or any other options type into null, so either case yields 1.
            RoofWallConstrOpts other = skOpts as RoofWallConstrOpts;
            if (other != null &&
                other.RoofFramingUsePlates == RoofFramingUsePlates &&
                other.RoofFramingWallCenter == RoofFramingWallCenter &&
                other.RoofFramingWallSheathing == RoofFramingWallSheathing &&
                other.RoofFramingWallTrimmerStyle == RoofFramingWallTrimmerStyle &&
                other.RoofWallConst == RoofWallConst &&
                other.RoofWallFrameMat == RoofWallFrameMat)
            {
                return 0;
            }
            return 1;
        }

        #endregion

        public IRoofWallConstrOpts GetOpts()
        {
            // Returns the backing object itself, not a copy.
            RoofWallConstrOpts result = (RoofWallConstrOpts)_opts;
            result.RoofFramingUsePlates = RoofFramingUsePlates;
            result.RoofFramingWallCenter = RoofFramingWallCenter;
            result.RoofFramingWallSheathing = RoofFramingWallSheathing;
            result.RoofFramingWallTrimmerStyle = RoofFramingWallTrimmerStyle;
            result.RoofWallConst = RoofWallConst;
            result.RoofWallFrameMat = RoofWallFrameMat;
            return result;
        }

        /// <summary>
        /// The center and trimmer setters loop over their lists, so LoadComboLists must have run
        /// before this.
        /// </summary>
        public void SetFields(IRoofWallConstrOpts opts)
        {
            RoofFramingUsePlates = opts.RoofFramingUsePlates;
            RoofFramingWallCenter = opts.RoofFramingWallCenter;
            RoofFramingWallSheathing = opts.RoofFramingWallSheathing;
            RoofFramingWallTrimmerStyle = opts.RoofFramingWallTrimmerStyle;
            RoofWallConst = opts.RoofWallConst;
            RoofWallFrameMat = opts.RoofWallFrameMat;
        }

        /// <summary>
        /// Selections are written to the Selected properties directly, so building the lists never
        /// changes _opts.
        /// </summary>
        public override void LoadComboLists()
        {
            RoofWallFrameMatList = LoadSKDDItems("SKDDRWS");
            SelectedRoofWallFrameMat = GetSelectedIndex(RoofWallFrameMatList, RoofWallFrameMat);
            LoadRoofFramingWallCenter();
            LoadRoofFramingWallTrimmerStyle();
            RoofFramingWallSheathingList = LoadSKDDItems("SKDDRWSG");
            SelectedRoofFramingWallSheathing = GetSelectedIndex(RoofFramingWallSheathingList, RoofFramingWallSheathing);
        }

        private void LoadRoofFramingWallCenter()
        {
            RoofFramingWallCenterList = new ObservableCollection<string>();
            // Only the centers in StudCenters are listed, in that array's order, and the position
            // whose ID equals the current center is selected.
            for (int i = 0; i < RoofWallFramingEnums.StudCenters.Length; i++)
            {
                FramingCenterID id = RoofWallFramingEnums.StudCenters[i];
                RoofFramingWallCenterList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(id)));
                if (id == RoofFramingWallCenter)
                {
                    SelectedRoofFramingWallCenter = i;
                }
            }
        }

        private void LoadRoofFramingWallTrimmerStyle()
        {
            RoofFramingWallTrimmerStyleList = new ObservableCollection<string>();
            // Two styles, 0 and 1, are listed by casting the loop counter, so list position equals
            // enum value, as the trimmer setter expects.
            for (int i = 0; i < 2; i++)
            {
                FrameWallTrimmerStyleID id = (FrameWallTrimmerStyleID)i;
                RoofFramingWallTrimmerStyleList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(id)));
                if (id == RoofFramingWallTrimmerStyle)
                {
                    SelectedRoofFramingWallTrimmerStyle = i;
                }
            }
        }
    }
}
