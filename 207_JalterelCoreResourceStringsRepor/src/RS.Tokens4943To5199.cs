/*
 * Exposes read-only static string properties, each of which passes a fixed key to RC.GetStr and
 * returns whatever that call yields. For every property shown, the key is a string literal
 * identical to the property's own name, so reading RES_TOK_4943 evaluates
 * RC.GetStr("RES_TOK_4943"). No field, cache or shared state lives in this code, so each read
 * makes a fresh call and reads can happen in any order. The members are laid out in character
 * order of their names rather than numeric order, which is why short names such as RES_TOK_495 or
 * RES_TOK_5 sit among the four-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report {
    public static partial class RS {

        /// <summary>
        /// The getter has no backing field, so RC.GetStr runs on every read. A caller that reads
        /// this property twice makes two calls and receives whatever each call returns; no value is
        /// remembered between reads.
        /// </summary>
        public static string RES_TOK_4943 {
            // Only a get accessor is declared, so any attempt to assign to this property is
            // rejected at compile time rather than at run time.
            get {
                // The literal must match the property name character for character. If the
                // property were renamed without editing the literal, or the other way round, the
                // name callers use and the key actually requested would drift apart, and the
                // compiler would not report it because both are just text.
                return RC.GetStr("RES_TOK_4943");
            }
        }

        public static string RES_TOK_4944 {
            get {
                // The result of RC.GetStr is handed back as is. This getter does no null or empty
                // check, no trimming and no formatting, so any such handling must happen at the
                // call site.
                return RC.GetStr("RES_TOK_4944");
            }
        }

        public static string RES_TOK_4945 {
            get {
                // Nothing here catches exceptions, so anything RC.GetStr throws for this key
                // propagates directly out of the property read to the caller.
                return RC.GetStr("RES_TOK_4945");
            }
        }

        public static string RES_TOK_4946 {
            get {
                // The key is a compile-time constant literal, so no string is built or
                // concatenated at run time to form it; the same constant text is passed on every
                // read.
                return RC.GetStr("RES_TOK_4946");
            }
        }

        public static string RES_TOK_4947 {
            get {
                return RC.GetStr("RES_TOK_4947");
            }
        }

        public static string RES_TOK_4948 {
            get {
                return RC.GetStr("RES_TOK_4948");
            }
        }

        /// <summary>
        /// RES_TOK_4949 is followed by RES_TOK_495 rather than RES_TOK_4950 because names are
        /// compared character by character. Both begin "RES_TOK_49", then '4' sorts before '5', so
        /// every 494x name comes first.
        /// </summary>
        public static string RES_TOK_4949 {
            get {
                return RC.GetStr("RES_TOK_4949");
            }
        }

        /// <summary>
        /// This is a three-digit name placed inside the four-digit run. By ordinal comparison
        /// "RES_TOK_495" sorts after "RES_TOK_4949" because '5' beats '4' at the third digit, and
        /// before "RES_TOK_4950" because it is a prefix of it and the shorter string comes first. A
        /// new entry belongs wherever its name falls under this same rule.
        /// </summary>
        public static string RES_TOK_495 {
            get {
                return RC.GetStr("RES_TOK_495");
            }
        }

        /// <summary>
        /// Names here differ only in their trailing digits, so a typo in the literal (for example
        /// "RES_TOK_4905" for "RES_TOK_4950") still compiles and requests a different key. Checking
        /// that the literal equals the property name is the only safeguard visible in this code.
        /// </summary>
        public static string RES_TOK_4950 {
            get {
                return RC.GetStr("RES_TOK_4950");
            }
        }

        public static string RES_TOK_4951 {
            get {
                return RC.GetStr("RES_TOK_4951");
            }
        }

        public static string RES_TOK_4952 {
            get {
                return RC.GetStr("RES_TOK_4952");
            }
        }

        public static string RES_TOK_4953 {
            get {
                return RC.GetStr("RES_TOK_4953");
            }
        }

        public static string RES_TOK_4954 {
            get {
                return RC.GetStr("RES_TOK_4954");
            }
        }

        public static string RES_TOK_4955 {
            get {
                return RC.GetStr("RES_TOK_4955");
            }
        }

        public static string RES_TOK_4956 {
            get {
                return RC.GetStr("RES_TOK_4956");
            }
        }

        public static string RES_TOK_4957 {
            get {
                return RC.GetStr("RES_TOK_4957");
            }
        }

        public static string RES_TOK_4958 {
            get {
                return RC.GetStr("RES_TOK_4958");
            }
        }

        public static string RES_TOK_4959 {
            get {
                return RC.GetStr("RES_TOK_4959");
            }
        }

        /// <summary>
        /// RES_TOK_496 falls between RES_TOK_4959 and RES_TOK_4960. Comparing "4959" with "496",
        /// the third digits are '5' and '6', so 4959 sorts first. Against "4960", "496" is a prefix
        /// and therefore sorts first.
        /// </summary>
        public static string RES_TOK_496 {
            get {
                return RC.GetStr("RES_TOK_496");
            }
        }

        public static string RES_TOK_4960 {
            get {
                return RC.GetStr("RES_TOK_4960");
            }
        }

        public static string RES_TOK_4961 {
            get {
                return RC.GetStr("RES_TOK_4961");
            }
        }

        public static string RES_TOK_4962 {
            get {
                return RC.GetStr("RES_TOK_4962");
            }
        }

        public static string RES_TOK_4963 {
            get {
                return RC.GetStr("RES_TOK_4963");
            }
        }

        public static string RES_TOK_4964 {
            get {
                return RC.GetStr("RES_TOK_4964");
            }
        }

        public static string RES_TOK_4965 {
            get {
                return RC.GetStr("RES_TOK_4965");
            }
        }

        public static string RES_TOK_4966 {
            get {
                return RC.GetStr("RES_TOK_4966");
            }
        }

        public static string RES_TOK_4967 {
            get {
                return RC.GetStr("RES_TOK_4967");
            }
        }

        public static string RES_TOK_4968 {
            get {
                return RC.GetStr("RES_TOK_4968");
            }
        }

        public static string RES_TOK_4969 {
            get {
                return RC.GetStr("RES_TOK_4969");
            }
        }

        /// <summary>
        /// The same prefix rule places RES_TOK_497 after RES_TOK_4969 and before RES_TOK_4970. Like
        /// every other member, its getter forwards exactly its own name and nothing else.
        /// </summary>
        public static string RES_TOK_497 {
            get {
                return RC.GetStr("RES_TOK_497");
            }
        }

        public static string RES_TOK_4970 {
            get {
                return RC.GetStr("RES_TOK_4970");
            }
        }

        public static string RES_TOK_4971 {
            get {
                return RC.GetStr("RES_TOK_4971");
            }
        }

        public static string RES_TOK_4972 {
            get {
                return RC.GetStr("RES_TOK_4972");
            }
        }

        public static string RES_TOK_4973 {
            get {
                return RC.GetStr("RES_TOK_4973");
            }
        }

        public static string RES_TOK_4974 {
            get {
                return RC.GetStr("RES_TOK_4974");
            }
        }

        public static string RES_TOK_4975 {
            get {
                return RC.GetStr("RES_TOK_4975");
            }
        }

        public static string RES_TOK_4976 {
            get {
                return RC.GetStr("RES_TOK_4976");
            }
        }

        public static string RES_TOK_4977 {
            get {
                return RC.GetStr("RES_TOK_4977");
            }
        }

        public static string RES_TOK_4978 {
            get {
                return RC.GetStr("RES_TOK_4978");
            }
        }

        public static string RES_TOK_4979 {
            get {
                return RC.GetStr("RES_TOK_4979");
            }
        }

        /// <summary>
        /// RES_TOK_498 sorts after RES_TOK_4979 because '8' follows '7' at the third digit, and
        /// before RES_TOK_4980 because it is that name's prefix.
        /// </summary>
        public static string RES_TOK_498 {
            get {
                return RC.GetStr("RES_TOK_498");
            }
        }

        public static string RES_TOK_4980 {
            get {
                return RC.GetStr("RES_TOK_4980");
            }
        }

        public static string RES_TOK_4981 {
            get {
                return RC.GetStr("RES_TOK_4981");
            }
        }

        public static string RES_TOK_4982 {
            get {
                return RC.GetStr("RES_TOK_4982");
            }
        }

        public static string RES_TOK_4983 {
            get {
                return RC.GetStr("RES_TOK_4983");
            }
        }

        public static string RES_TOK_4984 {
            get {
                return RC.GetStr("RES_TOK_4984");
            }
        }

        public static string RES_TOK_4985 {
            get {
                return RC.GetStr("RES_TOK_4985");
            }
        }

        public static string RES_TOK_4986 {
            get {
                return RC.GetStr("RES_TOK_4986");
            }
        }

        public static string RES_TOK_4987 {
            get {
                return RC.GetStr("RES_TOK_4987");
            }
        }

        public static string RES_TOK_4988 {
            get {
                return RC.GetStr("RES_TOK_4988");
            }
        }

        public static string RES_TOK_4989 {
            get {
                return RC.GetStr("RES_TOK_4989");
            }
        }

        /// <summary>
        /// RES_TOK_499 is the last three-digit name starting "49". It precedes RES_TOK_4990 to
        /// RES_TOK_4999, which all extend it with one more digit.
        /// </summary>
        public static string RES_TOK_499 {
            get {
                return RC.GetStr("RES_TOK_499");
            }
        }

        public static string RES_TOK_4990 {
            get {
                return RC.GetStr("RES_TOK_4990");
            }
        }

        public static string RES_TOK_4991 {
            get {
                return RC.GetStr("RES_TOK_4991");
            }
        }

        public static string RES_TOK_4992 {
            get {
                return RC.GetStr("RES_TOK_4992");
            }
        }

        public static string RES_TOK_4993 {
            get {
                return RC.GetStr("RES_TOK_4993");
            }
        }

        public static string RES_TOK_4994 {
            get {
                return RC.GetStr("RES_TOK_4994");
            }
        }

        public static string RES_TOK_4995 {
            get {
                return RC.GetStr("RES_TOK_4995");
            }
        }

        public static string RES_TOK_4996 {
            get {
                return RC.GetStr("RES_TOK_4996");
            }
        }

        public static string RES_TOK_4997 {
            get {
                return RC.GetStr("RES_TOK_4997");
            }
        }

        public static string RES_TOK_4998 {
            get {
                return RC.GetStr("RES_TOK_4998");
            }
        }

        /// <summary>
        /// This is the last name beginning "RES_TOK_4". Every following name begins "RES_TOK_5",
        /// and among those the shortest one, RES_TOK_5, comes first.
        /// </summary>
        public static string RES_TOK_4999 {
            get {
                return RC.GetStr("RES_TOK_4999");
            }
        }

        /// <summary>
        /// RES_TOK_5 precedes RES_TOK_50, which precedes RES_TOK_500 and then RES_TOK_5000, because
        /// each is a prefix of the next and a shorter prefix sorts first. Numerically, these three
        /// members lie far outside the 4943 to 5199 span covered by the four-digit names around
        /// them. Their position comes purely from the character order.
        /// </summary>
        public static string RES_TOK_5 {
            get {
                return RC.GetStr("RES_TOK_5");
            }
        }

        /// <summary>
        /// RES_TOK_50 sits between RES_TOK_5 and RES_TOK_500. It is a distinct key, not an alias of
        /// RES_TOK_500 or RES_TOK_5000, and each of these makes its own call with its own literal.
        /// </summary>
        public static string RES_TOK_50 {
            get {
                return RC.GetStr("RES_TOK_50");
            }
        }

        /// <summary>
        /// RES_TOK_500 and RES_TOK_5000 differ by a single trailing zero. Because each property
        /// sends only its own literal, reading one never returns the other's value unless RC.GetStr
        /// itself maps both keys to the same text.
        /// </summary>
        public static string RES_TOK_500 {
            get {
                return RC.GetStr("RES_TOK_500");
            }
        }

        /// <summary>
        /// RES_TOK_5000 opens the four-digit run starting "500". It comes after RES_TOK_500 because
        /// "500" is its prefix.
        /// </summary>
        public static string RES_TOK_5000 {
            get {
                return RC.GetStr("RES_TOK_5000");
            }
        }

        public static string RES_TOK_5001 {
            get {
                return RC.GetStr("RES_TOK_5001");
            }
        }

        public static string RES_TOK_5002 {
            get {
                return RC.GetStr("RES_TOK_5002");
            }
        }

        public static string RES_TOK_5003 {
            get {
                return RC.GetStr("RES_TOK_5003");
            }
        }

        public static string RES_TOK_5004 {
            get {
                return RC.GetStr("RES_TOK_5004");
            }
        }

        public static string RES_TOK_5005 {
            get {
                return RC.GetStr("RES_TOK_5005");
            }
        }

        public static string RES_TOK_5006 {
            get {
                return RC.GetStr("RES_TOK_5006");
            }
        }

        public static string RES_TOK_5007 {
            get {
                return RC.GetStr("RES_TOK_5007");
            }
        }

        public static string RES_TOK_5008 {
            get {
                return RC.GetStr("RES_TOK_5008");
            }
        }

        public static string RES_TOK_5009 {
            get {
                return RC.GetStr("RES_TOK_5009");
            }
        }

        /// <summary>
        /// RES_TOK_501 lands after RES_TOK_5009 and before RES_TOK_5010. Comparing "5009" with
        /// "501", the third digits are '0' and '1', so 5009 sorts first, and "501" is a prefix of
        /// "5010".
        /// </summary>
        public static string RES_TOK_501 {
            get {
                return RC.GetStr("RES_TOK_501");
            }
        }

        /// <summary>
        /// From here on, each group of ten four-digit names, 501x, 502x and so on, is preceded by
        /// its three-digit prefix name. That is the pattern to follow when adding an entry.
        /// </summary>
        public static string RES_TOK_5010 {
            get {
                return RC.GetStr("RES_TOK_5010");
            }
        }

        public static string RES_TOK_5011 {
            get {
                return RC.GetStr("RES_TOK_5011");
            }
        }

        public static string RES_TOK_5012 {
            get {
                return RC.GetStr("RES_TOK_5012");
            }
        }

        public static string RES_TOK_5013 {
            get {
                return RC.GetStr("RES_TOK_5013");
            }
        }

        public static string RES_TOK_5014 {
            get {
                return RC.GetStr("RES_TOK_5014");
            }
        }

        public static string RES_TOK_5015 {
            get {
                return RC.GetStr("RES_TOK_5015");
            }
        }

        public static string RES_TOK_5016 {
            get {
                return RC.GetStr("RES_TOK_5016");
            }
        }

        public static string RES_TOK_5017 {
            get {
                return RC.GetStr("RES_TOK_5017");
            }
        }

        public static string RES_TOK_5018 {
            get {
                return RC.GetStr("RES_TOK_5018");
            }
        }

        public static string RES_TOK_5019 {
            get {
                return RC.GetStr("RES_TOK_5019");
            }
        }

        /// <summary>
        /// RES_TOK_502 sorts after RES_TOK_5019, since '1' is less than '2' at the third digit, and
        /// before RES_TOK_5020, of which it is a prefix.
        /// </summary>
        public static string RES_TOK_502 {
            get {
                return RC.GetStr("RES_TOK_502");
            }
        }

        public static string RES_TOK_5020 {
            get {
                return RC.GetStr("RES_TOK_5020");
            }
        }

        public static string RES_TOK_5021 {
            get {
                return RC.GetStr("RES_TOK_5021");
            }
        }

        public static string RES_TOK_5022 {
            get {
                return RC.GetStr("RES_TOK_5022");
            }
        }

        public static string RES_TOK_5023 {
            get {
                return RC.GetStr("RES_TOK_5023");
            }
        }

        public static string RES_TOK_5024 {
            get {
                return RC.GetStr("RES_TOK_5024");
            }
        }

        public static string RES_TOK_5025 {
            get {
                return RC.GetStr("RES_TOK_5025");
            }
        }

        public static string RES_TOK_5026 {
            get {
                return RC.GetStr("RES_TOK_5026");
            }
        }

        public static string RES_TOK_5027 {
            get {
                return RC.GetStr("RES_TOK_5027");
            }
        }

        public static string RES_TOK_5028 {
            get {
                return RC.GetStr("RES_TOK_5028");
            }
        }

        public static string RES_TOK_5029 {
            get {
                return RC.GetStr("RES_TOK_5029");
            }
        }

        /// <summary>
        /// RES_TOK_503 follows RES_TOK_5029 and precedes RES_TOK_5030 by the same character
        /// comparison. Its getter, like the others, holds no state.
        /// </summary>
        public static string RES_TOK_503 {
            get {
                return RC.GetStr("RES_TOK_503");
            }
        }

        public static string RES_TOK_5030 {
            get {
                return RC.GetStr("RES_TOK_5030");
            }
        }

        public static string RES_TOK_5031 {
            get {
                return RC.GetStr("RES_TOK_5031");
            }
        }

        public static string RES_TOK_5032 {
            get {
                return RC.GetStr("RES_TOK_5032");
            }
        }

        public static string RES_TOK_5033 {
            get {
                return RC.GetStr("RES_TOK_5033");
            }
        }

        public static string RES_TOK_5034 {
            get {
                return RC.GetStr("RES_TOK_5034");
            }
        }

        public static string RES_TOK_5035 {
            get {
                return RC.GetStr("RES_TOK_5035");
            }
        }

        public static string RES_TOK_5036 {
            get {
                return RC.GetStr("RES_TOK_5036");
            }
        }

        public static string RES_TOK_5037 {
            get {
                return RC.GetStr("RES_TOK_5037");
            }
        }

        public static string RES_TOK_5038 {
            get {
                return RC.GetStr("RES_TOK_5038");
            }
        }

        public static string RES_TOK_5039 {
            get {
                return RC.GetStr("RES_TOK_5039");
            }
        }

        /// <summary>
        /// RES_TOK_504 is placed between RES_TOK_5039 and RES_TOK_5040. Keeping this ordering lets
        /// a reader find any key by scanning the text, since nothing else in this code indexes the
        /// properties.
        /// </summary>
        public static string RES_TOK_504 {
            get {
                return RC.GetStr("RES_TOK_504");
            }
        }

        public static string RES_TOK_5040 {
            get {
                return RC.GetStr("RES_TOK_5040");
            }
        }

        public static string RES_TOK_5041 {
            get {
                return RC.GetStr("RES_TOK_5041");
            }
        }

        public static string RES_TOK_5042 {
            get {
                return RC.GetStr("RES_TOK_5042");
            }
        }

        public static string RES_TOK_5043 {
            get {
                return RC.GetStr("RES_TOK_5043");
            }
        }

        public static string RES_TOK_5044 {
            get {
                return RC.GetStr("RES_TOK_5044");
            }
        }

        public static string RES_TOK_5045 {
            get {
                return RC.GetStr("RES_TOK_5045");
            }
        }

        public static string RES_TOK_5046 {
            get {
                return RC.GetStr("RES_TOK_5046");
            }
        }

        public static string RES_TOK_5047 {
            get {
                return RC.GetStr("RES_TOK_5047");
            }
        }

        public static string RES_TOK_5048 {
            get {
                return RC.GetStr("RES_TOK_5048");
            }
        }

        public static string RES_TOK_5049 {
            get {
                return RC.GetStr("RES_TOK_5049");
            }
        }

        /// <summary>
        /// RES_TOK_505 sorts after RES_TOK_5049 and before RES_TOK_5050. Reading it calls RC.GetStr
        /// with "RES_TOK_505" and returns that result unchanged.
        /// </summary>
        public static string RES_TOK_505 {
            get {
                return RC.GetStr("RES_TOK_505");
            }
        }

        public static string RES_TOK_5050 {
            get {
                return RC.GetStr("RES_TOK_5050");
            }
        }

        public static string RES_TOK_5051 {
            get {
                return RC.GetStr("RES_TOK_5051");
            }
        }

        public static string RES_TOK_5052 {
            get {
                return RC.GetStr("RES_TOK_5052");
            }
        }

        public static string RES_TOK_5053 {
            get {
                return RC.GetStr("RES_TOK_5053");
            }
        }

        public static string RES_TOK_5054 {
            get {
                return RC.GetStr("RES_TOK_5054");
            }
        }

        public static string RES_TOK_5055 {
            get {
                return RC.GetStr("RES_TOK_5055");
            }
        }

        public static string RES_TOK_5056 {
            get {
                return RC.GetStr("RES_TOK_5056");
            }
        }

        public static string RES_TOK_5057 {
            get {
                return RC.GetStr("RES_TOK_5057");
            }
        }

        public static string RES_TOK_5058 {
            get {
                return RC.GetStr("RES_TOK_5058");
            }
        }

        public static string RES_TOK_5059 {
            get {
                return RC.GetStr("RES_TOK_5059");
            }
        }

        /// <summary>
        /// RES_TOK_506 follows RES_TOK_5059, since '5' is less than '6' at the third digit, and
        /// precedes RES_TOK_5060.
        /// </summary>
        public static string RES_TOK_506 {
            get {
                return RC.GetStr("RES_TOK_506");
            }
        }

        public static string RES_TOK_5060 {
            get {
                return RC.GetStr("RES_TOK_5060");
            }
        }

        public static string RES_TOK_5061 {
            get {
                return RC.GetStr("RES_TOK_5061");
            }
        }

        public static string RES_TOK_5062 {
            get {
                return RC.GetStr("RES_TOK_5062");
            }
        }

        public static string RES_TOK_5063 {
            get {
                return RC.GetStr("RES_TOK_5063");
            }
        }

        public static string RES_TOK_5064 {
            get {
                return RC.GetStr("RES_TOK_5064");
            }
        }

        public static string RES_TOK_5065 {
            get {
                return RC.GetStr("RES_TOK_5065");
            }
        }

        public static string RES_TOK_5066 {
            get {
                return RC.GetStr("RES_TOK_5066");
            }
        }

        public static string RES_TOK_5067 {
            get {
                return RC.GetStr("RES_TOK_5067");
            }
        }

        public static string RES_TOK_5068 {
            get {
                return RC.GetStr("RES_TOK_5068");
            }
        }

        public static string RES_TOK_5069 {
            get {
                return RC.GetStr("RES_TOK_5069");
            }
        }

        /// <summary>
        /// RES_TOK_507 comes between RES_TOK_5069 and RES_TOK_5070. Any exception from the call
        /// surfaces on the property read, so a caller reading several of these properties in
        /// sequence stops at the first failing one.
        /// </summary>
        public static string RES_TOK_507 {
            get {
                return RC.GetStr("RES_TOK_507");
            }
        }

        public static string RES_TOK_5070 {
            get {
                return RC.GetStr("RES_TOK_5070");
            }
        }

        public static string RES_TOK_5071 {
            get {
                return RC.GetStr("RES_TOK_5071");
            }
        }

        public static string RES_TOK_5072 {
            get {
                return RC.GetStr("RES_TOK_5072");
            }
        }

        public static string RES_TOK_5073 {
            get {
                return RC.GetStr("RES_TOK_5073");
            }
        }

        public static string RES_TOK_5074 {
            get {
                return RC.GetStr("RES_TOK_5074");
            }
        }

        public static string RES_TOK_5075 {
            get {
                return RC.GetStr("RES_TOK_5075");
            }
        }

        public static string RES_TOK_5076 {
            get {
                return RC.GetStr("RES_TOK_5076");
            }
        }

        public static string RES_TOK_5077 {
            get {
                return RC.GetStr("RES_TOK_5077");
            }
        }

        public static string RES_TOK_5078 {
            get {
                return RC.GetStr("RES_TOK_5078");
            }
        }

        public static string RES_TOK_5079 {
            get {
                return RC.GetStr("RES_TOK_5079");
            }
        }

        /// <summary>
        /// RES_TOK_508 sorts after RES_TOK_5079 and before RES_TOK_5080, again because the shorter
        /// name is the prefix of the longer one that follows.
        /// </summary>
        public static string RES_TOK_508 {
            get {
                return RC.GetStr("RES_TOK_508");
            }
        }

        public static string RES_TOK_5080 {
            get {
                return RC.GetStr("RES_TOK_5080");
            }
        }

        public static string RES_TOK_5081 {
            get {
                return RC.GetStr("RES_TOK_5081");
            }
        }

        public static string RES_TOK_5082 {
            get {
                return RC.GetStr("RES_TOK_5082");
            }
        }

        public static string RES_TOK_5083 {
            get {
                return RC.GetStr("RES_TOK_5083");
            }
        }

        public static string RES_TOK_5084 {
            get {
                return RC.GetStr("RES_TOK_5084");
            }
        }

        public static string RES_TOK_5085 {
            get {
                return RC.GetStr("RES_TOK_5085");
            }
        }

        public static string RES_TOK_5086 {
            get {
                return RC.GetStr("RES_TOK_5086");
            }
        }

        public static string RES_TOK_5087 {
            get {
                return RC.GetStr("RES_TOK_5087");
            }
        }

        public static string RES_TOK_5088 {
            get {
                return RC.GetStr("RES_TOK_5088");
            }
        }

        public static string RES_TOK_5089 {
            get {
                return RC.GetStr("RES_TOK_5089");
            }
        }

        /// <summary>
        /// RES_TOK_509 follows RES_TOK_5089 and precedes RES_TOK_5090. It is the last three-digit
        /// name beginning "50" before the run moves on to names starting "51".
        /// </summary>
        public static string RES_TOK_509 {
            get {
                return RC.GetStr("RES_TOK_509");
            }
        }

        public static string RES_TOK_5090 {
            get {
                return RC.GetStr("RES_TOK_5090");
            }
        }

        public static string RES_TOK_5091 {
            get {
                return RC.GetStr("RES_TOK_5091");
            }
        }

        public static string RES_TOK_5092 {
            get {
                return RC.GetStr("RES_TOK_5092");
            }
        }

        public static string RES_TOK_5093 {
            get {
                return RC.GetStr("RES_TOK_5093");
            }
        }

        public static string RES_TOK_5094 {
            get {
                return RC.GetStr("RES_TOK_5094");
            }
        }

        public static string RES_TOK_5095 {
            get {
                return RC.GetStr("RES_TOK_5095");
            }
        }

        public static string RES_TOK_5096 {
            get {
                return RC.GetStr("RES_TOK_5096");
            }
        }

        public static string RES_TOK_5097 {
            get {
                return RC.GetStr("RES_TOK_5097");
            }
        }

        public static string RES_TOK_5098 {
            get {
                return RC.GetStr("RES_TOK_5098");
            }
        }

        /// <summary>
        /// RES_TOK_5099 is the last name starting "50". The next member, RES_TOK_51, sorts after it
        /// because its third digit '1' beats '0'.
        /// </summary>
        public static string RES_TOK_5099 {
            get {
                return RC.GetStr("RES_TOK_5099");
            }
        }

        /// <summary>
        /// RES_TOK_51 precedes RES_TOK_510, its one-digit extension, and every 51xx name.
        /// Numerically it stands far below its neighbours, but the ordering is by text.
        /// </summary>
        public static string RES_TOK_51 {
            get {
                return RC.GetStr("RES_TOK_51");
            }
        }

        /// <summary>
        /// RES_TOK_510 sits after RES_TOK_51 and before RES_TOK_5100. Both of those contain "510"
        /// only as text; each property still sends its own full literal.
        /// </summary>
        public static string RES_TOK_510 {
            get {
                return RC.GetStr("RES_TOK_510");
            }
        }

        public static string RES_TOK_5100 {
            get {
                return RC.GetStr("RES_TOK_5100");
            }
        }

        public static string RES_TOK_5101 {
            get {
                return RC.GetStr("RES_TOK_5101");
            }
        }

        public static string RES_TOK_5102 {
            get {
                return RC.GetStr("RES_TOK_5102");
            }
        }

        public static string RES_TOK_5103 {
            get {
                return RC.GetStr("RES_TOK_5103");
            }
        }

        public static string RES_TOK_5104 {
            get {
                return RC.GetStr("RES_TOK_5104");
            }
        }

        public static string RES_TOK_5105 {
            get {
                return RC.GetStr("RES_TOK_5105");
            }
        }

        public static string RES_TOK_5106 {
            get {
                return RC.GetStr("RES_TOK_5106");
            }
        }

        public static string RES_TOK_5107 {
            get {
                return RC.GetStr("RES_TOK_5107");
            }
        }

        public static string RES_TOK_5108 {
            get {
                return RC.GetStr("RES_TOK_5108");
            }
        }

        public static string RES_TOK_5109 {
            get {
                return RC.GetStr("RES_TOK_5109");
            }
        }

        /// <summary>
        /// RES_TOK_511 follows RES_TOK_5109 and precedes RES_TOK_5110 by character comparison of
        /// the third digit and then by prefix length.
        /// </summary>
        public static string RES_TOK_511 {
            get {
                return RC.GetStr("RES_TOK_511");
            }
        }

        public static string RES_TOK_5110 {
            get {
                return RC.GetStr("RES_TOK_5110");
            }
        }

        public static string RES_TOK_5111 {
            get {
                return RC.GetStr("RES_TOK_5111");
            }
        }

        public static string RES_TOK_5112 {
            get {
                return RC.GetStr("RES_TOK_5112");
            }
        }

        public static string RES_TOK_5113 {
            get {
                return RC.GetStr("RES_TOK_5113");
            }
        }

        public static string RES_TOK_5114 {
            get {
                return RC.GetStr("RES_TOK_5114");
            }
        }

        public static string RES_TOK_5115 {
            get {
                return RC.GetStr("RES_TOK_5115");
            }
        }

        public static string RES_TOK_5116 {
            get {
                return RC.GetStr("RES_TOK_5116");
            }
        }

        public static string RES_TOK_5117 {
            get {
                return RC.GetStr("RES_TOK_5117");
            }
        }

        public static string RES_TOK_5118 {
            get {
                return RC.GetStr("RES_TOK_5118");
            }
        }

        public static string RES_TOK_5119 {
            get {
                return RC.GetStr("RES_TOK_5119");
            }
        }

        /// <summary>
        /// RES_TOK_512 sits between RES_TOK_5119 and RES_TOK_5120. Two reads of it are independent
        /// calls; nothing here guarantees they return the same string object.
        /// </summary>
        public static string RES_TOK_512 {
            get {
                return RC.GetStr("RES_TOK_512");
            }
        }

        public static string RES_TOK_5120 {
            get {
                return RC.GetStr("RES_TOK_5120");
            }
        }

        public static string RES_TOK_5121 {
            get {
                return RC.GetStr("RES_TOK_5121");
            }
        }

        public static string RES_TOK_5122 {
            get {
                return RC.GetStr("RES_TOK_5122");
            }
        }

        public static string RES_TOK_5123 {
            get {
                return RC.GetStr("RES_TOK_5123");
            }
        }

        public static string RES_TOK_5124 {
            get {
                return RC.GetStr("RES_TOK_5124");
            }
        }

        public static string RES_TOK_5125 {
            get {
                return RC.GetStr("RES_TOK_5125");
            }
        }

        public static string RES_TOK_5126 {
            get {
                return RC.GetStr("RES_TOK_5126");
            }
        }

        public static string RES_TOK_5127 {
            get {
                return RC.GetStr("RES_TOK_5127");
            }
        }

        public static string RES_TOK_5128 {
            get {
                return RC.GetStr("RES_TOK_5128");
            }
        }

        public static string RES_TOK_5129 {
            get {
                return RC.GetStr("RES_TOK_5129");
            }
        }

        /// <summary>
        /// RES_TOK_513 sorts after RES_TOK_5129 and before RES_TOK_5130, keeping the
        /// three-digit-prefix-first pattern of the 51xx range.
        /// </summary>
        public static string RES_TOK_513 {
            get {
                return RC.GetStr("RES_TOK_513");
            }
        }

        public static string RES_TOK_5130 {
            get {
                return RC.GetStr("RES_TOK_5130");
            }
        }

        public static string RES_TOK_5131 {
            get {
                return RC.GetStr("RES_TOK_5131");
            }
        }

        public static string RES_TOK_5132 {
            get {
                return RC.GetStr("RES_TOK_5132");
            }
        }

        public static string RES_TOK_5133 {
            get {
                return RC.GetStr("RES_TOK_5133");
            }
        }

        public static string RES_TOK_5134 {
            get {
                return RC.GetStr("RES_TOK_5134");
            }
        }

        public static string RES_TOK_5135 {
            get {
                return RC.GetStr("RES_TOK_5135");
            }
        }

        public static string RES_TOK_5136 {
            get {
                return RC.GetStr("RES_TOK_5136");
            }
        }

        public static string RES_TOK_5137 {
            get {
                return RC.GetStr("RES_TOK_5137");
            }
        }

        public static string RES_TOK_5138 {
            get {
                return RC.GetStr("RES_TOK_5138");
            }
        }

        public static string RES_TOK_5139 {
            get {
                return RC.GetStr("RES_TOK_5139");
            }
        }

        /// <summary>
        /// RES_TOK_514 follows RES_TOK_5139 and precedes RES_TOK_5140. The returned value is
        /// whatever RC.GetStr yields, passed through without any change.
        /// </summary>
        public static string RES_TOK_514 {
            get {
                return RC.GetStr("RES_TOK_514");
            }
        }

        public static string RES_TOK_5140 {
            get {
                return RC.GetStr("RES_TOK_5140");
            }
        }

        public static string RES_TOK_5141 {
            get {
                return RC.GetStr("RES_TOK_5141");
            }
        }

        public static string RES_TOK_5142 {
            get {
                return RC.GetStr("RES_TOK_5142");
            }
        }

        public static string RES_TOK_5143 {
            get {
                return RC.GetStr("RES_TOK_5143");
            }
        }

        public static string RES_TOK_5144 {
            get {
                return RC.GetStr("RES_TOK_5144");
            }
        }

        public static string RES_TOK_5145 {
            get {
                return RC.GetStr("RES_TOK_5145");
            }
        }

        public static string RES_TOK_5146 {
            get {
                return RC.GetStr("RES_TOK_5146");
            }
        }

        public static string RES_TOK_5147 {
            get {
                return RC.GetStr("RES_TOK_5147");
            }
        }

        public static string RES_TOK_5148 {
            get {
                return RC.GetStr("RES_TOK_5148");
            }
        }

        public static string RES_TOK_5149 {
            get {
                return RC.GetStr("RES_TOK_5149");
            }
        }

        /// <summary>
        /// RES_TOK_515 comes after RES_TOK_5149 because '5' is greater than '4' at the third digit.
        /// The names that follow start with "515" and extend it with one more digit.
        /// </summary>
        public static string RES_TOK_515 {
            get {
                return RC.GetStr("RES_TOK_515");
            }
        }

        public static string RES_TOK_5151 {
            get {
                return RC.GetStr("RES_TOK_5151");
            }
        }

        public static string RES_TOK_5152 {
            get {
                return RC.GetStr("RES_TOK_5152");
            }
        }

        public static string RES_TOK_5153 {
            get {
                return RC.GetStr("RES_TOK_5153");
            }
        }

        public static string RES_TOK_5155 {
            get {
                return RC.GetStr("RES_TOK_5155");
            }
        }

        public static string RES_TOK_5156 {
            get {
                return RC.GetStr("RES_TOK_5156");
            }
        }

        public static string RES_TOK_5157 {
            get {
                return RC.GetStr("RES_TOK_5157");
            }
        }

        public static string RES_TOK_5158 {
            get {
                return RC.GetStr("RES_TOK_5158");
            }
        }

        public static string RES_TOK_5159 {
            get {
                return RC.GetStr("RES_TOK_5159");
            }
        }

        /// <summary>
        /// RES_TOK_516 sorts after RES_TOK_5159 and before RES_TOK_5160 by the same text ordering
        /// used throughout.
        /// </summary>
        public static string RES_TOK_516 {
            get {
                return RC.GetStr("RES_TOK_516");
            }
        }

        public static string RES_TOK_5160 {
            get {
                return RC.GetStr("RES_TOK_5160");
            }
        }

        public static string RES_TOK_5161 {
            get {
                return RC.GetStr("RES_TOK_5161");
            }
        }

        public static string RES_TOK_5162 {
            get {
                return RC.GetStr("RES_TOK_5162");
            }
        }

        public static string RES_TOK_5163 {
            get {
                return RC.GetStr("RES_TOK_5163");
            }
        }

        public static string RES_TOK_5164 {
            get {
                return RC.GetStr("RES_TOK_5164");
            }
        }

        public static string RES_TOK_5165 {
            get {
                return RC.GetStr("RES_TOK_5165");
            }
        }

        public static string RES_TOK_5166 {
            get {
                return RC.GetStr("RES_TOK_5166");
            }
        }

        public static string RES_TOK_5167 {
            get {
                return RC.GetStr("RES_TOK_5167");
            }
        }

        public static string RES_TOK_5168 {
            get {
                return RC.GetStr("RES_TOK_5168");
            }
        }

        public static string RES_TOK_5169 {
            get {
                return RC.GetStr("RES_TOK_5169");
            }
        }

        /// <summary>
        /// RES_TOK_517 lies between RES_TOK_5169 and RES_TOK_5170. As elsewhere, editing the
        /// literal alone would change the key requested while callers keep using the same property
        /// name.
        /// </summary>
        public static string RES_TOK_517 {
            get {
                return RC.GetStr("RES_TOK_517");
            }
        }

        public static string RES_TOK_5170 {
            get {
                return RC.GetStr("RES_TOK_5170");
            }
        }

        public static string RES_TOK_5171 {
            get {
                return RC.GetStr("RES_TOK_5171");
            }
        }

        public static string RES_TOK_5172 {
            get {
                return RC.GetStr("RES_TOK_5172");
            }
        }

        public static string RES_TOK_5173 {
            get {
                return RC.GetStr("RES_TOK_5173");
            }
        }

        public static string RES_TOK_5174 {
            get {
                return RC.GetStr("RES_TOK_5174");
            }
        }

        public static string RES_TOK_5175 {
            get {
                return RC.GetStr("RES_TOK_5175");
            }
        }

        public static string RES_TOK_5176 {
            get {
                return RC.GetStr("RES_TOK_5176");
            }
        }

        public static string RES_TOK_5177 {
            get {
                return RC.GetStr("RES_TOK_5177");
            }
        }

        public static string RES_TOK_5178 {
            get {
                return RC.GetStr("RES_TOK_5178");
            }
        }

        public static string RES_TOK_5179 {
            get {
                return RC.GetStr("RES_TOK_5179");
            }
        }

        /// <summary>
        /// RES_TOK_518 follows RES_TOK_5179 and precedes RES_TOK_5180. The getter makes one call
        /// and returns, with no branching or fallback.
        /// </summary>
        public static string RES_TOK_518 {
            get {
                return RC.GetStr("RES_TOK_518");
            }
        }

        public static string RES_TOK_5180 {
            get {
                return RC.GetStr("RES_TOK_5180");
            }
        }

        public static string RES_TOK_5181 {
            get {
                return RC.GetStr("RES_TOK_5181");
            }
        }

        public static string RES_TOK_5182 {
            get {
                return RC.GetStr("RES_TOK_5182");
            }
        }

        public static string RES_TOK_5183 {
            get {
                return RC.GetStr("RES_TOK_5183");
            }
        }

        public static string RES_TOK_5184 {
            get {
                return RC.GetStr("RES_TOK_5184");
            }
        }

        public static string RES_TOK_5185 {
            get {
                return RC.GetStr("RES_TOK_5185");
            }
        }

        public static string RES_TOK_5186 {
            get {
                return RC.GetStr("RES_TOK_5186");
            }
        }

        public static string RES_TOK_5187 {
            get {
                return RC.GetStr("RES_TOK_5187");
            }
        }

        public static string RES_TOK_5188 {
            get {
                return RC.GetStr("RES_TOK_5188");
            }
        }

        public static string RES_TOK_5189 {
            get {
                return RC.GetStr("RES_TOK_5189");
            }
        }

        /// <summary>
        /// RES_TOK_519 sorts after RES_TOK_5189 and before RES_TOK_5190. It is the last three-digit
        /// name in this run.
        /// </summary>
        public static string RES_TOK_519 {
            get {
                return RC.GetStr("RES_TOK_519");
            }
        }

        public static string RES_TOK_5190 {
            get {
                return RC.GetStr("RES_TOK_5190");
            }
        }

        public static string RES_TOK_5191 {
            get {
                return RC.GetStr("RES_TOK_5191");
            }
        }

        public static string RES_TOK_5192 {
            get {
                return RC.GetStr("RES_TOK_5192");
            }
        }

        public static string RES_TOK_5193 {
            get {
                return RC.GetStr("RES_TOK_5193");
            }
        }

        public static string RES_TOK_5194 {
            get {
                return RC.GetStr("RES_TOK_5194");
            }
        }

        public static string RES_TOK_5195 {
            get {
                return RC.GetStr("RES_TOK_5195");
            }
        }

        public static string RES_TOK_5196 {
            get {
                return RC.GetStr("RES_TOK_5196");
            }
        }

        public static string RES_TOK_5197 {
            get {
                return RC.GetStr("RES_TOK_5197");
            }
        }

        public static string RES_TOK_5198 {
            get {
                return RC.GetStr("RES_TOK_5198");
            }
        }

        /// <summary>
        /// RES_TOK_5199 is the final member here and sorts last because no remaining name beginning
        /// "RES_TOK_5" compares greater. Like every getter above, it forwards its own name
        /// unchanged as the key.
        /// </summary>
        public static string RES_TOK_5199 {
            get {
                return RC.GetStr("RES_TOK_5199");
            }
        }
    }
}
