/*
 * Provides read-only static string properties on the static class RS. Each property is named
 * RES_TOK_ followed by digits, and its getter passes that same name as a string literal to
 * RC.GetStr and returns the result. No field or cache is kept, so every read makes a fresh
 * RC.GetStr call, and no property depends on another or on call order. The properties are ordered
 * by comparing their names character by character rather than by numeric value, so shorter numbers
 * such as 813, 82 and 83 appear among the four-digit ones.
 */
namespace Core.Rpt.Res
{
   public static partial class RS
   {
       /// <summary>
       /// Every property here carries Core.Sys.NotNullAttribute, but the getter does no null check
       /// of its own and returns RC.GetStr's result unchanged, so whatever the attribute promises
       /// depends on RC.GetStr.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8123
       {
           // There is no backing field, so reading RES_TOK_8123 twice calls RC.GetStr twice and
           // returns whatever each call yields; any caching would have to come from RC.
           get {
               // The key is the property's own name written out as a literal, not taken with
               // nameof. Renaming the property therefore leaves the key unchanged unless the
               // literal is edited too, so the two must be kept identical by hand in every
               // property below.
               return RC.GetStr("RES_TOK_8123");
           }
       }
       
       /// <summary>
       /// RS is static, so callers read RS.RES_TOK_8124 directly and no instance of RS can be
       /// created; each property has only a getter, so none can be assigned.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8124
       {
           get {
               // There is no try or catch around the call, so any exception from RC.GetStr reaches
               // the caller of the property unchanged.
               return RC.GetStr("RES_TOK_8124");
           }
       }
       
