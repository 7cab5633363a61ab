/*
 * Stores the framing choices for a railing (balusters, newels, fittings, railing shoe, wall cap,
 * volute, newel count and height) on top of the handrail settings of its base, and builds rail
 * geometry for its parent wall surface or wall opening. SetupRailing picks a setup path by parent
 * type, and those paths fill the per-side rail slots with LineRail or ArcRail objects offset from
 * the wall, adding balusters where the wall is open. The drawing overrides then ask those rails to
 * draw their balusters in plan and in 3D. The property methods expose the choices to the property
 * UI, and IsValidProperty switches between an interior and an exterior staircase set. Static
 * helpers gather the railing settings of several selected objects into one options object, marking
 * values that differ with "MULT_SELECTED" or -2, and later push the values that are not marked
 * back into each object.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;


namespace Sketch.Busi
{
    /// <summary>
    /// GetProperty reads Parent.Parent before any switch, casting it to Labeled for its name, and
    /// SetProperty marks Parent.Parent dirty. Reading or setting properties therefore needs this
    /// object to sit two levels below a labeled object.
    /// </summary>
    [Serializable]
    public class SharedBalusterProps : SharedHandrailProps
    {
        /// <summary>
        /// Newel post height, offered in the DimDefs min/max range in steps of 31.75.
        /// IsValidProperty never shows it, so it changes through InitializeFromUserPrefs or through
        /// the reference-window push in CompareRailingProps.
        /// </summary>
        public double NewelHeight { get; set; }

        /// <summary>
        /// Only the first entry of this set feeds the property lists and the 3D texture choice.
        /// </summary>
        public Balusters Balusters { get; set; }

        /// <summary>
        /// Persist name of the chosen newel item. Files with a converted version of 125 or lower
        /// may hold a numeric material ID here until ConvertClientData replaces it.
        /// </summary>
        public string Newels { get; set; }

        /// <summary>
        /// Fitting list. The property UI reads and writes only entry 0's type and count, and
        /// SetProperty creates a one-entry list when the list is empty.
        /// </summary>
        public Interface.Fittings Fittings { get; set; }

        /// <summary>
        /// RailingShoe, WallCap and Volute hold persist names in the same way as Newels. Each one
        /// is filled from price-list defaults or user preferences, and is converted from a numeric
        /// ID when an old file is loaded.
        /// </summary>
        public string RailingShoe { get; set; }

        public string WallCap { get; set; }

        public string Volute { get; set; }

        /// <summary>
        /// Newel count, offered from 0 to 10 and shown only in the exterior staircase property set.
        /// </summary>
        public int NumNewels { get; set; }

        #region Basic methods
        /// <summary>
        /// Appends this class's ID after the base class's IDs, so the list passed to the base
        /// constructor runs from the base type to this one. The `new` keyword hides the base
        /// static, so each level adds its own entry.
        /// </summary>
        public new static void AddToTypeIDs(TypeIDs typeIDs)
        {
            SharedHandrailProps.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.SharedBalusterProps);
        }

        /// <summary>
        /// Built once by the static initializer and passed to every instance through the
        /// constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// The constructor body sets none of this class's properties. They get values from Read,
        /// CopyFrom, SetPrefOptionsToDefaults or InitializeFromUserPrefs.
        /// </summary>
        public SharedBalusterProps(ObjectsContainer container, SktID objID) :
            base(container, TypeID.SharedBalusterProps, objID, _typeIDs)
        {
        }

        /// <summary>
        /// Returns true for any ID the base handles, and otherwise for the framing, exterior and
        /// reference-window IDs listed. FrameFalseCapTreads is not in the list, so it counts as
        /// handled only when the base says so.
        /// </summary>
        public static bool IsHandledProp(PropID id)
        {
            bool retVal = SharedHandrailProps.IsHandledProp(id);
            if (!retVal)
            {
                switch (id)
                {
                    case PropID.FrameBalusters:
                    case PropID.FrameNewels:
                    case PropID.FrameFittings:
                    case PropID.FrameRailShoe:
                    case PropID.FrameWallCap:
                    case PropID.FrameRailVolute:
                    case PropID.FramingNumNewels:
                    case PropID.FramingNumFittings:
                    case PropID.FramingNewelHeight:
                    case PropID.ExteriorHandrail:
                    case PropID.ExteriorBaluster:
                    case PropID.ExteriorNewel:
                    case PropID.ExteriorFitting:
                    case PropID.SHOW_STAIRCASE_RAILING_REF_WIN:
                        retVal = true;
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Picks the wall side whose room has the larger floor level offset. Example: rooms at
        /// offsets 0 and 300 give side 1. A tie keeps side 0 because the compare is strict, and a
        /// wall with no room on either side also returns 0.
        /// </summary>
        private static int GetHighestSide(WallBase wall)
        {
            int side = 0;
            // Starting at double.MinValue lets the first room found win, even when its offset is
            // negative.
            double z = double.MinValue;
            for (int sideIndex = 0; sideIndex < 2; sideIndex++)
            {
                Room room = wall.GetRoom(sideIndex);
                if (room != null)
                {
                    if (room.FloorLevelOffset > z)
                    {
                        side = sideIndex;
                        z = room.FloorLevelOffset;
                    }
                }
            }
            return side;
        }
        #endregion

        /// <summary>
        /// Rebuilds rail geometry from the parent. Without a parent, or with a parent that is
        /// neither a wall surface nor a wall opening, the rail slots are left as they were.
        /// </summary>
        public void SetupRailing()
        {
            Base parent = Parent;
            if (parent == null)
                return;
            if (parent.IsA(TypeID.WallSurface))
                SetupWallSurface((WallSurface)parent);
            else if (parent.IsA(TypeID.WallOpening))
                SetupWallOpening((WallOpening)parent);
        }

        /// <summary>
        /// Returns true when the side has no rail, or its rail has no balusters, so an empty side
        /// counts as handrail-only. The index selects side 0 or 1.
        /// </summary>
        public bool IsJustHandrail(int index)
        {
            bool justHandRail = true;
            if (_rails[index] != null)
                justHandRail = !_rails[index].HasBalusters();
            return justHandRail;
        }

        /// <summary>
        /// The railing counts as handrail-only overall only when both sides do. In that case
        /// IsValidProperty hides the interior framing properties.
        /// </summary>
        public bool IsJustHandrail()
        {
            return IsJustHandrail(0) && IsJustHandrail(1);
        }

        public bool HasSide(int index)
        {
            return (_rails[index] != null);
        }

        /// <summary>
        /// Collects baluster points from the rails in slot order, side 0 first. Empty slots are
        /// skipped, so with no rails the list comes back empty.
        /// </summary>
        public List<PointD> GetBalustersPoints()
        {
            List<PointD> list = new List<PointD>();
            foreach (Rail rail in _rails)
            {
                if (rail != null)
                {
                    list.AddRange(rail.GetBalustersPoints());
                }
            }
            return list;
        }

        #region Conversion methods
        /// <summary>
        /// Runs the base conversion first and returns false if it fails. For files with a converted
        /// version of 125 or lower, any item field that parses as an integer is read as a
        /// FRAME_MATERIAL_ID and replaced by that material's base code. Values that do not parse
        /// are left as they are.
        /// </summary>
        public override bool ConvertClientData()
        {
            bool converted = base.ConvertClientData();
            if (!converted)
                return false;
            if (Document.ConvertedVersion <= 125)
            {
                int intVal;
                if (Int32.TryParse(Newels, out intVal))
                    Newels = FramingMaterial.GetBaseCode((FRAME_MATERIAL_ID)intVal);
                if (Int32.TryParse(RailingShoe, out intVal))
                    RailingShoe = FramingMaterial.GetBaseCode((FRAME_MATERIAL_ID)intVal);
                if (Int32.TryParse(WallCap, out intVal))
                    WallCap = FramingMaterial.GetBaseCode((FRAME_MATERIAL_ID)intVal);
                if (Int32.TryParse(Volute, out intVal))
                    Volute = FramingMaterial.GetBaseCode((FRAME_MATERIAL_ID)intVal);
                // Each fitting and baluster entry gets the same numeric-to-code conversion as the
                // single-valued fields.
                foreach (Fitting fitting in Fittings)
                {
                    if (Int32.TryParse(fitting.FittingType, out intVal))
                        fitting.FittingType = FramingMaterial.GetBaseCode((FRAME_MATERIAL_ID)intVal);
                }
                foreach (Baluster baluster in Balusters)
                {
                    if (Int32.TryParse(baluster.BalusterType, out intVal))
                        baluster.BalusterType = FramingMaterial.GetBaseCode((FRAME_MATERIAL_ID)intVal);
                }
            }
            return true;
        }
        #endregion

        #region Data reading/writing info
        /// <summary>
        /// Reads after the base class, using the same tags in the same order as Write, so a new
        /// field must be added to both methods in step. Scalar fields pass their current value in
        /// by ref and store back whatever ReadField leaves there. Balusters and Fittings start from
        /// an empty string that is handed to their Load methods.
        /// </summary>
        public override bool Read(InStream stream)
        {
            bool retVal = base.Read(stream);
            if (!retVal)
                return false;

            string s = String.Empty;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RAIL_BALUSTERS, ref s);
            Balusters = Interface.Balusters.Load(s);
            string stringValue = Newels;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RAIL_NEWELS, ref stringValue);
            Newels = stringValue;
            string stringValue2 = String.Empty;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RAIL_FITTINGS, ref stringValue2);
            Fittings = Interface.Fittings.Load(stringValue2);
            stringValue = RailingShoe;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RAILING_SHOE, ref stringValue);
            RailingShoe = stringValue;
            stringValue = WallCap;
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_CAP, ref stringValue);
            WallCap = stringValue;
            stringValue = Volute;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RAILING_VOLUTE, ref stringValue);
            Volute = stringValue;
            int intVal = NumNewels;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RAIL_NUM_NEWELS, ref intVal);
            NumNewels = intVal;
            double newelHeight = NewelHeight;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RAIL_NEWEL_HEIGHT, ref newelHeight);
            NewelHeight = newelHeight;

            return true;
        }

        /// <summary>
        /// Writes after the base fields. The two collections are written as XML only when they are
        /// non-null, while the strings and numbers are written every time.
        /// </summary>
        public override void Write(OutStream stream)
        {
            base.Write(stream);

            if (this.Balusters != null)
            {
                string sBalusters = Balusters.ToStringXML();
                stream.WriteField(SketchTag.ATTR_SKT_FN_RAIL_BALUSTERS, sBalusters, false);
            }
            stream.WriteField(SketchTag.ATTR_SKT_FN_RAIL_NEWELS, Newels, false);
            if (this.Fittings != null)
            {
                string sFittings = Fittings.ToStringXML();
                stream.WriteField(SketchTag.ATTR_SKT_FN_RAIL_FITTINGS, sFittings, false);
            }
            stream.WriteField(SketchTag.ATTR_SKT_FN_RAILING_SHOE, RailingShoe, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_CAP, WallCap, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_RAILING_VOLUTE, Volute, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_RAIL_NUM_NEWELS, NumNewels, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_RAIL_NEWEL_HEIGHT, NewelHeight, false);
        }

        /// <summary>
        /// Returns false when the base copy fails or the source is not a SharedBalusterProps. In
        /// either case none of this class's fields are copied.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            bool retVal = base.CopyFrom(srcObj, fixup, pPath);
            if (!retVal)
                return false;

            if (!srcObj.IsA(TypeID.SharedBalusterProps))
                return false;

            SharedBalusterProps srcProps = (SharedBalusterProps)srcObj;
            // The balusters are assigned, not cloned, so the source and this object share one
            // instance. The fittings are copied, since SetProperty edits them in place.
            this.Balusters = srcProps.Balusters;
            this.Newels = srcProps.Newels;
            // A null fitting list on the source stays null here.
            this.Fittings = srcProps.Fittings != null ? new Interface.Fittings(srcProps.Fittings) : null;
            this.RailingShoe = srcProps.RailingShoe;
            this.WallCap = srcProps.WallCap;
            this.Volute = srcProps.Volute;
            this.NumNewels = srcProps.NumNewels;
            this.NewelHeight = srcProps.NewelHeight;

            return true;
        }

        /// <summary>
        /// Resets to an empty baluster set, one MULT_SELECTED fitting with count 1, and zero newels
        /// and height. With a price list, newel and fitting defaults use the exterior or interior
        /// descriptor depending on IsExteriorStaircase, while the shoe, wall cap and volute use
        /// fixed descriptors. Without a price list, Newels, RailingShoe, WallCap and Volute keep
        /// their old values.
        /// </summary>
        public override void SetPrefOptionsToDefaults()
        {
            base.SetPrefOptionsToDefaults();
            IHost host = Host;
            IPriceList priceList = host.GetIPriceList(false);
            Balusters = new Balusters();
            Fittings = new Interface.Fittings();
            Fitting fitting = new Interface.Fitting();
            fitting.FittingType = "MULT_SELECTED";
            fitting.NumFittings = 1;
            Fittings.Add(fitting);
            NumNewels = 0;
            NewelHeight = 0;
            if (priceList != null)
            {
                string s = host.ProfileCode;
                ISketchTranslator translator = host.Translator;
                string descript = IsExteriorStaircase() ? "SKDDESN" : "SKDDSN";
                Newels = priceList.GetDefaultPersistName(descript, s, translator);
                descript = IsExteriorStaircase() ? "SKDDESF" : "SKDDSF";
                // fitting is the object already added to Fittings, so this replaces the
                // MULT_SELECTED placeholder inside the list.
                fitting.FittingType = priceList.GetDefaultPersistName(descript, s, translator);
                RailingShoe = priceList.GetDefaultPersistName("SKDDSRS", s, translator);
                WallCap = priceList.GetDefaultPersistName("SKDDWC", s, translator);
                Volute = priceList.GetDefaultPersistName("SKDDRV", s, translator);
            }
        }
        #endregion

        #region Drawing override methods
        /// <summary>
        /// A hidden object draws nothing. Otherwise the base draws first, and then each present
        /// rail draws its balusters in 2D. Balusters are skipped when HasRail is false or the view
        /// is in baseline, elevation, outline or underlay mode.
        /// </summary>
        public override void PlanDisplay(DisplayParams dp)
        {
            SelectiveViewMode mode = GetSelectiveViewMode(null, null, dp);
            if (mode == SelectiveViewMode.HIDE)
                return;
            base.PlanDisplay(dp);
            bool outlineMode = dp.dispFlags.IsFlagOn((uint)DispFlags.BASELINE) ||
                dp.view.IsDisplayFlagOn((uint)DisplayFlags.ELEVATION) ||
                mode == SelectiveViewMode.OUTLINE ||
                dp.dispFlags.IsFlagOn((uint)DispFlags.UNDERLAY);
            if (HasRail && !outlineMode)
            {
                for (int i = 0; i < 2; i++)
                    if (_rails[i] != null)
                        _rails[i].DrawBalusters2D(dp);
            }
        }

        /// <summary>
        /// Drawing needs HasRail and a mode other than HIDE or OUTLINE. A framed railing whose
        /// first baluster type is not NONE_OPTION is drawn in pine wood texture when the PICKCHAN
        /// flag is on; every other case uses the STAIRS drawing properties. Both present rails then
        /// draw their balusters in 3D with those settings.
        /// </summary>
        public override void CameraDisplay(DisplayParams dp)
        {
            SelectiveViewMode mode = GetSelectiveViewMode(null, null, dp);
            if (!HasRail || mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE)
                return;
            base.CameraDisplay(dp);
            // Short-circuiting means Balusters is checked only for framed railings, and
            // Balusters[0] only when the set is not empty.
            if (RailConstruction == RailFramingConstructionType.Framed &&
                Balusters.Count > 0 && Balusters[0].BalusterType != "NONE_OPTION" && dp.view.IsDisplayFlagOn((uint)DisplayFlags.PICKCHAN))
            {
                dp.engine.SetTextureMode(RenderTextureMode.WOOD);
                dp.engine.SetPenColor(SysCore.STDCOLOR_WOOD_PINE);
                dp.engine.SetFillColor(SysCore.STDCOLOR_WOOD_PINE);
            }
            else
                DrawProps.GetDrawProp(DrawingProps.STAIRS).SetProps(dp.engine);
            for (int i = 0; i < 2; i++)
                if (_rails[i] != null)
                    _rails[i].DrawBalusters3D(dp);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Adds only the reference-window entry to the base list. The other framing IDs are filled
        /// when GetProperty is asked for them.
        /// </summary>
        public override void GetProperties(Properties props)
        {
            base.GetProperties(props);
            AddProperty(PropID.SHOW_STAIRCASE_RAILING_REF_WIN, props);
        }

        /// <summary>
        /// Fills prop for the IDs this class owns and passes the rest to the base. Item lists come
        /// from LoadFromSKDDItems, given a descriptor, the current persist name, and the
        /// grandparent's ID, name and level. When a stored list is empty, list properties fall back
        /// to NONE_OPTION and an empty collection. Frame* IDs use interior descriptors and
        /// Exterior* IDs use exterior ones, clearing earlier options first.
        /// </summary>
        public override bool GetProperty(PropID id, Property prop)
        {
            IHost host = Host;
            // These reads run before the switch, so even IDs handled by the base need a labeled
            // grandparent.
            SktID parentID = Parent.Parent.ID;
            string name = ((Labeled)Parent.Parent).Name;
            switch (id)
            {
                case PropID.FrameBalusters:
                    prop.LoadFromSKDDItems(host, "SKDDSB", Balusters.Count != 0 ? Balusters[0].BalusterType : "NONE_OPTION", (long)parentID, name, GetLevel());
                    prop.Value = Balusters.Count != 0 ? Balusters : new Balusters();
                    break;
                case PropID.FrameNewels:
                    prop.LoadFromSKDDItems(host, "SKDDSN", Newels, (long)parentID, name, GetLevel());
                    break;
                case PropID.FrameFittings:
                    prop.LoadFromSKDDItems(host, "SKDDSF", Fittings.Count != 0 ? Fittings[0].FittingType : "NONE_OPTION", (long)parentID, name, GetLevel());
                    prop.Value = Fittings.Count != 0 ? Fittings : new Interface.Fittings();
                    break;
                case PropID.FrameRailShoe:
                    prop.LoadFromSKDDItems(host, "SKDDSRS", RailingShoe, (long)parentID, name, GetLevel());
                    break;
                case PropID.FrameWallCap:
                    prop.LoadFromSKDDItems(host, "SKDDWC", WallCap, (long)parentID, name, GetLevel());
                    break;
                case PropID.FrameRailVolute:
                    prop.LoadFromSKDDItems(host, "SKDDRV", Volute, (long)parentID, name, GetLevel());
                    break;
                case PropID.FramingNumNewels:
                    prop.Value = NumNewels;
                    // Counts are offered from 0 to 10 in steps of 1. SortIndex orders the exterior
                    // set as handrail 1, baluster 2, newel count 3, newel 4, fitting count 5 and
                    // fitting 6.
                    prop.SetRange(0, 10, 1);
                    prop.SortIndex = 3;
                    break;
                case PropID.FramingNumFittings:
                    // With no fittings the count shows as 1, the same count
                    // SetPrefOptionsToDefaults gives its single fitting.
                    prop.Value = Fittings.Count != 0 ? Fittings[0].NumFittings : 1;
                    prop.SetRange(0, 10, 1);
                    prop.SortIndex = 5;
                    break;
                case PropID.FramingNewelHeight:
                    prop.Value = NewelHeight;
                    prop.SetRange(DimDefs.MinNewelPostHeight, DimDefs.MaxNewelPostHeight, 31.75);
                    break;
                case PropID.ExteriorHandrail:
                    prop.SortIndex = 1;
                    prop.ClearOptions();
                    prop.LoadFromSKDDItems(host, "SKDDESH", Handrail, (long)parentID, name, GetLevel());
                    break;
                case PropID.ExteriorBaluster:
                    prop.SortIndex = 2;
                    prop.ClearOptions();
                    prop.LoadFromSKDDItems(host, "SKDDESB", Balusters.Count != 0 ? Balusters[0].BalusterType : "NONE_OPTION", (long)parentID, name, GetLevel());
                    break;
                case PropID.ExteriorNewel:
                    prop.SortIndex = 4;
                    prop.ClearOptions();
                    prop.LoadFromSKDDItems(host, "SKDDESN", Newels, (long)parentID, name, GetLevel());
                    break;
                case PropID.ExteriorFitting:
                    prop.SortIndex = 6;
                    prop.ClearOptions();
                    prop.LoadFromSKDDItems(host, "SKDDESF", Fittings.Count != 0 ? Fittings[0].FittingType : "NONE_OPTION", (long)parentID, name, GetLevel());
                    break;
                // Routed to the base just as the default branch would route it.
                case PropID.FrameFalseCapTreads:
                    return base.GetProperty(id, prop);
                case PropID.SHOW_STAIRCASE_RAILING_REF_WIN:
                    // The reference-window entry shows the framing group label as its value.
                    prop.Value = RC.GetStr("PROPGROUPID_FRAMING");
                    break;
                default:
                    return base.GetProperty(id, prop);
            }
            return true;
        }

        /// <summary>
        /// Stores the new value for this class's IDs. When a value was stored, it flags contents,
        /// bounding cube and sender for update and marks the grandparent dirty. IDs passed to the
        /// base get the base result without these extra flags, and the reference-window ID is
        /// accepted but changes nothing.
        /// </summary>
        public override Sys.Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
        {
            Result res = new Result();
            bool handled = false;
            switch (prop.ID)
            {
                case PropID.FrameBalusters:
                    Balusters = (Balusters)prop.Value;
                    handled = true;
                    break;
                case PropID.FrameNewels:
                    Newels = ((SKDDItem)prop.Value).PersistName;
                    handled = true;
                    break;
                case PropID.FrameFittings:
                    Fittings = (Interface.Fittings)prop.Value;
                    handled = true;
                    break;
                case PropID.FrameRailShoe:
                    RailingShoe = ((SKDDItem)prop.Value).PersistName;
                    handled = true;
                    break;
                case PropID.FrameWallCap:
                    WallCap = ((SKDDItem)prop.Value).PersistName;
                    handled = true;
                    break;
                case PropID.FrameRailVolute:
                    Volute = ((SKDDItem)prop.Value).PersistName;
                    handled = true;
                    break;
                case PropID.FramingNumNewels:
                    // Numeric UI values may arrive boxed as int or as double. A double is
                    // truncated, so 3.7 becomes 3.
                    NumNewels = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
                    handled = true;
                    break;
                case PropID.FramingNumFittings:
                    // Changes only the first fitting's count. An empty list gets one new
                    // NONE_OPTION fitting with that count.
                    if (Fittings.Count != 0)
                        Fittings[0].NumFittings = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
                    else
                    {
                        Interface.Fittings newFittings = new Interface.Fittings();
                        Interface.Fitting newFitting = new Interface.Fitting();
                        newFitting.FittingType = "NONE_OPTION";
                        newFitting.NumFittings = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
                        newFittings.Add(newFitting);
                        Fittings = new Interface.Fittings(newFittings);
                    }
                    handled = true;
                    break;
                case PropID.FramingNewelHeight:
                    NewelHeight = (double)prop.Value;
                    handled = true;
                    break;
                case PropID.ExteriorHandrail:
                    Handrail = ((SKDDItem)prop.Value).PersistName;
                    handled = true;
                    break;
                // Replaces the whole baluster set with one entry of the chosen type, using spacing
                // 508, count 100 and options 0. CompareRailingProps uses the same values for its
                // MULT_SELECTED placeholder.
                case PropID.ExteriorBaluster:
                    {
                        Interface.Balusters newBalusters = new Interface.Balusters();
                        Interface.Baluster newBaluster = new Interface.Baluster();
                        newBaluster.BalusterType = ((SKDDItem)prop.Value).PersistName;
                        newBaluster.BalusterSpacing = 508;
                        newBaluster.NumBalusters = 100;
                        newBaluster.NumBalustersOptions = 0;
                        newBalusters.Add(newBaluster);
                        Balusters = new Interface.Balusters(newBalusters);
                        handled = true;
                        break;
                    }
                case PropID.ExteriorNewel:
                    Newels = ((SKDDItem)prop.Value).PersistName;
                    handled = true;
                    break;
                case PropID.ExteriorFitting:
                    // Changes only the first fitting's type. An empty list gets one fitting of
                    // that type with count 1.
                    if (Fittings.Count != 0)
                        Fittings[0].FittingType = ((SKDDItem)prop.Value).PersistName;
                    else
                    {
                        Interface.Fittings newFittings = new Interface.Fittings();
                        Interface.Fitting newFitting = new Interface.Fitting();
                        newFitting.FittingType = ((SKDDItem)prop.Value).PersistName;
                        newFitting.NumFittings = 1;
                        newFittings.Add(newFitting);
                        Fittings = new Interface.Fittings(newFittings);
                    }
                    handled = true;
                    break;
                // Returns the base result directly, skipping the update flags below.
                case PropID.FrameFalseCapTreads:
                    return base.SetProperty(prop, ref updateFlags, dependentProps);
                // Accepted with no change, so the default Result is returned and no flags are set.
                case PropID.SHOW_STAIRCASE_RAILING_REF_WIN:
                    break;
                default:
                    res = base.SetProperty(prop, ref updateFlags, dependentProps);
                    break;
            }
            // Only IDs handled in this class raise these flags. The default branch leaves whatever
            // flags the base set.
            if (handled)
            {
                updateFlags |= UpdateType.CONTENTS;
                updateFlags |= UpdateType.UpdateBoundingCube;
                updateFlags |= UpdateType.SENDER;
                Parent.Parent.Dirty = true;
            }
            return res;
        }

        /// <summary>
        /// Chooses between two exclusive sets. The interior framing items need a framed railing on
        /// a non-exterior staircase, balusters on at least one side, and no horizontal-rails
        /// feature. The counts and Exterior* items need a framed railing on an exterior staircase.
        /// Newel height is never shown, and a null property is invalid.
        /// </summary>
        public override bool IsValidProperty(Property prop)
        {
            if (prop == null)
                return false;
            switch (prop.ID)
            {
                case PropID.FrameBalusters:
                case PropID.FrameNewels:
                case PropID.FrameFittings:
                case PropID.FrameRailShoe:
                case PropID.FrameWallCap:
                case PropID.FrameRailVolute:
                case PropID.SHOW_STAIRCASE_RAILING_REF_WIN:
                    if (IsJustHandrail() || !HasRail || Host.HasFeature(ClientFeature.CF_HORIZONTAL_RAILS))
                        return false;
                    return HasRail && RailConstruction == RailFramingConstructionType.Framed && !IsExteriorStaircase();
                case PropID.FramingNumNewels:
                case PropID.FramingNumFittings:
                case PropID.ExteriorHandrail:
                case PropID.ExteriorBaluster:
                case PropID.ExteriorNewel:
                case PropID.ExteriorFitting:
                    return HasRail && RailConstruction == RailFramingConstructionType.Framed && IsExteriorStaircase();
                case PropID.FramingNewelHeight:
                    return false;
                case PropID.FrameFalseCapTreads:
                    return base.IsValidProperty(prop);
                default:
                    return base.IsValidProperty(prop);
            }
        }

        /// <summary>
        /// Copies staircase construction preferences into this object; null opts leaves it
        /// unchanged. A framed construction turns HasRail on, but any other construction leaves
        /// HasRail as it was. When conversion of fittings or balusters returns null, an empty
        /// collection is used instead.
        /// </summary>
        public void InitializeFromUserPrefs(IStaircaseConstrOpts opts)
        {
            if (opts != null)
            {
                RailConstruction = opts.StaircaseRailingConstruction;
                if (RailConstruction == RailFramingConstructionType.Framed)
                    HasRail = true;
                Handrail = opts.StaircaseRailingHandrails;
                HandrailHeight = opts.StaircaseHandrailHeight;
                Newels = opts.StaircaseRailingNewels;
                NumNewels = opts.NumSCNewels;
                NewelHeight = opts.StaircaseNewelPostHeight;
                Fittings = Host.ConvertToSktFittings(opts.StaircaseRailingFittings);
                if (Fittings == null)
                    Fittings = new Interface.Fittings();
                Balusters = Host.ConvertToSktBalusters(opts.StaircaseRailingBalusters);
                if (Balusters == null)
                    Balusters = new Interface.Balusters();
                FalseCapTreads = opts.StaircaseRailingFalseCapTreads;
                RailingShoe = opts.StaircaseRailingShoe;
                WallCap = opts.StaircaseRailingWallCap;
                Volute = opts.StaircaseRailingVolute;
            }
        }

        /// <summary>
        /// Seeds opts from the first object, then compares each later object against opts. Any
        /// setting that differs across the selection becomes a marker: MULT_SELECTED for names and
        /// lists, -2 for counts and heights. Example: newel counts 2, 2 and 4 leave NumSCNewels at
        /// -2. The array needs at least one element.
        /// </summary>
        public void GatherStaircaseRailingProperties(Base[] objs, ref IStaircaseConstrOpts opts)
        {
            SetRailingOptsFromObj(objs, 0, opts);
            for (int i = 1; i < objs.Length; i++)
                CompareRailingProps(objs, opts, i);
        }

        /// <summary>
        /// Compare-only overload. It passes setProperty false with throwaway flags and no dependent
        /// list, so opts get marked and no object is changed.
        /// </summary>
        private static void CompareRailingProps(Base[] objs, IStaircaseConstrOpts opts, int index)
        {
            UpdateType updateFlags = 0;
            CompareRailingProps(objs, opts, index, false, ref updateFlags, null);
        }

        /// <summary>
        /// Walks one object's railing properties in a fixed order and compares each with opts. With
        /// setProperty false, a difference turns the opts value into its marker. With setProperty
        /// true, a difference pushes the opts value into the object through SetProperty, unless
        /// that value is the marker, so a setting left mixed keeps each object's own value.
        /// </summary>
        private static void CompareRailingProps(Base[] objs, IStaircaseConstrOpts opts, int index, bool setProperty,
            ref UpdateType updateFlags, Properties depProps)
        {
            if (objs == null)
                return;

            Dimensioned refObj;
            // The object is taken as a wall opening, staircase wall or plain wall. Any other type
            // makes the cast yield null, and the method returns.
            if (objs[index].IsA(TypeID.WallOpening))
                refObj = objs[index] as WallOpening;
            else if (objs[index].IsA(TypeID.StaircaseWall))
                refObj = objs[index] as StaircaseWall;
            else
                refObj = objs[index] as Wall;
            if (refObj == null)
                return;

            IHost host = refObj.Host;
            bool metric = refObj.GetIsMetric();
            SktID parentID = refObj.ID;
            string name = refObj.Name;
            Property prop = new Property(PropID.FrameHandrail, metric);
            refObj.GetProperty(PropID.FrameHandrail, prop);
            if (opts.StaircaseRailingHandrails != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (opts.StaircaseRailingHandrails != "MULT_SELECTED")
                    {
                        // On a staircase wall, the handrail list uses the exterior descriptor when
                        // the staircase on side 0, or failing that side 1, is exterior.
                        string descript = "SKDDSH";
                        if (refObj.IsA(TypeID.StaircaseWall))
                        {
                            StaircaseWall sw = (StaircaseWall)refObj;
                            Staircase staircase = sw.GetStaircase(0) ?? sw.GetStaircase(1);
                            if (staircase.IsExterior)
                                descript = "SKDDESH";
                        }
                        prop.LoadFromSKDDItems(host, descript, opts.StaircaseRailingHandrails, (long)parentID, name, refObj.GetLevel());
                        refObj.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                    opts.StaircaseRailingHandrails = "MULT_SELECTED";
            }
            prop = new Property(PropID.HandrailHeight, metric);
            refObj.GetProperty(PropID.HandrailHeight, prop);
            // Heights compare exactly, so any difference counts. The value -2.0 is the mixed
            // marker.
            if (opts.StaircaseHandrailHeight != (double)prop.Value)
            {
                if (setProperty)
                {
                    if (opts.StaircaseHandrailHeight != -2.0)
                    {
                        prop.Value = opts.StaircaseHandrailHeight;
                        refObj.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                    opts.StaircaseHandrailHeight = -2.0;
            }
            prop = new Property(PropID.FrameNewels, metric);
            refObj.GetProperty(PropID.FrameNewels, prop);
            if (opts.StaircaseRailingNewels != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (opts.StaircaseRailingNewels != "MULT_SELECTED")
                    {
                        string descript = "SKDDSN";
                        if (refObj.IsA(TypeID.StaircaseWall))
                        {
                            StaircaseWall sw = (StaircaseWall)refObj;
                            Staircase staircase = sw.GetStaircase(0) ?? sw.GetStaircase(1);
                            if (staircase.IsExterior)
                                descript = "SKDDESN";
                        }
                        prop.LoadFromSKDDItems(host, descript, opts.StaircaseRailingNewels, (long)parentID, name, refObj.GetLevel());
                        refObj.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                    opts.StaircaseRailingNewels = "MULT_SELECTED";
            }
            prop = new Property(PropID.FramingNumNewels, metric);
            refObj.GetProperty(PropID.FramingNumNewels, prop);
            // The newel count is unboxed as int here, so the object's GetProperty must return an
            // int for this ID.
            if (opts.NumSCNewels != (int)prop.Value)
            {
                if (setProperty)
                {
                    if (opts.NumSCNewels != -2)
                    {
                        prop.Value = opts.NumSCNewels;
                        refObj.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                    opts.NumSCNewels = -2;
            }
            prop = new Property(PropID.FramingNewelHeight, metric);
            refObj.GetProperty(PropID.FramingNewelHeight, prop);
            if (opts.StaircaseNewelPostHeight != (double)prop.Value)
            {
                if (setProperty)
                {
                    if (opts.StaircaseNewelPostHeight != -2.0)
                    {
                        prop.Value = opts.StaircaseNewelPostHeight;
                        refObj.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                    opts.StaircaseNewelPostHeight = -2.0;
            }
            // False cap treads use one descriptor with no exterior variant.
            prop = new Property(PropID.FrameFalseCapTreads, metric);
            refObj.GetProperty(PropID.FrameFalseCapTreads, prop);
            if (opts.StaircaseRailingFalseCapTreads != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (opts.StaircaseRailingFalseCapTreads != "MULT_SELECTED")
                    {
                        prop.LoadFromSKDDItems(host, "SKDDFCT", opts.StaircaseRailingFalseCapTreads,
                            (long)parentID, name, refObj.GetLevel());
                        refObj.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                    opts.StaircaseRailingFalseCapTreads = "MULT_SELECTED";
            }
            prop = new Property(PropID.FrameRailShoe, metric);
            refObj.GetProperty(PropID.FrameRailShoe, prop);
            if (opts.StaircaseRailingShoe != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (opts.StaircaseRailingShoe != "MULT_SELECTED")
                    {
                        prop.LoadFromSKDDItems(host, "SKDDSRS", opts.StaircaseRailingShoe,
                            (long)parentID, name, refObj.GetLevel());
                        refObj.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                    opts.StaircaseRailingShoe = "MULT_SELECTED";
            }
            prop = new Property(PropID.FrameWallCap, metric);
            refObj.GetProperty(PropID.FrameWallCap, prop);
            if (opts.StaircaseRailingWallCap != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (opts.StaircaseRailingWallCap != "MULT_SELECTED")
                    {
                        prop.LoadFromSKDDItems(host, "SKDDWC", opts.StaircaseRailingWallCap,
                            (long)parentID, name, refObj.GetLevel());
                        refObj.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                    opts.StaircaseRailingWallCap = "MULT_SELECTED";
            }
            prop = new Property(PropID.FrameRailVolute, metric);
            refObj.GetProperty(PropID.FrameRailVolute, prop);
            if (opts.StaircaseRailingVolute != ((SKDDItem)prop.Value).PersistName)
            {
                if (setProperty)
                {
                    if (opts.StaircaseRailingVolute != "MULT_SELECTED")
                    {
                        prop.LoadFromSKDDItems(host, "SKDDRV", opts.StaircaseRailingVolute,
                            (long)parentID, name, refObj.GetLevel());
                        refObj.SetProperty(prop, ref updateFlags, depProps);
                    }
                }
                else
                    opts.StaircaseRailingVolute = "MULT_SELECTED";
            }
            // Fittings compare as lists: a different count, or any pair differing in type or
            // count, marks a difference. Nothing is compared when the opts fittings do not
            // convert. When pushing, a list whose first entry is MULT_SELECTED is skipped, while
            // an empty list is still pushed.
            prop = new Property(PropID.FrameFittings, metric);
            refObj.GetProperty(PropID.FrameFittings, prop);
            bool diff = false;
            Interface.Fittings oldFittings = host.ConvertToSktFittings(opts.StaircaseRailingFittings);
            if (oldFittings != null)
            {
                Interface.Fittings fittings = prop.Value as Interface.Fittings;
                if (oldFittings.Count != fittings.Count)
                    diff = true;
                else
                {
                    for (int i = 0; i < oldFittings.Count; i++)
                    {
                        Interface.Fitting oldFitting = oldFittings[i];
                        Interface.Fitting fitting = fittings[i];
                        if (oldFitting.FittingType != fitting.FittingType || oldFitting.NumFittings != fitting.NumFittings)
                        {
                            diff = true;
                            break;
                        }
                    }
                }
                if (diff)
                {
                    if (setProperty)
                    {
                        if (oldFittings.Count == 0 || oldFittings[0].FittingType != "MULT_SELECTED")
                        {
                            prop.Value = oldFittings;
                            refObj.SetProperty(prop, ref updateFlags, depProps);
                        }
                    }
                    else
                    {
                        // The fittings marker is a one-entry list typed MULT_SELECTED with count
                        // 1, the same shape SetPrefOptionsToDefaults starts from.
                        Interface.Fittings noFittings = new Interface.Fittings();
                        Interface.Fitting fitting = new Interface.Fitting();
                        fitting.FittingType = "MULT_SELECTED";
                        fitting.NumFittings = 1;
                        noFittings.Add(fitting);
                        opts.StaircaseRailingFittings = noFittings;
                    }
                }
            }
            // Balusters are compared the same way as fittings, but each entry also compares its
            // spacing and option count.
            prop = new Property(PropID.FrameBalusters, metric);
            refObj.GetProperty(PropID.FrameBalusters, prop);
            diff = false;
            Interface.Balusters oldBalusters = host.ConvertToSktBalusters(opts.StaircaseRailingBalusters);
            if (oldBalusters != null)
            {
                Interface.Balusters balusters = prop.Value as Interface.Balusters;
                if (oldBalusters.Count != balusters.Count)
                    diff = true;
                else
                {
                    for (int i = 0; i < oldBalusters.Count; i++)
                    {
                        Interface.Baluster oldBaluster = oldBalusters[i];
                        Interface.Baluster baluster = balusters[i];
                        if (oldBaluster.BalusterType != baluster.BalusterType ||
                            oldBaluster.BalusterSpacing != baluster.BalusterSpacing ||
                            oldBaluster.NumBalusters != baluster.NumBalusters ||
                            oldBaluster.NumBalustersOptions != baluster.NumBalustersOptions)
                        {
                            diff = true;
                            break;
                        }
                    }
                }
                if (diff)
                {
                    if (setProperty)
                    {
                        if (oldBalusters.Count == 0 || oldBalusters[0].BalusterType != "MULT_SELECTED")
                        {
                            prop.Value = oldBalusters;
                            refObj.SetProperty(prop, ref updateFlags, depProps);
                        }
                    }
                    else
                    {
                        // The baluster marker uses spacing 508, count 100 and options 0 alongside
                        // the MULT_SELECTED type.
                        Interface.Balusters newBalusters = new Interface.Balusters();
                        Interface.Baluster newBaluster = new Interface.Baluster();
                        newBaluster.BalusterType = "MULT_SELECTED";
                        newBaluster.NumBalusters = 100;
                        newBaluster.NumBalustersOptions = 0;
                        newBaluster.BalusterSpacing = 508;
                        newBalusters.Add(newBaluster);
                        opts.StaircaseRailingBalusters = newBalusters;
                    }
                }
            }
        }

        /// <summary>
        /// Copies every railing setting of objs[index] into opts, including the construction type,
        /// which the compare step never revisits. Balusters and fittings are stored as the raw
        /// property values, and CompareRailingProps later converts them through the host.
        /// </summary>
        private static void SetRailingOptsFromObj(Base[] objs, int index, IStaircaseConstrOpts opts)
        {
            Dimensioned refObj;
            if (objs[index].IsA(TypeID.WallOpening))
                refObj = objs[index] as WallOpening;
            else if (objs[index].IsA(TypeID.StaircaseWall))
                refObj = objs[index] as StaircaseWall;
            else
                refObj = objs[index] as Wall;
            bool metric = objs[index].GetIsMetric();
            Property prop = new Property(PropID.RailingConstruction, metric);
            refObj.GetProperty(PropID.RailingConstruction, prop);
            opts.StaircaseRailingConstruction = (RailFramingConstructionType)prop.Value;
            prop = new Property(PropID.FrameHandrail, metric);
            refObj.GetProperty(PropID.FrameHandrail, prop);
            opts.StaircaseRailingHandrails = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.HandrailHeight, metric);
            refObj.GetProperty(PropID.HandrailHeight, prop);
            opts.StaircaseHandrailHeight = (double)prop.Value;
            prop = new Property(PropID.FrameNewels, metric);
            refObj.GetProperty(PropID.FrameNewels, prop);
            opts.StaircaseRailingNewels = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.FramingNumNewels, metric);
            refObj.GetProperty(PropID.FramingNumNewels, prop);
            opts.NumSCNewels = (int)prop.Value;
            prop = new Property(PropID.FramingNewelHeight, metric);
            refObj.GetProperty(PropID.FramingNewelHeight, prop);
            opts.StaircaseNewelPostHeight = (double)prop.Value;
            prop = new Property(PropID.FrameFalseCapTreads, metric);
            refObj.GetProperty(PropID.FrameFalseCapTreads, prop);
            opts.StaircaseRailingFalseCapTreads = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.FrameRailShoe, metric);
            refObj.GetProperty(PropID.FrameRailShoe, prop);
            opts.StaircaseRailingShoe = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.FrameWallCap, metric);
            refObj.GetProperty(PropID.FrameWallCap, prop);
            opts.StaircaseRailingWallCap = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.FrameRailVolute, metric);
            refObj.GetProperty(PropID.FrameRailVolute, prop);
            opts.StaircaseRailingVolute = ((SKDDItem)prop.Value).PersistName;
            prop = new Property(PropID.FrameBalusters, metric);
            refObj.GetProperty(PropID.FrameBalusters, prop);
            opts.StaircaseRailingBalusters = prop.Value;
            prop = new Property(PropID.FrameFittings, metric);
            refObj.GetProperty(PropID.FrameFittings, prop);
            opts.StaircaseRailingFittings = prop.Value;
        }

        /// <summary>
        /// Pushes the edited opts into every selected object, starting at index 0. Update flags
        /// build up across all objects, and one dependent-property list is shared among them.
        /// </summary>
        public void SetStaircaseRailingPropertiesFromRefWin(Base[] objs, IStaircaseConstrOpts opts,
            ref UpdateType updateFlags)
        {
            Properties depProps = new Properties(0);
            for (int i = 0; i < objs.Length; i++)
                CompareRailingProps(objs, opts, i, true, ref updateFlags, depProps);
        }

        /// <summary>
        /// Returns the first child of this type. If there is none, it adds one and fills it with
        /// preference defaults before returning it.
        /// </summary>
        public static SharedBalusterProps GetRailProps(Base obj)
        {
            SharedBalusterProps railProps = obj.GetFirstChildOfType<SharedBalusterProps>();
            if (railProps != null)
                return railProps;
            railProps = obj.AddChildObject<SharedBalusterProps>();
            railProps.SetPrefOptionsToDefaults();
            return railProps;
        }

        /// <summary>
        /// Reports HasRail of the first child of this type. As a side effect, when that flag is
        /// off, every child of this type is deleted. With no such child it returns false and
        /// deletes nothing.
        /// </summary>
        public static bool GetHasRail(Base obj)
        {
            SharedBalusterProps railingProps = obj.GetFirstChildOfType<SharedBalusterProps>();
            if (railingProps == null)
                return false;
            bool hasRailing = railingProps.HasRail;
            if (!hasRailing)
                obj.DeleteChildrenByType(TypeID.SharedBalusterProps);
            return hasRailing;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Only a wall or staircase wall that is not missing gets a rail. A staircase wall whose
        /// room on the surface's side is a Staircase gets the stair-following rail on that side.
        /// Other walls, and staircase walls facing any other room, get a straight or arced wall
        /// rail.
        /// </summary>
        private void SetupWallSurface(WallSurface surf)
        {
            WallBase wall = surf.GetWall();
            if (!wall.IsA(TypeID.Wall) && !wall.IsA(TypeID.StaircaseWall))
                return;
            if (wall.IsMissing())
                return;
            bool stairsRail = false;
            Room room = null;
            if (wall.IsA(TypeID.StaircaseWall))
            {
                room = wall.GetRoom(surf.Side);
                stairsRail = (room != null && room.IsA(TypeID.Staircase));
            }
            if (stairsRail)
                SetupStaircaseWallRail((StaircaseWall)wall, (Staircase)room, surf.Side);
            else
                SetupWallRail(wall, surf.Side);
        }

        /// <summary>
        /// Openings owned by an exterior surface go to SetupExtSurfRailLine. An opening attached to
        /// both wall vertices spans the wall and gets full wall rails: one per staircase side on a
        /// staircase wall, or one on the higher-floor side otherwise. A partial opening gets a rail
        /// along its own center line or arc at its lowest Z, with balusters.
        /// </summary>
        private void SetupWallOpening(WallOpening wo)
        {
            Dimensioned owner = wo.GetOwner();
            if (owner != null && owner.IsA(TypeID.ExteriorSurface))
            {
                SetupExtSurfRailLine((ExteriorSurface)owner, wo);
                return;
            }
            if (owner == null || (!owner.IsA(TypeID.Wall) && !owner.IsA(TypeID.StaircaseWall)))
                return;
            WallBase wall = owner as WallBase;
            if (wo.IsEndAttachedToVertex(wall, 0) && wo.IsEndAttachedToVertex(wall, 1))
            {
                if (wall.IsA(TypeID.StaircaseWall))
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Room room = wall.GetRoom(i);
                        if (room != null && room.IsA(TypeID.Staircase))
                            SetupStaircaseWallRail((StaircaseWall)wall, (Staircase)room, i);
                    }
                }
                else
                {
                    // A plain wall spanned by the opening gets one rail, on the side with the
                    // higher floor.
                    int side = GetHighestSide(wall);
                    SetupWallRail(wall, side);
                }
            }
            else
            {
                // The higher-floor side is used unless the wall is viewed in elevation, in which
                // case the viewed surface wins.
                int side = GetHighestSide(wall);
                if (wall.ViewedInElevation)
                    side = wall.ViewedSurface;
                // The offset is half the wall thickness minus 127. Example: a wall 300 thick gives
                // 150 - 127 = 23.
                double dist = wall.Thickness * 0.5 - 127;
                double z = wo.GetLowestZ();
                if (!wall.IsArcedWall)
                {
                    LineSeg line = wo.GetCenterLine();
                    line = line.SetZs(z);
                    SetupWallRailLine(wall, side, line, dist);
                }
                else
                {
                    Arc arc = wo.GetOpeningArc(wall);
                    PointD center = arc.Center;
                    PointD start = arc.StartPt.SetZ(z);
                    PointD end = arc.EndPt.SetZ(z);
                    arc = new Arc(center, start, end, arc.Flat);
                    SetupWallRailArc(wall, side, ref arc, dist);
                }
                // The slot was just filled by SetupWallRailLine or SetupWallRailArc, which add
                // balusters only on missing walls. This call adds them to the partial-opening rail
                // on any wall.
                _rails[side].AddBalusters();
            }
        }

        /// <summary>
        /// Builds one side's rail along the staircase wall's surface line or arc and sets it to
        /// follow the staircase at HandrailHeight. It then chooses between a rail with balusters,
        /// shifted by 127 minus the wall thickness, and a plain handrail held 317.5 along the
        /// surface normal.
        /// </summary>
        private void SetupStaircaseWallRail(StaircaseWall wall, Staircase stairs, int side)
        {

            if (wall.IsArcedWall)
            {
                Arc arc = wall.GetArcInfo(side);
                ArcRail rail = new ArcRail();
                rail.SetArc(arc);
                _rails[side] = rail;
            }
            else
            {
                LineRail rail = new LineRail();
                LineSeg line = wall.GetSurface(side).GetSurfaceLine();
                rail.SetLine(line);
                _rails[side] = rail;
            }
            _rails[side].Setup(stairs, HandrailHeight);
            Staircase highStairs = wall.GetHighestStaircase();
            StaircaseWallType type = wall.WallType;
            // Balusters are used when the wall is MISSING with a base height under 4572. They are
            // also used when the wall is MISSING_ABOVE_STAIRS, or PARTIAL_MISSING_ABOVE_STAIRS
            // lower than the handrail, and this staircase is the highest one or no staircase is
            // highest. Because && binds tighter than ||, the height limit applies only to the
            // partial type.
            bool balusters = type == StaircaseWallType.MISSING && wall.GetBaseHeight() < 4572.0 ||
                (type == StaircaseWallType.MISSING_ABOVE_STAIRS || type == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS && wall.PartialMissingWallHeight < HandrailHeight) &&
                (highStairs == null || highStairs.ID == stairs.ID);
            // Example: with balusters, a wall 200 thick gives -200 + 127 = -73; without balusters
            // the distance is 317.5.
            double dist = balusters ?
                (-wall.Thickness + 127) :
                317.5;
            PointD backDist;
            if (wall.IsArcedWall)
            {
                // On an arced wall the offset goes into the Z component of backDist. It is
                // positive for side 1 and negative for side 0, with the side flipped first for a
                // concave arc.
                double dir = (wall.IsArcConcave() ? side.Other() : side) == 1 ? dist : -dist;
                backDist = new PointD(0, 0, dir);
            }
            else
            {
                backDist = wall.GetSurface(side).GetSurfaceNormal() * dist;
            }
            if (balusters)
                _rails[side].AddBalusters(stairs, wall, backDist);
            else
                _rails[side].Adjust(backDist);
        }

        /// <summary>
        /// Sets the rail's Z to the wall baseline start Z plus the floor offset of the room on that
        /// side, and adds the base height for a missing plain Wall. With no room, the baseline Z
        /// stays. Missing walls shift the rail by 127 minus the thickness; other walls shift it by
        /// 317.5.
        /// </summary>
        private void SetupWallRail(WallBase wall, int side)
        {
            double z = wall.GetBaseLineEndPoint(0).Z;
            Room room = wall.GetRoom(side);
            if (room != null)
            {
                z += room.FloorLevelOffset;
                if (wall.IsMissing() && wall.IsA(TypeID.Wall))
                    z += ((Wall)wall).GetBaseHeight();
            }
            double dist = wall.IsMissing() ? (-wall.Thickness + 127) : 317.5;
            if (wall.IsArcedWall)
            {
                Arc arc = wall.GetArcInfo(side);
                PointD center = arc.Center;
                PointD start = arc.StartPt.SetZ(z);
                PointD end = arc.EndPt.SetZ(z);
                arc = new Arc(center, start, end, arc.Flat);
                SetupWallRailArc(wall, side, ref arc, dist);
            }
            else
            {
                LineSeg line = wall.GetSurfaceLine(side);
                line = line.SetZs(z);
                SetupWallRailLine(wall, side, line, dist);
            }
        }

        /// <summary>
        /// Shifts the line along the side's surface normal by dist and builds a LineRail at
        /// HandrailHeight. Balusters are added only on missing walls, and the new rail replaces
        /// whatever was in that side's slot. In elevation, the normal is first mapped through the
        /// elevation transform and renormalized, and the shifted line is mapped back with the
        /// inverse transform.
        /// </summary>
        private void SetupWallRailLine(WallBase wall, int side, LineSeg line, double dist)
        {
            PointD normal = wall.GetSurface(side).GetSurfaceNormal();
            PointD backDist;
            if (wall.ViewedInElevation)
            {
                Transform t1 = new Transform();
                Transform invT1 = new Transform();
                wall.GetElevationTransforms(t1, invT1, side);
                normal = t1.Matrix.Transform(normal);
                normal = normal.Normalize();
                backDist = normal * dist;
                line = line.Translate(backDist);
                line = line.Transform(invT1);
            }
            else
            {
                backDist = normal * dist;
                line = line.Translate(backDist);
            }
            LineRail rail = new LineRail();
            rail.SetLine(line);
            rail.Setup(null, HandrailHeight);
            if (wall.IsMissing())
                rail.AddBalusters();
            _rails[side] = rail;
        }

        /// <summary>
        /// Compares the side's arc radius with the wall's own arc to decide whether a positive dist
        /// grows or shrinks the radius. Example: a side radius of 5150 against a wall radius of
        /// 5000, with dist 317.5, gives a rail radius 317.5 larger. The adjusted arc also goes back
        /// to the caller through ref.
        /// </summary>
        private void SetupWallRailArc(WallBase wall, int side, ref Arc arc, double dist)
        {
            Arc arc1 = wall.GetArcInfo(side);
            Arc arc2 = wall.GetArcInfo();
            double backDist = arc1.Radius > arc2.Radius ? dist : -dist;
            arc = arc.GetArcWithDiffRadius(arc.Radius + backDist);
            ArcRail rail = new ArcRail();
            rail.SetArc(arc);
            rail.Setup(null, HandrailHeight);
            if (wall.IsMissing())
                rail.AddBalusters();
            _rails[side] = rail;
        }

        /// <summary>
        /// Starts on side 0 at the opening's center line. When the exterior surface has snap
        /// records, the thickest snapped wall picks the side (its viewed surface in elevation,
        /// otherwise its higher-floor side). The line then shifts along that side's normal by the
        /// thickness minus 127. The rail sits at the opening's lowest Z and gets balusters.
        /// </summary>
        private void SetupExtSurfRailLine(ExteriorSurface extSurf, WallOpening wo)
        {
            int side = 0;
            LineSeg lineSeg = wo.GetCenterLine();
            double z = wo.GetLowestZ();
            if (extSurf.SharedSnapRecordIDs.Count > 0)
            {
                double thickness = 0;
                WallBase thickWall = null;
                WallBases walls = new WallBases();
                extSurf.GetSnappedWalls(walls);
                for (int i = 0; i < walls.Count; i++)
                {
                    // The strict compare keeps the first wall on a tie. If no wall has a positive
                    // thickness, thickWall stays null and the line stays unshifted on side 0.
                    if (walls[i].Thickness > thickness)
                    {
                        thickness = walls[i].Thickness;
                        thickWall = walls[i];
                    }
                }
                if (thickWall != null)
                {
                    if (thickWall.ViewedInElevation)
                        side = thickWall.ViewedSurface;
                    else
                        side = GetHighestSide(thickWall);
                    double distance = thickWall.Thickness - 127;
                    PointD normal = thickWall.GetSurface(side).GetSurfaceNormal();
                    normal *= distance;
                    lineSeg = lineSeg.Translate(normal);
                }
            }
            lineSeg = lineSeg.SetZs(z);
            LineRail rail = new LineRail();
            rail.SetLine(lineSeg);
            rail.Setup(null, HandrailHeight);
            rail.AddBalusters();
            _rails[side] = rail;
        }
        #endregion
    }
}
