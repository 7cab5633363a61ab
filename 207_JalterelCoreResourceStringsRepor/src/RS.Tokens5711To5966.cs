#pragma warning disable 1591

namespace Jalterel.Core.ResourceStrings.Report
{
	public static partial class RS
	{
		/// <summary>
		/// The getter has no backing field, so nothing is stored here and every read of
		/// RS.RES_TOK_5711 makes a fresh call to RC.GetStr. Whether repeated reads give the same
		/// string depends only on RC.GetStr. The key is a string literal that matches the property
		/// name. Renaming the property does not change the key, and editing the literal does not
		/// change the name, so a change to one has to be copied to the other by hand or the two
		/// will no longer match.
		/// </summary>
		public static string RES_TOK_5711 { get { return RC.GetStr("RES_TOK_5711");  } }
		/// <summary>
		/// Like every getter in this file, this one takes no arguments. Its only input is the fixed
		/// literal, so callers have no null, empty or out-of-range value to pass. Any failure or
		/// unusual result comes from RC.GetStr for that key, not from this code.
		/// </summary>
		public static string RES_TOK_5712 { get { return RC.GetStr("RES_TOK_5712");  } }
		public static string RES_TOK_5713 { get { return RC.GetStr("RES_TOK_5713");  } }
		public static string RES_TOK_5714 { get { return RC.GetStr("RES_TOK_5714");  } }
		public static string RES_TOK_5715 { get { return RC.GetStr("RES_TOK_5715");  } }
		public static string RES_TOK_5716 { get { return RC.GetStr("RES_TOK_5716");  } }
		public static string RES_TOK_5717 { get { return RC.GetStr("RES_TOK_5717");  } }
		public static string RES_TOK_5718 { get { return RC.GetStr("RES_TOK_5718");  } }
		public static string RES_TOK_5719 { get { return RC.GetStr("RES_TOK_5719");  } }
		/// <summary>
		/// This three-digit name falls between RES_TOK_5719 and RES_TOK_5720 because the sort
		/// compares characters. "5719" and "572" share "57". At the third character, '1' is less
		/// than '2', so 5719 comes first. Next, "572" is a prefix of "5720", and the shorter string
		/// sorts first. The same rule places RES_TOK_573 to RES_TOK_579 after 5729, 5739 and so on.
		/// </summary>
		public static string RES_TOK_572 { get { return RC.GetStr("RES_TOK_572");  } }
		public static string RES_TOK_5720 { get { return RC.GetStr("RES_TOK_5720");  } }
		public static string RES_TOK_5721 { get { return RC.GetStr("RES_TOK_5721");  } }
		public static string RES_TOK_5722 { get { return RC.GetStr("RES_TOK_5722");  } }
		public static string RES_TOK_5723 { get { return RC.GetStr("RES_TOK_5723");  } }
		public static string RES_TOK_5724 { get { return RC.GetStr("RES_TOK_5724");  } }
		public static string RES_TOK_5725 { get { return RC.GetStr("RES_TOK_5725");  } }
		public static string RES_TOK_5726 { get { return RC.GetStr("RES_TOK_5726");  } }
		public static string RES_TOK_5727 { get { return RC.GetStr("RES_TOK_5727");  } }
		public static string RES_TOK_5728 { get { return RC.GetStr("RES_TOK_5728");  } }
		public static string RES_TOK_5729 { get { return RC.GetStr("RES_TOK_5729");  } }
		/// <summary>
		/// The order of declarations does not affect how any lookup behaves, because each property
		/// is found by its name. Keeping the sorted order still makes a missing or repeated number
		/// easy to spot. A new member with a name such as RES_TOK_57xx would go where the character
		/// comparison puts it, not where its numeric value would.
		/// </summary>
		public static string RES_TOK_573 { get { return RC.GetStr("RES_TOK_573");  } }
		public static string RES_TOK_5730 { get { return RC.GetStr("RES_TOK_5730");  } }
		public static string RES_TOK_5731 { get { return RC.GetStr("RES_TOK_5731");  } }
		public static string RES_TOK_5732 { get { return RC.GetStr("RES_TOK_5732");  } }
		public static string RES_TOK_5733 { get { return RC.GetStr("RES_TOK_5733");  } }
		public static string RES_TOK_5734 { get { return RC.GetStr("RES_TOK_5734");  } }
		public static string RES_TOK_5735 { get { return RC.GetStr("RES_TOK_5735");  } }
		public static string RES_TOK_5736 { get { return RC.GetStr("RES_TOK_5736");  } }
		public static string RES_TOK_5737 { get { return RC.GetStr("RES_TOK_5737");  } }
		public static string RES_TOK_5738 { get { return RC.GetStr("RES_TOK_5738");  } }
		public static string RES_TOK_5739 { get { return RC.GetStr("RES_TOK_5739");  } }
		public static string RES_TOK_574 { get { return RC.GetStr("RES_TOK_574");  } }
		public static string RES_TOK_5740 { get { return RC.GetStr("RES_TOK_5740");  } }
		public static string RES_TOK_5741 { get { return RC.GetStr("RES_TOK_5741");  } }
		public static string RES_TOK_5742 { get { return RC.GetStr("RES_TOK_5742");  } }
		public static string RES_TOK_5743 { get { return RC.GetStr("RES_TOK_5743");  } }
		public static string RES_TOK_5744 { get { return RC.GetStr("RES_TOK_5744");  } }
		public static string RES_TOK_5745 { get { return RC.GetStr("RES_TOK_5745");  } }
		public static string RES_TOK_5746 { get { return RC.GetStr("RES_TOK_5746");  } }
		public static string RES_TOK_5747 { get { return RC.GetStr("RES_TOK_5747");  } }
		public static string RES_TOK_5748 { get { return RC.GetStr("RES_TOK_5748");  } }
		public static string RES_TOK_5749 { get { return RC.GetStr("RES_TOK_5749");  } }
		/// <summary>
		/// Names must be unique across every part of the partial class RS, not only within this
		/// file. If another part of RS also declared RES_TOK_575 or any other name listed here, the
		/// build would fail with a duplicate-member error. Before adding a token in any file, check
		/// the other parts of RS for that name.
		/// </summary>
		public static string RES_TOK_575 { get { return RC.GetStr("RES_TOK_575");  } }
		public static string RES_TOK_5750 { get { return RC.GetStr("RES_TOK_5750");  } }
		public static string RES_TOK_5751 { get { return RC.GetStr("RES_TOK_5751");  } }
		public static string RES_TOK_5752 { get { return RC.GetStr("RES_TOK_5752");  } }
		public static string RES_TOK_5753 { get { return RC.GetStr("RES_TOK_5753");  } }
		public static string RES_TOK_5754 { get { return RC.GetStr("RES_TOK_5754");  } }
		public static string RES_TOK_5755 { get { return RC.GetStr("RES_TOK_5755");  } }
		public static string RES_TOK_5756 { get { return RC.GetStr("RES_TOK_5756");  } }
		public static string RES_TOK_5757 { get { return RC.GetStr("RES_TOK_5757");  } }
		public static string RES_TOK_5758 { get { return RC.GetStr("RES_TOK_5758");  } }
		public static string RES_TOK_5759 { get { return RC.GetStr("RES_TOK_5759");  } }
		public static string RES_TOK_576 { get { return RC.GetStr("RES_TOK_576");  } }
		public static string RES_TOK_5760 { get { return RC.GetStr("RES_TOK_5760");  } }
		public static string RES_TOK_5761 { get { return RC.GetStr("RES_TOK_5761");  } }
		public static string RES_TOK_5762 { get { return RC.GetStr("RES_TOK_5762");  } }
		public static string RES_TOK_5763 { get { return RC.GetStr("RES_TOK_5763");  } }
		public static string RES_TOK_5764 { get { return RC.GetStr("RES_TOK_5764");  } }
		public static string RES_TOK_5765 { get { return RC.GetStr("RES_TOK_5765");  } }
		public static string RES_TOK_5766 { get { return RC.GetStr("RES_TOK_5766");  } }
		public static string RES_TOK_5767 { get { return RC.GetStr("RES_TOK_5767");  } }
		public static string RES_TOK_5768 { get { return RC.GetStr("RES_TOK_5768");  } }
		public static string RES_TOK_5769 { get { return RC.GetStr("RES_TOK_5769");  } }
		public static string RES_TOK_577 { get { return RC.GetStr("RES_TOK_577");  } }
		public static string RES_TOK_5770 { get { return RC.GetStr("RES_TOK_5770");  } }
		public static string RES_TOK_5771 { get { return RC.GetStr("RES_TOK_5771");  } }
		public static string RES_TOK_5772 { get { return RC.GetStr("RES_TOK_5772");  } }
		public static string RES_TOK_5773 { get { return RC.GetStr("RES_TOK_5773");  } }
		public static string RES_TOK_5774 { get { return RC.GetStr("RES_TOK_5774");  } }
		public static string RES_TOK_5775 { get { return RC.GetStr("RES_TOK_5775");  } }
		public static string RES_TOK_5776 { get { return RC.GetStr("RES_TOK_5776");  } }
		public static string RES_TOK_5777 { get { return RC.GetStr("RES_TOK_5777");  } }
		public static string RES_TOK_5778 { get { return RC.GetStr("RES_TOK_5778");  } }
		public static string RES_TOK_5779 { get { return RC.GetStr("RES_TOK_5779");  } }
		public static string RES_TOK_578 { get { return RC.GetStr("RES_TOK_578");  } }
		public static string RES_TOK_5780 { get { return RC.GetStr("RES_TOK_5780");  } }
		public static string RES_TOK_5781 { get { return RC.GetStr("RES_TOK_5781");  } }
		public static string RES_TOK_5782 { get { return RC.GetStr("RES_TOK_5782");  } }
		public static string RES_TOK_5783 { get { return RC.GetStr("RES_TOK_5783");  } }
		public static string RES_TOK_5784 { get { return RC.GetStr("RES_TOK_5784");  } }
		public static string RES_TOK_5785 { get { return RC.GetStr("RES_TOK_5785");  } }
		public static string RES_TOK_5786 { get { return RC.GetStr("RES_TOK_5786");  } }
		public static string RES_TOK_5787 { get { return RC.GetStr("RES_TOK_5787");  } }
		public static string RES_TOK_5788 { get { return RC.GetStr("RES_TOK_5788");  } }
		public static string RES_TOK_5789 { get { return RC.GetStr("RES_TOK_5789");  } }
		public static string RES_TOK_579 { get { return RC.GetStr("RES_TOK_579");  } }
		public static string RES_TOK_5790 { get { return RC.GetStr("RES_TOK_5790");  } }
		public static string RES_TOK_5791 { get { return RC.GetStr("RES_TOK_5791");  } }
		public static string RES_TOK_5792 { get { return RC.GetStr("RES_TOK_5792");  } }
		public static string RES_TOK_5793 { get { return RC.GetStr("RES_TOK_5793");  } }
		public static string RES_TOK_5794 { get { return RC.GetStr("RES_TOK_5794");  } }
		public static string RES_TOK_5795 { get { return RC.GetStr("RES_TOK_5795");  } }
		public static string RES_TOK_5796 { get { return RC.GetStr("RES_TOK_5796");  } }
		public static string RES_TOK_5797 { get { return RC.GetStr("RES_TOK_5797");  } }
		public static string RES_TOK_5798 { get { return RC.GetStr("RES_TOK_5798");  } }
		public static string RES_TOK_5799 { get { return RC.GetStr("RES_TOK_5799");  } }
		/// <summary>
		/// RES_TOK_58 comes right after RES_TOK_5799 and before RES_TOK_580. The strings "5799" and
		/// "58" first differ at the second character, and '7' is less than '8', so 5799 sorts
		/// first. "58" is then a prefix of "580", so it comes before it. The key sent to RC.GetStr
		/// is just "RES_TOK_58", with no padding to four digits.
		/// </summary>
		public static string RES_TOK_58 { get { return RC.GetStr("RES_TOK_58");  } }
		/// <summary>
		/// RES_TOK_580 to RES_TOK_589 are placed among the 58xx names by the same prefix rule. For
		/// example, "580" is a prefix of "5800", so 580 comes just before 5800, and 581 comes just
		/// before 5810. Each short name is its own distinct key and is not related in code to the
		/// four-digit keys around it.
		/// </summary>
		public static string RES_TOK_580 { get { return RC.GetStr("RES_TOK_580");  } }
		/// <summary>
		/// Every number from 5800 to 5899 has a property in this file, with the ten three-digit 58x
		/// names mixed in among them. Each one calls RC.GetStr with its own literal key in the same
		/// way.
		/// </summary>
		public static string RES_TOK_5800 { get { return RC.GetStr("RES_TOK_5800");  } }
		public static string RES_TOK_5801 { get { return RC.GetStr("RES_TOK_5801");  } }
		public static string RES_TOK_5802 { get { return RC.GetStr("RES_TOK_5802");  } }
		public static string RES_TOK_5803 { get { return RC.GetStr("RES_TOK_5803");  } }
		public static string RES_TOK_5804 { get { return RC.GetStr("RES_TOK_5804");  } }
		public static string RES_TOK_5805 { get { return RC.GetStr("RES_TOK_5805");  } }
		public static string RES_TOK_5806 { get { return RC.GetStr("RES_TOK_5806");  } }
		public static string RES_TOK_5807 { get { return RC.GetStr("RES_TOK_5807");  } }
		public static string RES_TOK_5808 { get { return RC.GetStr("RES_TOK_5808");  } }
		public static string RES_TOK_5809 { get { return RC.GetStr("RES_TOK_5809");  } }
		public static string RES_TOK_581 { get { return RC.GetStr("RES_TOK_581");  } }
		public static string RES_TOK_5810 { get { return RC.GetStr("RES_TOK_5810");  } }
		public static string RES_TOK_5811 { get { return RC.GetStr("RES_TOK_5811");  } }
		public static string RES_TOK_5812 { get { return RC.GetStr("RES_TOK_5812");  } }
		public static string RES_TOK_5813 { get { return RC.GetStr("RES_TOK_5813");  } }
		public static string RES_TOK_5814 { get { return RC.GetStr("RES_TOK_5814");  } }
		public static string RES_TOK_5815 { get { return RC.GetStr("RES_TOK_5815");  } }
		public static string RES_TOK_5816 { get { return RC.GetStr("RES_TOK_5816");  } }
		public static string RES_TOK_5817 { get { return RC.GetStr("RES_TOK_5817");  } }
		public static string RES_TOK_5818 { get { return RC.GetStr("RES_TOK_5818");  } }
		public static string RES_TOK_5819 { get { return RC.GetStr("RES_TOK_5819");  } }
		public static string RES_TOK_582 { get { return RC.GetStr("RES_TOK_582");  } }
		public static string RES_TOK_5820 { get { return RC.GetStr("RES_TOK_5820");  } }
		public static string RES_TOK_5821 { get { return RC.GetStr("RES_TOK_5821");  } }
		public static string RES_TOK_5822 { get { return RC.GetStr("RES_TOK_5822");  } }
		public static string RES_TOK_5823 { get { return RC.GetStr("RES_TOK_5823");  } }
		public static string RES_TOK_5824 { get { return RC.GetStr("RES_TOK_5824");  } }
		public static string RES_TOK_5825 { get { return RC.GetStr("RES_TOK_5825");  } }
		public static string RES_TOK_5826 { get { return RC.GetStr("RES_TOK_5826");  } }
		public static string RES_TOK_5827 { get { return RC.GetStr("RES_TOK_5827");  } }
		public static string RES_TOK_5828 { get { return RC.GetStr("RES_TOK_5828");  } }
		public static string RES_TOK_5829 { get { return RC.GetStr("RES_TOK_5829");  } }
		public static string RES_TOK_583 { get { return RC.GetStr("RES_TOK_583");  } }
		public static string RES_TOK_5830 { get { return RC.GetStr("RES_TOK_5830");  } }
		public static string RES_TOK_5831 { get { return RC.GetStr("RES_TOK_5831");  } }
		public static string RES_TOK_5832 { get { return RC.GetStr("RES_TOK_5832");  } }
		public static string RES_TOK_5833 { get { return RC.GetStr("RES_TOK_5833");  } }
		public static string RES_TOK_5834 { get { return RC.GetStr("RES_TOK_5834");  } }
		public static string RES_TOK_5835 { get { return RC.GetStr("RES_TOK_5835");  } }
		public static string RES_TOK_5836 { get { return RC.GetStr("RES_TOK_5836");  } }
		public static string RES_TOK_5837 { get { return RC.GetStr("RES_TOK_5837");  } }
		public static string RES_TOK_5838 { get { return RC.GetStr("RES_TOK_5838");  } }
		public static string RES_TOK_5839 { get { return RC.GetStr("RES_TOK_5839");  } }
		public static string RES_TOK_584 { get { return RC.GetStr("RES_TOK_584");  } }
		public static string RES_TOK_5840 { get { return RC.GetStr("RES_TOK_5840");  } }
		public static string RES_TOK_5841 { get { return RC.GetStr("RES_TOK_5841");  } }
		public static string RES_TOK_5842 { get { return RC.GetStr("RES_TOK_5842");  } }
		public static string RES_TOK_5843 { get { return RC.GetStr("RES_TOK_5843");  } }
		public static string RES_TOK_5844 { get { return RC.GetStr("RES_TOK_5844");  } }
		public static string RES_TOK_5845 { get { return RC.GetStr("RES_TOK_5845");  } }
		public static string RES_TOK_5846 { get { return RC.GetStr("RES_TOK_5846");  } }
		public static string RES_TOK_5847 { get { return RC.GetStr("RES_TOK_5847");  } }
		public static string RES_TOK_5848 { get { return RC.GetStr("RES_TOK_5848");  } }
		public static string RES_TOK_5849 { get { return RC.GetStr("RES_TOK_5849");  } }
		/// <summary>
		/// All of these getters are static members of a static class. They are read as
		/// RS.RES_TOK_585 and so on, with no instance, and reading one has no effect on any other
		/// member declared in this part of RS.
		/// </summary>
		public static string RES_TOK_585 { get { return RC.GetStr("RES_TOK_585");  } }
		public static string RES_TOK_5850 { get { return RC.GetStr("RES_TOK_5850");  } }
		public static string RES_TOK_5851 { get { return RC.GetStr("RES_TOK_5851");  } }
		public static string RES_TOK_5852 { get { return RC.GetStr("RES_TOK_5852");  } }
		public static string RES_TOK_5853 { get { return RC.GetStr("RES_TOK_5853");  } }
		public static string RES_TOK_5854 { get { return RC.GetStr("RES_TOK_5854");  } }
		public static string RES_TOK_5855 { get { return RC.GetStr("RES_TOK_5855");  } }
		public static string RES_TOK_5856 { get { return RC.GetStr("RES_TOK_5856");  } }
		public static string RES_TOK_5857 { get { return RC.GetStr("RES_TOK_5857");  } }
		public static string RES_TOK_5858 { get { return RC.GetStr("RES_TOK_5858");  } }
		public static string RES_TOK_5859 { get { return RC.GetStr("RES_TOK_5859");  } }
		public static string RES_TOK_586 { get { return RC.GetStr("RES_TOK_586");  } }
		public static string RES_TOK_5860 { get { return RC.GetStr("RES_TOK_5860");  } }
		public static string RES_TOK_5861 { get { return RC.GetStr("RES_TOK_5861");  } }
		public static string RES_TOK_5862 { get { return RC.GetStr("RES_TOK_5862");  } }
		public static string RES_TOK_5863 { get { return RC.GetStr("RES_TOK_5863");  } }
		public static string RES_TOK_5864 { get { return RC.GetStr("RES_TOK_5864");  } }
		public static string RES_TOK_5865 { get { return RC.GetStr("RES_TOK_5865");  } }
		public static string RES_TOK_5866 { get { return RC.GetStr("RES_TOK_5866");  } }
		public static string RES_TOK_5867 { get { return RC.GetStr("RES_TOK_5867");  } }
		public static string RES_TOK_5868 { get { return RC.GetStr("RES_TOK_5868");  } }
		public static string RES_TOK_5869 { get { return RC.GetStr("RES_TOK_5869");  } }
		public static string RES_TOK_587 { get { return RC.GetStr("RES_TOK_587");  } }
		public static string RES_TOK_5870 { get { return RC.GetStr("RES_TOK_5870");  } }
		public static string RES_TOK_5871 { get { return RC.GetStr("RES_TOK_5871");  } }
		public static string RES_TOK_5872 { get { return RC.GetStr("RES_TOK_5872");  } }
		public static string RES_TOK_5873 { get { return RC.GetStr("RES_TOK_5873");  } }
		public static string RES_TOK_5874 { get { return RC.GetStr("RES_TOK_5874");  } }
		public static string RES_TOK_5875 { get { return RC.GetStr("RES_TOK_5875");  } }
		public static string RES_TOK_5876 { get { return RC.GetStr("RES_TOK_5876");  } }
		public static string RES_TOK_5877 { get { return RC.GetStr("RES_TOK_5877");  } }
		public static string RES_TOK_5878 { get { return RC.GetStr("RES_TOK_5878");  } }
		public static string RES_TOK_5879 { get { return RC.GetStr("RES_TOK_5879");  } }
		public static string RES_TOK_588 { get { return RC.GetStr("RES_TOK_588");  } }
		public static string RES_TOK_5880 { get { return RC.GetStr("RES_TOK_5880");  } }
		public static string RES_TOK_5881 { get { return RC.GetStr("RES_TOK_5881");  } }
		public static string RES_TOK_5882 { get { return RC.GetStr("RES_TOK_5882");  } }
		public static string RES_TOK_5883 { get { return RC.GetStr("RES_TOK_5883");  } }
		public static string RES_TOK_5884 { get { return RC.GetStr("RES_TOK_5884");  } }
		public static string RES_TOK_5885 { get { return RC.GetStr("RES_TOK_5885");  } }
		public static string RES_TOK_5886 { get { return RC.GetStr("RES_TOK_5886");  } }
		public static string RES_TOK_5887 { get { return RC.GetStr("RES_TOK_5887");  } }
		public static string RES_TOK_5888 { get { return RC.GetStr("RES_TOK_5888");  } }
		public static string RES_TOK_5889 { get { return RC.GetStr("RES_TOK_5889");  } }
		public static string RES_TOK_589 { get { return RC.GetStr("RES_TOK_589");  } }
		public static string RES_TOK_5890 { get { return RC.GetStr("RES_TOK_5890");  } }
		public static string RES_TOK_5891 { get { return RC.GetStr("RES_TOK_5891");  } }
		public static string RES_TOK_5892 { get { return RC.GetStr("RES_TOK_5892");  } }
		public static string RES_TOK_5893 { get { return RC.GetStr("RES_TOK_5893");  } }
		public static string RES_TOK_5894 { get { return RC.GetStr("RES_TOK_5894");  } }
		public static string RES_TOK_5895 { get { return RC.GetStr("RES_TOK_5895");  } }
		public static string RES_TOK_5896 { get { return RC.GetStr("RES_TOK_5896");  } }
		public static string RES_TOK_5897 { get { return RC.GetStr("RES_TOK_5897");  } }
		public static string RES_TOK_5898 { get { return RC.GetStr("RES_TOK_5898");  } }
		public static string RES_TOK_5899 { get { return RC.GetStr("RES_TOK_5899");  } }
		/// <summary>
		/// RES_TOK_59 follows RES_TOK_5899 for the same reason RES_TOK_58 followed 5799. At the
		/// second character '8' is less than '9', and "59" is a prefix of "590", so it sorts ahead
		/// of all the 590 to 5966 names. Its key is exactly "RES_TOK_59".
		/// </summary>
		public static string RES_TOK_59 { get { return RC.GetStr("RES_TOK_59");  } }
		/// <summary>
		/// RES_TOK_590 to RES_TOK_596 are spread through the 59xx block by the prefix rule. For
		/// example, 590 comes just before 5900 and 596 just before 5960. There is no RES_TOK_597,
		/// 598 or 599 among them, so the three-digit names listed here run only from 572 to 596.
		/// </summary>
		public static string RES_TOK_590 { get { return RC.GetStr("RES_TOK_590");  } }
		/// <summary>
		/// The four-digit names from 5900 to 5966 are contiguous here, with no number skipped. Each
		/// still forwards its own literal, so a gap or duplicate would only show up as a missing or
		/// repeated name, not as a runtime error in this code.
		/// </summary>
		public static string RES_TOK_5900 { get { return RC.GetStr("RES_TOK_5900");  } }
		public static string RES_TOK_5901 { get { return RC.GetStr("RES_TOK_5901");  } }
		public static string RES_TOK_5902 { get { return RC.GetStr("RES_TOK_5902");  } }
		public static string RES_TOK_5903 { get { return RC.GetStr("RES_TOK_5903");  } }
		public static string RES_TOK_5904 { get { return RC.GetStr("RES_TOK_5904");  } }
		public static string RES_TOK_5905 { get { return RC.GetStr("RES_TOK_5905");  } }
		public static string RES_TOK_5906 { get { return RC.GetStr("RES_TOK_5906");  } }
		public static string RES_TOK_5907 { get { return RC.GetStr("RES_TOK_5907");  } }
		public static string RES_TOK_5908 { get { return RC.GetStr("RES_TOK_5908");  } }
		public static string RES_TOK_5909 { get { return RC.GetStr("RES_TOK_5909");  } }
		public static string RES_TOK_591 { get { return RC.GetStr("RES_TOK_591");  } }
		public static string RES_TOK_5910 { get { return RC.GetStr("RES_TOK_5910");  } }
		public static string RES_TOK_5911 { get { return RC.GetStr("RES_TOK_5911");  } }
		public static string RES_TOK_5912 { get { return RC.GetStr("RES_TOK_5912");  } }
		public static string RES_TOK_5913 { get { return RC.GetStr("RES_TOK_5913");  } }
		public static string RES_TOK_5914 { get { return RC.GetStr("RES_TOK_5914");  } }
		public static string RES_TOK_5915 { get { return RC.GetStr("RES_TOK_5915");  } }
		public static string RES_TOK_5916 { get { return RC.GetStr("RES_TOK_5916");  } }
		public static string RES_TOK_5917 { get { return RC.GetStr("RES_TOK_5917");  } }
		public static string RES_TOK_5918 { get { return RC.GetStr("RES_TOK_5918");  } }
		public static string RES_TOK_5919 { get { return RC.GetStr("RES_TOK_5919");  } }
		public static string RES_TOK_592 { get { return RC.GetStr("RES_TOK_592");  } }
		public static string RES_TOK_5920 { get { return RC.GetStr("RES_TOK_5920");  } }
		public static string RES_TOK_5921 { get { return RC.GetStr("RES_TOK_5921");  } }
		public static string RES_TOK_5922 { get { return RC.GetStr("RES_TOK_5922");  } }
		public static string RES_TOK_5923 { get { return RC.GetStr("RES_TOK_5923");  } }
		public static string RES_TOK_5924 { get { return RC.GetStr("RES_TOK_5924");  } }
		public static string RES_TOK_5925 { get { return RC.GetStr("RES_TOK_5925");  } }
		public static string RES_TOK_5926 { get { return RC.GetStr("RES_TOK_5926");  } }
		public static string RES_TOK_5927 { get { return RC.GetStr("RES_TOK_5927");  } }
		public static string RES_TOK_5928 { get { return RC.GetStr("RES_TOK_5928");  } }
		public static string RES_TOK_5929 { get { return RC.GetStr("RES_TOK_5929");  } }
		/// <summary>
		/// The getter body only calls RC.GetStr and returns its result. It does not check or change
		/// that result, so whatever RC.GetStr returns for "RES_TOK_593" reaches the caller as it
		/// is.
		/// </summary>
		public static string RES_TOK_593 { get { return RC.GetStr("RES_TOK_593");  } }
		public static string RES_TOK_5930 { get { return RC.GetStr("RES_TOK_5930");  } }
		public static string RES_TOK_5931 { get { return RC.GetStr("RES_TOK_5931");  } }
		public static string RES_TOK_5932 { get { return RC.GetStr("RES_TOK_5932");  } }
		public static string RES_TOK_5933 { get { return RC.GetStr("RES_TOK_5933");  } }
		public static string RES_TOK_5934 { get { return RC.GetStr("RES_TOK_5934");  } }
		public static string RES_TOK_5935 { get { return RC.GetStr("RES_TOK_5935");  } }
		public static string RES_TOK_5936 { get { return RC.GetStr("RES_TOK_5936");  } }
		public static string RES_TOK_5937 { get { return RC.GetStr("RES_TOK_5937");  } }
		public static string RES_TOK_5938 { get { return RC.GetStr("RES_TOK_5938");  } }
		public static string RES_TOK_5939 { get { return RC.GetStr("RES_TOK_5939");  } }
		public static string RES_TOK_594 { get { return RC.GetStr("RES_TOK_594");  } }
		public static string RES_TOK_5940 { get { return RC.GetStr("RES_TOK_5940");  } }
		public static string RES_TOK_5941 { get { return RC.GetStr("RES_TOK_5941");  } }
		public static string RES_TOK_5942 { get { return RC.GetStr("RES_TOK_5942");  } }
		public static string RES_TOK_5943 { get { return RC.GetStr("RES_TOK_5943");  } }
		public static string RES_TOK_5944 { get { return RC.GetStr("RES_TOK_5944");  } }
		public static string RES_TOK_5945 { get { return RC.GetStr("RES_TOK_5945");  } }
		public static string RES_TOK_5946 { get { return RC.GetStr("RES_TOK_5946");  } }
		public static string RES_TOK_5947 { get { return RC.GetStr("RES_TOK_5947");  } }
		public static string RES_TOK_5948 { get { return RC.GetStr("RES_TOK_5948");  } }
		public static string RES_TOK_5949 { get { return RC.GetStr("RES_TOK_5949");  } }
		public static string RES_TOK_595 { get { return RC.GetStr("RES_TOK_595");  } }
		public static string RES_TOK_5950 { get { return RC.GetStr("RES_TOK_5950");  } }
		public static string RES_TOK_5951 { get { return RC.GetStr("RES_TOK_5951");  } }
		public static string RES_TOK_5952 { get { return RC.GetStr("RES_TOK_5952");  } }
		public static string RES_TOK_5953 { get { return RC.GetStr("RES_TOK_5953");  } }
		public static string RES_TOK_5954 { get { return RC.GetStr("RES_TOK_5954");  } }
		public static string RES_TOK_5955 { get { return RC.GetStr("RES_TOK_5955");  } }
		public static string RES_TOK_5956 { get { return RC.GetStr("RES_TOK_5956");  } }
		public static string RES_TOK_5957 { get { return RC.GetStr("RES_TOK_5957");  } }
		public static string RES_TOK_5958 { get { return RC.GetStr("RES_TOK_5958");  } }
		public static string RES_TOK_5959 { get { return RC.GetStr("RES_TOK_5959");  } }
		/// <summary>
		/// RES_TOK_596 is the last three-digit name and sits between RES_TOK_5959 and RES_TOK_5960.
		/// "5959" and "596" differ at the third character, where '5' is less than '6'. "596" is
		/// then a prefix of "5960", so it comes first.
		/// </summary>
		public static string RES_TOK_596 { get { return RC.GetStr("RES_TOK_596");  } }
		public static string RES_TOK_5960 { get { return RC.GetStr("RES_TOK_5960");  } }
		public static string RES_TOK_5961 { get { return RC.GetStr("RES_TOK_5961");  } }
		public static string RES_TOK_5962 { get { return RC.GetStr("RES_TOK_5962");  } }
		public static string RES_TOK_5963 { get { return RC.GetStr("RES_TOK_5963");  } }
		public static string RES_TOK_5964 { get { return RC.GetStr("RES_TOK_5964");  } }
		public static string RES_TOK_5965 { get { return RC.GetStr("RES_TOK_5965");  } }
		/// <summary>
		/// This is the last member in this part of RS. Its key, "RES_TOK_5966", is the highest
		/// four-digit key in the file, which gives 283 forwarding properties in all.
		/// </summary>
		public static string RES_TOK_5966 { get { return RC.GetStr("RES_TOK_5966");  } }
	}
}

#pragma warning restore 1591
