/*
 * Exposes 201 read-only static string properties on RS. Each getter passes a string literal
 * spelled exactly like its own property name to RC.GetStr and returns the result. Nothing here
 * holds a field, cache or shared state, so every read makes a fresh call to RC.GetStr. No property
 * depends on another, and reads may happen in any order. The properties run from RES_TOK_9753 to
 * RES_TOK_9933 in ordinal string order of their names, not numeric order. That is why shorter
 * names such as RES_TOK_976, RES_TOK_98 and RES_TOK_99 sit among the four-digit ones.
 */
namespace Core.Rpt.Res
{
	using Core.Sys;

	public static partial class RS
	{
		/// <summary>
		/// Every property below follows this pattern. Only the matching text ties the property name
		/// to the literal in its getter, so renaming one without the other makes the property pass
		/// a different key. Here RES_TOK_9753 passes "RES_TOK_9753". The [NotNull] attribute sits
		/// on the declaration, but this code does no null check of its own on the value RC.GetStr
		/// returns.
		/// </summary>
		[NotNull]
		public static string RES_TOK_9753
		{
			// The getter keeps no local state and does not store what it gets back. Two reads of
			// RES_TOK_9753 therefore make two calls to RC.GetStr, and any value or exception from
			// that call reaches the caller unchanged.
			get { return RC.GetStr("RES_TOK_9753"); }
		}

		[NotNull]
		public static string RES_TOK_9754
		{
			get { return RC.GetStr("RES_TOK_9754"); }
		}

		[NotNull]
		public static string RES_TOK_9755
		{
			get { return RC.GetStr("RES_TOK_9755"); }
		}

		[NotNull]
		public static string RES_TOK_9756
		{
			get { return RC.GetStr("RES_TOK_9756"); }
		}

		[NotNull]
		public static string RES_TOK_9757
		{
			get { return RC.GetStr("RES_TOK_9757"); }
		}

		[NotNull]
		public static string RES_TOK_9758
		{
			get { return RC.GetStr("RES_TOK_9758"); }
		}

		[NotNull]
		public static string RES_TOK_9759
		{
			get { return RC.GetStr("RES_TOK_9759"); }
		}

		/// <summary>
		/// This name sorts here by ordinal comparison. The text after RES_TOK_ is "976", and
		/// against "9759" the third characters differ, with 5 below 6, so "9759" comes first.
		/// Against "9760", "976" is a prefix and the shorter string comes first. So RES_TOK_976
		/// falls between RES_TOK_9759 and RES_TOK_9760.
		/// </summary>
		[NotNull]
		public static string RES_TOK_976
		{
			get { return RC.GetStr("RES_TOK_976"); }
		}

		[NotNull]
		public static string RES_TOK_9760
		{
			get { return RC.GetStr("RES_TOK_9760"); }
		}

		[NotNull]
		public static string RES_TOK_9761
		{
			get { return RC.GetStr("RES_TOK_9761"); }
		}

		[NotNull]
		public static string RES_TOK_9762
		{
			get { return RC.GetStr("RES_TOK_9762"); }
		}

		[NotNull]
		public static string RES_TOK_9763
		{
			get { return RC.GetStr("RES_TOK_9763"); }
		}

		[NotNull]
		public static string RES_TOK_9764
		{
			get { return RC.GetStr("RES_TOK_9764"); }
		}

		[NotNull]
		public static string RES_TOK_9765
		{
			get { return RC.GetStr("RES_TOK_9765"); }
		}

		[NotNull]
		public static string RES_TOK_9766
		{
			get { return RC.GetStr("RES_TOK_9766"); }
		}

		[NotNull]
		public static string RES_TOK_9767
		{
			get { return RC.GetStr("RES_TOK_9767"); }
		}

		[NotNull]
		public static string RES_TOK_9768
		{
			get { return RC.GetStr("RES_TOK_9768"); }
		}

		[NotNull]
		public static string RES_TOK_9769
		{
			get { return RC.GetStr("RES_TOK_9769"); }
		}

