/*
 * Maps report text keys to named static string properties of the partial class RS. Each getter
 * hands its own identifier to RC.GetStr and returns the reply. Data flows one way: a caller reads
 * a property, the constant key goes to RC.GetStr, and the string comes straight back, with nothing
 * stored in this part of RS. This code sets no call order between accessors, so they can be read
 * in any order or not at all. Because RS is partial, these members are merged with those of its
 * other parts at compile time, and a name declared twice across the parts stops the build.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    /// <summary>
    /// Every member of this class follows one pattern. It is a read-only static property whose
    /// getter passes its own name, produced by nameof, as the key to RC.GetStr. The class declares
    /// no fields, so it keeps no state and holds no result between reads. Each read makes a fresh
    /// RC.GetStr call and returns whatever that call gives back, unchanged. A caller that reads the
    /// same property many times, for example inside a loop over report lines, pays for one lookup
    /// per read and can keep the text in a local instead.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// nameof is resolved at compile time to the bare identifier, so the key sent here is
        /// exactly "RES_TOK_2895". Renaming the property, including through an automated rename,
        /// changes the key it looks up while every caller still compiles. The resource entry with
        /// that key must be renamed at the same time. The name inside nameof must stay identical to
        /// the property's own name. If it pointed at a different member, this accessor would return
        /// that member's text under the wrong name, and nothing at compile time would flag it.
        /// </summary>
        public static string RES_TOK_2895 { get => RC.GetStr(nameof(RES_TOK_2895)); }

        /// <summary>
        /// nameof produces a compile-time constant string, so building the key costs nothing at
        /// runtime and needs no reflection. The only work done on each read is the RC.GetStr call
        /// itself.
        /// </summary>
        public static string RES_TOK_2896 { get => RC.GetStr(nameof(RES_TOK_2896)); }

        /// <summary>
        /// No setter is declared, so assigning to RS.RES_TOK_2897 is a compile error. The text a
        /// caller sees can change only through what RC.GetStr returns for this key.
        /// </summary>
        public static string RES_TOK_2897 { get => RC.GetStr(nameof(RES_TOK_2897)); }

        /// <summary>
        /// The get =&gt; form is the expression-bodied version of a getter block that holds one
        /// return statement. Rewriting it either way leaves both the key and the result unchanged.
        /// </summary>
        public static string RES_TOK_2898 { get => RC.GetStr(nameof(RES_TOK_2898)); }

        /// <summary>
        /// Compared with RES_TOK_29, this name matches through the first digit 2 and then compares
        /// 8 with 9. Since 8 is lower, RES_TOK_2899 sorts first even though 2899 is the larger
        /// number.
        /// </summary>
        public static string RES_TOK_2899 { get => RC.GetStr(nameof(RES_TOK_2899)); }

        /// <summary>
        /// Members are listed in ordinal string order of their names, not numeric order. That is
        /// why RES_TOK_29 sits between RES_TOK_2899 and RES_TOK_290, and RES_TOK_3 follows
        /// RES_TOK_2999. Position in the file has no effect on behaviour. Adding a new accessor in
        /// the same order keeps the list searchable and keeps the key beside its neighbours.
        /// </summary>
        public static string RES_TOK_29 { get => RC.GetStr(nameof(RES_TOK_29)); }

        /// <summary>
        /// RES_TOK_29 is a prefix of RES_TOK_290, and in ordinal order a string sorts before any
        /// longer string it prefixes. That puts RES_TOK_290 after it, and by the same rule
        /// RES_TOK_2900 follows RES_TOK_290.
        /// </summary>
        public static string RES_TOK_290 { get => RC.GetStr(nameof(RES_TOK_290)); }

        /// <summary>
        /// Calling code that writes RS.RES_TOK_2900 instead of the literal key gets a compile error
        /// on a misspelling. A mistyped string passed to RC.GetStr directly would only show up when
        /// the lookup runs.
        /// </summary>
        public static string RES_TOK_2900 { get => RC.GetStr(nameof(RES_TOK_2900)); }

        public static string RES_TOK_2901 { get => RC.GetStr(nameof(RES_TOK_2901)); }

        public static string RES_TOK_2902 { get => RC.GetStr(nameof(RES_TOK_2902)); }

        public static string RES_TOK_2903 { get => RC.GetStr(nameof(RES_TOK_2903)); }

        public static string RES_TOK_2904 { get => RC.GetStr(nameof(RES_TOK_2904)); }

        public static string RES_TOK_2905 { get => RC.GetStr(nameof(RES_TOK_2905)); }

        public static string RES_TOK_2906 { get => RC.GetStr(nameof(RES_TOK_2906)); }

        public static string RES_TOK_2907 { get => RC.GetStr(nameof(RES_TOK_2907)); }

        public static string RES_TOK_2908 { get => RC.GetStr(nameof(RES_TOK_2908)); }

        public static string RES_TOK_2909 { get => RC.GetStr(nameof(RES_TOK_2909)); }

        /// <summary>
        /// RES_TOK_2909 and RES_TOK_291 first differ at the third digit, 0 against 1. That places
        /// this three-digit key after the 290x run and, as a prefix, ahead of RES_TOK_2910 to
        /// RES_TOK_2919.
        /// </summary>
        public static string RES_TOK_291 { get => RC.GetStr(nameof(RES_TOK_291)); }

        public static string RES_TOK_2910 { get => RC.GetStr(nameof(RES_TOK_2910)); }

        public static string RES_TOK_2911 { get => RC.GetStr(nameof(RES_TOK_2911)); }

        public static string RES_TOK_2912 { get => RC.GetStr(nameof(RES_TOK_2912)); }

        public static string RES_TOK_2913 { get => RC.GetStr(nameof(RES_TOK_2913)); }

        public static string RES_TOK_2914 { get => RC.GetStr(nameof(RES_TOK_2914)); }

        public static string RES_TOK_2915 { get => RC.GetStr(nameof(RES_TOK_2915)); }

        public static string RES_TOK_2916 { get => RC.GetStr(nameof(RES_TOK_2916)); }

        public static string RES_TOK_2917 { get => RC.GetStr(nameof(RES_TOK_2917)); }

        public static string RES_TOK_2918 { get => RC.GetStr(nameof(RES_TOK_2918)); }

        public static string RES_TOK_2919 { get => RC.GetStr(nameof(RES_TOK_2919)); }

        /// <summary>
        /// Exceptions thrown by RC.GetStr are not caught here. They pass straight to whoever read
        /// RES_TOK_292, so a report builder sees the same failure RC raises for that key.
        /// </summary>
        public static string RES_TOK_292 { get => RC.GetStr(nameof(RES_TOK_292)); }

        public static string RES_TOK_2920 { get => RC.GetStr(nameof(RES_TOK_2920)); }

        public static string RES_TOK_2921 { get => RC.GetStr(nameof(RES_TOK_2921)); }

        public static string RES_TOK_2922 { get => RC.GetStr(nameof(RES_TOK_2922)); }

        public static string RES_TOK_2923 { get => RC.GetStr(nameof(RES_TOK_2923)); }

        public static string RES_TOK_2924 { get => RC.GetStr(nameof(RES_TOK_2924)); }

        public static string RES_TOK_2925 { get => RC.GetStr(nameof(RES_TOK_2925)); }

        public static string RES_TOK_2926 { get => RC.GetStr(nameof(RES_TOK_2926)); }

        public static string RES_TOK_2927 { get => RC.GetStr(nameof(RES_TOK_2927)); }

        public static string RES_TOK_2928 { get => RC.GetStr(nameof(RES_TOK_2928)); }

        public static string RES_TOK_2929 { get => RC.GetStr(nameof(RES_TOK_2929)); }

        /// <summary>
        /// Reading the property changes nothing inside RS itself. Any caching, logging or fallback
        /// for a key can only happen inside RC.GetStr, not in this accessor.
        /// </summary>
        public static string RES_TOK_293 { get => RC.GetStr(nameof(RES_TOK_293)); }

        public static string RES_TOK_2930 { get => RC.GetStr(nameof(RES_TOK_2930)); }

        public static string RES_TOK_2931 { get => RC.GetStr(nameof(RES_TOK_2931)); }

        public static string RES_TOK_2932 { get => RC.GetStr(nameof(RES_TOK_2932)); }

        public static string RES_TOK_2933 { get => RC.GetStr(nameof(RES_TOK_2933)); }

        public static string RES_TOK_2934 { get => RC.GetStr(nameof(RES_TOK_2934)); }

        public static string RES_TOK_2935 { get => RC.GetStr(nameof(RES_TOK_2935)); }

        public static string RES_TOK_2936 { get => RC.GetStr(nameof(RES_TOK_2936)); }

        public static string RES_TOK_2937 { get => RC.GetStr(nameof(RES_TOK_2937)); }

        public static string RES_TOK_2938 { get => RC.GetStr(nameof(RES_TOK_2938)); }

        public static string RES_TOK_2939 { get => RC.GetStr(nameof(RES_TOK_2939)); }

        /// <summary>
        /// RS is a static class, so callers reach this member as RS.RES_TOK_294. There is no
        /// instance to create or pass around, and the class can neither be instantiated nor derived
        /// from.
        /// </summary>
        public static string RES_TOK_294 { get => RC.GetStr(nameof(RES_TOK_294)); }

        public static string RES_TOK_2940 { get => RC.GetStr(nameof(RES_TOK_2940)); }

        public static string RES_TOK_2941 { get => RC.GetStr(nameof(RES_TOK_2941)); }

        public static string RES_TOK_2942 { get => RC.GetStr(nameof(RES_TOK_2942)); }

        public static string RES_TOK_2943 { get => RC.GetStr(nameof(RES_TOK_2943)); }

        public static string RES_TOK_2944 { get => RC.GetStr(nameof(RES_TOK_2944)); }

        public static string RES_TOK_2945 { get => RC.GetStr(nameof(RES_TOK_2945)); }

        public static string RES_TOK_2946 { get => RC.GetStr(nameof(RES_TOK_2946)); }

        public static string RES_TOK_2947 { get => RC.GetStr(nameof(RES_TOK_2947)); }

        public static string RES_TOK_2948 { get => RC.GetStr(nameof(RES_TOK_2948)); }

        public static string RES_TOK_2949 { get => RC.GetStr(nameof(RES_TOK_2949)); }

        /// <summary>
        /// RC is named without qualification and this file has no using directive. It must
        /// therefore resolve from this namespace, an enclosing one, a global using, or as a nested
        /// member of RS declared in another part.
        /// </summary>
        public static string RES_TOK_295 { get => RC.GetStr(nameof(RES_TOK_295)); }

        public static string RES_TOK_2950 { get => RC.GetStr(nameof(RES_TOK_2950)); }

        public static string RES_TOK_2951 { get => RC.GetStr(nameof(RES_TOK_2951)); }

        public static string RES_TOK_2952 { get => RC.GetStr(nameof(RES_TOK_2952)); }

        public static string RES_TOK_2953 { get => RC.GetStr(nameof(RES_TOK_2953)); }

        public static string RES_TOK_2954 { get => RC.GetStr(nameof(RES_TOK_2954)); }

        public static string RES_TOK_2955 { get => RC.GetStr(nameof(RES_TOK_2955)); }

        public static string RES_TOK_2956 { get => RC.GetStr(nameof(RES_TOK_2956)); }

        public static string RES_TOK_2957 { get => RC.GetStr(nameof(RES_TOK_2957)); }

        public static string RES_TOK_2958 { get => RC.GetStr(nameof(RES_TOK_2958)); }

        public static string RES_TOK_2959 { get => RC.GetStr(nameof(RES_TOK_2959)); }

        /// <summary>
        /// A debugger that shows RS.RES_TOK_296 in a watch window or tooltip evaluates the getter.
        /// That runs RC.GetStr for this key, just as a normal read in code does.
        /// </summary>
        public static string RES_TOK_296 { get => RC.GetStr(nameof(RES_TOK_296)); }

        public static string RES_TOK_2960 { get => RC.GetStr(nameof(RES_TOK_2960)); }

        public static string RES_TOK_2961 { get => RC.GetStr(nameof(RES_TOK_2961)); }

        public static string RES_TOK_2962 { get => RC.GetStr(nameof(RES_TOK_2962)); }

        public static string RES_TOK_2963 { get => RC.GetStr(nameof(RES_TOK_2963)); }

        public static string RES_TOK_2964 { get => RC.GetStr(nameof(RES_TOK_2964)); }

        public static string RES_TOK_2965 { get => RC.GetStr(nameof(RES_TOK_2965)); }

        public static string RES_TOK_2966 { get => RC.GetStr(nameof(RES_TOK_2966)); }

        public static string RES_TOK_2967 { get => RC.GetStr(nameof(RES_TOK_2967)); }

        public static string RES_TOK_2968 { get => RC.GetStr(nameof(RES_TOK_2968)); }

        public static string RES_TOK_2969 { get => RC.GetStr(nameof(RES_TOK_2969)); }

        /// <summary>
        /// The getter reads and writes no state of RS, so concurrent reads of RES_TOK_297 from
        /// several threads share nothing at this level. Any contention between them comes from
        /// RC.GetStr.
        /// </summary>
        public static string RES_TOK_297 { get => RC.GetStr(nameof(RES_TOK_297)); }

        public static string RES_TOK_2970 { get => RC.GetStr(nameof(RES_TOK_2970)); }

        public static string RES_TOK_2971 { get => RC.GetStr(nameof(RES_TOK_2971)); }

        public static string RES_TOK_2972 { get => RC.GetStr(nameof(RES_TOK_2972)); }

        public static string RES_TOK_2973 { get => RC.GetStr(nameof(RES_TOK_2973)); }

        public static string RES_TOK_2974 { get => RC.GetStr(nameof(RES_TOK_2974)); }

        public static string RES_TOK_2975 { get => RC.GetStr(nameof(RES_TOK_2975)); }

        public static string RES_TOK_2976 { get => RC.GetStr(nameof(RES_TOK_2976)); }

        public static string RES_TOK_2977 { get => RC.GetStr(nameof(RES_TOK_2977)); }

        public static string RES_TOK_2978 { get => RC.GetStr(nameof(RES_TOK_2978)); }

        public static string RES_TOK_2979 { get => RC.GetStr(nameof(RES_TOK_2979)); }

        /// <summary>
        /// The text is returned as is, and the accessor takes no arguments. If a caller passes the
        /// result to string.Format, any placeholders and the arguments they expect come from the
        /// resource entry, not from this code.
        /// </summary>
        public static string RES_TOK_298 { get => RC.GetStr(nameof(RES_TOK_298)); }

        public static string RES_TOK_2980 { get => RC.GetStr(nameof(RES_TOK_2980)); }

        public static string RES_TOK_2981 { get => RC.GetStr(nameof(RES_TOK_2981)); }

        public static string RES_TOK_2982 { get => RC.GetStr(nameof(RES_TOK_2982)); }

        public static string RES_TOK_2983 { get => RC.GetStr(nameof(RES_TOK_2983)); }

        public static string RES_TOK_2984 { get => RC.GetStr(nameof(RES_TOK_2984)); }

        public static string RES_TOK_2985 { get => RC.GetStr(nameof(RES_TOK_2985)); }

        public static string RES_TOK_2986 { get => RC.GetStr(nameof(RES_TOK_2986)); }

        public static string RES_TOK_2987 { get => RC.GetStr(nameof(RES_TOK_2987)); }

        public static string RES_TOK_2988 { get => RC.GetStr(nameof(RES_TOK_2988)); }

        public static string RES_TOK_2989 { get => RC.GetStr(nameof(RES_TOK_2989)); }

        /// <summary>
        /// RES_TOK_2989 and RES_TOK_299 first differ at the third digit, 8 against 9. This
        /// three-digit key therefore follows the 298x run and, by the prefix rule, precedes
        /// RES_TOK_2990 to RES_TOK_2999.
        /// </summary>
        public static string RES_TOK_299 { get => RC.GetStr(nameof(RES_TOK_299)); }

        public static string RES_TOK_2990 { get => RC.GetStr(nameof(RES_TOK_2990)); }

        public static string RES_TOK_2991 { get => RC.GetStr(nameof(RES_TOK_2991)); }

        public static string RES_TOK_2992 { get => RC.GetStr(nameof(RES_TOK_2992)); }

        public static string RES_TOK_2993 { get => RC.GetStr(nameof(RES_TOK_2993)); }

        public static string RES_TOK_2994 { get => RC.GetStr(nameof(RES_TOK_2994)); }

        public static string RES_TOK_2995 { get => RC.GetStr(nameof(RES_TOK_2995)); }

        public static string RES_TOK_2996 { get => RC.GetStr(nameof(RES_TOK_2996)); }

        public static string RES_TOK_2997 { get => RC.GetStr(nameof(RES_TOK_2997)); }

        public static string RES_TOK_2998 { get => RC.GetStr(nameof(RES_TOK_2998)); }

        public static string RES_TOK_2999 { get => RC.GetStr(nameof(RES_TOK_2999)); }

        /// <summary>
        /// The number in each name is part of the lookup key, taken as text and not as a value.
        /// RES_TOK_3, RES_TOK_30 and RES_TOK_300 are three separate keys, with no shared prefix
        /// handling between them.
        /// </summary>
        public static string RES_TOK_3 { get => RC.GetStr(nameof(RES_TOK_3)); }

        /// <summary>
        /// RES_TOK_3 prefixes RES_TOK_30, which in turn prefixes RES_TOK_300 and RES_TOK_3000. So
        /// the ordinal order runs 3, 30, 300, 3000 before any 3001-style key appears.
        /// </summary>
        public static string RES_TOK_30 { get => RC.GetStr(nameof(RES_TOK_30)); }

        public static string RES_TOK_300 { get => RC.GetStr(nameof(RES_TOK_300)); }

        public static string RES_TOK_3000 { get => RC.GetStr(nameof(RES_TOK_3000)); }

        public static string RES_TOK_3001 { get => RC.GetStr(nameof(RES_TOK_3001)); }

        public static string RES_TOK_3002 { get => RC.GetStr(nameof(RES_TOK_3002)); }

        public static string RES_TOK_3003 { get => RC.GetStr(nameof(RES_TOK_3003)); }

        public static string RES_TOK_3004 { get => RC.GetStr(nameof(RES_TOK_3004)); }

        public static string RES_TOK_3005 { get => RC.GetStr(nameof(RES_TOK_3005)); }

        public static string RES_TOK_3006 { get => RC.GetStr(nameof(RES_TOK_3006)); }

        public static string RES_TOK_3007 { get => RC.GetStr(nameof(RES_TOK_3007)); }

        public static string RES_TOK_3008 { get => RC.GetStr(nameof(RES_TOK_3008)); }

        public static string RES_TOK_3009 { get => RC.GetStr(nameof(RES_TOK_3009)); }

        /// <summary>
        /// RES_TOK_3009 and RES_TOK_301 compare 0 with 1 at the third digit. RES_TOK_301 therefore
        /// sorts after the 300x keys and, as a prefix, just before RES_TOK_3010.
        /// </summary>
        public static string RES_TOK_301 { get => RC.GetStr(nameof(RES_TOK_301)); }

        public static string RES_TOK_3010 { get => RC.GetStr(nameof(RES_TOK_3010)); }

        public static string RES_TOK_3011 { get => RC.GetStr(nameof(RES_TOK_3011)); }

        public static string RES_TOK_3012 { get => RC.GetStr(nameof(RES_TOK_3012)); }

        public static string RES_TOK_3013 { get => RC.GetStr(nameof(RES_TOK_3013)); }

        public static string RES_TOK_3014 { get => RC.GetStr(nameof(RES_TOK_3014)); }

        public static string RES_TOK_3015 { get => RC.GetStr(nameof(RES_TOK_3015)); }

        public static string RES_TOK_3017 { get => RC.GetStr(nameof(RES_TOK_3017)); }

        public static string RES_TOK_3018 { get => RC.GetStr(nameof(RES_TOK_3018)); }

        public static string RES_TOK_3019 { get => RC.GetStr(nameof(RES_TOK_3019)); }

        /// <summary>
        /// A static field initialised from RS.RES_TOK_302 captures the text once, when that field's
        /// type is initialised. Reading the property each time instead picks up whatever RC.GetStr
        /// returns at that moment.
        /// </summary>
        public static string RES_TOK_302 { get => RC.GetStr(nameof(RES_TOK_302)); }

        public static string RES_TOK_3020 { get => RC.GetStr(nameof(RES_TOK_3020)); }

        public static string RES_TOK_3021 { get => RC.GetStr(nameof(RES_TOK_3021)); }

        public static string RES_TOK_3022 { get => RC.GetStr(nameof(RES_TOK_3022)); }

        public static string RES_TOK_3023 { get => RC.GetStr(nameof(RES_TOK_3023)); }

        public static string RES_TOK_3024 { get => RC.GetStr(nameof(RES_TOK_3024)); }

        public static string RES_TOK_3025 { get => RC.GetStr(nameof(RES_TOK_3025)); }

        public static string RES_TOK_3026 { get => RC.GetStr(nameof(RES_TOK_3026)); }

        public static string RES_TOK_3027 { get => RC.GetStr(nameof(RES_TOK_3027)); }

        public static string RES_TOK_3028 { get => RC.GetStr(nameof(RES_TOK_3028)); }

        public static string RES_TOK_3029 { get => RC.GetStr(nameof(RES_TOK_3029)); }

        public static string RES_TOK_303 { get => RC.GetStr(nameof(RES_TOK_303)); }

        public static string RES_TOK_3030 { get => RC.GetStr(nameof(RES_TOK_3030)); }

        public static string RES_TOK_3031 { get => RC.GetStr(nameof(RES_TOK_3031)); }

        public static string RES_TOK_3032 { get => RC.GetStr(nameof(RES_TOK_3032)); }

        public static string RES_TOK_3033 { get => RC.GetStr(nameof(RES_TOK_3033)); }

        public static string RES_TOK_3034 { get => RC.GetStr(nameof(RES_TOK_3034)); }

        public static string RES_TOK_3035 { get => RC.GetStr(nameof(RES_TOK_3035)); }

        public static string RES_TOK_3036 { get => RC.GetStr(nameof(RES_TOK_3036)); }

        public static string RES_TOK_3037 { get => RC.GetStr(nameof(RES_TOK_3037)); }

        public static string RES_TOK_3038 { get => RC.GetStr(nameof(RES_TOK_3038)); }

        public static string RES_TOK_3039 { get => RC.GetStr(nameof(RES_TOK_3039)); }

        /// <summary>
        /// Using RES_TOK_304 in string interpolation or concatenation calls RC.GetStr at the point
        /// the expression is evaluated. If the returned reference is null, both interpolation and
        /// concatenation treat it as empty text.
        /// </summary>
        public static string RES_TOK_304 { get => RC.GetStr(nameof(RES_TOK_304)); }

        public static string RES_TOK_3040 { get => RC.GetStr(nameof(RES_TOK_3040)); }

        public static string RES_TOK_3041 { get => RC.GetStr(nameof(RES_TOK_3041)); }

        public static string RES_TOK_3042 { get => RC.GetStr(nameof(RES_TOK_3042)); }

        public static string RES_TOK_3043 { get => RC.GetStr(nameof(RES_TOK_3043)); }

        public static string RES_TOK_3044 { get => RC.GetStr(nameof(RES_TOK_3044)); }

        public static string RES_TOK_3045 { get => RC.GetStr(nameof(RES_TOK_3045)); }

        public static string RES_TOK_3046 { get => RC.GetStr(nameof(RES_TOK_3046)); }

        public static string RES_TOK_3047 { get => RC.GetStr(nameof(RES_TOK_3047)); }

        public static string RES_TOK_3048 { get => RC.GetStr(nameof(RES_TOK_3048)); }

        public static string RES_TOK_3049 { get => RC.GetStr(nameof(RES_TOK_3049)); }

        public static string RES_TOK_305 { get => RC.GetStr(nameof(RES_TOK_305)); }

        public static string RES_TOK_3050 { get => RC.GetStr(nameof(RES_TOK_3050)); }

        public static string RES_TOK_3051 { get => RC.GetStr(nameof(RES_TOK_3051)); }

        public static string RES_TOK_3052 { get => RC.GetStr(nameof(RES_TOK_3052)); }

        public static string RES_TOK_3053 { get => RC.GetStr(nameof(RES_TOK_3053)); }

        public static string RES_TOK_3054 { get => RC.GetStr(nameof(RES_TOK_3054)); }

        public static string RES_TOK_3055 { get => RC.GetStr(nameof(RES_TOK_3055)); }

        public static string RES_TOK_3056 { get => RC.GetStr(nameof(RES_TOK_3056)); }

        public static string RES_TOK_3057 { get => RC.GetStr(nameof(RES_TOK_3057)); }

        public static string RES_TOK_3058 { get => RC.GetStr(nameof(RES_TOK_3058)); }

        public static string RES_TOK_3059 { get => RC.GetStr(nameof(RES_TOK_3059)); }

        /// <summary>
        /// Comparing two reads with == compares string contents. So RS.RES_TOK_306 ==
        /// RS.RES_TOK_306 is true for equal text even if RC.GetStr hands back two different string
        /// instances.
        /// </summary>
        public static string RES_TOK_306 { get => RC.GetStr(nameof(RES_TOK_306)); }

        public static string RES_TOK_3060 { get => RC.GetStr(nameof(RES_TOK_3060)); }

        public static string RES_TOK_3061 { get => RC.GetStr(nameof(RES_TOK_3061)); }

        public static string RES_TOK_3062 { get => RC.GetStr(nameof(RES_TOK_3062)); }

        public static string RES_TOK_3063 { get => RC.GetStr(nameof(RES_TOK_3063)); }

        public static string RES_TOK_3064 { get => RC.GetStr(nameof(RES_TOK_3064)); }

        public static string RES_TOK_3065 { get => RC.GetStr(nameof(RES_TOK_3065)); }

        public static string RES_TOK_3066 { get => RC.GetStr(nameof(RES_TOK_3066)); }

        public static string RES_TOK_3067 { get => RC.GetStr(nameof(RES_TOK_3067)); }

        public static string RES_TOK_3068 { get => RC.GetStr(nameof(RES_TOK_3068)); }

        public static string RES_TOK_3069 { get => RC.GetStr(nameof(RES_TOK_3069)); }

        /// <summary>
        /// Replacing the nameof argument with a string literal would still compile. The key would
        /// then stop following the property through a rename, and the literal and the resource
        /// entry could drift apart.
        /// </summary>
        public static string RES_TOK_307 { get => RC.GetStr(nameof(RES_TOK_307)); }

        public static string RES_TOK_3070 { get => RC.GetStr(nameof(RES_TOK_3070)); }

        public static string RES_TOK_3071 { get => RC.GetStr(nameof(RES_TOK_3071)); }

        public static string RES_TOK_3072 { get => RC.GetStr(nameof(RES_TOK_3072)); }

        public static string RES_TOK_3073 { get => RC.GetStr(nameof(RES_TOK_3073)); }

        public static string RES_TOK_3074 { get => RC.GetStr(nameof(RES_TOK_3074)); }

        public static string RES_TOK_3075 { get => RC.GetStr(nameof(RES_TOK_3075)); }

        public static string RES_TOK_3076 { get => RC.GetStr(nameof(RES_TOK_3076)); }

        public static string RES_TOK_3077 { get => RC.GetStr(nameof(RES_TOK_3077)); }

        public static string RES_TOK_3078 { get => RC.GetStr(nameof(RES_TOK_3078)); }

        public static string RES_TOK_3079 { get => RC.GetStr(nameof(RES_TOK_3079)); }

        public static string RES_TOK_308 { get => RC.GetStr(nameof(RES_TOK_308)); }

        public static string RES_TOK_3080 { get => RC.GetStr(nameof(RES_TOK_3080)); }

        public static string RES_TOK_3081 { get => RC.GetStr(nameof(RES_TOK_3081)); }

        public static string RES_TOK_3082 { get => RC.GetStr(nameof(RES_TOK_3082)); }

        public static string RES_TOK_3083 { get => RC.GetStr(nameof(RES_TOK_3083)); }

        public static string RES_TOK_3084 { get => RC.GetStr(nameof(RES_TOK_3084)); }

        public static string RES_TOK_3085 { get => RC.GetStr(nameof(RES_TOK_3085)); }

        public static string RES_TOK_3086 { get => RC.GetStr(nameof(RES_TOK_3086)); }

        public static string RES_TOK_3087 { get => RC.GetStr(nameof(RES_TOK_3087)); }

        public static string RES_TOK_3088 { get => RC.GetStr(nameof(RES_TOK_3088)); }

        public static string RES_TOK_3089 { get => RC.GetStr(nameof(RES_TOK_3089)); }

        /// <summary>
        /// Public static properties like RES_TOK_309 are visible to any assembly that references
        /// this one. Removing or renaming one breaks those callers at compile time, while editing
        /// only the resource entry's text does not.
        /// </summary>
        public static string RES_TOK_309 { get => RC.GetStr(nameof(RES_TOK_309)); }

        public static string RES_TOK_3090 { get => RC.GetStr(nameof(RES_TOK_3090)); }

        public static string RES_TOK_3091 { get => RC.GetStr(nameof(RES_TOK_3091)); }

        public static string RES_TOK_3092 { get => RC.GetStr(nameof(RES_TOK_3092)); }
        /// <summary>
        /// Accessors in this run have no blank lines between them. Spacing has no effect on lookup,
        /// and each line is still an independent property with its own key.
        /// </summary>
        public static string RES_TOK_3093 { get => RC.GetStr(nameof(RES_TOK_3093)); }
        public static string RES_TOK_3094 { get => RC.GetStr(nameof(RES_TOK_3094)); }
        public static string RES_TOK_3095 { get => RC.GetStr(nameof(RES_TOK_3095)); }
        public static string RES_TOK_3096 { get => RC.GetStr(nameof(RES_TOK_3096)); }
        public static string RES_TOK_3097 { get => RC.GetStr(nameof(RES_TOK_3097)); }
        public static string RES_TOK_3098 { get => RC.GetStr(nameof(RES_TOK_3098)); }
        public static string RES_TOK_3099 { get => RC.GetStr(nameof(RES_TOK_3099)); }

        /// <summary>
        /// RES_TOK_3099 and RES_TOK_31 differ at the second digit, 0 against 1. Any key starting
        /// with 30 therefore comes first, and RES_TOK_31 then prefixes RES_TOK_310.
        /// </summary>
        public static string RES_TOK_31 { get => RC.GetStr(nameof(RES_TOK_31)); }

        /// <summary>
        /// RES_TOK_310 prefixes RES_TOK_3100, so it opens the 310x run. The run ends at
        /// RES_TOK_3109, because RES_TOK_311 differs from RES_TOK_3109 at the third digit, 1
        /// against 0.
        /// </summary>
        public static string RES_TOK_310 { get => RC.GetStr(nameof(RES_TOK_310)); }

        public static string RES_TOK_3100 { get => RC.GetStr(nameof(RES_TOK_3100)); }
        public static string RES_TOK_3101 { get => RC.GetStr(nameof(RES_TOK_3101)); }
        public static string RES_TOK_3102 { get => RC.GetStr(nameof(RES_TOK_3102)); }
        public static string RES_TOK_3103 { get => RC.GetStr(nameof(RES_TOK_3103)); }
        public static string RES_TOK_3104 { get => RC.GetStr(nameof(RES_TOK_3104)); }
        public static string RES_TOK_3105 { get => RC.GetStr(nameof(RES_TOK_3105)); }
        public static string RES_TOK_3106 { get => RC.GetStr(nameof(RES_TOK_3106)); }
        public static string RES_TOK_3107 { get => RC.GetStr(nameof(RES_TOK_3107)); }
        public static string RES_TOK_3108 { get => RC.GetStr(nameof(RES_TOK_3108)); }
        public static string RES_TOK_3109 { get => RC.GetStr(nameof(RES_TOK_3109)); }

        public static string RES_TOK_311 { get => RC.GetStr(nameof(RES_TOK_311)); }
        public static string RES_TOK_3110 { get => RC.GetStr(nameof(RES_TOK_3110)); }
        public static string RES_TOK_3111 { get => RC.GetStr(nameof(RES_TOK_3111)); }
        public static string RES_TOK_3112 { get => RC.GetStr(nameof(RES_TOK_3112)); }
        public static string RES_TOK_3113 { get => RC.GetStr(nameof(RES_TOK_3113)); }
        public static string RES_TOK_3114 { get => RC.GetStr(nameof(RES_TOK_3114)); }
        public static string RES_TOK_3115 { get => RC.GetStr(nameof(RES_TOK_3115)); }
        public static string RES_TOK_3116 { get => RC.GetStr(nameof(RES_TOK_3116)); }
        public static string RES_TOK_3117 { get => RC.GetStr(nameof(RES_TOK_3117)); }
        public static string RES_TOK_3118 { get => RC.GetStr(nameof(RES_TOK_3118)); }
        public static string RES_TOK_3119 { get => RC.GetStr(nameof(RES_TOK_3119)); }

        /// <summary>
        /// RES_TOK_3119 and RES_TOK_312 compare 1 with 2 at the third digit. This key therefore
        /// sorts after the 311x run and, as a prefix, ahead of RES_TOK_3120 to RES_TOK_3129.
        /// </summary>
        public static string RES_TOK_312 { get => RC.GetStr(nameof(RES_TOK_312)); }
        public static string RES_TOK_3120 { get => RC.GetStr(nameof(RES_TOK_3120)); }
        public static string RES_TOK_3121 { get => RC.GetStr(nameof(RES_TOK_3121)); }
        public static string RES_TOK_3122 { get => RC.GetStr(nameof(RES_TOK_3122)); }
        public static string RES_TOK_3123 { get => RC.GetStr(nameof(RES_TOK_3123)); }
        public static string RES_TOK_3124 { get => RC.GetStr(nameof(RES_TOK_3124)); }
        public static string RES_TOK_3125 { get => RC.GetStr(nameof(RES_TOK_3125)); }
        public static string RES_TOK_3126 { get => RC.GetStr(nameof(RES_TOK_3126)); }
        public static string RES_TOK_3127 { get => RC.GetStr(nameof(RES_TOK_3127)); }
        public static string RES_TOK_3128 { get => RC.GetStr(nameof(RES_TOK_3128)); }
        public static string RES_TOK_3129 { get => RC.GetStr(nameof(RES_TOK_3129)); }

        public static string RES_TOK_313 { get => RC.GetStr(nameof(RES_TOK_313)); }
        public static string RES_TOK_3130 { get => RC.GetStr(nameof(RES_TOK_3130)); }
        public static string RES_TOK_3131 { get => RC.GetStr(nameof(RES_TOK_3131)); }
        public static string RES_TOK_3132 { get => RC.GetStr(nameof(RES_TOK_3132)); }
        public static string RES_TOK_3133 { get => RC.GetStr(nameof(RES_TOK_3133)); }
        public static string RES_TOK_3134 { get => RC.GetStr(nameof(RES_TOK_3134)); }
        public static string RES_TOK_3135 { get => RC.GetStr(nameof(RES_TOK_3135)); }
        public static string RES_TOK_3136 { get => RC.GetStr(nameof(RES_TOK_3136)); }
        public static string RES_TOK_3137 { get => RC.GetStr(nameof(RES_TOK_3137)); }
        public static string RES_TOK_3138 { get => RC.GetStr(nameof(RES_TOK_3138)); }
        public static string RES_TOK_3139 { get => RC.GetStr(nameof(RES_TOK_3139)); }

        /// <summary>
        /// RES_TOK_3139 and RES_TOK_314 differ at the third digit, 3 against 4. This key opens the
        /// final run in this part, followed by RES_TOK_3140 through RES_TOK_3149 under the prefix
        /// rule.
        /// </summary>
        public static string RES_TOK_314 { get => RC.GetStr(nameof(RES_TOK_314)); }
        public static string RES_TOK_3140 { get => RC.GetStr(nameof(RES_TOK_3140)); }
        public static string RES_TOK_3141 { get => RC.GetStr(nameof(RES_TOK_3141)); }
        public static string RES_TOK_3142 { get => RC.GetStr(nameof(RES_TOK_3142)); }
        public static string RES_TOK_3143 { get => RC.GetStr(nameof(RES_TOK_3143)); }
        public static string RES_TOK_3144 { get => RC.GetStr(nameof(RES_TOK_3144)); }
        public static string RES_TOK_3145 { get => RC.GetStr(nameof(RES_TOK_3145)); }
        public static string RES_TOK_3146 { get => RC.GetStr(nameof(RES_TOK_3146)); }
        public static string RES_TOK_3147 { get => RC.GetStr(nameof(RES_TOK_3147)); }
        public static string RES_TOK_3148 { get => RC.GetStr(nameof(RES_TOK_3148)); }
        /// <summary>
        /// RES_TOK_3149 is the last member in this part of RS. In ordinal order the next name of
        /// this pattern would be RES_TOK_315, so an accessor for that key would be placed after
        /// this line.
        /// </summary>
        public static string RES_TOK_3149 { get => RC.GetStr(nameof(RES_TOK_3149)); }
    }
}
