/*
 * Holds one inspected group's measurements as a flat set of numeric members that rules read, plus
 * queries over the group's inspected items. Nearly every value is a plain settable double that
 * starts at zero and is filled from outside. Each carries an InspectionTagAttribute string and a
 * Field attribute giving its display name and group. A few getter-only totals add stored values on
 * each read and are left out of JSON. Every item query goes through FilterItems, which narrows
 * GroupItems, or a list passed in, by ItemMatchesQuery and an optional exact activity match;
 * GroupItems must be assigned before any query uses that default list.
 */
using System;
using System.Collections.Generic;
using CodeEffects.Rule.Attributes;
using CodeEffects.Rule.Common;
using Jalterel.Rules.EvaluationObjects.Enums;
using Newtonsoft.Json;

using System.Linq;

namespace Jalterel.Rules.EvaluationObjects
{
    /// <summary>
    /// ItemMatchesQuery is called unqualified and is not declared here, so it is inherited from
    /// InspectableEvaluationObject. The group depends on the base class for how a
    /// category/selection filter string matches an item.
    /// </summary>
    public class InspectableGroup : InspectableEvaluationObject
    {
        /// <summary>
        /// The constructor assigns nothing. Every double starts at 0, and RoofTypes and GroupItems
        /// start null. A new group therefore reports 0 for every measurement and total. The item
        /// queries throw until GroupItems or an explicit list is supplied, because FilterItems runs
        /// Enumerable.Where over whichever list it gets.
        /// </summary>
        public InspectableGroup() { }

        /// <summary>
        /// Unlike every other data member, this is a public field rather than a property, and it
        /// stays null unless assigned. No method or computed total in this class reads it. It is
        /// exposed to rules only through its Field attribute in the "Roof" group.
        /// </summary>
        [Field(DisplayName = "Roof Type", Settable = false, Group = "Roof")]
        public List<RoofType> RoofTypes;



        /// <summary>
        /// GroupId and GroupName identify the group. They carry ExcludeFromEvaluation instead of a
        /// Field attribute, unlike the measurements, and no computation in this class reads either
        /// of them.
        /// </summary>
        [ExcludeFromEvaluation]
        public int GroupId { get; set; }

        /// <summary>
        /// A plain string with no default. It stays null on a new group until set, and nothing here
        /// validates or reads it.
        /// </summary>
        [ExcludeFromEvaluation]
        public string GroupName { get; set; }



        /// <summary>
        /// The group's overall dimensions are stored values only; nothing in this class derives
        /// them. No check ties them to the item-specific areas further down. For example, FloorArea
        /// is independent of FlooringStoneTileArea or UnderlaymentArea, so a group can carry a
        /// flooring install area larger than its floor area.
        /// </summary>
        [Field(DisplayName = "Wall And Ceiling Area", Settable = false, Group = "Dimensions")]
        public double WallAndCeilingArea { get; set; }

        /// <summary>
        /// Like the other dimensions, FloorArea has a public setter and starts at 0. A rule that
        /// compares it against an item area sees 0 when the value was never filled in.
        /// </summary>
        [Field(DisplayName = "Floor Area", Settable = false, Group = "Dimensions")]
        public double FloorArea { get; set; }

        /// <summary>
        /// A separate stored area kept beside FloorArea. No member here adds or subtracts the two,
        /// so any relation between them has to be supplied by whoever fills them.
        /// </summary>
        [Field(DisplayName = "Flooring Below Staircase Area", Settable = false, Group = "Dimensions")]
        public double FlooringBelowStaircaseArea { get; set; }

        /// <summary>
        /// RoofArea is independent of RoofSquareFoot and of every Roofing squares member.
        /// AllowedRoofWaste reads RoofSquareFoot, not this value.
        /// </summary>
        [Field(DisplayName = "Roof Area", Settable = false, Group = "Dimensions")]
        public double RoofArea { get; set; }

        /// <summary>
        /// FloorPerimeter and CeilingPerimeter are lineal values stored next to the areas. No
        /// install or removal lineal measure below is derived from them.
        /// </summary>
        [Field(DisplayName = "Floor Perimeter", Settable = false, Group = "Dimensions")]
        public double FloorPerimeter { get; set; }

        /// <summary>
        /// Stored as given, like FloorPerimeter. Crown molding and other ceiling-level lineal
        /// members do not read it.
        /// </summary>
        [Field(DisplayName = "Ceiling Perimeter", Settable = false, Group = "Dimensions")]
        public double CeilingPerimeter { get; set; }

        /// <summary>
        /// Counts the group's items that match catSelFilter, whatever their activity. Only one
        /// argument is passed, so FilterItems keeps its "*" default and skips the activity pass.
        /// Example: 5 items in GroupItems, 3 of which match the filter, gives 3. An empty
        /// GroupItems gives 0, while a null GroupItems makes FilterItems throw.
        /// </summary>
        [Method("Count Of Items In the Group For Cat/Sel", Group = "Items in the Group")]
        public int GetItemCount(string catSelFilter)
        {
            // FilterItems returns a List, so Count() uses the list's stored count instead of
            // walking it again.
            var groupItemsFiltered = FilterItems(catSelFilter);
            return groupItemsFiltered.Count();
        }

        /// <summary>
        /// Counts items that match catSelFilter and also have an Activity string exactly equal to
        /// activity. Example: of the 3 matching items, 2 with Activity "A" and 1 with "B"; passing
        /// "A" gives 2. Passing "*" gives the same result as GetItemCount, because FilterItems
        /// treats "*" as no activity filter.
        /// </summary>
        [Method("Count Of Items In the Group For Cat/Sel And Activity", Group = "Items in the Group")]
        public int GetItemCountByActivity(string catSelFilter, string activity)
        {
            // Both arguments go to FilterItems, and itemsToFilter stays null, so the filter always
            // runs over this group's own GroupItems.
            var groupItemsFiltered = FilterItems(catSelFilter, activity);
            return groupItemsFiltered.Count();
        }

        /// <summary>
        /// Returns true exactly when GetItemCount with the same filter would be above zero. The
        /// full matching list is still built before the size check. With no matching items, or an
        /// empty GroupItems, the result is false. A null GroupItems throws instead of returning
        /// false.
        /// </summary>
        [Method("Item Exists In the Group For Cat/Sel", Group = "Items in the Group")]
        public bool DoesItemExist(string catSelFilter)
        {
            // Uses FilterItems with the default "*" activity, so an item matching the filter
            // counts whatever its activity is.
            var groupItemsFiltered = FilterItems(catSelFilter);
            return groupItemsFiltered.Count() > 0;
        }

        /// <summary>
        /// Same test as DoesItemExist with the extra exact activity match. Example: with one
        /// matching item whose Activity is "A", passing "A" returns true and passing "a" returns
        /// false, because the string comparison is case-sensitive.
        /// </summary>
        [Method("Item Exists In the Group For Cat/Sel And Activity", Group = "Items in the Group")]
        public bool DoesItemExistByActivity(string catSelFilter, string activity)
        {
            // With activity "*" this returns the same answer as DoesItemExist for the same filter.
            var groupItemsFiltered = FilterItems(catSelFilter, activity);
            return groupItemsFiltered.Count() > 0;
        }

        /// <summary>
        /// The one filtering path for the item queries. It first keeps the items for which
        /// ItemMatchesQuery(item, catSelFilter) is true, then keeps only those whose Activity
        /// equals activity, unless activity is "*". It is public and takes an optional list, so
        /// callers can filter any item list with this group's matching rule. Order is kept from the
        /// source list, and duplicate references in the source stay duplicated. The result is
        /// always a new list.
        /// </summary>
        public List<InspectableItem> FilterItems(string catSelFilter, string activity = "*", List<InspectableItem> itemsToFilter = null)
        {
            // A null itemsToFilter means "use this group's items". Without this substitution, the
            // rule-facing methods, which never pass a list, would have nothing to filter.
            if (itemsToFilter == null)
            {
                // GroupItems itself may still be null here. Enumerable.Where then throws
                // ArgumentNullException, so callers get an exception rather than an empty result.
                itemsToFilter = GroupItems;
            }

            // ToList runs the category/selection test once per item right away. The activity pass
            // below then works on a fixed list instead of re-running ItemMatchesQuery.
            var r = itemsToFilter.Where(item => ItemMatchesQuery(item, catSelFilter)).ToList();
            // "*" is the only value that disables the activity pass. Any other value, including
            // null or an empty string, is compared with == against item.Activity, which is an
            // ordinal, case-sensitive match. Example: activity null keeps only items whose
            // Activity is also null.
            if (activity != "*")
            {
                // Replaces r with a second new list. The first-pass list is dropped, and
                // GroupItems is never changed.
                r = r.Where(item => item.Activity == activity).ToList();
            }
            // Adding or removing elements of the returned list does not touch GroupItems, but the
            // elements are the same InspectableItem objects as in the source. Changing an item
            // through the result changes it in the group too.
            return r;
        }
        /// <summary>
        /// The default source for every item query. Unlike nearly all the numeric members, its
        /// Field attribute does not set Settable = false. It starts null and must be assigned
        /// before GetItemCount, GetItemCountByActivity, DoesItemExist or DoesItemExistByActivity
        /// runs.
        /// </summary>
        [Field(DisplayName = "Items in the Group", Group = "All Items in the Group")]
        public List<InspectableItem> GroupItems { get; set; }