		/// <summary>
		/// The same ordering rule applies to "977". It follows "9769" because 6 is below 7 at the
		/// third character, and it precedes "9770" because it is a prefix of it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_977
		{
			get { return RC.GetStr("RES_TOK_977"); }
		}

		[NotNull]
		public static string RES_TOK_9770
		{
			get { return RC.GetStr("RES_TOK_9770"); }
		}

		[NotNull]
		public static string RES_TOK_9771
		{
			get { return RC.GetStr("RES_TOK_9771"); }
		}

		[NotNull]
		public static string RES_TOK_9772
		{
			get { return RC.GetStr("RES_TOK_9772"); }
		}

		[NotNull]
		public static string RES_TOK_9773
		{
			get { return RC.GetStr("RES_TOK_9773"); }
		}

		[NotNull]
		public static string RES_TOK_9774
		{
			get { return RC.GetStr("RES_TOK_9774"); }
		}

		[NotNull]
		public static string RES_TOK_9775
		{
			get { return RC.GetStr("RES_TOK_9775"); }
		}

		[NotNull]
		public static string RES_TOK_9776
		{
			get { return RC.GetStr("RES_TOK_9776"); }
		}

		[NotNull]
		public static string RES_TOK_9777
		{
			get { return RC.GetStr("RES_TOK_9777"); }
		}

		[NotNull]
		public static string RES_TOK_9778
		{
			get { return RC.GetStr("RES_TOK_9778"); }
		}

		[NotNull]
		public static string RES_TOK_9779
		{
			get { return RC.GetStr("RES_TOK_9779"); }
		}

		/// <summary>
		/// "978" sits after "9779" and before "9780" for the same reason. Each three-digit name
		/// opens the ten-block of four-digit names that share its first three characters.
		/// </summary>
		[NotNull]
		public static string RES_TOK_978
		{
			get { return RC.GetStr("RES_TOK_978"); }
		}

		[NotNull]
		public static string RES_TOK_9780
		{
			get { return RC.GetStr("RES_TOK_9780"); }
		}

		[NotNull]
		public static string RES_TOK_9781
		{
			get { return RC.GetStr("RES_TOK_9781"); }
		}

		[NotNull]
		public static string RES_TOK_9782
		{
			get { return RC.GetStr("RES_TOK_9782"); }
		}

		[NotNull]
		public static string RES_TOK_9783
		{
			get { return RC.GetStr("RES_TOK_9783"); }
		}

		[NotNull]
		public static string RES_TOK_9784
		{
			get { return RC.GetStr("RES_TOK_9784"); }
		}

		[NotNull]
		public static string RES_TOK_9785
		{
			get { return RC.GetStr("RES_TOK_9785"); }
		}

		[NotNull]
		public static string RES_TOK_9786
		{
			get { return RC.GetStr("RES_TOK_9786"); }
		}

		[NotNull]
		public static string RES_TOK_9787
		{
			get { return RC.GetStr("RES_TOK_9787"); }
		}

		[NotNull]
		public static string RES_TOK_9788
		{
			get { return RC.GetStr("RES_TOK_9788"); }
		}

		[NotNull]
		public static string RES_TOK_9789
		{
			get { return RC.GetStr("RES_TOK_9789"); }
		}

		/// <summary>
		/// "979" opens the block 9790 to 9799. The getters are independent of each other, so moving
		/// a property within the file changes nothing it returns; the order only helps find
		/// entries.
		/// </summary>
		[NotNull]
		public static string RES_TOK_979
		{
			get { return RC.GetStr("RES_TOK_979"); }
		}

		[NotNull]
		public static string RES_TOK_9790
		{
			get { return RC.GetStr("RES_TOK_9790"); }
		}

		[NotNull]
		public static string RES_TOK_9791
		{
			get { return RC.GetStr("RES_TOK_9791"); }
		}

		[NotNull]
		public static string RES_TOK_9792
		{
			get { return RC.GetStr("RES_TOK_9792"); }
		}

