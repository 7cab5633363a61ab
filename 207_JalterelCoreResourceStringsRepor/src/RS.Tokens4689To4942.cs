/*
 * Exposes a block of read-only static string properties, each of which passes its own name as a
 * string literal to RC.GetStr and returns that call's result unchanged. None of the properties
 * keeps a value: each read makes a fresh call, so there is no shared state here and no call order
 * to keep. Every property is expression-bodied and has only a getter, so callers can read
 * RS.RES_TOK_n but never assign it. The entries are listed in character-by-character order of
 * their names rather than numeric order, which is why short names such as RES_TOK_469, RES_TOK_47
 * and RES_TOK_48 sit among the four-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
	public static partial class
	RS
	{
		/// <summary>
		/// This entry shows the pattern every line repeats. The literal handed to RC.GetStr is
		/// spelled exactly like the property name, and nothing checks that the two agree. If one is
		/// edited and the other is not, the code still compiles, but the property then asks for a
		/// different key, so both must be changed together by hand.
		/// </summary>
		public static string RES_TOK_4689 => RC.GetStr("RES_TOK_4689");
		/// <summary>
		/// RES_TOK_469 sits here because names are compared one character at a time. Against
		/// RES_TOK_4689, the first two digits match, then 8 sorts before 9, so 4689 comes first.
		/// Against RES_TOK_4690, the digits 4, 6 and 9 all match and 469 runs out first, so the
		/// shorter name comes before it.
		/// </summary>
		public static string RES_TOK_469 => RC.GetStr("RES_TOK_469");
		public static string RES_TOK_4690 => RC.GetStr("RES_TOK_4690");
		public static string RES_TOK_4691 => RC.GetStr("RES_TOK_4691");
		public static string RES_TOK_4692 => RC.GetStr("RES_TOK_4692");
		public static string RES_TOK_4693 => RC.GetStr("RES_TOK_4693");
		public static string RES_TOK_4694 => RC.GetStr("RES_TOK_4694");
		public static string RES_TOK_4695 => RC.GetStr("RES_TOK_4695");
		public static string RES_TOK_4696 => RC.GetStr("RES_TOK_4696");
		public static string RES_TOK_4697 => RC.GetStr("RES_TOK_4697");
		public static string RES_TOK_4698 => RC.GetStr("RES_TOK_4698");
		public static string RES_TOK_4699 => RC.GetStr("RES_TOK_4699");
		/// <summary>
		/// RES_TOK_47 follows RES_TOK_4699 because its second digit, 7, sorts after 6. It precedes
		/// RES_TOK_470 because it is a prefix of that name, and a prefix sorts before any longer
		/// name it begins.
		/// </summary>
		public static string RES_TOK_47 => RC.GetStr("RES_TOK_47");
		/// <summary>
		/// RES_TOK_470 is in turn a prefix of RES_TOK_4700, so the three-digit name is placed
		/// directly before the run of four-digit names that start with the same digits.
		/// </summary>
		public static string RES_TOK_470 => RC.GetStr("RES_TOK_470");
		public static string RES_TOK_4700 => RC.GetStr("RES_TOK_4700");
		public static string RES_TOK_4701 => RC.GetStr("RES_TOK_4701");
		public static string RES_TOK_4702 => RC.GetStr("RES_TOK_4702");
		public static string RES_TOK_4703 => RC.GetStr("RES_TOK_4703");
		public static string RES_TOK_4704 => RC.GetStr("RES_TOK_4704");
		public static string RES_TOK_4705 => RC.GetStr("RES_TOK_4705");
		public static string RES_TOK_4706 => RC.GetStr("RES_TOK_4706");
		public static string RES_TOK_4707 => RC.GetStr("RES_TOK_4707");
		public static string RES_TOK_4708 => RC.GetStr("RES_TOK_4708");
		public static string RES_TOK_4709 => RC.GetStr("RES_TOK_4709");
		/// <summary>
		/// Comparing 4709 with 471 gives the same digits 4 and 7, then 0 against 1, so RES_TOK_4709
		/// sorts first. RES_TOK_471 then precedes RES_TOK_4710 as its prefix. The same two-step
		/// rule places every three-digit name from 471 to 494.
		/// </summary>
		public static string RES_TOK_471 => RC.GetStr("RES_TOK_471");
		public static string RES_TOK_4710 => RC.GetStr("RES_TOK_4710");
		public static string RES_TOK_4711 => RC.GetStr("RES_TOK_4711");
		public static string RES_TOK_4712 => RC.GetStr("RES_TOK_4712");
		public static string RES_TOK_4713 => RC.GetStr("RES_TOK_4713");
		public static string RES_TOK_4714 => RC.GetStr("RES_TOK_4714");
		public static string RES_TOK_4715 => RC.GetStr("RES_TOK_4715");
		public static string RES_TOK_4716 => RC.GetStr("RES_TOK_4716");
		public static string RES_TOK_4717 => RC.GetStr("RES_TOK_4717");
		public static string RES_TOK_4718 => RC.GetStr("RES_TOK_4718");
		public static string RES_TOK_4719 => RC.GetStr("RES_TOK_4719");
		public static string RES_TOK_472 => RC.GetStr("RES_TOK_472");
		public static string RES_TOK_4720 => RC.GetStr("RES_TOK_4720");
		public static string RES_TOK_4721 => RC.GetStr("RES_TOK_4721");
		public static string RES_TOK_4722 => RC.GetStr("RES_TOK_4722");
		public static string RES_TOK_4723 => RC.GetStr("RES_TOK_4723");
		public static string RES_TOK_4724 => RC.GetStr("RES_TOK_4724");
		public static string RES_TOK_4725 => RC.GetStr("RES_TOK_4725");
		public static string RES_TOK_4726 => RC.GetStr("RES_TOK_4726");
		public static string RES_TOK_4727 => RC.GetStr("RES_TOK_4727");
		public static string RES_TOK_4728 => RC.GetStr("RES_TOK_4728");
		public static string RES_TOK_4729 => RC.GetStr("RES_TOK_4729");
		public static string RES_TOK_473 => RC.GetStr("RES_TOK_473");
		public static string RES_TOK_4730 => RC.GetStr("RES_TOK_4730");
		public static string RES_TOK_4731 => RC.GetStr("RES_TOK_4731");
		public static string RES_TOK_4732 => RC.GetStr("RES_TOK_4732");
		public static string RES_TOK_4733 => RC.GetStr("RES_TOK_4733");
		public static string RES_TOK_4734 => RC.GetStr("RES_TOK_4734");
		public static string RES_TOK_4735 => RC.GetStr("RES_TOK_4735");
		public static string RES_TOK_4736 => RC.GetStr("RES_TOK_4736");
		public static string RES_TOK_4737 => RC.GetStr("RES_TOK_4737");
		public static string RES_TOK_4738 => RC.GetStr("RES_TOK_4738");
		public static string RES_TOK_4739 => RC.GetStr("RES_TOK_4739");
		/// <summary>
		/// RES_TOK_474 follows RES_TOK_4739 and leads the 4740 to 4749 group, matching the
		/// placement of each three-digit entry above.
		/// </summary>
		public static string RES_TOK_474 => RC.GetStr("RES_TOK_474");
		public static string RES_TOK_4740 => RC.GetStr("RES_TOK_4740");
		public static string RES_TOK_4741 => RC.GetStr("RES_TOK_4741");
		public static string RES_TOK_4742 => RC.GetStr("RES_TOK_4742");
		public static string RES_TOK_4743 => RC.GetStr("RES_TOK_4743");
		public static string RES_TOK_4744 => RC.GetStr("RES_TOK_4744");
		public static string RES_TOK_4745 => RC.GetStr("RES_TOK_4745");
		public static string RES_TOK_4746 => RC.GetStr("RES_TOK_4746");
		public static string RES_TOK_4747 => RC.GetStr("RES_TOK_4747");
		public static string RES_TOK_4748 => RC.GetStr("RES_TOK_4748");
		public static string RES_TOK_4749 => RC.GetStr("RES_TOK_4749");
		public static string RES_TOK_475 => RC.GetStr("RES_TOK_475");
		public static string RES_TOK_4750 => RC.GetStr("RES_TOK_4750");
		public static string RES_TOK_4751 => RC.GetStr("RES_TOK_4751");
		public static string RES_TOK_4752 => RC.GetStr("RES_TOK_4752");
		public static string RES_TOK_4753 => RC.GetStr("RES_TOK_4753");
		public static string RES_TOK_4754 => RC.GetStr("RES_TOK_4754");
		public static string RES_TOK_4755 => RC.GetStr("RES_TOK_4755");
		public static string RES_TOK_4756 => RC.GetStr("RES_TOK_4756");
		public static string RES_TOK_4757 => RC.GetStr("RES_TOK_4757");
		public static string RES_TOK_4758 => RC.GetStr("RES_TOK_4758");
		public static string RES_TOK_4759 => RC.GetStr("RES_TOK_4759");
		public static string RES_TOK_476 => RC.GetStr("RES_TOK_476");
		public static string RES_TOK_4760 => RC.GetStr("RES_TOK_4760");
		public static string RES_TOK_4761 => RC.GetStr("RES_TOK_4761");
		public static string RES_TOK_4762 => RC.GetStr("RES_TOK_4762");
		public static string RES_TOK_4763 => RC.GetStr("RES_TOK_4763");
		public static string RES_TOK_4764 => RC.GetStr("RES_TOK_4764");
		public static string RES_TOK_4765 => RC.GetStr("RES_TOK_4765");
		public static string RES_TOK_4766 => RC.GetStr("RES_TOK_4766");
		public static string RES_TOK_4767 => RC.GetStr("RES_TOK_4767");
		public static string RES_TOK_4768 => RC.GetStr("RES_TOK_4768");
		public static string RES_TOK_4769 => RC.GetStr("RES_TOK_4769");
		public static string RES_TOK_477 => RC.GetStr("RES_TOK_477");
		public static string RES_TOK_4770 => RC.GetStr("RES_TOK_4770");
		public static string RES_TOK_4771 => RC.GetStr("RES_TOK_4771");
		public static string RES_TOK_4772 => RC.GetStr("RES_TOK_4772");
		public static string RES_TOK_4773 => RC.GetStr("RES_TOK_4773");
		public static string RES_TOK_4774 => RC.GetStr("RES_TOK_4774");
		public static string RES_TOK_4775 => RC.GetStr("RES_TOK_4775");
		public static string RES_TOK_4776 => RC.GetStr("RES_TOK_4776");
		public static string RES_TOK_4777 => RC.GetStr("RES_TOK_4777");
		public static string RES_TOK_4778 => RC.GetStr("RES_TOK_4778");
		public static string RES_TOK_4779 => RC.GetStr("RES_TOK_4779");
		public static string RES_TOK_478 => RC.GetStr("RES_TOK_478");
		public static string RES_TOK_4780 => RC.GetStr("RES_TOK_4780");
		public static string RES_TOK_4781 => RC.GetStr("RES_TOK_4781");
		public static string RES_TOK_4782 => RC.GetStr("RES_TOK_4782");
		public static string RES_TOK_4783 => RC.GetStr("RES_TOK_4783");
		public static string RES_TOK_4784 => RC.GetStr("RES_TOK_4784");
		public static string RES_TOK_4785 => RC.GetStr("RES_TOK_4785");
		public static string RES_TOK_4786 => RC.GetStr("RES_TOK_4786");
		public static string RES_TOK_4787 => RC.GetStr("RES_TOK_4787");
		public static string RES_TOK_4788 => RC.GetStr("RES_TOK_4788");
		public static string RES_TOK_4789 => RC.GetStr("RES_TOK_4789");
		public static string RES_TOK_479 => RC.GetStr("RES_TOK_479");
		public static string RES_TOK_4790 => RC.GetStr("RES_TOK_4790");
		public static string RES_TOK_4791 => RC.GetStr("RES_TOK_4791");
		public static string RES_TOK_4792 => RC.GetStr("RES_TOK_4792");
		public static string RES_TOK_4793 => RC.GetStr("RES_TOK_4793");
		public static string RES_TOK_4794 => RC.GetStr("RES_TOK_4794");
		public static string RES_TOK_4795 => RC.GetStr("RES_TOK_4795");
		public static string RES_TOK_4796 => RC.GetStr("RES_TOK_4796");
		public static string RES_TOK_4797 => RC.GetStr("RES_TOK_4797");
		public static string RES_TOK_4798 => RC.GetStr("RES_TOK_4798");
		public static string RES_TOK_4799 => RC.GetStr("RES_TOK_4799");
		/// <summary>
		/// RES_TOK_48 follows RES_TOK_4799 because 8 sorts after 7 in the second digit. It opens
		/// the 480 to 489 and 4800 to 4899 names the same way RES_TOK_47 opened the 47 group.
		/// </summary>
		public static string RES_TOK_48 => RC.GetStr("RES_TOK_48");
		/// <summary>
		/// RES_TOK_480 precedes RES_TOK_4800 as its prefix, as RES_TOK_470 did for RES_TOK_4700.
		/// </summary>
		public static string RES_TOK_480 => RC.GetStr("RES_TOK_480");
		public static string RES_TOK_4800 => RC.GetStr("RES_TOK_4800");
		public static string RES_TOK_4801 => RC.GetStr("RES_TOK_4801");
		public static string RES_TOK_4802 => RC.GetStr("RES_TOK_4802");
		public static string RES_TOK_4803 => RC.GetStr("RES_TOK_4803");
		public static string RES_TOK_4804 => RC.GetStr("RES_TOK_4804");
		public static string RES_TOK_4805 => RC.GetStr("RES_TOK_4805");
		public static string RES_TOK_4806 => RC.GetStr("RES_TOK_4806");
		public static string RES_TOK_4807 => RC.GetStr("RES_TOK_4807");
		public static string RES_TOK_4808 => RC.GetStr("RES_TOK_4808");
		public static string RES_TOK_4809 => RC.GetStr("RES_TOK_4809");
		public static string RES_TOK_481 => RC.GetStr("RES_TOK_481");
		public static string RES_TOK_4810 => RC.GetStr("RES_TOK_4810");
		public static string RES_TOK_4811 => RC.GetStr("RES_TOK_4811");
		public static string RES_TOK_4812 => RC.GetStr("RES_TOK_4812");
		public static string RES_TOK_4813 => RC.GetStr("RES_TOK_4813");
		public static string RES_TOK_4814 => RC.GetStr("RES_TOK_4814");
		public static string RES_TOK_4815 => RC.GetStr("RES_TOK_4815");
		public static string RES_TOK_4816 => RC.GetStr("RES_TOK_4816");
		public static string RES_TOK_4817 => RC.GetStr("RES_TOK_4817");
		public static string RES_TOK_4818 => RC.GetStr("RES_TOK_4818");
		public static string RES_TOK_4819 => RC.GetStr("RES_TOK_4819");
		public static string RES_TOK_482 => RC.GetStr("RES_TOK_482");
		public static string RES_TOK_4820 => RC.GetStr("RES_TOK_4820");
		public static string RES_TOK_4821 => RC.GetStr("RES_TOK_4821");
		public static string RES_TOK_4822 => RC.GetStr("RES_TOK_4822");
		public static string RES_TOK_4823 => RC.GetStr("RES_TOK_4823");
		public static string RES_TOK_4824 => RC.GetStr("RES_TOK_4824");
		public static string RES_TOK_4825 => RC.GetStr("RES_TOK_4825");
		public static string RES_TOK_4826 => RC.GetStr("RES_TOK_4826");
		public static string RES_TOK_4827 => RC.GetStr("RES_TOK_4827");
		public static string RES_TOK_4828 => RC.GetStr("RES_TOK_4828");
		public static string RES_TOK_4829 => RC.GetStr("RES_TOK_4829");
		public static string RES_TOK_483 => RC.GetStr("RES_TOK_483");
		public static string RES_TOK_4830 => RC.GetStr("RES_TOK_4830");
		public static string RES_TOK_4831 => RC.GetStr("RES_TOK_4831");
		public static string RES_TOK_4832 => RC.GetStr("RES_TOK_4832");
		public static string RES_TOK_4833 => RC.GetStr("RES_TOK_4833");
		public static string RES_TOK_4834 => RC.GetStr("RES_TOK_4834");
		public static string RES_TOK_4835 => RC.GetStr("RES_TOK_4835");
		public static string RES_TOK_4836 => RC.GetStr("RES_TOK_4836");
		public static string RES_TOK_4837 => RC.GetStr("RES_TOK_4837");
		public static string RES_TOK_4838 => RC.GetStr("RES_TOK_4838");
		public static string RES_TOK_4839 => RC.GetStr("RES_TOK_4839");
		public static string RES_TOK_484 => RC.GetStr("RES_TOK_484");
		public static string RES_TOK_4840 => RC.GetStr("RES_TOK_4840");
		public static string RES_TOK_4841 => RC.GetStr("RES_TOK_4841");
		public static string RES_TOK_4842 => RC.GetStr("RES_TOK_4842");
		public static string RES_TOK_4843 => RC.GetStr("RES_TOK_4843");
		public static string RES_TOK_4844 => RC.GetStr("RES_TOK_4844");
		public static string RES_TOK_4845 => RC.GetStr("RES_TOK_4845");
		public static string RES_TOK_4846 => RC.GetStr("RES_TOK_4846");
		public static string RES_TOK_4847 => RC.GetStr("RES_TOK_4847");
		public static string RES_TOK_4848 => RC.GetStr("RES_TOK_4848");
		public static string RES_TOK_4849 => RC.GetStr("RES_TOK_4849");
		public static string RES_TOK_485 => RC.GetStr("RES_TOK_485");
		public static string RES_TOK_4850 => RC.GetStr("RES_TOK_4850");
		public static string RES_TOK_4851 => RC.GetStr("RES_TOK_4851");
		public static string RES_TOK_4852 => RC.GetStr("RES_TOK_4852");
		public static string RES_TOK_4853 => RC.GetStr("RES_TOK_4853");
		public static string RES_TOK_4854 => RC.GetStr("RES_TOK_4854");
		public static string RES_TOK_4855 => RC.GetStr("RES_TOK_4855");
		public static string RES_TOK_4856 => RC.GetStr("RES_TOK_4856");
		public static string RES_TOK_4857 => RC.GetStr("RES_TOK_4857");
		public static string RES_TOK_4858 => RC.GetStr("RES_TOK_4858");
		public static string RES_TOK_4859 => RC.GetStr("RES_TOK_4859");
		public static string RES_TOK_486 => RC.GetStr("RES_TOK_486");
		public static string RES_TOK_4860 => RC.GetStr("RES_TOK_4860");
		public static string RES_TOK_4861 => RC.GetStr("RES_TOK_4861");
		public static string RES_TOK_4862 => RC.GetStr("RES_TOK_4862");
		public static string RES_TOK_4863 => RC.GetStr("RES_TOK_4863");
		public static string RES_TOK_4864 => RC.GetStr("RES_TOK_4864");
		public static string RES_TOK_4865 => RC.GetStr("RES_TOK_4865");
		public static string RES_TOK_4866 => RC.GetStr("RES_TOK_4866");
		public static string RES_TOK_4867 => RC.GetStr("RES_TOK_4867");
		public static string RES_TOK_4868 => RC.GetStr("RES_TOK_4868");
		public static string RES_TOK_4869 => RC.GetStr("RES_TOK_4869");
		public static string RES_TOK_487 => RC.GetStr("RES_TOK_487");
		public static string RES_TOK_4870 => RC.GetStr("RES_TOK_4870");
		public static string RES_TOK_4871 => RC.GetStr("RES_TOK_4871");
		public static string RES_TOK_4872 => RC.GetStr("RES_TOK_4872");
		public static string RES_TOK_4873 => RC.GetStr("RES_TOK_4873");
		public static string RES_TOK_4874 => RC.GetStr("RES_TOK_4874");
		public static string RES_TOK_4875 => RC.GetStr("RES_TOK_4875");
		public static string RES_TOK_4876 => RC.GetStr("RES_TOK_4876");
		public static string RES_TOK_4877 => RC.GetStr("RES_TOK_4877");
		public static string RES_TOK_4878 => RC.GetStr("RES_TOK_4878");
		public static string RES_TOK_4879 => RC.GetStr("RES_TOK_4879");
		public static string RES_TOK_488 => RC.GetStr("RES_TOK_488");
		public static string RES_TOK_4880 => RC.GetStr("RES_TOK_4880");
		public static string RES_TOK_4881 => RC.GetStr("RES_TOK_4881");
		public static string RES_TOK_4882 => RC.GetStr("RES_TOK_4882");
		public static string RES_TOK_4883 => RC.GetStr("RES_TOK_4883");
		public static string RES_TOK_4884 => RC.GetStr("RES_TOK_4884");
		public static string RES_TOK_4885 => RC.GetStr("RES_TOK_4885");
		public static string RES_TOK_4886 => RC.GetStr("RES_TOK_4886");
		public static string RES_TOK_4887 => RC.GetStr("RES_TOK_4887");
		public static string RES_TOK_4888 => RC.GetStr("RES_TOK_4888");
		public static string RES_TOK_4889 => RC.GetStr("RES_TOK_4889");
		public static string RES_TOK_489 => RC.GetStr("RES_TOK_489");
		public static string RES_TOK_4890 => RC.GetStr("RES_TOK_4890");
		public static string RES_TOK_4891 => RC.GetStr("RES_TOK_4891");
		public static string RES_TOK_4892 => RC.GetStr("RES_TOK_4892");
		public static string RES_TOK_4893 => RC.GetStr("RES_TOK_4893");
		public static string RES_TOK_4894 => RC.GetStr("RES_TOK_4894");
		public static string RES_TOK_4895 => RC.GetStr("RES_TOK_4895");
		public static string RES_TOK_4896 => RC.GetStr("RES_TOK_4896");
		public static string RES_TOK_4897 => RC.GetStr("RES_TOK_4897");
		public static string RES_TOK_4898 => RC.GetStr("RES_TOK_4898");
		public static string RES_TOK_4899 => RC.GetStr("RES_TOK_4899");
		/// <summary>
		/// RES_TOK_49 follows RES_TOK_4899 because 9 sorts after 8 in the second digit. It heads
		/// the remaining names, whose second digit is 9.
		/// </summary>
		public static string RES_TOK_49 => RC.GetStr("RES_TOK_49");
		/// <summary>
		/// RES_TOK_490 precedes RES_TOK_4900 as its prefix, which keeps the two-digit, three-digit
		/// and four-digit ordering consistent through to the end of the list.
		/// </summary>
		public static string RES_TOK_490 => RC.GetStr("RES_TOK_490");
		public static string RES_TOK_4900 => RC.GetStr("RES_TOK_4900");
		public static string RES_TOK_4901 => RC.GetStr("RES_TOK_4901");
		public static string RES_TOK_4902 => RC.GetStr("RES_TOK_4902");
		public static string RES_TOK_4903 => RC.GetStr("RES_TOK_4903");
		public static string RES_TOK_4904 => RC.GetStr("RES_TOK_4904");
		public static string RES_TOK_4905 => RC.GetStr("RES_TOK_4905");
		public static string RES_TOK_4906 => RC.GetStr("RES_TOK_4906");
		public static string RES_TOK_4907 => RC.GetStr("RES_TOK_4907");
		public static string RES_TOK_4908 => RC.GetStr("RES_TOK_4908");
		public static string RES_TOK_4909 => RC.GetStr("RES_TOK_4909");
		public static string RES_TOK_491 => RC.GetStr("RES_TOK_491");
		public static string RES_TOK_4910 => RC.GetStr("RES_TOK_4910");
		public static string RES_TOK_4911 => RC.GetStr("RES_TOK_4911");
		public static string RES_TOK_4912 => RC.GetStr("RES_TOK_4912");
		public static string RES_TOK_4913 => RC.GetStr("RES_TOK_4913");
		public static string RES_TOK_4914 => RC.GetStr("RES_TOK_4914");
		public static string RES_TOK_4915 => RC.GetStr("RES_TOK_4915");
		public static string RES_TOK_4916 => RC.GetStr("RES_TOK_4916");
		public static string RES_TOK_4917 => RC.GetStr("RES_TOK_4917");
		public static string RES_TOK_4918 => RC.GetStr("RES_TOK_4918");
		public static string RES_TOK_4919 => RC.GetStr("RES_TOK_4919");
		public static string RES_TOK_492 => RC.GetStr("RES_TOK_492");
		public static string RES_TOK_4920 => RC.GetStr("RES_TOK_4920");
		public static string RES_TOK_4921 => RC.GetStr("RES_TOK_4921");
		public static string RES_TOK_4922 => RC.GetStr("RES_TOK_4922");
		public static string RES_TOK_4923 => RC.GetStr("RES_TOK_4923");
		public static string RES_TOK_4924 => RC.GetStr("RES_TOK_4924");
		public static string RES_TOK_4925 => RC.GetStr("RES_TOK_4925");
		public static string RES_TOK_4926 => RC.GetStr("RES_TOK_4926");
		public static string RES_TOK_4927 => RC.GetStr("RES_TOK_4927");
		public static string RES_TOK_4928 => RC.GetStr("RES_TOK_4928");
		public static string RES_TOK_4929 => RC.GetStr("RES_TOK_4929");
		public static string RES_TOK_493 => RC.GetStr("RES_TOK_493");
		public static string RES_TOK_4930 => RC.GetStr("RES_TOK_4930");
		public static string RES_TOK_4931 => RC.GetStr("RES_TOK_4931");
		public static string RES_TOK_4932 => RC.GetStr("RES_TOK_4932");
		public static string RES_TOK_4933 => RC.GetStr("RES_TOK_4933");
		public static string RES_TOK_4934 => RC.GetStr("RES_TOK_4934");
		public static string RES_TOK_4935 => RC.GetStr("RES_TOK_4935");
		public static string RES_TOK_4936 => RC.GetStr("RES_TOK_4936");
		public static string RES_TOK_4937 => RC.GetStr("RES_TOK_4937");
		public static string RES_TOK_4938 => RC.GetStr("RES_TOK_4938");
		public static string RES_TOK_4939 => RC.GetStr("RES_TOK_4939");
		/// <summary>
		/// RES_TOK_494 follows RES_TOK_4939, since 4 sorts after 3 in the third digit. It precedes
		/// RES_TOK_4940 as its prefix.
		/// </summary>
		public static string RES_TOK_494 => RC.GetStr("RES_TOK_494");
		public static string RES_TOK_4940 => RC.GetStr("RES_TOK_4940");
		public static string RES_TOK_4941 => RC.GetStr("RES_TOK_4941");
		/// <summary>
		/// This is the last name in the ordering. A new entry keeps the ordering only if it is
		/// inserted where a character-by-character comparison puts it. For example, RES_TOK_495
		/// would go after this line because its third digit, 5, sorts after 4. RES_TOK_4943 would
		/// also go after this line, since it shares the prefix 494 and its last digit, 3, sorts
		/// after 2.
		/// </summary>
		public static string RES_TOK_4942 => RC.GetStr("RES_TOK_4942");
	}
}
