/*
 * Wraps a sales tax definition and its container as XML-backed documents: each SalesTaxDoc
 * property reads or writes one attribute of a SALES_TAX element, mapping enums to fixed strings
 * and falling back to older attribute forms when reading. SalesTaxesDoc holds an ordered set of
 * these taxes together with shared labels, codes and the multiple-rates flag, and scans its
 * children for Tax2 jobs and OP-on-tax entries. GetTaxableDefault consults the lazily created
 * ExceptionsDoc child to decide whether an item is taxable. SalesTaxCalcSyntaxCheckHandler plugs
 * into the evaluator in syntax-only mode and accepts only the names listed by
 * SalesTaxDoc.ValidVars.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjPLShared {

  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class SalesTaxDoc : XactDocContained {
    // Enumerations -----------------------------------------------

    public enum ItemsToTaxType {        // used with strings in tds file, don't change
      All,
      InList,
      NotInList
    };

    public enum TaxOPType {
      Neither,                          // used with strings in tds file, don't change
      TaxOnOP,
      OPOnTax,
      // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
      TaxExempt = 3,
    };

    public enum TaxJobType {            // used with strings in tds file, don't change
      Both,
      Tax1,
      Tax2
    };

    // Display methods -----------------------------------------------

    public string GetItemsToTaxTypeDisplayString(
        ItemsToTaxType itemsToTaxTypeEnum) {
      // Any value other than InList or NotInList, including All itself, falls through to the All
      // display string.
      switch (itemsToTaxTypeEnum) {
        case ItemsToTaxType.InList:
          return RS.PLD_ITM_TAX_IN_LIST;
        case ItemsToTaxType.NotInList:
          return RS.PLD_ITM_TAX_NOT_IN_LIST;
      }

      return RS.ALL;
    }

    [NotNull] public static string[] GetTaxOPTypeStrs() {
      // Splits the resource on commas without trimming, so a space after a comma stays at the
      // start of the next entry.
      return RS.ST_OP_TYPES.Split(',');
    }

    [NotNull] public static string[] GetTaxMMTypeStrs() {
      return RS.ST_MM_TYPES.Split(',');
    }

    public string GetTaxJobTypeString(TaxJobType taxTypeEnum) {
      // Both, and any value not listed here, return the both-jobs display string.
      switch (taxTypeEnum) {
        case TaxJobType.Tax1:
          return RS.PLD_TAX1;
        case TaxJobType.Tax2:
          return RS.PLD_TAX2 ;
      }

      return RS.SALES_TAX_JOB_TYPE_BOTH;
    }

    // Construction -----------------------------------------------

    public SalesTaxDoc() : base(TAG_NAME) {}

    public SalesTaxDoc([NotNull] SalesTaxDoc peer) : base(peer) {}

    // Implementation of base -------------------------------------

    protected override XMLTag EleTag => TAG_NAME;

    protected override void DestroySubElements() {
      // Drops the cached ExceptionsDoc wrapper; the Exceptions getter builds a new one on its next
      // access.
      _exceptions = null;
    }

    // Destructive assignment -------------------------------------
    
    public void Assign([NotNull] SalesTaxDoc peer) {
      base.Assign(peer);
    }

    // Other Overrides --------------------------------------------
    
    public override string GetKey() {
      // The tax's Type string is its key within the container.
      return Type;
    }

    // Public Properties ------------------------------------------

    [NotNull]
    public string Type {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        return ReadString(ATTR_TYPE);
      }
      set {
        Write(ATTR_TYPE, value);
      }
    }

    [NotNull]
    public string Base {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        return ReadString(ATTR_BASE);
      }
      set {
        Write(ATTR_BASE, value);
      }
    }

    public double Rate {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double)]
      get {
        return ReadDouble(ATTR_RATE);
      }
      set {
        Write(ATTR_RATE, value);
      }
    }

    [NotNull]
    [MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
    public string Result {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
        SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        // Returned trimmed, so a stored " abc " reads back as "abc" while the attribute keeps what
        // was written; Equals compares these trimmed values.
        var res = ReadString(ATTR_RESULT);
        return res.Trim();
      }
      set {
        Write(ATTR_RESULT, value);
      }
    }

    public ItemsToTaxType ItemsToTax {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration)]
      get {
        var itemsToTax = ReadString(ATTR_ITEMS_TO_TAX);

        // Exact, case-sensitive match against the stored strings; a missing, empty or unknown
        // value such as "inlist" reads as All.
        switch (itemsToTax) {
          case ATTR_VALUE_ITT_ALL:
            return ItemsToTaxType.All;
          case ATTR_VALUE_ITT_IN_LIST:
            return ItemsToTaxType.InList;
          case ATTR_VALUE_ITT_NOT_IN_LIST:
            return ItemsToTaxType.NotInList;
        }

        return ItemsToTaxType.All;
      }
      set {
        // Each enum value writes its fixed string, and the getter matches these strings exactly,
        // so changing one makes stored values read back as All.
        switch (value) {
          case ItemsToTaxType.All:
            Write(ATTR_ITEMS_TO_TAX, ATTR_VALUE_ITT_ALL);
            break;
          case ItemsToTaxType.InList:
            Write(ATTR_ITEMS_TO_TAX, ATTR_VALUE_ITT_IN_LIST);
            break;
          case ItemsToTaxType.NotInList:
            Write(ATTR_ITEMS_TO_TAX, ATTR_VALUE_ITT_NOT_IN_LIST);
            break;
        }
      }
    }

    public string ItemList {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        // Prefers the current taxList attribute; an empty value falls through to the older
        // itemList attribute.
        var itemList = ReadString(ATTR_ITEM_LIST);

        if (itemList.Length > 0) {
          return itemList;
        }

        itemList = ReadString(ATTR_ITEM_LIST_OLD);

        // A non-empty old value is copied into taxList through the setter and the old attribute
        // removed, so reading changes the document: after one read of itemList="A" the element
        // holds taxList="A" and no itemList.
        if (itemList.Length > 0) {
          ItemList = itemList;
          RemoveAttribute(ATTR_ITEM_LIST_OLD);
          return itemList;
        }

        // Both attributes empty gives an empty string.
        return "";
      }
      set {
        Write(ATTR_ITEM_LIST, value);
      }
    }

    public string ExceptionsName {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        return ReadString(ATTR_EXCEPTIONS_NAME);
      }
      set {
        Write(ATTR_EXCEPTIONS_NAME, value);
      }
    }

    public string ItemListContents {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        return ReadString(ATTR_ITEM_LIST_CONTENTS);
      }
      set {
        Write(ATTR_ITEM_LIST_CONTENTS, value);
      }
    }

    [NotNull]
    public ExceptionsDoc Exceptions {
      [SchemaMethod(Recurrance = Recurrance.One, RequiresReview = true,
          SchemaType = SchemaType.Element)]
      get {
        // Created on first access with this doc as parent, then cached until DestroySubElements
        // clears it.
        if (_exceptions == null) _exceptions = new ExceptionsDoc(this);
        return _exceptions;
      }
      // Copies the value into the existing child with Assign instead of replacing the reference,
      // so holders of the old instance see the new contents.
      set { Exceptions.Assign(value); }
    }

    public TaxOPType TaxOP {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        var taxOPType = ReadString(ATTR_TAX_OP);

        // The taxOP string attribute wins whenever it holds one of the three known strings.
        switch (taxOPType) {
          case ATTR_VALUE_TAX_OP_NEITHER:
            return TaxOPType.Neither;
          case ATTR_VALUE_TAX_OP_TAX_ON_OP:
            return TaxOPType.TaxOnOP;
          case ATTR_VALUE_TAX_OP_OP_ON_TAX:
            return TaxOPType.OPOnTax;
        }

        // Otherwise falls back to the older boolean attributes in this order: with taxonOP and
        // oPOnTax both true the result is TaxOnOP, and with neither true it is Neither.
        if (ReadBool(ATTR_TAX_ON_OP)) {
          return TaxOPType.TaxOnOP;
        }

        if (ReadBool(ATTR_OP_ON_TAX)) {
          return TaxOPType.OPOnTax;
        }

        return TaxOPType.Neither;
      }
      set {
        // Writes only the taxOP string and leaves any older boolean attributes in place; once
        // taxOP holds a known string the getter ignores them.
        switch (value) {
          case TaxOPType.Neither:
            Write(ATTR_TAX_OP, ATTR_VALUE_TAX_OP_NEITHER);
            break;
          case TaxOPType.TaxOnOP:
            Write(ATTR_TAX_OP, ATTR_VALUE_TAX_OP_TAX_ON_OP);
            break;
          case TaxOPType.OPOnTax:
            Write(ATTR_TAX_OP, ATTR_VALUE_TAX_OP_OP_ON_TAX);
            break;
        }
      }
    }

    public TaxJobType TaxJob {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration)]
      get {
        var taxJobType = ReadString(ATTR_TAX_JOB_TYPE);

        // A missing or unknown value reads as Both.
        switch (taxJobType) {
          case ATTR_VALUE_TJT_BOTH:
            return TaxJobType.Both;
          case ATTR_VALUE_TJT_TAX1:
            return TaxJobType.Tax1;
          case ATTR_VALUE_TJT_TAX2:
            return TaxJobType.Tax2;
        }

        return TaxJobType.Both;
      }
      set {
        switch (value) {
          case TaxJobType.Both:
            Write(ATTR_TAX_JOB_TYPE, ATTR_VALUE_TJT_BOTH);
            break;
          case TaxJobType.Tax1:
            Write(ATTR_TAX_JOB_TYPE, ATTR_VALUE_TJT_TAX1);
            break;
          case TaxJobType.Tax2:
            Write(ATTR_TAX_JOB_TYPE, ATTR_VALUE_TJT_TAX2);
            break;
        }
      }
    }

    /// <summary>
    /// Decides taxability for a category and selection from the Exceptions child; the out
    /// parameters start at 0 and false and change only when the matching exception is
    /// TaxableOnlyIf.
    /// </summary>
    public bool GetTaxableDefault(
        string cat, string sel, string act, bool taxableDefault,
        out double taxOnlyInExcessOfAmt, out bool isOnlyExcessTaxable) {
      // Fallback used when no exception matches: true only if the exceptions' default is Taxable.
      bool defTaxable = Exceptions.TaxDefault == ExceptionsDoc.TaxableDefault.Taxable;

      taxOnlyInExcessOfAmt = 0;
      isOnlyExcessTaxable = false;

      // An act of "-" replaces the category before the lookup, so sel is then matched under "DMO"
      // whatever cat was passed.
      if (act == "-") { 
        cat = "DMO";
      }

      ExceptionDoc exceptionChild;
      var retExceptionFound = Exceptions.GetFromException(cat, sel,
                              out exceptionChild);

      if (retExceptionFound) {
        // cat, sel found in exceptions
        var taxable = exceptionChild.Taxable;

        if (taxable == ExceptionDoc.TaxableType.TaxableOnlyIf) {
          // Amount becomes the threshold only when positive, so zero or negative leaves 0. For
          // example, TaxableOnlyIf with Amount 500 and OnlyAmountInExcess yields 500 and true, and
          // the method returns true.
          if (exceptionChild.Amount > 0) {
            taxOnlyInExcessOfAmt = exceptionChild.Amount;
          }
          if (exceptionChild.PortionTaxable ==
              ExceptionDoc.PortionTaxableType.OnlyAmountInExcess) {
            isOnlyExcessTaxable = true;
          }
        }

        // TaxableOnlyIf counts as taxable here; its threshold goes back only through the out
        // parameters.
        return taxable == ExceptionDoc.TaxableType.Taxable
            || taxable == ExceptionDoc.TaxableType.TaxableOnlyIf;
      }

      // else - use default (which is either all or none taxable)
      return defTaxable;
    }

    /// <summary>
    /// Variable names as written in Base formulas; IsMaterialOnlyTax and ContainsTotalOrMaterial
    /// compare against these exact strings.
    /// </summary>
    public const string VAR_LABOR = "LABOR",
      VAR_DIV_LAB = "DIV_LAB",
      VAR_MATERIAL = "MATERIAL",
      VAR_DIV_MAT = "DIV_MAT",
      VAR_EQUIPMENT = "EQUIPMENT",
      VAR_DIV_EQU = "DIV_EQU",
      VAR_OVERHEAD = "OVERHEAD",
      VAR_PROFIT = "PROFIT",
      VAR_TOTAL = "TOTAL",
      VAR_DIV_TOTAL = "DIV_TOTAL",
      VAR_RATE = "RATE";

    public static List<string> ValidVars {
      [SchemaMethod(ExcludeFromSchema = true)]
      get {
        // Built from resource strings on first access and kept in a static field; every caller
        // gets the same list instance, so changes made to it affect IsValidVar.
        if (_varList == null) {
          _varList = new List<string> {RS.ST_BASE_LBR, RS.ST_BASE_MAT, RS.ST_BASE_EQU, 
          RS.ST_BASE_TOTAL};
        }
        return _varList;
      }
    }

    public static bool IsValidVar(string var) {
      var validVars = ValidVars;

      var count = validVars.Count;
      // Linear, exact and case-sensitive comparison; SalesTaxCalcSyntaxCheckHandler upper-cases
      // names before calling.
      for (var index = 0; index < count; ++index) {
        if (var == validVars[index]) {
          return true;
        }
      }
      return false;
    }

    public bool IsMaterialOnlyTax() {
      // Matches the whole string only: a Base of "MATERIAL" gives true but "MATERIAL*1.1" gives
      // false, while IsTotalOrMaterialTax parses formulas.
      return Base == VAR_DIV_MAT || Base == VAR_MATERIAL;
    }

    private static bool ContainsTotalOrMaterial(
        [NotNull] IEnumerable<Evaluator.Token> tokens) {
      foreach (var token in tokens) {
        // Only variable tokens count, so literals and operators never match; the first matching
        // variable ends the scan.
        if (token.Type == Evaluator.TokenType.Variable) {
          if (token.Reference == VAR_TOTAL || 
              token.Reference == VAR_DIV_TOTAL || 
              token.Reference == VAR_DIV_MAT || 
              token.Reference == VAR_MATERIAL) {
            return true;
          }
        }

      }
      return false;
    }

    public bool IsTotalOrMaterialTax(EvalHandler eval) {
      // Parses Base with the caller's handler, then reports whether any variable is TOTAL,
      // DIV_TOTAL, MATERIAL or DIV_MAT.
      var tokens = Evaluator.Parse(Base, eval);
      return ContainsTotalOrMaterial(tokens);
    }
    // Data ---------------------------------------------------

    private ExceptionsDoc _exceptions;

    private static readonly XMLTag
        TAG_NAME = XMLTagStrings.GetTag("SALES_TAX"),
        ATTR_TYPE = XMLTagStrings.GetTag("type"),
        ATTR_BASE = XMLTagStrings.GetTag("base"),
        ATTR_RATE = XMLTagStrings.GetTag("rate"),
        ATTR_ITEMS_TO_TAX = XMLTagStrings.GetTag("itemsToTax"),
        ATTR_ITEM_LIST = XMLTagStrings.GetTag("taxList"),
        ATTR_ITEM_LIST_OLD = XMLTagStrings.GetTag("itemList"),
        ATTR_ITEM_LIST_CONTENTS = XMLTagStrings.GetTag("itemListContents"),
        ATTR_RESULT = XMLTagStrings.GetTag("result"),
        ATTR_TAX_OP = XMLTagStrings.GetTag("taxOP"),
        ATTR_TAX_JOB_TYPE = XMLTagStrings.GetTag("taxJobType"),
        ATTR_TAX_ON_OP = XMLTagStrings.GetTag("taxonOP"),
        ATTR_OP_ON_TAX = XMLTagStrings.GetTag("oPOnTax"),
        ATTR_EXCEPTIONS_NAME = XMLTagStrings.GetTag("exceptionsName");

    private const string ATTR_VALUE_ITT_ALL = "All",        // don't change these strings
        ATTR_VALUE_ITT_IN_LIST = "InList",
        ATTR_VALUE_ITT_NOT_IN_LIST = "NotInList";

    /// <summary>
    /// Stored taxOP strings use a lower-case "on" unlike the enum names, and the getter matches
    /// them exactly.
    /// </summary>
    private const string ATTR_VALUE_TAX_OP_NEITHER = "Neither",
        ATTR_VALUE_TAX_OP_TAX_ON_OP = "TaxonOP",
        ATTR_VALUE_TAX_OP_OP_ON_TAX = "OPonTax";

    private const string ATTR_VALUE_TJT_BOTH = "Both",
      ATTR_VALUE_TJT_TAX1 = "Tax1",
      ATTR_VALUE_TJT_TAX2 = "Tax2";

    private static List<string> _varList;
  }

  // Container -----------------------------------------

  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class SalesTaxesDoc : XactDocContainer<SalesTaxDoc> {
    /// <summary>
    /// Thrown by the MultipleTaxRates setter when turning it off while any tax is assigned to Tax2.
    /// </summary>
    public class Tax2InUseException : Exception {
      public Tax2InUseException() {}
    }

    // Construction -----------------------------------------------

    public SalesTaxesDoc() : base(TAG_NAME) {}

    public SalesTaxesDoc([NotNull] SalesTaxesDoc peer) : base(peer) {}

    public SalesTaxesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

    // Implementation of base -------------------------------------

    protected override XMLTag EleTag => TAG_NAME;

    // Public Properties ------------------------------------------

    public bool MultipleTaxRates {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool)]
      get {
        return ReadBool(ATTR_MULT_TAX_RATES);
      }
      set {
        // Any tax on Tax2 blocks turning it off, and nothing is written before the throw.
        SalesTaxDoc tax;
        // Setting true skips the scan, and setting false on an empty container writes without any
        // check.
        if (!value && GetFirst(out tax)) {
          do {
            if (tax.TaxJob == SalesTaxDoc.TaxJobType.Tax2) {
              throw new Tax2InUseException();
            }
          } while (GetNext(ref tax));
        }
        Write(ATTR_MULT_TAX_RATES, value);
      }
    }

    [NotNull]
    public string TaxLabel1 {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        return ReadString(ATTR_TAX_LABEL_1);
      }
      set {
        Write(ATTR_TAX_LABEL_1, value);
      }
    }

    [NotNull]
    public string TaxLabel2 {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        return ReadString(ATTR_TAX_LABEL_2);
      }
      set {
        Write(ATTR_TAX_LABEL_2, value);
      }
    }

    [NotNull]
    public string TaxCode1 {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        return ReadString(ATTR_TAX_CODE_1);
      }
      set {
        Write(ATTR_TAX_CODE_1, value);
      }
    }

    [NotNull]
    public string TaxCode2 {
      [SchemaMethod(Use = SchemaUsage.required, RequiresReview = true,
          SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
      get {
        return ReadString(ATTR_TAX_CODE_2);
      }
      set {
        Write(ATTR_TAX_CODE_2, value);
      }
    }

    // Destructive assignment -------------------------------------
    
    public void Assign([NotNull] SalesTaxesDoc peer) {
      base.Assign(peer);
    }

    // Object methods -------------------------------------
    
    public bool ContainsMultTaxJobTypes {
      [SchemaMethod(ExcludeFromSchema = true)]
      get {
        // With the flag off this returns false without looking at the taxes, even if some are
        // stored as Tax2.
        if (!MultipleTaxRates) {
          return false;
        }

        SalesTaxDoc tax;

        // Returns true at the first Tax2 tax; taxes that are all Both or Tax1 give false.
        if (GetFirst(out tax)) {
          do {
            if (tax.TaxJob == SalesTaxDoc.TaxJobType.Tax2) {
              return true;
            }
          }
          while (GetNext(ref tax));
        }

        return false;
      }
    }

    /// <summary>
    /// Compares taxes pairwise in container order, so the same taxes in a different order are
    /// unequal; Exceptions and ExceptionsName are never compared, and Type is compared only when
    /// includeNames is true.
    /// </summary>
    public bool Equals([NotNull] SalesTaxesDoc peer, bool includeNames) {
      SalesTaxDoc tax1;
      SalesTaxDoc tax2;

      // The counts must match and both sides must report a first tax; otherwise the result is
      // false.
      if (Count == peer.Count && GetFirst(out tax1) && peer.GetFirst(out tax2)) {
        do {
          if (includeNames && tax1.Type != tax2.Type) {
            return false;
          }

          // Rate uses exact double comparison, so 0.1 and 0.10000001 differ, while Result compares
          // trimmed text, so " x" equals "x".
          if (tax1.Rate != tax2.Rate ||
              tax1.Base != tax2.Base ||
              tax1.TaxOP != tax2.TaxOP ||
              tax1.Result != tax2.Result ||
              tax1.TaxJob != tax2.TaxJob ||
              tax1.ItemsToTax != tax2.ItemsToTax ||
              tax1.ItemList != tax2.ItemList ||
              tax1.ItemListContents != tax2.ItemListContents) {
            return false;
          }
        }
        while (GetNext(ref tax1) && peer.GetNext(ref tax2));
      }
      else {
        return false;
      }

      return true;
    }

    [NotNull]
    public List<int> GetTaxNums() {
      var taxNums = new List<int>();

      // Returns positions 0 to Count-1 in order: three taxes give [0, 1, 2], and an empty
      // container gives an empty list.
      var count = Count;
      for (var index = 0; index < count; ++index) {
        taxNums.Add(index);
      }
      return taxNums;
    }

    [NotNull]
    public List<int> GetAddonsOnTaxTypeTaxes() {
      var addonsOnTaxTaxes = new List<int>();

      SalesTaxDoc tax;

      if (GetFirst(out tax)) {
        // Positions follow container order: taxes Neither, OPOnTax, OPOnTax give [1, 2].
        var index = 0;
        do {
          if (tax.TaxOP == SalesTaxDoc.TaxOPType.OPOnTax) {
            addonsOnTaxTaxes.Add(index);
          }
          index++;
        }
        while (GetNext(ref tax));
      }

      return addonsOnTaxTaxes;
    }

    private static readonly XMLTag
        TAG_NAME = XMLTagStrings.GetTag("SALESTAXES"),
        ATTR_MULT_TAX_RATES = XMLTagStrings.GetTag("multTaxRates"),
        ATTR_TAX_LABEL_1 = XMLTagStrings.GetTag("taxLabel1"),
        ATTR_TAX_LABEL_2 = XMLTagStrings.GetTag("taxLabel2"),
        ATTR_TAX_CODE_1 = XMLTagStrings.GetTag("taxCode1"),
        ATTR_TAX_CODE_2 = XMLTagStrings.GetTag("taxCode2");
  }
  
  [ClassCertified(NoMonetaryCalculations = true)]
  public class SalesTaxCalcSyntaxCheckHandler : EvalHandler {
    /// <summary>
    /// Evaluates in syntax-only mode, with EvalVar accepting only the names in ValidVars.
    /// </summary>
    public SalesTaxCalcSyntaxCheckHandler() : base(EvaluatorFlags.TestSyntaxOnly) { }

    public override bool EvalVar([NotNull] string var, out object retResult) {
      // Upper-cases the name for the exact ValidVars lookup, but hands back the name as it was
      // passed in rather than the upper-cased form.
      if (SalesTaxDoc.IsValidVar(var.ToUpper())) {
        retResult = var;
        return true;
      }

      // An unknown name returns false with a null result.
      retResult = null;
      return false;
    }
  }
}
