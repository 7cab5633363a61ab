/*
 * Wraps a CUSTOM_ITEM XML element holding one user-defined line item. It stores descriptive text,
 * pattern and material sizes, price, room and selection data, and fields used for LANNERA samples
 * such as sample type, labor rate, asbestos test flag, area of loss and company ID. Each property
 * reads or writes one attribute through the XactDocContained base, except Note, which is kept as
 * editor text in a child element. SchemaMethod attributes on the getters describe each value's
 * schema kind, data type and usage. GetSampleTypeDesc is a static lookup from a sample type to its
 * resource text.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
   [ClassCertified(NoMonetaryCalculations = true)]
   public class CustomItemDoc : XactDocContained {
      // ### tag names          
      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CUSTOM_ITEM");

      // ### attribute names
      private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
      private static readonly XMLTag ATTR_COLOR = XMLTagStrings.GetTag("color");
      private static readonly XMLTag ATTR_COMPANY = XMLTagStrings.GetTag("company");
      private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
      private static readonly XMLTag ATTR_MAT_WIDTH = XMLTagStrings.GetTag("materialWidth");
      /// <summary>
      /// This tag is the upper-case "NOTE" and names a child element rather than an attribute, as
      /// the Note property's schema marks it.
      /// </summary>
      private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("NOTE");
      private static readonly XMLTag ATTR_PTRN_OFFSET = XMLTagStrings.GetTag("patternOffset");
      private static readonly XMLTag ATTR_PTRN_WIDTH = XMLTagStrings.GetTag("patternWidth");
      private static readonly XMLTag ATTR_PRICE = XMLTagStrings.GetTag("price");
      private static readonly XMLTag ATTR_ROOM = XMLTagStrings.GetTag("room");
      private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
      private static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag("unit");
      /// <summary>
      /// The tags from here down are internal, so other classes in the assembly can read them,
      /// while the ones above are private; the strings given to GetTag are the names stored in the
      /// XML, so changing any of them breaks reading of existing files.
      /// </summary>
      internal static readonly XMLTag ATTR_LANNERA_ID = XMLTagStrings.GetTag("ID");
      internal static readonly XMLTag ATTR_SAMPLE_TYPE = XMLTagStrings.GetTag("sampleType");
      internal static readonly XMLTag ATTR_LABOR_RATE = XMLTagStrings.GetTag("laborRate");
      internal static readonly XMLTag ATTR_ASBESTOS_TEST = XMLTagStrings.GetTag("asbestosTest");
      internal static readonly XMLTag ATTR_AREA_OF_LOSS = XMLTagStrings.GetTag("areaOfLoss");
      internal static readonly XMLTag ATTR_COMPANY_ID = XMLTagStrings.GetTag("companyID");

      #region Constants
      /// <summary>
      /// Value expected in CompanyID for items tied to the LANNERA sample service; nothing in this
      /// class sets it.
      /// </summary>
      public const string COMPANY_ID_LANNERA = "LANNERA";
      #endregion

      //---------------------------------------------------
      public CustomItemDoc()
         : base(CustomItemDoc.TAG_NAME) {
      }
      //---------------------------------------------------
      public CustomItemDoc(CustomItemDoc peer)
         : base(peer) {
      }
      //---------------------------------------------------
      protected override XMLTag EleTag {
         // Must stay the same tag the parameterless constructor passes to the base.
         get { return CustomItemDoc.TAG_NAME; }
      }
      //---------------------------------------------------
      public string Cat {
         // Cat and the other string properties are free text that nothing here parses or
         // validates, and the width and offset properties below are also stored and returned as
         // strings.
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_CAT); }
         set { base.Write(CustomItemDoc.ATTR_CAT, value); }
      }
      //---------------------------------------------------
      public string Color {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_COLOR); }
         set { base.Write(CustomItemDoc.ATTR_COLOR, value); }
      }
      //---------------------------------------------------
      public string Company {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_COMPANY); }
         set { base.Write(CustomItemDoc.ATTR_COMPANY, value); }
      }
      //---------------------------------------------------
      public string Desc {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_DESC); }
         set { base.Write(CustomItemDoc.ATTR_DESC, value); }
      }
      //---------------------------------------------------
      public string MaterialWidth {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_MAT_WIDTH); }
         set { base.Write(CustomItemDoc.ATTR_MAT_WIDTH, value); }
      }
      //---------------------------------------------------
      public string Note {
         // Unlike the other properties, this one is an element with Recurrance One, and it goes
         // through ReadEditorText and WriteEditorText instead of plain string access.
         [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
         get { return base.ReadEditorText(CustomItemDoc.ATTR_NOTE); }
         set { base.WriteEditorText(CustomItemDoc.ATTR_NOTE, value); }
      }
      //---------------------------------------------------
      public string PatternOffset {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_PTRN_OFFSET); }
         set { base.Write(CustomItemDoc.ATTR_PTRN_OFFSET, value); }
      }
      //---------------------------------------------------
      public string PatternWidth {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_PTRN_WIDTH); }
         set { base.Write(CustomItemDoc.ATTR_PTRN_WIDTH, value); }
      }
      //---------------------------------------------------
      public double Price {
         // Price, LaborRate and AreaOfLoss are doubles, so they carry binary floating-point
         // rounding; for example 0.1 + 0.2 does not equal 0.3 exactly.
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadDouble(CustomItemDoc.ATTR_PRICE); }
         set { base.Write(CustomItemDoc.ATTR_PRICE, value); }
      }
      //---------------------------------------------------
      public string Room {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_ROOM); }
         set { base.Write(CustomItemDoc.ATTR_ROOM, value); }
      }
      //---------------------------------------------------
      public string Sel {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_SEL); }
         set { base.Write(CustomItemDoc.ATTR_SEL, value); }
      }
      //---------------------------------------------------
      public string Unit {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(CustomItemDoc.ATTR_UNIT); }
         set { base.Write(CustomItemDoc.ATTR_UNIT, value); }
      }
      //---------------------------------------------------
      public int LanneraID {
         // The attribute is named "ID" in the XML although the property is LanneraID, so renaming the
         // property keeps files compatible but renaming the tag does not.
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadInt(ATTR_LANNERA_ID); }
         set { base.Write(ATTR_LANNERA_ID, value); }
      }
      //---------------------------------------------------
      public LANNERAItemSampleType SampleType {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
         get {
            // The type is stored as text and converted back to the enum on each read.
            string value = base.ReadString(ATTR_SAMPLE_TYPE);
            // An empty string maps to Carpet, so an item with no stored type reads as Carpet.
            if (value.Length == 0) {
               return LANNERAItemSampleType.Carpet;
            } else {
               // Parsing ignores case, so "tile" and "TILE" both give Tile. A numeric string is
               // accepted as the underlying value, and a non-empty name that matches no member
               // makes Enum.Parse throw ArgumentException.
               return (LANNERAItemSampleType)Enum.Parse(typeof(LANNERAItemSampleType), value, true);
            }
         }
         // The member name, not its number, is written, so reordering or renumbering enum members
         // keeps stored items readable while renaming a member does not; Enum.GetName returns null
         // for a value with no named member.
         set { base.Write(ATTR_SAMPLE_TYPE, Enum.GetName(typeof(LANNERAItemSampleType), value)); }
      }
      //---------------------------------------------------
      public double LaborRate {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadDouble(ATTR_LABOR_RATE); }
         set { base.Write(ATTR_LABOR_RATE, value); }
      }
      //---------------------------------------------------
      public bool AsbestosTest {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadBool(ATTR_ASBESTOS_TEST); }
         set { base.Write(ATTR_ASBESTOS_TEST, value); }
      }
      //---------------------------------------------------
      public double AreaOfLoss {
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadDouble(ATTR_AREA_OF_LOSS); }
         set { base.Write(ATTR_AREA_OF_LOSS, value); }
      }
      //---------------------------------------------------
      public string CompanyID {
         // Compare against COMPANY_ID_LANNERA to tell which company the item is tied to.
         [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
         get { return base.ReadString(ATTR_COMPANY_ID); }
         set { base.Write(ATTR_COMPANY_ID, value); }
      }

      //---------------------------------------------------
      public static string GetSampleTypeDesc(LANNERAItemSampleType sampleType) {
         // Each named sample type maps to its own resource string. Any value outside these eight
         // cases, such as an integer cast to the enum, returns an empty string rather than
         // throwing.
         switch (sampleType) {
            case LANNERAItemSampleType.Carpet:
               // The texts come from Res.RS at call time, so the description follows whatever
               // those resources hold when this runs.
               return Res.RS.LANNERA_TYPE_CARPET;
            case LANNERAItemSampleType.CarpetPad:
               return Res.RS.LANNERA_TYPE_CARPET_PAD;
            case LANNERAItemSampleType.Tile:
               return Res.RS.LANNERA_TYPE_TILE;
            case LANNERAItemSampleType.Laminate:
               return Res.RS.LANNERA_TYPE_LAMINATE;
            case LANNERAItemSampleType.Siding:
               return Res.RS.LANNERA_TYPE_SIDING;
            case LANNERAItemSampleType.Underlayment:
               // This case uses the resource without the LANNERA_TYPE prefix, so changing the
               // LANNERA_TYPE entries does not change the underlayment text.
               return Res.RS.UNDERLAYMENT;
            case LANNERAItemSampleType.Vinyl:
               return Res.RS.LANNERA_TYPE_VINYL;
            case LANNERAItemSampleType.Wood:
               return Res.RS.LANNERA_TYPE_WOOD;
            default:
               return string.Empty;
         }
      }
   }
}
