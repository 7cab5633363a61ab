/*
 * Exposes a set of message texts as read-only static string properties of RS, one per key from
 * RES_TOK_8849 to RES_TOK_9028. The keys are in string order, not numeric order, which is why
 * short keys such as RES_TOK_885, RES_TOK_89 and RES_TOK_9 appear among the four-digit ones. Every
 * getter passes its own property name, as a string literal, to RC.GetStr and returns that result
 * unchanged. No field holds any value and no state is shared, so each read repeats the call and
 * needs no setup beforehand. Most properties carry a summary recording a message text, often with
 * {{{n}}} markers; nothing here fills those markers.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
	public static partial class RS
	{
		#region RES_TOK_8849
		/// <summary>
		///值:执行SQl语句失败
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8849
		{
			// The getter has no backing field and no lazy cache. Reading RES_TOK_8849 twice makes
			// two separate calls, and the caller gets whatever RC.GetStr returns each time.
			get
			{
				// The key literal matches the property name character for character, but the
				// compiler does not tie the two together. Renaming the property leaves the key
				// "RES_TOK_8849" unchanged. Editing only the literal makes the same property read
				// a different entry.
				return RC.GetStr("RES_TOK_8849");
			}
		}
		
		#endregion
		
		#region RES_TOK_885
		/// <summary>
		///值:为字段添加钩子程序
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_885
		{
			// RES_TOK_885 sits here because the keys are ordered as strings. Against "8849", the
			// third character 5 beats 4, so 885 comes after it. Against "8850", the shorter "885"
			// is a prefix and so comes first.
			get
			{
				// The getter takes no parameters, and the literal key is its only input. It has no
				// null check of its own; the attribute on the property is the only place in this
				// code where a non-null result is expected.
				return RC.GetStr("RES_TOK_885");
			}
		}
		
		#endregion
		
		#region RES_TOK_8850
		/// <summary>
		///值:Id字段找不到表达式{{{0}}}.{{{1}}}对应的数据对象类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8850
		{
			// The summary text takes two markers, {{{0}}} and {{{1}}}, joined by a dot. The getter
			// supplies neither, so whoever fills the returned text must provide both values, in
			// index order.
			get
			{
				return RC.GetStr("RES_TOK_8850");
			}
		}
		
		#endregion
		
		#region RES_TOK_8851
		/// <summary>
		///值:查询数据对象所有Id值失败 : {0}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8851
		{
			get
			{
				// This summary uses a plain {0} marker, while most neighbours use {{{0}}}. The
				// getter treats both alike and returns the stored text as is, so the difference
				// matters only to code that fills the markers.
				return RC.GetStr("RES_TOK_8851");
			}
		}
		
		#endregion
		
		#region RES_TOK_8852
		/// <summary>
		///值:Id切片查询的数据对象数量不匹配
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8852
		{
			get
			{
				// Like the other entries, the summary for this key has no marker. A caller can use
				// the returned text directly without supplying any arguments.
				return RC.GetStr("RES_TOK_8852");
			}
		}
		
		#endregion
		
		#region RES_TOK_8853
		/// <summary>
		///值:无法自动匹配汇报字段和数据对象字段
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8853
		{
			get
			{
				return RC.GetStr("RES_TOK_8853");
			}
		}
		
		#endregion
		
		#region RES_TOK_8854
		/// <summary>
		///值:QueryBy字段无法自动匹配汇报字段和数据对象字段
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8854
		{
			get
			{
				return RC.GetStr("RES_TOK_8854");
			}
		}
		
		#endregion
		
		#region RES_TOK_8855
		/// <summary>
		///值:调用查询字段钩子程序失败
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8855
		{
			get
			{
				// Each getter differs from its neighbours only in the literal. Copying one region
				// to add a key therefore means changing both the property name and the string, or
				// the new property reads an existing entry.
				return RC.GetStr("RES_TOK_8855");
			}
		}
		
		#endregion
		
		#region RES_TOK_8856
		/// <summary>
		///值:查询结果集字段列数和数据对象列数不匹配,无法自动加载
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8856
		{
			get
			{
				return RC.GetStr("RES_TOK_8856");
			}
		}
		
		#endregion
		
		#region RES_TOK_8857
		/// <summary>
		///值:设置数据对象字段值失败
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8857
		{
			get
			{
				return RC.GetStr("RES_TOK_8857");
			}
		}
		
		#endregion
		
		#region RES_TOK_8858
		/// <summary>
		///值:无法映射报表字段{{{0}}}和数据对象类型字段{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8858
		{
			get
			{
				// The summary places the report-field name at {{{0}}} and the data-object field
				// name at {{{1}}}. A caller filling it must keep that order, or the two names swap
				// places in the message.
				return RC.GetStr("RES_TOK_8858");
			}
		}
		
		#endregion
		
		#region RES_TOK_8859
		/// <summary>
		///值:子Entity映射不支持导航属性为数组的形式
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8859
		{
			get
			{
				return RC.GetStr("RES_TOK_8859");
			}
		}
		
		#endregion
		
		#region RES_TOK_886
		/// <summary>
		///值:查询后钩子程序赋值异常,错误原因:
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_886
		{
			get
			{
				// This summary ends with a colon and contains no marker. The getter returns the
				// text with nothing appended, so any reason shown after the colon has to be added
				// by whoever uses the string.
				return RC.GetStr("RES_TOK_886");
			}
		}
		
		#endregion
		
		#region RES_TOK_8860
		/// <summary>
		///值:无法为类型{{{0}}}装备代理工厂
		///				参考信息：最终类型为{{{0}}}，转换类型为{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8860
		{
			get
			{
				// The summary uses {{{0}}} twice, once in each line, and {{{1}}} once. One
				// argument therefore fills two places. Whether the stored text keeps the line
				// break depends on what RC.GetStr returns, not on this getter.
				return RC.GetStr("RES_TOK_8860");
			}
		}
		
		#endregion
		
		#region RES_TOK_8861
		/// <summary>
		///值:非方法属性,非List属性,非Model属性,无法封装代理工厂
		///				参考信息：最终类型为{{{0}}}，转换类型为{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8861
		{
			get
			{
				return RC.GetStr("RES_TOK_8861");
			}
		}
		
		#endregion
		
		#region RES_TOK_8862
		/// <summary>
		///值:类型{{{0}}}通过表达式{{{1}}}不存在引用类型
		///				表达式:{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8862
		{
			get
			{
				// Here it is {{{1}}} that appears twice, in the sentence and again on the
				// expression line. Index 0 is the type and index 1 the expression.
				return RC.GetStr("RES_TOK_8862");
			}
		}
		
		#endregion
		
		#region RES_TOK_8863
		/// <summary>
		///值:当前类型不能表示为Expr树型结构,因为包含递归引用
		///				参考信息：最终类型为{{{0}}}，表达式为{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8863
		{
			get
			{
				return RC.GetStr("RES_TOK_8863");
			}
		}
		
		#endregion
		
		#region RES_TOK_8864
		/// <summary>
		///值:为当前类型自动生成Expr树型结构遇到了异常,异常信息:{{{0}}}
		///				参考信息：最终类型为{{{1}}}，表达式为{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8864
		{
			get
			{
				// Three markers appear in this summary: {{{0}}} is the exception message, and
				// {{{1}}} and {{{2}}} are the type and expression on the reference line. This is
				// the reverse of RES_TOK_8863 just above, which puts the type at {{{0}}} and the
				// expression at {{{1}}}.
				return RC.GetStr("RES_TOK_8864");
			}
		}
		
		#endregion
		
		#region RES_TOK_8865
		/// <summary>
		///值:表达式解析类中不存在索引值{{{0}}}所指向的对象
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8865
		{
			get
			{
				return RC.GetStr("RES_TOK_8865");
			}
		}
		
		#endregion
		
		#region RES_TOK_8866
		/// <summary>
		///值:表达式没有使用返回调用语句{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8866
		{
			get
			{
				return RC.GetStr("RES_TOK_8866");
			}
		}
		
		#endregion
		
		#region RES_TOK_8867
		/// <summary>
		///值:类型{{{0}}}的构造函数必须无参数
		///				参考信息：字段类型为:{{{1}}},参数类型为:{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8867
		{
			get
			{
				// The summary reserves {{{0}}} for the type whose constructor is at issue, and
				// {{{1}}} and {{{2}}} for the field and parameter types. That makes three
				// arguments in all.
				return RC.GetStr("RES_TOK_8867");
			}
		}
		
		#endregion
		
		#region RES_TOK_8868
		/// <summary>
		///值:类型为{{{0}}}的查询无数据
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8868
		{
			get
			{
				return RC.GetStr("RES_TOK_8868");
			}
		}
		
		#endregion
		
		#region RES_TOK_8869
		/// <summary>
		///值:【{{{0}}}】未定义返回对象类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8869
		{
			get
			{
				return RC.GetStr("RES_TOK_8869");
			}
		}
		
		#endregion
		
		#region RES_TOK_887
		/// <summary>
		///值:添加查询后钩子程序失败
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_887
		{
			get
			{
				return RC.GetStr("RES_TOK_887");
			}
		}
		
		#endregion
		
		#region RES_TOK_8870
		/// <summary>
		///值:不支持的手工映射类型,仅支持 string, int, long
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8870
		{
			get
			{
				// The summary names the supported mapping types inside the text itself, with no
				// marker. If that list changes, only the stored entry changes, and this getter
				// stays the same.
				return RC.GetStr("RES_TOK_8870");
			}
		}
		
		#endregion
		
		#region RES_TOK_8871
		/// <summary>
		///值:设置数据对象的ID字段值异常,Id值类型为{{{0}}},数据对象类型为{{{1}}},转换异常原因 : {{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8871
		{
			get
			{
				// Three markers are used, and {{{2}}} follows a " : " separator at the end of the
				// text. The conversion reason therefore comes last, after the Id value type and
				// the data-object type.
				return RC.GetStr("RES_TOK_8871");
			}
		}
		
		#endregion
		
		#region RES_TOK_8872
		/// <summary>
		///值:已存在相同别名的排序项
		///				别名:{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8872
		{
			get
			{
				// RES_TOK_8872 and RES_TOK_8873 carry identical summaries, yet each getter reads
				// its own key. The two properties return different strings whenever their stored
				// entries differ, so which one a caller reads still matters.
				return RC.GetStr("RES_TOK_8872");
			}
		}
		
		#endregion
		
		#region RES_TOK_8873
		/// <summary>
		///值:已存在相同别名的排序项
		///				别名:{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8873
		{
			get
			{
				// Same summary as RES_TOK_8872; only the key literal separates the two.
				return RC.GetStr("RES_TOK_8873");
			}
		}
		
		#endregion
		
		#region RES_TOK_8874
		/// <summary>
		///值:已存在相同别名的汇报字段
		///				别名:{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8874
		{
			get
			{
				// RES_TOK_8874 and RES_TOK_8875 form another pair with identical summaries, each
				// taking a single alias at {{{0}}}.
				return RC.GetStr("RES_TOK_8874");
			}
		}
		
		#endregion
		
		#region RES_TOK_8875
		/// <summary>
		///值:已存在相同别名的汇报字段
		///				别名:{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8875
		{
			get
			{
				// Same summary as RES_TOK_8874; only the key literal separates the two.
				return RC.GetStr("RES_TOK_8875");
			}
		}
		
		#endregion
		
		#region RES_TOK_8876
		/// <summary>
		///值:无法通过表达式:{{{0}}},和类型:{{{1}}},获取对应的QueryBy查询模式
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8876
		{
			get
			{
				// RES_TOK_8876 and RES_TOK_8877 share a summary with the expression at {{{0}}} and
				// the type at {{{1}}}, but each reads its own key.
				return RC.GetStr("RES_TOK_8876");
			}
		}
		
		#endregion
		
		#region RES_TOK_8877
		/// <summary>
		///值:无法通过表达式:{{{0}}},和类型:{{{1}}},获取对应的QueryBy查询模式
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8877
		{
			get
			{
				return RC.GetStr("RES_TOK_8877");
			}
		}
		
		#endregion
		
		#region RES_TOK_8878
		/// <summary>
		///值:无法映射{{{0}}}到{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8878
		{
			get
			{
				return RC.GetStr("RES_TOK_8878");
			}
		}
		
		#endregion
		
		#region RES_TOK_8879
		/// <summary>
		///值:查询条件字段个数和值个数不一致
		///				参考信息:查询条件字段为{{{0}}},参数值为{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8879
		{
			get
			{
				// The reference line puts the condition fields at {{{0}}} and the parameter values
				// at {{{1}}}. The summary describes a count mismatch between these two lists.
				return RC.GetStr("RES_TOK_8879");
			}
		}
		
		#endregion
		
		#region RES_TOK_888
		/// <summary>
		///值:创建数据库查询解析类失败
		///				参考信息:数据库{{{0}}},查询CRUD类型为{{{1}}},CRUD解析字段为{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_888
		{
			get
			{
				// RES_TOK_888 falls after RES_TOK_8879 because the third character 8 beats 7. It
				// comes before RES_TOK_8880 because "888" is a prefix of "8880". Its summary takes
				// three markers: the database, the CRUD type and the CRUD parse field.
				return RC.GetStr("RES_TOK_888");
			}
		}
		
		#endregion
		
		#region RES_TOK_8880
		/// <summary>
		///值:无效VarchVals树形序列化数据{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8880
		{
			get
			{
				// From RES_TOK_8880 to RES_TOK_8883, the summaries all concern VarchVals tree
				// data; each of the first three takes one marker and 8883 takes two.
				return RC.GetStr("RES_TOK_8880");
			}
		}
		
		#endregion
		
		#region RES_TOK_8881
		/// <summary>
		///值:VarchVals树形序列化数据没有序列化{{{0}}}的Meta节点
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8881
		{
			get
			{
				return RC.GetStr("RES_TOK_8881");
			}
		}
		
		#endregion
		
		#region RES_TOK_8882
		/// <summary>
		///值:VarchVals树形序列化数据没有序列化{{{0}}}的Data节点
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8882
		{
			get
			{
				return RC.GetStr("RES_TOK_8882");
			}
		}
		
		#endregion
		
		#region RES_TOK_8883
		/// <summary>
		///值:类型{{{0}}}的Meta节点{{{1}}}序列化时没有序列化Value属性
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8883
		{
			get
			{
				return RC.GetStr("RES_TOK_8883");
			}
		}
		
		#endregion
		
		#region RES_TOK_8884
		/// <summary>
		///值:SQL语句只写了条件和排序,没写CRUD类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8884
		{
			get
			{
				// This summary has no marker, so callers can use the returned text directly with
				// no arguments.
				return RC.GetStr("RES_TOK_8884");
			}
		}
		
		#endregion
		
		#region RES_TOK_8885
		/// <summary>
		///值:无法识别的SQL语句关键字{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8885
		{
			get
			{
				return RC.GetStr("RES_TOK_8885");
			}
		}
		
		#endregion
		
		#region RES_TOK_8886
		/// <summary>
		///值:区分大小写的数据对象属性名{{{0}}}与无法在数据对象类型{{{1}}}中重现定位到
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8886
		{
			get
			{
				return RC.GetStr("RES_TOK_8886");
			}
		}
		
		#endregion
		
		#region RES_TOK_8887
		/// <summary>
		///值:未找到对应当前类型的列表类型
		///				参考信息：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8887
		{
			get
			{
				// RES_TOK_8887 and RES_TOK_8888 both place the reference information at {{{0}}} on
				// a second summary line. Their first lines differ only by the word for list type.
				return RC.GetStr("RES_TOK_8887");
			}
		}
		
		#endregion
		
		#region RES_TOK_8888
		/// <summary>
		///值:未找到对应当前类型的类型
		///				参考信息：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8888
		{
			get
			{
				return RC.GetStr("RES_TOK_8888");
			}
		}
		
		#endregion
		
		#region RES_TOK_8889
		/// <summary>
		///值:没有返回该属性类型的导航属性树
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8889
		{
			get
			{
				return RC.GetStr("RES_TOK_8889");
			}
		}
		
		#endregion
		
		#region RES_TOK_889
		/// <summary>
		///值:该钩子程序已添加过,不可重复添加
		///				钩子程序标签:{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_889
		{
			get
			{
				// RES_TOK_889 comes after RES_TOK_8889 because "889" beats "8889" at the third
				// character, 9 against 8, and before RES_TOK_8890 as its prefix. Its marker
				// {{{0}}} holds the hook label.
				return RC.GetStr("RES_TOK_889");
			}
		}
		
		#endregion
		
		#region RES_TOK_8890
		/// <summary>
		///值:没有返回数组属性的索引公式树
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8890
		{
			get
			{
				return RC.GetStr("RES_TOK_8890");
			}
		}
		
		#endregion
		
		#region RES_TOK_8891
		/// <summary>
		///值:对象数组属性一旦调用了Load(int)方法,就不可再使用ReSize(int)方法调整数组大小
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8891
		{
			get
			{
				// The method names Load(int) and ReSize(int) are part of the message text itself.
				// Renaming those methods elsewhere would not change this string.
				return RC.GetStr("RES_TOK_8891");
			}
		}
		
		#endregion
		
		#region RES_TOK_8892
		/// <summary>
		///值:数组属性不支持索引公式树
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8892
		{
			get
			{
				return RC.GetStr("RES_TOK_8892");
			}
		}
		
		#endregion
		
		#region RES_TOK_8893
		/// <summary>
		///值:属性延迟读时,属性长度为{{{0}}},超过最大长度{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8893
		{
			get
			{
				// For RES_TOK_8893 to RES_TOK_8895, the summaries put the actual length at {{{0}}}
				// and the maximum at {{{1}}}. For a length of 300 against a maximum of 255, the
				// arguments go in the order 300, 255.
				return RC.GetStr("RES_TOK_8893");
			}
		}
		
		#endregion
		
		#region RES_TOK_8894
		/// <summary>
		///值:数组属性数组长度{{{0}}}超过最大长度{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8894
		{
			get
			{
				return RC.GetStr("RES_TOK_8894");
			}
		}
		
		#endregion
		
		#region RES_TOK_8895
		/// <summary>
		///值:String属性长度{{{0}}}超过最大长度{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8895
		{
			get
			{
				return RC.GetStr("RES_TOK_8895");
			}
		}
		
		#endregion
		
		#region RES_TOK_8896
		/// <summary>
		///值:属性写入索引越界,最大合法索引为{{{0}}},索引为{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8896
		{
			get
			{
				// The order here is reversed from the length messages above: the largest allowed
				// index comes first ({{{0}}}) and the index used comes second ({{{1}}}). For index
				// 5 against a largest allowed index of 3, the arguments go in the order 3, 5.
				return RC.GetStr("RES_TOK_8896");
			}
		}
		
		#endregion
		
		#region RES_TOK_8897
		/// <summary>
		///值:数组属性读取索引越界,最大合法索引为{{{0}}},索引为{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8897
		{
			get
			{
				// Same marker order as RES_TOK_8896: the largest allowed index first, then the
				// index that was read.
				return RC.GetStr("RES_TOK_8897");
			}
		}
		
		#endregion
		
		#region RES_TOK_8898
		/// <summary>
		///值:List属性数组长度{{{0}}}超过最大长度{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8898
		{
			get
			{
				return RC.GetStr("RES_TOK_8898");
			}
		}
		
		#endregion
		
		#region RES_TOK_8899
		/// <summary>
		///值:只读数组属性一旦调用了Load(int)方法,就不可向数组内写入数据
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8899
		{
			get
			{
				return RC.GetStr("RES_TOK_8899");
			}
		}
		
		#endregion
		
		#region RES_TOK_89
		/// <summary>
		///值:获取数据行列时出错
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_89
		{
			get
			{
				// RES_TOK_89 lands between RES_TOK_8899 and RES_TOK_890 in string order. "89"
				// beats "8899" at the second position, 9 against 8, and "89" is a prefix of "890",
				// so it comes before that.
				return RC.GetStr("RES_TOK_89");
			}
		}
		
		#endregion
		
		#region RES_TOK_890
		/// <summary>
		///值:添加的汇报钩子哈希表无法为以下报表空间字段实例化对象
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_890
		{
			get
			{
				// RES_TOK_890 and RES_TOK_891 have summaries that differ only in naming the report
				// hook table versus the query hook table. Neither takes a marker.
				return RC.GetStr("RES_TOK_890");
			}
		}
		
		#endregion
		
		#region RES_TOK_8900
		/// <summary>
		///值:没有返回数组属性的根属性树
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8900
		{
			get
			{
				return RC.GetStr("RES_TOK_8900");
			}
		}
		
		#endregion
		
		#region RES_TOK_8901
		/// <summary>
		///值:属性写入操作时,最终的属性对象不是二进制对象
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8901
		{
			get
			{
				// RES_TOK_8901 and RES_TOK_8902 mirror each other for write and read operations.
				// Neither has a marker.
				return RC.GetStr("RES_TOK_8901");
			}
		}
		
		#endregion
		
		#region RES_TOK_8902
		/// <summary>
		///值:属性读取操作时,最终的属性对象不是二进制对象
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8902
		{
			get
			{
				return RC.GetStr("RES_TOK_8902");
			}
		}
		
		#endregion
		
		#region RES_TOK_8903
		/// <summary>
		///值:该属性未进行映射配置
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8903
		{
			get
			{
				return RC.GetStr("RES_TOK_8903");
			}
		}
		
		#endregion
		
		#region RES_TOK_8904
		/// <summary>
		///值:属性读写遇到异常,没有触及到基类和对象自定义的逻辑
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8904
		{
			get
			{
				return RC.GetStr("RES_TOK_8904");
			}
		}
		
		#endregion
		
		#region RES_TOK_8905
		/// <summary>
		///值:数组属性没有配置会话到值类型的映射
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8905
		{
			get
			{
				return RC.GetStr("RES_TOK_8905");
			}
		}
		
		#endregion
		
		#region RES_TOK_8906
		/// <summary>
		///值:无法实例化类型{{{0}}}
		///				参考信息：错误原因：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8906
		{
			get
			{
				// RES_TOK_8906 and RES_TOK_8907 share their first line. In 8906 the second marker
				// follows a label for the error reason, while in 8907 {{{1}}} stands after a bare
				// reference label.
				return RC.GetStr("RES_TOK_8906");
			}
		}
		
		#endregion
		
		#region RES_TOK_8907
		/// <summary>
		///值:无法实例化类型{{{0}}}
		///				参考信息:{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8907
		{
			get
			{
				return RC.GetStr("RES_TOK_8907");
			}
		}
		
		#endregion
		
		#region RES_TOK_8908
		/// <summary>
		///值:无法加载区分大小写的Assembly完全限定类型名{{{0}}}
		///				参考信息：错误原因：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8908
		{
			get
			{
				// The summary marks the type name as case-sensitive and places the failure reason
				// at {{{1}}}.
				return RC.GetStr("RES_TOK_8908");
			}
		}
		
		#endregion
		
		#region RES_TOK_8909
		/// <summary>
		///值:无法通过该XML节点定位到类型错误原因：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8909
		{
			get
			{
				return RC.GetStr("RES_TOK_8909");
			}
		}
		
		#endregion
		
		#region RES_TOK_891
		/// <summary>
		///值:添加的查询钩子哈希表无法为以下报表空间字段实例化对象
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_891
		{
			get
			{
				return RC.GetStr("RES_TOK_891");
			}
		}
		
		#endregion
		
		#region RES_TOK_8910
		/// <summary>
		///值:无法识别当前类型{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8910
		{
			get
			{
				return RC.GetStr("RES_TOK_8910");
			}
		}
		
		#endregion
		
		#region RES_TOK_8911
		/// <summary>
		///值:无法通过属性类型{{{0}}}获取序列化类型
		///				参考信息：错误原因：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8911
		{
			get
			{
				// The property type goes at {{{0}}} and the error reason at {{{1}}} on the
				// reference line.
				return RC.GetStr("RES_TOK_8911");
			}
		}
		
		#endregion
		
		#region RES_TOK_8912
		/// <summary>
		///值:序列化属性类型{{{0}}}遇到异常
		///				参考信息：错误原因：{{{1}}}，值类型：{{{2}}}，值：{{{3}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8912
		{
			get
			{
				// Four markers are used: {{{0}}} is the property type, and {{{1}}} to {{{3}}} are
				// the error reason, value type and value. A caller supplies four values in that
				// order.
				return RC.GetStr("RES_TOK_8912");
			}
		}
		
		#endregion
		
		#region RES_TOK_8913
		/// <summary>
		///值:动态属性类型{{{0}}}并未设置类型None
		///				参考信息：属性名：{{{1}}}，类型：{{{2}}}，值：{{{3}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8913
		{
			get
			{
				// This summary also takes four markers, but {{{0}}} is the dynamic property type
				// and {{{1}}} to {{{3}}} are the property name, type and value.
				return RC.GetStr("RES_TOK_8913");
			}
		}
		
		#endregion
		
		#region RES_TOK_8914
		/// <summary>
		///值:属性类型{{{0}}}不能表达为类型Key
		///				参考信息：错误原因：{{{1}}}，值类型：{{{2}}}{{{3}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8914
		{
			get
			{
				// In this summary, {{{2}}} and {{{3}}} stand side by side with no separator. Any
				// spacing between the value type and what follows must come from the values
				// themselves.
				return RC.GetStr("RES_TOK_8914");
			}
		}
		
		#endregion
		
		#region RES_TOK_8915
		/// <summary>
		///值:属性类型{{{0}}}不能表达为类型Key
		///				参考信息：值类型：{{{1}}}，值：{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8915
		{
			get
			{
				// RES_TOK_8915 shares the first line of RES_TOK_8914 but takes three markers. The
				// value type and value are at {{{1}}} and {{{2}}}, and there is no error-reason
				// field.
				return RC.GetStr("RES_TOK_8915");
			}
		}
		
		#endregion
		
		#region RES_TOK_8916
		/// <summary>
		///值:当前XLanguage类型{{{0}}}的节点没有找到匹配的实体类型
		///				错误原因：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8916
		{
			get
			{
				// RES_TOK_8916, RES_TOK_8931 and RES_TOK_8932 share a layout: the XLanguage type
				// at {{{0}}} and the error reason at {{{1}}}. They differ in whether no entity
				// type matched, several mapping nodes exist, or the type cannot be decided.
				return RC.GetStr("RES_TOK_8916");
			}
		}
		
		#endregion
		
		#region RES_TOK_8917
		/// <summary>
		///值:当前对象不是IList对象,无法解析元素项
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8917
		{
			get
			{
				return RC.GetStr("RES_TOK_8917");
			}
		}
		
		#endregion
		
		#region RES_TOK_8918
		/// <summary>
		///值:XLanguage序列化类型{{{0}}}的属性类型{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8918
		{
			get
			{
				return RC.GetStr("RES_TOK_8918");
			}
		}
		
		#endregion
		
		#region RES_TOK_8919
		/// <summary>
		///值:序列化对象{{{0}}}遇到非法的类型{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8919
		{
			get
			{
				// The object being serialized goes at {{{0}}} and the unexpected type at {{{1}}}.
				return RC.GetStr("RES_TOK_8919");
			}
		}
		
		#endregion
		
		#region RES_TOK_892
		/// <summary>
		///值:追加的方法属性名{{{0}}}不属于数据对象类型{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_892
		{
			get
			{
				// RES_TOK_892 follows RES_TOK_8919 because the third character 2 beats 1, and it
				// precedes RES_TOK_8920 as its prefix. The appended method property name goes at
				// {{{0}}} and the data-object type at {{{1}}}.
				return RC.GetStr("RES_TOK_892");
			}
		}
		
		#endregion
		
		#region RES_TOK_8920
		/// <summary>
		///值:静态属性类型{{{0}}}无法通过表达式{{{1}}}获取属性对象
		///				参考信息：错误原因：{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8920
		{
			get
			{
				// Three markers: the static property type, the expression, then the error reason
				// on the second line.
				return RC.GetStr("RES_TOK_8920");
			}
		}
		
		#endregion
		
		#region RES_TOK_8921
		/// <summary>
		///值:类型{{{0}}}未实现映射类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8921
		{
			get
			{
				return RC.GetStr("RES_TOK_8921");
			}
		}
		
		#endregion
		
		#region RES_TOK_8922
		/// <summary>
		///值:属性类型{{{0}}}未实现硬编码映射类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8922
		{
			get
			{
				return RC.GetStr("RES_TOK_8922");
			}
		}
		
		#endregion
		
		#region RES_TOK_8923
		/// <summary>
		///值:数据对象属性名{{{0}}}与区分大小写的数据对象类型{{{1}}}的属性名{{{2}}}不匹配
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8923
		{
			get
			{
				// Three markers: the supplied property name at {{{0}}}, the type at {{{1}}}, and
				// the property name found in that type at {{{2}}}.
				return RC.GetStr("RES_TOK_8923");
			}
		}
		
		#endregion
		
		#region RES_TOK_8924
		/// <summary>
		///值:数据对象属性名{{{0}}}无法在类型{{{1}}}中定位到
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8924
		{
			get
			{
				return RC.GetStr("RES_TOK_8924");
			}
		}
		
		#endregion
		
		#region RES_TOK_8925
		/// <summary>
		///值:没有设置字段XML序列化类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8925
		{
			get
			{
				// RES_TOK_8925 and RES_TOK_8926 pair up for the missing XML serialization type and
				// the missing value. Neither takes a marker.
				return RC.GetStr("RES_TOK_8925");
			}
		}
		
		#endregion
		
		#region RES_TOK_8926
		/// <summary>
		///值:没有设置字段XML序列化值
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8926
		{
			get
			{
				return RC.GetStr("RES_TOK_8926");
			}
		}
		
		#endregion
		
		#region RES_TOK_8927
		/// <summary>
		///值:导航属性未实现硬编码映射类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8927
		{
			get
			{
				return RC.GetStr("RES_TOK_8927");
			}
		}
		
		#endregion
		
		#region RES_TOK_8928
		/// <summary>
		///值:数组属性未实现硬编码映射类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8928
		{
			get
			{
				return RC.GetStr("RES_TOK_8928");
			}
		}
		
		#endregion
		
		#region RES_TOK_8929
		/// <summary>
		///值:QueryBy属性未进行映射配置
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8929
		{
			get
			{
				return RC.GetStr("RES_TOK_8929");
			}
		}
		
		#endregion
		
		#region RES_TOK_893
		/// <summary>
		///值:追加的方法类型{{{0}}}不是字段类型{{{1}}}的子类
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_893
		{
			get
			{
				// RES_TOK_893 fits between RES_TOK_8929 and RES_TOK_8930 by the same string-order
				// rule as RES_TOK_892. It takes the appended method type at {{{0}}} and the field
				// type at {{{1}}}.
				return RC.GetStr("RES_TOK_893");
			}
		}
		
		#endregion
		
		#region RES_TOK_8930
		/// <summary>
		///值:QueryBy属性没有配置会话到值类型的映射
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8930
		{
			get
			{
				return RC.GetStr("RES_TOK_8930");
			}
		}
		
		#endregion
		
		#region RES_TOK_8931
		/// <summary>
		///值:当前XLanguage类型{{{0}}}的节点对应实体类型拥有多个映射节点
		///				错误原因：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8931
		{
			get
			{
				return RC.GetStr("RES_TOK_8931");
			}
		}
		
		#endregion
		
		#region RES_TOK_8932
		/// <summary>
		///值:当前XLanguage类型{{{0}}}的节点无法确定实体类型
		///				错误原因：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8932
		{
			get
			{
				return RC.GetStr("RES_TOK_8932");
			}
		}
		
		#endregion
		
		#region RES_TOK_8933
		/// <summary>
		///值:索引追加遇到空引用
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8933
		{
			get
			{
				// This summary has no marker, so the returned text is complete as it stands.
				return RC.GetStr("RES_TOK_8933");
			}
		}
		
		#endregion
		
		#region RES_TOK_8934
		/// <summary>
		///值:序列化语言类型{{{0}}}的根节点错误
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8934
		{
			get
			{
				return RC.GetStr("RES_TOK_8934");
			}
		}
		
		#endregion
		
		#region RES_TOK_8935
		/// <summary>
		///值:类型转换异常
		///				错误源类型:{{{0}}}
		///				到目前类型:{{{1}}}
		///				参考信息:未知
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8935
		{
			get
			{
				// RES_TOK_8935 and RES_TOK_8936 share their first three lines. 8935 ends with a
				// fixed word and needs two values, while 8936 puts {{{2}}} in that place and needs
				// three.
				return RC.GetStr("RES_TOK_8935");
			}
		}
		
		#endregion
		
		#region RES_TOK_8936
		/// <summary>
		///值:类型转换异常
		///				错误源类型:{{{0}}}
		///				到目前类型:{{{1}}}
		///				参考信息:{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8936
		{
			get
			{
				return RC.GetStr("RES_TOK_8936");
			}
		}
		
		#endregion
		
		#region RES_TOK_8937
		/// <summary>
		///值:操作符为{{{0}}}的运算无法在支持两个int类型的参数
		///				参考信息：错误源类型:{{{1}}}，到目前类型:{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8937
		{
			get
			{
				// The operator goes at {{{0}}}, and the source and target types at {{{1}}} and
				// {{{2}}}. RES_TOK_8960 uses the same layout for bool operands.
				return RC.GetStr("RES_TOK_8937");
			}
		}
		
		#endregion
		
		#region RES_TOK_8938
		/// <summary>
		///值:no method=&apos;AppendEx&apos; of class=INT_WRAP matches the argument type=INT and the matched class of argument=VAR_OBJ
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8938
		{
			get
			{
				// The &apos; sequences are the XML entity for an apostrophe in the doc comment, so
				// rendered docs show the method name in single quotes. The summary has no marker.
				return RC.GetStr("RES_TOK_8938");
			}
		}
		
		#endregion
		
		#region RES_TOK_8939
		/// <summary>
		///值:No method can be found for the arguments specified in the method list.&apos;AppendEx&apos;
		///class=INT_ARRAY
		///args count=1
		///{0}:args[ 0 ]=VAR_OBJ
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8939
		{
			get
			{
				// Of the multi-line summaries, this one alone uses a single-brace {0} marker,
				// placed at the start of its last line. The getter returns it unchanged either
				// way.
				return RC.GetStr("RES_TOK_8939");
			}
		}
		
		#endregion
		
		#region RES_TOK_894
		/// <summary>
		///值:追加方法未在数据对象类型{{{0}}}中找到允许匹配的公共方法{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_894
		{
			get
			{
				// The data-object type goes at {{{0}}} and the public method name at {{{1}}}.
				return RC.GetStr("RES_TOK_894");
			}
		}
		
		#endregion
		
		#region RES_TOK_8940
		/// <summary>
		///值:不支持的中介类型{{{0}}}与字段类型{{{1}}}的转换
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8940
		{
			get
			{
				return RC.GetStr("RES_TOK_8940");
			}
		}
		
		#endregion
		
		#region RES_TOK_8941
		/// <summary>
		///值:字段加载程序类{{{0}}}无法支持字段类型{{{1}}}的加载
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8941
		{
			get
			{
				return RC.GetStr("RES_TOK_8941");
			}
		}
		
		#endregion
		
		#region RES_TOK_8942
		/// <summary>
		///值:赋值操作一方访问的语言索引器为Y|{{{0}}}|{{{1}}}
		///				另一方访问的语言索引器为Y|{{{2}}}|{{{3}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8942
		{
			get
			{
				// Four markers are arranged in two pipe-separated triples, one for each side of
				// the assignment. Indices 0 and 1 belong to the first side and 2 and 3 to the
				// other.
				return RC.GetStr("RES_TOK_8942");
			}
		}
		
		#endregion
		
		#region RES_TOK_8943
		/// <summary>
		///值:运算符{{{0}}}无法支持Typ={{{1}}}和Typ={{{2}}}两个类型的运算
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8943
		{
			get
			{
				return RC.GetStr("RES_TOK_8943");
			}
		}
		
		#endregion
		
		#region RES_TOK_8944
		/// <summary>
		///值:算式仅能求自身相反数,求&apos;{{{0}}}&apos;的相反数将改变自身;如确实需要改变自身,请采用一元越位式(&apos;--{{{1}}}&apos;或&apos;{{{2}}}--&apos;)
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8944
		{
			get
			{
				// RES_TOK_8944 to RES_TOK_8946 differ only in the operation named: negation,
				// increment and decrement. Each takes three markers, all inside quotes.
				return RC.GetStr("RES_TOK_8944");
			}
		}
		
		#endregion
		
		#region RES_TOK_8945
		/// <summary>
		///值:算式仅能求自身自增,求&apos;{{{0}}}&apos;自增将改变自身;如确实需要改变自身,请采用一元越位式(&apos;--{{{1}}}&apos;或&apos;{{{2}}}--&apos;)
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8945
		{
			get
			{
				return RC.GetStr("RES_TOK_8945");
			}
		}
		
		#endregion
		
		#region RES_TOK_8946
		/// <summary>
		///值:算式仅能求自身自减,求&apos;{{{0}}}&apos;自减将改变自身;如确实需要改变自身,请采用一元越位式(&apos;--{{{1}}}&apos;或&apos;{{{2}}}--&apos;)
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8946
		{
			get
			{
				return RC.GetStr("RES_TOK_8946");
			}
		}
		
		#endregion
		
		#region RES_TOK_8947
		/// <summary>
		///值:运算符为{{{0}}}的运算无法在语言类型{{{1}}}按照运算左右顺序执行
		///					允许以下运算:
		///					Key | Obj | Gen | +
		///					Key | Obj | Gen | -
		///					Key | Obj | Gen | *
		///					Key | Obj | Gen | /
		///					Key | Obj | Gen | %
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8947
		{
			get
			{
				// RES_TOK_8947 and RES_TOK_8952 have identical summaries, with the operator at
				// {{{0}}} and the language type at {{{1}}}. Each still reads its own key.
				return RC.GetStr("RES_TOK_8947");
			}
		}
		
		#endregion
		
		#region RES_TOK_8948
		/// <summary>
		///值:运算符为{{{0}}}的运算无法在语言类型{{{1}}}按照运算左右顺序执行
		///					允许以下运算:
		///					Key | Obj | Gen | +
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8948
		{
			get
			{
				// RES_TOK_8948 keeps the first two lines of RES_TOK_8947 but lists only the + row
				// as allowed.
				return RC.GetStr("RES_TOK_8948");
			}
		}
		
		#endregion
		
		#region RES_TOK_8949
		/// <summary>
		///值:运算符为{{{0}}}的运算无法在语言类型{{{2}}}按照运算反向{{{1}}}执行
		///					允许以下运算:
		///					Key | Obj | Gen | +
		///					Key | Obj | Gen | -
		///					Key | Obj | Gen | *
		///					Key | Obj | Gen | /
		///					Key | Obj | Gen | %
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8949
		{
			get
			{
				// In this summary {{{2}}} is the language type and {{{1}}} fills the reverse-order
				// slot, the reverse of RES_TOK_8947. A caller switching between the two keys must
				// swap its second and third arguments.
				return RC.GetStr("RES_TOK_8949");
			}
		}
		
		#endregion
		
		#region RES_TOK_895
		/// <summary>
		///值:追加方法未遇到异常,但没有返回元素项;如果源Key类型是List类型,则目的Obj类型也必须是List类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_895
		{
			get
			{
				// RES_TOK_895 falls between RES_TOK_8949 and RES_TOK_8950 because "895" beats
				// "8949" at the third character and is a prefix of "8950".
				return RC.GetStr("RES_TOK_895");
			}
		}
		
		#endregion
		
		#region RES_TOK_8950
		/// <summary>
		///值:运算符为{{{0}}}的运算无法在语言类型{{{2}}}按照运算反向{{{1}}}执行
		///					允许以下运算:
		///					Key | Obj | Gen | +
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8950
		{
			get
			{
				// Same marker order as RES_TOK_8949, with only the + row listed as allowed.
				return RC.GetStr("RES_TOK_8950");
			}
		}
		
		#endregion
		
		#region RES_TOK_8951
		/// <summary>
		///值:相同类型的数组不可赋值给自己
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8951
		{
			get
			{
				return RC.GetStr("RES_TOK_8951");
			}
		}
		
		#endregion
		
		#region RES_TOK_8952
		/// <summary>
		///值:运算符为{{{0}}}的运算无法在语言类型{{{1}}}按照运算左右顺序执行
		///					允许以下运算:
		///					Key | Obj | Gen | +
		///					Key | Obj | Gen | -
		///					Key | Obj | Gen | *
		///					Key | Obj | Gen | /
		///					Key | Obj | Gen | %
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8952
		{
			get
			{
				return RC.GetStr("RES_TOK_8952");
			}
		}
		
		#endregion
		
		#region RES_TOK_8953
		/// <summary>
		///值:算式无法支持用户自定义类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8953
		{
			get
			{
				return RC.GetStr("RES_TOK_8953");
			}
		}
		
		#endregion
		
		#region RES_TOK_8954
		/// <summary>
		///值:算术左右两个操作数长度不一致,左边长度为{{{0}}},右边长度为{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8954
		{
			get
			{
				// The left length goes at {{{0}}} and the right length at {{{1}}}. For a 4-item
				// left operand and a 3-item right one, the arguments go in the order 4, 3.
				return RC.GetStr("RES_TOK_8954");
			}
		}
		
		#endregion
		
		#region RES_TOK_8955
		/// <summary>
		///值:不支持int型和int数组型的+操作，因为int属性未初始化
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8955
		{
			get
			{
				// RES_TOK_8955 to RES_TOK_8958 cover the four combinations of operand order (int
				// first or int array first) and operator (+ or -). None of them takes a marker.
				return RC.GetStr("RES_TOK_8955");
			}
		}
		
		#endregion
		
		#region RES_TOK_8956
		/// <summary>
		///值:不支持int型和int数组型的-操作，因为int属性未初始化
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8956
		{
			get
			{
				return RC.GetStr("RES_TOK_8956");
			}
		}
		
		#endregion
		
		#region RES_TOK_8957
		/// <summary>
		///值:不支持int数组型和int型的+操作，因为int属性未初始化
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8957
		{
			get
			{
				return RC.GetStr("RES_TOK_8957");
			}
		}
		
		#endregion
		
		#region RES_TOK_8958
		/// <summary>
		///值:不支持int数组型和int型的-操作，因为int属性未初始化
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8958
		{
			get
			{
				return RC.GetStr("RES_TOK_8958");
			}
		}
		
		#endregion
		
		#region RES_TOK_8959
		/// <summary>
		///值:无法处理未知的旧类型表达式:{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8959
		{
			get
			{
				// The expression that could not be handled goes at {{{0}}}.
				return RC.GetStr("RES_TOK_8959");
			}
		}
		
		#endregion
		
		#region RES_TOK_896
		/// <summary>
		///值:追加方法错误,目的Obj类型要使方法成为计算的必要后缀操作数,就必须也是List类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_896
		{
			get
			{
				// RES_TOK_896 comes after RES_TOK_8959 and before RES_TOK_8960 by string order.
				// Its summary has no marker.
				return RC.GetStr("RES_TOK_896");
			}
		}
		
		#endregion
		
		#region RES_TOK_8960
		/// <summary>
		///值:运算符为{{{0}}}的运算无法在支持两个bool类型的参数
		///				参考信息：错误源类型:{{{1}}}，到目前类型:{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8960
		{
			get
			{
				return RC.GetStr("RES_TOK_8960");
			}
		}
		
		#endregion
		
		#region RES_TOK_8961
		/// <summary>
		///值:
		///	参考信息：循环调用层：{{{0}}}，类型追加队列数：{{{1}}},表达式树：{{{2}}}，错误源类型：{{{3}}}，到目前类型：{{{4}}}
		///	类型追加队列
		///{{{5}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8961
		{
			get
			{
				// The value line of this summary is empty, and the text starts on the next line
				// with markers {{{0}}} to {{{5}}}. The last marker stands on its own line under
				// the queue heading.
				return RC.GetStr("RES_TOK_8961");
			}
		}
		
		#endregion
		
		#region RES_TOK_8962
		/// <summary>
		///值:遇到循环引用,无法为类型&apos;{{{0}}}&apos;的源量添加语言项,因为添加栈有循环类型&apos;{{{1}}}&apos;
		///	参考信息：循环调用层：{{{2}}}，类型追加队列数：{{{3}}},表达式树：{{{4}}}，错误源类型：{{{5}}}，到目前类型：{{{6}}}
		///	类型追加队列
		///{{{7}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8962
		{
			get
			{
				// This summary prefixes the layout of RES_TOK_8961 with two markers for the source
				// and cyclic types. Every field of the reference line therefore shifts up by two,
				// ending at {{{7}}}.
				return RC.GetStr("RES_TOK_8962");
			}
		}
		
		#endregion
		
		#region RES_TOK_8963
		/// <summary>
		///值:没有追加该类型到目标量中
		///	参考信息：循环调用层：{{{0}}}，类型追加队列数：{{{1}}},表达式树：{{{2}}}，错误源类型：{{{3}}}，到目前类型：{{{4}}}
		///	类型追加队列
		///{{{5}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8963
		{
			get
			{
				// RES_TOK_8963 uses the same six-marker reference layout as RES_TOK_8961, after a
				// fixed first sentence.
				return RC.GetStr("RES_TOK_8963");
			}
		}
		
		#endregion
		
		#region RES_TOK_8964
		/// <summary>
		///值:目标量为非法指针(null)
		///	参考信息：循环调用层：{{{0}}}，类型追加队列数：{{{1}}},表达式树：{{{2}}}
		///	类型追加队列
		///{{{3}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8964
		{
			get
			{
				// The reference line here drops the source and target types, so the queue text
				// moves to {{{3}}} and four values are needed.
				return RC.GetStr("RES_TOK_8964");
			}
		}
		
		#endregion
		
		#region RES_TOK_8965
		/// <summary>
		///值:离散追加的目标对象没有实现XLanguageOme接口
		///				类型:{{{0}}}
		///				值：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8965
		{
			get
			{
				// RES_TOK_8965 and RES_TOK_8966 differ in naming the target of an append or the
				// source of an assignment. Each takes the type at {{{0}}} and the value at
				// {{{1}}}.
				return RC.GetStr("RES_TOK_8965");
			}
		}
		
		#endregion
		
		#region RES_TOK_8966
		/// <summary>
		///值:离散赋值的源对象没有实现XLanguageOme接口
		///				类型:{{{0}}}
		///				值：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8966
		{
			get
			{
				return RC.GetStr("RES_TOK_8966");
			}
		}
		
		#endregion
		
		#region RES_TOK_8967
		/// <summary>
		///值:无法离散化数组属性,数组属性未初始化
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8967
		{
			get
			{
				return RC.GetStr("RES_TOK_8967");
			}
		}
		
		#endregion
		
		#region RES_TOK_8968
		/// <summary>
		///值:XLanguageIDN扩展类型{{{0}}}与赋值类型{{{1}}}不兼容
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8968
		{
			get
			{
				// The IDN extension type goes at {{{0}}} in both this entry and RES_TOK_8969. Here
				// {{{1}}} is the assigned type, while in 8969 the operator comes first.
				return RC.GetStr("RES_TOK_8968");
			}
		}
		
		#endregion
		
		#region RES_TOK_8969
		/// <summary>
		///值:运算符为{{{0}}}的运算无法在XLanguageIDN扩展类型{{{1}}}下执行
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8969
		{
			get
			{
				return RC.GetStr("RES_TOK_8969");
			}
		}
		
		#endregion
		
		#region RES_TOK_897
		/// <summary>
		///值:追加方法未遇到异常,但没有返回元素项
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_897
		{
			get
			{
				// RES_TOK_897 comes after RES_TOK_8969 (7 beats 6) and before RES_TOK_8970 as its
				// prefix.
				return RC.GetStr("RES_TOK_897");
			}
		}
		
		#endregion
		
		#region RES_TOK_8970
		/// <summary>
		///值:算式仅List类型支持移位操作
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8970
		{
			get
			{
				return RC.GetStr("RES_TOK_8970");
			}
		}
		
		#endregion
		
		#region RES_TOK_8971
		/// <summary>
		///值:算式移位操作仅支持数值类型的值
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8971
		{
			get
			{
				return RC.GetStr("RES_TOK_8971");
			}
		}
		
		#endregion
		
		#region RES_TOK_8972
		/// <summary>
		///值:标准Key类型和非标准Key类型无法进行移动元素项操作
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8972
		{
			get
			{
				// This summary has no marker, so the text is complete as returned.
				return RC.GetStr("RES_TOK_8972");
			}
		}
		
		#endregion
		
		#region RES_TOK_8973
		/// <summary>
		///值:无法复制字段,因为复制字段的钩子对象是空引用
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8973
		{
			get
			{
				return RC.GetStr("RES_TOK_8973");
			}
		}
		
		#endregion
		
		#region RES_TOK_8974
		/// <summary>
		///值:无法复制字段,因为复制字段的钩子类型{{{0}}}与字段类型{{{1}}}不是父子类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8974
		{
			get
			{
				// RES_TOK_8973 has no marker. This entry takes the hook type at {{{0}}} and the
				// field type at {{{1}}}.
				return RC.GetStr("RES_TOK_8974");
			}
		}
		
		#endregion
		
		#region RES_TOK_8975
		/// <summary>
		///值:赋值语句没有值赋予任何相关对象,赋值表达式样本为{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8975
		{
			get
			{
				// The sample assignment expression goes at {{{0}}}.
				return RC.GetStr("RES_TOK_8975");
			}
		}
		
		#endregion
		
		#region RES_TOK_8976
		/// <summary>
		///值:运算符{{{0}}}无法求算int类型和obj类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8976
		{
			get
			{
				// RES_TOK_8976 and RES_TOK_8978 mirror each other by operand order, int with obj
				// versus OBJ with INT. Each takes only the operator at {{{0}}}.
				return RC.GetStr("RES_TOK_8976");
			}
		}
		
		#endregion
		
		#region RES_TOK_8977
		/// <summary>
		///值:表达式单目运算源类型为{{{0}}},目的类型为{{{1}}}
		///				算法模式：{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8977
		{
			get
			{
				// RES_TOK_8977 and RES_TOK_8979 share the mode marker at {{{2}}}. The first
				// describes a unary source and target, the second the left and right routes of a
				// binary operation.
				return RC.GetStr("RES_TOK_8977");
			}
		}
		
		#endregion
		
		#region RES_TOK_8978
		/// <summary>
		///值:运算符{{{0}}}无法求算OBJ类型和INT类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8978
		{
			get
			{
				return RC.GetStr("RES_TOK_8978");
			}
		}
		
		#endregion
		
		#region RES_TOK_8979
		/// <summary>
		///值:表达式双目运算左边路由类型为{{{0}}},右边路由类型为{{{1}}}
		///				算法模式：{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8979
		{
			get
			{
				return RC.GetStr("RES_TOK_8979");
			}
		}
		
		#endregion
		
		#region RES_TOK_898
		/// <summary>
		///值:追加方法未遇到异常,但没有返回元素项,这是不符合复制语义操作的.
		///				因为非标准Key类型不可追加一个null给目的Obj类型
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_898
		{
			get
			{
				// RES_TOK_898 follows RES_TOK_8979 and precedes RES_TOK_8980 by string order. Its
				// summary spans two lines with no marker.
				return RC.GetStr("RES_TOK_898");
			}
		}
		
		#endregion
		
		#region RES_TOK_8980
		/// <summary>
		/// From RES_TOK_8980 to RES_TOK_8999, apart from RES_TOK_899, no property has a summary.
		/// The returned text is known only from the stored entry; the getter works the same as the
		/// documented ones.
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8980
		{
			get
			{
				return RC.GetStr("RES_TOK_8980");
			}
		}
		
		#endregion
		
		#region RES_TOK_8981
		/// <summary>
		/// This property has only the attribute and the getter; the key literal is the sole
		/// indication of which entry it reads.
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8981
		{
			get
			{
				return RC.GetStr("RES_TOK_8981");
			}
		}
		
		#endregion
		
		#region RES_TOK_8982
		[NotNullAttribute]
		public static string RES_TOK_8982
		{
			get
			{
				return RC.GetStr("RES_TOK_8982");
			}
		}
		
		#endregion
		
		#region RES_TOK_8983
		[NotNullAttribute]
		public static string RES_TOK_8983
		{
			get
			{
				return RC.GetStr("RES_TOK_8983");
			}
		}
		
		#endregion
		
		#region RES_TOK_8984
		[NotNullAttribute]
		public static string RES_TOK_8984
		{
			get
			{
				return RC.GetStr("RES_TOK_8984");
			}
		}
		
		#endregion
		
		#region RES_TOK_8985
		[NotNullAttribute]
		public static string RES_TOK_8985
		{
			get
			{
				return RC.GetStr("RES_TOK_8985");
			}
		}
		
		#endregion
		
		#region RES_TOK_8986
		/// <summary>
		/// No summary records this entry's text, so callers cannot tell from here whether it
		/// expects marker arguments.
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8986
		{
			get
			{
				return RC.GetStr("RES_TOK_8986");
			}
		}
		
		#endregion
		
		#region RES_TOK_8987
		[NotNullAttribute]
		public static string RES_TOK_8987
		{
			get
			{
				return RC.GetStr("RES_TOK_8987");
			}
		}
		
		#endregion
		
		#region RES_TOK_8988
		[NotNullAttribute]
		public static string RES_TOK_8988
		{
			get
			{
				return RC.GetStr("RES_TOK_8988");
			}
		}
		
		#endregion
		
		#region RES_TOK_8989
		[NotNullAttribute]
		public static string RES_TOK_8989
		{
			get
			{
				return RC.GetStr("RES_TOK_8989");
			}
		}
		
		#endregion
		
		#region RES_TOK_899
		/// <summary>
		///值:没有在规定的类路径结构下配置DLL部件资源"TYP_DAT_NET"
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_899
		{
			// RES_TOK_899 sits between RES_TOK_8989 and RES_TOK_8990: "899" beats "8989" at the
			// third character and is a prefix of "8990". The quoted name in its summary is part of
			// the text.
			get
			{
				return RC.GetStr("RES_TOK_899");
			}
		}
		
		#endregion
		
		#region RES_TOK_8990
		/// <summary>
		/// Like the undocumented keys before RES_TOK_899, this one has no summary; only its key
		/// distinguishes it.
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_8990
		{
			get
			{
				return RC.GetStr("RES_TOK_8990");
			}
		}
		
		#endregion
		
		#region RES_TOK_8991
		[NotNullAttribute]
		public static string RES_TOK_8991
		{
			get
			{
				return RC.GetStr("RES_TOK_8991");
			}
		}
		
		#endregion
		
		#region RES_TOK_8992
		[NotNullAttribute]
		public static string RES_TOK_8992
		{
			get
			{
				return RC.GetStr("RES_TOK_8992");
			}
		}
		
		#endregion
		
		#region RES_TOK_8993
		[NotNullAttribute]
		public static string RES_TOK_8993
		{
			get
			{
				return RC.GetStr("RES_TOK_8993");
			}
		}
		
		#endregion
		
		#region RES_TOK_8994
		[NotNullAttribute]
		public static string RES_TOK_8994
		{
			get
			{
				return RC.GetStr("RES_TOK_8994");
			}
		}
		
		#endregion
		
		#region RES_TOK_8995
		[NotNullAttribute]
		public static string RES_TOK_8995
		{
			get
			{
				return RC.GetStr("RES_TOK_8995");
			}
		}
		
		#endregion
		
		#region RES_TOK_8996
		[NotNullAttribute]
		public static string RES_TOK_8996
		{
			get
			{
				return RC.GetStr("RES_TOK_8996");
			}
		}
		
		#endregion
		
		#region RES_TOK_8997
		[NotNullAttribute]
		public static string RES_TOK_8997
		{
			get
			{
				return RC.GetStr("RES_TOK_8997");
			}
		}
		
		#endregion
		
		#region RES_TOK_8998
		[NotNullAttribute]
		public static string RES_TOK_8998
		{
			get
			{
				return RC.GetStr("RES_TOK_8998");
			}
		}
		
		#endregion
		
		#region RES_TOK_8999
		[NotNullAttribute]
		public static string RES_TOK_8999
		{
			get
			{
				// RES_TOK_8999 is the last key with a leading 8. The next key in string order is
				// the one-digit RES_TOK_9.
				return RC.GetStr("RES_TOK_8999");
			}
		}
		
		#endregion
		
		#region RES_TOK_9
		/// <summary>
		///值:在加载脚本之前验证脚本文件校验时发生异常
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9
		{
			get
			{
				// RES_TOK_9 comes after every key starting with 8 because its first digit is
				// greater. It precedes RES_TOK_90 because "9" is a prefix of "90".
				return RC.GetStr("RES_TOK_9");
			}
		}
		
		#endregion
		
		#region RES_TOK_90
		/// <summary>
		///值:提交事物失败
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_90
		{
			get
			{
				// The summary text has no marker.
				return RC.GetStr("RES_TOK_90");
			}
		}
		
		#endregion
		
		#region RES_TOK_900
		/// <summary>
		///值:无法从以下相对目录读取类型定位XML文档
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_900
		{
			get
			{
				return RC.GetStr("RES_TOK_900");
			}
		}
		
		#endregion
		
		#region RES_TOK_9000
		/// <summary>
		///值:无法自动加载当前数据库查询,查询解析类型：{{{0}}}
		///				Not Impl
		///				参考关键字：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9000
		{
			get
			{
				// From here to RES_TOK_9028, many summaries end with a line giving a reference
				// keyword at the highest marker. In this entry that marker is {{{1}}}, after the
				// query parser type at {{{0}}}.
				return RC.GetStr("RES_TOK_9000");
			}
		}
		
		#endregion
		
		#region RES_TOK_9001
		/// <summary>
		///值:没有查询到指定条件的记录
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9001
		{
			get
			{
				return RC.GetStr("RES_TOK_9001");
			}
		}
		
		#endregion
		
		#region RES_TOK_9002
		/// <summary>
		///值:预定义的CRUD类型为元组{{{0}}},元组无法进行Selec查询
		///				Not Impl
		///				参考关键字：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9002
		{
			get
			{
				// The CRUD tuple type goes at {{{0}}} and the reference keyword at {{{1}}}.
				return RC.GetStr("RES_TOK_9002");
			}
		}
		
		#endregion
		
		#region RES_TOK_9003
		/// <summary>
		///值:禁止在事物期间查询数据
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9003
		{
			get
			{
				return RC.GetStr("RES_TOK_9003");
			}
		}
		
		#endregion
		
		#region RES_TOK_9004
		/// <summary>
		///值:数据对象查询结果集Null引用
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9004
		{
			get
			{
				return RC.GetStr("RES_TOK_9004");
			}
		}
		
		#endregion
		
		#region RES_TOK_9005
		/// <summary>
		///值:数据对象查询结果集无列集合
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9005
		{
			get
			{
				return RC.GetStr("RES_TOK_9005");
			}
		}
		
		#endregion
		
		#region RES_TOK_9006
		/// <summary>
		///值:IsEqual谓词需要值对象,返回的结果集存在 IsEqual(;
		///				parameter exsit
		///				result set parameter count={{{0}}}
		///				返回的结果集存在  ;
		///				Not Impl
		///				参考关键字：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9006
		{
			get
			{
				// The result-set parameter count goes at {{{0}}} and the reference keyword at
				// {{{1}}}. The summary mixes Chinese and English lines within the one entry.
				return RC.GetStr("RES_TOK_9006");
			}
		}
		
		#endregion
		
		#region RES_TOK_9007
		/// <summary>
		///值:IsEqual谓词需要值对象,返回的结果集为null
		///				result set is null
		///				返回的结果集为null
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9007
		{
			get
			{
				return RC.GetStr("RES_TOK_9007");
			}
		}
		
		#endregion
		
		#region RES_TOK_9008
		/// <summary>
		///值:IsEqual谓词需要值对象,返回的结果集为空
		///				result set is null
		///				Not Impl
		///				参考关键字：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9008
		{
			get
			{
				return RC.GetStr("RES_TOK_9008");
			}
		}
		
		#endregion
		
		#region RES_TOK_9009
		/// <summary>
		///值:开发者未在数据对象中声明QueryBy查询模式
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9009
		{
			get
			{
				return RC.GetStr("RES_TOK_9009");
			}
		}
		
		#endregion
		
		#region RES_TOK_901
		/// <summary>
		///值:锁定DLL访问路径{{{0}}}
		///				类型错误
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_901
		{
			get
			{
				// RES_TOK_901 and RES_TOK_902 each place a DLL path or instance name at {{{0}}},
				// followed by a second line without a marker.
				return RC.GetStr("RES_TOK_901");
			}
		}
		
		#endregion
		
		#region RES_TOK_9010
		/// <summary>
		///值:执行查询操作时，连接数据库失败，CRUD类型人为配置为数据库事物操作
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9010
		{
			get
			{
				return RC.GetStr("RES_TOK_9010");
			}
		}
		
		#endregion
		
		#region RES_TOK_9011
		/// <summary>
		///值:查询返回的结果集为Null，继续处理该结果集将导致空引用异常
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9011
		{
			get
			{
				return RC.GetStr("RES_TOK_9011");
			}
		}
		
		#endregion
		
		#region RES_TOK_9012
		/// <summary>
		///值:条件对象校验失败
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9012
		{
			get
			{
				return RC.GetStr("RES_TOK_9012");
			}
		}
		
		#endregion
		
		#region RES_TOK_9013
		/// <summary>
		///值:条件对象Null引用
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9013
		{
			get
			{
				return RC.GetStr("RES_TOK_9013");
			}
		}
		
		#endregion
		
		#region RES_TOK_9014
		/// <summary>
		///值:无法将非NameValueCollection的结果集解析为数据对象列表
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9014
		{
			get
			{
				// The reference keyword goes at {{{0}}}, and no other marker appears.
				return RC.GetStr("RES_TOK_9014");
			}
		}
		
		#endregion
		
		#region RES_TOK_9015
		/// <summary>
		///值:无法识别的结果集类型{{{0}}}
		///				被识别结果集的开头几个字符{{{1}}}
		///				Not Impl
		///				参考关键字：{{{2}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9015
		{
			get
			{
				// Three markers: the result-set type at {{{0}}}, its first few characters at
				// {{{1}}}, and the reference keyword at {{{2}}}.
				return RC.GetStr("RES_TOK_9015");
			}
		}
		
		#endregion
		
		#region RES_TOK_9016
		/// <summary>
		///值:数据对象非XML格式读写器，该结果集无法加载到当前数据对象
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9016
		{
			get
			{
				return RC.GetStr("RES_TOK_9016");
			}
		}
		
		#endregion
		
		#region RES_TOK_9017
		/// <summary>
		///值:源属性类型{{{0}}}无法解析XML
		///				Not Impl
		///				参考关键字：{{{1}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9017
		{
			get
			{
				return RC.GetStr("RES_TOK_9017");
			}
		}
		
		#endregion
		
		#region RES_TOK_9018
		/// <summary>
		///值:Web请求URL时遇到证书验证问题
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9018
		{
			get
			{
				// The summary for this entry has no marker.
				return RC.GetStr("RES_TOK_9018");
			}
		}
		
		#endregion
		
		#region RES_TOK_9019
		/// <summary>
		///值:回调过程已启动,但是没有收到回调结果
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9019
		{
			get
			{
				return RC.GetStr("RES_TOK_9019");
			}
		}
		
		#endregion
		
		#region RES_TOK_902
		/// <summary>
		///值:创建DLL实例{{{0}}}
		///				类型错误
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_902
		{
			get
			{
				return RC.GetStr("RES_TOK_902");
			}
		}
		
		#endregion
		
		#region RES_TOK_9020
		/// <summary>
		///值:外键约束调用异常
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9020
		{
			get
			{
				return RC.GetStr("RES_TOK_9020");
			}
		}
		
		#endregion
		
		#region RES_TOK_9021
		/// <summary>
		///值:查询键列集合失败
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9021
		{
			get
			{
				return RC.GetStr("RES_TOK_9021");
			}
		}
		
		#endregion
		
		#region RES_TOK_9022
		/// <summary>
		///值:事物管理程序 Null引用
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9022
		{
			get
			{
				return RC.GetStr("RES_TOK_9022");
			}
		}
		
		#endregion
		
		#region RES_TOK_9023
		/// <summary>
		///值:数据对象传输对象构造失败
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9023
		{
			get
			{
				// RES_TOK_9022 to RES_TOK_9028 each take only the reference keyword at {{{0}}},
				// after a fixed first line.
				return RC.GetStr("RES_TOK_9023");
			}
		}
		
		#endregion
		
		#region RES_TOK_9024
		/// <summary>
		///值:数据对象Null引用
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9024
		{
			get
			{
				return RC.GetStr("RES_TOK_9024");
			}
		}
		
		#endregion
		
		#region RES_TOK_9025
		/// <summary>
		///值:事务已经得到回滚
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9025
		{
			get
			{
				return RC.GetStr("RES_TOK_9025");
			}
		}
		
		#endregion
		
		#region RES_TOK_9026
		/// <summary>
		///值:锁定前击中结果集
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9026
		{
			get
			{
				return RC.GetStr("RES_TOK_9026");
			}
		}
		
		#endregion
		
		#region RES_TOK_9027
		/// <summary>
		///值:执行SQl语句未受影响
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9027
		{
			get
			{
				return RC.GetStr("RES_TOK_9027");
			}
		}
		
		#endregion
		
		#region RES_TOK_9028
		/// <summary>
		///值:执行SQl语句受到影响
		///				Not Impl
		///				参考关键字：{{{0}}}
		/// </summary>
		[NotNullAttribute]
		public static string RES_TOK_9028
		{
			get
			{
				// RES_TOK_9028 ends the range. It shares its layout with RES_TOK_9027, and the two
				// summaries differ only in their first line.
				return RC.GetStr("RES_TOK_9028");
			}
		}
		#endregion
	}
}
