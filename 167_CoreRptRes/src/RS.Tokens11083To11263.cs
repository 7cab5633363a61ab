#pragma warning disable 1591

namespace Core.Rpt.Res {
	
	
	public static partial class RS {
		
		/// <summary>
		/// Every property below repeats this shape: the Core.Sys.NotNullAttribute marker, a
		/// get-only accessor and one call to RC.GetStr with a string literal. No field backs any of
		/// them, so this part of RS keeps no state of its own and the value exists only as whatever
		/// the call returns.
		/// </summary>
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11083 {
			// With only a get accessor the property is read-only; an assignment such as
			// RS.RES_TOK_11083 = text does not compile, so a different value can only come from
			// what RC.GetStr returns for the key.
			get {
				// The literal, not the property name, decides which key is looked up. The two
				// match here; renaming the property without editing this string, or the reverse,
				// would leave callers reading one key under another key's name.
				return RC.GetStr("RES_TOK_11083");
			}
		}
		
		/// <summary>
		/// The attribute is named with global:: so that a type or namespace called Core declared
		/// nearer in scope cannot capture the reference; it is metadata only, and the getter body
		/// adds no null test of its own.
		/// </summary>
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11084 {
			get {
				// Nothing is cached: each read of RES_TOK_11084 runs RC.GetStr again. Two reads
				// can therefore differ if what RC.GetStr yields for this key changes between them,
				// and callers that need one stable value across a longer operation hold it in a
				// local.
				return RC.GetStr("RES_TOK_11084");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11085 {
			get {
				// With no using directives in this file, the unqualified name RC is resolved first
				// among the members and nested types of RS, then in Core.Rpt.Res, Core.Rpt, Core
				// and the global namespace, in that order.
				return RC.GetStr("RES_TOK_11085");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11086 {
			get {
				// No try or catch surrounds the call, so any exception raised inside RC.GetStr
				// while handling this key passes straight through to the code that read the
				// property.
				return RC.GetStr("RES_TOK_11086");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11087 {
			get {
				// Because the value is produced by a call at run time, RES_TOK_11087 and its
				// siblings cannot stand where C# demands a constant, such as a switch case label,
				// an attribute argument or a default parameter value.
				return RC.GetStr("RES_TOK_11087");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11088 {
			get {
				// The key is a fixed literal, so every caller gets the same lookup; no argument,
				// caller state or context takes part in choosing it.
				return RC.GetStr("RES_TOK_11088");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11089 {
			get {
				return RC.GetStr("RES_TOK_11089");
			}
		}
		
		/// <summary>
		/// RES_TOK_1109 sits here because members are ordered as text. Comparing 11089 with 1109
		/// character by character, the first three characters 110 agree and then 8 comes before 9,
		/// so 11089 is first; 1109 is a prefix of 11090, and a prefix sorts ahead of the longer
		/// string, so 1109 comes next.
		/// </summary>
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1109 {
			get {
				// The four-digit key is passed on exactly as written; the getter treats it no
				// differently from the five-digit keys around it.
				return RC.GetStr("RES_TOK_1109");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11090 {
			get {
				return RC.GetStr("RES_TOK_11090");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11091 {
			get {
				return RC.GetStr("RES_TOK_11091");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11092 {
			get {
				return RC.GetStr("RES_TOK_11092");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11093 {
			get {
				return RC.GetStr("RES_TOK_11093");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11094 {
			get {
				return RC.GetStr("RES_TOK_11094");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11095 {
			get {
				// Callers that write RS.RES_TOK_11095 get a compile-time check on the name: a
				// misspelt property fails to build, whereas a misspelt key inside one of these
				// literals compiles and is handed to RC.GetStr unchanged.
				return RC.GetStr("RES_TOK_11095");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11096 {
			get {
				return RC.GetStr("RES_TOK_11096");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11097 {
			get {
				return RC.GetStr("RES_TOK_11097");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11098 {
			get {
				return RC.GetStr("RES_TOK_11098");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11099 {
			get {
				return RC.GetStr("RES_TOK_11099");
			}
		}
		
		/// <summary>
		/// RES_TOK_111 follows RES_TOK_11099 because at the third character after the prefix 1
		/// outranks 0, and it precedes RES_TOK_1110 because 111 is a prefix of 1110. The next
		/// three-digit key is RES_TOK_112 further down.
		/// </summary>
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_111 {
			get {
				return RC.GetStr("RES_TOK_111");
			}
		}
		
		/// <summary>
		/// RES_TOK_1110 then opens the run 11100 through 11109, which all share it as a prefix and
		/// so follow it directly.
		/// </summary>
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1110 {
			get {
				return RC.GetStr("RES_TOK_1110");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11100 {
			get {
				return RC.GetStr("RES_TOK_11100");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11101 {
			get {
				return RC.GetStr("RES_TOK_11101");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11102 {
			get {
				return RC.GetStr("RES_TOK_11102");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11103 {
			get {
				return RC.GetStr("RES_TOK_11103");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11104 {
			get {
				return RC.GetStr("RES_TOK_11104");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11105 {
			get {
				return RC.GetStr("RES_TOK_11105");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11106 {
			get {
				return RC.GetStr("RES_TOK_11106");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11107 {
			get {
				return RC.GetStr("RES_TOK_11107");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11108 {
			get {
				return RC.GetStr("RES_TOK_11108");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11109 {
			get {
				return RC.GetStr("RES_TOK_11109");
			}
		}
		
		/// <summary>
		/// The same text ordering places RES_TOK_1111 after RES_TOK_11109 and before RES_TOK_11110:
		/// 11109 and 1111 first differ at the fourth character, where 0 comes before 1. For the
		/// same reason each four-digit key 111N from 1111 to 1119 sits between 111, then the digit
		/// N-1, then 9, and 111N0.
		/// </summary>
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1111 {
			get {
				return RC.GetStr("RES_TOK_1111");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11110 {
			get {
				return RC.GetStr("RES_TOK_11110");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11111 {
			get {
				return RC.GetStr("RES_TOK_11111");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11112 {
			get {
				return RC.GetStr("RES_TOK_11112");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11113 {
			get {
				return RC.GetStr("RES_TOK_11113");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11114 {
			get {
				return RC.GetStr("RES_TOK_11114");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11115 {
			get {
				return RC.GetStr("RES_TOK_11115");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11116 {
			get {
				return RC.GetStr("RES_TOK_11116");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11117 {
			get {
				return RC.GetStr("RES_TOK_11117");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11118 {
			get {
				return RC.GetStr("RES_TOK_11118");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11119 {
			get {
				return RC.GetStr("RES_TOK_11119");
			}
		}
		
		/// <summary>
		/// Worked case of that rule: for RES_TOK_1112, N is 2, so it lands after RES_TOK_11119 and
		/// before RES_TOK_11120, which is exactly where it appears.
		/// </summary>
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1112 {
			get {
				return RC.GetStr("RES_TOK_1112");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11120 {
			get {
				return RC.GetStr("RES_TOK_11120");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11121 {
			get {
				return RC.GetStr("RES_TOK_11121");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11122 {
			get {
				return RC.GetStr("RES_TOK_11122");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11123 {
			get {
				return RC.GetStr("RES_TOK_11123");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11124 {
			get {
				return RC.GetStr("RES_TOK_11124");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11125 {
			get {
				return RC.GetStr("RES_TOK_11125");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11126 {
			get {
				return RC.GetStr("RES_TOK_11126");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11127 {
			get {
				return RC.GetStr("RES_TOK_11127");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11128 {
			get {
				return RC.GetStr("RES_TOK_11128");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11129 {
			get {
				return RC.GetStr("RES_TOK_11129");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1113 {
			get {
				// C# finds a member by its name, so callers reach RES_TOK_1113 wherever it stands
				// in the class; the text order affects only how the list reads and where a new
				// entry fits.
				return RC.GetStr("RES_TOK_1113");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11130 {
			get {
				return RC.GetStr("RES_TOK_11130");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11131 {
			get {
				return RC.GetStr("RES_TOK_11131");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11132 {
			get {
				return RC.GetStr("RES_TOK_11132");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11133 {
			get {
				// Adding another property named like an existing one, here or in any other partial
				// declaration of RS, fails to compile, because all parts of a partial class form
				// one type with one set of member names.
				return RC.GetStr("RES_TOK_11133");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11134 {
			get {
				return RC.GetStr("RES_TOK_11134");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11135 {
			get {
				return RC.GetStr("RES_TOK_11135");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11136 {
			get {
				return RC.GetStr("RES_TOK_11136");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11137 {
			get {
				return RC.GetStr("RES_TOK_11137");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11138 {
			get {
				return RC.GetStr("RES_TOK_11138");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11139 {
			get {
				return RC.GetStr("RES_TOK_11139");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1114 {
			get {
				// RS is static, so this property is read as RS.RES_TOK_1114; there is no instance
				// to create and no instance state that could change the key.
				return RC.GetStr("RES_TOK_1114");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11140 {
			get {
				return RC.GetStr("RES_TOK_11140");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11141 {
			get {
				return RC.GetStr("RES_TOK_11141");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11142 {
			get {
				return RC.GetStr("RES_TOK_11142");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11143 {
			get {
				return RC.GetStr("RES_TOK_11143");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11144 {
			get {
				return RC.GetStr("RES_TOK_11144");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11145 {
			get {
				return RC.GetStr("RES_TOK_11145");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11146 {
			get {
				return RC.GetStr("RES_TOK_11146");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11147 {
			get {
				return RC.GetStr("RES_TOK_11147");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11148 {
			get {
				return RC.GetStr("RES_TOK_11148");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11149 {
			get {
				return RC.GetStr("RES_TOK_11149");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1115 {
			get {
				return RC.GetStr("RES_TOK_1115");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11150 {
			get {
				return RC.GetStr("RES_TOK_11150");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11151 {
			get {
				return RC.GetStr("RES_TOK_11151");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11152 {
			get {
				return RC.GetStr("RES_TOK_11152");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11153 {
			get {
				return RC.GetStr("RES_TOK_11153");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11154 {
			get {
				return RC.GetStr("RES_TOK_11154");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11155 {
			get {
				return RC.GetStr("RES_TOK_11155");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11156 {
			get {
				return RC.GetStr("RES_TOK_11156");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11157 {
			get {
				return RC.GetStr("RES_TOK_11157");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11158 {
			get {
				return RC.GetStr("RES_TOK_11158");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11159 {
			get {
				return RC.GetStr("RES_TOK_11159");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1116 {
			get {
				// Each getter body is a single return statement, so reading RES_TOK_1116 costs one
				// call to RC.GetStr and nothing else in this file; a loop that reads the same
				// property on every pass makes that call each time.
				return RC.GetStr("RES_TOK_1116");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11160 {
			get {
				return RC.GetStr("RES_TOK_11160");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11161 {
			get {
				return RC.GetStr("RES_TOK_11161");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11162 {
			get {
				return RC.GetStr("RES_TOK_11162");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11163 {
			get {
				return RC.GetStr("RES_TOK_11163");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11164 {
			get {
				return RC.GetStr("RES_TOK_11164");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11165 {
			get {
				return RC.GetStr("RES_TOK_11165");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11166 {
			get {
				return RC.GetStr("RES_TOK_11166");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11167 {
			get {
				return RC.GetStr("RES_TOK_11167");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11168 {
			get {
				return RC.GetStr("RES_TOK_11168");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11169 {
			get {
				return RC.GetStr("RES_TOK_11169");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1117 {
			get {
				// Nothing in the property itself shows which text the key maps to; this file holds
				// keys only, so what RES_TOK_1117 yields is settled inside RC.GetStr.
				return RC.GetStr("RES_TOK_1117");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11170 {
			get {
				return RC.GetStr("RES_TOK_11170");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11171 {
			get {
				return RC.GetStr("RES_TOK_11171");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11172 {
			get {
				return RC.GetStr("RES_TOK_11172");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11173 {
			get {
				return RC.GetStr("RES_TOK_11173");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11174 {
			get {
				return RC.GetStr("RES_TOK_11174");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11175 {
			get {
				return RC.GetStr("RES_TOK_11175");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11176 {
			get {
				return RC.GetStr("RES_TOK_11176");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11177 {
			get {
				return RC.GetStr("RES_TOK_11177");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11178 {
			get {
				return RC.GetStr("RES_TOK_11178");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11179 {
			get {
				return RC.GetStr("RES_TOK_11179");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1118 {
			get {
				// RES_TOK_1118 follows RES_TOK_11179 and precedes RES_TOK_11180, the 111N rule
				// with N equal to 8.
				return RC.GetStr("RES_TOK_1118");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11180 {
			get {
				return RC.GetStr("RES_TOK_11180");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11181 {
			get {
				return RC.GetStr("RES_TOK_11181");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11182 {
			get {
				return RC.GetStr("RES_TOK_11182");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11183 {
			get {
				return RC.GetStr("RES_TOK_11183");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11184 {
			get {
				return RC.GetStr("RES_TOK_11184");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11185 {
			get {
				return RC.GetStr("RES_TOK_11185");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11186 {
			get {
				return RC.GetStr("RES_TOK_11186");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11187 {
			get {
				return RC.GetStr("RES_TOK_11187");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11188 {
			get {
				return RC.GetStr("RES_TOK_11188");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11189 {
			get {
				return RC.GetStr("RES_TOK_11189");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1119 {
			get {
				// RES_TOK_1119 is the last key covered by that rule; after the run ending at
				// RES_TOK_11199 the third digit changes from 1 to 2 and the pattern starts again
				// with RES_TOK_112.
				return RC.GetStr("RES_TOK_1119");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11190 {
			get {
				return RC.GetStr("RES_TOK_11190");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11191 {
			get {
				return RC.GetStr("RES_TOK_11191");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11192 {
			get {
				return RC.GetStr("RES_TOK_11192");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11193 {
			get {
				return RC.GetStr("RES_TOK_11193");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11194 {
			get {
				return RC.GetStr("RES_TOK_11194");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11195 {
			get {
				return RC.GetStr("RES_TOK_11195");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11196 {
			get {
				return RC.GetStr("RES_TOK_11196");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11197 {
			get {
				return RC.GetStr("RES_TOK_11197");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11198 {
			get {
				return RC.GetStr("RES_TOK_11198");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11199 {
			get {
				return RC.GetStr("RES_TOK_11199");
			}
		}
		
		/// <summary>
		/// RES_TOK_112 follows RES_TOK_11199 because at the third character 2 outranks 1, and it
		/// precedes RES_TOK_1120 as a prefix of it. The file name reads as a run from 11083 to
		/// 11263, yet text ordering is what pulls this short key and the four-digit ones in among
		/// them.
		/// </summary>
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_112 {
			get {
				return RC.GetStr("RES_TOK_112");
			}
		}
		
		/// <summary>
		/// From RES_TOK_1120 on, the rule moves one step: each key 112N from 1121 to 1126 lies
		/// between 112, then the digit N-1, then 9, and 112N0, while 1120 itself directly precedes
		/// its own run 11200 through 11209.
		/// </summary>
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1120 {
			get {
				return RC.GetStr("RES_TOK_1120");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11200 {
			get {
				return RC.GetStr("RES_TOK_11200");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11201 {
			get {
				return RC.GetStr("RES_TOK_11201");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11202 {
			get {
				return RC.GetStr("RES_TOK_11202");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11203 {
			get {
				return RC.GetStr("RES_TOK_11203");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11204 {
			get {
				return RC.GetStr("RES_TOK_11204");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11205 {
			get {
				return RC.GetStr("RES_TOK_11205");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11206 {
			get {
				return RC.GetStr("RES_TOK_11206");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11207 {
			get {
				return RC.GetStr("RES_TOK_11207");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11208 {
			get {
				return RC.GetStr("RES_TOK_11208");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11209 {
			get {
				return RC.GetStr("RES_TOK_11209");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1121 {
			get {
				return RC.GetStr("RES_TOK_1121");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11210 {
			get {
				return RC.GetStr("RES_TOK_11210");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11211 {
			get {
				return RC.GetStr("RES_TOK_11211");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11212 {
			get {
				return RC.GetStr("RES_TOK_11212");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11213 {
			get {
				return RC.GetStr("RES_TOK_11213");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11214 {
			get {
				return RC.GetStr("RES_TOK_11214");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11215 {
			get {
				return RC.GetStr("RES_TOK_11215");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11216 {
			get {
				return RC.GetStr("RES_TOK_11216");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11217 {
			get {
				return RC.GetStr("RES_TOK_11217");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11218 {
			get {
				return RC.GetStr("RES_TOK_11218");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11219 {
			get {
				return RC.GetStr("RES_TOK_11219");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1122 {
			get {
				// Worked case: RES_TOK_1122 has N equal to 2, so it follows RES_TOK_11219 and
				// precedes RES_TOK_11220, as it does here.
				return RC.GetStr("RES_TOK_1122");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11220 {
			get {
				return RC.GetStr("RES_TOK_11220");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11221 {
			get {
				return RC.GetStr("RES_TOK_11221");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11222 {
			get {
				return RC.GetStr("RES_TOK_11222");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11223 {
			get {
				return RC.GetStr("RES_TOK_11223");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11224 {
			get {
				return RC.GetStr("RES_TOK_11224");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11225 {
			get {
				return RC.GetStr("RES_TOK_11225");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11226 {
			get {
				return RC.GetStr("RES_TOK_11226");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11227 {
			get {
				return RC.GetStr("RES_TOK_11227");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11228 {
			get {
				return RC.GetStr("RES_TOK_11228");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11229 {
			get {
				return RC.GetStr("RES_TOK_11229");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1123 {
			get {
				// The property is declared as string, so the call's result must be a string or
				// convert implicitly to one; a change to the return type of RC.GetStr that breaks
				// this shows up as a compile error on every return line in the class.
				return RC.GetStr("RES_TOK_1123");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11230 {
			get {
				return RC.GetStr("RES_TOK_11230");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11231 {
			get {
				return RC.GetStr("RES_TOK_11231");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11232 {
			get {
				return RC.GetStr("RES_TOK_11232");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11233 {
			get {
				return RC.GetStr("RES_TOK_11233");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11234 {
			get {
				return RC.GetStr("RES_TOK_11234");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11235 {
			get {
				return RC.GetStr("RES_TOK_11235");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11236 {
			get {
				return RC.GetStr("RES_TOK_11236");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11237 {
			get {
				return RC.GetStr("RES_TOK_11237");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11238 {
			get {
				return RC.GetStr("RES_TOK_11238");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11239 {
			get {
				return RC.GetStr("RES_TOK_11239");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1124 {
			get {
				// Only the looked-up value leaves this getter; the key literal itself stays inside
				// it, so code that needs the key string cannot obtain it from RES_TOK_1124.
				return RC.GetStr("RES_TOK_1124");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11240 {
			get {
				return RC.GetStr("RES_TOK_11240");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11241 {
			get {
				return RC.GetStr("RES_TOK_11241");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11242 {
			get {
				return RC.GetStr("RES_TOK_11242");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11243 {
			get {
				return RC.GetStr("RES_TOK_11243");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11244 {
			get {
				return RC.GetStr("RES_TOK_11244");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11245 {
			get {
				return RC.GetStr("RES_TOK_11245");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11246 {
			get {
				return RC.GetStr("RES_TOK_11246");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11247 {
			get {
				return RC.GetStr("RES_TOK_11247");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11248 {
			get {
				return RC.GetStr("RES_TOK_11248");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11249 {
			get {
				return RC.GetStr("RES_TOK_11249");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1125 {
			get {
				// RES_TOK_1125 sits between RES_TOK_11249 and RES_TOK_11250, the 112N rule with N
				// equal to 5.
				return RC.GetStr("RES_TOK_1125");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11250 {
			get {
				return RC.GetStr("RES_TOK_11250");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11251 {
			get {
				return RC.GetStr("RES_TOK_11251");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11252 {
			get {
				return RC.GetStr("RES_TOK_11252");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11253 {
			get {
				return RC.GetStr("RES_TOK_11253");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11254 {
			get {
				return RC.GetStr("RES_TOK_11254");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11255 {
			get {
				return RC.GetStr("RES_TOK_11255");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11256 {
			get {
				return RC.GetStr("RES_TOK_11256");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11257 {
			get {
				return RC.GetStr("RES_TOK_11257");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11258 {
			get {
				return RC.GetStr("RES_TOK_11258");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11259 {
			get {
				return RC.GetStr("RES_TOK_11259");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_1126 {
			get {
				// RES_TOK_1126 is the last four-digit key here; it comes before RES_TOK_11260 by
				// the prefix rule, and the five-digit run then ends at RES_TOK_11263.
				return RC.GetStr("RES_TOK_1126");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11260 {
			get {
				return RC.GetStr("RES_TOK_11260");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11261 {
			get {
				return RC.GetStr("RES_TOK_11261");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11262 {
			get {
				return RC.GetStr("RES_TOK_11262");
			}
		}
		
		[global::Core.Sys.NotNullAttribute]
		public static string RES_TOK_11263 {
			get {
				return RC.GetStr("RES_TOK_11263");
			}
		}
	}
}
#pragma warning restore 1591
