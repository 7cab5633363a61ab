/*
 * Holds a project's electrical options as attributes of one XML element tagged ELECTRICAL, each
 * exposed through a property that reads or writes one attribute key on the XactDoc base. Strings
 * name fan and light fixture types, ints count GFI and extra outlets, doubles give outlet heights
 * and spacing, and bools mark optional additions. DoConversion is a separate upgrade step: for
 * data older than version 3 it rewrites numeric ids in the five fan and fixture strings into item
 * codes, picking the US or UK item enum by build product.
 */
using Core.Data;
using Core.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using System;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  [Serializable]
  public class MacroElectricalDoc : XactDoc, IElectricalOpts
  {
    #region Tags

    /// <summary>
    /// Each tag string is the attribute name saved in the document, so changing one stops existing
    /// documents from finding their stored value. The field names do not always match their
    /// strings, so go by the string when tracing what is saved.
    /// </summary>
    internal static readonly XMLTag ATTR_BATH_FAN_TYPE = XMLTagStrings.GetTag("bathFanType");
    internal static readonly XMLTag ATTR_KITCHEN_FAN_TYPE = XMLTagStrings.GetTag("kitchenFanType");
    internal static readonly XMLTag ATTR_BATH_LIGHT_FIX = XMLTagStrings.GetTag("bathLightFixture");
    internal static readonly XMLTag ATTR_GEN_LIGHT_FIX = XMLTagStrings.GetTag("generalLightFixture");
    internal static readonly XMLTag ATTR_KIT_LIGHT_FIX = XMLTagStrings.GetTag("kitchenLightFixture");
    internal static readonly XMLTag ATTR_NUM_GFI_BATH = XMLTagStrings.GetTag("numGFIBath");
    internal static readonly XMLTag ATTR_NUM_GFI_KIT = XMLTagStrings.GetTag("numGFIKitchen");
    internal static readonly XMLTag ATTR_NUM_ADD_OUTLETS_KIT = XMLTagStrings.GetTag("numAddOutletsKitchen");
    internal static readonly XMLTag ATTR_NUM_GFI_UTIL = XMLTagStrings.GetTag("numGFIUtility");
    internal static readonly XMLTag ATTR_OUTLET_HEIGHT_BASE = XMLTagStrings.GetTag("outletHeightBase");
    internal static readonly XMLTag ATTR_OUTLET_WIDTH_BT = XMLTagStrings.GetTag("outletHeightBetween");
    internal static readonly XMLTag ATTR_ADD_ELE220_KIT = XMLTagStrings.GetTag("addELE220Kitchen");
    internal static readonly XMLTag ATTR_ADD_ELE220_UTIL = XMLTagStrings.GetTag("addELE220Utility");
    internal static readonly XMLTag ATTR_ADD_EXT_SWITCH = XMLTagStrings.GetTag("addExtSwitch");
    internal static readonly XMLTag ATTR_ADD_FAN_BATH = XMLTagStrings.GetTag("addFanBath");
    internal static readonly XMLTag ATTR_ADD_FAN_KITCHEN = XMLTagStrings.GetTag("addFankitchen");
    /// <summary>
    /// Element name passed to the base by the parameterless and parent constructors, and also
    /// returned by EleTag.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ELECTRICAL");

    #endregion

    public MacroElectricalDoc()
      : base(TAG_NAME)
    {
    }

    /// <summary>
    /// Builds from another electrical doc through the base peer constructor; no tag is passed on
    /// this path.
    /// </summary>
    public MacroElectricalDoc(MacroElectricalDoc peer)
      : base(peer)
    { }

    public MacroElectricalDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    public string BathroomFanType
    {
      get { return this.ReadString(ATTR_BATH_FAN_TYPE); }
      set { this.Write(ATTR_BATH_FAN_TYPE, value); }
    }

    public string KitchenFanType
    {
      get { return this.ReadString(ATTR_KITCHEN_FAN_TYPE); }
      set { this.Write(ATTR_KITCHEN_FAN_TYPE, value); }
    }

    public string BathroomLightFixture
    {
      get { return this.ReadString(ATTR_BATH_LIGHT_FIX); }
      set { this.Write(ATTR_BATH_LIGHT_FIX, value); }
    }

    public string GeneralLightFixture
    {
      get { return this.ReadString(ATTR_GEN_LIGHT_FIX); }
      set { this.Write(ATTR_GEN_LIGHT_FIX, value); }
    }

    public string KitchenLightFixture
    {
      get { return this.ReadString(ATTR_KIT_LIGHT_FIX); }
      set { this.Write(ATTR_KIT_LIGHT_FIX, value); }
    }

    public int NumGFIBathroom
    {
      get { return this.ReadInt(ATTR_NUM_GFI_BATH); }
      set { this.Write(ATTR_NUM_GFI_BATH, value); }
    }

    public int NumGFIKitchen
    {
      get { return this.ReadInt(ATTR_NUM_GFI_KIT); }
      set { this.Write(ATTR_NUM_GFI_KIT, value); }
    }

    public int NumAddOutletsKitchen
    {
      // Unlike the other counts, this one checks for the attribute first, so a document that never
      // stored it reports 2. The setter goes through WriteEmptyIsSig rather than Write.
      get { return this.AttributeExists(ATTR_NUM_ADD_OUTLETS_KIT) ? this.ReadInt(ATTR_NUM_ADD_OUTLETS_KIT) : 2; }
      set { this.WriteEmptyIsSig(ATTR_NUM_ADD_OUTLETS_KIT, value); }
    }

    public int NumGFIUtility
    {
      get { return this.ReadInt(ATTR_NUM_GFI_UTIL); }
      set { this.Write(ATTR_NUM_GFI_UTIL, value); }
    }

    public double OutletBaseHeight
    {
      get { return this.ReadDouble(ATTR_OUTLET_HEIGHT_BASE); }
      set { this.Write(ATTR_OUTLET_HEIGHT_BASE, value); }
    }

    public double OutletWidthBetween
    {
      get { return this.ReadDouble(ATTR_OUTLET_WIDTH_BT); }
      set { this.Write(ATTR_OUTLET_WIDTH_BT, value); }
    }

    public bool WantAddELE220Kitchen
    {
      get { return this.ReadBool(ATTR_ADD_ELE220_KIT); }
      set { this.Write(ATTR_ADD_ELE220_KIT, value); }
    }

    public bool WantAddELE220Utility
    {
      get { return this.ReadBool(ATTR_ADD_ELE220_UTIL); }
      set { this.Write(ATTR_ADD_ELE220_UTIL, value); }
    }

    public bool WantAddExtraSwitchHall
    {
      get { return this.ReadBool(ATTR_ADD_EXT_SWITCH); }
      set { this.Write(ATTR_ADD_EXT_SWITCH, value); }
    }

    public bool WantAddFanBathroom
    {
      get { return this.ReadBool(ATTR_ADD_FAN_BATH); }
      set { this.Write(ATTR_ADD_FAN_BATH, value); }
    }

    public bool WantAddFanKitchen
    {
      get { return this.ReadBool(ATTR_ADD_FAN_KITCHEN); }
      set { this.Write(ATTR_ADD_FAN_KITCHEN, value); }
    }

    /// <summary>
    /// Upgrades documents older than data version 3. Each fan or fixture string that
    /// MacroDoc.GetOldAttributeInt reads as an old numeric id is replaced with the item code for
    /// that id, and values it does not accept stay as they are. For example, with dataVersion 2 and
    /// id 5 read from BathroomFanType, the property becomes GetCode(5); with dataVersion 3 or
    /// higher nothing changes.
    /// </summary>
    public void DoConversion(int dataVersion)
    {
      if (dataVersion < 3)
      {
        // One out variable serves all five checks; each call sets it before it is used.
        int id;
        if (MacroDoc.GetOldAttributeInt(BathroomFanType, out id))
          BathroomFanType = GetCode(id);

        if (MacroDoc.GetOldAttributeInt(KitchenFanType, out id))
          KitchenFanType = GetCode(id);

        if (MacroDoc.GetOldAttributeInt(BathroomLightFixture, out id))
          BathroomLightFixture = GetCode(id);

        if (MacroDoc.GetOldAttributeInt(KitchenLightFixture, out id))
          KitchenLightFixture = GetCode(id);

        if (MacroDoc.GetOldAttributeInt(GeneralLightFixture, out id))
          GeneralLightFixture = GetCode(id);
      }
    }

    /// <summary>
    /// The same numeric id is cast to ElectricalItemsUK when the build product is UK_Home_Designer
    /// and to ElectricalItemsUS otherwise, so the code returned depends on the running build, not
    /// on the document. A C# enum cast of an id that the enum does not define does not throw; what
    /// GetCode returns then is up to ItemCodeAttribute.
    /// </summary>
    private string GetCode(int id)
    {
      if (BuildType.Product == BuildProductEnum.UK_Home_Designer)
        return ItemCodeAttribute.GetCode((ElectricalItemsUK)id);
      else
        return ItemCodeAttribute.GetCode((ElectricalItemsUS)id);
    }
  }
}
