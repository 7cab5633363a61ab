/*
 * Publishes a run of string values as static, read-only properties of RS, where each getter hands
 * one fixed key to RC.GetStr and returns that call's result unchanged. No state is kept here:
 * nothing is stored or cached, so every read of a property makes a fresh RC.GetStr call, and the
 * properties can be read in any order or not at all. Each key literal is spelled exactly like the
 * property that passes it, so a property's name doubles as its lookup key. Since RS is a static
 * partial class, members declared in other partial declarations of RS join this same type, and
 * none of it can be instantiated.
 */
using Core.Sys;

namespace Core.Rpt.Res {
	public static partial class RS {
		/// <summary>
		/// All properties here share this shape: a get accessor only, marked NotNull, whose body
		/// passes a string literal identical to the property's own name. The literal is typed out
		/// rather than taken from nameof, so the compiler does not link the two. Renaming the
		/// property leaves the old key in place. Editing the literal leaves the name unchanged,
		/// which still compiles but pairs the name with a different key. The getter adds no null
		/// check of its own, so the NotNull mark rests entirely on what RC.GetStr returns.
		/// </summary>
		[NotNull] public static string RES_TOK_2847 { get { return RC.GetStr( "RES_TOK_2847" ); } }
		/// <summary>
		/// Neighbouring keys differ only in their trailing digits, so a typo in one literal can
		/// still name another key declared close by and quietly return that key's value. Comparing
		/// the literal against the property name on the same line is the quickest check after an
		/// edit.
		/// </summary>
		[NotNull] public static string RES_TOK_2848 { get { return RC.GetStr( "RES_TOK_2848" ); } }
		[NotNull] public static string RES_TOK_2849 { get { return RC.GetStr( "RES_TOK_2849" ); } }
		/// <summary>
		/// RES_TOK_285 sits between RES_TOK_2849 and RES_TOK_2850 because the properties follow the
		/// ordinal string order of their names, not numeric order. Comparing 2849 with 285, the
		/// characters 2 and 8 match and then 4 sorts before 5, so 2849 comes first. Comparing 285
		/// with 2850, all three characters of 285 match and the shorter string sorts first, so 285
		/// precedes 2850.
		/// </summary>
		[NotNull] public static string RES_TOK_285 { get { return RC.GetStr( "RES_TOK_285" ); } }
		[NotNull] public static string RES_TOK_2850 { get { return RC.GetStr( "RES_TOK_2850" ); } }
		[NotNull] public static string RES_TOK_2851 { get { return RC.GetStr( "RES_TOK_2851" ); } }
		[NotNull] public static string RES_TOK_2852 { get { return RC.GetStr( "RES_TOK_2852" ); } }
		[NotNull] public static string RES_TOK_2853 { get { return RC.GetStr( "RES_TOK_2853" ); } }
		[NotNull] public static string RES_TOK_2854 { get { return RC.GetStr( "RES_TOK_2854" ); } }
		[NotNull] public static string RES_TOK_2855 { get { return RC.GetStr( "RES_TOK_2855" ); } }
		[NotNull] public static string RES_TOK_2856 { get { return RC.GetStr( "RES_TOK_2856" ); } }
		[NotNull] public static string RES_TOK_2857 { get { return RC.GetStr( "RES_TOK_2857" ); } }
		[NotNull] public static string RES_TOK_2858 { get { return RC.GetStr( "RES_TOK_2858" ); } }
		[NotNull] public static string RES_TOK_2859 { get { return RC.GetStr( "RES_TOK_2859" ); } }
		/// <summary>
		/// The same rule places RES_TOK_286 after RES_TOK_2859, where 5 sorts before 6 at the third
		/// character, and before RES_TOK_2860, of which it is a prefix. Each three-digit key lands
		/// just ahead of the four-digit keys that start with it.
		/// </summary>
		[NotNull] public static string RES_TOK_286 { get { return RC.GetStr( "RES_TOK_286" ); } }
		[NotNull] public static string RES_TOK_2860 { get { return RC.GetStr( "RES_TOK_2860" ); } }
		[NotNull] public static string RES_TOK_2861 { get { return RC.GetStr( "RES_TOK_2861" ); } }
		[NotNull] public static string RES_TOK_2862 { get { return RC.GetStr( "RES_TOK_2862" ); } }
		[NotNull] public static string RES_TOK_2863 { get { return RC.GetStr( "RES_TOK_2863" ); } }
		[NotNull] public static string RES_TOK_2864 { get { return RC.GetStr( "RES_TOK_2864" ); } }
		[NotNull] public static string RES_TOK_2865 { get { return RC.GetStr( "RES_TOK_2865" ); } }
		[NotNull] public static string RES_TOK_2866 { get { return RC.GetStr( "RES_TOK_2866" ); } }
		[NotNull] public static string RES_TOK_2867 { get { return RC.GetStr( "RES_TOK_2867" ); } }
		[NotNull] public static string RES_TOK_2868 { get { return RC.GetStr( "RES_TOK_2868" ); } }
		[NotNull] public static string RES_TOK_2869 { get { return RC.GetStr( "RES_TOK_2869" ); } }
		/// <summary>
		/// Declaration order has no effect on behaviour, because each property is looked up only by
		/// its own literal. Sorting decides only where a reader finds an entry and where a new one
		/// belongs.
		/// </summary>
		[NotNull] public static string RES_TOK_287 { get { return RC.GetStr( "RES_TOK_287" ); } }
		[NotNull] public static string RES_TOK_2870 { get { return RC.GetStr( "RES_TOK_2870" ); } }
		[NotNull] public static string RES_TOK_2871 { get { return RC.GetStr( "RES_TOK_2871" ); } }
		[NotNull] public static string RES_TOK_2872 { get { return RC.GetStr( "RES_TOK_2872" ); } }
		[NotNull] public static string RES_TOK_2873 { get { return RC.GetStr( "RES_TOK_2873" ); } }
		[NotNull] public static string RES_TOK_2874 { get { return RC.GetStr( "RES_TOK_2874" ); } }
		[NotNull] public static string RES_TOK_2875 { get { return RC.GetStr( "RES_TOK_2875" ); } }
		[NotNull] public static string RES_TOK_2876 { get { return RC.GetStr( "RES_TOK_2876" ); } }
		[NotNull] public static string RES_TOK_2877 { get { return RC.GetStr( "RES_TOK_2877" ); } }
		[NotNull] public static string RES_TOK_2878 { get { return RC.GetStr( "RES_TOK_2878" ); } }
		[NotNull] public static string RES_TOK_2879 { get { return RC.GetStr( "RES_TOK_2879" ); } }
		[NotNull] public static string RES_TOK_288 { get { return RC.GetStr( "RES_TOK_288" ); } }
		[NotNull] public static string RES_TOK_2880 { get { return RC.GetStr( "RES_TOK_2880" ); } }
		[NotNull] public static string RES_TOK_2881 { get { return RC.GetStr( "RES_TOK_2881" ); } }
		[NotNull] public static string RES_TOK_2882 { get { return RC.GetStr( "RES_TOK_2882" ); } }
		[NotNull] public static string RES_TOK_2883 { get { return RC.GetStr( "RES_TOK_2883" ); } }
		[NotNull] public static string RES_TOK_2884 { get { return RC.GetStr( "RES_TOK_2884" ); } }
		[NotNull] public static string RES_TOK_2885 { get { return RC.GetStr( "RES_TOK_2885" ); } }
		[NotNull] public static string RES_TOK_2886 { get { return RC.GetStr( "RES_TOK_2886" ); } }
		[NotNull] public static string RES_TOK_2887 { get { return RC.GetStr( "RES_TOK_2887" ); } }
		[NotNull] public static string RES_TOK_2888 { get { return RC.GetStr( "RES_TOK_2888" ); } }
		[NotNull] public static string RES_TOK_2889 { get { return RC.GetStr( "RES_TOK_2889" ); } }
		/// <summary>
		/// RES_TOK_289 closes the 28x groups. After it come 2890 to 2899, and then the
		/// two-character key 29 starts a new layer, so names of three different lengths meet within
		/// about a dozen entries.
		/// </summary>
		[NotNull] public static string RES_TOK_289 { get { return RC.GetStr( "RES_TOK_289" ); } }
		[NotNull] public static string RES_TOK_2890 { get { return RC.GetStr( "RES_TOK_2890" ); } }
		[NotNull] public static string RES_TOK_2891 { get { return RC.GetStr( "RES_TOK_2891" ); } }
		[NotNull] public static string RES_TOK_2892 { get { return RC.GetStr( "RES_TOK_2892" ); } }
		[NotNull] public static string RES_TOK_2893 { get { return RC.GetStr( "RES_TOK_2893" ); } }
		[NotNull] public static string RES_TOK_2894 { get { return RC.GetStr( "RES_TOK_2894" ); } }
		[NotNull] public static string RES_TOK_2895 { get { return RC.GetStr( "RES_TOK_2895" ); } }
		[NotNull] public static string RES_TOK_2896 { get { return RC.GetStr( "RES_TOK_2896" ); } }
		[NotNull] public static string RES_TOK_2897 { get { return RC.GetStr( "RES_TOK_2897" ); } }
		[NotNull] public static string RES_TOK_2898 { get { return RC.GetStr( "RES_TOK_2898" ); } }
		[NotNull] public static string RES_TOK_2899 { get { return RC.GetStr( "RES_TOK_2899" ); } }
		/// <summary>
		/// RES_TOK_29 follows RES_TOK_2899 and precedes RES_TOK_290 by the same ordinal rule, one
		/// digit shorter. Comparing 2899 with 29, the 2 matches and then 8 sorts before 9. The name
		/// 29 is a prefix of 290, so it comes first.
		/// </summary>
		[NotNull] public static string RES_TOK_29 { get { return RC.GetStr( "RES_TOK_29" ); } }
		/// <summary>
		/// From here each three-digit key from 290 to 299 heads its own group of ten four-digit
		/// keys, so 290 is followed by 2900 to 2909, then 291 by 2910 to 2919, and so on.
		/// </summary>
		[NotNull] public static string RES_TOK_290 { get { return RC.GetStr( "RES_TOK_290" ); } }
		[NotNull] public static string RES_TOK_2900 { get { return RC.GetStr( "RES_TOK_2900" ); } }
		[NotNull] public static string RES_TOK_2901 { get { return RC.GetStr( "RES_TOK_2901" ); } }
		[NotNull] public static string RES_TOK_2902 { get { return RC.GetStr( "RES_TOK_2902" ); } }
		[NotNull] public static string RES_TOK_2903 { get { return RC.GetStr( "RES_TOK_2903" ); } }
		[NotNull] public static string RES_TOK_2904 { get { return RC.GetStr( "RES_TOK_2904" ); } }
		[NotNull] public static string RES_TOK_2905 { get { return RC.GetStr( "RES_TOK_2905" ); } }
		[NotNull] public static string RES_TOK_2906 { get { return RC.GetStr( "RES_TOK_2906" ); } }
		[NotNull] public static string RES_TOK_2907 { get { return RC.GetStr( "RES_TOK_2907" ); } }
		[NotNull] public static string RES_TOK_2908 { get { return RC.GetStr( "RES_TOK_2908" ); } }
		[NotNull] public static string RES_TOK_2909 { get { return RC.GetStr( "RES_TOK_2909" ); } }
		[NotNull] public static string RES_TOK_291 { get { return RC.GetStr( "RES_TOK_291" ); } }
		[NotNull] public static string RES_TOK_2910 { get { return RC.GetStr( "RES_TOK_2910" ); } }
		[NotNull] public static string RES_TOK_2911 { get { return RC.GetStr( "RES_TOK_2911" ); } }
		[NotNull] public static string RES_TOK_2912 { get { return RC.GetStr( "RES_TOK_2912" ); } }
		[NotNull] public static string RES_TOK_2913 { get { return RC.GetStr( "RES_TOK_2913" ); } }
		[NotNull] public static string RES_TOK_2914 { get { return RC.GetStr( "RES_TOK_2914" ); } }
		[NotNull] public static string RES_TOK_2915 { get { return RC.GetStr( "RES_TOK_2915" ); } }
		[NotNull] public static string RES_TOK_2916 { get { return RC.GetStr( "RES_TOK_2916" ); } }
		[NotNull] public static string RES_TOK_2917 { get { return RC.GetStr( "RES_TOK_2917" ); } }
		[NotNull] public static string RES_TOK_2918 { get { return RC.GetStr( "RES_TOK_2918" ); } }
		[NotNull] public static string RES_TOK_2919 { get { return RC.GetStr( "RES_TOK_2919" ); } }
		[NotNull] public static string RES_TOK_292 { get { return RC.GetStr( "RES_TOK_292" ); } }
		[NotNull] public static string RES_TOK_2920 { get { return RC.GetStr( "RES_TOK_2920" ); } }
		[NotNull] public static string RES_TOK_2921 { get { return RC.GetStr( "RES_TOK_2921" ); } }
		[NotNull] public static string RES_TOK_2922 { get { return RC.GetStr( "RES_TOK_2922" ); } }
		[NotNull] public static string RES_TOK_2923 { get { return RC.GetStr( "RES_TOK_2923" ); } }
		[NotNull] public static string RES_TOK_2924 { get { return RC.GetStr( "RES_TOK_2924" ); } }
		[NotNull] public static string RES_TOK_2925 { get { return RC.GetStr( "RES_TOK_2925" ); } }
		[NotNull] public static string RES_TOK_2926 { get { return RC.GetStr( "RES_TOK_2926" ); } }
		[NotNull] public static string RES_TOK_2927 { get { return RC.GetStr( "RES_TOK_2927" ); } }
		[NotNull] public static string RES_TOK_2928 { get { return RC.GetStr( "RES_TOK_2928" ); } }
		[NotNull] public static string RES_TOK_2929 { get { return RC.GetStr( "RES_TOK_2929" ); } }
		[NotNull] public static string RES_TOK_293 { get { return RC.GetStr( "RES_TOK_293" ); } }
		[NotNull] public static string RES_TOK_2930 { get { return RC.GetStr( "RES_TOK_2930" ); } }
		[NotNull] public static string RES_TOK_2931 { get { return RC.GetStr( "RES_TOK_2931" ); } }
		[NotNull] public static string RES_TOK_2932 { get { return RC.GetStr( "RES_TOK_2932" ); } }
		[NotNull] public static string RES_TOK_2933 { get { return RC.GetStr( "RES_TOK_2933" ); } }
		[NotNull] public static string RES_TOK_2934 { get { return RC.GetStr( "RES_TOK_2934" ); } }
		[NotNull] public static string RES_TOK_2935 { get { return RC.GetStr( "RES_TOK_2935" ); } }
		[NotNull] public static string RES_TOK_2936 { get { return RC.GetStr( "RES_TOK_2936" ); } }
		[NotNull] public static string RES_TOK_2937 { get { return RC.GetStr( "RES_TOK_2937" ); } }
		[NotNull] public static string RES_TOK_2938 { get { return RC.GetStr( "RES_TOK_2938" ); } }
		[NotNull] public static string RES_TOK_2939 { get { return RC.GetStr( "RES_TOK_2939" ); } }
		[NotNull] public static string RES_TOK_294 { get { return RC.GetStr( "RES_TOK_294" ); } }
		[NotNull] public static string RES_TOK_2940 { get { return RC.GetStr( "RES_TOK_2940" ); } }
		[NotNull] public static string RES_TOK_2941 { get { return RC.GetStr( "RES_TOK_2941" ); } }
		[NotNull] public static string RES_TOK_2942 { get { return RC.GetStr( "RES_TOK_2942" ); } }
		[NotNull] public static string RES_TOK_2943 { get { return RC.GetStr( "RES_TOK_2943" ); } }
		[NotNull] public static string RES_TOK_2944 { get { return RC.GetStr( "RES_TOK_2944" ); } }
		[NotNull] public static string RES_TOK_2945 { get { return RC.GetStr( "RES_TOK_2945" ); } }
		[NotNull] public static string RES_TOK_2946 { get { return RC.GetStr( "RES_TOK_2946" ); } }
		[NotNull] public static string RES_TOK_2947 { get { return RC.GetStr( "RES_TOK_2947" ); } }
		[NotNull] public static string RES_TOK_2948 { get { return RC.GetStr( "RES_TOK_2948" ); } }
		[NotNull] public static string RES_TOK_2949 { get { return RC.GetStr( "RES_TOK_2949" ); } }
		[NotNull] public static string RES_TOK_295 { get { return RC.GetStr( "RES_TOK_295" ); } }
		[NotNull] public static string RES_TOK_2950 { get { return RC.GetStr( "RES_TOK_2950" ); } }
		[NotNull] public static string RES_TOK_2951 { get { return RC.GetStr( "RES_TOK_2951" ); } }
		[NotNull] public static string RES_TOK_2952 { get { return RC.GetStr( "RES_TOK_2952" ); } }
		[NotNull] public static string RES_TOK_2953 { get { return RC.GetStr( "RES_TOK_2953" ); } }
		[NotNull] public static string RES_TOK_2954 { get { return RC.GetStr( "RES_TOK_2954" ); } }
		[NotNull] public static string RES_TOK_2955 { get { return RC.GetStr( "RES_TOK_2955" ); } }
		[NotNull] public static string RES_TOK_2956 { get { return RC.GetStr( "RES_TOK_2956" ); } }
		[NotNull] public static string RES_TOK_2957 { get { return RC.GetStr( "RES_TOK_2957" ); } }
		[NotNull] public static string RES_TOK_2958 { get { return RC.GetStr( "RES_TOK_2958" ); } }
		[NotNull] public static string RES_TOK_2959 { get { return RC.GetStr( "RES_TOK_2959" ); } }
		[NotNull] public static string RES_TOK_296 { get { return RC.GetStr( "RES_TOK_296" ); } }
		[NotNull] public static string RES_TOK_2960 { get { return RC.GetStr( "RES_TOK_2960" ); } }
		[NotNull] public static string RES_TOK_2961 { get { return RC.GetStr( "RES_TOK_2961" ); } }
		[NotNull] public static string RES_TOK_2962 { get { return RC.GetStr( "RES_TOK_2962" ); } }
		[NotNull] public static string RES_TOK_2963 { get { return RC.GetStr( "RES_TOK_2963" ); } }
		[NotNull] public static string RES_TOK_2964 { get { return RC.GetStr( "RES_TOK_2964" ); } }
		[NotNull] public static string RES_TOK_2965 { get { return RC.GetStr( "RES_TOK_2965" ); } }
		[NotNull] public static string RES_TOK_2966 { get { return RC.GetStr( "RES_TOK_2966" ); } }
		[NotNull] public static string RES_TOK_2967 { get { return RC.GetStr( "RES_TOK_2967" ); } }
		[NotNull] public static string RES_TOK_2968 { get { return RC.GetStr( "RES_TOK_2968" ); } }
		[NotNull] public static string RES_TOK_2969 { get { return RC.GetStr( "RES_TOK_2969" ); } }
		[NotNull] public static string RES_TOK_297 { get { return RC.GetStr( "RES_TOK_297" ); } }
		[NotNull] public static string RES_TOK_2970 { get { return RC.GetStr( "RES_TOK_2970" ); } }
		[NotNull] public static string RES_TOK_2971 { get { return RC.GetStr( "RES_TOK_2971" ); } }
		[NotNull] public static string RES_TOK_2972 { get { return RC.GetStr( "RES_TOK_2972" ); } }
		[NotNull] public static string RES_TOK_2973 { get { return RC.GetStr( "RES_TOK_2973" ); } }
		[NotNull] public static string RES_TOK_2974 { get { return RC.GetStr( "RES_TOK_2974" ); } }
		[NotNull] public static string RES_TOK_2975 { get { return RC.GetStr( "RES_TOK_2975" ); } }
		[NotNull] public static string RES_TOK_2976 { get { return RC.GetStr( "RES_TOK_2976" ); } }
		[NotNull] public static string RES_TOK_2977 { get { return RC.GetStr( "RES_TOK_2977" ); } }
		[NotNull] public static string RES_TOK_2978 { get { return RC.GetStr( "RES_TOK_2978" ); } }
		[NotNull] public static string RES_TOK_2979 { get { return RC.GetStr( "RES_TOK_2979" ); } }
		[NotNull] public static string RES_TOK_298 { get { return RC.GetStr( "RES_TOK_298" ); } }
		[NotNull] public static string RES_TOK_2980 { get { return RC.GetStr( "RES_TOK_2980" ); } }
		[NotNull] public static string RES_TOK_2981 { get { return RC.GetStr( "RES_TOK_2981" ); } }
		[NotNull] public static string RES_TOK_2982 { get { return RC.GetStr( "RES_TOK_2982" ); } }
		[NotNull] public static string RES_TOK_2983 { get { return RC.GetStr( "RES_TOK_2983" ); } }
		[NotNull] public static string RES_TOK_2984 { get { return RC.GetStr( "RES_TOK_2984" ); } }
		[NotNull] public static string RES_TOK_2985 { get { return RC.GetStr( "RES_TOK_2985" ); } }
		[NotNull] public static string RES_TOK_2986 { get { return RC.GetStr( "RES_TOK_2986" ); } }
		[NotNull] public static string RES_TOK_2987 { get { return RC.GetStr( "RES_TOK_2987" ); } }
		[NotNull] public static string RES_TOK_2988 { get { return RC.GetStr( "RES_TOK_2988" ); } }
		[NotNull] public static string RES_TOK_2989 { get { return RC.GetStr( "RES_TOK_2989" ); } }
		/// <summary>
		/// RES_TOK_299 heads the last four-digit group, 2990 to 2999, before the switch to names
		/// whose first digit is 3.
		/// </summary>
		[NotNull] public static string RES_TOK_299 { get { return RC.GetStr( "RES_TOK_299" ); } }
		[NotNull] public static string RES_TOK_2990 { get { return RC.GetStr( "RES_TOK_2990" ); } }
		[NotNull] public static string RES_TOK_2991 { get { return RC.GetStr( "RES_TOK_2991" ); } }
		[NotNull] public static string RES_TOK_2992 { get { return RC.GetStr( "RES_TOK_2992" ); } }
		[NotNull] public static string RES_TOK_2993 { get { return RC.GetStr( "RES_TOK_2993" ); } }
		[NotNull] public static string RES_TOK_2994 { get { return RC.GetStr( "RES_TOK_2994" ); } }
		[NotNull] public static string RES_TOK_2995 { get { return RC.GetStr( "RES_TOK_2995" ); } }
		[NotNull] public static string RES_TOK_2996 { get { return RC.GetStr( "RES_TOK_2996" ); } }
		[NotNull] public static string RES_TOK_2997 { get { return RC.GetStr( "RES_TOK_2997" ); } }
		[NotNull] public static string RES_TOK_2998 { get { return RC.GetStr( "RES_TOK_2998" ); } }
		[NotNull] public static string RES_TOK_2999 { get { return RC.GetStr( "RES_TOK_2999" ); } }
		/// <summary>
		/// RES_TOK_3 appears after RES_TOK_2999 because the first characters already differ, 2
		/// against 3. It then opens the chain 3, 30, 300, 3000, where each name is a prefix of the
		/// next and therefore sorts before it.
		/// </summary>
		[NotNull] public static string RES_TOK_3 { get { return RC.GetStr( "RES_TOK_3" ); } }
		[NotNull] public static string RES_TOK_30 { get { return RC.GetStr( "RES_TOK_30" ); } }
		[NotNull] public static string RES_TOK_300 { get { return RC.GetStr( "RES_TOK_300" ); } }
		/// <summary>
		/// The keys 3000 to 3009 come before RES_TOK_301 because the order is settled at the third
		/// character. Comparing 3009 with 301, the 3 and 0 match and then 0 sorts before 1, so the
		/// whole 300x group precedes 301, whatever its fourth digit.
		/// </summary>
		[NotNull] public static string RES_TOK_3000 { get { return RC.GetStr( "RES_TOK_3000" ); } }
		[NotNull] public static string RES_TOK_3001 { get { return RC.GetStr( "RES_TOK_3001" ); } }
		[NotNull] public static string RES_TOK_3002 { get { return RC.GetStr( "RES_TOK_3002" ); } }
		[NotNull] public static string RES_TOK_3003 { get { return RC.GetStr( "RES_TOK_3003" ); } }
		[NotNull] public static string RES_TOK_3004 { get { return RC.GetStr( "RES_TOK_3004" ); } }
		[NotNull] public static string RES_TOK_3005 { get { return RC.GetStr( "RES_TOK_3005" ); } }
		[NotNull] public static string RES_TOK_3006 { get { return RC.GetStr( "RES_TOK_3006" ); } }
		[NotNull] public static string RES_TOK_3007 { get { return RC.GetStr( "RES_TOK_3007" ); } }
		[NotNull] public static string RES_TOK_3008 { get { return RC.GetStr( "RES_TOK_3008" ); } }
		[NotNull] public static string RES_TOK_3009 { get { return RC.GetStr( "RES_TOK_3009" ); } }
		[NotNull] public static string RES_TOK_301 { get { return RC.GetStr( "RES_TOK_301" ); } }
		/// <summary>
		/// A caller that reads the same property several times makes one RC.GetStr call per read,
		/// since the getter keeps nothing between calls. Holding the result in a local variable
		/// gives a single call.
		/// </summary>
		[NotNull] public static string RES_TOK_3010 { get { return RC.GetStr( "RES_TOK_3010" ); } }
		[NotNull] public static string RES_TOK_3011 { get { return RC.GetStr( "RES_TOK_3011" ); } }
		[NotNull] public static string RES_TOK_3012 { get { return RC.GetStr( "RES_TOK_3012" ); } }
		[NotNull] public static string RES_TOK_3013 { get { return RC.GetStr( "RES_TOK_3013" ); } }
		[NotNull] public static string RES_TOK_3014 { get { return RC.GetStr( "RES_TOK_3014" ); } }
		[NotNull] public static string RES_TOK_3015 { get { return RC.GetStr( "RES_TOK_3015" ); } }
		[NotNull] public static string RES_TOK_3017 { get { return RC.GetStr( "RES_TOK_3017" ); } }
		[NotNull] public static string RES_TOK_3018 { get { return RC.GetStr( "RES_TOK_3018" ); } }
		[NotNull] public static string RES_TOK_3019 { get { return RC.GetStr( "RES_TOK_3019" ); } }
		/// <summary>
		/// RES_TOK_302 follows 3019 because 301 and 302 differ at the third digit, 1 against 2. It
		/// precedes 3020 by the prefix rule.
		/// </summary>
		[NotNull] public static string RES_TOK_302 { get { return RC.GetStr( "RES_TOK_302" ); } }
		[NotNull] public static string RES_TOK_3020 { get { return RC.GetStr( "RES_TOK_3020" ); } }
		[NotNull] public static string RES_TOK_3021 { get { return RC.GetStr( "RES_TOK_3021" ); } }
		[NotNull] public static string RES_TOK_3022 { get { return RC.GetStr( "RES_TOK_3022" ); } }
		[NotNull] public static string RES_TOK_3023 { get { return RC.GetStr( "RES_TOK_3023" ); } }
		[NotNull] public static string RES_TOK_3024 { get { return RC.GetStr( "RES_TOK_3024" ); } }
		[NotNull] public static string RES_TOK_3025 { get { return RC.GetStr( "RES_TOK_3025" ); } }
		[NotNull] public static string RES_TOK_3026 { get { return RC.GetStr( "RES_TOK_3026" ); } }
		/// <summary>
		/// RES_TOK_3027 is the last entry of this declaration. A new key is placed by the same
		/// ordinal rule, which does not always mean at the end. RES_TOK_3028 would follow here, and
		/// so would RES_TOK_303, since 3027 and 303 match on 3 and 0 and then 2 sorts before 3.
		/// RES_TOK_2846 would go at the very top, before RES_TOK_2847.
		/// </summary>
		[NotNull] public static string RES_TOK_3027 { get { return RC.GetStr( "RES_TOK_3027" ); } }
	}
}
