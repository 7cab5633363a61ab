/*
 * Exposes a block of report resource strings as read-only static properties of RS. Each property
 * passes a fixed key to RC.GetStr and returns whatever that call gives back, and the key is
 * spelled the same as the property's own name. RS holds no fields, so reads can come in any order
 * and every read makes a new GetStr call. The properties follow the text sort order of their
 * names, not numeric order, which is why short names such as RES_TOK_777, RES_TOK_78 and RES_TOK_8
 * appear among the four-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
	/// <summary>
	/// A facade class to hide the explicit knowledge of the key names as well
	/// as the RC pattern for accessing resources.
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// Callers write RS.RES_TOK_7763 instead of typing the key text, so the key spelling lives
		/// in one place. The property has only a getter, so callers can read the value but cannot
		/// assign it.
		/// </summary>
		public static string RES_TOK_7763
		{
			// The string literal, not the property name, decides which key is requested. Renaming
			// the property without editing the literal, or the reverse, makes the two disagree,
			// and callers would silently read a different key. No value is kept between calls, so
			// each read returns whatever GetStr yields at that moment.
			get { return RC.GetStr("RES_TOK_7763"); }
		}

		public static string RES_TOK_7764
		{
			get { return RC.GetStr("RES_TOK_7764"); }
		}

		public static string RES_TOK_7765
		{
			get { return RC.GetStr("RES_TOK_7765"); }
		}

		public static string RES_TOK_7766
		{
			get { return RC.GetStr("RES_TOK_7766"); }
		}

		public static string RES_TOK_7767
		{
			get { return RC.GetStr("RES_TOK_7767"); }
		}

		public static string RES_TOK_7768
		{
			get { return RC.GetStr("RES_TOK_7768"); }
		}

		public static string RES_TOK_7769
		{
			get { return RC.GetStr("RES_TOK_7769"); }
		}

		/// <summary>
		/// This entry sits between 7769 and 7770 because the names are compared as text. "7769"
		/// comes before "777" because at the third character '6' sorts below '7'. "777" comes
		/// before "7770" because a string that is a prefix of another sorts first. A new key should
		/// be placed by the same rule to keep the listing searchable.
		/// </summary>
		public static string RES_TOK_777
		{
			// This getter follows the same pattern as the others: the literal matches the property
			// name character for character.
			get { return RC.GetStr("RES_TOK_777"); }
		}

		public static string RES_TOK_7770
		{
			get { return RC.GetStr("RES_TOK_7770"); }
		}

		public static string RES_TOK_7771
		{
			get { return RC.GetStr("RES_TOK_7771"); }
		}

		public static string RES_TOK_7772
		{
			get { return RC.GetStr("RES_TOK_7772"); }
		}

		public static string RES_TOK_7773
		{
			get { return RC.GetStr("RES_TOK_7773"); }
		}

		public static string RES_TOK_7774
		{
			get { return RC.GetStr("RES_TOK_7774"); }
		}

		public static string RES_TOK_7775
		{
			get { return RC.GetStr("RES_TOK_7775"); }
		}

		public static string RES_TOK_7776
		{
			get { return RC.GetStr("RES_TOK_7776"); }
		}

		public static string RES_TOK_7777
		{
			get { return RC.GetStr("RES_TOK_7777"); }
		}

		public static string RES_TOK_7778
		{
			get { return RC.GetStr("RES_TOK_7778"); }
		}

		public static string RES_TOK_7779
		{
			get { return RC.GetStr("RES_TOK_7779"); }
		}

		/// <summary>
		/// This entry follows 7779 and precedes 7780, again by text order: "7779" is less than
		/// "778" at the third character, and "778" is a prefix of "7780".
		/// </summary>
		public static string RES_TOK_778
		{
			get { return RC.GetStr("RES_TOK_778"); }
		}

		public static string RES_TOK_7780
		{
			get { return RC.GetStr("RES_TOK_7780"); }
		}

		public static string RES_TOK_7781
		{
			get { return RC.GetStr("RES_TOK_7781"); }
		}

		public static string RES_TOK_7782
		{
			get { return RC.GetStr("RES_TOK_7782"); }
		}

		public static string RES_TOK_7783
		{
			get { return RC.GetStr("RES_TOK_7783"); }
		}

		public static string RES_TOK_7784
		{
			get { return RC.GetStr("RES_TOK_7784"); }
		}

		public static string RES_TOK_7785
		{
			get { return RC.GetStr("RES_TOK_7785"); }
		}

		public static string RES_TOK_7786
		{
			get { return RC.GetStr("RES_TOK_7786"); }
		}

		public static string RES_TOK_7787
		{
			get { return RC.GetStr("RES_TOK_7787"); }
		}

		public static string RES_TOK_7788
		{
			get { return RC.GetStr("RES_TOK_7788"); }
		}

		public static string RES_TOK_7789
		{
			get { return RC.GetStr("RES_TOK_7789"); }
		}

		/// <summary>
		/// This entry sits after 7789 and before 7790 by the same comparison, so the three-digit
		/// names recur after each run of ten four-digit names.
		/// </summary>
		public static string RES_TOK_779
		{
			get { return RC.GetStr("RES_TOK_779"); }
		}

		public static string RES_TOK_7790
		{
			get { return RC.GetStr("RES_TOK_7790"); }
		}

		public static string RES_TOK_7791
		{
			get { return RC.GetStr("RES_TOK_7791"); }
		}

		public static string RES_TOK_7792
		{
			get { return RC.GetStr("RES_TOK_7792"); }
		}

		public static string RES_TOK_7793
		{
			get { return RC.GetStr("RES_TOK_7793"); }
		}

		public static string RES_TOK_7794
		{
			get { return RC.GetStr("RES_TOK_7794"); }
		}

		public static string RES_TOK_7795
		{
			get { return RC.GetStr("RES_TOK_7795"); }
		}

		public static string RES_TOK_7796
		{
			get { return RC.GetStr("RES_TOK_7796"); }
		}

		public static string RES_TOK_7797
		{
			get { return RC.GetStr("RES_TOK_7797"); }
		}

		public static string RES_TOK_7798
		{
			get { return RC.GetStr("RES_TOK_7798"); }
		}

		public static string RES_TOK_7799
		{
			get { return RC.GetStr("RES_TOK_7799"); }
		}

		/// <summary>
		/// This name has only two digits after the prefix. It follows 7799 because '7' sorts below
		/// '8' at the second character of "7799" versus "78", and it precedes 780 because "78" is a
		/// prefix of "780".
		/// </summary>
		public static string RES_TOK_78
		{
			// The key here is just "RES_TOK_78". It is a different entry from the four-digit keys
			// that start with 78, such as "RES_TOK_7800", because the lookup receives the whole
			// literal.
			get { return RC.GetStr("RES_TOK_78"); }
		}

		public static string RES_TOK_780
		{
			get { return RC.GetStr("RES_TOK_780"); }
		}

		public static string RES_TOK_7800
		{
			get { return RC.GetStr("RES_TOK_7800"); }
		}

		public static string RES_TOK_7801
		{
			get { return RC.GetStr("RES_TOK_7801"); }
		}

		public static string RES_TOK_7802
		{
			get { return RC.GetStr("RES_TOK_7802"); }
		}

		public static string RES_TOK_7803
		{
			get { return RC.GetStr("RES_TOK_7803"); }
		}

		public static string RES_TOK_7804
		{
			get { return RC.GetStr("RES_TOK_7804"); }
		}

		public static string RES_TOK_7805
		{
			get { return RC.GetStr("RES_TOK_7805"); }
		}

		public static string RES_TOK_7806
		{
			get { return RC.GetStr("RES_TOK_7806"); }
		}

		public static string RES_TOK_7807
		{
			get { return RC.GetStr("RES_TOK_7807"); }
		}

		public static string RES_TOK_7808
		{
			get { return RC.GetStr("RES_TOK_7808"); }
		}

		public static string RES_TOK_7809
		{
			get { return RC.GetStr("RES_TOK_7809"); }
		}

		/// <summary>
		/// This entry follows 7809, since "7809" is less than "781" at the third character, and it
		/// precedes 7810, since "781" is a prefix of "7810".
		/// </summary>
		public static string RES_TOK_781
		{
			get { return RC.GetStr("RES_TOK_781"); }
		}

		public static string RES_TOK_7810
		{
			get { return RC.GetStr("RES_TOK_7810"); }
		}

		public static string RES_TOK_7811
		{
			get { return RC.GetStr("RES_TOK_7811"); }
		}

		public static string RES_TOK_7812
		{
			get { return RC.GetStr("RES_TOK_7812"); }
		}

		public static string RES_TOK_7813
		{
			get { return RC.GetStr("RES_TOK_7813"); }
		}

		public static string RES_TOK_7814
		{
			get { return RC.GetStr("RES_TOK_7814"); }
		}

		public static string RES_TOK_7815
		{
			get { return RC.GetStr("RES_TOK_7815"); }
		}

		public static string RES_TOK_7816
		{
			get { return RC.GetStr("RES_TOK_7816"); }
		}

		public static string RES_TOK_7817
		{
			get { return RC.GetStr("RES_TOK_7817"); }
		}

		public static string RES_TOK_7818
		{
			get { return RC.GetStr("RES_TOK_7818"); }
		}

		public static string RES_TOK_7819
		{
			get { return RC.GetStr("RES_TOK_7819"); }
		}

		public static string RES_TOK_782
		{
			get { return RC.GetStr("RES_TOK_782"); }
		}

		public static string RES_TOK_7820
		{
			get { return RC.GetStr("RES_TOK_7820"); }
		}

		public static string RES_TOK_7821
		{
			get { return RC.GetStr("RES_TOK_7821"); }
		}

		public static string RES_TOK_7822
		{
			get { return RC.GetStr("RES_TOK_7822"); }
		}

		public static string RES_TOK_7823
		{
			get { return RC.GetStr("RES_TOK_7823"); }
		}

		public static string RES_TOK_7824
		{
			get { return RC.GetStr("RES_TOK_7824"); }
		}

		public static string RES_TOK_7825
		{
			get { return RC.GetStr("RES_TOK_7825"); }
		}

		public static string RES_TOK_7826
		{
			get { return RC.GetStr("RES_TOK_7826"); }
		}

		public static string RES_TOK_7827
		{
			get { return RC.GetStr("RES_TOK_7827"); }
		}

		public static string RES_TOK_7828
		{
			get { return RC.GetStr("RES_TOK_7828"); }
		}

		public static string RES_TOK_7829
		{
			get { return RC.GetStr("RES_TOK_7829"); }
		}

		public static string RES_TOK_783
		{
			get { return RC.GetStr("RES_TOK_783"); }
		}

		public static string RES_TOK_7830
		{
			get { return RC.GetStr("RES_TOK_7830"); }
		}

		public static string RES_TOK_7831
		{
			get { return RC.GetStr("RES_TOK_7831"); }
		}

		public static string RES_TOK_7832
		{
			get { return RC.GetStr("RES_TOK_7832"); }
		}

		public static string RES_TOK_7833
		{
			get { return RC.GetStr("RES_TOK_7833"); }
		}

		public static string RES_TOK_7834
		{
			get { return RC.GetStr("RES_TOK_7834"); }
		}

		public static string RES_TOK_7835
		{
			get { return RC.GetStr("RES_TOK_7835"); }
		}

		public static string RES_TOK_7836
		{
			get { return RC.GetStr("RES_TOK_7836"); }
		}

		public static string RES_TOK_7837
		{
			get { return RC.GetStr("RES_TOK_7837"); }
		}

		public static string RES_TOK_7838
		{
			get { return RC.GetStr("RES_TOK_7838"); }
		}

		public static string RES_TOK_7839
		{
			get { return RC.GetStr("RES_TOK_7839"); }
		}

		public static string RES_TOK_784
		{
			get { return RC.GetStr("RES_TOK_784"); }
		}

		public static string RES_TOK_7840
		{
			get { return RC.GetStr("RES_TOK_7840"); }
		}

		public static string RES_TOK_7841
		{
			get { return RC.GetStr("RES_TOK_7841"); }
		}

		public static string RES_TOK_7842
		{
			get { return RC.GetStr("RES_TOK_7842"); }
		}

		public static string RES_TOK_7843
		{
			get { return RC.GetStr("RES_TOK_7843"); }
		}

		public static string RES_TOK_7844
		{
			get { return RC.GetStr("RES_TOK_7844"); }
		}

		public static string RES_TOK_7845
		{
			get { return RC.GetStr("RES_TOK_7845"); }
		}

		public static string RES_TOK_7846
		{
			get { return RC.GetStr("RES_TOK_7846"); }
		}

		public static string RES_TOK_7847
		{
			get { return RC.GetStr("RES_TOK_7847"); }
		}

		public static string RES_TOK_7848
		{
			get { return RC.GetStr("RES_TOK_7848"); }
		}

		public static string RES_TOK_7849
		{
			get { return RC.GetStr("RES_TOK_7849"); }
		}

		public static string RES_TOK_785
		{
			get { return RC.GetStr("RES_TOK_785"); }
		}

		public static string RES_TOK_7850
		{
			get { return RC.GetStr("RES_TOK_7850"); }
		}

		public static string RES_TOK_7851
		{
			get { return RC.GetStr("RES_TOK_7851"); }
		}

		public static string RES_TOK_7852
		{
			get { return RC.GetStr("RES_TOK_7852"); }
		}

		public static string RES_TOK_7853
		{
			get { return RC.GetStr("RES_TOK_7853"); }
		}

		public static string RES_TOK_7854
		{
			get { return RC.GetStr("RES_TOK_7854"); }
		}

		public static string RES_TOK_7855
		{
			get { return RC.GetStr("RES_TOK_7855"); }
		}

		public static string RES_TOK_7856
		{
			get { return RC.GetStr("RES_TOK_7856"); }
		}

		public static string RES_TOK_7857
		{
			get { return RC.GetStr("RES_TOK_7857"); }
		}

		public static string RES_TOK_7858
		{
			get { return RC.GetStr("RES_TOK_7858"); }
		}

		public static string RES_TOK_7859
		{
			get { return RC.GetStr("RES_TOK_7859"); }
		}

		/// <summary>
		/// The three-digit name 786 lands after 7859 and before 7860 by the same text ordering that
		/// places 785 after 7849.
		/// </summary>
		public static string RES_TOK_786
		{
			get { return RC.GetStr("RES_TOK_786"); }
		}

		public static string RES_TOK_7860
		{
			get { return RC.GetStr("RES_TOK_7860"); }
		}

		public static string RES_TOK_7861
		{
			get { return RC.GetStr("RES_TOK_7861"); }
		}

		public static string RES_TOK_7862
		{
			get { return RC.GetStr("RES_TOK_7862"); }
		}

		public static string RES_TOK_7863
		{
			get { return RC.GetStr("RES_TOK_7863"); }
		}

		public static string RES_TOK_7864
		{
			get { return RC.GetStr("RES_TOK_7864"); }
		}

		public static string RES_TOK_7865
		{
			get { return RC.GetStr("RES_TOK_7865"); }
		}

		public static string RES_TOK_7866
		{
			get { return RC.GetStr("RES_TOK_7866"); }
		}

		public static string RES_TOK_7867
		{
			get { return RC.GetStr("RES_TOK_7867"); }
		}

		public static string RES_TOK_7868
		{
			get { return RC.GetStr("RES_TOK_7868"); }
		}

		public static string RES_TOK_7869
		{
			get { return RC.GetStr("RES_TOK_7869"); }
		}

		public static string RES_TOK_787
		{
			get { return RC.GetStr("RES_TOK_787"); }
		}

		public static string RES_TOK_7870
		{
			get { return RC.GetStr("RES_TOK_7870"); }
		}

		public static string RES_TOK_7871
		{
			get { return RC.GetStr("RES_TOK_7871"); }
		}

		public static string RES_TOK_7872
		{
			get { return RC.GetStr("RES_TOK_7872"); }
		}

		public static string RES_TOK_7873
		{
			get { return RC.GetStr("RES_TOK_7873"); }
		}

		public static string RES_TOK_7874
		{
			get { return RC.GetStr("RES_TOK_7874"); }
		}

		public static string RES_TOK_7875
		{
			get { return RC.GetStr("RES_TOK_7875"); }
		}

		public static string RES_TOK_7876
		{
			get { return RC.GetStr("RES_TOK_7876"); }
		}

		public static string RES_TOK_7877
		{
			get { return RC.GetStr("RES_TOK_7877"); }
		}

		public static string RES_TOK_7878
		{
			get { return RC.GetStr("RES_TOK_7878"); }
		}

		public static string RES_TOK_7879
		{
			get { return RC.GetStr("RES_TOK_7879"); }
		}

		public static string RES_TOK_788
		{
			get { return RC.GetStr("RES_TOK_788"); }
		}

		public static string RES_TOK_7880
		{
			get { return RC.GetStr("RES_TOK_7880"); }
		}

		public static string RES_TOK_7881
		{
			get { return RC.GetStr("RES_TOK_7881"); }
		}

		public static string RES_TOK_7882
		{
			get { return RC.GetStr("RES_TOK_7882"); }
		}

		public static string RES_TOK_7883
		{
			get { return RC.GetStr("RES_TOK_7883"); }
		}

		public static string RES_TOK_7884
		{
			get { return RC.GetStr("RES_TOK_7884"); }
		}

		public static string RES_TOK_7885
		{
			get { return RC.GetStr("RES_TOK_7885"); }
		}

		public static string RES_TOK_7886
		{
			get { return RC.GetStr("RES_TOK_7886"); }
		}

		public static string RES_TOK_7887
		{
			get { return RC.GetStr("RES_TOK_7887"); }
		}

		public static string RES_TOK_7888
		{
			get { return RC.GetStr("RES_TOK_7888"); }
		}

		public static string RES_TOK_7889
		{
			get { return RC.GetStr("RES_TOK_7889"); }
		}

		public static string RES_TOK_789
		{
			get { return RC.GetStr("RES_TOK_789"); }
		}

		public static string RES_TOK_7890
		{
			get { return RC.GetStr("RES_TOK_7890"); }
		}

		public static string RES_TOK_7891
		{
			get { return RC.GetStr("RES_TOK_7891"); }
		}

		public static string RES_TOK_7892
		{
			get { return RC.GetStr("RES_TOK_7892"); }
		}

		public static string RES_TOK_7893
		{
			get { return RC.GetStr("RES_TOK_7893"); }
		}

		public static string RES_TOK_7894
		{
			get { return RC.GetStr("RES_TOK_7894"); }
		}

		public static string RES_TOK_7895
		{
			get { return RC.GetStr("RES_TOK_7895"); }
		}

		public static string RES_TOK_7896
		{
			get { return RC.GetStr("RES_TOK_7896"); }
		}

		public static string RES_TOK_7897
		{
			get { return RC.GetStr("RES_TOK_7897"); }
		}

		public static string RES_TOK_7898
		{
			get { return RC.GetStr("RES_TOK_7898"); }
		}

		public static string RES_TOK_7899
		{
			get { return RC.GetStr("RES_TOK_7899"); }
		}

		/// <summary>
		/// This two-digit name follows 7899 because "7899" and "79" differ first at the second
		/// character, where '8' sorts below '9'. It precedes 790 because "79" is a prefix of "790".
		/// </summary>
		public static string RES_TOK_79
		{
			// The literal "RES_TOK_79" is passed as it stands. Reading this property never touches
			// the keys 790 through 7999, even though they share the leading digits.
			get { return RC.GetStr("RES_TOK_79"); }
		}

		public static string RES_TOK_790
		{
			get { return RC.GetStr("RES_TOK_790"); }
		}

		public static string RES_TOK_7900
		{
			get { return RC.GetStr("RES_TOK_7900"); }
		}

		public static string RES_TOK_7901
		{
			get { return RC.GetStr("RES_TOK_7901"); }
		}

		public static string RES_TOK_7902
		{
			get { return RC.GetStr("RES_TOK_7902"); }
		}

		public static string RES_TOK_7903
		{
			get { return RC.GetStr("RES_TOK_7903"); }
		}

		public static string RES_TOK_7904
		{
			get { return RC.GetStr("RES_TOK_7904"); }
		}

		public static string RES_TOK_7905
		{
			get { return RC.GetStr("RES_TOK_7905"); }
		}

		public static string RES_TOK_7906
		{
			get { return RC.GetStr("RES_TOK_7906"); }
		}

		public static string RES_TOK_7907
		{
			get { return RC.GetStr("RES_TOK_7907"); }
		}

		public static string RES_TOK_7908
		{
			get { return RC.GetStr("RES_TOK_7908"); }
		}

		public static string RES_TOK_7909
		{
			get { return RC.GetStr("RES_TOK_7909"); }
		}

		public static string RES_TOK_791
		{
			get { return RC.GetStr("RES_TOK_791"); }
		}

		public static string RES_TOK_7910
		{
			get { return RC.GetStr("RES_TOK_7910"); }
		}

		public static string RES_TOK_7911
		{
			get { return RC.GetStr("RES_TOK_7911"); }
		}

		public static string RES_TOK_7912
		{
			get { return RC.GetStr("RES_TOK_7912"); }
		}

		public static string RES_TOK_7913
		{
			get { return RC.GetStr("RES_TOK_7913"); }
		}

		public static string RES_TOK_7914
		{
			get { return RC.GetStr("RES_TOK_7914"); }
		}

		public static string RES_TOK_7915
		{
			get { return RC.GetStr("RES_TOK_7915"); }
		}

		public static string RES_TOK_7916
		{
			get { return RC.GetStr("RES_TOK_7916"); }
		}

		public static string RES_TOK_7917
		{
			get { return RC.GetStr("RES_TOK_7917"); }
		}

		public static string RES_TOK_7918
		{
			get { return RC.GetStr("RES_TOK_7918"); }
		}

		public static string RES_TOK_7919
		{
			get { return RC.GetStr("RES_TOK_7919"); }
		}

		public static string RES_TOK_792
		{
			get { return RC.GetStr("RES_TOK_792"); }
		}

		public static string RES_TOK_7920
		{
			get { return RC.GetStr("RES_TOK_7920"); }
		}

		public static string RES_TOK_7921
		{
			get { return RC.GetStr("RES_TOK_7921"); }
		}

		public static string RES_TOK_7922
		{
			get { return RC.GetStr("RES_TOK_7922"); }
		}

		public static string RES_TOK_7923
		{
			get { return RC.GetStr("RES_TOK_7923"); }
		}

		public static string RES_TOK_7924
		{
			get { return RC.GetStr("RES_TOK_7924"); }
		}

		public static string RES_TOK_7925
		{
			get { return RC.GetStr("RES_TOK_7925"); }
		}

		public static string RES_TOK_7926
		{
			get { return RC.GetStr("RES_TOK_7926"); }
		}

		public static string RES_TOK_7927
		{
			get { return RC.GetStr("RES_TOK_7927"); }
		}

		public static string RES_TOK_7928
		{
			get { return RC.GetStr("RES_TOK_7928"); }
		}

		public static string RES_TOK_7929
		{
			get { return RC.GetStr("RES_TOK_7929"); }
		}

		public static string RES_TOK_793
		{
			get { return RC.GetStr("RES_TOK_793"); }
		}

		public static string RES_TOK_7930
		{
			get { return RC.GetStr("RES_TOK_7930"); }
		}

		public static string RES_TOK_7931
		{
			get { return RC.GetStr("RES_TOK_7931"); }
		}

		public static string RES_TOK_7932
		{
			get { return RC.GetStr("RES_TOK_7932"); }
		}

		public static string RES_TOK_7933
		{
			get { return RC.GetStr("RES_TOK_7933"); }
		}

		public static string RES_TOK_7934
		{
			get { return RC.GetStr("RES_TOK_7934"); }
		}

		public static string RES_TOK_7935
		{
			get { return RC.GetStr("RES_TOK_7935"); }
		}

		public static string RES_TOK_7936
		{
			get { return RC.GetStr("RES_TOK_7936"); }
		}

		public static string RES_TOK_7937
		{
			get { return RC.GetStr("RES_TOK_7937"); }
		}

		public static string RES_TOK_7938
		{
			get { return RC.GetStr("RES_TOK_7938"); }
		}

		public static string RES_TOK_7939
		{
			get { return RC.GetStr("RES_TOK_7939"); }
		}

		public static string RES_TOK_794
		{
			get { return RC.GetStr("RES_TOK_794"); }
		}

		public static string RES_TOK_7940
		{
			get { return RC.GetStr("RES_TOK_7940"); }
		}

		public static string RES_TOK_7941
		{
			get { return RC.GetStr("RES_TOK_7941"); }
		}

		public static string RES_TOK_7942
		{
			get { return RC.GetStr("RES_TOK_7942"); }
		}

		public static string RES_TOK_7943
		{
			get { return RC.GetStr("RES_TOK_7943"); }
		}

		public static string RES_TOK_7944
		{
			get { return RC.GetStr("RES_TOK_7944"); }
		}

		public static string RES_TOK_7945
		{
			get { return RC.GetStr("RES_TOK_7945"); }
		}

		public static string RES_TOK_7946
		{
			get { return RC.GetStr("RES_TOK_7946"); }
		}

		public static string RES_TOK_7947
		{
			get { return RC.GetStr("RES_TOK_7947"); }
		}

		public static string RES_TOK_7948
		{
			get { return RC.GetStr("RES_TOK_7948"); }
		}

		public static string RES_TOK_7949
		{
			get { return RC.GetStr("RES_TOK_7949"); }
		}

		public static string RES_TOK_795
		{
			get { return RC.GetStr("RES_TOK_795"); }
		}

		public static string RES_TOK_7950
		{
			get { return RC.GetStr("RES_TOK_7950"); }
		}

		public static string RES_TOK_7951
		{
			get { return RC.GetStr("RES_TOK_7951"); }
		}

		public static string RES_TOK_7952
		{
			get { return RC.GetStr("RES_TOK_7952"); }
		}

		public static string RES_TOK_7953
		{
			get { return RC.GetStr("RES_TOK_7953"); }
		}

		public static string RES_TOK_7954
		{
			get { return RC.GetStr("RES_TOK_7954"); }
		}

		public static string RES_TOK_7955
		{
			get { return RC.GetStr("RES_TOK_7955"); }
		}

		public static string RES_TOK_7956
		{
			get { return RC.GetStr("RES_TOK_7956"); }
		}

		public static string RES_TOK_7957
		{
			get { return RC.GetStr("RES_TOK_7957"); }
		}

		public static string RES_TOK_7958
		{
			get { return RC.GetStr("RES_TOK_7958"); }
		}

		public static string RES_TOK_7959
		{
			get { return RC.GetStr("RES_TOK_7959"); }
		}

		public static string RES_TOK_796
		{
			get { return RC.GetStr("RES_TOK_796"); }
		}

		public static string RES_TOK_7960
		{
			get { return RC.GetStr("RES_TOK_7960"); }
		}

		public static string RES_TOK_7961
		{
			get { return RC.GetStr("RES_TOK_7961"); }
		}

		public static string RES_TOK_7962
		{
			get { return RC.GetStr("RES_TOK_7962"); }
		}

		public static string RES_TOK_7963
		{
			get { return RC.GetStr("RES_TOK_7963"); }
		}

		public static string RES_TOK_7964
		{
			get { return RC.GetStr("RES_TOK_7964"); }
		}

		public static string RES_TOK_7965
		{
			get { return RC.GetStr("RES_TOK_7965"); }
		}

		public static string RES_TOK_7966
		{
			get { return RC.GetStr("RES_TOK_7966"); }
		}

		public static string RES_TOK_7967
		{
			get { return RC.GetStr("RES_TOK_7967"); }
		}

		public static string RES_TOK_7968
		{
			get { return RC.GetStr("RES_TOK_7968"); }
		}

		public static string RES_TOK_7969
		{
			get { return RC.GetStr("RES_TOK_7969"); }
		}

		/// <summary>
		/// This entry sits between 7969 and 7970, the same placement rule as 787 between 7869 and
		/// 7870.
		/// </summary>
		public static string RES_TOK_797
		{
			get { return RC.GetStr("RES_TOK_797"); }
		}

		public static string RES_TOK_7970
		{
			get { return RC.GetStr("RES_TOK_7970"); }
		}

		public static string RES_TOK_7971
		{
			get { return RC.GetStr("RES_TOK_7971"); }
		}

		public static string RES_TOK_7972
		{
			get { return RC.GetStr("RES_TOK_7972"); }
		}

		public static string RES_TOK_7973
		{
			get { return RC.GetStr("RES_TOK_7973"); }
		}

		public static string RES_TOK_7974
		{
			get { return RC.GetStr("RES_TOK_7974"); }
		}

		public static string RES_TOK_7975
		{
			get { return RC.GetStr("RES_TOK_7975"); }
		}

		public static string RES_TOK_7976
		{
			get { return RC.GetStr("RES_TOK_7976"); }
		}

		public static string RES_TOK_7977
		{
			get { return RC.GetStr("RES_TOK_7977"); }
		}

		public static string RES_TOK_7978
		{
			get { return RC.GetStr("RES_TOK_7978"); }
		}

		public static string RES_TOK_7979
		{
			get { return RC.GetStr("RES_TOK_7979"); }
		}

		public static string RES_TOK_798
		{
			get { return RC.GetStr("RES_TOK_798"); }
		}

		public static string RES_TOK_7980
		{
			get { return RC.GetStr("RES_TOK_7980"); }
		}

		public static string RES_TOK_7981
		{
			get { return RC.GetStr("RES_TOK_7981"); }
		}

		public static string RES_TOK_7982
		{
			get { return RC.GetStr("RES_TOK_7982"); }
		}

		public static string RES_TOK_7983
		{
			get { return RC.GetStr("RES_TOK_7983"); }
		}

		public static string RES_TOK_7984
		{
			get { return RC.GetStr("RES_TOK_7984"); }
		}

		public static string RES_TOK_7985
		{
			get { return RC.GetStr("RES_TOK_7985"); }
		}

		public static string RES_TOK_7986
		{
			get { return RC.GetStr("RES_TOK_7986"); }
		}

		public static string RES_TOK_7987
		{
			get { return RC.GetStr("RES_TOK_7987"); }
		}

		public static string RES_TOK_7988
		{
			get { return RC.GetStr("RES_TOK_7988"); }
		}

		public static string RES_TOK_7989
		{
			get { return RC.GetStr("RES_TOK_7989"); }
		}

		/// <summary>
		/// This is the last three-digit name starting with 79. It follows 7989 and precedes 7990,
		/// so after it only the run 7990 to 7999 remains before the single-digit name.
		/// </summary>
		public static string RES_TOK_799
		{
			get { return RC.GetStr("RES_TOK_799"); }
		}

		public static string RES_TOK_7990
		{
			get { return RC.GetStr("RES_TOK_7990"); }
		}

		public static string RES_TOK_7991
		{
			get { return RC.GetStr("RES_TOK_7991"); }
		}

		public static string RES_TOK_7992
		{
			get { return RC.GetStr("RES_TOK_7992"); }
		}

		public static string RES_TOK_7993
		{
			get { return RC.GetStr("RES_TOK_7993"); }
		}

		public static string RES_TOK_7994
		{
			get { return RC.GetStr("RES_TOK_7994"); }
		}

		public static string RES_TOK_7995
		{
			get { return RC.GetStr("RES_TOK_7995"); }
		}

		public static string RES_TOK_7996
		{
			get { return RC.GetStr("RES_TOK_7996"); }
		}

		public static string RES_TOK_7997
		{
			get { return RC.GetStr("RES_TOK_7997"); }
		}

		public static string RES_TOK_7998
		{
			get { return RC.GetStr("RES_TOK_7998"); }
		}

		public static string RES_TOK_7999
		{
			get { return RC.GetStr("RES_TOK_7999"); }
		}

		/// <summary>
		/// This one-digit name follows 7999 because '7' sorts below '8' at the first digit. It
		/// comes ahead of 80, 800 and 8000 because each of those has "8" as a prefix.
		/// </summary>
		public static string RES_TOK_8
		{
			// The key is "RES_TOK_8" exactly. It is distinct from every longer key that begins
			// with the same digit, since the lookup receives the full literal.
			get { return RC.GetStr("RES_TOK_8"); }
		}

		/// <summary>
		/// This entry comes right after 8 and before 800: "8" is a prefix of "80", and "80" is a
		/// prefix of "800".
		/// </summary>
		public static string RES_TOK_80
		{
			get { return RC.GetStr("RES_TOK_80"); }
		}

		/// <summary>
		/// This entry precedes 8000 because "800" is a prefix of "8000". The four-digit run 8000 to
		/// 8009 therefore follows it before 801 appears.
		/// </summary>
		public static string RES_TOK_800
		{
			get { return RC.GetStr("RES_TOK_800"); }
		}

		public static string RES_TOK_8000
		{
			get { return RC.GetStr("RES_TOK_8000"); }
		}

		public static string RES_TOK_8001
		{
			get { return RC.GetStr("RES_TOK_8001"); }
		}

		public static string RES_TOK_8002
		{
			get { return RC.GetStr("RES_TOK_8002"); }
		}

		public static string RES_TOK_8003
		{
			get { return RC.GetStr("RES_TOK_8003"); }
		}

		public static string RES_TOK_8004
		{
			get { return RC.GetStr("RES_TOK_8004"); }
		}

		public static string RES_TOK_8005
		{
			get { return RC.GetStr("RES_TOK_8005"); }
		}

		public static string RES_TOK_8006
		{
			get { return RC.GetStr("RES_TOK_8006"); }
		}

		public static string RES_TOK_8007
		{
			get { return RC.GetStr("RES_TOK_8007"); }
		}

		public static string RES_TOK_8008
		{
			get { return RC.GetStr("RES_TOK_8008"); }
		}

		public static string RES_TOK_8009
		{
			get { return RC.GetStr("RES_TOK_8009"); }
		}

		/// <summary>
		/// This entry follows 8009, because "8009" is less than "801" at the third character, and
		/// it precedes 8010, because "801" is a prefix of "8010".
		/// </summary>
		public static string RES_TOK_801
		{
			get { return RC.GetStr("RES_TOK_801"); }
		}

		public static string RES_TOK_8010
		{
			get { return RC.GetStr("RES_TOK_8010"); }
		}

		public static string RES_TOK_8011
		{
			get { return RC.GetStr("RES_TOK_8011"); }
		}

		public static string RES_TOK_8012
		{
			get { return RC.GetStr("RES_TOK_8012"); }
		}

		public static string RES_TOK_8013
		{
			get { return RC.GetStr("RES_TOK_8013"); }
		}

		public static string RES_TOK_8014
		{
			get { return RC.GetStr("RES_TOK_8014"); }
		}

		public static string RES_TOK_8015
		{
			get { return RC.GetStr("RES_TOK_8015"); }
		}

		/// <summary>
		/// This is the last property in the class. Any key added after it must still respect the
		/// text ordering; for example, 8017 would go here, while 802 would go after 8019.
		/// </summary>
		public static string RES_TOK_8016
		{
			// The getter passes its literal straight to RC.GetStr with no fallback or formatting
			// in RS, so its result is exactly what that call returns.
			get { return RC.GetStr("RES_TOK_8016"); }
		}
	}
}
