/*
 * Exposes report text entries as static, get-only string properties on the static class RS, each
 * of which passes its own key to RC.GetStr and returns what comes back without change. Nothing
 * here declares a field, cache or constructor, so this code keeps no state between reads and needs
 * no particular call order. The names run from RES_TOK_4121 to RES_TOK_4301 in ordinal order,
 * which is how shorter keys such as RES_TOK_413 and RES_TOK_42 end up among the four-digit ones.
 * Because RS is declared partial, its members may be spread over several declarations that the
 * compiler joins into one type.
 */
using System.Linq;

namespace Core.Rpt.Res
{
    /// <summary>
    /// Class provides access to RES_XXX string-tokens from resources.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Every entry below follows one pattern, and the property name is the only thing tying it
        /// to its resource. The key string passed to RC.GetStr is the same text as the property
        /// name, so renaming a property or editing its key on its own points that entry at a
        /// different resource, or at a key the store does not hold. Keep the two identical when
        /// adding or changing an entry.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4121 => RC.GetStr("RES_TOK_4121");
        /// <summary>
        /// Each property is an expression body, so RC.GetStr runs again on every read and this
        /// class stores no text of its own. A caller always gets whatever RC.GetStr returns at that
        /// moment. A caller that uses the same text many times in a loop can read it once into a
        /// local.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4122 => RC.GetStr("RES_TOK_4122");
        /// <summary>
        /// The Core.Sys.NotNull mark tells callers and tools that the value is not null. It sits on
        /// each property separately, so a new entry needs its own copy of the mark. The value
        /// itself comes straight from RC.GetStr, so the mark holds only as far as that call keeps
        /// it.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4123 => RC.GetStr("RES_TOK_4123");
        /// <summary>
        /// The first entry here is RES_TOK_4121. A key such as RES_TOK_4120 compares lower, because
        /// every character up to the last one matches and '0' is less than '1', so by the ordinal
        /// rule it would go above that first entry rather than anywhere below it. The same test,
        /// comparing character by character up to the first difference, decides where any new key
        /// goes.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4124 => RC.GetStr("RES_TOK_4124");
        /// <summary>
        /// The key is a plain string literal, and the compiler never compares it with the property
        /// name. A slip such as writing "RES_TOK_4152" inside RES_TOK_4125 still builds without a
        /// warning and returns another entry's text, so the match can only be checked by reading
        /// the line or by a test that compares names with keys.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4125 => RC.GetStr("RES_TOK_4125");
        [Core.Sys.NotNull]
        public static string RES_TOK_4126 => RC.GetStr("RES_TOK_4126");
        [Core.Sys.NotNull]
        public static string RES_TOK_4127 => RC.GetStr("RES_TOK_4127");
        [Core.Sys.NotNull]
        public static string RES_TOK_4128 => RC.GetStr("RES_TOK_4128");
        /// <summary>
        /// Ordinal comparison looks only at character codes, and the digits '0' to '9' have rising
        /// codes in that order. Within a run of names of equal length the ordinal and numeric
        /// orders therefore agree: RES_TOK_4121 through RES_TOK_4129 read the same both ways. The
        /// two orders part only where names differ in length.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4129 => RC.GetStr("RES_TOK_4129");
        /// <summary>
        /// Entries are kept in ordinal order of their names, not numeric order. That is why
        /// "RES_TOK_413" comes after "RES_TOK_4129": past the shared "RES_TOK_41", the character
        /// '3' is greater than '2'. It also comes before "RES_TOK_4130", because a name that is a
        /// prefix of another sorts first. A new entry goes at its ordinal place, not at its numeric
        /// one.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_413 => RC.GetStr("RES_TOK_413");
        /// <summary>
        /// The order of members is a convention for readers and has no effect on behaviour: these
        /// expression-bodied properties carry no initialisers that would run in declaration order,
        /// so moving RES_TOK_4130 elsewhere in the class would change nothing at run time. The
        /// ordinal order matters only for finding entries and spotting gaps or doubles.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4130 => RC.GetStr("RES_TOK_4130");
        [Core.Sys.NotNull]
        public static string RES_TOK_4131 => RC.GetStr("RES_TOK_4131");
        [Core.Sys.NotNull]
        public static string RES_TOK_4132 => RC.GetStr("RES_TOK_4132");
        [Core.Sys.NotNull]
        public static string RES_TOK_4133 => RC.GetStr("RES_TOK_4133");
        [Core.Sys.NotNull]
        public static string RES_TOK_4134 => RC.GetStr("RES_TOK_4134");
        [Core.Sys.NotNull]
        public static string RES_TOK_4135 => RC.GetStr("RES_TOK_4135");
        [Core.Sys.NotNull]
        public static string RES_TOK_4136 => RC.GetStr("RES_TOK_4136");
        [Core.Sys.NotNull]
        public static string RES_TOK_4137 => RC.GetStr("RES_TOK_4137");
        [Core.Sys.NotNull]
        public static string RES_TOK_4138 => RC.GetStr("RES_TOK_4138");
        [Core.Sys.NotNull]
        public static string RES_TOK_4139 => RC.GetStr("RES_TOK_4139");
        /// <summary>
        /// The same ordinal rule puts 414 after 4139, since '4' is greater than '3' past
        /// "RES_TOK_41". It puts 414 before 4140 because "RES_TOK_414" is a prefix of
        /// "RES_TOK_4140".
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_414 => RC.GetStr("RES_TOK_414");
        /// <summary>
        /// RS is a static class, so callers read each entry as RS.RES_TOK_4140 and there is no
        /// instance to create or hand around. Each property has only a getter, so no caller can
        /// assign text through it, and a different text for this key can only come from what
        /// RC.GetStr returns.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4140 => RC.GetStr("RES_TOK_4140");
        [Core.Sys.NotNull]
        public static string RES_TOK_4141 => RC.GetStr("RES_TOK_4141");
        [Core.Sys.NotNull]
        public static string RES_TOK_4142 => RC.GetStr("RES_TOK_4142");
        [Core.Sys.NotNull]
        public static string RES_TOK_4143 => RC.GetStr("RES_TOK_4143");
        [Core.Sys.NotNull]
        public static string RES_TOK_4144 => RC.GetStr("RES_TOK_4144");
        [Core.Sys.NotNull]
        public static string RES_TOK_4145 => RC.GetStr("RES_TOK_4145");
        [Core.Sys.NotNull]
        public static string RES_TOK_4146 => RC.GetStr("RES_TOK_4146");
        [Core.Sys.NotNull]
        public static string RES_TOK_4147 => RC.GetStr("RES_TOK_4147");
        [Core.Sys.NotNull]
        public static string RES_TOK_4148 => RC.GetStr("RES_TOK_4148");
        /// <summary>
        /// Each member name has to be unique across every declaration of the partial type, so a
        /// second RES_TOK_4149 anywhere in RS stops the build. Two different properties that pass
        /// the same key literal, on the other hand, both compile and simply return the same text.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4149 => RC.GetStr("RES_TOK_4149");
        /// <summary>
        /// By the same rule 415 follows 4149 and leads the 4150 run. Each three-digit key in this
        /// range opens the run of four-digit keys that share its digits.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_415 => RC.GetStr("RES_TOK_415");
        [Core.Sys.NotNull]
        public static string RES_TOK_4150 => RC.GetStr("RES_TOK_4150");
        [Core.Sys.NotNull]
        public static string RES_TOK_4151 => RC.GetStr("RES_TOK_4151");
        [Core.Sys.NotNull]
        public static string RES_TOK_4152 => RC.GetStr("RES_TOK_4152");
        [Core.Sys.NotNull]
        public static string RES_TOK_4153 => RC.GetStr("RES_TOK_4153");
        [Core.Sys.NotNull]
        public static string RES_TOK_4154 => RC.GetStr("RES_TOK_4154");
        [Core.Sys.NotNull]
        public static string RES_TOK_4155 => RC.GetStr("RES_TOK_4155");
        [Core.Sys.NotNull]
        public static string RES_TOK_4156 => RC.GetStr("RES_TOK_4156");
        [Core.Sys.NotNull]
        public static string RES_TOK_4157 => RC.GetStr("RES_TOK_4157");
        [Core.Sys.NotNull]
        public static string RES_TOK_4158 => RC.GetStr("RES_TOK_4158");
        [Core.Sys.NotNull]
        public static string RES_TOK_4159 => RC.GetStr("RES_TOK_4159");
        /// <summary>
        /// RES_TOK_416 follows RES_TOK_4159 even though it is one character shorter. The comparison
        /// stops at the first differing character, here '6' against '5' right after "RES_TOK_41",
        /// and the trailing '9' of 4159 is never looked at, so length matters only when one name is
        /// a prefix of the other.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_416 => RC.GetStr("RES_TOK_416");
        [Core.Sys.NotNull]
        public static string RES_TOK_4160 => RC.GetStr("RES_TOK_4160");
        [Core.Sys.NotNull]
        public static string RES_TOK_4161 => RC.GetStr("RES_TOK_4161");
        [Core.Sys.NotNull]
        public static string RES_TOK_4162 => RC.GetStr("RES_TOK_4162");
        [Core.Sys.NotNull]
        public static string RES_TOK_4163 => RC.GetStr("RES_TOK_4163");
        [Core.Sys.NotNull]
        public static string RES_TOK_4164 => RC.GetStr("RES_TOK_4164");
        [Core.Sys.NotNull]
        public static string RES_TOK_4165 => RC.GetStr("RES_TOK_4165");
        [Core.Sys.NotNull]
        public static string RES_TOK_4166 => RC.GetStr("RES_TOK_4166");
        [Core.Sys.NotNull]
        public static string RES_TOK_4167 => RC.GetStr("RES_TOK_4167");
        [Core.Sys.NotNull]
        public static string RES_TOK_4168 => RC.GetStr("RES_TOK_4168");
        [Core.Sys.NotNull]
        public static string RES_TOK_4169 => RC.GetStr("RES_TOK_4169");
        /// <summary>
        /// From RES_TOK_413 through RES_TOK_4199 the pattern is regular: each of the seven keys 413
        /// to 419 is followed by its ten keys ending in 0 to 9, making 77 entries. A skipped or
        /// doubled key shows up as a break in that last digit, which is the quickest check after
        /// editing a run.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_417 => RC.GetStr("RES_TOK_417");
        [Core.Sys.NotNull]
        public static string RES_TOK_4170 => RC.GetStr("RES_TOK_4170");
        [Core.Sys.NotNull]
        public static string RES_TOK_4171 => RC.GetStr("RES_TOK_4171");
        [Core.Sys.NotNull]
        public static string RES_TOK_4172 => RC.GetStr("RES_TOK_4172");
        [Core.Sys.NotNull]
        public static string RES_TOK_4173 => RC.GetStr("RES_TOK_4173");
        [Core.Sys.NotNull]
        public static string RES_TOK_4174 => RC.GetStr("RES_TOK_4174");
        [Core.Sys.NotNull]
        public static string RES_TOK_4175 => RC.GetStr("RES_TOK_4175");
        [Core.Sys.NotNull]
        public static string RES_TOK_4176 => RC.GetStr("RES_TOK_4176");
        [Core.Sys.NotNull]
        public static string RES_TOK_4177 => RC.GetStr("RES_TOK_4177");
        [Core.Sys.NotNull]
        public static string RES_TOK_4178 => RC.GetStr("RES_TOK_4178");
        [Core.Sys.NotNull]
        public static string RES_TOK_4179 => RC.GetStr("RES_TOK_4179");
        /// <summary>
        /// These properties are not constants, so an entry cannot serve as a case label in a
        /// switch, as an attribute argument or as a default parameter value, since each of those
        /// needs a compile-time constant. Code that has to branch on a text compares it with the
        /// value read at run time instead.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_418 => RC.GetStr("RES_TOK_418");
        [Core.Sys.NotNull]
        public static string RES_TOK_4180 => RC.GetStr("RES_TOK_4180");
        [Core.Sys.NotNull]
        public static string RES_TOK_4181 => RC.GetStr("RES_TOK_4181");
        [Core.Sys.NotNull]
        public static string RES_TOK_4182 => RC.GetStr("RES_TOK_4182");
        [Core.Sys.NotNull]
        public static string RES_TOK_4183 => RC.GetStr("RES_TOK_4183");
        [Core.Sys.NotNull]
        public static string RES_TOK_4184 => RC.GetStr("RES_TOK_4184");
        [Core.Sys.NotNull]
        public static string RES_TOK_4185 => RC.GetStr("RES_TOK_4185");
        [Core.Sys.NotNull]
        public static string RES_TOK_4186 => RC.GetStr("RES_TOK_4186");
        [Core.Sys.NotNull]
        public static string RES_TOK_4187 => RC.GetStr("RES_TOK_4187");
        [Core.Sys.NotNull]
        public static string RES_TOK_4188 => RC.GetStr("RES_TOK_4188");
        [Core.Sys.NotNull]
        public static string RES_TOK_4189 => RC.GetStr("RES_TOK_4189");
        /// <summary>
        /// Sorting the property names with an ordinal comparer, such as StringComparer.Ordinal,
        /// gives back exactly the order in which they stand here. That makes a quick check after an
        /// insertion: if the sorted list and the declarations disagree, the new entry is out of
        /// place.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_419 => RC.GetStr("RES_TOK_419");
        [Core.Sys.NotNull]
        public static string RES_TOK_4190 => RC.GetStr("RES_TOK_4190");
        [Core.Sys.NotNull]
        public static string RES_TOK_4191 => RC.GetStr("RES_TOK_4191");
        [Core.Sys.NotNull]
        public static string RES_TOK_4192 => RC.GetStr("RES_TOK_4192");
        [Core.Sys.NotNull]
        public static string RES_TOK_4193 => RC.GetStr("RES_TOK_4193");
        [Core.Sys.NotNull]
        public static string RES_TOK_4194 => RC.GetStr("RES_TOK_4194");
        [Core.Sys.NotNull]
        public static string RES_TOK_4195 => RC.GetStr("RES_TOK_4195");
        [Core.Sys.NotNull]
        public static string RES_TOK_4196 => RC.GetStr("RES_TOK_4196");
        [Core.Sys.NotNull]
        public static string RES_TOK_4197 => RC.GetStr("RES_TOK_4197");
        [Core.Sys.NotNull]
        public static string RES_TOK_4198 => RC.GetStr("RES_TOK_4198");
        [Core.Sys.NotNull]
        public static string RES_TOK_4199 => RC.GetStr("RES_TOK_4199");
        /// <summary>
        /// "RES_TOK_42" sorts after "RES_TOK_4199" because past "RES_TOK_4" the character '2' is
        /// greater than '1'. It sorts before "RES_TOK_420" because it is a prefix of that name.
        /// This is why a two-digit key appears in the middle of four-digit ones.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_42 => RC.GetStr("RES_TOK_42");
        /// <summary>
        /// The three-digit 420 comes before 4200, again because it is a prefix of that name. The
        /// 42x keys then interleave with the 42xx runs just as the 41x keys did with the 41xx runs.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_420 => RC.GetStr("RES_TOK_420");
        /// <summary>
        /// From here the 42 block follows the layout of the 41 block but is complete: the keys 420
        /// to 429 each lead a run of ten, 110 entries in all. The 41 block here starts partway, at
        /// RES_TOK_4121, so its 412x run has only nine entries.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4200 => RC.GetStr("RES_TOK_4200");
        [Core.Sys.NotNull]
        public static string RES_TOK_4201 => RC.GetStr("RES_TOK_4201");
        [Core.Sys.NotNull]
        public static string RES_TOK_4202 => RC.GetStr("RES_TOK_4202");
        [Core.Sys.NotNull]
        public static string RES_TOK_4203 => RC.GetStr("RES_TOK_4203");
        [Core.Sys.NotNull]
        public static string RES_TOK_4204 => RC.GetStr("RES_TOK_4204");
        [Core.Sys.NotNull]
        public static string RES_TOK_4205 => RC.GetStr("RES_TOK_4205");
        [Core.Sys.NotNull]
        public static string RES_TOK_4206 => RC.GetStr("RES_TOK_4206");
        [Core.Sys.NotNull]
        public static string RES_TOK_4207 => RC.GetStr("RES_TOK_4207");
        [Core.Sys.NotNull]
        public static string RES_TOK_4208 => RC.GetStr("RES_TOK_4208");
        [Core.Sys.NotNull]
        public static string RES_TOK_4209 => RC.GetStr("RES_TOK_4209");
        /// <summary>
        /// To find an entry by number, search for the quoted key with its closing quote, such as
        /// "RES_TOK_421". A search for the bare name also hits RES_TOK_4210 through RES_TOK_4219,
        /// because the shorter name is a prefix of each of them.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_421 => RC.GetStr("RES_TOK_421");
        [Core.Sys.NotNull]
        public static string RES_TOK_4210 => RC.GetStr("RES_TOK_4210");
        [Core.Sys.NotNull]
        public static string RES_TOK_4211 => RC.GetStr("RES_TOK_4211");
        [Core.Sys.NotNull]
        public static string RES_TOK_4212 => RC.GetStr("RES_TOK_4212");
        [Core.Sys.NotNull]
        public static string RES_TOK_4213 => RC.GetStr("RES_TOK_4213");
        [Core.Sys.NotNull]
        public static string RES_TOK_4214 => RC.GetStr("RES_TOK_4214");
        [Core.Sys.NotNull]
        public static string RES_TOK_4215 => RC.GetStr("RES_TOK_4215");
        [Core.Sys.NotNull]
        public static string RES_TOK_4216 => RC.GetStr("RES_TOK_4216");
        [Core.Sys.NotNull]
        public static string RES_TOK_4217 => RC.GetStr("RES_TOK_4217");
        [Core.Sys.NotNull]
        public static string RES_TOK_4218 => RC.GetStr("RES_TOK_4218");
        [Core.Sys.NotNull]
        public static string RES_TOK_4219 => RC.GetStr("RES_TOK_4219");
        /// <summary>
        /// Nothing in a getter catches exceptions, so if RC.GetStr throws for a key, the exception
        /// reaches the code that reads the property, with no fallback text supplied by RS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_422 => RC.GetStr("RES_TOK_422");
        [Core.Sys.NotNull]
        public static string RES_TOK_4220 => RC.GetStr("RES_TOK_4220");
        [Core.Sys.NotNull]
        public static string RES_TOK_4221 => RC.GetStr("RES_TOK_4221");
        [Core.Sys.NotNull]
        public static string RES_TOK_4222 => RC.GetStr("RES_TOK_4222");
        [Core.Sys.NotNull]
        public static string RES_TOK_4223 => RC.GetStr("RES_TOK_4223");
        [Core.Sys.NotNull]
        public static string RES_TOK_4224 => RC.GetStr("RES_TOK_4224");
        [Core.Sys.NotNull]
        public static string RES_TOK_4225 => RC.GetStr("RES_TOK_4225");
        [Core.Sys.NotNull]
        public static string RES_TOK_4226 => RC.GetStr("RES_TOK_4226");
        [Core.Sys.NotNull]
        public static string RES_TOK_4227 => RC.GetStr("RES_TOK_4227");
        [Core.Sys.NotNull]
        public static string RES_TOK_4228 => RC.GetStr("RES_TOK_4228");
        [Core.Sys.NotNull]
        public static string RES_TOK_4229 => RC.GetStr("RES_TOK_4229");
        [Core.Sys.NotNull]
        public static string RES_TOK_423 => RC.GetStr("RES_TOK_423");
        [Core.Sys.NotNull]
        public static string RES_TOK_4230 => RC.GetStr("RES_TOK_4230");
        [Core.Sys.NotNull]
        public static string RES_TOK_4231 => RC.GetStr("RES_TOK_4231");
        [Core.Sys.NotNull]
        public static string RES_TOK_4232 => RC.GetStr("RES_TOK_4232");
        [Core.Sys.NotNull]
        public static string RES_TOK_4233 => RC.GetStr("RES_TOK_4233");
        [Core.Sys.NotNull]
        public static string RES_TOK_4234 => RC.GetStr("RES_TOK_4234");
        [Core.Sys.NotNull]
        public static string RES_TOK_4235 => RC.GetStr("RES_TOK_4235");
        [Core.Sys.NotNull]
        public static string RES_TOK_4236 => RC.GetStr("RES_TOK_4236");
        [Core.Sys.NotNull]
        public static string RES_TOK_4237 => RC.GetStr("RES_TOK_4237");
        [Core.Sys.NotNull]
        public static string RES_TOK_4238 => RC.GetStr("RES_TOK_4238");
        [Core.Sys.NotNull]
        public static string RES_TOK_4239 => RC.GetStr("RES_TOK_4239");
        /// <summary>
        /// The property returns the string that RC.GetStr returns, with no trimming, formatting or
        /// check of its own, so whatever the resource text holds reaches the caller as it is. Any
        /// further shaping of the text is left to the calling code.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_424 => RC.GetStr("RES_TOK_424");
        [Core.Sys.NotNull]
        public static string RES_TOK_4240 => RC.GetStr("RES_TOK_4240");
        [Core.Sys.NotNull]
        public static string RES_TOK_4241 => RC.GetStr("RES_TOK_4241");
        [Core.Sys.NotNull]
        public static string RES_TOK_4242 => RC.GetStr("RES_TOK_4242");
        [Core.Sys.NotNull]
        public static string RES_TOK_4243 => RC.GetStr("RES_TOK_4243");
        [Core.Sys.NotNull]
        public static string RES_TOK_4244 => RC.GetStr("RES_TOK_4244");
        [Core.Sys.NotNull]
        public static string RES_TOK_4245 => RC.GetStr("RES_TOK_4245");
        [Core.Sys.NotNull]
        public static string RES_TOK_4246 => RC.GetStr("RES_TOK_4246");
        [Core.Sys.NotNull]
        public static string RES_TOK_4247 => RC.GetStr("RES_TOK_4247");
        [Core.Sys.NotNull]
        public static string RES_TOK_4248 => RC.GetStr("RES_TOK_4248");
        [Core.Sys.NotNull]
        public static string RES_TOK_4249 => RC.GetStr("RES_TOK_4249");
        [Core.Sys.NotNull]
        public static string RES_TOK_425 => RC.GetStr("RES_TOK_425");
        [Core.Sys.NotNull]
        public static string RES_TOK_4250 => RC.GetStr("RES_TOK_4250");
        [Core.Sys.NotNull]
        public static string RES_TOK_4251 => RC.GetStr("RES_TOK_4251");
        [Core.Sys.NotNull]
        public static string RES_TOK_4252 => RC.GetStr("RES_TOK_4252");
        [Core.Sys.NotNull]
        public static string RES_TOK_4253 => RC.GetStr("RES_TOK_4253");
        [Core.Sys.NotNull]
        public static string RES_TOK_4254 => RC.GetStr("RES_TOK_4254");
        [Core.Sys.NotNull]
        public static string RES_TOK_4255 => RC.GetStr("RES_TOK_4255");
        [Core.Sys.NotNull]
        public static string RES_TOK_4256 => RC.GetStr("RES_TOK_4256");
        [Core.Sys.NotNull]
        public static string RES_TOK_4257 => RC.GetStr("RES_TOK_4257");
        [Core.Sys.NotNull]
        public static string RES_TOK_4258 => RC.GetStr("RES_TOK_4258");
        [Core.Sys.NotNull]
        public static string RES_TOK_4259 => RC.GetStr("RES_TOK_4259");
        /// <summary>
        /// All entries carry the same Core.Sys.NotNull mark and the same body shape, so comparing a
        /// line with its neighbour is the simplest way to spot an entry that differs, such as one
        /// missing its mark or calling something other than RC.GetStr.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_426 => RC.GetStr("RES_TOK_426");
        [Core.Sys.NotNull]
        public static string RES_TOK_4260 => RC.GetStr("RES_TOK_4260");
        [Core.Sys.NotNull]
        public static string RES_TOK_4261 => RC.GetStr("RES_TOK_4261");
        [Core.Sys.NotNull]
        public static string RES_TOK_4262 => RC.GetStr("RES_TOK_4262");
        [Core.Sys.NotNull]
        public static string RES_TOK_4263 => RC.GetStr("RES_TOK_4263");
        [Core.Sys.NotNull]
        public static string RES_TOK_4264 => RC.GetStr("RES_TOK_4264");
        [Core.Sys.NotNull]
        public static string RES_TOK_4265 => RC.GetStr("RES_TOK_4265");
        [Core.Sys.NotNull]
        public static string RES_TOK_4266 => RC.GetStr("RES_TOK_4266");
        [Core.Sys.NotNull]
        public static string RES_TOK_4267 => RC.GetStr("RES_TOK_4267");
        [Core.Sys.NotNull]
        public static string RES_TOK_4268 => RC.GetStr("RES_TOK_4268");
        [Core.Sys.NotNull]
        public static string RES_TOK_4269 => RC.GetStr("RES_TOK_4269");
        [Core.Sys.NotNull]
        public static string RES_TOK_427 => RC.GetStr("RES_TOK_427");
        [Core.Sys.NotNull]
        public static string RES_TOK_4270 => RC.GetStr("RES_TOK_4270");
        [Core.Sys.NotNull]
        public static string RES_TOK_4271 => RC.GetStr("RES_TOK_4271");
        [Core.Sys.NotNull]
        public static string RES_TOK_4272 => RC.GetStr("RES_TOK_4272");
        [Core.Sys.NotNull]
        public static string RES_TOK_4273 => RC.GetStr("RES_TOK_4273");
        [Core.Sys.NotNull]
        public static string RES_TOK_4274 => RC.GetStr("RES_TOK_4274");
        [Core.Sys.NotNull]
        public static string RES_TOK_4275 => RC.GetStr("RES_TOK_4275");
        [Core.Sys.NotNull]
        public static string RES_TOK_4276 => RC.GetStr("RES_TOK_4276");
        [Core.Sys.NotNull]
        public static string RES_TOK_4277 => RC.GetStr("RES_TOK_4277");
        [Core.Sys.NotNull]
        public static string RES_TOK_4278 => RC.GetStr("RES_TOK_4278");
        [Core.Sys.NotNull]
        public static string RES_TOK_4279 => RC.GetStr("RES_TOK_4279");
        /// <summary>
        /// Because each entry is a property and not a const, calling code holds a call to the
        /// getter rather than a copy of the text. A change in what RC.GetStr returns for
        /// RES_TOK_428 therefore reaches callers without rebuilding them.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_428 => RC.GetStr("RES_TOK_428");
        [Core.Sys.NotNull]
        public static string RES_TOK_4280 => RC.GetStr("RES_TOK_4280");
        [Core.Sys.NotNull]
        public static string RES_TOK_4281 => RC.GetStr("RES_TOK_4281");
        [Core.Sys.NotNull]
        public static string RES_TOK_4282 => RC.GetStr("RES_TOK_4282");
        [Core.Sys.NotNull]
        public static string RES_TOK_4283 => RC.GetStr("RES_TOK_4283");
        [Core.Sys.NotNull]
        public static string RES_TOK_4284 => RC.GetStr("RES_TOK_4284");
        [Core.Sys.NotNull]
        public static string RES_TOK_4285 => RC.GetStr("RES_TOK_4285");
        [Core.Sys.NotNull]
        public static string RES_TOK_4286 => RC.GetStr("RES_TOK_4286");
        [Core.Sys.NotNull]
        public static string RES_TOK_4287 => RC.GetStr("RES_TOK_4287");
        [Core.Sys.NotNull]
        public static string RES_TOK_4288 => RC.GetStr("RES_TOK_4288");
        [Core.Sys.NotNull]
        public static string RES_TOK_4289 => RC.GetStr("RES_TOK_4289");
        /// <summary>
        /// Inspecting RS in a debugger watch window evaluates the getters shown there, and each
        /// evaluation is a real call to RC.GetStr with the same effects as a call from code.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_429 => RC.GetStr("RES_TOK_429");
        [Core.Sys.NotNull]
        public static string RES_TOK_4290 => RC.GetStr("RES_TOK_4290");
        [Core.Sys.NotNull]
        public static string RES_TOK_4291 => RC.GetStr("RES_TOK_4291");
        [Core.Sys.NotNull]
        public static string RES_TOK_4292 => RC.GetStr("RES_TOK_4292");
        [Core.Sys.NotNull]
        public static string RES_TOK_4293 => RC.GetStr("RES_TOK_4293");
        [Core.Sys.NotNull]
        public static string RES_TOK_4294 => RC.GetStr("RES_TOK_4294");
        [Core.Sys.NotNull]
        public static string RES_TOK_4295 => RC.GetStr("RES_TOK_4295");
        [Core.Sys.NotNull]
        public static string RES_TOK_4296 => RC.GetStr("RES_TOK_4296");
        [Core.Sys.NotNull]
        public static string RES_TOK_4297 => RC.GetStr("RES_TOK_4297");
        [Core.Sys.NotNull]
        public static string RES_TOK_4298 => RC.GetStr("RES_TOK_4298");
        [Core.Sys.NotNull]
        public static string RES_TOK_4299 => RC.GetStr("RES_TOK_4299");
        /// <summary>
        /// "RES_TOK_43" follows "RES_TOK_4299" and precedes "RES_TOK_430" for the same prefix and
        /// character reasons as "RES_TOK_42" above.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_43 => RC.GetStr("RES_TOK_43");
        /// <summary>
        /// By the ordinal rule, a later four-digit key such as 4302 belongs after 4301. A
        /// three-digit key such as 431 belongs only after every 430x key.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_430 => RC.GetStr("RES_TOK_430");
        /// <summary>
        /// Counting every run gives 201 properties: 9 in the 412x run, 77 from RES_TOK_413 to
        /// RES_TOK_4199, RES_TOK_42, 110 from RES_TOK_420 to RES_TOK_4299, then RES_TOK_43,
        /// RES_TOK_430, RES_TOK_4300 and RES_TOK_4301. A change in that total after an edit means
        /// an entry was added or lost.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4300 => RC.GetStr("RES_TOK_4300");
        /// <summary>
        /// RES_TOK_4301 is the last entry. A name that extends it, such as RES_TOK_43010, would
        /// sort right after it and ahead of RES_TOK_4302, because a prefix always sorts before its
        /// longer forms.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4301 => RC.GetStr("RES_TOK_4301");
    }
}
