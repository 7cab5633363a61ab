/*
 * Exposes a fixed set of named strings as static members of RS, each obtained by passing a literal
 * key, and for the methods their object arguments, to RC.GetStr and returning its result. Entries
 * with no values are read-only properties. Entries that take values are methods that pass arg0,
 * arg1 and arg2 after the key, in that order. No member stores, caches or checks anything itself,
 * so every read or call reaches RC.GetStr again. The key literal is what gets passed, so renaming
 * a member leaves its key untouched, and changing a key changes what is asked for.
 */
namespace Core.Data.Res
{
  public static partial class RS
  {
    /// <summary>
    /// One-argument form: the key comes first and arg0 goes right after it, so ERR_44016(x) becomes
    /// RC.GetStr("ERR_44016", x). The Core.Sys.NotNull markers are attributes only. This body adds
    /// no null check, and the argument is passed on as received.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44016([Core.Sys.NotNull] object arg0)
    {
      // The key literal matches the member name character for character, as it does for every
      // member here except the read-only estimate message further down.
      return RC.GetStr("ERR_44016", arg0);
    }

    /// <summary>
    /// Three-argument form: the order is fixed by position. ERR_44017(a, b, c) calls
    /// RC.GetStr("ERR_44017", a, b, c), so swapping arguments at a call site swaps what lands in
    /// each position.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44017([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2)
    {
      // The arguments are typed object, so a value-type argument is boxed at the call before it
      // reaches RC.GetStr.
      return RC.GetStr("ERR_44017", arg0, arg1, arg2);
    }

