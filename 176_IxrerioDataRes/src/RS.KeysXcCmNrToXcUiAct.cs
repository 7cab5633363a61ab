/*
 * Exposes a fixed set of text keys as static members of RS, each of which passes its own name,
 * written out as a string literal, to RC.GetStr and returns what that call yields. Members without
 * placeholders are read-only properties. Members that take arguments are methods that forward
 * arg0, arg1 and arg2 in the same positions after the key. No member holds a field or any other
 * shared state, and no member depends on another. Each access therefore calls RC.GetStr again, and
 * callers may use the members in any order.
 */
namespace Ixrerio.Data.Res {

/// <summary>
/// Static string properites for Lordevex resource strings
/// </summary>

  public static partial class RS {
    /// <summary>
    /// Like every property here, it has only a getter and no backing field. Each read makes a fresh
    /// call to RC.GetStr, and nothing in this class keeps the result. Code that reads it inside a
    /// loop makes one call per pass, so hoist the read if that matters.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_NR_SEC_EXISTS
    {
      get
      {
        // The literal, not the property name, decides which key is requested. Renaming the
        // property leaves the key as it is, while editing the literal changes the request even
        // though callers see no change in the name.
        return RC.GetStr ("XC_CM_NR_SEC_EXISTS");
      } /* property */
    }

    /// <summary>
    /// The key differs from XC_CM_NR_SEC_EXISTS only by its ending. The two are separate requests,
    /// and neither is built from the other.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_NR_SECTION
    {
      get
      {
        return RC.GetStr ("XC_CM_NR_SECTION");
      } /* property */
    }

    /// <summary>
    /// This property and XC_CM_POL_DISCLAIMER_LABEL below request two distinct keys. The shared
    /// prefix is only part of each literal and links them in no way at run time.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_POL_DISCLAIMER
    {
      get
      {
        return RC.GetStr ("XC_CM_POL_DISCLAIMER");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_POL_DISCLAIMER_LABEL
    {
      get
      {
        return RC.GetStr ("XC_CM_POL_DISCLAIMER_LABEL");
      } /* property */
    }

    /// <summary>
    /// The print-related members that follow each pass one fixed key and no arguments. Their
    /// results come straight from RC.GetStr, with no joining or trimming done here.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_APP_PLUS
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_APP_PLUS");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_APP_RECAP
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_APP_RECAP");
      } /* property */
    }