		[NotNull]
		public static string RES_TOK_9793
		{
			get { return RC.GetStr("RES_TOK_9793"); }
		}

		[NotNull]
		public static string RES_TOK_9794
		{
			get { return RC.GetStr("RES_TOK_9794"); }
		}

		[NotNull]
		public static string RES_TOK_9795
		{
			get { return RC.GetStr("RES_TOK_9795"); }
		}

		[NotNull]
		public static string RES_TOK_9796
		{
			get { return RC.GetStr("RES_TOK_9796"); }
		}

		[NotNull]
		public static string RES_TOK_9797
		{
			get { return RC.GetStr("RES_TOK_9797"); }
		}

		[NotNull]
		public static string RES_TOK_9798
		{
			get { return RC.GetStr("RES_TOK_9798"); }
		}

		[NotNull]
		public static string RES_TOK_9799
		{
			get { return RC.GetStr("RES_TOK_9799"); }
		}

		/// <summary>
		/// "98" follows "9799" because its second character, 8, is above 7. It precedes "980"
		/// because it is a prefix of it, so the two-digit name heads the whole 98xx range.
		/// </summary>
		[NotNull]
		public static string RES_TOK_98
		{
			get { return RC.GetStr("RES_TOK_98"); }
		}

		/// <summary>
		/// "980" comes before "9800" because it is a prefix of it. This mirrors RES_TOK_976 before
		/// RES_TOK_9760.
		/// </summary>
		[NotNull]
		public static string RES_TOK_980
		{
			get { return RC.GetStr("RES_TOK_980"); }
		}

		/// <summary>
		/// From here to RES_TOK_9933 the four-digit names run without a gap, 134 of them from 9800
		/// to 9933. Before this point there are 47 from 9753 to 9799. With the 18 three-digit names
		/// 976 to 993 and the two-digit 98 and 99, the total is 201.
		/// </summary>
		[NotNull]
		public static string RES_TOK_9800
		{
			get { return RC.GetStr("RES_TOK_9800"); }
		}

		[NotNull]
		public static string RES_TOK_9801
		{
			get { return RC.GetStr("RES_TOK_9801"); }
		}

		[NotNull]
		public static string RES_TOK_9802
		{
			get { return RC.GetStr("RES_TOK_9802"); }
		}

		[NotNull]
		public static string RES_TOK_9803
		{
			get { return RC.GetStr("RES_TOK_9803"); }
		}

		[NotNull]
		public static string RES_TOK_9804
		{
			get { return RC.GetStr("RES_TOK_9804"); }
		}

		[NotNull]
		public static string RES_TOK_9805
		{
			get { return RC.GetStr("RES_TOK_9805"); }
		}

		[NotNull]
		public static string RES_TOK_9806
		{
			get { return RC.GetStr("RES_TOK_9806"); }
		}

		[NotNull]
		public static string RES_TOK_9807
		{
			get { return RC.GetStr("RES_TOK_9807"); }
		}

		[NotNull]
		public static string RES_TOK_9808
		{
			get { return RC.GetStr("RES_TOK_9808"); }
		}

		[NotNull]
		public static string RES_TOK_9809
		{
			get { return RC.GetStr("RES_TOK_9809"); }
		}

		/// <summary>
		/// "981" sits after "9809" and before "9810": 0 is below 1 at the third character, then the
		/// prefix rule applies. Each of 980 to 989 sits right before its own ten-block in the same
		/// way.
		/// </summary>
		[NotNull]
		public static string RES_TOK_981
		{
			get { return RC.GetStr("RES_TOK_981"); }
		}

		[NotNull]
		public static string RES_TOK_9810
		{
			get { return RC.GetStr("RES_TOK_9810"); }
		}

		[NotNull]
		public static string RES_TOK_9811
		{
			get { return RC.GetStr("RES_TOK_9811"); }
		}

		[NotNull]
		public static string RES_TOK_9812
		{
			get { return RC.GetStr("RES_TOK_9812"); }
		}