    [Core.Sys.NotNull]
    public static string ERR_44018([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("ERR_44018", arg0);
    }

    /// <summary>
    /// First of the parameterless entries. As a property with only a getter, it has no backing
    /// field, and each read of ERR_44019 runs the getter and calls RC.GetStr again.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44019
    {
      get
      {
        // Only the key is passed here; a property cannot take format values, so entries that need
        // them are written as methods instead.
        return RC.GetStr("ERR_44019");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44020
    {
      get
      {
        return RC.GetStr("ERR_44020");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44021
    {
      get
      {
        return RC.GetStr("ERR_44021");
      }
    }

    /// <summary>
    /// ERR_44022 and ERR_44023 have the same single-argument shape as ERR_44016 and differ only in
    /// the key they send.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44022([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("ERR_44022", arg0);
    }

    [Core.Sys.NotNull]
    public static string ERR_44023([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("ERR_44023", arg0);
    }

    /// <summary>
    /// Two-argument form: ERR_44024(a, b) calls RC.GetStr("ERR_44024", a, b), keeping a before b.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44024([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1)
    {
      return RC.GetStr("ERR_44024", arg0, arg1);
    }

    /// <summary>
    /// The key runs in numeric order here, but methods and properties are mixed, so the name alone
    /// does not show whether an entry takes arguments.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44025([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("ERR_44025", arg0);
    }

    [Core.Sys.NotNull]
    public static string ERR_44026
    {
      get
      {
        return RC.GetStr("ERR_44026");
      }
    }

    /// <summary>
    /// ERR_44027 is the last argument-taking entry in this run of numbered keys. From ERR_44100
    /// onward the numbered entries are properties, until ERR_44214.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44027([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("ERR_44027", arg0);
    }

    /// <summary>
    /// The numbered keys are not continuous. ERR_44100 follows ERR_44027, and later runs skip
    /// values such as 44144 and 44162. Each member passes exactly the key written in its body, so
    /// no key is computed from a neighbour.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44100
    {
      get
      {
        return RC.GetStr("ERR_44100");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44104
    {
      get
      {
        return RC.GetStr("ERR_44104");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44122
    {
      get
      {
        return RC.GetStr("ERR_44122");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44124
    {
      get
      {
        return RC.GetStr("ERR_44124");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44135
    {
      get
      {
        return RC.GetStr("ERR_44135");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44136
    {
      get
      {
        return RC.GetStr("ERR_44136");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44137
    {
      get
      {
        return RC.GetStr("ERR_44137");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44138
    {
      get
      {
        return RC.GetStr("ERR_44138");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44139
    {
      get
      {
        return RC.GetStr("ERR_44139");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44140
    {
      get
      {
        return RC.GetStr("ERR_44140");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44141
    {
      get
      {
        return RC.GetStr("ERR_44141");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44142
    {
      get
      {
        return RC.GetStr("ERR_44142");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44143
    {
      get
      {
        return RC.GetStr("ERR_44143");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44145
    {
      get
      {
        return RC.GetStr("ERR_44145");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44146
    {
      get
      {
        return RC.GetStr("ERR_44146");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44147
    {
      get
      {
        return RC.GetStr("ERR_44147");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44148
    {
      get
      {
        return RC.GetStr("ERR_44148");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44149
    {
      get
      {
        return RC.GetStr("ERR_44149");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44150
    {
      get
      {
        return RC.GetStr("ERR_44150");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44151
    {
      get
      {
        return RC.GetStr("ERR_44151");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44152
    {
      get
      {
        return RC.GetStr("ERR_44152");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44153
    {
      get
      {
        return RC.GetStr("ERR_44153");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44154
    {
      get
      {
        return RC.GetStr("ERR_44154");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44155
    {
      get
      {
        return RC.GetStr("ERR_44155");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44156
    {
      get
      {
        return RC.GetStr("ERR_44156");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44157
    {
      get
      {
        return RC.GetStr("ERR_44157");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44158
    {
      get
      {
        return RC.GetStr("ERR_44158");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44159
    {
      get
      {
        return RC.GetStr("ERR_44159");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44160
    {
      get
      {
        return RC.GetStr("ERR_44160");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44161
    {
      get
      {
        return RC.GetStr("ERR_44161");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44163
    {
      get
      {
        return RC.GetStr("ERR_44163");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44164
    {
      get
      {
        return RC.GetStr("ERR_44164");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44165
    {
      get
      {
        return RC.GetStr("ERR_44165");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44166
    {
      get
      {
        return RC.GetStr("ERR_44166");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44167
    {
      get
      {
        return RC.GetStr("ERR_44167");
      }
    }

    /// <summary>
    /// A plain getter like the others: the key ERR_44191 is the whole input to RC.GetStr.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44191
    {
      get
      {
        return RC.GetStr("ERR_44191");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44192
    {
      get
      {
        return RC.GetStr("ERR_44192");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44193
    {
      get
      {
        return RC.GetStr("ERR_44193");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44199
    {
      get
      {
        return RC.GetStr("ERR_44199");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44200
    {
      get
      {
        return RC.GetStr("ERR_44200");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44201
    {
      get
      {
        return RC.GetStr("ERR_44201");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44202
    {
      get
      {
        return RC.GetStr("ERR_44202");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44203
    {
      get
      {
        return RC.GetStr("ERR_44203");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44204
    {
      get
      {
        return RC.GetStr("ERR_44204");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44205
    {
      get
      {
        return RC.GetStr("ERR_44205");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44206
    {
      get
      {
        return RC.GetStr("ERR_44206");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44207
    {
      get
      {
        return RC.GetStr("ERR_44207");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44208
    {
      get
      {
        return RC.GetStr("ERR_44208");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44209
    {
      get
      {
        return RC.GetStr("ERR_44209");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44210
    {
      get
      {
        return RC.GetStr("ERR_44210");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44211
    {
      get
      {
        return RC.GetStr("ERR_44211");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44212
    {
      get
      {
        return RC.GetStr("ERR_44212");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44213
    {
      get
      {
        return RC.GetStr("ERR_44213");
      }
    }

    /// <summary>
    /// Single-argument method placed among property neighbours. A call site must supply arg0,
    /// because there is no parameterless overload for this key.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44214([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("ERR_44214", arg0);
    }

    /// <summary>
    /// Back to the property form right after ERR_44214. Removing or adding a parameter turns an
    /// entry between a property and a method, and that changes every caller's syntax.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44215
    {
      get
      {
        return RC.GetStr("ERR_44215");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44216
    {
      get
      {
        return RC.GetStr("ERR_44216");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44219
    {
      get
      {
        return RC.GetStr("ERR_44219");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44220
    {
      get
      {
        return RC.GetStr("ERR_44220");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44221
    {
      get
      {
        return RC.GetStr("ERR_44221");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44222
    {
      get
      {
        return RC.GetStr("ERR_44222");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44223
    {
      get
      {
        return RC.GetStr("ERR_44223");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44224
    {
      get
      {
        return RC.GetStr("ERR_44224");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44225
    {
      get
      {
        return RC.GetStr("ERR_44225");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44226
    {
      get
      {
        return RC.GetStr("ERR_44226");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44227
    {
      get
      {
        return RC.GetStr("ERR_44227");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44228
    {
      get
      {
        return RC.GetStr("ERR_44228");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44229
    {
      get
      {
        return RC.GetStr("ERR_44229");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44230
    {
      get
      {
        return RC.GetStr("ERR_44230");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44231
    {
      get
      {
        return RC.GetStr("ERR_44231");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44232
    {
      get
      {
        return RC.GetStr("ERR_44232");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44233
    {
      get
      {
        return RC.GetStr("ERR_44233");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44234
    {
      get
      {
        return RC.GetStr("ERR_44234");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44235
    {
      get
      {
        return RC.GetStr("ERR_44235");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44236
    {
      get
      {
        return RC.GetStr("ERR_44236");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44237
    {
      get
      {
        return RC.GetStr("ERR_44237");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44238
    {
      get
      {
        return RC.GetStr("ERR_44238");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44239
    {
      get
      {
        return RC.GetStr("ERR_44239");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44240
    {
      get
      {
        return RC.GetStr("ERR_44240");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44241
    {
      get
      {
        return RC.GetStr("ERR_44241");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44242
    {
      get
      {
        return RC.GetStr("ERR_44242");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44243
    {
      get
      {
        return RC.GetStr("ERR_44243");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44244
    {
      get
      {
        return RC.GetStr("ERR_44244");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44245
    {
      get
      {
        return RC.GetStr("ERR_44245");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44246
    {
      get
      {
        return RC.GetStr("ERR_44246");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44247
    {
      get
      {
        return RC.GetStr("ERR_44247");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44249
    {
      get
      {
        return RC.GetStr("ERR_44249");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44250
    {
      get
      {
        return RC.GetStr("ERR_44250");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44251
    {
      get
      {
        return RC.GetStr("ERR_44251");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44252
    {
      get
      {
        return RC.GetStr("ERR_44252");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44253
    {
      get
      {
        return RC.GetStr("ERR_44253");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44254
    {
      get
      {
        return RC.GetStr("ERR_44254");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44255
    {
      get
      {
        return RC.GetStr("ERR_44255");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44256
    {
      get
      {
        return RC.GetStr("ERR_44256");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44257
    {
      get
      {
        return RC.GetStr("ERR_44257");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44258
    {
      get
      {
        return RC.GetStr("ERR_44258");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44260
    {
      get
      {
        return RC.GetStr("ERR_44260");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44261
    {
      get
      {
        return RC.GetStr("ERR_44261");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44262
    {
      get
      {
        return RC.GetStr("ERR_44262");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44263
    {
      get
      {
        return RC.GetStr("ERR_44263");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44270
    {
      get
      {
        return RC.GetStr("ERR_44270");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44271
    {
      get
      {
        return RC.GetStr("ERR_44271");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44272
    {
      get
      {
        return RC.GetStr("ERR_44272");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44273
    {
      get
      {
        return RC.GetStr("ERR_44273");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44274
    {
      get
      {
        return RC.GetStr("ERR_44274");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44275
    {
      get
      {
        return RC.GetStr("ERR_44275");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44276
    {
      get
      {
        return RC.GetStr("ERR_44276");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44277
    {
      get
      {
        return RC.GetStr("ERR_44277");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44278
    {
      get
      {
        return RC.GetStr("ERR_44278");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44279
    {
      get
      {
        return RC.GetStr("ERR_44279");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44280
    {
      get
      {
        return RC.GetStr("ERR_44280");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44281
    {
      get
      {
        return RC.GetStr("ERR_44281");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44282
    {
      get
      {
        return RC.GetStr("ERR_44282");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44283
    {
      get
      {
        return RC.GetStr("ERR_44283");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44284
    {
      get
      {
        return RC.GetStr("ERR_44284");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44285
    {
      get
      {
        return RC.GetStr("ERR_44285");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44286
    {
      get
      {
        return RC.GetStr("ERR_44286");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44287
    {
      get
      {
        return RC.GetStr("ERR_44287");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44288
    {
      get
      {
        return RC.GetStr("ERR_44288");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44289
    {
      get
      {
        return RC.GetStr("ERR_44289");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44290
    {
      get
      {
        return RC.GetStr("ERR_44290");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44291
    {
      get
      {
        return RC.GetStr("ERR_44291");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44292
    {
      get
      {
        return RC.GetStr("ERR_44292");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44293
    {
      get
      {
        return RC.GetStr("ERR_44293");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44294
    {
      get
      {
        return RC.GetStr("ERR_44294");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44295
    {
      get
      {
        return RC.GetStr("ERR_44295");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44296
    {
      get
      {
        return RC.GetStr("ERR_44296");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44297
    {
      get
      {
        return RC.GetStr("ERR_44297");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44298
    {
      get
      {
        return RC.GetStr("ERR_44298");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44299
    {
      get
      {
        return RC.GetStr("ERR_44299");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44300
    {
      get
      {
        return RC.GetStr("ERR_44300");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44301
    {
      get
      {
        return RC.GetStr("ERR_44301");
      }
    }

    /// <summary>
    /// The ERR_444xx entries follow the same getter shape; each read passes only its own key.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERR_44400
    {
      get
      {
        return RC.GetStr("ERR_44400");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44401
    {
      get
      {
        return RC.GetStr("ERR_44401");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44402
    {
      get
      {
        return RC.GetStr("ERR_44402");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44403
    {
      get
      {
        return RC.GetStr("ERR_44403");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44404
    {
      get
      {
        return RC.GetStr("ERR_44404");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44405
    {
      get
      {
        return RC.GetStr("ERR_44405");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44420
    {
      get
      {
        return RC.GetStr("ERR_44420");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44421
    {
      get
      {
        return RC.GetStr("ERR_44421");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44422
    {
      get
      {
        return RC.GetStr("ERR_44422");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44430
    {
      get
      {
        return RC.GetStr("ERR_44430");
      }
    }

    [Core.Sys.NotNull]
    public static string ERR_44431
    {
      get
      {
        return RC.GetStr("ERR_44431");
      }
    }

    /// <summary>
    /// The key is the bare word ERROR. It is distinct from ERROR_LOG and the other ERROR_ keys
    /// below, which are separate literals and do not share a prefix lookup in this code.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERROR
    {
      get
      {
        return RC.GetStr("ERROR");
      }
    }

    [Core.Sys.NotNull]
    public static string ERROR_COMMUNICATING_WITH_VELMERO
    {
      get
      {
        return RC.GetStr("ERROR_COMMUNICATING_WITH_VELMERO");
      }
    }

    [Core.Sys.NotNull]
    public static string ERROR_COMPILING_EXPRESSION
    {
      get
      {
        return RC.GetStr("ERROR_COMPILING_EXPRESSION");
      }
    }

    /// <summary>
    /// Same stem as ERROR_COMPILING_EXPRESSION above but a different key literal with the
    /// ONE_PARAMETER suffix. The property and the method therefore ask RC.GetStr for different
    /// keys.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERROR_COMPILING_EXPRESSION_ONE_PARAMETER([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("ERROR_COMPILING_EXPRESSION_ONE_PARAMETER", arg0);
    }

    /// <summary>
    /// Two arguments passed in order after the key: ERROR_INCONSISTENT_FILENAMES(a, b) calls
    /// RC.GetStr("ERROR_INCONSISTENT_FILENAMES", a, b).
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERROR_INCONSISTENT_FILENAMES([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1)
    {
      return RC.GetStr("ERROR_INCONSISTENT_FILENAMES", arg0, arg1);
    }

    [Core.Sys.NotNull]
    public static string ERROR_LOADING_IMAGE_FILE
    {
      get
      {
        return RC.GetStr("ERROR_LOADING_IMAGE_FILE");
      }
    }

    [Core.Sys.NotNull]
    public static string ERROR_LOG
    {
      get
      {
        return RC.GetStr("ERROR_LOG");
      }
    }

    /// <summary>
    /// One argument, forwarded as received after the key.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERROR_TRYING_TO_LOCATE_DATA([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("ERROR_TRYING_TO_LOCATE_DATA", arg0);
    }

    /// <summary>
    /// One argument, forwarded as received after the key.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ERROR_WRITING_TO_REGISTRY([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("ERROR_WRITING_TO_REGISTRY", arg0);
    }

    /// <summary>
    /// Both the identifier and the key contain the non-ASCII letter Ñ. The key has to stay
    /// byte-for-byte the same, so replacing Ñ with N in the literal would send a different key.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ESPAÑOL
    {
      get
      {
        return RC.GetStr("ESPAÑOL");
      }
    }

    [Core.Sys.NotNull]
    public static string ESSEX
    {
      get
      {
        return RC.GetStr("ESSEX");
      }
    }

    /// <summary>
    /// The member name uses READ_ONLY because a C# identifier cannot contain a hyphen.
    /// </summary>
    [Core.Sys.NotNull]
    public static string ESTIMATE_IS_LOCKED_BY_USER_WOULD_YOU_LIKE_TO_OPEN_IT_IN_READ_ONLY_MODE_QUESTIONMARK([Core.Sys.NotNull] object arg0)
    {
      // The key literal is the one place where member name and key differ: it has READ-ONLY with a
      // hyphen. Rebuilding this key from the member name would produce READ_ONLY, which is a
      // different key.
      return RC.GetStr("ESTIMATE_IS_LOCKED_BY_USER_WOULD_YOU_LIKE_TO_OPEN_IT_IN_READ-ONLY_MODE_QUESTIONMARK", arg0);
    }

    [Core.Sys.NotNull]
    public static string EXCEL_MENU
    {
      get
      {
        return RC.GetStr("EXCEL_MENU");
      }
    }

    [Core.Sys.NotNull]
    public static string EXCEL_NOT_FOUND
    {
      get
      {
        return RC.GetStr("EXCEL_NOT_FOUND");
      }
    }

    [Core.Sys.NotNull]
    public static string EXISTING_REGISTRATION
    {
      get
      {
        return RC.GetStr("EXISTING_REGISTRATION");
      }
    }

    [Core.Sys.NotNull]
    public static string EXISTING_REGISTRATION_OPTION
    {
      get
      {
        return RC.GetStr("EXISTING_REGISTRATION_OPTION");
      }
    }

    [Core.Sys.NotNull]
    public static string EXIT
    {
      get
      {
        return RC.GetStr("EXIT");
      }
    }

    /// <summary>
    /// Two-argument method: EXP_PROFILE(a, b) calls RC.GetStr("EXP_PROFILE", a, b), keeping that
    /// order.
    /// </summary>
    [Core.Sys.NotNull]
    public static string EXP_PROFILE([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1)
    {
      return RC.GetStr("EXP_PROFILE", arg0, arg1);
    }

    [Core.Sys.NotNull]
    public static string EXPAND_UI
    {
      get
      {
        return RC.GetStr("EXPAND_UI");
      }
    }

    [Core.Sys.NotNull]
    public static string EXPIRATION_DATE_LOCKED
    {
      get
      {
        return RC.GetStr("EXPIRATION_DATE_LOCKED");
      }
    }

    [Core.Sys.NotNull]
    public static string EXPIRATION_DATE_NOT_UPDATED
    {
      get
      {
        return RC.GetStr("EXPIRATION_DATE_NOT_UPDATED");
      }
    }

    /// <summary>
    /// The single argument goes after the key. Any formatting of the value arg0 carries happens
    /// past this point, not here.
    /// </summary>
    [Core.Sys.NotNull]
    public static string EXPIRATION_DATE_UPDATED_TO([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("EXPIRATION_DATE_UPDATED_TO", arg0);
    }

    [Core.Sys.NotNull]
    public static string EXPORT
    {
      get
      {
        return RC.GetStr("EXPORT");
      }
    }

    [Core.Sys.NotNull]
    public static string EXPORT_BUTTON
    {
      get
      {
        return RC.GetStr("EXPORT_BUTTON");
      }
    }

    /// <summary>
    /// Two arguments in fixed order. EXPORT_FAILED_REASON(a, b) calls
    /// RC.GetStr("EXPORT_FAILED_REASON", a, b).
    /// </summary>
    [Core.Sys.NotNull]
    public static string EXPORT_FAILED_REASON([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1)
    {
      return RC.GetStr("EXPORT_FAILED_REASON", arg0, arg1);
    }

    [Core.Sys.NotNull]
    public static string EXPORT_USERS
    {
      get
      {
        return RC.GetStr("EXPORT_USERS");
      }
    }

    [Core.Sys.NotNull]
    public static string EXPORTING_TABLES
    {
      get
      {
        return RC.GetStr("EXPORTING_TABLES");
      }
    }

    /// <summary>
    /// The underscore inside F_ORMAT appears in both the identifier and the key, so the key sent is
    /// exactly F_ORMAT.
    /// </summary>
    [Core.Sys.NotNull]
    public static string F_ORMAT
    {
      get
      {
        return RC.GetStr("F_ORMAT");
      }
    }

    [Core.Sys.NotNull]
    public static string FACE_VARIABLE_PREFIX
    {
      get
      {
        return RC.GetStr("FACE_VARIABLE_PREFIX");
      }
    }

    [Core.Sys.NotNull]
    public static string FAILED_SMALL_UPDATE_DETECTED
    {
      get
      {
        return RC.GetStr("FAILED_SMALL_UPDATE_DETECTED");
      }
    }

    [Core.Sys.NotNull]
    public static string FAILED_TO_GET_USER
    {
      get
      {
        return RC.GetStr("FAILED_TO_GET_USER");
      }
    }

    [Core.Sys.NotNull]
    public static string FAILED_TO_SAVE
    {
      get
      {
        return RC.GetStr("FAILED_TO_SAVE");
      }
    }

    [Core.Sys.NotNull]
    public static string FAILURES
    {
      get
      {
        return RC.GetStr("FAILURES");
      }
    }

    [Core.Sys.NotNull]
    public static string FAX_NUM_LBL
    {
      get
      {
        return RC.GetStr("FAX_NUM_LBL");
      }
    }

    [Core.Sys.NotNull]
    public static string FAX_NUMBER_COLON
    {
      get
      {
        return RC.GetStr("FAX_NUMBER_COLON");
      }
    }

    [Core.Sys.NotNull]
    public static string FERMANAGH
    {
      get
      {
        return RC.GetStr("FERMANAGH");
      }
    }

    /// <summary>
    /// The same applies to FI_ND_WHAT: identifier and key carry identical underscores, and the
    /// literal is sent as written.
    /// </summary>
    [Core.Sys.NotNull]
    public static string FI_ND_WHAT
    {
      get
      {
        return RC.GetStr("FI_ND_WHAT");
      }
    }

    /// <summary>
    /// One-argument method; the value passed as arg0 is forwarded unchanged after the key
    /// FIELD_CANNOT_BE_EMPTY.
    /// </summary>
    [Core.Sys.NotNull]
    public static string FIELD_CANNOT_BE_EMPTY([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("FIELD_CANNOT_BE_EMPTY", arg0);
    }

    [Core.Sys.NotNull]
    public static string FIFE
    {
      get
      {
        return RC.GetStr("FIFE");
      }
    }

    [Core.Sys.NotNull]
    public static string FILE
    {
      get
      {
        return RC.GetStr("FILE");
      }
    }

    [Core.Sys.NotNull]
    public static string FILE_ALREADY_EXISTS
    {
      get
      {
        return RC.GetStr("FILE_ALREADY_EXISTS");
      }
    }

    /// <summary>
    /// FILE_DOES_NOT_EXIST is a property sending one key. FILE_DOESNT_EXIST below is a method
    /// sending a different key with one argument, so the two are not interchangeable.
    /// </summary>
    [Core.Sys.NotNull]
    public static string FILE_DOES_NOT_EXIST
    {
      get
      {
        return RC.GetStr("FILE_DOES_NOT_EXIST");
      }
    }

    /// <summary>
    /// One argument after the key FILE_DOESNT_EXIST. The property with the similar name above does
    /// not accept it.
    /// </summary>
    [Core.Sys.NotNull]
    public static string FILE_DOESNT_EXIST([Core.Sys.NotNull] object arg0)
    {
      return RC.GetStr("FILE_DOESNT_EXIST", arg0);
    }

    /// <summary>
    /// Last entry: two arguments forwarded in order. FILE_FAILED_TO_IMPORT_REASON(a, b) calls
    /// RC.GetStr("FILE_FAILED_TO_IMPORT_REASON", a, b).
    /// </summary>
    [Core.Sys.NotNull]
    public static string FILE_FAILED_TO_IMPORT_REASON([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1)
    {
      return RC.GetStr("FILE_FAILED_TO_IMPORT_REASON", arg0, arg1);
    }
  }
}