    /// <summary>
    /// The XC_CM_PRINT_FIELDS_MISS_DATA family has one base key and four longer variants. Each
    /// variant is requested on its own, so reading the base property never yields a variant's text,
    /// and the reverse also holds.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_FIELDS_MISS_DATA
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_FIELDS_MISS_DATA");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_FIELDS_MISS_DATA_CONSIDER_DED
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_FIELDS_MISS_DATA_CONSIDER_DED");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_FIELDS_MISS_DATA_INITIAL
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_FIELDS_MISS_DATA_INITIAL");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_FIELDS_MISS_DATA_INSURED_PART
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_FIELDS_MISS_DATA_INSURED_PART");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_FIELDS_MISS_DATA_UPON_COMP
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_FIELDS_MISS_DATA_UPON_COMP");
      } /* property */
    }

    /// <summary>
    /// This member is a method rather than a property because it carries one argument. That
    /// argument goes to RC.GetStr as the second parameter, right after the key. It is typed object,
    /// so a value-type argument such as an int is boxed at the call, and this method does no
    /// conversion to text itself.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_FIELDS_MISS_ENTER_DATA (
      [Core.Sys.NotNull] object  arg0
    )
    {
      // The key comes first and arg0 second. Trace: calling this method with 5 leads to
      // RC.GetStr("XC_CM_PRINT_FIELDS_MISS_ENTER_DATA", 5), with the boxed 5 passed on unchanged.
      return RC.GetStr ("XC_CM_PRINT_FIELDS_MISS_ENTER_DATA", arg0);
    } /* XC_CM_PRINT_FIELDS_MISS_ENTER_DATA */

    /// <summary>
    /// This property carries no arguments, so the whole result depends on the key alone. It still
    /// calls RC.GetStr on every read.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_MERGE_FAIL
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_MERGE_FAIL");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_REQ_FIELDS_MISSING
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_REQ_FIELDS_MISSING");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_PRINT_TOTAL_AMOUNT_EXCEEDS_POLICY
    {
      get
      {
        return RC.GetStr ("XC_CM_PRINT_TOTAL_AMOUNT_EXCEEDS_POLICY");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_PROPERTY
    {
      get
      {
        return RC.GetStr ("XC_CM_PROPERTY");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_RTF_TEMPLATE_SL
    {
      get
      {
        return RC.GetStr ("XC_CM_RTF_TEMPLATE_SL");
      } /* property */
    }

    /// <summary>
    /// XC_CM_SOL_ACV, XC_CM_SOL_RCV, XC_CM_SOL_NA and XC_CM_SOL_NOT_APPLICABLE are four independent
    /// keys. In particular, the NA and NOT_APPLICABLE properties request different literals, so
    /// nothing in this class makes them return the same text.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_SOL_ACV
    {
      get
      {
        return RC.GetStr ("XC_CM_SOL_ACV");
      } /* property */
    }

    /// <summary>
    /// This method takes one argument and forwards it after the key. Both the return value and the
    /// parameter carry Core.Sys.NotNull, but this method does not check arg0 itself. It hands the
    /// reference to RC.GetStr as given.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_SOL_COINS_LABEL (
      [Core.Sys.NotNull] object  arg0
    )
    {
      return RC.GetStr ("XC_CM_SOL_COINS_LABEL", arg0);
    } /* XC_CM_SOL_COINS_LABEL */

    /// <summary>
    /// This method takes two arguments, and their order matters. arg0 goes to RC.GetStr in second
    /// place and arg1 in third. Trace: XC_CM_SOL_COVERAGE_LABEL(a, b) calls
    /// RC.GetStr("XC_CM_SOL_COVERAGE_LABEL", a, b). Swapping a and b at the call site swaps them in
    /// the forwarded call.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_SOL_COVERAGE_LABEL (
      [Core.Sys.NotNull] object  arg0,
      [Core.Sys.NotNull] object  arg1
    )
    {
      return RC.GetStr ("XC_CM_SOL_COVERAGE_LABEL", arg0, arg1);
    } /* XC_CM_SOL_COVERAGE_LABEL */

    [Core.Sys.NotNull]
    public  static  string  XC_CM_SOL_NA
    {
      get
      {
        return RC.GetStr ("XC_CM_SOL_NA");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_SOL_NOT_APPLICABLE
    {
      get
      {
        return RC.GetStr ("XC_CM_SOL_NOT_APPLICABLE");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_CM_SOL_RCV
    {
      get
      {
        return RC.GetStr ("XC_CM_SOL_RCV");
      } /* property */
    }

    /// <summary>
    /// This method takes three arguments, the most of any member here, and forwards them in order.
    /// Trace: XC_CM_SOL_REQUIRED(x, y, z) becomes RC.GetStr("XC_CM_SOL_REQUIRED", x, y, z). Adding
    /// or removing a parameter changes the number of arguments RC.GetStr receives for this key.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CM_SOL_REQUIRED (
      [Core.Sys.NotNull] object  arg0,
      [Core.Sys.NotNull] object  arg1,
      [Core.Sys.NotNull] object  arg2
    )
    {
      return RC.GetStr ("XC_CM_SOL_REQUIRED", arg0, arg1, arg2);
    } /* XC_CM_SOL_REQUIRED */

    /// <summary>
    /// This method forwards one argument after the key, exactly like the other one-argument
    /// methods. Its long name appears unchanged in the literal.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_CONNECT_TO_XACTNET (
      [Core.Sys.NotNull] object  arg0
    )
    {
      return RC.GetStr ("XC_CONNECT_TO_XACTNET", arg0);
    } /* XC_CONNECT_TO_XACTNET */

    /// <summary>
    /// This is the first of several filter properties (DOC, HTM, HTML, PDF, RTF, TIF, TIFF and
    /// TXT). Each one requests its own key, and none of them combines or lists the others.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_DOC_FILTER
    {
      get
      {
        return RC.GetStr ("XC_DOC_FILTER");
      } /* property */
    }

    /// <summary>
    /// This method forwards its single argument as the second parameter to RC.GetStr. Any text
    /// conversion of arg0 happens outside this class.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_DOWNLOAD_RUNNING_ON (
      [Core.Sys.NotNull] object  arg0
    )
    {
      return RC.GetStr ("XC_DOWNLOAD_RUNNING_ON", arg0);
    } /* XC_DOWNLOAD_RUNNING_ON */

    [Core.Sys.NotNull]
    public  static  string  XC_DT_ACT_ITEM
    {
      get
      {
        return RC.GetStr ("XC_DT_ACT_ITEM");
      } /* property */
    }

    /// <summary>
    /// XC_FIELDAPP_BASE_REG and XC_FIELDAPP_DB_CONNECT share a prefix but are unrelated at run
    /// time. Each is a plain getter that passes its own literal.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_FIELDAPP_BASE_REG
    {
      get
      {
        return RC.GetStr ("XC_FIELDAPP_BASE_REG");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_FIELDAPP_DB_CONNECT
    {
      get
      {
        return RC.GetStr ("XC_FIELDAPP_DB_CONNECT");
      } /* property */
    }

    /// <summary>
    /// This method has two arguments, forwarded as arg0 then arg1 after the key. A caller that
    /// passes only one cannot compile, because the signature has no optional parameters.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_FOOTNOTE_LARGE_DOWNLOAD_ITEM (
      [Core.Sys.NotNull] object  arg0,
      [Core.Sys.NotNull] object  arg1
    )
    {
      return RC.GetStr ("XC_FOOTNOTE_LARGE_DOWNLOAD_ITEM", arg0, arg1);
    } /* XC_FOOTNOTE_LARGE_DOWNLOAD_ITEM */

    /// <summary>
    /// The digits belong to the literal exactly as written, including the leading zero. The key
    /// requested is "XC_GSLD_COV_COLUMN_056", and no number is parsed or padded here.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_056
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_056");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_057
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_057");
      } /* property */
    }

    /// <summary>
    /// The XC_GSLD_COV_COLUMN properties are declared in ascending order of their numeric suffix.
    /// That order has no effect on behaviour, because each getter stands alone.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_145
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_145");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_146
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_146");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_147
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_147");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_149
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_149");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_157
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_157");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_158
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_158");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_185
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_185");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_186
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_186");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_187
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_187");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_188
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_188");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_192
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_192");
      } /* property */
    }

    /// <summary>
    /// Another column key. The numeric suffix is only text inside the literal, and this class
    /// offers no member that takes a column number and builds the key from it.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_204
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_204");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_205
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_205");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_240
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_240");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_247
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_247");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_248
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_248");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_251
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_251");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_252
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_252");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_274
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_274");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_278
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_278");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_279
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_279");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_280
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_280");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_284
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_284");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_285
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_285");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_286
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_286");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_287
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_287");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_288
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_288");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_289
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_289");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_290
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_290");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_291
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_291");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_292
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_292");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_293
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_293");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_294
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_294");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_296
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_296");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_297
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_297");
      } /* property */
    }

    /// <summary>
    /// Column keys in this range follow the same pattern: one getter, one literal and one RC.GetStr
    /// call per read, with no arguments passed.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_541
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_541");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_542
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_542");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_543
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_543");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_544
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_544");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_545
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_545");
      } /* property */
    }

    /// <summary>
    /// The last three column properties match the ones above. To add a column, add a property whose
    /// literal is the full key.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_609
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_609");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_610
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_610");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_COV_COLUMN_612
    {
      get
      {
        return RC.GetStr ("XC_GSLD_COV_COLUMN_612");
      } /* property */
    }

    /// <summary>
    /// XC_GSLD_ORIGIN_1 through XC_GSLD_ORIGIN_7 are seven separate properties. A caller that holds
    /// an origin number must choose the property itself, because nothing here maps an integer to
    /// one of them.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_ORIGIN_1
    {
      get
      {
        return RC.GetStr ("XC_GSLD_ORIGIN_1");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_ORIGIN_2
    {
      get
      {
        return RC.GetStr ("XC_GSLD_ORIGIN_2");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_ORIGIN_3
    {
      get
      {
        return RC.GetStr ("XC_GSLD_ORIGIN_3");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_ORIGIN_4
    {
      get
      {
        return RC.GetStr ("XC_GSLD_ORIGIN_4");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_ORIGIN_5
    {
      get
      {
        return RC.GetStr ("XC_GSLD_ORIGIN_5");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_ORIGIN_6
    {
      get
      {
        return RC.GetStr ("XC_GSLD_ORIGIN_6");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_ORIGIN_7
    {
      get
      {
        return RC.GetStr ("XC_GSLD_ORIGIN_7");
      } /* property */
    }

    /// <summary>
    /// XC_GSLD_REASON_1 through XC_GSLD_REASON_6 follow the same one-property-per-key layout as the
    /// origin group. The digit is fixed in each literal.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_REASON_1
    {
      get
      {
        return RC.GetStr ("XC_GSLD_REASON_1");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_REASON_2
    {
      get
      {
        return RC.GetStr ("XC_GSLD_REASON_2");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_REASON_3
    {
      get
      {
        return RC.GetStr ("XC_GSLD_REASON_3");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_REASON_4
    {
      get
      {
        return RC.GetStr ("XC_GSLD_REASON_4");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_REASON_5
    {
      get
      {
        return RC.GetStr ("XC_GSLD_REASON_5");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_REASON_6
    {
      get
      {
        return RC.GetStr ("XC_GSLD_REASON_6");
      } /* property */
    }

    /// <summary>
    /// The XC_GSLD_TYPE properties exist only for the suffixes 1, 3, 5 and 9 shown here. Each is an
    /// independent getter.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_TYPE_1
    {
      get
      {
        return RC.GetStr ("XC_GSLD_TYPE_1");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_TYPE_3
    {
      get
      {
        return RC.GetStr ("XC_GSLD_TYPE_3");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_TYPE_5
    {
      get
      {
        return RC.GetStr ("XC_GSLD_TYPE_5");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_GSLD_TYPE_9
    {
      get
      {
        return RC.GetStr ("XC_GSLD_TYPE_9");
      } /* property */
    }

    /// <summary>
    /// XC_HTM_FILTER and XC_HTML_FILTER request different keys, as do XC_TIF_FILTER and
    /// XC_TIFF_FILTER further down. Neither member falls back to its near-twin.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_HTM_FILTER
    {
      get
      {
        return RC.GetStr ("XC_HTM_FILTER");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_HTML_FILTER
    {
      get
      {
        return RC.GetStr ("XC_HTML_FILTER");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_INCOMPLETE_RULES
    {
      get
      {
        return RC.GetStr ("XC_INCOMPLETE_RULES");
      } /* property */
    }

    /// <summary>
    /// This property passes its key with no arguments. The result is returned without any change in
    /// this class.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_MULT_BRACKET
    {
      get
      {
        return RC.GetStr ("XC_MULT_BRACKET");
      } /* property */
    }

    /// <summary>
    /// The XC_NARR_SEC properties from here to XC_NARR_SEC_SUBROGATION each request one key.
    /// Callers that build a list of sections must read each property separately.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_ADJ_GENERAL
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_ADJ_GENERAL");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_COV
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_COV");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_COV_QUES
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_COV_QUES");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_FUTURE_ACT
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_FUTURE_ACT");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_INSUR_INTEREST
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_INSUR_INTEREST");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_INSURED
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_INSURED");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_ORIGIN
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_ORIGIN");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_RECOMMENDATIONS
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_RECOMMENDATIONS");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_RISK
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_RISK");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_SALVAGE
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_SALVAGE");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_NARR_SEC_SUBROGATION
    {
      get
      {
        return RC.GetStr ("XC_NARR_SEC_SUBROGATION");
      } /* property */
    }

    /// <summary>
    /// XC_NEW and XC_SAVE are short keys passed the same way as the longer ones. Length plays no
    /// part in how they are handled here.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_NEW
    {
      get
      {
        return RC.GetStr ("XC_NEW");
      } /* property */
    }

    /// <summary>
    /// XC_NO_PAGES here and XC_NO_PAGES_W_REPORT below are separate keys. The property form passes
    /// no arguments, and the method form passes one, so choosing one never yields the other's text.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_NO_PAGES
    {
      get
      {
        return RC.GetStr ("XC_NO_PAGES");
      } /* property */
    }

    /// <summary>
    /// This method forwards its one argument after the key "XC_NO_PAGES_W_REPORT". Trace:
    /// XC_NO_PAGES_W_REPORT(r) calls RC.GetStr("XC_NO_PAGES_W_REPORT", r).
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_NO_PAGES_W_REPORT (
      [Core.Sys.NotNull] object  arg0
    )
    {
      return RC.GetStr ("XC_NO_PAGES_W_REPORT", arg0);
    } /* XC_NO_PAGES_W_REPORT */

    [Core.Sys.NotNull]
    public  static  string  XC_NONE
    {
      get
      {
        return RC.GetStr ("XC_NONE");
      } /* property */
    }

    /// <summary>
    /// The full name is repeated verbatim in the literal below. The compiler does not compare the
    /// two, so a one-character slip between them would still compile and would change the key that
    /// is requested.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_ONE_OR_MORE_RULES_HAVE_NOT_BEEN_DEFINED_PERIOD_CONTINUING_WILL_REMOVE_THESE_RULES_PERIOD_DO_YOU_WANT_TO_CONTINUE_QUESTIONMARK
    {
      get
      {
        return RC.GetStr ("XC_ONE_OR_MORE_RULES_HAVE_NOT_BEEN_DEFINED_PERIOD_CONTINUING_WILL_REMOVE_THESE_RULES_PERIOD_DO_YOU_WANT_TO_CONTINUE_QUESTIONMARK");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_PDF_FILTER
    {
      get
      {
        return RC.GetStr ("XC_PDF_FILTER");
      } /* property */
    }

    /// <summary>
    /// This method takes one argument, forwarded in second place. The name itself has no
    /// placeholder marker, so only the signature shows that an argument is expected.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_PLEASE_RUN_THE_TIMER_THROUGH_APP (
      [Core.Sys.NotNull] object  arg0
    )
    {
      return RC.GetStr ("XC_PLEASE_RUN_THE_TIMER_THROUGH_APP", arg0);
    } /* XC_PLEASE_RUN_THE_TIMER_THROUGH_APP */

    /// <summary>
    /// The three XC_PRINT_PROG_BAR properties each request their own key. Reading them in any order
    /// is fine, because none of them depends on another having been read first.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_PRINT_PROG_BAR_ATTACH
    {
      get
      {
        return RC.GetStr ("XC_PRINT_PROG_BAR_ATTACH");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_PRINT_PROG_BAR_FORMAT
    {
      get
      {
        return RC.GetStr ("XC_PRINT_PROG_BAR_FORMAT");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_PRINT_PROG_BAR_POPULATE
    {
      get
      {
        return RC.GetStr ("XC_PRINT_PROG_BAR_POPULATE");
      } /* property */
    }

    /// <summary>
    /// This property is a plain getter with no arguments. The long key is passed in full.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_PROJ_SL_PROJECT_COMPANY_TYPE_CONFLICT_VAL
    {
      get
      {
        return RC.GetStr ("XC_PROJ_SL_PROJECT_COMPANY_TYPE_CONFLICT_VAL");
      } /* property */
    }

    /// <summary>
    /// This property passes its literal with no arguments, like the other parameterless members.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_RESET_XACTCONTENTS_LAYOUT
    {
      get
      {
        return RC.GetStr ("XC_RESET_XACTCONTENTS_LAYOUT");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_RTF_FILTER
    {
      get
      {
        return RC.GetStr ("XC_RTF_FILTER");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_SAVE
    {
      get
      {
        return RC.GetStr ("XC_SAVE");
      } /* property */
    }

    /// <summary>
    /// The XC_SEARCH properties each pass a fixed key. XC_SEARCH_NO_GENERAL_ITEMD_FOR is spelled
    /// the same way in its name and in its literal, so the literal must keep that exact spelling
    /// for the key to stay the same.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_SEARCH_BEGIN_A_SEARCH
    {
      get
      {
        return RC.GetStr ("XC_SEARCH_BEGIN_A_SEARCH");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_SEARCH_CLICK_SEARCH
    {
      get
      {
        return RC.GetStr ("XC_SEARCH_CLICK_SEARCH");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_SEARCH_NO_COMBINED_ITEMS_FOR
    {
      get
      {
        return RC.GetStr ("XC_SEARCH_NO_COMBINED_ITEMS_FOR");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_SEARCH_NO_GENERAL_ITEMD_FOR
    {
      get
      {
        return RC.GetStr ("XC_SEARCH_NO_GENERAL_ITEMD_FOR");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_SEARCH_NO_VENDOR_ITEMS_FOR
    {
      get
      {
        return RC.GetStr ("XC_SEARCH_NO_VENDOR_ITEMS_FOR");
      } /* property */
    }

    /// <summary>
    /// This property and XC_SELECTED_DATE_IS_RESTRICTED are independent getters. Neither takes
    /// arguments.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_SELECT_SINGLE_GROUP_TO_ADD
    {
      get
      {
        return RC.GetStr ("XC_SELECT_SINGLE_GROUP_TO_ADD");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_SELECTED_DATE_IS_RESTRICTED
    {
      get
      {
        return RC.GetStr ("XC_SELECTED_DATE_IS_RESTRICTED");
      } /* property */
    }

    /// <summary>
    /// This property passes its key on each read, with no caching in this class.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_SMART_OBJECT_NOT_FOUND
    {
      get
      {
        return RC.GetStr ("XC_SMART_OBJECT_NOT_FOUND");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_SYSTEM_SETTINGS
    {
      get
      {
        return RC.GetStr ("XC_SYSTEM_SETTINGS");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_TIF_FILTER
    {
      get
      {
        return RC.GetStr ("XC_TIF_FILTER");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_TIFF_FILTER
    {
      get
      {
        return RC.GetStr ("XC_TIFF_FILTER");
      } /* property */
    }

    /// <summary>
    /// This method forwards one argument. A numeric size passed as a long or an int is boxed into
    /// object, and this method applies no unit or formatting before handing it to RC.GetStr.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_TOTAL_DOWNLOAD_SIZE (
      [Core.Sys.NotNull] object  arg0
    )
    {
      return RC.GetStr ("XC_TOTAL_DOWNLOAD_SIZE", arg0);
    } /* XC_TOTAL_DOWNLOAD_SIZE */

    [Core.Sys.NotNull]
    public  static  string  XC_TXT_FILTER
    {
      get
      {
        return RC.GetStr ("XC_TXT_FILTER");
      } /* property */
    }

    /// <summary>
    /// From here to the end of the class, the XC_UI_ACT properties each pass one key and no
    /// arguments. XC_UI_ACT_ACT and XC_UI_ACT_ACTION are different literals.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_ACT
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_ACT");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_ACTION
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_ACTION");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_ADD_ACT
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_ADD_ACT");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_ADD_EXP_ITEM
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_ADD_EXP_ITEM");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_ADD_FAILURE
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_ADD_FAILURE");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_ADD_REQUIREMENT
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_ADD_REQUIREMENT");
      } /* property */
    }

    /// <summary>
    /// XC_UI_ACT_CHOOSE_ACTION_FIRST and XC_UI_ACT_CHOOSE_PROCESS_FIRST are parallel keys, each
    /// requested on its own.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_CHOOSE_ACTION_FIRST
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_CHOOSE_ACTION_FIRST");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_CHOOSE_PROCESS_FIRST
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_CHOOSE_PROCESS_FIRST");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_COMPLETE_DATE
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_COMPLETE_DATE");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_DESC
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_DESC");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_DUE_DATE
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_DUE_DATE");
      } /* property */
    }

    /// <summary>
    /// XC_UI_ACT_DUP_ACT and XC_UI_ACT_DUP_REC differ only in their last part. They are separate
    /// requests to RC.GetStr.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_DUP_ACT
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_DUP_ACT");
      } /* property */
    }

    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_DUP_REC
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_DUP_REC");
      } /* property */
    }

    /// <summary>
    /// This is the last member and follows the same getter pattern. To add a key, add a member
    /// whose literal matches its full key, and use a method with object parameters only if the
    /// caller must supply arguments.
    /// </summary>
    [Core.Sys.NotNull]
    public  static  string  XC_UI_ACT_EDIT_ACT
    {
      get
      {
        return RC.GetStr ("XC_UI_ACT_EDIT_ACT");
      } /* property */
    }
  }
} /* ns Ixrerio.Data.Res */