        /// <summary>
        /// A read-only total worked out on every read. JsonIgnore keeps it out of Newtonsoft JSON,
        /// since there is nothing to store and, with no setter, nothing to read back. Its three
        /// tags repeat the install tags of the three component properties, so those tag strings
        /// each appear on two members in this class.
        /// </summary>
        [Field(DisplayName = "Exterior Door Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Group = "Exterior Door")]
        [InspectionTagAttribute("ExtDoorPrehung_+")]
        [InspectionTagAttribute("ExtDoorPrehungDouble_+")]
        [InspectionTagAttribute("ExtDoorSlab_+")]
        [JsonIgnore]
        public double ExteriorDoorInstallCount
        {
            get
            {
                // Adds only the install counts of the three exterior door kinds; removal and
                // detach-and-reset counts are not included. Example: ExtDoorPrehungDoubleCount 1,
                // ExtDoorPrehungCount 2, ExtDoorSlabCount 0.5 gives 3.5. Because the parts are
                // doubles, fractional counts carry straight through to the total.
                return ExtDoorPrehungDoubleCount + ExtDoorPrehungCount + ExtDoorSlabCount;
            }
        }

        /// <summary>
        /// A computed total of install and detach-and-reset counts for three lockset kinds:
        /// exterior lockset, exterior lockset with deadbolt, and interior door lockset. The nine
        /// tags are exactly the tags of the nine properties added in the getter. Removal counts and
        /// the separate ExteriorDeadbolt members are not part of it. Like the other totals it has
        /// no setter and is excluded from JSON.
        /// </summary>
        [Field(DisplayName = "Lockset Install And Reset Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Lockset")]
        [InspectionTagAttribute("ExteriorLockset_+")]
        [InspectionTagAttribute("ExteriorLocksetDeadbolt_+")]
        [InspectionTagAttribute("InteriorDoorLockset_+")]

        [InspectionTagAttribute("ExteriorLockset_RS_+")]
        [InspectionTagAttribute("ExteriorLockset_RS_R")]
        [InspectionTagAttribute("ExteriorLocksetDeadbolt_RS_+")]
        [InspectionTagAttribute("ExteriorLocksetDeadbolt_RS_R")]
        [InspectionTagAttribute("InteriorDoorLockset_RS_+")]
        [InspectionTagAttribute("InteriorDoorLockset_RS_R")]
        [JsonIgnore]
        public double LocksetResetAndInstallCount
        {
            get
            {
                // Sums three install counts, three detach-and-reset (+) counts and three
                // detach-and-reset (R) counts. Example: ExteriorLocksetCount 2,
                // InteriorDoorLocksetCount 1, ExteriorLocksetResetCount 1 and all others 0 gives
                // 4. With every part at its default the total is 0.
                return (ExteriorLocksetCount + ExteriorLocksetDeadboltCount + InteriorDoorLocksetCount +
                        ExteriorLocksetResetWithInstallCount + ExteriorLocksetResetCount +
                        ExteriorLocksetDeadboltResetWithInstallCount + ExteriorLocksetDeadboltResetCount +
                        InteriorDoorLocksetResetWithInstallCount + InteriorDoorLocksetResetCount);
            }
        }

        /// <summary>
        /// Combines the plain paint area with the seal-plus-paint area. Paint2coatsArea and
        /// WallCoveringPaintArea are stored separately and not added here, so a paint rule using
        /// this total does not see them.
        /// </summary>
        [Field(DisplayName = "Paint and Seal Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Paint")]
        [InspectionTagAttribute("Paint_+")]
        [InspectionTagAttribute("SealPaint_+")]
        [JsonIgnore]
        public double PaintAndSealPaintArea
        {
            get
            {
                // Example: PaintArea 300 and SealPaintArea 50 gives 350.
                return PaintArea + SealPaintArea;
            }
        }

        /// <summary>
        /// Shares SealPaintArea with PaintAndSealPaintArea, so the same seal-plus-paint area counts
        /// toward both totals. A rule adding the two totals counts it twice.
        /// </summary>
        [Field(DisplayName = "Seal Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Paint")]
        [InspectionTagAttribute("SealPrime_+")]
        [InspectionTagAttribute("SealPaint_+")]
        [JsonIgnore]
        public double SealPrimeAndSealPaintArea
        {
            get
            {
                // Example: SealPrimeArea 120 and SealPaintArea 50 gives 170. With SealPaintArea 50
                // alone, both this total and PaintAndSealPaintArea report at least 50.
                return SealPrimeArea + SealPaintArea;
            }
        }

        /// <summary>
        /// Converts the felt install quantity from roofing squares to an area. It is the only
        /// roofing member in this class with such a conversion; every other roofing material stays
        /// in squares. It shares the "RoofingFelt_+" tag with RoofingFeltSquares.
        /// </summary>
        [Field(DisplayName = "Roofing - Felt - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingFelt_+")]
        [JsonIgnore]
        public double RoofingFeltArea
        {
            get
            {
                // One roofing square is 100 units of area. Example: RoofingFeltSquares 2.5 gives
                // 250. A fractional or zero square count scales the same way, so 0 squares gives
                // 0.
                return RoofingFeltSquares * 100;
            }
        }

        /// <summary>
        /// A stored roofing value with no ValueInputType setting. Nothing in this class derives it
        /// or compares it with AllowedRoofWaste; any such comparison is left to the rules.
        /// </summary>
        [Field(DisplayName = "Roof Waste Total", AllowCalculations = true, Settable = false, Group = "Roofing")]
        public double RoofWasteTotal { get; set; }

        /// <summary>
        /// The base quantity for AllowedRoofWaste. It is a separate stored value and is not
        /// computed from RoofArea or from any roofing squares member.
        /// </summary>
        [Field(DisplayName = "Square Footage Of Roof", AllowCalculations = true, Settable = false, Group = "Roofing")]
        public double RoofSquareFoot { get; set; }

        /// <summary>
        /// Scales RoofSquareFoot up by a whole-number percentage and then adds .005. The call does
        /// not change the group. A negative percentage lowers the result, and 0 returns
        /// RoofSquareFoot plus .005.
        /// </summary>
        [Method("Allowed Roof Waste", Group = "Roofing")]
        public double AllowedRoofWaste(int wastePercent)
        {
            // Dividing by 100d forces floating-point division. Integer division would turn any
            // percentage below 100 into 0 before scaling. Example: RoofSquareFoot 2000 and
            // wastePercent 10 gives 2000 × 1.1 + .005 = 2200.005.
            var allowed = RoofSquareFoot * (1 + wastePercent / 100d) + .005;
            return allowed;
        }

        #region Lineal Measurement Data Point
        /// <summary>
        /// The members in this region are stored quantities with public setters. Despite the region
        /// name, the region holds lineal measures, areas, counts and squares. Each tag is the
        /// property's stem with a suffix that pairs with the property name: "_+" for the plain
        /// install member, "_-" for Removal, "_D_+" for DetachWithInstall, "_RS_+" for
        /// ResetWithInstall and "_RS_R" for Reset. Each member defaults to 0 and changes only when
        /// assigned from outside.
        /// </summary>
        [Field(DisplayName = "Base Cap - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Base Cap")]
        [InspectionTagAttribute("BaseCap_+")]
        public double BaseCapLinealMeasure { get; set; }

        /// <summary>
        /// Removal measures are kept apart from install measures and are never netted against them.
        /// A group can report both a BaseCap install and a BaseCap removal length at once.
        /// </summary>
        [Field(DisplayName = "Base Cap - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Base Cap")]
        [InspectionTagAttribute("BaseCap_-")]
        public double BaseCapRemovalLinealMeasure { get; set; }

        /// <summary>
        /// Base shoe and quarter round share one display group and one stored pair: an install
        /// length and a removal length, with no detach or reset members.
        /// </summary>
        [Field(DisplayName = "Base Shoe & Quarter Round - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Base Shoe & Quarter Round")]
        [InspectionTagAttribute("BaseShoe_+")]
        public double BaseShoeLinealMeasure { get; set; }

        [Field(DisplayName = "Base Shoe & Quarter Round - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Base Shoe & Quarter Round")]
        [InspectionTagAttribute("BaseShoe_-")]
        public double BaseShoeRemovalLinealMeasure { get; set; }

        /// <summary>
        /// Baseboard has the full set of five lineal members: install, removal, detach, and the two
        /// detach-and-reset variants. No total in this class adds them, so rules must read each one
        /// separately.
        /// </summary>
        [Field(DisplayName = "Baseboard - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Baseboard")]
        [InspectionTagAttribute("Baseboard_+")]
        public double BaseboardLinealMeasure { get; set; }

        [Field(DisplayName = "Baseboard - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Baseboard")]
        [InspectionTagAttribute("Baseboard_-")]
        public double BaseboardRemovalLinealMeasure { get; set; }

        /// <summary>
        /// The detach member uses the "_D_+" suffix, which sets it apart from the "_RS_+"
        /// reset-with-install member two entries below. The two are stored independently.
        /// </summary>
        [Field(DisplayName = "Baseboard - Detach Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Baseboard")]
        [InspectionTagAttribute("Baseboard_D_+")]
        public double BaseboardDetachWithInstallLinealMeasure { get; set; }

        /// <summary>
        /// The (+) and (R) detach-and-reset lengths are kept as two separate values. No member in
        /// this class adds them the way LocksetResetAndInstallCount does for locksets.
        /// </summary>
        [Field(DisplayName = "Baseboard - Detach & Reset (+) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Baseboard")]
        [InspectionTagAttribute("Baseboard_RS_+")]
        public double BaseboardResetWithInstallLinealMeasure { get; set; }

        /// <summary>
        /// The plain reset length pairs with the "_RS_R" tag. Like every member here its setter is
        /// public, even though its Field attribute sets Settable = false.
        /// </summary>
        [Field(DisplayName = "Baseboard - Detach & Reset (R) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Baseboard")]
        [InspectionTagAttribute("Baseboard_RS_R")]
        public double BaseboardResetLinealMeasure { get; set; }

        /// <summary>
        /// Counts are stored as doubles, like the areas and lengths, so a fractional count such as
        /// 0.5 is kept as given.
        /// </summary>
        [Field(DisplayName = "Bifold Door & Track - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Bifold Door & Track")]
        [InspectionTagAttribute("BifoldDoor&Track_+")]
        public double BifoldDoorAndTrackCount { get; set; }

        /// <summary>
        /// Track hardware is counted separately from BifoldDoorAndTrackCount, and nothing here adds
        /// the two.
        /// </summary>
        [Field(DisplayName = "Bifold Door Track Hardware - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Bifold Door Track Hardware")]
        [InspectionTagAttribute("BifoldDoorTrackHardware_+")]
        public double BifoldDoorTrackHardwareCount { get; set; }

        /// <summary>
        /// Full-height cabinets have the same five-member layout as baseboard: install, removal,
        /// detach, and both detach-and-reset variants.
        /// </summary>
        [Field(DisplayName = "Cabinet Full Height - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Full Height")]
        [InspectionTagAttribute("CabinetFullHeight_+")]
        public double CabinetFullHeightLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Full Height - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Full Height")]
        [InspectionTagAttribute("CabinetFullHeight_-")]
        public double CabinetFullHeightRemovalLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Full Height - Detach Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Full Height")]
        [InspectionTagAttribute("CabinetFullHeight_D_+")]
        public double CabinetFullHeightDetachWithInstallLinealMeasure { get; set; }

        /// <summary>
        /// The display group text differs in spelling from its siblings' "Cabinet Full Height". A
        /// rule editor that groups by that text would show this member under a separate heading
        /// from the other full-height cabinet members. The tag still follows the same stem.
        /// </summary>
        [Field(DisplayName = "Cabinet Full Hight - Detach & Reset (+) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Full Hight")]
        [InspectionTagAttribute("CabinetFullHeight_RS_+")]
        public double CabinetFullHeightResetWithInstallLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Full Height - Detach & Reset (R) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Full Height")]
        [InspectionTagAttribute("CabinetFullHeight_RS_R")]
        public double CabinetFullHeightResetLinealMeasure { get; set; }

        /// <summary>
        /// Lower cabinets repeat the five-member lineal layout. The values are unrelated to
        /// FloorPerimeter or any other dimension member.
        /// </summary>
        [Field(DisplayName = "Cabinet Lower - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Lower")]
        [InspectionTagAttribute("CabinetLower_+")]
        public double CabinetLowerLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Lower - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Lower")]
        [InspectionTagAttribute("CabinetLower_-")]
        public double CabinetLowerRemovalLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Lower - Detach Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Lower")]
        [InspectionTagAttribute("CabinetLower_D_+")]
        public double CabinetLowerDetachWithInstallLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Lower - Detach & Reset (+) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Lower")]
        [InspectionTagAttribute("CabinetLower_RS_+")]
        public double CabinetLowerResetWithInstallLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Lower - Detach & Reset (R) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Lower")]
        [InspectionTagAttribute("CabinetLower_RS_R")]
        public double CabinetLowerResetLinealMeasure { get; set; }

        /// <summary>
        /// Upper cabinets repeat the five-member lineal layout. They are stored apart from the
        /// lower and full-height cabinet lengths, and nothing combines the three.
        /// </summary>
        [Field(DisplayName = "Cabinet Upper - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Upper")]
        [InspectionTagAttribute("CabinetUpper_+")]
        public double CabinetUpperLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Upper - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Upper")]
        [InspectionTagAttribute("CabinetUpper_-")]
        public double CabinetUpperRemovalLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Upper - Detach Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Upper")]
        [InspectionTagAttribute("CabinetUpper_D_+")]
        public double CabinetUpperDetachWithInstallLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Upper - Detach & Reset (+) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Upper")]
        [InspectionTagAttribute("CabinetUpper_RS_+")]
        public double CabinetUpperResetWithInstallLinealMeasure { get; set; }

        [Field(DisplayName = "Cabinet Upper - Detach & Reset (R) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cabinet Upper")]
        [InspectionTagAttribute("CabinetUpper_RS_R")]
        public double CabinetUpperResetLinealMeasure { get; set; }

        /// <summary>
        /// Ceiling grid is measured as an area and has install, removal and both detach-and-reset
        /// members, but no "_D_+" detach member.
        /// </summary>
        [Field(DisplayName = "Ceiling Grid - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Grid")]
        [InspectionTagAttribute("CeilingGrid_+")]
        public double CeilingGridArea { get; set; }

        [Field(DisplayName = "Ceiling Grid - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Grid")]
        [InspectionTagAttribute("CeilingGrid_-")]
        public double CeilingGridRemovalArea { get; set; }

        [Field(DisplayName = "Ceiling Grid - Detach & Reset (+) Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Grid")]
        [InspectionTagAttribute("CeilingGrid_RS_+")]
        public double CeilingGridResetWithInstallArea { get; set; }

        [Field(DisplayName = "Ceiling Grid - Detach & Reset (R) Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Grid")]
        [InspectionTagAttribute("CeilingGrid_RS_R")]
        public double CeilingGridResetArea { get; set; }

        /// <summary>
        /// Furring has only install and removal areas. It is stored apart from CeilingTileArea and
        /// SuspendedCeilingSystemArea.
        /// </summary>
        [Field(DisplayName = "Ceiling Tile Furring - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Tile Furring")]
        [InspectionTagAttribute("CeilingTileFurring_+")]
        public double CeilingTileFurringArea { get; set; }

        [Field(DisplayName = "Ceiling Tile Furring - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Tile Furring")]
        [InspectionTagAttribute("CeilingTileFurring_-")]
        public double CeilingTileFurringRemovalArea { get; set; }

        /// <summary>
        /// Ceiling tile repeats the ceiling grid's four-member layout. Its values are independent
        /// of the grid values even when both describe the same ceiling.
        /// </summary>
        [Field(DisplayName = "Ceiling Tile - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Tile")]
        [InspectionTagAttribute("CeilingTile_+")]
        public double CeilingTileArea { get; set; }

        [Field(DisplayName = "Ceiling Tile - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Tile")]
        [InspectionTagAttribute("CeilingTile_-")]
        public double CeilingTileRemovalArea { get; set; }

        [Field(DisplayName = "Ceiling Tile - Detach & Reset (+) Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Tile")]
        [InspectionTagAttribute("CeilingTile_RS_+")]
        public double CeilingTileResetWithInstallArea { get; set; }

        [Field(DisplayName = "Ceiling Tile - Detach & Reset (R) Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Ceiling Tile")]
        [InspectionTagAttribute("CeilingTile_RS_R")]
        public double CeilingTileResetArea { get; set; }

        /// <summary>
        /// The fence install length and the top rail install length are separate values in the same
        /// display group. There are no removal or reset members for either.
        /// </summary>
        [Field(DisplayName = "Chain Link Fence - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Chain Link Fence")]
        [InspectionTagAttribute("ChainLinkFence_+")]
        public double ChainLinkFenceLinealMeasure { get; set; }

        [Field(DisplayName = "Chain Link Fence - Top Rail - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Chain Link Fence")]
        [InspectionTagAttribute("ChainLinkTopRail_+")]
        public double ChainLinkTopRailLinealMeasure { get; set; }

        /// <summary>
        /// Chair rail has install, removal and both detach-and-reset lengths, with no detach-only
        /// member.
        /// </summary>
        [Field(DisplayName = "Chair Rail - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Chair Rail")]
        [InspectionTagAttribute("ChairRail_+")]
        public double ChairRailLinealMeasure { get; set; }

        [Field(DisplayName = "Chair Rail - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Chair Rail")]
        [InspectionTagAttribute("ChairRail_-")]
        public double ChairRailRemovalLinealMeasure { get; set; }

        [Field(DisplayName = "Chair Rail - Detach & Reset (+) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Chair Rail")]
        [InspectionTagAttribute("ChairRail_RS_+")]
        public double ChairRailResetWithInstallLinealMeasure { get; set; }

        [Field(DisplayName = "Chair Rail - Detach & Reset (R) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Chair Rail")]
        [InspectionTagAttribute("ChairRail_RS_R")]
        public double ChairRailResetLinealMeasure { get; set; }

        /// <summary>
        /// A per-room count kept as a double. Nothing in this class derives it from the items in
        /// GroupItems.
        /// </summary>
        [Field(DisplayName = "Content Manipulation - per Room Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Content Manipulation")]
        [InspectionTagAttribute("ContentManipulation_+")]
        public double ContentManipulationCount { get; set; }

        /// <summary>
        /// Cove base has only install and removal lengths.
        /// </summary>
        [Field(DisplayName = "Cove Base - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cove Base")]
        [InspectionTagAttribute("CoveBase_+")]
        public double CoveBaseLinealMeasure { get; set; }

        [Field(DisplayName = "Cove Base - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Cove Base")]
        [InspectionTagAttribute("CoveBase_-")]
        public double CoveBaseRemovalLinealMeasure { get; set; }

        /// <summary>
        /// The crown molding reset members use the tag stem "CrownMold", while the install and
        /// removal members below use "CrownMolding". All four still sit in the "Crown Molding"
        /// display group.
        /// </summary>
        [Field(DisplayName = "Crown Molding - Detach & Reset (+) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Crown Molding")]
        [InspectionTagAttribute("CrownMold_RS_+")]
        public double CrownMoldResetWithInstallLinealMeasure { get; set; }

        [Field(DisplayName = "Crown Molding - Detach & Reset (R) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Crown Molding")]
        [InspectionTagAttribute("CrownMold_RS_R")]
        public double CrownMoldResetLinealMeasure { get; set; }

        /// <summary>
        /// The install and removal lengths come after the two reset members here rather than before
        /// them. Each value is stored independently, so the order has no effect on any value.
        /// </summary>
        [Field(DisplayName = "Crown Molding - Install Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Crown Molding")]
        [InspectionTagAttribute("CrownMolding_+")]
        public double CrownMoldingLinealMeasure { get; set; }

        [Field(DisplayName = "Crown Molding - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Crown Molding")]
        [InspectionTagAttribute("CrownMolding_-")]
        public double CrownMoldingRemovalLinealMeasure { get; set; }

        /// <summary>
        /// Door closers have removal and both detach-and-reset counts, with no install member. Many
        /// door hardware families below follow the same three-member layout.
        /// </summary>
        [Field(DisplayName = "Door Closer - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Closer")]
        [InspectionTagAttribute("DoorCloser_-")]
        public double DoorCloserRemovalCount { get; set; }

        [Field(DisplayName = "Door Closer - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Closer")]
        [InspectionTagAttribute("DoorCloser_RS_+")]
        public double DoorCloserResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Closer - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Closer")]
        [InspectionTagAttribute("DoorCloser_RS_R")]
        public double DoorCloserResetCount { get; set; }

        /// <summary>
        /// Door hinges are one of the few door hardware families with an install count as well,
        /// giving four members in all.
        /// </summary>
        [Field(DisplayName = "Door Hinges - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Hinges")]
        [InspectionTagAttribute("DoorHinges_+")]
        public double DoorHingesCount { get; set; }

        [Field(DisplayName = "Door Hinges - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Hinges")]
        [InspectionTagAttribute("DoorHinges_-")]
        public double DoorHingesRemovalCount { get; set; }
        [Field(DisplayName = "Door Hinges - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Hinges")]
        [InspectionTagAttribute("DoorHinges_RS_+")]
        public double DoorHingesResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Hinges - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Hinges")]
        [InspectionTagAttribute("DoorHinges_RS_R")]
        public double DoorHingesResetCount { get; set; }

        /// <summary>
        /// Door holders use the removal plus two detach-and-reset layout.
        /// </summary>
        [Field(DisplayName = "Door Holder - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Holder")]
        [InspectionTagAttribute("DoorHolder_-")]
        public double DoorHolderRemovalCount { get; set; }

        [Field(DisplayName = "Door Holder - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Holder")]
        [InspectionTagAttribute("DoorHolder_RS_+")]
        public double DoorHolderResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Holder - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Holder")]
        [InspectionTagAttribute("DoorHolder_RS_R")]
        public double DoorHolderResetCount { get; set; }

        /// <summary>
        /// Kick plates use the removal plus two detach-and-reset layout. None of their counts feed
        /// any computed total.
        /// </summary>
        [Field(DisplayName = "Door Kick Plate - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Kick Plate")]
        [InspectionTagAttribute("DoorKickPlate_-")]
        public double DoorKickPlateRemovalCount { get; set; }

        [Field(DisplayName = "Door Kick Plate - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Kick Plate")]
        [InspectionTagAttribute("DoorKickPlate_RS_+")]
        public double DoorKickPlateResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Kick Plate - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Kick Plate")]
        [InspectionTagAttribute("DoorKickPlate_RS_R")]
        public double DoorKickPlateResetCount { get; set; }

        /// <summary>
        /// Door knockers use the same three-count layout as door holders and kick plates.
        /// </summary>
        [Field(DisplayName = "Door Knocker - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Knocker")]
        [InspectionTagAttribute("DoorKnocker_-")]
        public double DoorKnockerRemovalCount { get; set; }

        [Field(DisplayName = "Door Knocker - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Knocker")]
        [InspectionTagAttribute("DoorKnocker_RS_+")]
        public double DoorKnockerResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Knocker - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Knocker")]
        [InspectionTagAttribute("DoorKnocker_RS_R")]
        public double DoorKnockerResetCount { get; set; }

        /// <summary>
        /// Mail slots use the same three-count layout.
        /// </summary>
        [Field(DisplayName = "Door Mail Slot - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Mail Slot")]
        [InspectionTagAttribute("DoorMailSlot_-")]
        public double DoorMailSlotRemovalCount { get; set; }

        [Field(DisplayName = "Door Mail Slot - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Mail Slot")]
        [InspectionTagAttribute("DoorMailSlot_RS_+")]
        public double DoorMailSlotResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Mail Slot - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Mail Slot")]
        [InspectionTagAttribute("DoorMailSlot_RS_R")]
        public double DoorMailSlotResetCount { get; set; }

        /// <summary>
        /// Panic hardware uses the same three-count layout. It is kept apart from the lockset
        /// members, so LocksetResetAndInstallCount does not include it.
        /// </summary>
        [Field(DisplayName = "Door Panic Hardware - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Panic Hardware")]
        [InspectionTagAttribute("DoorPanicHardware_-")]
        public double DoorPanicHardwareRemovalCount { get; set; }

        [Field(DisplayName = "Door Panic Hardware - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Panic Hardware")]
        [InspectionTagAttribute("DoorPanicHardware_RS_+")]
        public double DoorPanicHardwareResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Panic Hardware - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Panic Hardware")]
        [InspectionTagAttribute("DoorPanicHardware_RS_R")]
        public double DoorPanicHardwareResetCount { get; set; }

        /// <summary>
        /// Peep holes use the same three-count layout.
        /// </summary>
        [Field(DisplayName = "Door Peep Hole - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Peep Hole")]
        [InspectionTagAttribute("DoorPeepHole_-")]
        public double DoorPeepHoleRemovalCount { get; set; }

        [Field(DisplayName = "Door Peep Hole - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Peep Hole")]
        [InspectionTagAttribute("DoorPeepHole_RS_+")]
        public double DoorPeepHoleResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Peep Hole - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Peep Hole")]
        [InspectionTagAttribute("DoorPeepHole_RS_R")]
        public double DoorPeepHoleResetCount { get; set; }

        /// <summary>
        /// The removal member's display group reads "Door Push or Pull Plate", while the two reset
        /// members use "Door Pull or Push Plate". A rule editor that groups by that text would show
        /// them under two headings. The tag stem is the same for all three.
        /// </summary>
        [Field(DisplayName = "Door Push or Pull Plate - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Push or Pull Plate")]
        [InspectionTagAttribute("DoorPullPushPlate_-")]
        public double DoorPullPushPlateRemovalCount { get; set; }

        [Field(DisplayName = "Door Pull or Push Plate - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Pull or Push Plate")]
        [InspectionTagAttribute("DoorPullPushPlate_RS_+")]
        public double DoorPullPushPlateResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Pull or Push Plate - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Pull or Push Plate")]
        [InspectionTagAttribute("DoorPullPushPlate_RS_R")]
        public double DoorPullPushPlateResetCount { get; set; }

        /// <summary>
        /// Robe hooks use the removal plus two detach-and-reset layout.
        /// </summary>
        [Field(DisplayName = "Door Robe Hook - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Robe Hook")]
        [InspectionTagAttribute("DoorRobeHook_-")]
        public double DoorRobeHookRemovalCount { get; set; }

        [Field(DisplayName = "Door Robe Hook - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Robe Hook")]
        [InspectionTagAttribute("DoorRobeHook_RS_+")]
        public double DoorRobeHookResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Robe Hook - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Robe Hook")]
        [InspectionTagAttribute("DoorRobeHook_RS_R")]
        public double DoorRobeHookResetCount { get; set; }

        /// <summary>
        /// Security chains use the same three-count layout. They are not part of any lockset total.
        /// </summary>
        [Field(DisplayName = "Door Security Chain - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Security Chain")]
        [InspectionTagAttribute("DoorSecurityChain_-")]
        public double DoorSecurityChainRemovalCount { get; set; }

        [Field(DisplayName = "Door Security Chain - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Security Chain")]
        [InspectionTagAttribute("DoorSecurityChain_RS_+")]
        public double DoorSecurityChainResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Security Chain - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Security Chain")]
        [InspectionTagAttribute("DoorSecurityChain_RS_R")]
        public double DoorSecurityChainResetCount { get; set; }

        /// <summary>
        /// Door stops use the same three-count layout.
        /// </summary>
        [Field(DisplayName = "Door Stop - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Stop")]
        [InspectionTagAttribute("DoorStop_-")]
        public double DoorStopRemovalCount { get; set; }

        [Field(DisplayName = "Door Stop - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Stop")]
        [InspectionTagAttribute("DoorStop_RS_+")]
        public double DoorStopResetWithInstallCount { get; set; }

        [Field(DisplayName = "Door Stop - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Stop")]
        [InspectionTagAttribute("DoorStop_RS_R")]
        public double DoorStopResetCount { get; set; }

        /// <summary>
        /// Thresholds are lineal measures, not counts, but otherwise follow the removal plus two
        /// reset layout.
        /// </summary>
        [Field(DisplayName = "Door Threshold - Remove Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Threshold")]
        [InspectionTagAttribute("DoorThreshold_-")]
        public double DoorThresholdRemovalLinealMeasure { get; set; }

        [Field(DisplayName = "Door Threshold - Detach & Reset (+) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Threshold")]
        [InspectionTagAttribute("DoorThreshold_RS_+")]
        public double DoorThresholdResetWithInstallLinealMeasure { get; set; }

        [Field(DisplayName = "Door Threshold - Detach & Reset (R) Lineal Measure", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Door Threshold")]
        [InspectionTagAttribute("DoorThreshold_RS_R")]
        public double DoorThresholdResetLinealMeasure { get; set; }

        /// <summary>
        /// Drywall texture has only install and removal areas. It is not tied to
        /// FinishedDrywallArea or UnfinishedDrywallArea.
        /// </summary>
        [Field(DisplayName = "Drywall Texture - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Drywall Texture")]
        [InspectionTagAttribute("DrywallTexture_+")]
        public double DrywallTextureArea { get; set; }

        [Field(DisplayName = "Drywall Texture - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Drywall Texture")]
        [InspectionTagAttribute("DrywallTexture_-")]
        public double DrywallTextureRemovalArea { get; set; }

        /// <summary>
        /// Drywall removal is a single area. It is stored apart from TearOutWetDrywallRemovalArea,
        /// which shares the "Drywall" display group, and nothing adds the two.
        /// </summary>
        [Field(DisplayName = "Drywall - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Drywall")]
        [InspectionTagAttribute("Drywall_-")]
        public double DrywallRemovalArea { get; set; }

        /// <summary>
        /// Electrical wire is stored as an install area, not a length.
        /// </summary>
        [Field(DisplayName = "Electrical Wire - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Electrical Wire")]
        [InspectionTagAttribute("ElectricalWire_+")]
        public double ElectricalWireArea { get; set; }

        /// <summary>
        /// ExtDoorPrehungDoubleCount is one of the three parts of ExteriorDoorInstallCount.
        /// Changing it changes that total on its next read. The removal and reset counts of this
        /// door kind are not part of the total.
        /// </summary>
        [Field(DisplayName = "Exterior Door - Prehung - Double - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door")]
        [InspectionTagAttribute("ExtDoorPrehungDouble_+")]
        public double ExtDoorPrehungDoubleCount { get; set; }

        /// <summary>
        /// Removal of double prehung exterior doors is stored but is not subtracted from or added
        /// to ExteriorDoorInstallCount.
        /// </summary>
        [Field(DisplayName = "Exterior Door - Prehung - Double - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door")]
        [InspectionTagAttribute("ExtDoorPrehungDouble_-")]
        public double ExtDoorPrehungDoubleRemovalCount { get; set; }

        [Field(DisplayName = "Exterior Door - Prehung - Double - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door")]
        [InspectionTagAttribute("ExtDoorPrehungDouble_RS_+")]
        public double ExtDoorPrehungDoubleResetWithInstallCount { get; set; }

        [Field(DisplayName = "Exterior Door - Double w/frame - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door")]
        [InspectionTagAttribute("ExtDoorPrehungDouble_RS_R")]
        public double ExtDoorPrehungDoubleResetCount { get; set; }

        /// <summary>
        /// ExtDoorPrehungCount is the second part of ExteriorDoorInstallCount. Its removal and
        /// reset siblings stay outside that total.
        /// </summary>
        [Field(DisplayName = "Exterior Door - Prehung - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door")]
        [InspectionTagAttribute("ExtDoorPrehung_+")]
        public double ExtDoorPrehungCount { get; set; }

        [Field(DisplayName = "Exterior Door - Prehung - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door")]
        [InspectionTagAttribute("ExtDoorPrehung_-")]
        public double ExtDoorPrehungRemovalCount { get; set; }

        [Field(DisplayName = "Exterior Door - Prehung - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door")]
        [InspectionTagAttribute("ExtDoorPrehung_RS_+")]
        public double ExtDoorPrehungResetWithInstallCount { get; set; }

        [Field(DisplayName = "Exterior Door - Prehung - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door")]
        [InspectionTagAttribute("ExtDoorPrehung_RS_R")]
        public double ExtDoorPrehungResetCount { get; set; }

        /// <summary>
        /// ExtDoorSlabCount is the third part of ExteriorDoorInstallCount, even though it sits in
        /// its own "Exterior Door Slab" display group.
        /// </summary>
        [Field(DisplayName = "Exterior Door Slab - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door Slab")]
        [InspectionTagAttribute("ExtDoorSlab_+")]
        public double ExtDoorSlabCount { get; set; }

        [Field(DisplayName = "Exterior Door Slab - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door Slab")]
        [InspectionTagAttribute("ExtDoorSlab_-")]
        public double ExtDoorSlabRemovalCount { get; set; }

        [Field(DisplayName = "Exterior Door Slab - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door Slab")]
        [InspectionTagAttribute("ExtDoorSlab_RS_+")]
        public double ExtDoorSlabResetWithInstallCount { get; set; }

        [Field(DisplayName = "Exterior Door Slab - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Door Slab")]
        [InspectionTagAttribute("ExtDoorSlab_RS_R")]
        public double ExtDoorSlabResetCount { get; set; }

        /// <summary>
        /// The stand-alone exterior deadbolt counts are not among the nine parts of
        /// LocksetResetAndInstallCount. Only the combined lockset-and-deadbolt members below are.
        /// </summary>
        [Field(DisplayName = "Exterior Deadbolt - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Deadbolt")]
        [InspectionTagAttribute("ExteriorDeadbolt_+")]
        public double ExteriorDeadboltCount { get; set; }

        [Field(DisplayName = "Exterior Deadbolt - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Deadbolt")]
        [InspectionTagAttribute("ExteriorDeadbolt_-")]
        public double ExteriorDeadboltRemovalCount { get; set; }

        [Field(DisplayName = "Exterior Deadbolt - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Deadbolt")]
        [InspectionTagAttribute("ExteriorDeadbolt_RS_+")]
        public double ExteriorDeadboltResetWithInstallCount { get; set; }

        [Field(DisplayName = "Exterior Deadbolt - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Deadbolt")]
        [InspectionTagAttribute("ExteriorDeadbolt_RS_R")]
        public double ExteriorDeadboltResetCount { get; set; }

        /// <summary>
        /// ExteriorLocksetDeadboltCount and its two detach-and-reset siblings feed
        /// LocksetResetAndInstallCount. The removal count that follows does not.
        /// </summary>
        [Field(DisplayName = "Exterior Lockset & Deadbolt - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Lockset & Deadbolt")]
        [InspectionTagAttribute("ExteriorLocksetDeadbolt_+")]
        public double ExteriorLocksetDeadboltCount { get; set; }

        [Field(DisplayName = "Exterior Lockset & Deadbolt - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Lockset & Deadbolt")]
        [InspectionTagAttribute("ExteriorLocksetDeadbolt_-")]
        public double ExteriorLocksetDeadboltRemovalCount { get; set; }

        [Field(DisplayName = "Exterior Lockset & Deadbolt - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Lockset & Deadbolt")]
        [InspectionTagAttribute("ExteriorLocksetDeadbolt_RS_+")]
        public double ExteriorLocksetDeadboltResetWithInstallCount { get; set; }

        [Field(DisplayName = "Exterior Lockset & Deadbolt - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Lockset & Deadbolt")]
        [InspectionTagAttribute("ExteriorLocksetDeadbolt_RS_R")]
        public double ExteriorLocksetDeadboltResetCount { get; set; }

        /// <summary>
        /// ExteriorLocksetCount, ExteriorLocksetResetWithInstallCount and ExteriorLocksetResetCount
        /// are three of the lockset total's parts. ExteriorLocksetRemovalCount is stored but left
        /// out.
        /// </summary>
        [Field(DisplayName = "Exterior Lockset - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Lockset")]
        [InspectionTagAttribute("ExteriorLockset_+")]
        public double ExteriorLocksetCount { get; set; }

        [Field(DisplayName = "Exterior Lockset - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Lockset")]
        [InspectionTagAttribute("ExteriorLockset_-")]
        public double ExteriorLocksetRemovalCount { get; set; }

        [Field(DisplayName = "Exterior Lockset - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Lockset")]
        [InspectionTagAttribute("ExteriorLockset_RS_+")]
        public double ExteriorLocksetResetWithInstallCount { get; set; }

        [Field(DisplayName = "Exterior Lockset - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Exterior Lockset")]
        [InspectionTagAttribute("ExteriorLockset_RS_R")]
        public double ExteriorLocksetResetCount { get; set; }

        /// <summary>
        /// Finished drywall installation is stored apart from UnfinishedDrywallArea, and nothing
        /// combines the two.
        /// </summary>
        [Field(DisplayName = "Drywall - Finished Drywall - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Drywall")]
        [InspectionTagAttribute("FinishedDrywall_+")]
        public double FinishedDrywallArea { get; set; }

        /// <summary>
        /// Carpet pad has only a removal area. It is not tied to either carpet member.
        /// </summary>
        [Field(DisplayName = "Flooring - Carpet Pad - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringCarpetPad_-")]
        public double FlooringCarpetPadRemovalArea { get; set; }

        /// <summary>
        /// Glue-down carpet has install and removal areas.
        /// </summary>
        [Field(DisplayName = "Flooring - Glue Down Carpet - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringGlueDownCarpet_+")]
        public double FlooringGlueDownCarpetArea { get; set; }

        [Field(DisplayName = "Flooring - Glue Down Carpet - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringGlueDownCarpet_-")]
        public double FlooringGlueDownCarpetRemovalArea { get; set; }

        /// <summary>
        /// Rubber tile has install and removal areas.
        /// </summary>
        [Field(DisplayName = "Flooring - Rubber Tile - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringRubberTile_+")]
        public double FlooringRubberTileArea { get; set; }

        [Field(DisplayName = "Flooring - Rubber Tile - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringRubberTile_-")]
        public double FlooringRubberTileRemovalArea { get; set; }

        /// <summary>
        /// Stone and tile flooring has install, removal and both detach-and-reset areas. It is one
        /// of the few flooring kinds with reset members.
        /// </summary>
        [Field(DisplayName = "Flooring - Stone & Tile - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringStoneTile_+")]
        public double FlooringStoneTileArea { get; set; }

        [Field(DisplayName = "Flooring - Stone & Tile - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringStoneTile_-")]
        public double FlooringStoneTileRemovalArea { get; set; }

        [Field(DisplayName = "Flooring - Stone & Tile - Detach & Reset (+) Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringStoneTile_RS_+")]
        public double FlooringStoneTileResetWithInstallArea { get; set; }

        [Field(DisplayName = "Flooring - Stone & Tile - Detach & Reset (R) Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringStoneTile_RS_R")]
        public double FlooringStoneTileResetArea { get; set; }

        /// <summary>
        /// Stretch carpet also has reset members, shown to rule authors as "Detach &amp; Relay".
        /// The tags still use the same "_RS_+" and "_RS_R" suffixes.
        /// </summary>
        [Field(DisplayName = "Flooring - Stretch Carpet - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringStretchCarpet_+")]
        public double FlooringStretchCarpetArea { get; set; }

        [Field(DisplayName = "Flooring - Stretch Carpet - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringStretchCarpet_-")]
        public double FlooringStretchCarpetRemovalArea { get; set; }

        [Field(DisplayName = "Flooring - Stretch Carpet - Detach & Relay (+) Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringStretchCarpet_RS_+")]
        public double FlooringStretchCarpetResetWithInstallArea { get; set; }

        [Field(DisplayName = "Flooring - Stretch Carpet - Detach & Relay (R) Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringStretchCarpet_RS_R")]
        public double FlooringStretchCarpetResetArea { get; set; }

        /// <summary>
        /// Vinyl plank and tile has install and removal areas only. It is kept apart from vinyl
        /// sheet goods and from VinylFloorRemovalArea.
        /// </summary>
        [Field(DisplayName = "Flooring - Vinyl Plank & Vinyl Tile - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringVinylPlankTile_+")]
        public double FlooringVinylPlankTileArea { get; set; }

        [Field(DisplayName = "Flooring - Vinyl Plank & Vinyl Tile - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringVinylPlankTile_-")]
        public double FlooringVinylPlankTileRemovalArea { get; set; }

        /// <summary>
        /// Vinyl sheet goods have install and removal areas.
        /// </summary>
        [Field(DisplayName = "Flooring - Vinyl Sheet Goods - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringVinylSheet_+")]
        public double FlooringVinylSheetArea { get; set; }

        [Field(DisplayName = "Flooring - Vinyl Sheet Goods Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringVinylSheet_-")]
        public double FlooringVinylSheetRemovalArea { get; set; }

        /// <summary>
        /// Unfinished wood flooring has install and removal areas, stored apart from pre-finished
        /// wood and from WoodFloorRemovalArea.
        /// </summary>
        [Field(DisplayName = "Flooring - Wood - No Finish - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringWoodNoFinish_+")]
        public double FlooringWoodNoFinishArea { get; set; }

        [Field(DisplayName = "Flooring - Wood No Finish - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringWoodNoFinish_-")]
        public double FlooringWoodNoFinishRemovalArea { get; set; }

        /// <summary>
        /// Pre-finished wood flooring has install and removal areas.
        /// </summary>
        [Field(DisplayName = "Flooring - Wood Pre-finished - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringWoodPreFinished_+")]
        public double FlooringWoodPreFinishedArea { get; set; }

        [Field(DisplayName = "Flooring - Wood Pre-finished - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("FlooringWoodPreFinished_-")]
        public double FlooringWoodPreFinishedRemovalArea { get; set; }

        /// <summary>
        /// Only a removal count is stored for the garbage disposal.
        /// </summary>
        [Field(DisplayName = "Garbage Disposal - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Garbage Disposal")]
        [InspectionTagAttribute("GarbageDisposer_-")]
        public double GarbageDisposerRemovalCount { get; set; }

        /// <summary>
        /// Interior double prehung doors have all four count members. Unlike the exterior door
        /// counts, none of them feed a computed total.
        /// </summary>
        [Field(DisplayName = "Interior Door Prehung Double - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Prehung Double")]
        [InspectionTagAttribute("IntDoorPrehungDouble_+")]
        public double IntDoorPrehungDoubleCount { get; set; }

        [Field(DisplayName = "Interior Door Prehung Double - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Prehung Double")]
        [InspectionTagAttribute("IntDoorPrehungDouble_-")]
        public double IntDoorPrehungDoubleRemovalCount { get; set; }

        [Field(DisplayName = "Interior Door Prehung Double - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Prehung Double")]
        [InspectionTagAttribute("IntDoorPrehungDouble_RS_+")]
        public double IntDoorPrehungDoubleResetWithInstallCount { get; set; }

        [Field(DisplayName = "Interior Door Prehung Double - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Prehung Double")]
        [InspectionTagAttribute("IntDoorPrehungDouble_RS_R")]
        public double IntDoorPrehungDoubleResetCount { get; set; }

        /// <summary>
        /// Interior prehung doors have the same four-count layout with no total.
        /// </summary>
        [Field(DisplayName = "Interior Door Prehung - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Prehung")]
        [InspectionTagAttribute("IntDoorPrehung_+")]
        public double IntDoorPrehungCount { get; set; }

        [Field(DisplayName = "Interior Door Prehung - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Prehung")]
        [InspectionTagAttribute("IntDoorPrehung_-")]
        public double IntDoorPrehungRemovalCount { get; set; }

        [Field(DisplayName = "Interior Door Prehung - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Prehung")]
        [InspectionTagAttribute("IntDoorPrehung_RS_+")]
        public double IntDoorPrehungResetWithInstallCount { get; set; }

        [Field(DisplayName = "Interior Door Prehung - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Prehung")]
        [InspectionTagAttribute("IntDoorPrehung_RS_R")]
        public double IntDoorPrehungResetCount { get; set; }

        /// <summary>
        /// Interior slab doors have the same four-count layout with no total.
        /// </summary>
        [Field(DisplayName = "Interior Door Slab - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Slab")]
        [InspectionTagAttribute("IntDoorSlab_+")]
        public double IntDoorSlabCount { get; set; }

        [Field(DisplayName = "Interior Door Slab - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Slab")]
        [InspectionTagAttribute("IntDoorSlab_-")]
        public double IntDoorSlabRemovalCount { get; set; }

        [Field(DisplayName = "Interior Door Slab - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Slab")]
        [InspectionTagAttribute("IntDoorSlab_RS_+")]
        public double IntDoorSlabResetWithInstallCount { get; set; }

        [Field(DisplayName = "Interior Door Slab - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Slab")]
        [InspectionTagAttribute("IntDoorSlab_RS_R")]
        public double IntDoorSlabResetCount { get; set; }

        /// <summary>
        /// Interior door knobs are kept apart from interior door locksets. They are not part of
        /// LocksetResetAndInstallCount.
        /// </summary>
        [Field(DisplayName = "Interior Door Knob - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Knob")]
        [InspectionTagAttribute("InteriorDoorKnob_+")]
        public double InteriorDoorKnobCount { get; set; }

        [Field(DisplayName = "Interior Door Knob - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Knob")]
        [InspectionTagAttribute("InteriorDoorKnob_-")]
        public double InteriorDoorKnobRemovalCount { get; set; }

        [Field(DisplayName = "Interior Door Knob - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Knob")]
        [InspectionTagAttribute("InteriorDoorKnob_RS_+")]
        public double InteriorDoorKnobResetWithInstallCount { get; set; }

        [Field(DisplayName = "Interior Door Knob - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Knob")]
        [InspectionTagAttribute("InteriorDoorKnob_RS_R")]
        public double InteriorDoorKnobResetCount { get; set; }

        /// <summary>
        /// InteriorDoorLocksetCount and its two detach-and-reset siblings are among the parts of
        /// LocksetResetAndInstallCount. InteriorDoorLocksetRemovalCount is not.
        /// </summary>
        [Field(DisplayName = "Interior Door Lockset - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Lockset")]
        [InspectionTagAttribute("InteriorDoorLockset_+")]
        public double InteriorDoorLocksetCount { get; set; }

        [Field(DisplayName = "Interior Door Lockset - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Lockset")]
        [InspectionTagAttribute("InteriorDoorLockset_-")]
        public double InteriorDoorLocksetRemovalCount { get; set; }

        [Field(DisplayName = "Interior Door Lockset - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Lockset")]
        [InspectionTagAttribute("InteriorDoorLockset_RS_+")]
        public double InteriorDoorLocksetResetWithInstallCount { get; set; }

        [Field(DisplayName = "Interior Door Lockset - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door Lockset")]
        [InspectionTagAttribute("InteriorDoorLockset_RS_R")]
        public double InteriorDoorLocksetResetCount { get; set; }

        /// <summary>
        /// Dummy knobs have all four count members and feed no total.
        /// </summary>
        [Field(DisplayName = "Interior Door - Dummy Knob - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door")]
        [InspectionTagAttribute("InteriorDummyKnob_+")]
        public double InteriorDummyKnobCount { get; set; }

        [Field(DisplayName = "Interior Door - Dummy Knob - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door")]
        [InspectionTagAttribute("InteriorDummyKnob_-")]
        public double InteriorDummyKnobRemovalCount { get; set; }

        [Field(DisplayName = "Interior Door - Dummy Knob - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door")]
        [InspectionTagAttribute("InteriorDummyKnob_RS_+")]
        public double InteriorDummyKnobResetWithInstallCount { get; set; }

        [Field(DisplayName = "Interior Door - Dummy Knob - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Interior Door")]
        [InspectionTagAttribute("InteriorDummyKnob_RS_R")]
        public double InteriorDummyKnobResetCount { get; set; }

        /// <summary>
        /// Light fixtures have only the two detach-and-reset counts, with no install or removal
        /// member.
        /// </summary>
        [Field(DisplayName = "Light Fixture - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Light Fixture")]
        [InspectionTagAttribute("LightFixture_RS")]
        public double LightFixtureResetCount { get; set; }

        [Field(DisplayName = "Light Fixture - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Light Fixture")]
        [InspectionTagAttribute("LightFixture_RS_+")]
        public double LightFixtureResetWithInstallCount { get; set; }

        /// <summary>
        /// Two-coat paint is stored as its own area and is not part of PaintAndSealPaintArea.
        /// </summary>
        [Field(DisplayName = "Paint - Int. Surfaces - Paint 2 coats Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Paint")]
        [InspectionTagAttribute("Paint2coats_+")]
        public double Paint2coatsArea { get; set; }

        /// <summary>
        /// PaintArea is one of the two parts of PaintAndSealPaintArea. Changing it changes that
        /// total on its next read.
        /// </summary>
        [Field(DisplayName = "Paint - Int. Surfaces - Paint Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Paint")]
        [InspectionTagAttribute("Paint_+")]
        public double PaintArea { get; set; }

        /// <summary>
        /// Pre-finished parquet has install and removal areas.
        /// </summary>
        [Field(DisplayName = "Flooring - Parquet Pre-finished - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("ParquetFlooringPrefinished_+")]
        public double ParquetFlooringPrefinishedArea { get; set; }

        [Field(DisplayName = "Flooring - Parquet Pre-finished - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("ParquetFlooringPrefinished_-")]
        public double ParquetFlooringPrefinishedRemovalArea { get; set; }

        /// <summary>
        /// Unfinished parquet has install and removal areas. Its property names and tags use the
        /// stem "ParquetFooringNoFinish", which must be used exactly as written wherever these
        /// names are referenced.
        /// </summary>
        [Field(DisplayName = "Flooring - Parquet - No Finish - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("ParquetFooringNoFinish_+")]
        public double ParquetFooringNoFinishArea { get; set; }

        [Field(DisplayName = "Flooring - Parquet No Finish - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("ParquetFooringNoFinish_-")]
        public double ParquetFooringNoFinishRemovalArea { get; set; }

        /// <summary>
        /// Only a removal count is stored for pet doors.
        /// </summary>
        [Field(DisplayName = "Pet Door - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Pet Door")]
        [InspectionTagAttribute("PetDoor_-")]
        public double PetDoorRemovalCount { get; set; }

        /// <summary>
        /// Plaster has install and removal areas, stored apart from the drywall members.
        /// </summary>
        [Field(DisplayName = "Plaster - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Plaster")]
        [InspectionTagAttribute("Plaster_+")]
        public double PlasterArea { get; set; }

        [Field(DisplayName = "Plaster - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Plaster")]
        [InspectionTagAttribute("Plaster_-")]
        public double PlasterRemovalArea { get; set; }

        /// <summary>
        /// Pocket doors have all four count members and are not part of ExteriorDoorInstallCount.
        /// </summary>
        [Field(DisplayName = "Pocket Door - Install Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Pocket Door")]
        [InspectionTagAttribute("PocketDoor_+")]
        public double PocketDoorCount { get; set; }

        [Field(DisplayName = "Pocket Door - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Pocket Door")]
        [InspectionTagAttribute("PocketDoor_-")]
        public double PocketDoorRemovalCount { get; set; }

        [Field(DisplayName = "Pocket Door - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Pocket Door")]
        [InspectionTagAttribute("PocketDoor_RS_+")]
        public double PocketDoorResetWithInstallCount { get; set; }

        [Field(DisplayName = "Pocket Door - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Pocket Door")]
        [InspectionTagAttribute("PocketDoor_RS_R")]
        public double PocketDoorResetCount { get; set; }

        /// <summary>
        /// Roofing materials are stored in squares. Only felt also has an area form, through
        /// RoofingFeltArea, which multiplies by 100. None of these squares values feed
        /// AllowedRoofWaste, which reads RoofSquareFoot instead.
        /// </summary>
        [Field(DisplayName = "Roofing - Aluminum Shingle & Shake - Install (SQ) Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingAlumShingle_+")]
        public double RoofingAlumShingleSquares { get; set; }

        [Field(DisplayName = "Roofing - Aluminum Shingle & Shake - Remove (SQ) Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingAlumShingle_-")]
        public double RoofingAlumShingleRemovalSquares { get; set; }

        /// <summary>
        /// Comp shingles have install and removal squares. The with-felt install member below is a
        /// separate value and is not added to these.
        /// </summary>
        [Field(DisplayName = "Roofing - Comp Shingles - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingCompShingleSQ_+")]
        public double RoofingCompShingleSQSquares { get; set; }

        [Field(DisplayName = "Roofing - Comp Shingles - Remove Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingCompShingleSQ_-")]
        public double RoofingCompShingleSQRemovalSquares { get; set; }

        /// <summary>
        /// The with-felt variant has an install member only, and it is stored apart from
        /// RoofingFeltSquares.
        /// </summary>
        [Field(DisplayName = "Roofing - Comp Shingles With Felt - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingCompShingleWFeltSQ_+")]
        public double RoofingCompShingleWFeltSQSquares { get; set; }

        /// <summary>
        /// Copper shingles have install and removal squares.
        /// </summary>
        [Field(DisplayName = "Roofing - Copper Shingles - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingCopperShingle_+")]
        public double RoofingCopperShingleSquares { get; set; }

        [Field(DisplayName = "Roofing - Copper Shingles - Remove Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingCopperShingle_-")]
        public double RoofingCopperShingleRemovalSquares { get; set; }

        /// <summary>
        /// RoofingFeltSquares is the only input to RoofingFeltArea. Example: 3 here gives 300
        /// there. Both members carry the "RoofingFelt_+" tag.
        /// </summary>
        [Field(DisplayName = "Roofing - Felt - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingFelt_+")]
        public double RoofingFeltSquares { get; set; }

        /// <summary>
        /// Fiber cement composite has install and removal squares.
        /// </summary>
        [Field(DisplayName = "Roofing - Fiber Cement Composite - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingFiberCem_+")]
        public double RoofingFiberCemSquares { get; set; }

        [Field(DisplayName = "Roofing - Fiber Cement Composite - Remove Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingFiberCem_-")]
        public double RoofingFiberCemRemovalSquares { get; set; }

        /// <summary>
        /// The ice and water barrier is stored as an area, unlike the other roofing materials, and
        /// is not converted to or from squares.
        /// </summary>
        [Field(DisplayName = "Roofing - Ice & Water Barrier - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingIWS_+")]
        public double RoofingIWSArea { get; set; }

        /// <summary>
        /// Slate has a with-felt install member plus plain install and removal squares, all stored
        /// independently.
        /// </summary>
        [Field(DisplayName = "Roofing - Slate With Felt - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSlateWFelt_+")]
        public double RoofingSlateWFeltSquares { get; set; }

        [Field(DisplayName = "Roofing - Slate - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSlate_+")]
        public double RoofingSlateSquares { get; set; }

        [Field(DisplayName = "Roofing - Slate - Remove Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSlate_-")]
        public double RoofingSlateRemovalSquares { get; set; }

        /// <summary>
        /// Steel panel has a with-felt install member plus plain install and removal squares.
        /// </summary>
        [Field(DisplayName = "Roofing - Steel Panel With Felt - Install (SQ) Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSteelPanelWFelt_+")]
        public double RoofingSteelPanelWFeltSquares { get; set; }

        [Field(DisplayName = "Roofing - Steel Panel - Install (SQ) Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSteelPanel_+")]
        public double RoofingSteelPanelSquares { get; set; }

        [Field(DisplayName = "Roofing - Steel Panel - Remove (SQ) Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSteelPanel_-")]
        public double RoofingSteelPanelRemovalSquares { get; set; }

        /// <summary>
        /// Steel tile follows the steel panel's three-member layout.
        /// </summary>
        [Field(DisplayName = "Roofing - Steel Tile With Felt - Install (SQ) Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSteelTileWFelt_+")]
        public double RoofingSteelTileWFeltSquares { get; set; }

        [Field(DisplayName = "Roofing - Steel Tile - Install (SQ) Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSteelTile_+")]
        public double RoofingSteelTileSquares { get; set; }

        [Field(DisplayName = "Roofing - Steel Tile - Remove (SQ) Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSteelTile_-")]
        public double RoofingSteelTileRemovalSquares { get; set; }

        /// <summary>
        /// Synthetic composite follows the same with-felt, install and removal layout.
        /// </summary>
        [Field(DisplayName = "Roofing - Synthetic Composite w/Felt - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSynthCompWFelt_+")]
        public double RoofingSynthCompWFeltSquares { get; set; }

        [Field(DisplayName = "Roofing - Synthetic Composite - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSynthComp_+")]
        public double RoofingSynthCompSquares { get; set; }

        [Field(DisplayName = "Roofing - Synthetic Composite - Remove Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingSynthComp_-")]
        public double RoofingSynthCompRemovalSquares { get; set; }

        /// <summary>
        /// Tile roofing splits install into without-felt and with-felt members and has a single
        /// removal member shared by neither name pattern.
        /// </summary>
        [Field(DisplayName = "Roofing - Tile w/out Felt - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingTileNoFelt_+")]
        public double RoofingTileNoFeltSquares { get; set; }

        [Field(DisplayName = "Roofing - Tile w/Felt - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingTileWFelt_+")]
        public double RoofingTileWFeltSquares { get; set; }

        [Field(DisplayName = "Roofing - Tile - Remove Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingTile_-")]
        public double RoofingTileRemovalSquares { get; set; }

        /// <summary>
        /// Wood shakes and shingles have install and removal squares only.
        /// </summary>
        [Field(DisplayName = "Roofing - Wood Shakes & Shingles - Install Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingWoodShake_+")]
        public double RoofingWoodShakeSquares { get; set; }

        [Field(DisplayName = "Roofing - Wood Shakes & Shingles - Remove Squares", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Roofing")]
        [InspectionTagAttribute("RoofingWoodShake_-")]
        public double RoofingWoodShakeRemovalSquares { get; set; }

        /// <summary>
        /// Rough plumbing is stored as an install area.
        /// </summary>
        [Field(DisplayName = "Rough Plumbing - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Rough Plumbing")]
        [InspectionTagAttribute("RoughPlumbing_+")]
        public double RoughPlumbingArea { get; set; }

        /// <summary>
        /// SealPaintArea feeds both PaintAndSealPaintArea and SealPrimeAndSealPaintArea. A change
        /// here moves both totals by the same amount.
        /// </summary>
        [Field(DisplayName = "Paint - Int. Surfaces - Seal + Paint Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Paint")]
        [InspectionTagAttribute("SealPaint_+")]
        public double SealPaintArea { get; set; }

        /// <summary>
        /// SealPrimeArea is the other part of SealPrimeAndSealPaintArea and is not part of
        /// PaintAndSealPaintArea.
        /// </summary>
        [Field(DisplayName = "Paint - Int. Surfaces - Seal/Prime Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Paint")]
        [InspectionTagAttribute("SealPrime_+")]
        public double SealPrimeArea { get; set; }

        /// <summary>
        /// Sink faucets use the removal plus two detach-and-reset count layout.
        /// </summary>
        [Field(DisplayName = "Sink Faucet - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Sink Faucet")]
        [InspectionTagAttribute("SinkFaucet_-")]
        public double SinkFaucetRemovalCount { get; set; }

        [Field(DisplayName = "Sink Faucet - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Sink Faucet")]
        [InspectionTagAttribute("SinkFaucet_RS_+")]
        public double SinkFaucetResetWithInstallCount { get; set; }

        [Field(DisplayName = "Sink Faucet - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Sink Faucet")]
        [InspectionTagAttribute("SinkFaucet_RS_R")]
        public double SinkFaucetResetCount { get; set; }

        /// <summary>
        /// Sinks use the same three-count layout, stored apart from the faucet counts.
        /// </summary>
        [Field(DisplayName = "Sink - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Sink")]
        [InspectionTagAttribute("Sink_-")]
        public double SinkRemovalCount { get; set; }

        [Field(DisplayName = "Sink - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Sink")]
        [InspectionTagAttribute("Sink_RS_+")]
        public double SinkResetWithInstallCount { get; set; }

        [Field(DisplayName = "Sink - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Sink")]
        [InspectionTagAttribute("Sink_RS_R")]
        public double SinkResetCount { get; set; }

        /// <summary>
        /// Snap-lock laminate has only a removal area.
        /// </summary>
        [Field(DisplayName = "Flooring - Snap Lock Laminate - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("SnapLockLaminateFloor_-")]
        public double SnapLockLaminateFloorRemovalArea { get; set; }

        /// <summary>
        /// Subfloor underlayment is stored apart from the flooring UnderlaymentArea member, and
        /// nothing combines the two.
        /// </summary>
        [Field(DisplayName = "Subfloor Underlayment - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Subfloor Underlayment")]
        [InspectionTagAttribute("SubfloorUnderlayment_+")]
        public double SubfloorUnderlaymentArea { get; set; }

        /// <summary>
        /// The suspended ceiling system has install and removal areas, stored apart from the
        /// ceiling grid and tile members.
        /// </summary>
        [Field(DisplayName = "Suspended Ceiling System - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Suspended Ceiling System")]
        [InspectionTagAttribute("SuspendedCeilingSystem_+")]
        public double SuspendedCeilingSystemArea { get; set; }

        [Field(DisplayName = "Suspended Ceiling System - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Suspended Ceiling System")]
        [InspectionTagAttribute("SuspendedCeilingSystem_-")]
        public double SuspendedCeilingSystemRemovalArea { get; set; }

        /// <summary>
        /// The non-salvageable tear-out members are removal areas only. Each is stored apart from
        /// the ordinary removal area for the same flooring kind.
        /// </summary>
        [Field(DisplayName = "Flooring - Non-Salv Floating Floor - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("TearOutNonSalvFloatingFloor_-")]
        public double TearOutNonSalvFloatingFloorRemovalArea { get; set; }

        [Field(DisplayName = "Flooring - Non-Salv Vinyl - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("TearOutNonSalvVinyl_-")]
        public double TearOutNonSalvVinylRemovalArea { get; set; }

        [Field(DisplayName = "Flooring - Non-Salv Wood Floor - Removal Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("TearOutNonSalvWoodFloor_-")]
        public double TearOutNonSalvWoodFloorRemovalArea { get; set; }

        /// <summary>
        /// Wet carpet tear-out is stored apart from the stretch and glue-down carpet removal areas.
        /// </summary>
        [Field(DisplayName = "Flooring - Wet Carpet - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("TearOutWetCarpet_-")]
        public double TearOutWetCarpetRemovalArea { get; set; }

        /// <summary>
        /// Wet drywall tear-out is stored apart from DrywallRemovalArea, though both are in the
        /// "Drywall" display group.
        /// </summary>
        [Field(DisplayName = "Drywall - Wet Drywall - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Drywall")]
        [InspectionTagAttribute("TearOutWetDrywall_-")]
        public double TearOutWetDrywallRemovalArea { get; set; }

        /// <summary>
        /// Toilet seats use the removal plus two detach-and-reset count layout.
        /// </summary>
        [Field(DisplayName = "Toilet Seat - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Toilet Seat")]
        [InspectionTagAttribute("ToiletSeat_-")]
        public double ToiletSeatRemovalCount { get; set; }

        [Field(DisplayName = "Toilet Seat - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Toilet Seat")]
        [InspectionTagAttribute("ToiletSeat_RS_+")]
        public double ToiletSeatResetWithInstallCount { get; set; }

        [Field(DisplayName = "Toilet Seat - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Toilet Seat")]
        [InspectionTagAttribute("ToiletSeat_RS_R")]
        public double ToiletSeatResetCount { get; set; }

        /// <summary>
        /// Toilets use the same three-count layout, stored apart from the toilet seat counts.
        /// </summary>
        [Field(DisplayName = "Toilet - Remove Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Toilet")]
        [InspectionTagAttribute("Toilet_-")]
        public double ToiletRemovalCount { get; set; }

        [Field(DisplayName = "Toilet - Detach & Reset (+) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Toilet")]
        [InspectionTagAttribute("Toilet_RS_+")]
        public double ToiletResetWithInstallCount { get; set; }

        [Field(DisplayName = "Toilet - Detach & Reset (R) Count", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Toilet")]
        [InspectionTagAttribute("Toilet_RS_R")]
        public double ToiletResetCount { get; set; }

        /// <summary>
        /// Flooring underlayment has install and removal areas.
        /// </summary>
        [Field(DisplayName = "Flooring - Underlayment - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("Underlayment_+")]
        public double UnderlaymentArea { get; set; }

        [Field(DisplayName = "Flooring - Underlayment - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("Underlayment_-")]
        public double UnderlaymentRemovalArea { get; set; }

        /// <summary>
        /// Unfinished drywall installation is stored apart from FinishedDrywallArea.
        /// </summary>
        [Field(DisplayName = "Drywall - Unfinished Drywall - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Drywall")]
        [InspectionTagAttribute("UnfinishedDrywall_+")]
        public double UnfinishedDrywallArea { get; set; }

        /// <summary>
        /// Vinyl floor removal is a separate area from both vinyl flooring removal members above.
        /// </summary>
        [Field(DisplayName = "Vinyl Floor - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Vinyl Floor")]
        [InspectionTagAttribute("VinylFloor_-")]
        public double VinylFloorRemovalArea { get; set; }

        /// <summary>
        /// Wall covering members mix removal-only and install-only areas. Carpet and sisal have
        /// removal, while paint, paneling and tile have install.
        /// </summary>
        [Field(DisplayName = "Wall Covering - Carpet Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Wall Covering")]
        [InspectionTagAttribute("WallCoveringCarpet_-")]
        public double WallCoveringCarpetRemovalArea { get; set; }

        /// <summary>
        /// This wall covering paint area is not part of PaintAndSealPaintArea, which reads only
        /// PaintArea and SealPaintArea.
        /// </summary>
        [Field(DisplayName = "Wall Covering - Paint Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Wall Covering")]
        [InspectionTagAttribute("WallCoveringPaint_+")]
        public double WallCoveringPaintArea { get; set; }

        [Field(DisplayName = "Wall Covering - Paneling - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Wall Covering")]
        [InspectionTagAttribute("WallCoveringPaneling_+")]
        public double WallCoveringPanelingArea { get; set; }

        [Field(DisplayName = "Wall Covering - Sisal - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Wall Covering")]
        [InspectionTagAttribute("WallCoveringSisal_-")]
        public double WallCoveringSisalRemovalArea { get; set; }

        [Field(DisplayName = "Wall Covering - Tile - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Wall Covering")]
        [InspectionTagAttribute("WallCoveringTile_+")]
        public double WallCoveringTileArea { get; set; }

        /// <summary>
        /// Non-strippable wallpaper removal is stored apart from WallpaperRemovalArea, and nothing
        /// adds the two.
        /// </summary>
        [Field(DisplayName = "Wallpaper - Non-Strippable - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Wallpaper")]
        [InspectionTagAttribute("WallpaperNonStrippable_-")]
        public double WallpaperNonStrippableRemovalArea { get; set; }

        /// <summary>
        /// Wallpaper has install and removal areas.
        /// </summary>
        [Field(DisplayName = "Wallpaper - Install Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Wallpaper")]
        [InspectionTagAttribute("Wallpaper_+")]
        public double WallpaperArea { get; set; }

        [Field(DisplayName = "Wallpaper - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Wallpaper")]
        [InspectionTagAttribute("Wallpaper_-")]
        public double WallpaperRemovalArea { get; set; }

        /// <summary>
        /// This wood floor removal area is the last stored member. It is kept apart from the wood
        /// and parquet removal members above, and no total in this class reads it.
        /// </summary>
        [Field(DisplayName = "Flooring - Wood Floor - Remove Area", AllowCalculations = true, ValueInputType = ValueInputType.Float, Settable = false, Group = "Flooring")]
        [InspectionTagAttribute("WoodFloor_-")]
        public double WoodFloorRemovalArea { get; set; }
        #endregion
    }
}