       /// <summary>
       /// The properties differ only in the digits of their name and key. A new one copies this
       /// shape, with the property name and the literal set to the same text.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8125
       {
           get {
               // The string passed is exactly "RES_TOK_8125"; no formatting, prefixing or case
               // change is applied before the call.
               return RC.GetStr("RES_TOK_8125");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8126
       {
           get {
               return RC.GetStr("RES_TOK_8126");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8127
       {
           get {
               return RC.GetStr("RES_TOK_8127");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8128
       {
           get {
               return RC.GetStr("RES_TOK_8128");
           }
       }
       
       /// <summary>
       /// RES_TOK_8129 is followed by RES_TOK_813 rather than RES_TOK_8130, because the names are
       /// ordered as strings and not as numbers.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8129
       {
           get {
               return RC.GetStr("RES_TOK_8129");
           }
       }
       
       /// <summary>
       /// RES_TOK_813 sits between 8129 and 8130 because names are compared character by character.
       /// After the shared 81, a 3 is greater than a 2, so 813 follows 8129. 813 is also a prefix
       /// of 8130, and the shorter string sorts first.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_813
       {
           get {
               // The key here is the three-digit "RES_TOK_813", a different string from
               // "RES_TOK_8130" below even though one is a prefix of the other, so the two calls
               // pass distinct values to RC.GetStr.
               return RC.GetStr("RES_TOK_813");
           }
       }
       
       /// <summary>
       /// The run 8130 through 8137 continues the four-digit sequence after the three-digit 813
       /// that precedes it.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8130
       {
           get {
               // As in every getter here, the result of RC.GetStr is returned as is, with no
               // trimming, fallback or default substituted.
               return RC.GetStr("RES_TOK_8130");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8131
       {
           get {
               return RC.GetStr("RES_TOK_8131");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8132
       {
           get {
               return RC.GetStr("RES_TOK_8132");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8133
       {
           get {
               return RC.GetStr("RES_TOK_8133");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8134
       {
           get {
               return RC.GetStr("RES_TOK_8134");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8135
       {
           get {
               return RC.GetStr("RES_TOK_8135");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8136
       {
           get {
               return RC.GetStr("RES_TOK_8136");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8137
       {
           get {
               return RC.GetStr("RES_TOK_8137");
           }
       }
       
       /// <summary>
       /// RES_TOK_8139 is the last name starting with 813, so the next name in order starts with
       /// 814.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8139
       {
           get {
               return RC.GetStr("RES_TOK_8139");
           }
       }
       
       /// <summary>
       /// RES_TOK_814 follows 8139 because its third digit, 4, exceeds 3. It precedes 8140 because
       /// it is a prefix of that name.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_814
       {
           get {
               // The key "RES_TOK_814" is passed exactly as written, three digits only, matching
               // the property name above.
               return RC.GetStr("RES_TOK_814");
           }
       }
       
       /// <summary>
       /// RES_TOK_8140 starts the four-digit run that ends at 8149, before the three-digit 815
       /// appears.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8140
       {
           get {
               return RC.GetStr("RES_TOK_8140");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8141
       {
           get {
               return RC.GetStr("RES_TOK_8141");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8142
       {
           get {
               return RC.GetStr("RES_TOK_8142");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8143
       {
           get {
               return RC.GetStr("RES_TOK_8143");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8144
       {
           get {
               return RC.GetStr("RES_TOK_8144");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8145
       {
           get {
               return RC.GetStr("RES_TOK_8145");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8146
       {
           get {
               return RC.GetStr("RES_TOK_8146");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8147
       {
           get {
               return RC.GetStr("RES_TOK_8147");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8148
       {
           get {
               return RC.GetStr("RES_TOK_8148");
           }
       }
       
       /// <summary>
       /// RES_TOK_8149 is followed by RES_TOK_815, not RES_TOK_8150, for the same
       /// character-by-character reason as 8129 and 813.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8149
       {
           get {
               return RC.GetStr("RES_TOK_8149");
           }
       }
       
       /// <summary>
       /// RES_TOK_815 follows 8149 because 5 is greater than 4 in the third position, and precedes
       /// its extension 8150.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_815
       {
           get {
               // The literal matches the property name digit for digit; a mismatch here would
               // still compile, so only reading both names catches it.
               return RC.GetStr("RES_TOK_815");
           }
       }
       
       /// <summary>
       /// The four-digit run 8150 through 8159 resumes here.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8150
       {
           get {
               return RC.GetStr("RES_TOK_8150");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8151
       {
           get {
               return RC.GetStr("RES_TOK_8151");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8152
       {
           get {
               return RC.GetStr("RES_TOK_8152");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8153
       {
           get {
               return RC.GetStr("RES_TOK_8153");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8154
       {
           get {
               return RC.GetStr("RES_TOK_8154");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8155
       {
           get {
               return RC.GetStr("RES_TOK_8155");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8156
       {
           get {
               return RC.GetStr("RES_TOK_8156");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8157
       {
           get {
               return RC.GetStr("RES_TOK_8157");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8158
       {
           get {
               return RC.GetStr("RES_TOK_8158");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8159
       {
           get {
               return RC.GetStr("RES_TOK_8159");
           }
       }
       
       /// <summary>
       /// RES_TOK_816 follows 8159 and precedes 8160, repeating the pattern in which each
       /// three-digit name opens the block of four-digit names that extend it.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_816
       {
           get {
               // The key passes three digits, matching the three-digit property name directly
               // above.
               return RC.GetStr("RES_TOK_816");
           }
       }
       
       /// <summary>
       /// RES_TOK_8160 begins the block 8160 to 8169.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8160
       {
           get {
               return RC.GetStr("RES_TOK_8160");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8161
       {
           get {
               return RC.GetStr("RES_TOK_8161");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8162
       {
           get {
               return RC.GetStr("RES_TOK_8162");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8163
       {
           get {
               return RC.GetStr("RES_TOK_8163");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8164
       {
           get {
               return RC.GetStr("RES_TOK_8164");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8165
       {
           get {
               return RC.GetStr("RES_TOK_8165");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8166
       {
           get {
               return RC.GetStr("RES_TOK_8166");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8167
       {
           get {
               return RC.GetStr("RES_TOK_8167");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8168
       {
           get {
               return RC.GetStr("RES_TOK_8168");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8169
       {
           get {
               return RC.GetStr("RES_TOK_8169");
           }
       }
       
       /// <summary>
       /// RES_TOK_817 follows 8169 since 7 exceeds 6 in the third character, and sorts ahead of
       /// 8170 as its prefix.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_817
       {
           get {
               // The getter for the three-digit name calls RC.GetStr in the same way as the
               // four-digit ones, with no special handling for shorter keys.
               return RC.GetStr("RES_TOK_817");
           }
       }
       
       /// <summary>
       /// The block 8170 to 8179 follows its three-digit prefix 817.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8170
       {
           get {
               return RC.GetStr("RES_TOK_8170");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8171
       {
           get {
               return RC.GetStr("RES_TOK_8171");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8172
       {
           get {
               return RC.GetStr("RES_TOK_8172");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8173
       {
           get {
               return RC.GetStr("RES_TOK_8173");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8174
       {
           get {
               return RC.GetStr("RES_TOK_8174");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8175
       {
           get {
               return RC.GetStr("RES_TOK_8175");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8176
       {
           get {
               return RC.GetStr("RES_TOK_8176");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8177
       {
           get {
               return RC.GetStr("RES_TOK_8177");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8178
       {
           get {
               return RC.GetStr("RES_TOK_8178");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8179
       {
           get {
               return RC.GetStr("RES_TOK_8179");
           }
       }
       
       /// <summary>
       /// RES_TOK_818 follows 8179 and precedes 8180; the numbers in these names form no single
       /// numeric run in this order.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_818
       {
           get {
               // Each read again makes a fresh call with "RES_TOK_818"; nothing from earlier reads
               // is reused.
               return RC.GetStr("RES_TOK_818");
           }
       }
       
       /// <summary>
       /// The block 8180 to 8189 follows its three-digit prefix 818.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8180
       {
           get {
               return RC.GetStr("RES_TOK_8180");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8181
       {
           get {
               return RC.GetStr("RES_TOK_8181");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8182
       {
           get {
               return RC.GetStr("RES_TOK_8182");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8183
       {
           get {
               return RC.GetStr("RES_TOK_8183");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8184
       {
           get {
               return RC.GetStr("RES_TOK_8184");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8185
       {
           get {
               return RC.GetStr("RES_TOK_8185");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8186
       {
           get {
               return RC.GetStr("RES_TOK_8186");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8187
       {
           get {
               return RC.GetStr("RES_TOK_8187");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8188
       {
           get {
               return RC.GetStr("RES_TOK_8188");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8189
       {
           get {
               return RC.GetStr("RES_TOK_8189");
           }
       }
       
       /// <summary>
       /// RES_TOK_819 is the last three-digit name beginning with 81. It follows 8189 and precedes
       /// 8190.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_819
       {
           get {
               // The key "RES_TOK_819" is passed verbatim, like every other key in RS.
               return RC.GetStr("RES_TOK_819");
           }
       }
       
       /// <summary>
       /// The block 8190 to 8199 closes all names that begin with 81.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8190
       {
           get {
               return RC.GetStr("RES_TOK_8190");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8191
       {
           get {
               return RC.GetStr("RES_TOK_8191");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8192
       {
           get {
               return RC.GetStr("RES_TOK_8192");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8193
       {
           get {
               return RC.GetStr("RES_TOK_8193");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8194
       {
           get {
               return RC.GetStr("RES_TOK_8194");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8195
       {
           get {
               return RC.GetStr("RES_TOK_8195");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8196
       {
           get {
               return RC.GetStr("RES_TOK_8196");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8197
       {
           get {
               return RC.GetStr("RES_TOK_8197");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8198
       {
           get {
               return RC.GetStr("RES_TOK_8198");
           }
       }
       
       /// <summary>
       /// RES_TOK_8199 is the last name beginning with 81, so the two-digit RES_TOK_82 comes next.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8199
       {
           get {
               return RC.GetStr("RES_TOK_8199");
           }
       }
       
       /// <summary>
       /// RES_TOK_82 follows 8199 because its second digit, 2, is greater than 1. It comes before
       /// 820 and 8200 because it is a prefix of both, which gives the chain 82, 820, 8200.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_82
       {
           get {
               // This getter passes a two-digit key, "RES_TOK_82", which is shorter than every
               // other key around it; RC.GetStr receives it in the same way as the others.
               return RC.GetStr("RES_TOK_82");
           }
       }
       
       /// <summary>
       /// RES_TOK_820 sits between 82 and 8200; each is a prefix of the next, so shorter comes
       /// first.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_820
       {
           get {
               // The key "RES_TOK_820" differs from both "RES_TOK_82" and "RES_TOK_8200", so the
               // three neighbouring properties pass three distinct strings.
               return RC.GetStr("RES_TOK_820");
           }
       }
       
       /// <summary>
       /// The block 8200 to 8209 follows the three-digit 820.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8200
       {
           get {
               return RC.GetStr("RES_TOK_8200");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8201
       {
           get {
               return RC.GetStr("RES_TOK_8201");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8202
       {
           get {
               return RC.GetStr("RES_TOK_8202");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8203
       {
           get {
               return RC.GetStr("RES_TOK_8203");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8204
       {
           get {
               return RC.GetStr("RES_TOK_8204");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8205
       {
           get {
               return RC.GetStr("RES_TOK_8205");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8206
       {
           get {
               return RC.GetStr("RES_TOK_8206");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8207
       {
           get {
               return RC.GetStr("RES_TOK_8207");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8208
       {
           get {
               return RC.GetStr("RES_TOK_8208");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8209
       {
           get {
               return RC.GetStr("RES_TOK_8209");
           }
       }
       
       /// <summary>
       /// RES_TOK_821 follows 8209 because 1 exceeds 0 in the third character, and precedes 8210 as
       /// its prefix.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_821
       {
           get {
               // As throughout, renaming this property without changing the literal would leave it
               // passing "RES_TOK_821".
               return RC.GetStr("RES_TOK_821");
           }
       }
       
       /// <summary>
       /// The block 8210 to 8219 follows its prefix 821.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8210
       {
           get {
               return RC.GetStr("RES_TOK_8210");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8211
       {
           get {
               return RC.GetStr("RES_TOK_8211");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8212
       {
           get {
               return RC.GetStr("RES_TOK_8212");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8213
       {
           get {
               return RC.GetStr("RES_TOK_8213");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8214
       {
           get {
               return RC.GetStr("RES_TOK_8214");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8215
       {
           get {
               return RC.GetStr("RES_TOK_8215");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8216
       {
           get {
               return RC.GetStr("RES_TOK_8216");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8217
       {
           get {
               return RC.GetStr("RES_TOK_8217");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8218
       {
           get {
               return RC.GetStr("RES_TOK_8218");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8219
       {
           get {
               return RC.GetStr("RES_TOK_8219");
           }
       }
       
       /// <summary>
       /// RES_TOK_822 follows 8219 and precedes 8220, continuing the pattern used from 813 onward.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_822
       {
           get {
               return RC.GetStr("RES_TOK_822");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8220
       {
           get {
               return RC.GetStr("RES_TOK_8220");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8221
       {
           get {
               return RC.GetStr("RES_TOK_8221");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8222
       {
           get {
               return RC.GetStr("RES_TOK_8222");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8223
       {
           get {
               return RC.GetStr("RES_TOK_8223");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8224
       {
           get {
               return RC.GetStr("RES_TOK_8224");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8225
       {
           get {
               return RC.GetStr("RES_TOK_8225");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8226
       {
           get {
               return RC.GetStr("RES_TOK_8226");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8227
       {
           get {
               return RC.GetStr("RES_TOK_8227");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8228
       {
           get {
               return RC.GetStr("RES_TOK_8228");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8229
       {
           get {
               return RC.GetStr("RES_TOK_8229");
           }
       }
       
       /// <summary>
       /// RES_TOK_823 follows 8229 and precedes 8230.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_823
       {
           get {
               return RC.GetStr("RES_TOK_823");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8230
       {
           get {
               return RC.GetStr("RES_TOK_8230");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8231
       {
           get {
               return RC.GetStr("RES_TOK_8231");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8232
       {
           get {
               return RC.GetStr("RES_TOK_8232");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8233
       {
           get {
               return RC.GetStr("RES_TOK_8233");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8234
       {
           get {
               return RC.GetStr("RES_TOK_8234");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8235
       {
           get {
               return RC.GetStr("RES_TOK_8235");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8236
       {
           get {
               return RC.GetStr("RES_TOK_8236");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8237
       {
           get {
               return RC.GetStr("RES_TOK_8237");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8238
       {
           get {
               return RC.GetStr("RES_TOK_8238");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8239
       {
           get {
               return RC.GetStr("RES_TOK_8239");
           }
       }
       
       /// <summary>
       /// RES_TOK_824 follows 8239 and precedes 8240.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_824
       {
           get {
               return RC.GetStr("RES_TOK_824");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8240
       {
           get {
               return RC.GetStr("RES_TOK_8240");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8241
       {
           get {
               return RC.GetStr("RES_TOK_8241");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8242
       {
           get {
               return RC.GetStr("RES_TOK_8242");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8243
       {
           get {
               return RC.GetStr("RES_TOK_8243");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8244
       {
           get {
               return RC.GetStr("RES_TOK_8244");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8245
       {
           get {
               return RC.GetStr("RES_TOK_8245");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8246
       {
           get {
               return RC.GetStr("RES_TOK_8246");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8247
       {
           get {
               return RC.GetStr("RES_TOK_8247");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8248
       {
           get {
               return RC.GetStr("RES_TOK_8248");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8249
       {
           get {
               return RC.GetStr("RES_TOK_8249");
           }
       }
       
       /// <summary>
       /// RES_TOK_825 follows 8249 and precedes 8250.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_825
       {
           get {
               return RC.GetStr("RES_TOK_825");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8250
       {
           get {
               return RC.GetStr("RES_TOK_8250");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8251
       {
           get {
               return RC.GetStr("RES_TOK_8251");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8252
       {
           get {
               return RC.GetStr("RES_TOK_8252");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8253
       {
           get {
               return RC.GetStr("RES_TOK_8253");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8254
       {
           get {
               return RC.GetStr("RES_TOK_8254");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8255
       {
           get {
               return RC.GetStr("RES_TOK_8255");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8256
       {
           get {
               return RC.GetStr("RES_TOK_8256");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8257
       {
           get {
               return RC.GetStr("RES_TOK_8257");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8258
       {
           get {
               return RC.GetStr("RES_TOK_8258");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8259
       {
           get {
               return RC.GetStr("RES_TOK_8259");
           }
       }
       
       /// <summary>
       /// RES_TOK_826 follows 8259 and precedes 8260.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_826
       {
           get {
               return RC.GetStr("RES_TOK_826");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8260
       {
           get {
               return RC.GetStr("RES_TOK_8260");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8261
       {
           get {
               return RC.GetStr("RES_TOK_8261");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8262
       {
           get {
               return RC.GetStr("RES_TOK_8262");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8263
       {
           get {
               return RC.GetStr("RES_TOK_8263");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8264
       {
           get {
               return RC.GetStr("RES_TOK_8264");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8265
       {
           get {
               return RC.GetStr("RES_TOK_8265");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8266
       {
           get {
               return RC.GetStr("RES_TOK_8266");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8267
       {
           get {
               return RC.GetStr("RES_TOK_8267");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8268
       {
           get {
               return RC.GetStr("RES_TOK_8268");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8269
       {
           get {
               return RC.GetStr("RES_TOK_8269");
           }
       }
       
       /// <summary>
       /// RES_TOK_827 follows 8269 and precedes 8270.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_827
       {
           get {
               return RC.GetStr("RES_TOK_827");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8270
       {
           get {
               return RC.GetStr("RES_TOK_8270");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8271
       {
           get {
               return RC.GetStr("RES_TOK_8271");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8272
       {
           get {
               return RC.GetStr("RES_TOK_8272");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8273
       {
           get {
               return RC.GetStr("RES_TOK_8273");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8274
       {
           get {
               return RC.GetStr("RES_TOK_8274");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8275
       {
           get {
               return RC.GetStr("RES_TOK_8275");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8276
       {
           get {
               return RC.GetStr("RES_TOK_8276");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8277
       {
           get {
               return RC.GetStr("RES_TOK_8277");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8278
       {
           get {
               return RC.GetStr("RES_TOK_8278");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8279
       {
           get {
               return RC.GetStr("RES_TOK_8279");
           }
       }
       
       /// <summary>
       /// RES_TOK_828 follows 8279 and precedes 8280.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_828
       {
           get {
               return RC.GetStr("RES_TOK_828");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8280
       {
           get {
               return RC.GetStr("RES_TOK_8280");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8281
       {
           get {
               return RC.GetStr("RES_TOK_8281");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8282
       {
           get {
               return RC.GetStr("RES_TOK_8282");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8283
       {
           get {
               return RC.GetStr("RES_TOK_8283");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8284
       {
           get {
               return RC.GetStr("RES_TOK_8284");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8285
       {
           get {
               return RC.GetStr("RES_TOK_8285");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8286
       {
           get {
               return RC.GetStr("RES_TOK_8286");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8287
       {
           get {
               return RC.GetStr("RES_TOK_8287");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8288
       {
           get {
               return RC.GetStr("RES_TOK_8288");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8289
       {
           get {
               return RC.GetStr("RES_TOK_8289");
           }
       }
       
       /// <summary>
       /// RES_TOK_829 is the last three-digit name beginning with 82. It follows 8289 and precedes
       /// 8290.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_829
       {
           get {
               // The key "RES_TOK_829" is passed verbatim to RC.GetStr, and the result is returned
               // unchanged.
               return RC.GetStr("RES_TOK_829");
           }
       }
       
       /// <summary>
       /// The block 8290 to 8299 closes all names that begin with 82.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8290
       {
           get {
               return RC.GetStr("RES_TOK_8290");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8291
       {
           get {
               return RC.GetStr("RES_TOK_8291");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8292
       {
           get {
               return RC.GetStr("RES_TOK_8292");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8293
       {
           get {
               return RC.GetStr("RES_TOK_8293");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8294
       {
           get {
               return RC.GetStr("RES_TOK_8294");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8295
       {
           get {
               return RC.GetStr("RES_TOK_8295");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8296
       {
           get {
               return RC.GetStr("RES_TOK_8296");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8297
       {
           get {
               return RC.GetStr("RES_TOK_8297");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8298
       {
           get {
               return RC.GetStr("RES_TOK_8298");
           }
       }
       
       /// <summary>
       /// RES_TOK_8299 is the last name beginning with 82, so the two-digit RES_TOK_83 follows.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8299
       {
           get {
               return RC.GetStr("RES_TOK_8299");
           }
       }
       
       /// <summary>
       /// RES_TOK_83 follows 8299 because its second digit, 3, exceeds 2. It precedes 830 and 8300
       /// as their prefix, repeating the 82, 820, 8200 chain.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_83
       {
           get {
               // This is the second two-digit key in RS, passed as "RES_TOK_83" with no padding to
               // match the longer keys.
               return RC.GetStr("RES_TOK_83");
           }
       }
       
       /// <summary>
       /// RES_TOK_830 sits between 83 and 8300 by the prefix rule.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_830
       {
           get {
               // The key "RES_TOK_830" is distinct from "RES_TOK_83" and "RES_TOK_8300", so these
               // three properties reach RC.GetStr with different strings.
               return RC.GetStr("RES_TOK_830");
           }
       }
       
       /// <summary>
       /// The four-digit names 8300 to 8304 follow their prefix 830.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8300
       {
           get {
               return RC.GetStr("RES_TOK_8300");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8301
       {
           get {
               return RC.GetStr("RES_TOK_8301");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8302
       {
           get {
               return RC.GetStr("RES_TOK_8302");
           }
       }
       
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8303
       {
           get {
               return RC.GetStr("RES_TOK_8303");
           }
       }
       
       /// <summary>
       /// RES_TOK_8304 is the last property in RS. A new property whose name sorts after it by
       /// character-by-character comparison would go below it to keep the ordering used throughout.
       /// </summary>
       [Core.Sys.NotNullAttribute()]
       public static string RES_TOK_8304
       {
           get {
               // Like every getter above, this one reads and writes no shared state of its own, so
               // concurrent reads add no coordination beyond whatever RC.GetStr requires.
               return RC.GetStr("RES_TOK_8304");
           }
       }
   }
}
