/*
 * Exposes a run of resource tokens as static read-only string properties on RS, and each one
 * passes a fixed key to RC.GetStr and returns the result unchanged. The key is always the literal
 * spelling of the property's own name, so RES_TOK_18870 asks for "RES_TOK_18870". The getters
 * store, cache and transform nothing, so they share no state and can be read in any order, and
 * every read makes a new call. Members are laid out in ordinal string order of their names rather
 * than numeric order. That is why shorter keys such as RES_TOK_189 and RES_TOK_19 sit among the
 * five-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report {
    using Jalterel.Core.ResourceStrings;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class RS {
        
        /// <summary>
        /// Every property in this class follows this pattern: a get-only static string property
        /// whose body is RC.GetStr with a string literal identical to the property name. The
        /// literal is separate from the identifier. Renaming the property leaves the key it fetches
        /// unchanged, and editing only the literal makes the property fetch a different entry. The
        /// compiler checks neither case, so name and literal must be changed together.
        /// </summary>
        public static string RES_TOK_18870 {
            // There is no setter, so assigning to RS.RES_TOK_18870 fails to compile. Because RS is
            // a static class it cannot be instantiated, and every property is reached through the
            // type name, as in RS.RES_TOK_18870.
            get {
                // The result of RC.GetStr goes straight back to the caller with no null check,
                // trimming or formatting. If that call throws for a key, the exception passes
                // through this getter unhandled.
                return RC.GetStr("RES_TOK_18870");
            }
        }
        
        public static string RES_TOK_18871 {
            get {
                return RC.GetStr("RES_TOK_18871");
            }
        }
        
        public static string RES_TOK_18872 {
            get {
                return RC.GetStr("RES_TOK_18872");
            }
        }
        
        public static string RES_TOK_18873 {
            get {
                return RC.GetStr("RES_TOK_18873");
            }
        }
        
        public static string RES_TOK_18874 {
            get {
                return RC.GetStr("RES_TOK_18874");
            }
        }
        
        public static string RES_TOK_18875 {
            get {
                return RC.GetStr("RES_TOK_18875");
            }
        }
        
        public static string RES_TOK_18876 {
            get {
                return RC.GetStr("RES_TOK_18876");
            }
        }
        
        public static string RES_TOK_18877 {
            get {
                return RC.GetStr("RES_TOK_18877");
            }
        }
        
        public static string RES_TOK_18878 {
            get {
                return RC.GetStr("RES_TOK_18878");
            }
        }
        
        public static string RES_TOK_18879 {
            get {
                return RC.GetStr("RES_TOK_18879");
            }
        }
        
        /// <summary>
        /// This four-digit key sits between RES_TOK_18879 and RES_TOK_18880 because names are
        /// compared character by character. "18879" and "1888" share "188" and then '7' is less
        /// than '8', so 18879 comes first. "1888" is a prefix of "18880", and the shorter string
        /// sorts first.
        /// </summary>
        public static string RES_TOK_1888 {
            get {
                return RC.GetStr("RES_TOK_1888");
            }
        }
        
        public static string RES_TOK_18880 {
            get {
                return RC.GetStr("RES_TOK_18880");
            }
        }
        
        public static string RES_TOK_18881 {
            get {
                return RC.GetStr("RES_TOK_18881");
            }
        }
        
        public static string RES_TOK_18882 {
            get {
                return RC.GetStr("RES_TOK_18882");
            }
        }
        
        public static string RES_TOK_18883 {
            get {
                return RC.GetStr("RES_TOK_18883");
            }
        }
        
        public static string RES_TOK_18884 {
            get {
                return RC.GetStr("RES_TOK_18884");
            }
        }
        
        public static string RES_TOK_18885 {
            get {
                return RC.GetStr("RES_TOK_18885");
            }
        }
        
        public static string RES_TOK_18886 {
            get {
                return RC.GetStr("RES_TOK_18886");
            }
        }
        
        public static string RES_TOK_18887 {
            get {
                return RC.GetStr("RES_TOK_18887");
            }
        }
        
        public static string RES_TOK_18888 {
            get {
                return RC.GetStr("RES_TOK_18888");
            }
        }
        
        public static string RES_TOK_18889 {
            get {
                return RC.GetStr("RES_TOK_18889");
            }
        }
        
        /// <summary>
        /// This follows the same prefix rule as RES_TOK_1888. "18889" against "1889" differs at the
        /// fourth character, where '8' is less than '9', and "1889" is a prefix of "18890". So
        /// RES_TOK_1889 closes the 1888x run and opens the 1889x run.
        /// </summary>
        public static string RES_TOK_1889 {
            get {
                return RC.GetStr("RES_TOK_1889");
            }
        }
        
        public static string RES_TOK_18890 {
            get {
                return RC.GetStr("RES_TOK_18890");
            }
        }
        
        public static string RES_TOK_18891 {
            get {
                return RC.GetStr("RES_TOK_18891");
            }
        }
        
        public static string RES_TOK_18892 {
            get {
                return RC.GetStr("RES_TOK_18892");
            }
        }
        
        public static string RES_TOK_18893 {
            get {
                return RC.GetStr("RES_TOK_18893");
            }
        }
        
        public static string RES_TOK_18894 {
            get {
                return RC.GetStr("RES_TOK_18894");
            }
        }
        
        public static string RES_TOK_18895 {
            get {
                return RC.GetStr("RES_TOK_18895");
            }
        }
        
        public static string RES_TOK_18896 {
            get {
                return RC.GetStr("RES_TOK_18896");
            }
        }
        
        public static string RES_TOK_18897 {
            get {
                return RC.GetStr("RES_TOK_18897");
            }
        }
        
        public static string RES_TOK_18898 {
            get {
                return RC.GetStr("RES_TOK_18898");
            }
        }
        
        public static string RES_TOK_18899 {
            get {
                return RC.GetStr("RES_TOK_18899");
            }
        }
        
        /// <summary>
        /// This follows RES_TOK_18899 even though 189 is numerically far below 18870. "18899" and
        /// "189" share "18", and at the third character '8' is less than '9'. The lowest and
        /// highest numbers here therefore do not bound every key in the class, only the five-digit
        /// ones.
        /// </summary>
        public static string RES_TOK_189 {
            get {
                return RC.GetStr("RES_TOK_189");
            }
        }
        
        /// <summary>
        /// The order RES_TOK_189, RES_TOK_1890, RES_TOK_18900 comes from the prefix rule applied
        /// twice. "189" is a prefix of "1890", which is a prefix of "18900", so each shorter name
        /// comes first.
        /// </summary>
        public static string RES_TOK_1890 {
            get {
                return RC.GetStr("RES_TOK_1890");
            }
        }
        
        public static string RES_TOK_18900 {
            get {
                return RC.GetStr("RES_TOK_18900");
            }
        }
        
        public static string RES_TOK_18901 {
            get {
                return RC.GetStr("RES_TOK_18901");
            }
        }
        
        public static string RES_TOK_18902 {
            get {
                return RC.GetStr("RES_TOK_18902");
            }
        }
        
        public static string RES_TOK_18903 {
            get {
                return RC.GetStr("RES_TOK_18903");
            }
        }
        
        public static string RES_TOK_18904 {
            get {
                return RC.GetStr("RES_TOK_18904");
            }
        }
        
        public static string RES_TOK_18905 {
            get {
                return RC.GetStr("RES_TOK_18905");
            }
        }
        
        public static string RES_TOK_18906 {
            get {
                return RC.GetStr("RES_TOK_18906");
            }
        }
        
        public static string RES_TOK_18907 {
            get {
                return RC.GetStr("RES_TOK_18907");
            }
        }
        
        public static string RES_TOK_18908 {
            get {
                return RC.GetStr("RES_TOK_18908");
            }
        }
        
        public static string RES_TOK_18909 {
            get {
                return RC.GetStr("RES_TOK_18909");
            }
        }
        
        /// <summary>
        /// The key suffix is the decimal number after "RES_TOK_" with no zero padding, so names
        /// differ in length. Whenever both exist, a four-digit name RES_TOK_abcd sits directly
        /// before RES_TOK_abcd0. Here RES_TOK_1891 comes after RES_TOK_18909 and before
        /// RES_TOK_18910.
        /// </summary>
        public static string RES_TOK_1891 {
            get {
                return RC.GetStr("RES_TOK_1891");
            }
        }
        
        public static string RES_TOK_18910 {
            get {
                return RC.GetStr("RES_TOK_18910");
            }
        }
        
        public static string RES_TOK_18911 {
            get {
                return RC.GetStr("RES_TOK_18911");
            }
        }
        
        public static string RES_TOK_18912 {
            get {
                return RC.GetStr("RES_TOK_18912");
            }
        }
        
        public static string RES_TOK_18913 {
            get {
                return RC.GetStr("RES_TOK_18913");
            }
        }
        
        public static string RES_TOK_18914 {
            get {
                return RC.GetStr("RES_TOK_18914");
            }
        }
        
        public static string RES_TOK_18915 {
            get {
                return RC.GetStr("RES_TOK_18915");
            }
        }
        
        public static string RES_TOK_18916 {
            get {
                return RC.GetStr("RES_TOK_18916");
            }
        }
        
        public static string RES_TOK_18917 {
            get {
                return RC.GetStr("RES_TOK_18917");
            }
        }
        
        public static string RES_TOK_18918 {
            get {
                return RC.GetStr("RES_TOK_18918");
            }
        }
        
        public static string RES_TOK_18919 {
            get {
                return RC.GetStr("RES_TOK_18919");
            }
        }
        
        public static string RES_TOK_1892 {
            get {
                return RC.GetStr("RES_TOK_1892");
            }
        }
        
        public static string RES_TOK_18920 {
            get {
                return RC.GetStr("RES_TOK_18920");
            }
        }
        
        public static string RES_TOK_18921 {
            get {
                return RC.GetStr("RES_TOK_18921");
            }
        }
        
        public static string RES_TOK_18922 {
            get {
                return RC.GetStr("RES_TOK_18922");
            }
        }
        
        public static string RES_TOK_18923 {
            get {
                return RC.GetStr("RES_TOK_18923");
            }
        }
        
        public static string RES_TOK_18924 {
            get {
                return RC.GetStr("RES_TOK_18924");
            }
        }
        
        public static string RES_TOK_18925 {
            get {
                return RC.GetStr("RES_TOK_18925");
            }
        }
        
        public static string RES_TOK_18926 {
            get {
                return RC.GetStr("RES_TOK_18926");
            }
        }
        
        public static string RES_TOK_18927 {
            get {
                return RC.GetStr("RES_TOK_18927");
            }
        }
        
        public static string RES_TOK_18928 {
            get {
                return RC.GetStr("RES_TOK_18928");
            }
        }
        
        public static string RES_TOK_18929 {
            get {
                return RC.GetStr("RES_TOK_18929");
            }
        }
        
        public static string RES_TOK_1893 {
            get {
                return RC.GetStr("RES_TOK_1893");
            }
        }
        
        public static string RES_TOK_18930 {
            get {
                return RC.GetStr("RES_TOK_18930");
            }
        }
        
        public static string RES_TOK_18931 {
            get {
                return RC.GetStr("RES_TOK_18931");
            }
        }
        
        public static string RES_TOK_18932 {
            get {
                return RC.GetStr("RES_TOK_18932");
            }
        }
        
        public static string RES_TOK_18933 {
            get {
                return RC.GetStr("RES_TOK_18933");
            }
        }
        
        public static string RES_TOK_18934 {
            get {
                return RC.GetStr("RES_TOK_18934");
            }
        }
        
        public static string RES_TOK_18935 {
            get {
                return RC.GetStr("RES_TOK_18935");
            }
        }
        
        public static string RES_TOK_18936 {
            get {
                return RC.GetStr("RES_TOK_18936");
            }
        }
        
        public static string RES_TOK_18937 {
            get {
                return RC.GetStr("RES_TOK_18937");
            }
        }
        
        public static string RES_TOK_18938 {
            get {
                return RC.GetStr("RES_TOK_18938");
            }
        }
        
        public static string RES_TOK_18939 {
            get {
                return RC.GetStr("RES_TOK_18939");
            }
        }
        
        public static string RES_TOK_1894 {
            get {
                return RC.GetStr("RES_TOK_1894");
            }
        }
        
        public static string RES_TOK_18940 {
            get {
                return RC.GetStr("RES_TOK_18940");
            }
        }
        
        public static string RES_TOK_18941 {
            get {
                return RC.GetStr("RES_TOK_18941");
            }
        }
        
        public static string RES_TOK_18942 {
            get {
                return RC.GetStr("RES_TOK_18942");
            }
        }
        
        public static string RES_TOK_18943 {
            get {
                return RC.GetStr("RES_TOK_18943");
            }
        }
        
        public static string RES_TOK_18944 {
            get {
                return RC.GetStr("RES_TOK_18944");
            }
        }
        
        public static string RES_TOK_18945 {
            get {
                return RC.GetStr("RES_TOK_18945");
            }
        }
        
        public static string RES_TOK_18946 {
            get {
                return RC.GetStr("RES_TOK_18946");
            }
        }
        
        public static string RES_TOK_18947 {
            get {
                return RC.GetStr("RES_TOK_18947");
            }
        }
        
        public static string RES_TOK_18948 {
            get {
                return RC.GetStr("RES_TOK_18948");
            }
        }
        
        public static string RES_TOK_18949 {
            get {
                return RC.GetStr("RES_TOK_18949");
            }
        }
        
        public static string RES_TOK_1895 {
            get {
                return RC.GetStr("RES_TOK_1895");
            }
        }
        
        public static string RES_TOK_18950 {
            get {
                return RC.GetStr("RES_TOK_18950");
            }
        }
        
        public static string RES_TOK_18951 {
            get {
                return RC.GetStr("RES_TOK_18951");
            }
        }
        
        public static string RES_TOK_18952 {
            get {
                return RC.GetStr("RES_TOK_18952");
            }
        }
        
        /// <summary>
        /// Two properties with the same name in one class do not compile. Adding a token whose name
        /// is already declared fails at build time rather than silently shadowing the existing one.
        /// </summary>
        public static string RES_TOK_18953 {
            get {
                return RC.GetStr("RES_TOK_18953");
            }
        }
        
        public static string RES_TOK_18954 {
            get {
                return RC.GetStr("RES_TOK_18954");
            }
        }
        
        public static string RES_TOK_18955 {
            get {
                return RC.GetStr("RES_TOK_18955");
            }
        }
        
        public static string RES_TOK_18956 {
            get {
                return RC.GetStr("RES_TOK_18956");
            }
        }
        
        public static string RES_TOK_18957 {
            get {
                return RC.GetStr("RES_TOK_18957");
            }
        }
        
        public static string RES_TOK_18958 {
            get {
                return RC.GetStr("RES_TOK_18958");
            }
        }
        
        public static string RES_TOK_18959 {
            get {
                return RC.GetStr("RES_TOK_18959");
            }
        }
        
        public static string RES_TOK_1896 {
            get {
                return RC.GetStr("RES_TOK_1896");
            }
        }
        
        public static string RES_TOK_18960 {
            get {
                return RC.GetStr("RES_TOK_18960");
            }
        }
        
        public static string RES_TOK_18961 {
            get {
                return RC.GetStr("RES_TOK_18961");
            }
        }
        
        public static string RES_TOK_18962 {
            get {
                return RC.GetStr("RES_TOK_18962");
            }
        }
        
        public static string RES_TOK_18963 {
            get {
                return RC.GetStr("RES_TOK_18963");
            }
        }
        
        public static string RES_TOK_18964 {
            get {
                return RC.GetStr("RES_TOK_18964");
            }
        }
        
        public static string RES_TOK_18965 {
            get {
                return RC.GetStr("RES_TOK_18965");
            }
        }
        
        public static string RES_TOK_18966 {
            get {
                return RC.GetStr("RES_TOK_18966");
            }
        }
        
        public static string RES_TOK_18967 {
            get {
                return RC.GetStr("RES_TOK_18967");
            }
        }
        
        public static string RES_TOK_18968 {
            get {
                return RC.GetStr("RES_TOK_18968");
            }
        }
        
        public static string RES_TOK_18969 {
            get {
                return RC.GetStr("RES_TOK_18969");
            }
        }
        
        public static string RES_TOK_1897 {
            get {
                return RC.GetStr("RES_TOK_1897");
            }
        }
        
        public static string RES_TOK_18970 {
            get {
                return RC.GetStr("RES_TOK_18970");
            }
        }
        
        public static string RES_TOK_18971 {
            get {
                return RC.GetStr("RES_TOK_18971");
            }
        }
        
        public static string RES_TOK_18972 {
            get {
                return RC.GetStr("RES_TOK_18972");
            }
        }
        
        public static string RES_TOK_18973 {
            get {
                return RC.GetStr("RES_TOK_18973");
            }
        }
        
        public static string RES_TOK_18974 {
            get {
                return RC.GetStr("RES_TOK_18974");
            }
        }
        
        public static string RES_TOK_18975 {
            get {
                return RC.GetStr("RES_TOK_18975");
            }
        }
        
        public static string RES_TOK_18976 {
            get {
                return RC.GetStr("RES_TOK_18976");
            }
        }
        
        public static string RES_TOK_18977 {
            get {
                return RC.GetStr("RES_TOK_18977");
            }
        }
        
        public static string RES_TOK_18978 {
            get {
                return RC.GetStr("RES_TOK_18978");
            }
        }
        
        public static string RES_TOK_18979 {
            get {
                return RC.GetStr("RES_TOK_18979");
            }
        }
        
        public static string RES_TOK_1898 {
            get {
                return RC.GetStr("RES_TOK_1898");
            }
        }
        
        public static string RES_TOK_18980 {
            get {
                return RC.GetStr("RES_TOK_18980");
            }
        }
        
        public static string RES_TOK_18981 {
            get {
                return RC.GetStr("RES_TOK_18981");
            }
        }
        
        public static string RES_TOK_18982 {
            get {
                return RC.GetStr("RES_TOK_18982");
            }
        }
        
        public static string RES_TOK_18983 {
            get {
                return RC.GetStr("RES_TOK_18983");
            }
        }
        
        public static string RES_TOK_18984 {
            get {
                return RC.GetStr("RES_TOK_18984");
            }
        }
        
        public static string RES_TOK_18985 {
            get {
                return RC.GetStr("RES_TOK_18985");
            }
        }
        
        public static string RES_TOK_18986 {
            get {
                return RC.GetStr("RES_TOK_18986");
            }
        }
        
        public static string RES_TOK_18987 {
            get {
                return RC.GetStr("RES_TOK_18987");
            }
        }
        
        public static string RES_TOK_18988 {
            get {
                return RC.GetStr("RES_TOK_18988");
            }
        }
        
        public static string RES_TOK_18989 {
            get {
                return RC.GetStr("RES_TOK_18989");
            }
        }
        
        public static string RES_TOK_1899 {
            get {
                return RC.GetStr("RES_TOK_1899");
            }
        }
        
        public static string RES_TOK_18990 {
            get {
                return RC.GetStr("RES_TOK_18990");
            }
        }
        
        public static string RES_TOK_18991 {
            get {
                return RC.GetStr("RES_TOK_18991");
            }
        }
        
        public static string RES_TOK_18992 {
            get {
                return RC.GetStr("RES_TOK_18992");
            }
        }
        
        public static string RES_TOK_18993 {
            get {
                return RC.GetStr("RES_TOK_18993");
            }
        }
        
        public static string RES_TOK_18994 {
            get {
                return RC.GetStr("RES_TOK_18994");
            }
        }
        
        public static string RES_TOK_18995 {
            get {
                return RC.GetStr("RES_TOK_18995");
            }
        }
        
        public static string RES_TOK_18996 {
            get {
                return RC.GetStr("RES_TOK_18996");
            }
        }
        
        public static string RES_TOK_18997 {
            get {
                return RC.GetStr("RES_TOK_18997");
            }
        }
        
        public static string RES_TOK_18998 {
            get {
                return RC.GetStr("RES_TOK_18998");
            }
        }
        
        public static string RES_TOK_18999 {
            get {
                return RC.GetStr("RES_TOK_18999");
            }
        }
        
        /// <summary>
        /// RES_TOK_19 comes after RES_TOK_18999 because "18999" and "19" differ at the second
        /// character, where '8' is less than '9'. From here on every name begins with "19", and
        /// "19" is a prefix of all of them, so it sorts first among them.
        /// </summary>
        public static string RES_TOK_19 {
            get {
                return RC.GetStr("RES_TOK_19");
            }
        }
        
        /// <summary>
        /// "19" is a prefix of "190", so RES_TOK_190 follows directly. It then comes before
        /// RES_TOK_1900 for the same reason.
        /// </summary>
        public static string RES_TOK_190 {
            get {
                return RC.GetStr("RES_TOK_190");
            }
        }
        
        /// <summary>
        /// Three names in a row are prefixes of one another: "190", "1900", "19000". Shortest first
        /// gives RES_TOK_190, RES_TOK_1900, RES_TOK_19000.
        /// </summary>
        public static string RES_TOK_1900 {
            get {
                return RC.GetStr("RES_TOK_1900");
            }
        }
        
        /// <summary>
        /// The five-digit run resumes at 19000. RES_TOK_19000 through RES_TOK_19009 follow in plain
        /// numeric order because they share every character except the last.
        /// </summary>
        public static string RES_TOK_19000 {
            get {
                return RC.GetStr("RES_TOK_19000");
            }
        }
        
        public static string RES_TOK_19001 {
            get {
                return RC.GetStr("RES_TOK_19001");
            }
        }
        
        public static string RES_TOK_19002 {
            get {
                return RC.GetStr("RES_TOK_19002");
            }
        }
        
        public static string RES_TOK_19003 {
            get {
                return RC.GetStr("RES_TOK_19003");
            }
        }
        
        public static string RES_TOK_19004 {
            get {
                return RC.GetStr("RES_TOK_19004");
            }
        }
        
        public static string RES_TOK_19005 {
            get {
                return RC.GetStr("RES_TOK_19005");
            }
        }
        
        public static string RES_TOK_19006 {
            get {
                return RC.GetStr("RES_TOK_19006");
            }
        }
        
        public static string RES_TOK_19007 {
            get {
                return RC.GetStr("RES_TOK_19007");
            }
        }
        
        public static string RES_TOK_19008 {
            get {
                return RC.GetStr("RES_TOK_19008");
            }
        }
        
        public static string RES_TOK_19009 {
            get {
                return RC.GetStr("RES_TOK_19009");
            }
        }
        
        /// <summary>
        /// RES_TOK_1901 follows RES_TOK_19009. "19009" and "1901" share "190", and at the fourth
        /// character '0' is less than '1'. It then comes before RES_TOK_19010 by the prefix rule.
        /// </summary>
        public static string RES_TOK_1901 {
            get {
                return RC.GetStr("RES_TOK_1901");
            }
        }
        
        public static string RES_TOK_19010 {
            get {
                return RC.GetStr("RES_TOK_19010");
            }
        }
        
        public static string RES_TOK_19011 {
            get {
                return RC.GetStr("RES_TOK_19011");
            }
        }
        
        public static string RES_TOK_19012 {
            get {
                return RC.GetStr("RES_TOK_19012");
            }
        }
        
        public static string RES_TOK_19013 {
            get {
                return RC.GetStr("RES_TOK_19013");
            }
        }
        
        public static string RES_TOK_19014 {
            get {
                return RC.GetStr("RES_TOK_19014");
            }
        }
        
        public static string RES_TOK_19015 {
            get {
                return RC.GetStr("RES_TOK_19015");
            }
        }
        
        public static string RES_TOK_19016 {
            get {
                return RC.GetStr("RES_TOK_19016");
            }
        }
        
        public static string RES_TOK_19017 {
            get {
                return RC.GetStr("RES_TOK_19017");
            }
        }
        
        public static string RES_TOK_19018 {
            get {
                return RC.GetStr("RES_TOK_19018");
            }
        }
        
        public static string RES_TOK_19019 {
            get {
                return RC.GetStr("RES_TOK_19019");
            }
        }
        
        /// <summary>
        /// The interleaving repeats every ten five-digit keys. RES_TOK_1902 sits between
        /// RES_TOK_19019 and RES_TOK_19020, traced the same way as RES_TOK_1901.
        /// </summary>
        public static string RES_TOK_1902 {
            get {
                return RC.GetStr("RES_TOK_1902");
            }
        }
        
        public static string RES_TOK_19020 {
            get {
                return RC.GetStr("RES_TOK_19020");
            }
        }
        
        public static string RES_TOK_19021 {
            get {
                return RC.GetStr("RES_TOK_19021");
            }
        }
        
        public static string RES_TOK_19022 {
            get {
                return RC.GetStr("RES_TOK_19022");
            }
        }
        
        public static string RES_TOK_19023 {
            get {
                return RC.GetStr("RES_TOK_19023");
            }
        }
        
        public static string RES_TOK_19024 {
            get {
                return RC.GetStr("RES_TOK_19024");
            }
        }
        
        public static string RES_TOK_19025 {
            get {
                return RC.GetStr("RES_TOK_19025");
            }
        }
        
        public static string RES_TOK_19026 {
            get {
                return RC.GetStr("RES_TOK_19026");
            }
        }
        
        public static string RES_TOK_19027 {
            get {
                return RC.GetStr("RES_TOK_19027");
            }
        }
        
        public static string RES_TOK_19028 {
            get {
                return RC.GetStr("RES_TOK_19028");
            }
        }
        
        public static string RES_TOK_19029 {
            get {
                return RC.GetStr("RES_TOK_19029");
            }
        }
        
        public static string RES_TOK_1903 {
            get {
                return RC.GetStr("RES_TOK_1903");
            }
        }
        
        public static string RES_TOK_19030 {
            get {
                return RC.GetStr("RES_TOK_19030");
            }
        }
        
        public static string RES_TOK_19031 {
            get {
                return RC.GetStr("RES_TOK_19031");
            }
        }
        
        public static string RES_TOK_19032 {
            get {
                return RC.GetStr("RES_TOK_19032");
            }
        }
        
        public static string RES_TOK_19033 {
            get {
                return RC.GetStr("RES_TOK_19033");
            }
        }
        
        public static string RES_TOK_19034 {
            get {
                return RC.GetStr("RES_TOK_19034");
            }
        }
        
        public static string RES_TOK_19035 {
            get {
                return RC.GetStr("RES_TOK_19035");
            }
        }
        
        public static string RES_TOK_19036 {
            get {
                return RC.GetStr("RES_TOK_19036");
            }
        }
        
        public static string RES_TOK_19037 {
            get {
                return RC.GetStr("RES_TOK_19037");
            }
        }
        
        public static string RES_TOK_19038 {
            get {
                return RC.GetStr("RES_TOK_19038");
            }
        }
        
        public static string RES_TOK_19039 {
            get {
                return RC.GetStr("RES_TOK_19039");
            }
        }
        
        public static string RES_TOK_1904 {
            get {
                return RC.GetStr("RES_TOK_1904");
            }
        }
        
        public static string RES_TOK_19040 {
            get {
                return RC.GetStr("RES_TOK_19040");
            }
        }
        
        public static string RES_TOK_19041 {
            get {
                return RC.GetStr("RES_TOK_19041");
            }
        }
        
        public static string RES_TOK_19042 {
            get {
                return RC.GetStr("RES_TOK_19042");
            }
        }
        
        public static string RES_TOK_19043 {
            get {
                return RC.GetStr("RES_TOK_19043");
            }
        }
        
        public static string RES_TOK_19044 {
            get {
                return RC.GetStr("RES_TOK_19044");
            }
        }
        
        public static string RES_TOK_19045 {
            get {
                return RC.GetStr("RES_TOK_19045");
            }
        }
        
        public static string RES_TOK_19046 {
            get {
                return RC.GetStr("RES_TOK_19046");
            }
        }
        
        public static string RES_TOK_19047 {
            get {
                return RC.GetStr("RES_TOK_19047");
            }
        }
        
        public static string RES_TOK_19048 {
            get {
                return RC.GetStr("RES_TOK_19048");
            }
        }
        
        public static string RES_TOK_19049 {
            get {
                return RC.GetStr("RES_TOK_19049");
            }
        }
        
        public static string RES_TOK_1905 {
            get {
                return RC.GetStr("RES_TOK_1905");
            }
        }
        
        public static string RES_TOK_19050 {
            get {
                return RC.GetStr("RES_TOK_19050");
            }
        }
        
        public static string RES_TOK_19051 {
            get {
                return RC.GetStr("RES_TOK_19051");
            }
        }
        
        public static string RES_TOK_19052 {
            get {
                return RC.GetStr("RES_TOK_19052");
            }
        }
        
        public static string RES_TOK_19053 {
            get {
                return RC.GetStr("RES_TOK_19053");
            }
        }
        
        public static string RES_TOK_19054 {
            get {
                return RC.GetStr("RES_TOK_19054");
            }
        }
        
        public static string RES_TOK_19055 {
            get {
                return RC.GetStr("RES_TOK_19055");
            }
        }
        
        public static string RES_TOK_19056 {
            get {
                return RC.GetStr("RES_TOK_19056");
            }
        }
        
        public static string RES_TOK_19057 {
            get {
                return RC.GetStr("RES_TOK_19057");
            }
        }
        
        public static string RES_TOK_19058 {
            get {
                return RC.GetStr("RES_TOK_19058");
            }
        }
        
        public static string RES_TOK_19059 {
            get {
                return RC.GetStr("RES_TOK_19059");
            }
        }
        
        public static string RES_TOK_1906 {
            get {
                return RC.GetStr("RES_TOK_1906");
            }
        }
        
        public static string RES_TOK_19060 {
            get {
                return RC.GetStr("RES_TOK_19060");
            }
        }
        
        public static string RES_TOK_19061 {
            get {
                return RC.GetStr("RES_TOK_19061");
            }
        }
        
        public static string RES_TOK_19062 {
            get {
                return RC.GetStr("RES_TOK_19062");
            }
        }
        
        public static string RES_TOK_19063 {
            get {
                return RC.GetStr("RES_TOK_19063");
            }
        }
        
        public static string RES_TOK_19064 {
            get {
                return RC.GetStr("RES_TOK_19064");
            }
        }
        
        public static string RES_TOK_19065 {
            get {
                return RC.GetStr("RES_TOK_19065");
            }
        }
        
        public static string RES_TOK_19066 {
            get {
                return RC.GetStr("RES_TOK_19066");
            }
        }
        
        public static string RES_TOK_19067 {
            get {
                return RC.GetStr("RES_TOK_19067");
            }
        }
        
        public static string RES_TOK_19068 {
            get {
                return RC.GetStr("RES_TOK_19068");
            }
        }
        
        public static string RES_TOK_19069 {
            get {
                return RC.GetStr("RES_TOK_19069");
            }
        }
        
        public static string RES_TOK_1907 {
            get {
                return RC.GetStr("RES_TOK_1907");
            }
        }
        
        public static string RES_TOK_19070 {
            get {
                return RC.GetStr("RES_TOK_19070");
            }
        }
        
        public static string RES_TOK_19071 {
            get {
                return RC.GetStr("RES_TOK_19071");
            }
        }
        
        public static string RES_TOK_19072 {
            get {
                return RC.GetStr("RES_TOK_19072");
            }
        }
        
        public static string RES_TOK_19073 {
            get {
                return RC.GetStr("RES_TOK_19073");
            }
        }
        
        public static string RES_TOK_19074 {
            get {
                return RC.GetStr("RES_TOK_19074");
            }
        }
        
        public static string RES_TOK_19075 {
            get {
                return RC.GetStr("RES_TOK_19075");
            }
        }
        
        public static string RES_TOK_19076 {
            get {
                return RC.GetStr("RES_TOK_19076");
            }
        }
        
        public static string RES_TOK_19077 {
            get {
                return RC.GetStr("RES_TOK_19077");
            }
        }
        
        public static string RES_TOK_19078 {
            get {
                return RC.GetStr("RES_TOK_19078");
            }
        }
        
        public static string RES_TOK_19079 {
            get {
                return RC.GetStr("RES_TOK_19079");
            }
        }
        
        public static string RES_TOK_1908 {
            get {
                return RC.GetStr("RES_TOK_1908");
            }
        }
        
        public static string RES_TOK_19080 {
            get {
                return RC.GetStr("RES_TOK_19080");
            }
        }
        
        public static string RES_TOK_19081 {
            get {
                return RC.GetStr("RES_TOK_19081");
            }
        }
        
        public static string RES_TOK_19082 {
            get {
                return RC.GetStr("RES_TOK_19082");
            }
        }
        
        public static string RES_TOK_19083 {
            get {
                return RC.GetStr("RES_TOK_19083");
            }
        }
        
        public static string RES_TOK_19084 {
            get {
                return RC.GetStr("RES_TOK_19084");
            }
        }
        
        public static string RES_TOK_19085 {
            get {
                return RC.GetStr("RES_TOK_19085");
            }
        }
        
        public static string RES_TOK_19086 {
            get {
                return RC.GetStr("RES_TOK_19086");
            }
        }
        
        public static string RES_TOK_19087 {
            get {
                return RC.GetStr("RES_TOK_19087");
            }
        }
        
        public static string RES_TOK_19088 {
            get {
                return RC.GetStr("RES_TOK_19088");
            }
        }
        
        public static string RES_TOK_19089 {
            get {
                return RC.GetStr("RES_TOK_19089");
            }
        }
        
        public static string RES_TOK_1909 {
            get {
                return RC.GetStr("RES_TOK_1909");
            }
        }
        
        public static string RES_TOK_19090 {
            get {
                return RC.GetStr("RES_TOK_19090");
            }
        }
        
        public static string RES_TOK_19091 {
            get {
                return RC.GetStr("RES_TOK_19091");
            }
        }
        
        public static string RES_TOK_19092 {
            get {
                return RC.GetStr("RES_TOK_19092");
            }
        }
        
        public static string RES_TOK_19093 {
            get {
                return RC.GetStr("RES_TOK_19093");
            }
        }
        
        public static string RES_TOK_19094 {
            get {
                return RC.GetStr("RES_TOK_19094");
            }
        }
        
        public static string RES_TOK_19095 {
            get {
                return RC.GetStr("RES_TOK_19095");
            }
        }
        
        public static string RES_TOK_19096 {
            get {
                return RC.GetStr("RES_TOK_19096");
            }
        }
        
        public static string RES_TOK_19097 {
            get {
                return RC.GetStr("RES_TOK_19097");
            }
        }
        
        public static string RES_TOK_19098 {
            get {
                return RC.GetStr("RES_TOK_19098");
            }
        }
        
        public static string RES_TOK_19099 {
            get {
                return RC.GetStr("RES_TOK_19099");
            }
        }
        
        /// <summary>
        /// RES_TOK_191 comes after RES_TOK_19099 because "19099" and "191" share "19", and then '0'
        /// is less than '1'. This is the same step that put RES_TOK_189 after RES_TOK_18899 and
        /// RES_TOK_19 after RES_TOK_18999.
        /// </summary>
        public static string RES_TOK_191 {
            get {
                return RC.GetStr("RES_TOK_191");
            }
        }
        
        /// <summary>
        /// The chain "191", "1910", "19100" repeats the pattern seen at RES_TOK_190, each name a
        /// prefix of the next.
        /// </summary>
        public static string RES_TOK_1910 {
            get {
                return RC.GetStr("RES_TOK_1910");
            }
        }
        
        public static string RES_TOK_19100 {
            get {
                return RC.GetStr("RES_TOK_19100");
            }
        }
        
        public static string RES_TOK_19101 {
            get {
                return RC.GetStr("RES_TOK_19101");
            }
        }
        
        public static string RES_TOK_19102 {
            get {
                return RC.GetStr("RES_TOK_19102");
            }
        }
        
        public static string RES_TOK_19103 {
            get {
                return RC.GetStr("RES_TOK_19103");
            }
        }
        
        public static string RES_TOK_19104 {
            get {
                return RC.GetStr("RES_TOK_19104");
            }
        }
        
        public static string RES_TOK_19105 {
            get {
                return RC.GetStr("RES_TOK_19105");
            }
        }
        
        public static string RES_TOK_19106 {
            get {
                return RC.GetStr("RES_TOK_19106");
            }
        }
        
        public static string RES_TOK_19107 {
            get {
                return RC.GetStr("RES_TOK_19107");
            }
        }
        
        public static string RES_TOK_19108 {
            get {
                return RC.GetStr("RES_TOK_19108");
            }
        }
        
        public static string RES_TOK_19109 {
            get {
                return RC.GetStr("RES_TOK_19109");
            }
        }
        
        public static string RES_TOK_1911 {
            get {
                return RC.GetStr("RES_TOK_1911");
            }
        }
        
        public static string RES_TOK_19110 {
            get {
                return RC.GetStr("RES_TOK_19110");
            }
        }
        
        public static string RES_TOK_19111 {
            get {
                return RC.GetStr("RES_TOK_19111");
            }
        }
        
        public static string RES_TOK_19112 {
            get {
                return RC.GetStr("RES_TOK_19112");
            }
        }
        
        public static string RES_TOK_19113 {
            get {
                return RC.GetStr("RES_TOK_19113");
            }
        }
        
        public static string RES_TOK_19114 {
            get {
                return RC.GetStr("RES_TOK_19114");
            }
        }
        
        public static string RES_TOK_19115 {
            get {
                return RC.GetStr("RES_TOK_19115");
            }
        }
        
        public static string RES_TOK_19116 {
            get {
                return RC.GetStr("RES_TOK_19116");
            }
        }
        
        public static string RES_TOK_19117 {
            get {
                return RC.GetStr("RES_TOK_19117");
            }
        }
        
        public static string RES_TOK_19118 {
            get {
                return RC.GetStr("RES_TOK_19118");
            }
        }
        
        public static string RES_TOK_19119 {
            get {
                return RC.GetStr("RES_TOK_19119");
            }
        }
        
        /// <summary>
        /// RES_TOK_1912 comes after RES_TOK_19119 and before RES_TOK_19120, following the same rule
        /// as RES_TOK_1891.
        /// </summary>
        public static string RES_TOK_1912 {
            get {
                return RC.GetStr("RES_TOK_1912");
            }
        }
        
        public static string RES_TOK_19120 {
            get {
                return RC.GetStr("RES_TOK_19120");
            }
        }
        
        public static string RES_TOK_19121 {
            get {
                return RC.GetStr("RES_TOK_19121");
            }
        }
        
        /// <summary>
        /// This is the last getter in ordinal order. Member order in a C# class does not change how
        /// a property is looked up or what it returns. Keeping new tokens in ordinal position only
        /// makes them easy to find, and a misplaced one still works.
        /// </summary>
        public static string RES_TOK_19122 {
            get {
                return RC.GetStr("RES_TOK_19122");
            }
        }
    }
}
