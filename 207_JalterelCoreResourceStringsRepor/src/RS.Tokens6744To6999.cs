/*
 * Exposes read-only static string properties on the partial static class RS, and each one passes a
 * fixed key to RC.GetStr and returns that call's result unchanged. Each key literal is the
 * property's own name, so RES_TOK_6744 asks for "RES_TOK_6744". Nothing is stored here: every read
 * makes a fresh call, and the properties share no state and need no particular call order. Members
 * are laid out in character-by-character name order, which is why shorter names such as
 * RES_TOK_675, RES_TOK_68 and RES_TOK_69 sit among the four-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
		/// <summary>
		/// Every property below has this shape: a get-only accessor with no setter, so callers can
		/// read a value but never assign one, and the value is whatever RC.GetStr returns for the
		/// key.
		/// </summary>
		public static string RES_TOK_6744
		{
			// The literal must match the property name exactly. If one digit changed, for example
			// to "RES_TOK_6745", this property would read its neighbour's entry and nothing in
			// this code would flag the mix-up.
			get { return RC.GetStr("RES_TOK_6744"); }
		}

		public static string RES_TOK_6745
		{
			// Nothing is cached in this class, so two reads of the same property each call
			// RC.GetStr; if that call's result changes between reads, the next read sees the new
			// value.
			get { return RC.GetStr("RES_TOK_6745"); }
		}

		public static string RES_TOK_6746
		{
			get { return RC.GetStr("RES_TOK_6746"); }
		}

		public static string RES_TOK_6747
		{
			get { return RC.GetStr("RES_TOK_6747"); }
		}

		public static string RES_TOK_6748
		{
			get { return RC.GetStr("RES_TOK_6748"); }
		}

		public static string RES_TOK_6749
		{
			get { return RC.GetStr("RES_TOK_6749"); }
		}

		/// <summary>
		/// RES_TOK_675 sits between RES_TOK_6749 and RES_TOK_6750 because names are compared
		/// character by character. Against "6749", the third digit '5' is greater than '4'. Against
		/// "6750", "675" is a prefix and the shorter name comes first.
		/// </summary>
		public static string RES_TOK_675
		{
			get { return RC.GetStr("RES_TOK_675"); }
		}

		public static string RES_TOK_6750
		{
			get { return RC.GetStr("RES_TOK_6750"); }
		}

		public static string RES_TOK_6751
		{
			get { return RC.GetStr("RES_TOK_6751"); }
		}

		public static string RES_TOK_6752
		{
			get { return RC.GetStr("RES_TOK_6752"); }
		}

		public static string RES_TOK_6753
		{
			get { return RC.GetStr("RES_TOK_6753"); }
		}

		public static string RES_TOK_6754
		{
			get { return RC.GetStr("RES_TOK_6754"); }
		}

		public static string RES_TOK_6755
		{
			get { return RC.GetStr("RES_TOK_6755"); }
		}

		public static string RES_TOK_6756
		{
			get { return RC.GetStr("RES_TOK_6756"); }
		}

		public static string RES_TOK_6757
		{
			get { return RC.GetStr("RES_TOK_6757"); }
		}

		public static string RES_TOK_6758
		{
			get { return RC.GetStr("RES_TOK_6758"); }
		}

		public static string RES_TOK_6759
		{
			get { return RC.GetStr("RES_TOK_6759"); }
		}

		/// <summary>
		/// The same interleaving repeats: "676" follows "6759" because its third digit '6' beats
		/// '5', and it precedes "6760" as that name's prefix. Each three-digit name up to
		/// RES_TOK_699 opens the run of ten four-digit names that begin with it.
		/// </summary>
		public static string RES_TOK_676
		{
			get { return RC.GetStr("RES_TOK_676"); }
		}

		public static string RES_TOK_6760
		{
			get { return RC.GetStr("RES_TOK_6760"); }
		}

		public static string RES_TOK_6761
		{
			get { return RC.GetStr("RES_TOK_6761"); }
		}

		public static string RES_TOK_6762
		{
			get { return RC.GetStr("RES_TOK_6762"); }
		}

		public static string RES_TOK_6763
		{
			get { return RC.GetStr("RES_TOK_6763"); }
		}

		public static string RES_TOK_6764
		{
			get { return RC.GetStr("RES_TOK_6764"); }
		}

		public static string RES_TOK_6765
		{
			get { return RC.GetStr("RES_TOK_6765"); }
		}

		public static string RES_TOK_6766
		{
			get { return RC.GetStr("RES_TOK_6766"); }
		}

		public static string RES_TOK_6767
		{
			get { return RC.GetStr("RES_TOK_6767"); }
		}

		public static string RES_TOK_6768
		{
			get { return RC.GetStr("RES_TOK_6768"); }
		}

		public static string RES_TOK_6769
		{
			get { return RC.GetStr("RES_TOK_6769"); }
		}

		/// <summary>
		/// RES_TOK_677 and RES_TOK_6770 are separate keys even though one name begins the other, so
		/// each property looks up its own entry and neither falls back to the other.
		/// </summary>
		public static string RES_TOK_677
		{
			get { return RC.GetStr("RES_TOK_677"); }
		}

		public static string RES_TOK_6770
		{
			get { return RC.GetStr("RES_TOK_6770"); }
		}

		public static string RES_TOK_6771
		{
			get { return RC.GetStr("RES_TOK_6771"); }
		}

		public static string RES_TOK_6772
		{
			get { return RC.GetStr("RES_TOK_6772"); }
		}

		public static string RES_TOK_6773
		{
			get { return RC.GetStr("RES_TOK_6773"); }
		}

		public static string RES_TOK_6774
		{
			get { return RC.GetStr("RES_TOK_6774"); }
		}

		public static string RES_TOK_6775
		{
			get { return RC.GetStr("RES_TOK_6775"); }
		}

		public static string RES_TOK_6776
		{
			get { return RC.GetStr("RES_TOK_6776"); }
		}

		public static string RES_TOK_6777
		{
			get { return RC.GetStr("RES_TOK_6777"); }
		}

		public static string RES_TOK_6778
		{
			get { return RC.GetStr("RES_TOK_6778"); }
		}

		public static string RES_TOK_6779
		{
			get { return RC.GetStr("RES_TOK_6779"); }
		}

		public static string RES_TOK_678
		{
			get { return RC.GetStr("RES_TOK_678"); }
		}

		public static string RES_TOK_6780
		{
			get { return RC.GetStr("RES_TOK_6780"); }
		}

		public static string RES_TOK_6781
		{
			get { return RC.GetStr("RES_TOK_6781"); }
		}

		public static string RES_TOK_6782
		{
			get { return RC.GetStr("RES_TOK_6782"); }
		}

		public static string RES_TOK_6783
		{
			get { return RC.GetStr("RES_TOK_6783"); }
		}

		public static string RES_TOK_6784
		{
			get { return RC.GetStr("RES_TOK_6784"); }
		}

		public static string RES_TOK_6785
		{
			get { return RC.GetStr("RES_TOK_6785"); }
		}

		public static string RES_TOK_6786
		{
			get { return RC.GetStr("RES_TOK_6786"); }
		}

		public static string RES_TOK_6787
		{
			get { return RC.GetStr("RES_TOK_6787"); }
		}

		public static string RES_TOK_6788
		{
			get { return RC.GetStr("RES_TOK_6788"); }
		}

		public static string RES_TOK_6789
		{
			get { return RC.GetStr("RES_TOK_6789"); }
		}

		public static string RES_TOK_679
		{
			get { return RC.GetStr("RES_TOK_679"); }
		}

		public static string RES_TOK_6790
		{
			get { return RC.GetStr("RES_TOK_6790"); }
		}

		public static string RES_TOK_6791
		{
			get { return RC.GetStr("RES_TOK_6791"); }
		}

		public static string RES_TOK_6792
		{
			get { return RC.GetStr("RES_TOK_6792"); }
		}

		public static string RES_TOK_6793
		{
			get { return RC.GetStr("RES_TOK_6793"); }
		}

		public static string RES_TOK_6794
		{
			get { return RC.GetStr("RES_TOK_6794"); }
		}

		public static string RES_TOK_6795
		{
			get { return RC.GetStr("RES_TOK_6795"); }
		}

		public static string RES_TOK_6796
		{
			get { return RC.GetStr("RES_TOK_6796"); }
		}

		public static string RES_TOK_6797
		{
			get { return RC.GetStr("RES_TOK_6797"); }
		}

		public static string RES_TOK_6798
		{
			get { return RC.GetStr("RES_TOK_6798"); }
		}

		public static string RES_TOK_6799
		{
			get { return RC.GetStr("RES_TOK_6799"); }
		}

		/// <summary>
		/// RES_TOK_68 comes after RES_TOK_6799. Following "RES_TOK_6", its '8' outranks the '7' of
		/// every 67xx name, and as the prefix of "680" and "6800" it sorts ahead of both.
		/// </summary>
		public static string RES_TOK_68
		{
			get { return RC.GetStr("RES_TOK_68"); }
		}

		/// <summary>
		/// RES_TOK_680 follows "68" and precedes "6800" because each shorter name is a prefix of
		/// the next. From here through RES_TOK_6899, a three-digit name again leads each run of
		/// ten.
		/// </summary>
		public static string RES_TOK_680
		{
			get { return RC.GetStr("RES_TOK_680"); }
		}

		public static string RES_TOK_6800
		{
			get { return RC.GetStr("RES_TOK_6800"); }
		}

		public static string RES_TOK_6801
		{
			get { return RC.GetStr("RES_TOK_6801"); }
		}

		public static string RES_TOK_6802
		{
			get { return RC.GetStr("RES_TOK_6802"); }
		}

		public static string RES_TOK_6803
		{
			get { return RC.GetStr("RES_TOK_6803"); }
		}

		public static string RES_TOK_6804
		{
			get { return RC.GetStr("RES_TOK_6804"); }
		}

		public static string RES_TOK_6805
		{
			get { return RC.GetStr("RES_TOK_6805"); }
		}

		public static string RES_TOK_6806
		{
			get { return RC.GetStr("RES_TOK_6806"); }
		}

		public static string RES_TOK_6807
		{
			get { return RC.GetStr("RES_TOK_6807"); }
		}

		public static string RES_TOK_6808
		{
			get { return RC.GetStr("RES_TOK_6808"); }
		}

		public static string RES_TOK_6809
		{
			get { return RC.GetStr("RES_TOK_6809"); }
		}

		public static string RES_TOK_681
		{
			get { return RC.GetStr("RES_TOK_681"); }
		}

		public static string RES_TOK_6810
		{
			get { return RC.GetStr("RES_TOK_6810"); }
		}

		public static string RES_TOK_6811
		{
			get { return RC.GetStr("RES_TOK_6811"); }
		}

		public static string RES_TOK_6812
		{
			get { return RC.GetStr("RES_TOK_6812"); }
		}

		public static string RES_TOK_6813
		{
			get { return RC.GetStr("RES_TOK_6813"); }
		}

		public static string RES_TOK_6814
		{
			get { return RC.GetStr("RES_TOK_6814"); }
		}

		public static string RES_TOK_6815
		{
			get { return RC.GetStr("RES_TOK_6815"); }
		}

		public static string RES_TOK_6816
		{
			get { return RC.GetStr("RES_TOK_6816"); }
		}

		public static string RES_TOK_6817
		{
			get { return RC.GetStr("RES_TOK_6817"); }
		}

		public static string RES_TOK_6818
		{
			get { return RC.GetStr("RES_TOK_6818"); }
		}

		public static string RES_TOK_6819
		{
			get { return RC.GetStr("RES_TOK_6819"); }
		}

		public static string RES_TOK_682
		{
			get { return RC.GetStr("RES_TOK_682"); }
		}

		public static string RES_TOK_6820
		{
			get { return RC.GetStr("RES_TOK_6820"); }
		}

		public static string RES_TOK_6821
		{
			get { return RC.GetStr("RES_TOK_6821"); }
		}

		public static string RES_TOK_6822
		{
			get { return RC.GetStr("RES_TOK_6822"); }
		}

		public static string RES_TOK_6823
		{
			get { return RC.GetStr("RES_TOK_6823"); }
		}

		public static string RES_TOK_6824
		{
			get { return RC.GetStr("RES_TOK_6824"); }
		}

		public static string RES_TOK_6825
		{
			get { return RC.GetStr("RES_TOK_6825"); }
		}

		public static string RES_TOK_6826
		{
			get { return RC.GetStr("RES_TOK_6826"); }
		}

		public static string RES_TOK_6827
		{
			get { return RC.GetStr("RES_TOK_6827"); }
		}

		public static string RES_TOK_6828
		{
			get { return RC.GetStr("RES_TOK_6828"); }
		}

		public static string RES_TOK_6829
		{
			get { return RC.GetStr("RES_TOK_6829"); }
		}

		public static string RES_TOK_683
		{
			get { return RC.GetStr("RES_TOK_683"); }
		}

		public static string RES_TOK_6830
		{
			get { return RC.GetStr("RES_TOK_6830"); }
		}

		public static string RES_TOK_6831
		{
			get { return RC.GetStr("RES_TOK_6831"); }
		}

		public static string RES_TOK_6832
		{
			get { return RC.GetStr("RES_TOK_6832"); }
		}

		public static string RES_TOK_6833
		{
			get { return RC.GetStr("RES_TOK_6833"); }
		}

		public static string RES_TOK_6834
		{
			get { return RC.GetStr("RES_TOK_6834"); }
		}

		public static string RES_TOK_6835
		{
			get { return RC.GetStr("RES_TOK_6835"); }
		}

		public static string RES_TOK_6836
		{
			get { return RC.GetStr("RES_TOK_6836"); }
		}

		public static string RES_TOK_6837
		{
			get { return RC.GetStr("RES_TOK_6837"); }
		}

		public static string RES_TOK_6838
		{
			get { return RC.GetStr("RES_TOK_6838"); }
		}

		public static string RES_TOK_6839
		{
			get { return RC.GetStr("RES_TOK_6839"); }
		}

		public static string RES_TOK_684
		{
			get { return RC.GetStr("RES_TOK_684"); }
		}

		public static string RES_TOK_6840
		{
			get { return RC.GetStr("RES_TOK_6840"); }
		}

		public static string RES_TOK_6841
		{
			get { return RC.GetStr("RES_TOK_6841"); }
		}

		public static string RES_TOK_6842
		{
			get { return RC.GetStr("RES_TOK_6842"); }
		}

		public static string RES_TOK_6843
		{
			get { return RC.GetStr("RES_TOK_6843"); }
		}

		public static string RES_TOK_6844
		{
			get { return RC.GetStr("RES_TOK_6844"); }
		}

		public static string RES_TOK_6845
		{
			get { return RC.GetStr("RES_TOK_6845"); }
		}

		public static string RES_TOK_6846
		{
			get { return RC.GetStr("RES_TOK_6846"); }
		}

		public static string RES_TOK_6847
		{
			get { return RC.GetStr("RES_TOK_6847"); }
		}

		public static string RES_TOK_6848
		{
			get { return RC.GetStr("RES_TOK_6848"); }
		}

		public static string RES_TOK_6849
		{
			get { return RC.GetStr("RES_TOK_6849"); }
		}

		/// <summary>
		/// The order holds for every entry here, so a new property fits where its name sorts. For
		/// example, RES_TOK_6855 belongs after RES_TOK_6854, and a three-digit name goes directly
		/// before the four-digit run it prefixes.
		/// </summary>
		public static string RES_TOK_685
		{
			get { return RC.GetStr("RES_TOK_685"); }
		}

		public static string RES_TOK_6850
		{
			get { return RC.GetStr("RES_TOK_6850"); }
		}

		public static string RES_TOK_6851
		{
			get { return RC.GetStr("RES_TOK_6851"); }
		}

		public static string RES_TOK_6852
		{
			get { return RC.GetStr("RES_TOK_6852"); }
		}

		public static string RES_TOK_6853
		{
			get { return RC.GetStr("RES_TOK_6853"); }
		}

		public static string RES_TOK_6854
		{
			get { return RC.GetStr("RES_TOK_6854"); }
		}

		public static string RES_TOK_6855
		{
			get { return RC.GetStr("RES_TOK_6855"); }
		}

		public static string RES_TOK_6856
		{
			get { return RC.GetStr("RES_TOK_6856"); }
		}

		public static string RES_TOK_6857
		{
			get { return RC.GetStr("RES_TOK_6857"); }
		}

		public static string RES_TOK_6858
		{
			get { return RC.GetStr("RES_TOK_6858"); }
		}

		public static string RES_TOK_6859
		{
			get { return RC.GetStr("RES_TOK_6859"); }
		}

		public static string RES_TOK_686
		{
			get { return RC.GetStr("RES_TOK_686"); }
		}

		public static string RES_TOK_6860
		{
			get { return RC.GetStr("RES_TOK_6860"); }
		}

		public static string RES_TOK_6861
		{
			get { return RC.GetStr("RES_TOK_6861"); }
		}

		public static string RES_TOK_6862
		{
			get { return RC.GetStr("RES_TOK_6862"); }
		}

		public static string RES_TOK_6863
		{
			get { return RC.GetStr("RES_TOK_6863"); }
		}

		public static string RES_TOK_6864
		{
			get { return RC.GetStr("RES_TOK_6864"); }
		}

		public static string RES_TOK_6865
		{
			get { return RC.GetStr("RES_TOK_6865"); }
		}

		public static string RES_TOK_6866
		{
			get { return RC.GetStr("RES_TOK_6866"); }
		}

		public static string RES_TOK_6867
		{
			get { return RC.GetStr("RES_TOK_6867"); }
		}

		public static string RES_TOK_6868
		{
			get { return RC.GetStr("RES_TOK_6868"); }
		}

		public static string RES_TOK_6869
		{
			get { return RC.GetStr("RES_TOK_6869"); }
		}

		public static string RES_TOK_687
		{
			get { return RC.GetStr("RES_TOK_687"); }
		}

		public static string RES_TOK_6870
		{
			get { return RC.GetStr("RES_TOK_6870"); }
		}

		public static string RES_TOK_6871
		{
			get { return RC.GetStr("RES_TOK_6871"); }
		}

		public static string RES_TOK_6872
		{
			get { return RC.GetStr("RES_TOK_6872"); }
		}

		public static string RES_TOK_6873
		{
			get { return RC.GetStr("RES_TOK_6873"); }
		}

		public static string RES_TOK_6874
		{
			get { return RC.GetStr("RES_TOK_6874"); }
		}

		public static string RES_TOK_6875
		{
			get { return RC.GetStr("RES_TOK_6875"); }
		}

		public static string RES_TOK_6876
		{
			get { return RC.GetStr("RES_TOK_6876"); }
		}

		public static string RES_TOK_6877
		{
			get { return RC.GetStr("RES_TOK_6877"); }
		}

		public static string RES_TOK_6878
		{
			get { return RC.GetStr("RES_TOK_6878"); }
		}

		public static string RES_TOK_6879
		{
			get { return RC.GetStr("RES_TOK_6879"); }
		}

		public static string RES_TOK_688
		{
			get { return RC.GetStr("RES_TOK_688"); }
		}

		public static string RES_TOK_6880
		{
			get { return RC.GetStr("RES_TOK_6880"); }
		}

		public static string RES_TOK_6881
		{
			get { return RC.GetStr("RES_TOK_6881"); }
		}

		public static string RES_TOK_6882
		{
			get { return RC.GetStr("RES_TOK_6882"); }
		}

		public static string RES_TOK_6883
		{
			get { return RC.GetStr("RES_TOK_6883"); }
		}

		public static string RES_TOK_6884
		{
			get { return RC.GetStr("RES_TOK_6884"); }
		}

		public static string RES_TOK_6885
		{
			get { return RC.GetStr("RES_TOK_6885"); }
		}

		public static string RES_TOK_6886
		{
			get { return RC.GetStr("RES_TOK_6886"); }
		}

		public static string RES_TOK_6887
		{
			get { return RC.GetStr("RES_TOK_6887"); }
		}

		public static string RES_TOK_6888
		{
			get { return RC.GetStr("RES_TOK_6888"); }
		}

		public static string RES_TOK_6889
		{
			get { return RC.GetStr("RES_TOK_6889"); }
		}

		public static string RES_TOK_689
		{
			get { return RC.GetStr("RES_TOK_689"); }
		}

		public static string RES_TOK_6890
		{
			get { return RC.GetStr("RES_TOK_6890"); }
		}

		public static string RES_TOK_6891
		{
			get { return RC.GetStr("RES_TOK_6891"); }
		}

		public static string RES_TOK_6892
		{
			get { return RC.GetStr("RES_TOK_6892"); }
		}

		public static string RES_TOK_6893
		{
			get { return RC.GetStr("RES_TOK_6893"); }
		}

		public static string RES_TOK_6894
		{
			get { return RC.GetStr("RES_TOK_6894"); }
		}

		public static string RES_TOK_6895
		{
			get { return RC.GetStr("RES_TOK_6895"); }
		}

		public static string RES_TOK_6896
		{
			get { return RC.GetStr("RES_TOK_6896"); }
		}

		public static string RES_TOK_6897
		{
			get { return RC.GetStr("RES_TOK_6897"); }
		}

		public static string RES_TOK_6898
		{
			get { return RC.GetStr("RES_TOK_6898"); }
		}

		public static string RES_TOK_6899
		{
			get { return RC.GetStr("RES_TOK_6899"); }
		}

		/// <summary>
		/// RES_TOK_69 follows RES_TOK_6899 because, after "RES_TOK_6", '9' is greater than '8'. As
		/// the prefix of "690" and "6900", it precedes both.
		/// </summary>
		public static string RES_TOK_69
		{
			get { return RC.GetStr("RES_TOK_69"); }
		}

		/// <summary>
		/// RES_TOK_690 opens the final stretch, in which the three-digit names 690 to 699 each lead
		/// ten four-digit names, ending at RES_TOK_6999.
		/// </summary>
		public static string RES_TOK_690
		{
			get { return RC.GetStr("RES_TOK_690"); }
		}

		public static string RES_TOK_6900
		{
			get { return RC.GetStr("RES_TOK_6900"); }
		}

		public static string RES_TOK_6901
		{
			get { return RC.GetStr("RES_TOK_6901"); }
		}

		public static string RES_TOK_6902
		{
			get { return RC.GetStr("RES_TOK_6902"); }
		}

		public static string RES_TOK_6903
		{
			get { return RC.GetStr("RES_TOK_6903"); }
		}

		public static string RES_TOK_6904
		{
			get { return RC.GetStr("RES_TOK_6904"); }
		}

		public static string RES_TOK_6905
		{
			get { return RC.GetStr("RES_TOK_6905"); }
		}

		public static string RES_TOK_6906
		{
			get { return RC.GetStr("RES_TOK_6906"); }
		}

		public static string RES_TOK_6907
		{
			get { return RC.GetStr("RES_TOK_6907"); }
		}

		public static string RES_TOK_6908
		{
			get { return RC.GetStr("RES_TOK_6908"); }
		}

		public static string RES_TOK_6909
		{
			get { return RC.GetStr("RES_TOK_6909"); }
		}

		public static string RES_TOK_691
		{
			get { return RC.GetStr("RES_TOK_691"); }
		}

		public static string RES_TOK_6910
		{
			get { return RC.GetStr("RES_TOK_6910"); }
		}

		public static string RES_TOK_6911
		{
			get { return RC.GetStr("RES_TOK_6911"); }
		}

		public static string RES_TOK_6912
		{
			get { return RC.GetStr("RES_TOK_6912"); }
		}

		public static string RES_TOK_6913
		{
			get { return RC.GetStr("RES_TOK_6913"); }
		}

		public static string RES_TOK_6914
		{
			get { return RC.GetStr("RES_TOK_6914"); }
		}

		public static string RES_TOK_6915
		{
			get { return RC.GetStr("RES_TOK_6915"); }
		}

		public static string RES_TOK_6916
		{
			get { return RC.GetStr("RES_TOK_6916"); }
		}

		public static string RES_TOK_6917
		{
			get { return RC.GetStr("RES_TOK_6917"); }
		}

		public static string RES_TOK_6918
		{
			get { return RC.GetStr("RES_TOK_6918"); }
		}

		public static string RES_TOK_6919
		{
			get { return RC.GetStr("RES_TOK_6919"); }
		}

		public static string RES_TOK_692
		{
			get { return RC.GetStr("RES_TOK_692"); }
		}

		public static string RES_TOK_6920
		{
			get { return RC.GetStr("RES_TOK_6920"); }
		}

		public static string RES_TOK_6921
		{
			get { return RC.GetStr("RES_TOK_6921"); }
		}

		public static string RES_TOK_6922
		{
			get { return RC.GetStr("RES_TOK_6922"); }
		}

		public static string RES_TOK_6923
		{
			get { return RC.GetStr("RES_TOK_6923"); }
		}

		public static string RES_TOK_6924
		{
			get { return RC.GetStr("RES_TOK_6924"); }
		}

		public static string RES_TOK_6925
		{
			get { return RC.GetStr("RES_TOK_6925"); }
		}

		public static string RES_TOK_6926
		{
			get { return RC.GetStr("RES_TOK_6926"); }
		}

		public static string RES_TOK_6927
		{
			get { return RC.GetStr("RES_TOK_6927"); }
		}

		public static string RES_TOK_6928
		{
			get { return RC.GetStr("RES_TOK_6928"); }
		}

		public static string RES_TOK_6929
		{
			get { return RC.GetStr("RES_TOK_6929"); }
		}

		public static string RES_TOK_693
		{
			get { return RC.GetStr("RES_TOK_693"); }
		}

		public static string RES_TOK_6930
		{
			get { return RC.GetStr("RES_TOK_6930"); }
		}

		public static string RES_TOK_6931
		{
			get { return RC.GetStr("RES_TOK_6931"); }
		}

		public static string RES_TOK_6932
		{
			get { return RC.GetStr("RES_TOK_6932"); }
		}

		public static string RES_TOK_6933
		{
			get { return RC.GetStr("RES_TOK_6933"); }
		}

		public static string RES_TOK_6934
		{
			get { return RC.GetStr("RES_TOK_6934"); }
		}

		public static string RES_TOK_6935
		{
			get { return RC.GetStr("RES_TOK_6935"); }
		}

		public static string RES_TOK_6936
		{
			get { return RC.GetStr("RES_TOK_6936"); }
		}

		public static string RES_TOK_6937
		{
			get { return RC.GetStr("RES_TOK_6937"); }
		}

		public static string RES_TOK_6938
		{
			get { return RC.GetStr("RES_TOK_6938"); }
		}

		public static string RES_TOK_6939
		{
			get { return RC.GetStr("RES_TOK_6939"); }
		}

		public static string RES_TOK_694
		{
			get { return RC.GetStr("RES_TOK_694"); }
		}

		public static string RES_TOK_6940
		{
			get { return RC.GetStr("RES_TOK_6940"); }
		}

		public static string RES_TOK_6941
		{
			get { return RC.GetStr("RES_TOK_6941"); }
		}

		public static string RES_TOK_6942
		{
			get { return RC.GetStr("RES_TOK_6942"); }
		}

		public static string RES_TOK_6943
		{
			get { return RC.GetStr("RES_TOK_6943"); }
		}

		public static string RES_TOK_6944
		{
			get { return RC.GetStr("RES_TOK_6944"); }
		}

		public static string RES_TOK_6945
		{
			get { return RC.GetStr("RES_TOK_6945"); }
		}

		public static string RES_TOK_6946
		{
			get { return RC.GetStr("RES_TOK_6946"); }
		}

		public static string RES_TOK_6947
		{
			get { return RC.GetStr("RES_TOK_6947"); }
		}

		public static string RES_TOK_6948
		{
			get { return RC.GetStr("RES_TOK_6948"); }
		}

		public static string RES_TOK_6949
		{
			get { return RC.GetStr("RES_TOK_6949"); }
		}

		public static string RES_TOK_695
		{
			get { return RC.GetStr("RES_TOK_695"); }
		}

		public static string RES_TOK_6950
		{
			get { return RC.GetStr("RES_TOK_6950"); }
		}

		public static string RES_TOK_6951
		{
			get { return RC.GetStr("RES_TOK_6951"); }
		}

		public static string RES_TOK_6952
		{
			get { return RC.GetStr("RES_TOK_6952"); }
		}

		public static string RES_TOK_6953
		{
			get { return RC.GetStr("RES_TOK_6953"); }
		}

		public static string RES_TOK_6954
		{
			get { return RC.GetStr("RES_TOK_6954"); }
		}

		public static string RES_TOK_6955
		{
			get { return RC.GetStr("RES_TOK_6955"); }
		}

		public static string RES_TOK_6956
		{
			get { return RC.GetStr("RES_TOK_6956"); }
		}

		public static string RES_TOK_6957
		{
			get { return RC.GetStr("RES_TOK_6957"); }
		}

		public static string RES_TOK_6958
		{
			get { return RC.GetStr("RES_TOK_6958"); }
		}

		public static string RES_TOK_6959
		{
			get { return RC.GetStr("RES_TOK_6959"); }
		}

		public static string RES_TOK_696
		{
			get { return RC.GetStr("RES_TOK_696"); }
		}

		public static string RES_TOK_6960
		{
			get { return RC.GetStr("RES_TOK_6960"); }
		}

		public static string RES_TOK_6961
		{
			get { return RC.GetStr("RES_TOK_6961"); }
		}

		public static string RES_TOK_6962
		{
			get { return RC.GetStr("RES_TOK_6962"); }
		}

		public static string RES_TOK_6963
		{
			get { return RC.GetStr("RES_TOK_6963"); }
		}

		public static string RES_TOK_6964
		{
			get { return RC.GetStr("RES_TOK_6964"); }
		}

		public static string RES_TOK_6965
		{
			get { return RC.GetStr("RES_TOK_6965"); }
		}

		public static string RES_TOK_6966
		{
			get { return RC.GetStr("RES_TOK_6966"); }
		}

		public static string RES_TOK_6967
		{
			get { return RC.GetStr("RES_TOK_6967"); }
		}

		public static string RES_TOK_6968
		{
			get { return RC.GetStr("RES_TOK_6968"); }
		}

		public static string RES_TOK_6969
		{
			get { return RC.GetStr("RES_TOK_6969"); }
		}

		public static string RES_TOK_697
		{
			get { return RC.GetStr("RES_TOK_697"); }
		}

		public static string RES_TOK_6970
		{
			get { return RC.GetStr("RES_TOK_6970"); }
		}

		public static string RES_TOK_6971
		{
			get { return RC.GetStr("RES_TOK_6971"); }
		}

		public static string RES_TOK_6972
		{
			get { return RC.GetStr("RES_TOK_6972"); }
		}

		public static string RES_TOK_6973
		{
			get { return RC.GetStr("RES_TOK_6973"); }
		}

		public static string RES_TOK_6974
		{
			get { return RC.GetStr("RES_TOK_6974"); }
		}

		public static string RES_TOK_6975
		{
			get { return RC.GetStr("RES_TOK_6975"); }
		}

		public static string RES_TOK_6976
		{
			get { return RC.GetStr("RES_TOK_6976"); }
		}

		public static string RES_TOK_6977
		{
			get { return RC.GetStr("RES_TOK_6977"); }
		}

		public static string RES_TOK_6978
		{
			get { return RC.GetStr("RES_TOK_6978"); }
		}

		public static string RES_TOK_6979
		{
			get { return RC.GetStr("RES_TOK_6979"); }
		}

		public static string RES_TOK_698
		{
			get { return RC.GetStr("RES_TOK_698"); }
		}

		public static string RES_TOK_6980
		{
			get { return RC.GetStr("RES_TOK_6980"); }
		}

		public static string RES_TOK_6981
		{
			get { return RC.GetStr("RES_TOK_6981"); }
		}

		public static string RES_TOK_6982
		{
			get { return RC.GetStr("RES_TOK_6982"); }
		}

		public static string RES_TOK_6983
		{
			get { return RC.GetStr("RES_TOK_6983"); }
		}

		public static string RES_TOK_6984
		{
			get { return RC.GetStr("RES_TOK_6984"); }
		}

		public static string RES_TOK_6985
		{
			get { return RC.GetStr("RES_TOK_6985"); }
		}

		public static string RES_TOK_6986
		{
			get { return RC.GetStr("RES_TOK_6986"); }
		}

		public static string RES_TOK_6987
		{
			get { return RC.GetStr("RES_TOK_6987"); }
		}

		public static string RES_TOK_6988
		{
			get { return RC.GetStr("RES_TOK_6988"); }
		}

		public static string RES_TOK_6989
		{
			get { return RC.GetStr("RES_TOK_6989"); }
		}

		/// <summary>
		/// RES_TOK_699 lands after RES_TOK_6989 because its third digit '9' beats '8', and before
		/// RES_TOK_6990 as that name's prefix.
		/// </summary>
		public static string RES_TOK_699
		{
			get { return RC.GetStr("RES_TOK_699"); }
		}

		public static string RES_TOK_6990
		{
			get { return RC.GetStr("RES_TOK_6990"); }
		}

		public static string RES_TOK_6991
		{
			get { return RC.GetStr("RES_TOK_6991"); }
		}

		public static string RES_TOK_6992
		{
			get { return RC.GetStr("RES_TOK_6992"); }
		}

		public static string RES_TOK_6993
		{
			get { return RC.GetStr("RES_TOK_6993"); }
		}

		public static string RES_TOK_6994
		{
			get { return RC.GetStr("RES_TOK_6994"); }
		}

		public static string RES_TOK_6995
		{
			get { return RC.GetStr("RES_TOK_6995"); }
		}

		public static string RES_TOK_6996
		{
			get { return RC.GetStr("RES_TOK_6996"); }
		}

		public static string RES_TOK_6997
		{
			get { return RC.GetStr("RES_TOK_6997"); }
		}

		public static string RES_TOK_6998
		{
			get { return RC.GetStr("RES_TOK_6998"); }
		}

		/// <summary>
		/// RES_TOK_6999 is the last name in this order. It outranks "6998" on its final digit and
		/// follows "699" because that name is its prefix.
		/// </summary>
		public static string RES_TOK_6999
		{
			// No null check or fallback sits between the call and the return, so whatever
			// RC.GetStr yields, null included, reaches the caller as is.
			get { return RC.GetStr("RES_TOK_6999"); }
		}
	}
}