		[NotNull]
		public static string RES_TOK_9813
		{
			get { return RC.GetStr("RES_TOK_9813"); }
		}

		[NotNull]
		public static string RES_TOK_9814
		{
			get { return RC.GetStr("RES_TOK_9814"); }
		}

		[NotNull]
		public static string RES_TOK_9815
		{
			get { return RC.GetStr("RES_TOK_9815"); }
		}

		[NotNull]
		public static string RES_TOK_9816
		{
			get { return RC.GetStr("RES_TOK_9816"); }
		}

		[NotNull]
		public static string RES_TOK_9817
		{
			get { return RC.GetStr("RES_TOK_9817"); }
		}

		[NotNull]
		public static string RES_TOK_9818
		{
			get { return RC.GetStr("RES_TOK_9818"); }
		}

		[NotNull]
		public static string RES_TOK_9819
		{
			get { return RC.GetStr("RES_TOK_9819"); }
		}

		/// <summary>
		/// "982" follows "9819" and precedes "9820". A new key such as a hypothetical RES_TOK_9819
		/// duplicate would clash here, since C# rejects two members with one name in the same
		/// class.
		/// </summary>
		[NotNull]
		public static string RES_TOK_982
		{
			get { return RC.GetStr("RES_TOK_982"); }
		}

		[NotNull]
		public static string RES_TOK_9820
		{
			get { return RC.GetStr("RES_TOK_9820"); }
		}

		[NotNull]
		public static string RES_TOK_9821
		{
			get { return RC.GetStr("RES_TOK_9821"); }
		}

		[NotNull]
		public static string RES_TOK_9822
		{
			get { return RC.GetStr("RES_TOK_9822"); }
		}

		[NotNull]
		public static string RES_TOK_9823
		{
			get { return RC.GetStr("RES_TOK_9823"); }
		}

		[NotNull]
		public static string RES_TOK_9824
		{
			get { return RC.GetStr("RES_TOK_9824"); }
		}

		[NotNull]
		public static string RES_TOK_9825
		{
			get { return RC.GetStr("RES_TOK_9825"); }
		}

		[NotNull]
		public static string RES_TOK_9826
		{
			get { return RC.GetStr("RES_TOK_9826"); }
		}

		[NotNull]
		public static string RES_TOK_9827
		{
			get { return RC.GetStr("RES_TOK_9827"); }
		}

		[NotNull]
		public static string RES_TOK_9828
		{
			get { return RC.GetStr("RES_TOK_9828"); }
		}

		[NotNull]
		public static string RES_TOK_9829
		{
			get { return RC.GetStr("RES_TOK_9829"); }
		}

		/// <summary>
		/// "983" follows "9829" and precedes "9830". The literal passed to RC.GetStr, not this
		/// position, decides which entry the property reads.
		/// </summary>
		[NotNull]
		public static string RES_TOK_983
		{
			get { return RC.GetStr("RES_TOK_983"); }
		}

		[NotNull]
		public static string RES_TOK_9830
		{
			get { return RC.GetStr("RES_TOK_9830"); }
		}

		[NotNull]
		public static string RES_TOK_9831
		{
			get { return RC.GetStr("RES_TOK_9831"); }
		}

		[NotNull]
		public static string RES_TOK_9832
		{
			get { return RC.GetStr("RES_TOK_9832"); }
		}

		[NotNull]
		public static string RES_TOK_9833
		{
			get { return RC.GetStr("RES_TOK_9833"); }
		}

		[NotNull]
		public static string RES_TOK_9834
		{
			get { return RC.GetStr("RES_TOK_9834"); }
		}

		[NotNull]
		public static string RES_TOK_9835
		{
			get { return RC.GetStr("RES_TOK_9835"); }
		}

		[NotNull]
		public static string RES_TOK_9836
		{
			get { return RC.GetStr("RES_TOK_9836"); }
		}

		[NotNull]
		public static string RES_TOK_9837
		{
			get { return RC.GetStr("RES_TOK_9837"); }
		}

