/*
 * Exposes a run of read-only static string properties, plus one two-argument method, on the static
 * partial class RS; each member passes a string literal equal to its own name as the key to
 * RC.GetStr and returns the result unchanged. None of these members stores anything in RS, so
 * every read makes a new RC.GetStr call, and two reads of the same property are two separate
 * calls. The members share no state with one another and need no call order. They are listed in
 * ordinal string order of their names, not in numeric order, which is why shorter names such as
 * RES_TOK_1514 sit among the five-digit ones. Because RS is declared partial, a name added here
 * must not repeat a member declared in any other declaration of RS, or the class will not compile.
 */
using System;
using System.Runtime.CompilerServices;

using Core.Sys;

namespace Core.Rpt.Res {

  public static partial class RS {
    #region Localized String Properties
    /// <summary>
    /// Every property below follows this same pattern: the getter's only statement passes the
    /// property's own name, as a string literal, to RC.GetStr. The [NotNull] marker is only an
    /// annotation, and the getter does no null check of its own, so the promise depends entirely on
    /// what RC.GetStr returns. The key is written as a plain literal rather than with nameof, so
    /// renaming the property leaves the key unchanged, and the two must be kept in step by hand.
    /// </summary>
    [NotNull]
    public static string RES_TOK_15135 {
      // There is no backing field, so this is evaluated on every access. A caller that needs the
      // same text many times, for example inside a loop, makes one RC.GetStr call per read unless
      // it keeps the result in a local.
      get { return RC.GetStr("RES_TOK_15135"); }
    }
    [NotNull]
    public static string RES_TOK_15136 {
      get { return RC.GetStr("RES_TOK_15136"); }
    }
    [NotNull]
    public static string RES_TOK_15137 {
      get { return RC.GetStr("RES_TOK_15137"); }
    }
    [NotNull]
    public static string RES_TOK_15138 {
      get { return RC.GetStr("RES_TOK_15138"); }
    }
    [NotNull]
    public static string RES_TOK_15139 {
      get { return RC.GetStr("RES_TOK_15139"); }
    }
    /// <summary>
    /// RES_TOK_1514 comes after RES_TOK_15139 because names are compared character by character: at
    /// the fourth digit, '3' sorts before '4'. It then comes before RES_TOK_15140 because it is a
    /// prefix of that name, and a shorter prefix sorts first.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1514 {
      get { return RC.GetStr("RES_TOK_1514"); }
    }
    [NotNull]
    public static string RES_TOK_15140 {
      get { return RC.GetStr("RES_TOK_15140"); }
    }
    [NotNull]
    public static string RES_TOK_15141 {
      get { return RC.GetStr("RES_TOK_15141"); }
    }
    [NotNull]
    public static string RES_TOK_15142 {
      get { return RC.GetStr("RES_TOK_15142"); }
    }
    [NotNull]
    public static string RES_TOK_15143 {
      get { return RC.GetStr("RES_TOK_15143"); }
    }
    [NotNull]
    public static string RES_TOK_15144 {
      get { return RC.GetStr("RES_TOK_15144"); }
    }
    [NotNull]
    public static string RES_TOK_15145 {
      get { return RC.GetStr("RES_TOK_15145"); }
    }
    [NotNull]
    public static string RES_TOK_15146 {
      get { return RC.GetStr("RES_TOK_15146"); }
    }
    [NotNull]
    public static string RES_TOK_15147 {
      get { return RC.GetStr("RES_TOK_15147"); }
    }
    [NotNull]
    public static string RES_TOK_15148 {
      get { return RC.GetStr("RES_TOK_15148"); }
    }
    [NotNull]
    public static string RES_TOK_15149 {
      get { return RC.GetStr("RES_TOK_15149"); }
    }
    /// <summary>
    /// The same rule opens the next block: RES_TOK_15149 sorts before RES_TOK_1515 ('4' before '5'
    /// at the fourth digit), and RES_TOK_1515 sorts before RES_TOK_15150, whose name it prefixes.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1515 {
      get { return RC.GetStr("RES_TOK_1515"); }
    }
    [NotNull]
    public static string RES_TOK_15150 {
      get { return RC.GetStr("RES_TOK_15150"); }
    }
    [NotNull]
    public static string RES_TOK_15151 {
      get { return RC.GetStr("RES_TOK_15151"); }
    }
    [NotNull]
    public static string RES_TOK_15152 {
      get { return RC.GetStr("RES_TOK_15152"); }
    }
    [NotNull]
    public static string RES_TOK_15153 {
      get { return RC.GetStr("RES_TOK_15153"); }
    }
    [NotNull]
    public static string RES_TOK_15154 {
      get { return RC.GetStr("RES_TOK_15154"); }
    }
    [NotNull]
    public static string RES_TOK_15155 {
      get { return RC.GetStr("RES_TOK_15155"); }
    }
    [NotNull]
    public static string RES_TOK_15156 {
      get { return RC.GetStr("RES_TOK_15156"); }
    }
    [NotNull]
    public static string RES_TOK_15157 {
      get { return RC.GetStr("RES_TOK_15157"); }
    }
    [NotNull]
    public static string RES_TOK_15158 {
      get { return RC.GetStr("RES_TOK_15158"); }
    }
    [NotNull]
    public static string RES_TOK_15159 {
      get { return RC.GetStr("RES_TOK_15159"); }
    }
    /// <summary>
    /// RES_TOK_1516 heads the 1516x block in the same way. A new key such as a five-digit 1516x
    /// name belongs after this line and in digit order among 15160 to 15169, not at the end of the
    /// region.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1516 {
      get { return RC.GetStr("RES_TOK_1516"); }
    }
    [NotNull]
    public static string RES_TOK_15160 {
      get { return RC.GetStr("RES_TOK_15160"); }
    }
    [NotNull]
    public static string RES_TOK_15161 {
      get { return RC.GetStr("RES_TOK_15161"); }
    }
    [NotNull]
    public static string RES_TOK_15162 {
      get { return RC.GetStr("RES_TOK_15162"); }
    }
    [NotNull]
    public static string RES_TOK_15163 {
      get { return RC.GetStr("RES_TOK_15163"); }
    }
    [NotNull]
    public static string RES_TOK_15164 {
      get { return RC.GetStr("RES_TOK_15164"); }
    }
    [NotNull]
    public static string RES_TOK_15165 {
      get { return RC.GetStr("RES_TOK_15165"); }
    }
    [NotNull]
    public static string RES_TOK_15166 {
      get { return RC.GetStr("RES_TOK_15166"); }
    }
    [NotNull]
    public static string RES_TOK_15167 {
      get { return RC.GetStr("RES_TOK_15167"); }
    }
    [NotNull]
    public static string RES_TOK_15168 {
      get { return RC.GetStr("RES_TOK_15168"); }
    }
    [NotNull]
    public static string RES_TOK_15169 {
      get { return RC.GetStr("RES_TOK_15169"); }
    }
    /// <summary>
    /// RES_TOK_1517 follows RES_TOK_15169 and precedes RES_TOK_15170, for the same
    /// character-by-character reason as the earlier four-digit names.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1517 {
      get { return RC.GetStr("RES_TOK_1517"); }
    }
    [NotNull]
    public static string RES_TOK_15170 {
      get { return RC.GetStr("RES_TOK_15170"); }
    }
    [NotNull]
    public static string RES_TOK_15171 {
      get { return RC.GetStr("RES_TOK_15171"); }
    }
    [NotNull]
    public static string RES_TOK_15172 {
      get { return RC.GetStr("RES_TOK_15172"); }
    }
    [NotNull]
    public static string RES_TOK_15173 {
      get { return RC.GetStr("RES_TOK_15173"); }
    }
    [NotNull]
    public static string RES_TOK_15174 {
      get { return RC.GetStr("RES_TOK_15174"); }
    }
    [NotNull]
    public static string RES_TOK_15175 {
      get { return RC.GetStr("RES_TOK_15175"); }
    }
    [NotNull]
    public static string RES_TOK_15176 {
      get { return RC.GetStr("RES_TOK_15176"); }
    }
    [NotNull]
    public static string RES_TOK_15177 {
      get { return RC.GetStr("RES_TOK_15177"); }
    }
    [NotNull]
    public static string RES_TOK_15178 {
      get { return RC.GetStr("RES_TOK_15178"); }
    }
    [NotNull]
    public static string RES_TOK_15179 {
      get { return RC.GetStr("RES_TOK_15179"); }
    }
    /// <summary>
    /// RES_TOK_1518 splits the 1517x and 1518x blocks. The rule for where a name goes depends only
    /// on its characters, never on the numeric value they spell.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1518 {
      get { return RC.GetStr("RES_TOK_1518"); }
    }
    [NotNull]
    public static string RES_TOK_15180 {
      get { return RC.GetStr("RES_TOK_15180"); }
    }
    [NotNull]
    public static string RES_TOK_15181 {
      get { return RC.GetStr("RES_TOK_15181"); }
    }
    [NotNull]
    public static string RES_TOK_15182 {
      get { return RC.GetStr("RES_TOK_15182"); }
    }
    [NotNull]
    public static string RES_TOK_15183 {
      get { return RC.GetStr("RES_TOK_15183"); }
    }
    [NotNull]
    public static string RES_TOK_15184 {
      get { return RC.GetStr("RES_TOK_15184"); }
    }
    [NotNull]
    public static string RES_TOK_15185 {
      get { return RC.GetStr("RES_TOK_15185"); }
    }
    [NotNull]
    public static string RES_TOK_15186 {
      get { return RC.GetStr("RES_TOK_15186"); }
    }
    [NotNull]
    public static string RES_TOK_15187 {
      get { return RC.GetStr("RES_TOK_15187"); }
    }
    [NotNull]
    public static string RES_TOK_15188 {
      get { return RC.GetStr("RES_TOK_15188"); }
    }
    [NotNull]
    public static string RES_TOK_15189 {
      get { return RC.GetStr("RES_TOK_15189"); }
    }
    /// <summary>
    /// RES_TOK_1519 follows RES_TOK_15189 and precedes RES_TOK_15190. This last four-digit head
    /// before the three-digit RES_TOK_152 also closes out the 151 names.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1519 {
      get { return RC.GetStr("RES_TOK_1519"); }
    }
    [NotNull]
    public static string RES_TOK_15190 {
      get { return RC.GetStr("RES_TOK_15190"); }
    }
    [NotNull]
    public static string RES_TOK_15191 {
      get { return RC.GetStr("RES_TOK_15191"); }
    }
    [NotNull]
    public static string RES_TOK_15192 {
      get { return RC.GetStr("RES_TOK_15192"); }
    }
    [NotNull]
    public static string RES_TOK_15193 {
      get { return RC.GetStr("RES_TOK_15193"); }
    }
    [NotNull]
    public static string RES_TOK_15194 {
      get { return RC.GetStr("RES_TOK_15194"); }
    }
    [NotNull]
    public static string RES_TOK_15195 {
      get { return RC.GetStr("RES_TOK_15195"); }
    }
    [NotNull]
    public static string RES_TOK_15196 {
      get { return RC.GetStr("RES_TOK_15196"); }
    }
    [NotNull]
    public static string RES_TOK_15197 {
      get { return RC.GetStr("RES_TOK_15197"); }
    }
    [NotNull]
    public static string RES_TOK_15198 {
      get { return RC.GetStr("RES_TOK_15198"); }
    }
    [NotNull]
    public static string RES_TOK_15199 {
      get { return RC.GetStr("RES_TOK_15199"); }
    }
    /// <summary>
    /// RES_TOK_152 follows RES_TOK_15199 because the two names first differ at the third digit,
    /// where '1' sorts before '2'. It precedes RES_TOK_1520 because 152 is a prefix of 1520.
    /// </summary>
    [NotNull]
    public static string RES_TOK_152 {
      get { return RC.GetStr("RES_TOK_152"); }
    }
    /// <summary>
    /// From here on, each four-digit name from 1520 through 1526 heads a block of its five-digit
    /// extensions. For example, 1520 is followed by 15200 through 15209 and then by 1521.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1520 {
      get { return RC.GetStr("RES_TOK_1520"); }
    }
    [NotNull]
    public static string RES_TOK_15200 {
      get { return RC.GetStr("RES_TOK_15200"); }
    }
    [NotNull]
    public static string RES_TOK_15201 {
      get { return RC.GetStr("RES_TOK_15201"); }
    }
    [NotNull]
    public static string RES_TOK_15202 {
      get { return RC.GetStr("RES_TOK_15202"); }
    }
    [NotNull]
    public static string RES_TOK_15203 {
      get { return RC.GetStr("RES_TOK_15203"); }
    }
    [NotNull]
    public static string RES_TOK_15204 {
      get { return RC.GetStr("RES_TOK_15204"); }
    }
    [NotNull]
    public static string RES_TOK_15205 {
      get { return RC.GetStr("RES_TOK_15205"); }
    }
    [NotNull]
    public static string RES_TOK_15206 {
      get { return RC.GetStr("RES_TOK_15206"); }
    }
    [NotNull]
    public static string RES_TOK_15207 {
      get { return RC.GetStr("RES_TOK_15207"); }
    }
    [NotNull]
    public static string RES_TOK_15208 {
      get { return RC.GetStr("RES_TOK_15208"); }
    }
    [NotNull]
    public static string RES_TOK_15209 {
      get { return RC.GetStr("RES_TOK_15209"); }
    }
    [NotNull]
    public static string RES_TOK_1521 {
      get { return RC.GetStr("RES_TOK_1521"); }
    }
    [NotNull]
    public static string RES_TOK_15210 {
      get { return RC.GetStr("RES_TOK_15210"); }
    }
    [NotNull]
    public static string RES_TOK_15211 {
      get { return RC.GetStr("RES_TOK_15211"); }
    }
    [NotNull]
    public static string RES_TOK_15212 {
      get { return RC.GetStr("RES_TOK_15212"); }
    }
    [NotNull]
    public static string RES_TOK_15213 {
      get { return RC.GetStr("RES_TOK_15213"); }
    }
    [NotNull]
    public static string RES_TOK_15214 {
      get { return RC.GetStr("RES_TOK_15214"); }
    }
    [NotNull]
    public static string RES_TOK_15215 {
      get { return RC.GetStr("RES_TOK_15215"); }
    }
    [NotNull]
    public static string RES_TOK_15216 {
      get { return RC.GetStr("RES_TOK_15216"); }
    }
    [NotNull]
    public static string RES_TOK_15217 {
      get { return RC.GetStr("RES_TOK_15217"); }
    }
    [NotNull]
    public static string RES_TOK_15218 {
      get { return RC.GetStr("RES_TOK_15218"); }
    }
    [NotNull]
    public static string RES_TOK_15219 {
      get { return RC.GetStr("RES_TOK_15219"); }
    }
    [NotNull]
    public static string RES_TOK_1522 {
      get { return RC.GetStr("RES_TOK_1522"); }
    }
    [NotNull]
    public static string RES_TOK_15220 {
      get { return RC.GetStr("RES_TOK_15220"); }
    }
    [NotNull]
    public static string RES_TOK_15221 {
      get { return RC.GetStr("RES_TOK_15221"); }
    }
    [NotNull]
    public static string RES_TOK_15222 {
      get { return RC.GetStr("RES_TOK_15222"); }
    }
    [NotNull]
    public static string RES_TOK_15223 {
      get { return RC.GetStr("RES_TOK_15223"); }
    }
    [NotNull]
    public static string RES_TOK_15224 {
      get { return RC.GetStr("RES_TOK_15224"); }
    }
    [NotNull]
    public static string RES_TOK_15225 {
      get { return RC.GetStr("RES_TOK_15225"); }
    }
    [NotNull]
    public static string RES_TOK_15226 {
      get { return RC.GetStr("RES_TOK_15226"); }
    }
    [NotNull]
    public static string RES_TOK_15227 {
      get { return RC.GetStr("RES_TOK_15227"); }
    }
    [NotNull]
    public static string RES_TOK_15228 {
      get { return RC.GetStr("RES_TOK_15228"); }
    }
    [NotNull]
    public static string RES_TOK_15229 {
      get { return RC.GetStr("RES_TOK_15229"); }
    }
    [NotNull]
    public static string RES_TOK_1523 {
      get { return RC.GetStr("RES_TOK_1523"); }
    }
    [NotNull]
    public static string RES_TOK_15230 {
      get { return RC.GetStr("RES_TOK_15230"); }
    }
    [NotNull]
    public static string RES_TOK_15231 {
      get { return RC.GetStr("RES_TOK_15231"); }
    }
    [NotNull]
    public static string RES_TOK_15232 {
      get { return RC.GetStr("RES_TOK_15232"); }
    }
    [NotNull]
    public static string RES_TOK_15233 {
      get { return RC.GetStr("RES_TOK_15233"); }
    }
    [NotNull]
    public static string RES_TOK_15234 {
      get { return RC.GetStr("RES_TOK_15234"); }
    }
    [NotNull]
    public static string RES_TOK_15235 {
      get { return RC.GetStr("RES_TOK_15235"); }
    }
    [NotNull]
    public static string RES_TOK_15236 {
      get { return RC.GetStr("RES_TOK_15236"); }
    }
    [NotNull]
    public static string RES_TOK_15237 {
      get { return RC.GetStr("RES_TOK_15237"); }
    }
    [NotNull]
    public static string RES_TOK_15238 {
      get { return RC.GetStr("RES_TOK_15238"); }
    }
    [NotNull]
    public static string RES_TOK_15239 {
      get { return RC.GetStr("RES_TOK_15239"); }
    }
    [NotNull]
    public static string RES_TOK_1524 {
      get { return RC.GetStr("RES_TOK_1524"); }
    }
    [NotNull]
    public static string RES_TOK_15240 {
      get { return RC.GetStr("RES_TOK_15240"); }
    }
    [NotNull]
    public static string RES_TOK_15241 {
      get { return RC.GetStr("RES_TOK_15241"); }
    }
    [NotNull]
    public static string RES_TOK_15242 {
      get { return RC.GetStr("RES_TOK_15242"); }
    }
    [NotNull]
    public static string RES_TOK_15243 {
      get { return RC.GetStr("RES_TOK_15243"); }
    }
    [NotNull]
    public static string RES_TOK_15244 {
      get { return RC.GetStr("RES_TOK_15244"); }
    }
    [NotNull]
    public static string RES_TOK_15245 {
      get { return RC.GetStr("RES_TOK_15245"); }
    }
    [NotNull]
    public static string RES_TOK_15246 {
      get { return RC.GetStr("RES_TOK_15246"); }
    }
    [NotNull]
    public static string RES_TOK_15247 {
      get { return RC.GetStr("RES_TOK_15247"); }
    }
    [NotNull]
    public static string RES_TOK_15248 {
      get { return RC.GetStr("RES_TOK_15248"); }
    }
    [NotNull]
    public static string RES_TOK_15249 {
      get { return RC.GetStr("RES_TOK_15249"); }
    }
    [NotNull]
    public static string RES_TOK_1525 {
      get { return RC.GetStr("RES_TOK_1525"); }
    }
    [NotNull]
    public static string RES_TOK_15250 {
      get { return RC.GetStr("RES_TOK_15250"); }
    }
    [NotNull]
    public static string RES_TOK_15251 {
      get { return RC.GetStr("RES_TOK_15251"); }
    }
    [NotNull]
    public static string RES_TOK_15252 {
      get { return RC.GetStr("RES_TOK_15252"); }
    }
    [NotNull]
    public static string RES_TOK_15253 {
      get { return RC.GetStr("RES_TOK_15253"); }
    }
    [NotNull]
    public static string RES_TOK_15254 {
      get { return RC.GetStr("RES_TOK_15254"); }
    }
    [NotNull]
    public static string RES_TOK_15255 {
      get { return RC.GetStr("RES_TOK_15255"); }
    }
    [NotNull]
    public static string RES_TOK_15256 {
      get { return RC.GetStr("RES_TOK_15256"); }
    }
    [NotNull]
    public static string RES_TOK_15257 {
      get { return RC.GetStr("RES_TOK_15257"); }
    }
    [NotNull]
    public static string RES_TOK_15258 {
      get { return RC.GetStr("RES_TOK_15258"); }
    }
    [NotNull]
    public static string RES_TOK_15259 {
      get { return RC.GetStr("RES_TOK_15259"); }
    }
    [NotNull]
    public static string RES_TOK_1526 {
      get { return RC.GetStr("RES_TOK_1526"); }
    }
    [NotNull]
    public static string RES_TOK_15260 {
      get { return RC.GetStr("RES_TOK_15260"); }
    }
    [NotNull]
    public static string RES_TOK_15261 {
      get { return RC.GetStr("RES_TOK_15261"); }
    }
    [NotNull]
    public static string RES_TOK_15262 {
      get { return RC.GetStr("RES_TOK_15262"); }
    }
    [NotNull]
    public static string RES_TOK_15263 {
      get { return RC.GetStr("RES_TOK_15263"); }
    }
    /// <summary>
    /// This is the only member in the range that takes arguments, which is why it is a method
    /// rather than a property. It passes the key and both arguments, in the order arg0 then arg1,
    /// to the three-argument form of RC.GetStr, so swapping the arguments at a call site swaps what
    /// RC.GetStr receives in each position. The [NotNull] marks on the parameters are not checked
    /// here; a null argument goes straight through to RC.GetStr.
    /// </summary>
    [NotNull]
    public static string RES_TOK_15264(
      [NotNull] object arg0,
      [NotNull] object arg1) {
      // Both parameters are typed object, so a value-type argument such as an int is boxed before
      // the call. The method's place in the list still follows ordinal order: 15264 sits between
      // 15263 and 15265 whether it is a property or a method.
      return RC.GetStr("RES_TOK_15264", arg0, arg1);
    }
    /// <summary>
    /// The property pattern resumes after the method. RES_TOK_15265 and RES_TOK_15266 are the last
    /// five-digit names in the range.
    /// </summary>
    [NotNull]
    public static string RES_TOK_15265 {
      get { return RC.GetStr("RES_TOK_15265"); }
    }
    [NotNull]
    public static string RES_TOK_15266 {
      get { return RC.GetStr("RES_TOK_15266"); }
    }
    /// <summary>
    /// RES_TOK_1527 comes after RES_TOK_15266 because '6' sorts before '7' at the fourth digit.
    /// Since no five-digit 152xx name here goes past 15266, the four-digit names 1527, 1528 and
    /// 1529 follow one another directly with no extensions between them.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1527 {
      get { return RC.GetStr("RES_TOK_1527"); }
    }
    [NotNull]
    public static string RES_TOK_1528 {
      get { return RC.GetStr("RES_TOK_1528"); }
    }
    [NotNull]
    public static string RES_TOK_1529 {
      get { return RC.GetStr("RES_TOK_1529"); }
    }
    /// <summary>
    /// RES_TOK_153 follows RES_TOK_1529 ('2' before '3' at the third digit) and precedes
    /// RES_TOK_1530, which it prefixes. From here to the end every name has three or four digits,
    /// so each three-digit head is followed by its ten four-digit extensions.
    /// </summary>
    [NotNull]
    public static string RES_TOK_153 {
      get { return RC.GetStr("RES_TOK_153"); }
    }
    [NotNull]
    public static string RES_TOK_1530 {
      get { return RC.GetStr("RES_TOK_1530"); }
    }
    [NotNull]
    public static string RES_TOK_1531 {
      get { return RC.GetStr("RES_TOK_1531"); }
    }
    [NotNull]
    public static string RES_TOK_1532 {
      get { return RC.GetStr("RES_TOK_1532"); }
    }
    [NotNull]
    public static string RES_TOK_1533 {
      get { return RC.GetStr("RES_TOK_1533"); }
    }
    [NotNull]
    public static string RES_TOK_1534 {
      get { return RC.GetStr("RES_TOK_1534"); }
    }
    [NotNull]
    public static string RES_TOK_1535 {
      get { return RC.GetStr("RES_TOK_1535"); }
    }
    [NotNull]
    public static string RES_TOK_1536 {
      get { return RC.GetStr("RES_TOK_1536"); }
    }
    [NotNull]
    public static string RES_TOK_1537 {
      get { return RC.GetStr("RES_TOK_1537"); }
    }
    [NotNull]
    public static string RES_TOK_1538 {
      get { return RC.GetStr("RES_TOK_1538"); }
    }
    [NotNull]
    public static string RES_TOK_1539 {
      get { return RC.GetStr("RES_TOK_1539"); }
    }
    /// <summary>
    /// RES_TOK_154 comes after RES_TOK_1539 because, at the third digit, '3' sorts before '4'. It
    /// then heads the names 1540 through 1549.
    /// </summary>
    [NotNull]
    public static string RES_TOK_154 {
      get { return RC.GetStr("RES_TOK_154"); }
    }
    [NotNull]
    public static string RES_TOK_1540 {
      get { return RC.GetStr("RES_TOK_1540"); }
    }
    [NotNull]
    public static string RES_TOK_1541 {
      get { return RC.GetStr("RES_TOK_1541"); }
    }
    [NotNull]
    public static string RES_TOK_1542 {
      get { return RC.GetStr("RES_TOK_1542"); }
    }
    [NotNull]
    public static string RES_TOK_1543 {
      get { return RC.GetStr("RES_TOK_1543"); }
    }
    [NotNull]
    public static string RES_TOK_1544 {
      get { return RC.GetStr("RES_TOK_1544"); }
    }
    [NotNull]
    public static string RES_TOK_1545 {
      get { return RC.GetStr("RES_TOK_1545"); }
    }
    [NotNull]
    public static string RES_TOK_1546 {
      get { return RC.GetStr("RES_TOK_1546"); }
    }
    [NotNull]
    public static string RES_TOK_1547 {
      get { return RC.GetStr("RES_TOK_1547"); }
    }
    [NotNull]
    public static string RES_TOK_1548 {
      get { return RC.GetStr("RES_TOK_1548"); }
    }
    [NotNull]
    public static string RES_TOK_1549 {
      get { return RC.GetStr("RES_TOK_1549"); }
    }
    /// <summary>
    /// RES_TOK_155 comes after RES_TOK_1549 and heads the names 1550 through 1559, following the
    /// same three-digit pattern as 153 and 154.
    /// </summary>
    [NotNull]
    public static string RES_TOK_155 {
      get { return RC.GetStr("RES_TOK_155"); }
    }
    [NotNull]
    public static string RES_TOK_1550 {
      get { return RC.GetStr("RES_TOK_1550"); }
    }
    [NotNull]
    public static string RES_TOK_1551 {
      get { return RC.GetStr("RES_TOK_1551"); }
    }
    [NotNull]
    public static string RES_TOK_1552 {
      get { return RC.GetStr("RES_TOK_1552"); }
    }
    [NotNull]
    public static string RES_TOK_1553 {
      get { return RC.GetStr("RES_TOK_1553"); }
    }
    [NotNull]
    public static string RES_TOK_1554 {
      get { return RC.GetStr("RES_TOK_1554"); }
    }
    [NotNull]
    public static string RES_TOK_1555 {
      get { return RC.GetStr("RES_TOK_1555"); }
    }
    [NotNull]
    public static string RES_TOK_1556 {
      get { return RC.GetStr("RES_TOK_1556"); }
    }
    [NotNull]
    public static string RES_TOK_1557 {
      get { return RC.GetStr("RES_TOK_1557"); }
    }
    [NotNull]
    public static string RES_TOK_1558 {
      get { return RC.GetStr("RES_TOK_1558"); }
    }
    [NotNull]
    public static string RES_TOK_1559 {
      get { return RC.GetStr("RES_TOK_1559"); }
    }
    /// <summary>
    /// RES_TOK_156 comes after RES_TOK_1559 and heads the names 1560 through 1569. Adding a name
    /// such as a four-digit 156x key means placing it in digit order inside this block.
    /// </summary>
    [NotNull]
    public static string RES_TOK_156 {
      get { return RC.GetStr("RES_TOK_156"); }
    }
    [NotNull]
    public static string RES_TOK_1560 {
      get { return RC.GetStr("RES_TOK_1560"); }
    }
    [NotNull]
    public static string RES_TOK_1561 {
      get { return RC.GetStr("RES_TOK_1561"); }
    }
    [NotNull]
    public static string RES_TOK_1562 {
      get { return RC.GetStr("RES_TOK_1562"); }
    }
    [NotNull]
    public static string RES_TOK_1563 {
      get { return RC.GetStr("RES_TOK_1563"); }
    }
    [NotNull]
    public static string RES_TOK_1564 {
      get { return RC.GetStr("RES_TOK_1564"); }
    }
    [NotNull]
    public static string RES_TOK_1565 {
      get { return RC.GetStr("RES_TOK_1565"); }
    }
    [NotNull]
    public static string RES_TOK_1566 {
      get { return RC.GetStr("RES_TOK_1566"); }
    }
    [NotNull]
    public static string RES_TOK_1567 {
      get { return RC.GetStr("RES_TOK_1567"); }
    }
    [NotNull]
    public static string RES_TOK_1568 {
      get { return RC.GetStr("RES_TOK_1568"); }
    }
    [NotNull]
    public static string RES_TOK_1569 {
      get { return RC.GetStr("RES_TOK_1569"); }
    }
    /// <summary>
    /// RES_TOK_157 comes after RES_TOK_1569 and opens the final block. In this range that block
    /// runs only from 1570 to 1575, not to 1579.
    /// </summary>
    [NotNull]
    public static string RES_TOK_157 {
      get { return RC.GetStr("RES_TOK_157"); }
    }
    [NotNull]
    public static string RES_TOK_1570 {
      get { return RC.GetStr("RES_TOK_1570"); }
    }
    [NotNull]
    public static string RES_TOK_1571 {
      get { return RC.GetStr("RES_TOK_1571"); }
    }
    [NotNull]
    public static string RES_TOK_1572 {
      get { return RC.GetStr("RES_TOK_1572"); }
    }
    [NotNull]
    public static string RES_TOK_1573 {
      get { return RC.GetStr("RES_TOK_1573"); }
    }
    [NotNull]
    public static string RES_TOK_1574 {
      get { return RC.GetStr("RES_TOK_1574"); }
    }
    /// <summary>
    /// This is the last member of the range, closing the 157x block that RES_TOK_157 opened. Like
    /// every other property here, it returns whatever RC.GetStr gives for its literal key, read
    /// fresh on each access.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1575 {
      get { return RC.GetStr("RES_TOK_1575"); }
    }
    #endregion Localized String Properties
  } // RS
}
