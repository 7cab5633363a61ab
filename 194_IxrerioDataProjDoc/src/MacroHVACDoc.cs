/*
 * Stores HVAC options as attributes of an element tagged HVAC. Six Do flags switch parts on, six
 * strings name the chosen heat, cool, duct, thermostat, dryer vent and additional items, and five
 * room properties record the GroupingType each item applies to. Room values are saved as ints and
 * cast to GroupingType by the public properties, while the explicit IHVACOpts members cast them
 * back to int for callers using the interface. DoConversion upgrades pre-version-3 data by turning
 * numeric ids in the six item strings into codes from the HVACItems enum.
 */
using Core.Data.Estimation;
using Core.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using System;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  [Serializable]
  public class MacroHVACDoc : XactDoc, IHVACOpts
  {
    #region Tags

    /// <summary>
    /// Attribute names as saved in the document; changing a string breaks reading of existing
    /// documents. Duct has no room key, so it is the only item with no grouping.
    /// </summary>
    internal static readonly XMLTag ATTR_DO_ADDL_ITEM = XMLTagStrings.GetTag("doAddlItem");
    internal static readonly XMLTag ATTR_DO_COOL = XMLTagStrings.GetTag("doCool");
    internal static readonly XMLTag ATTR_DO_DRYER_VENT = XMLTagStrings.GetTag("doDryerVent");
    internal static readonly XMLTag ATTR_DO_DUCT = XMLTagStrings.GetTag("doDuct");
    internal static readonly XMLTag ATTR_DO_HEAT = XMLTagStrings.GetTag("doHeat");
    internal static readonly XMLTag ATTR_DO_TSTAT = XMLTagStrings.GetTag("doTstat");
    internal static readonly XMLTag ATTR_ADDL_ITEM = XMLTagStrings.GetTag("addlItem");
    internal static readonly XMLTag ATTR_ADDL_ITEM_ROOM = XMLTagStrings.GetTag("addlItemRoom");
    internal static readonly XMLTag ATTR_COOL = XMLTagStrings.GetTag("cool");
    internal static readonly XMLTag ATTR_COOL_ROOM = XMLTagStrings.GetTag("coolRoom");
    internal static readonly XMLTag ATTR_DRYER_VENT = XMLTagStrings.GetTag("dryerVent");
    internal static readonly XMLTag ATTR_DRYER_VENT_ROOM = XMLTagStrings.GetTag("dryerVentRoom");
    internal static readonly XMLTag ATTR_DUCT = XMLTagStrings.GetTag("duct");
    internal static readonly XMLTag ATTR_HEAT = XMLTagStrings.GetTag("heat");
    internal static readonly XMLTag ATTR_HEAT_ROOM = XMLTagStrings.GetTag("heatRoom");
    internal static readonly XMLTag ATTR_TSTAT = XMLTagStrings.GetTag("tstat");
    internal static readonly XMLTag ATTR_TSTAT_ROOM = XMLTagStrings.GetTag("tstatRoom");

    /// <summary>
    /// Element name passed to the base by the parameterless and parent constructors and returned by
    /// EleTag.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HVAC");

    #endregion

    public MacroHVACDoc()
      : base(TAG_NAME)
    {
    }

    public MacroHVACDoc(MacroHVACDoc peer)
      : base(peer)
    {
    }

    public MacroHVACDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    public bool DoAddlItem
    {
      get { return this.ReadBool(ATTR_DO_ADDL_ITEM); }
      set { this.Write(ATTR_DO_ADDL_ITEM, value); }
    }

    public bool DoCool
    {
      get { return this.ReadBool(ATTR_DO_COOL); }
      set { this.Write(ATTR_DO_COOL, value); }
    }

    public bool DoDryerVent
    {
      get { return this.ReadBool(ATTR_DO_DRYER_VENT); }
      set { this.Write(ATTR_DO_DRYER_VENT, value); }
    }

    public bool DoDuct
    {
      get { return this.ReadBool(ATTR_DO_DUCT); }
      set { this.Write(ATTR_DO_DUCT, value); }
    }

    public bool DoHeat
    {
      get { return this.ReadBool(ATTR_DO_HEAT); }
      set { this.Write(ATTR_DO_HEAT, value); }
    }

    public bool DoTstat
    {
      get { return this.ReadBool(ATTR_DO_TSTAT); }
      set { this.Write(ATTR_DO_TSTAT, value); }
    }

    public string AddlItem
    {
      get { return this.ReadString(ATTR_ADDL_ITEM); }
      set { this.Write(ATTR_ADDL_ITEM, value); }
    }

    /// <summary>
    /// Room groupings are stored as the integer value of GroupingType, so the enum numbering is
    /// part of the file format.
    /// </summary>
    // IHVACOpts holds the room groupings as plain ints.
    int IHVACOpts.AddlItemRoom { get { return (int)this.AddlItemRoom; } set { this.AddlItemRoom = (GroupingType)value; } }
    /// <summary>
    /// Each interface member routes through the typed property below, so both views read and write
    /// the same attribute. An int with no named GroupingType member still round-trips, because C#
    /// enum casts do not check the value: setting 7 here stores 7 and reading gives 7 back.
    /// </summary>
    int IHVACOpts.CoolRoom { get { return (int)this.CoolRoom; } set { this.CoolRoom = (GroupingType)value; } }
    int IHVACOpts.DryerVentRoom { get { return (int)this.DryerVentRoom; } set { this.DryerVentRoom = (GroupingType)value; } }
    int IHVACOpts.HeatRoom { get { return (int)this.HeatRoom; } set { this.HeatRoom = (GroupingType)value; } }
    int IHVACOpts.TstatRoom { get { return (int)this.TstatRoom; } set { this.TstatRoom = (GroupingType)value; } }

    /// <summary>
    /// The stored int is cast straight to GroupingType with no range check, in both directions.
    /// </summary>
    public GroupingType AddlItemRoom
    {
      get { return (GroupingType)this.ReadInt(ATTR_ADDL_ITEM_ROOM); }
      set { this.Write(ATTR_ADDL_ITEM_ROOM, (int)value); }
    }

    public string Cool
    {
      get { return this.ReadString(ATTR_COOL); }
      set { this.Write(ATTR_COOL, value); }
    }

    public GroupingType CoolRoom
    {
      get { return (GroupingType)this.ReadInt(ATTR_COOL_ROOM); }
      set { this.Write(ATTR_COOL_ROOM, (int)value); }
    }

    public string DryerVent
    {
      get { return this.ReadString(ATTR_DRYER_VENT); }
      set { this.Write(ATTR_DRYER_VENT, value); }
    }

    public GroupingType DryerVentRoom
    {
      get { return (GroupingType)this.ReadInt(ATTR_DRYER_VENT_ROOM); }
      set { this.Write(ATTR_DRYER_VENT_ROOM, (int)value); }
    }

    public string Duct
    {
      get { return this.ReadString(ATTR_DUCT); }
      set { this.Write(ATTR_DUCT, value); }
    }

    public string Heat
    {
      get { return this.ReadString(ATTR_HEAT); }
      set { this.Write(ATTR_HEAT, value); }
    }

    public GroupingType HeatRoom
    {
      get { return (GroupingType)this.ReadInt(ATTR_HEAT_ROOM); }
      set { this.Write(ATTR_HEAT_ROOM, (int)value); }
    }

    public string Tstat
    {
      get { return this.ReadString(ATTR_TSTAT); }
      set { this.Write(ATTR_TSTAT, value); }
    }

    public GroupingType TstatRoom
    {
      get { return (GroupingType)this.ReadInt(ATTR_TSTAT_ROOM); }
      set { this.Write(ATTR_TSTAT_ROOM, (int)value); }
    }

    /// <summary>
    /// Same upgrade as the electrical document, but every id maps through HVACItems with no choice
    /// by build product. With dataVersion 2, a Heat value that GetOldAttributeInt accepts as id 3
    /// becomes ItemCodeAttribute.GetCode((HVACItems)3). Room groupings and Do flags are not
    /// touched, and version 3 and later skip the whole block.
    /// </summary>
    public void DoConversion(int dataVersion)
    {
      if (dataVersion < 3)
      {
        int id;
        if (MacroDoc.GetOldAttributeInt(Heat, out id))
          Heat = ItemCodeAttribute.GetCode((HVACItems)(id));

        if (MacroDoc.GetOldAttributeInt(Cool, out id))
          Cool = ItemCodeAttribute.GetCode((HVACItems)(id));

        if (MacroDoc.GetOldAttributeInt(Duct, out id))
          Duct = ItemCodeAttribute.GetCode((HVACItems)(id));

        if (MacroDoc.GetOldAttributeInt(Tstat, out id))
          Tstat = ItemCodeAttribute.GetCode((HVACItems)(id));

        if (MacroDoc.GetOldAttributeInt(DryerVent, out id))
          DryerVent = ItemCodeAttribute.GetCode((HVACItems)(id));

        if (MacroDoc.GetOldAttributeInt(AddlItem, out id))
          AddlItem = ItemCodeAttribute.GetCode((HVACItems)(id));
      }
    }
  }
}