		[NotNull]
		public static string RES_TOK_9838
		{
			get { return RC.GetStr("RES_TOK_9838"); }
		}

		[NotNull]
		public static string RES_TOK_9839
		{
			get { return RC.GetStr("RES_TOK_9839"); }
		}

		/// <summary>
		/// "984" opens the block 9840 to 9849, placed after "9839" because 3 is below 4 at the
		/// third character.
		/// </summary>
		[NotNull]
		public static string RES_TOK_984
		{
			get { return RC.GetStr("RES_TOK_984"); }
		}

		[NotNull]
		public static string RES_TOK_9840
		{
			get { return RC.GetStr("RES_TOK_9840"); }
		}

		[NotNull]
		public static string RES_TOK_9841
		{
			get { return RC.GetStr("RES_TOK_9841"); }
		}

		[NotNull]
		public static string RES_TOK_9842
		{
			get { return RC.GetStr("RES_TOK_9842"); }
		}

		[NotNull]
		public static string RES_TOK_9843
		{
			get { return RC.GetStr("RES_TOK_9843"); }
		}

		[NotNull]
		public static string RES_TOK_9844
		{
			get { return RC.GetStr("RES_TOK_9844"); }
		}

		[NotNull]
		public static string RES_TOK_9845
		{
			get { return RC.GetStr("RES_TOK_9845"); }
		}

		[NotNull]
		public static string RES_TOK_9846
		{
			get { return RC.GetStr("RES_TOK_9846"); }
		}

		[NotNull]
		public static string RES_TOK_9847
		{
			get { return RC.GetStr("RES_TOK_9847"); }
		}

		[NotNull]
		public static string RES_TOK_9848
		{
			get { return RC.GetStr("RES_TOK_9848"); }
		}

		[NotNull]
		public static string RES_TOK_9849
		{
			get { return RC.GetStr("RES_TOK_9849"); }
		}

		/// <summary>
		/// "985" follows "9849" and precedes "9850" under the same ordinal rule.
		/// </summary>
		[NotNull]
		public static string RES_TOK_985
		{
			get { return RC.GetStr("RES_TOK_985"); }
		}

		[NotNull]
		public static string RES_TOK_9850
		{
			get { return RC.GetStr("RES_TOK_9850"); }
		}

		[NotNull]
		public static string RES_TOK_9851
		{
			get { return RC.GetStr("RES_TOK_9851"); }
		}

		[NotNull]
		public static string RES_TOK_9852
		{
			get { return RC.GetStr("RES_TOK_9852"); }
		}

		[NotNull]
		public static string RES_TOK_9853
		{
			get { return RC.GetStr("RES_TOK_9853"); }
		}

		[NotNull]
		public static string RES_TOK_9854
		{
			get { return RC.GetStr("RES_TOK_9854"); }
		}

		[NotNull]
		public static string RES_TOK_9855
		{
			get { return RC.GetStr("RES_TOK_9855"); }
		}

		[NotNull]
		public static string RES_TOK_9856
		{
			get { return RC.GetStr("RES_TOK_9856"); }
		}

		[NotNull]
		public static string RES_TOK_9857
		{
			get { return RC.GetStr("RES_TOK_9857"); }
		}

		[NotNull]
		public static string RES_TOK_9858
		{
			get { return RC.GetStr("RES_TOK_9858"); }
		}

		[NotNull]
		public static string RES_TOK_9859
		{
			get { return RC.GetStr("RES_TOK_9859"); }
		}

		/// <summary>
		/// "986" follows "9859" and precedes "9860".
		/// </summary>
		[NotNull]
		public static string RES_TOK_986
		{
			get { return RC.GetStr("RES_TOK_986"); }
		}

		[NotNull]
		public static string RES_TOK_9860
		{
			get { return RC.GetStr("RES_TOK_9860"); }
		}

		[NotNull]
		public static string RES_TOK_9861
		{
			get { return RC.GetStr("RES_TOK_9861"); }
		}

		[NotNull]
		public static string RES_TOK_9862
		{
			get { return RC.GetStr("RES_TOK_9862"); }
		}

		[NotNull]
		public static string RES_TOK_9863
		{
			get { return RC.GetStr("RES_TOK_9863"); }
		}

		[NotNull]
		public static string RES_TOK_9864
		{
			get { return RC.GetStr("RES_TOK_9864"); }
		}

		[NotNull]
		public static string RES_TOK_9865
		{
			get { return RC.GetStr("RES_TOK_9865"); }
		}

		[NotNull]
		public static string RES_TOK_9866
		{
			get { return RC.GetStr("RES_TOK_9866"); }
		}

		[NotNull]
		public static string RES_TOK_9867
		{
			get { return RC.GetStr("RES_TOK_9867"); }
		}

		[NotNull]
		public static string RES_TOK_9868
		{
			get { return RC.GetStr("RES_TOK_9868"); }
		}

		[NotNull]
		public static string RES_TOK_9869
		{
			get { return RC.GetStr("RES_TOK_9869"); }
		}

		/// <summary>
		/// "987" follows "9869" and precedes "9870".
		/// </summary>
		[NotNull]
		public static string RES_TOK_987
		{
			get { return RC.GetStr("RES_TOK_987"); }
		}

		[NotNull]
		public static string RES_TOK_9870
		{
			get { return RC.GetStr("RES_TOK_9870"); }
		}

		[NotNull]
		public static string RES_TOK_9871
		{
			get { return RC.GetStr("RES_TOK_9871"); }
		}

		[NotNull]
		public static string RES_TOK_9872
		{
			get { return RC.GetStr("RES_TOK_9872"); }
		}

		[NotNull]
		public static string RES_TOK_9873
		{
			get { return RC.GetStr("RES_TOK_9873"); }
		}

		[NotNull]
		public static string RES_TOK_9874
		{
			get { return RC.GetStr("RES_TOK_9874"); }
		}

		[NotNull]
		public static string RES_TOK_9875
		{
			get { return RC.GetStr("RES_TOK_9875"); }
		}

		[NotNull]
		public static string RES_TOK_9876
		{
			get { return RC.GetStr("RES_TOK_9876"); }
		}

		[NotNull]
		public static string RES_TOK_9877
		{
			get { return RC.GetStr("RES_TOK_9877"); }
		}

		[NotNull]
		public static string RES_TOK_9878
		{
			get { return RC.GetStr("RES_TOK_9878"); }
		}

		[NotNull]
		public static string RES_TOK_9879
		{
			get { return RC.GetStr("RES_TOK_9879"); }
		}

		/// <summary>
		/// "988" follows "9879" and precedes "9880".
		/// </summary>
		[NotNull]
		public static string RES_TOK_988
		{
			get { return RC.GetStr("RES_TOK_988"); }
		}

		[NotNull]
		public static string RES_TOK_9880
		{
			get { return RC.GetStr("RES_TOK_9880"); }
		}

		[NotNull]
		public static string RES_TOK_9881
		{
			get { return RC.GetStr("RES_TOK_9881"); }
		}

		[NotNull]
		public static string RES_TOK_9882
		{
			get { return RC.GetStr("RES_TOK_9882"); }
		}

		[NotNull]
		public static string RES_TOK_9883
		{
			get { return RC.GetStr("RES_TOK_9883"); }
		}

		[NotNull]
		public static string RES_TOK_9884
		{
			get { return RC.GetStr("RES_TOK_9884"); }
		}

		[NotNull]
		public static string RES_TOK_9885
		{
			get { return RC.GetStr("RES_TOK_9885"); }
		}

		[NotNull]
		public static string RES_TOK_9886
		{
			get { return RC.GetStr("RES_TOK_9886"); }
		}

		[NotNull]
		public static string RES_TOK_9887
		{
			get { return RC.GetStr("RES_TOK_9887"); }
		}

		[NotNull]
		public static string RES_TOK_9888
		{
			get { return RC.GetStr("RES_TOK_9888"); }
		}

		[NotNull]
		public static string RES_TOK_9889
		{
			get { return RC.GetStr("RES_TOK_9889"); }
		}

		/// <summary>
		/// "989" follows "9889" and precedes "9890". It is the last three-digit name under the
		/// two-digit name 98.
		/// </summary>
		[NotNull]
		public static string RES_TOK_989
		{
			get { return RC.GetStr("RES_TOK_989"); }
		}

		[NotNull]
		public static string RES_TOK_9890
		{
			get { return RC.GetStr("RES_TOK_9890"); }
		}

		[NotNull]
		public static string RES_TOK_9891
		{
			get { return RC.GetStr("RES_TOK_9891"); }
		}

		[NotNull]
		public static string RES_TOK_9892
		{
			get { return RC.GetStr("RES_TOK_9892"); }
		}

		[NotNull]
		public static string RES_TOK_9893
		{
			get { return RC.GetStr("RES_TOK_9893"); }
		}

		[NotNull]
		public static string RES_TOK_9894
		{
			get { return RC.GetStr("RES_TOK_9894"); }
		}

		[NotNull]
		public static string RES_TOK_9895
		{
			get { return RC.GetStr("RES_TOK_9895"); }
		}

		[NotNull]
		public static string RES_TOK_9896
		{
			get { return RC.GetStr("RES_TOK_9896"); }
		}

		[NotNull]
		public static string RES_TOK_9897
		{
			get { return RC.GetStr("RES_TOK_9897"); }
		}

		[NotNull]
		public static string RES_TOK_9898
		{
			get { return RC.GetStr("RES_TOK_9898"); }
		}

		[NotNull]
		public static string RES_TOK_9899
		{
			get { return RC.GetStr("RES_TOK_9899"); }
		}

		/// <summary>
		/// "99" follows "9899" because its second character, 9, is above 8. It precedes "990" as a
		/// prefix, so it heads the 99xx range as RES_TOK_98 heads the 98xx range.
		/// </summary>
		[NotNull]
		public static string RES_TOK_99
		{
			get { return RC.GetStr("RES_TOK_99"); }
		}

		/// <summary>
		/// "990" comes before "9900" because it is a prefix of it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_990
		{
			get { return RC.GetStr("RES_TOK_990"); }
		}

		[NotNull]
		public static string RES_TOK_9900
		{
			get { return RC.GetStr("RES_TOK_9900"); }
		}

		[NotNull]
		public static string RES_TOK_9901
		{
			get { return RC.GetStr("RES_TOK_9901"); }
		}

		[NotNull]
		public static string RES_TOK_9902
		{
			get { return RC.GetStr("RES_TOK_9902"); }
		}

		[NotNull]
		public static string RES_TOK_9903
		{
			get { return RC.GetStr("RES_TOK_9903"); }
		}

		[NotNull]
		public static string RES_TOK_9904
		{
			get { return RC.GetStr("RES_TOK_9904"); }
		}

		[NotNull]
		public static string RES_TOK_9905
		{
			get { return RC.GetStr("RES_TOK_9905"); }
		}

		[NotNull]
		public static string RES_TOK_9906
		{
			get { return RC.GetStr("RES_TOK_9906"); }
		}

		[NotNull]
		public static string RES_TOK_9907
		{
			get { return RC.GetStr("RES_TOK_9907"); }
		}

		[NotNull]
		public static string RES_TOK_9908
		{
			get { return RC.GetStr("RES_TOK_9908"); }
		}

		[NotNull]
		public static string RES_TOK_9909
		{
			get { return RC.GetStr("RES_TOK_9909"); }
		}

		/// <summary>
		/// "991" follows "9909" and precedes "9910".
		/// </summary>
		[NotNull]
		public static string RES_TOK_991
		{
			get { return RC.GetStr("RES_TOK_991"); }
		}

		[NotNull]
		public static string RES_TOK_9910
		{
			get { return RC.GetStr("RES_TOK_9910"); }
		}

		[NotNull]
		public static string RES_TOK_9911
		{
			get { return RC.GetStr("RES_TOK_9911"); }
		}

		[NotNull]
		public static string RES_TOK_9912
		{
			get { return RC.GetStr("RES_TOK_9912"); }
		}

		[NotNull]
		public static string RES_TOK_9913
		{
			get { return RC.GetStr("RES_TOK_9913"); }
		}

		[NotNull]
		public static string RES_TOK_9914
		{
			get { return RC.GetStr("RES_TOK_9914"); }
		}

		[NotNull]
		public static string RES_TOK_9915
		{
			get { return RC.GetStr("RES_TOK_9915"); }
		}

		[NotNull]
		public static string RES_TOK_9916
		{
			get { return RC.GetStr("RES_TOK_9916"); }
		}

		[NotNull]
		public static string RES_TOK_9917
		{
			get { return RC.GetStr("RES_TOK_9917"); }
		}

		[NotNull]
		public static string RES_TOK_9918
		{
			get { return RC.GetStr("RES_TOK_9918"); }
		}

		[NotNull]
		public static string RES_TOK_9919
		{
			get { return RC.GetStr("RES_TOK_9919"); }
		}

		/// <summary>
		/// "992" follows "9919" and precedes "9920".
		/// </summary>
		[NotNull]
		public static string RES_TOK_992
		{
			get { return RC.GetStr("RES_TOK_992"); }
		}

		[NotNull]
		public static string RES_TOK_9920
		{
			get { return RC.GetStr("RES_TOK_9920"); }
		}

		[NotNull]
		public static string RES_TOK_9921
		{
			get { return RC.GetStr("RES_TOK_9921"); }
		}

		[NotNull]
		public static string RES_TOK_9922
		{
			get { return RC.GetStr("RES_TOK_9922"); }
		}

		[NotNull]
		public static string RES_TOK_9923
		{
			get { return RC.GetStr("RES_TOK_9923"); }
		}

		[NotNull]
		public static string RES_TOK_9924
		{
			get { return RC.GetStr("RES_TOK_9924"); }
		}

		[NotNull]
		public static string RES_TOK_9925
		{
			get { return RC.GetStr("RES_TOK_9925"); }
		}

		[NotNull]
		public static string RES_TOK_9926
		{
			get { return RC.GetStr("RES_TOK_9926"); }
		}

		[NotNull]
		public static string RES_TOK_9927
		{
			get { return RC.GetStr("RES_TOK_9927"); }
		}

		[NotNull]
		public static string RES_TOK_9928
		{
			get { return RC.GetStr("RES_TOK_9928"); }
		}

		[NotNull]
		public static string RES_TOK_9929
		{
			get { return RC.GetStr("RES_TOK_9929"); }
		}

		/// <summary>
		/// "993" follows "9929" and precedes "9930". It is the last three-digit name here.
		/// </summary>
		[NotNull]
		public static string RES_TOK_993
		{
			get { return RC.GetStr("RES_TOK_993"); }
		}

		[NotNull]
		public static string RES_TOK_9930
		{
			get { return RC.GetStr("RES_TOK_9930"); }
		}

		[NotNull]
		public static string RES_TOK_9931
		{
			get { return RC.GetStr("RES_TOK_9931"); }
		}

		[NotNull]
		public static string RES_TOK_9932
		{
			get { return RC.GetStr("RES_TOK_9932"); }
		}

		/// <summary>
		/// This is the last property in ordinal order. Comparing "994" with "9933", the third
		/// characters are 4 and 3, so a property named RES_TOK_994 would belong after this one.
		/// RES_TOK_9934 would also follow it, because "9933" is below "9934" at the fourth
		/// character.
		/// </summary>
		[NotNull]
		public static string RES_TOK_9933
		{
			get { return RC.GetStr("RES_TOK_9933"); }
		}
	}
}
