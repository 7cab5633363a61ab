#pragma warning disable
using System.Resources;
using Core.Sys;
namespace Core.Rpt.Res {
	public static partial class RS {
		/// <summary>
		/// Every property below follows this pattern: a getter with no setter that passes the
		/// string literal "RES_TOK_4669" to RC.GetStr and returns the result directly. Because the
		/// key is a literal and not derived from the property, renaming the property leaves the key
		/// text unchanged, and the two would then differ. The [NotNull] annotation is only a
		/// declaration, and the getter performs no null check of its own, so whether the value is
		/// non-null depends entirely on what RC.GetStr returns.
		/// </summary>
		[NotNull]
		public static string RES_TOK_4669 { get { return RC.GetStr("RES_TOK_4669"); } }
		/// <summary>
		/// RES_TOK_467 falls between RES_TOK_4669 and RES_TOK_4670 because names are compared
		/// character by character. After the shared "46", the "6" in 4669 sorts before the "7" in
		/// 467, and 467 is a prefix of 4670, so the shorter name sorts first.
		/// </summary>
		[NotNull]
		public static string RES_TOK_467 { get { return RC.GetStr("RES_TOK_467"); } }
		[NotNull]
		public static string RES_TOK_4670 { get { return RC.GetStr("RES_TOK_4670"); } }
		[NotNull]
		public static string RES_TOK_4671 { get { return RC.GetStr("RES_TOK_4671"); } }
		[NotNull]
		public static string RES_TOK_4672 { get { return RC.GetStr("RES_TOK_4672"); } }
		[NotNull]
		public static string RES_TOK_4673 { get { return RC.GetStr("RES_TOK_4673"); } }
		[NotNull]
		public static string RES_TOK_4674 { get { return RC.GetStr("RES_TOK_4674"); } }
		[NotNull]
		public static string RES_TOK_4675 { get { return RC.GetStr("RES_TOK_4675"); } }
		[NotNull]
		public static string RES_TOK_4676 { get { return RC.GetStr("RES_TOK_4676"); } }
		[NotNull]
		public static string RES_TOK_4677 { get { return RC.GetStr("RES_TOK_4677"); } }
		[NotNull]
		public static string RES_TOK_4678 { get { return RC.GetStr("RES_TOK_4678"); } }
		[NotNull]
		public static string RES_TOK_4679 { get { return RC.GetStr("RES_TOK_4679"); } }
		/// <summary>
		/// The same ordering rule places RES_TOK_468 here. Its "8" sorts after the "7" in
		/// RES_TOK_4679, and as a prefix of RES_TOK_4680 it sorts before that name.
		/// </summary>
		[NotNull]
		public static string RES_TOK_468 { get { return RC.GetStr("RES_TOK_468"); } }
		[NotNull]
		public static string RES_TOK_4680 { get { return RC.GetStr("RES_TOK_4680"); } }
		[NotNull]
		public static string RES_TOK_4681 { get { return RC.GetStr("RES_TOK_4681"); } }
		[NotNull]
		public static string RES_TOK_4682 { get { return RC.GetStr("RES_TOK_4682"); } }
		[NotNull]
		public static string RES_TOK_4683 { get { return RC.GetStr("RES_TOK_4683"); } }
		[NotNull]
		public static string RES_TOK_4684 { get { return RC.GetStr("RES_TOK_4684"); } }
		[NotNull]
		public static string RES_TOK_4685 { get { return RC.GetStr("RES_TOK_4685"); } }
		[NotNull]
		public static string RES_TOK_4686 { get { return RC.GetStr("RES_TOK_4686"); } }
		[NotNull]
		public static string RES_TOK_4687 { get { return RC.GetStr("RES_TOK_4687"); } }
		[NotNull]
		public static string RES_TOK_4688 { get { return RC.GetStr("RES_TOK_4688"); } }
		[NotNull]
		public static string RES_TOK_4689 { get { return RC.GetStr("RES_TOK_4689"); } }
		/// <summary>
		/// RES_TOK_469 follows RES_TOK_4689 and comes before RES_TOK_4690, again because the names
		/// are compared as text and a prefix sorts before any longer name that begins with it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_469 { get { return RC.GetStr("RES_TOK_469"); } }
		[NotNull]
		public static string RES_TOK_4690 { get { return RC.GetStr("RES_TOK_4690"); } }
		[NotNull]
		public static string RES_TOK_4691 { get { return RC.GetStr("RES_TOK_4691"); } }
		[NotNull]
		public static string RES_TOK_4692 { get { return RC.GetStr("RES_TOK_4692"); } }
		[NotNull]
		public static string RES_TOK_4693 { get { return RC.GetStr("RES_TOK_4693"); } }
		[NotNull]
		public static string RES_TOK_4694 { get { return RC.GetStr("RES_TOK_4694"); } }
		[NotNull]
		public static string RES_TOK_4695 { get { return RC.GetStr("RES_TOK_4695"); } }
		[NotNull]
		public static string RES_TOK_4696 { get { return RC.GetStr("RES_TOK_4696"); } }
		[NotNull]
		public static string RES_TOK_4697 { get { return RC.GetStr("RES_TOK_4697"); } }
		[NotNull]
		public static string RES_TOK_4698 { get { return RC.GetStr("RES_TOK_4698"); } }
		[NotNull]
		public static string RES_TOK_4699 { get { return RC.GetStr("RES_TOK_4699"); } }
		/// <summary>
		/// RES_TOK_47 is one of the two two-digit keys. It sorts after RES_TOK_4699 because its
		/// third digit "7" is greater than "6", and it sorts before RES_TOK_470 because it is a
		/// prefix of that name.
		/// </summary>
		[NotNull]
		public static string RES_TOK_47 { get { return RC.GetStr("RES_TOK_47"); } }
		/// <summary>
		/// RES_TOK_470 and RES_TOK_4700 on the next property differ only by a trailing zero. Each
		/// is passed as a whole, separate string, so reading RS.RES_TOK_470 hands "RES_TOK_470" to
		/// RC.GetStr and never "RES_TOK_4700".
		/// </summary>
		[NotNull]
		public static string RES_TOK_470 { get { return RC.GetStr("RES_TOK_470"); } }
		/// <summary>
		/// Reading RS.RES_TOK_4700 passes "RES_TOK_4700" to RC.GetStr and returns its value as is.
		/// The getter does nothing before or after that call, so any formatting or fallback has to
		/// come from RC.GetStr itself.
		/// </summary>
		[NotNull]
		public static string RES_TOK_4700 { get { return RC.GetStr("RES_TOK_4700"); } }
		[NotNull]
		public static string RES_TOK_4701 { get { return RC.GetStr("RES_TOK_4701"); } }
		[NotNull]
		public static string RES_TOK_4702 { get { return RC.GetStr("RES_TOK_4702"); } }
		[NotNull]
		public static string RES_TOK_4703 { get { return RC.GetStr("RES_TOK_4703"); } }
		[NotNull]
		public static string RES_TOK_4704 { get { return RC.GetStr("RES_TOK_4704"); } }
		[NotNull]
		public static string RES_TOK_4705 { get { return RC.GetStr("RES_TOK_4705"); } }
		[NotNull]
		public static string RES_TOK_4706 { get { return RC.GetStr("RES_TOK_4706"); } }
		[NotNull]
		public static string RES_TOK_4707 { get { return RC.GetStr("RES_TOK_4707"); } }
		[NotNull]
		public static string RES_TOK_4708 { get { return RC.GetStr("RES_TOK_4708"); } }
		[NotNull]
		public static string RES_TOK_4709 { get { return RC.GetStr("RES_TOK_4709"); } }
		[NotNull]
		public static string RES_TOK_471 { get { return RC.GetStr("RES_TOK_471"); } }
		[NotNull]
		public static string RES_TOK_4710 { get { return RC.GetStr("RES_TOK_4710"); } }
		[NotNull]
		public static string RES_TOK_4711 { get { return RC.GetStr("RES_TOK_4711"); } }
		[NotNull]
		public static string RES_TOK_4712 { get { return RC.GetStr("RES_TOK_4712"); } }
		[NotNull]
		public static string RES_TOK_4713 { get { return RC.GetStr("RES_TOK_4713"); } }
		[NotNull]
		public static string RES_TOK_4714 { get { return RC.GetStr("RES_TOK_4714"); } }
		[NotNull]
		public static string RES_TOK_4715 { get { return RC.GetStr("RES_TOK_4715"); } }
		[NotNull]
		public static string RES_TOK_4716 { get { return RC.GetStr("RES_TOK_4716"); } }
		[NotNull]
		public static string RES_TOK_4717 { get { return RC.GetStr("RES_TOK_4717"); } }
		[NotNull]
		public static string RES_TOK_4718 { get { return RC.GetStr("RES_TOK_4718"); } }
		[NotNull]
		public static string RES_TOK_4719 { get { return RC.GetStr("RES_TOK_4719"); } }
		/// <summary>
		/// RES_TOK_472 opens the block for RES_TOK_4720 through RES_TOK_4729. This pattern of one
		/// three-digit name followed by ten four-digit names repeats for each of the tokens 470 to
		/// 483.
		/// </summary>
		[NotNull]
		public static string RES_TOK_472 { get { return RC.GetStr("RES_TOK_472"); } }
		[NotNull]
		public static string RES_TOK_4720 { get { return RC.GetStr("RES_TOK_4720"); } }
		[NotNull]
		public static string RES_TOK_4721 { get { return RC.GetStr("RES_TOK_4721"); } }
		[NotNull]
		public static string RES_TOK_4722 { get { return RC.GetStr("RES_TOK_4722"); } }
		[NotNull]
		public static string RES_TOK_4723 { get { return RC.GetStr("RES_TOK_4723"); } }
		[NotNull]
		public static string RES_TOK_4724 { get { return RC.GetStr("RES_TOK_4724"); } }
		[NotNull]
		public static string RES_TOK_4725 { get { return RC.GetStr("RES_TOK_4725"); } }
		[NotNull]
		public static string RES_TOK_4726 { get { return RC.GetStr("RES_TOK_4726"); } }
		[NotNull]
		public static string RES_TOK_4727 { get { return RC.GetStr("RES_TOK_4727"); } }
		[NotNull]
		public static string RES_TOK_4728 { get { return RC.GetStr("RES_TOK_4728"); } }
		[NotNull]
		public static string RES_TOK_4729 { get { return RC.GetStr("RES_TOK_4729"); } }
		/// <summary>
		/// Each member is static and belongs to a static class, so it is read as RS.RES_TOK_473
		/// with no instance. A call site refers to it through the property name, while the text
		/// passed on to RC.GetStr is the separate literal written inside the getter.
		/// </summary>
		[NotNull]
		public static string RES_TOK_473 { get { return RC.GetStr("RES_TOK_473"); } }
		[NotNull]
		public static string RES_TOK_4730 { get { return RC.GetStr("RES_TOK_4730"); } }
		[NotNull]
		public static string RES_TOK_4731 { get { return RC.GetStr("RES_TOK_4731"); } }
		[NotNull]
		public static string RES_TOK_4732 { get { return RC.GetStr("RES_TOK_4732"); } }
		[NotNull]
		public static string RES_TOK_4733 { get { return RC.GetStr("RES_TOK_4733"); } }
		[NotNull]
		public static string RES_TOK_4734 { get { return RC.GetStr("RES_TOK_4734"); } }
		[NotNull]
		public static string RES_TOK_4735 { get { return RC.GetStr("RES_TOK_4735"); } }
		[NotNull]
		public static string RES_TOK_4736 { get { return RC.GetStr("RES_TOK_4736"); } }
		[NotNull]
		public static string RES_TOK_4737 { get { return RC.GetStr("RES_TOK_4737"); } }
		[NotNull]
		public static string RES_TOK_4738 { get { return RC.GetStr("RES_TOK_4738"); } }
		[NotNull]
		public static string RES_TOK_4739 { get { return RC.GetStr("RES_TOK_4739"); } }
		[NotNull]
		public static string RES_TOK_474 { get { return RC.GetStr("RES_TOK_474"); } }
		[NotNull]
		public static string RES_TOK_4740 { get { return RC.GetStr("RES_TOK_4740"); } }
		[NotNull]
		public static string RES_TOK_4741 { get { return RC.GetStr("RES_TOK_4741"); } }
		[NotNull]
		public static string RES_TOK_4742 { get { return RC.GetStr("RES_TOK_4742"); } }
		[NotNull]
		public static string RES_TOK_4743 { get { return RC.GetStr("RES_TOK_4743"); } }
		[NotNull]
		public static string RES_TOK_4744 { get { return RC.GetStr("RES_TOK_4744"); } }
		[NotNull]
		public static string RES_TOK_4745 { get { return RC.GetStr("RES_TOK_4745"); } }
		[NotNull]
		public static string RES_TOK_4746 { get { return RC.GetStr("RES_TOK_4746"); } }
		[NotNull]
		public static string RES_TOK_4747 { get { return RC.GetStr("RES_TOK_4747"); } }
		[NotNull]
		public static string RES_TOK_4748 { get { return RC.GetStr("RES_TOK_4748"); } }
		[NotNull]
		public static string RES_TOK_4749 { get { return RC.GetStr("RES_TOK_4749"); } }
		/// <summary>
		/// RES_TOK_475 sits between RES_TOK_4749 and RES_TOK_4750 by the same text ordering. A new
		/// key inserted in this range keeps the layout consistent only if it is placed by comparing
		/// characters, not by numeric value.
		/// </summary>
		[NotNull]
		public static string RES_TOK_475 { get { return RC.GetStr("RES_TOK_475"); } }
		[NotNull]
		public static string RES_TOK_4750 { get { return RC.GetStr("RES_TOK_4750"); } }
		[NotNull]
		public static string RES_TOK_4751 { get { return RC.GetStr("RES_TOK_4751"); } }
		[NotNull]
		public static string RES_TOK_4752 { get { return RC.GetStr("RES_TOK_4752"); } }
		[NotNull]
		public static string RES_TOK_4753 { get { return RC.GetStr("RES_TOK_4753"); } }
		[NotNull]
		public static string RES_TOK_4754 { get { return RC.GetStr("RES_TOK_4754"); } }
		[NotNull]
		public static string RES_TOK_4755 { get { return RC.GetStr("RES_TOK_4755"); } }
		[NotNull]
		public static string RES_TOK_4756 { get { return RC.GetStr("RES_TOK_4756"); } }
		[NotNull]
		public static string RES_TOK_4757 { get { return RC.GetStr("RES_TOK_4757"); } }
		[NotNull]
		public static string RES_TOK_4758 { get { return RC.GetStr("RES_TOK_4758"); } }
		[NotNull]
		public static string RES_TOK_4759 { get { return RC.GetStr("RES_TOK_4759"); } }
		[NotNull]
		public static string RES_TOK_476 { get { return RC.GetStr("RES_TOK_476"); } }
		[NotNull]
		public static string RES_TOK_4760 { get { return RC.GetStr("RES_TOK_4760"); } }
		[NotNull]
		public static string RES_TOK_4761 { get { return RC.GetStr("RES_TOK_4761"); } }
		[NotNull]
		public static string RES_TOK_4762 { get { return RC.GetStr("RES_TOK_4762"); } }
		[NotNull]
		public static string RES_TOK_4763 { get { return RC.GetStr("RES_TOK_4763"); } }
		[NotNull]
		public static string RES_TOK_4764 { get { return RC.GetStr("RES_TOK_4764"); } }
		[NotNull]
		public static string RES_TOK_4765 { get { return RC.GetStr("RES_TOK_4765"); } }
		[NotNull]
		public static string RES_TOK_4766 { get { return RC.GetStr("RES_TOK_4766"); } }
		[NotNull]
		public static string RES_TOK_4767 { get { return RC.GetStr("RES_TOK_4767"); } }
		[NotNull]
		public static string RES_TOK_4768 { get { return RC.GetStr("RES_TOK_4768"); } }
		[NotNull]
		public static string RES_TOK_4769 { get { return RC.GetStr("RES_TOK_4769"); } }
		/// <summary>
		/// RES_TOK_477 is another three-digit key placed by text ordering. Its literal matches its
		/// property name, just as for every other member here.
		/// </summary>
		[NotNull]
		public static string RES_TOK_477 { get { return RC.GetStr("RES_TOK_477"); } }
		[NotNull]
		public static string RES_TOK_4770 { get { return RC.GetStr("RES_TOK_4770"); } }
		[NotNull]
		public static string RES_TOK_4771 { get { return RC.GetStr("RES_TOK_4771"); } }
		[NotNull]
		public static string RES_TOK_4772 { get { return RC.GetStr("RES_TOK_4772"); } }
		[NotNull]
		public static string RES_TOK_4773 { get { return RC.GetStr("RES_TOK_4773"); } }
		[NotNull]
		public static string RES_TOK_4774 { get { return RC.GetStr("RES_TOK_4774"); } }
		[NotNull]
		public static string RES_TOK_4775 { get { return RC.GetStr("RES_TOK_4775"); } }
		[NotNull]
		public static string RES_TOK_4776 { get { return RC.GetStr("RES_TOK_4776"); } }
		[NotNull]
		public static string RES_TOK_4777 { get { return RC.GetStr("RES_TOK_4777"); } }
		[NotNull]
		public static string RES_TOK_4778 { get { return RC.GetStr("RES_TOK_4778"); } }
		[NotNull]
		public static string RES_TOK_4779 { get { return RC.GetStr("RES_TOK_4779"); } }
		[NotNull]
		public static string RES_TOK_478 { get { return RC.GetStr("RES_TOK_478"); } }
		[NotNull]
		public static string RES_TOK_4780 { get { return RC.GetStr("RES_TOK_4780"); } }
		[NotNull]
		public static string RES_TOK_4781 { get { return RC.GetStr("RES_TOK_4781"); } }
		[NotNull]
		public static string RES_TOK_4782 { get { return RC.GetStr("RES_TOK_4782"); } }
		[NotNull]
		public static string RES_TOK_4783 { get { return RC.GetStr("RES_TOK_4783"); } }
		[NotNull]
		public static string RES_TOK_4784 { get { return RC.GetStr("RES_TOK_4784"); } }
		[NotNull]
		public static string RES_TOK_4785 { get { return RC.GetStr("RES_TOK_4785"); } }
		[NotNull]
		public static string RES_TOK_4786 { get { return RC.GetStr("RES_TOK_4786"); } }
		[NotNull]
		public static string RES_TOK_4787 { get { return RC.GetStr("RES_TOK_4787"); } }
		[NotNull]
		public static string RES_TOK_4788 { get { return RC.GetStr("RES_TOK_4788"); } }
		[NotNull]
		public static string RES_TOK_4789 { get { return RC.GetStr("RES_TOK_4789"); } }
		[NotNull]
		public static string RES_TOK_479 { get { return RC.GetStr("RES_TOK_479"); } }
		[NotNull]
		public static string RES_TOK_4790 { get { return RC.GetStr("RES_TOK_4790"); } }
		[NotNull]
		public static string RES_TOK_4791 { get { return RC.GetStr("RES_TOK_4791"); } }
		[NotNull]
		public static string RES_TOK_4792 { get { return RC.GetStr("RES_TOK_4792"); } }
		[NotNull]
		public static string RES_TOK_4793 { get { return RC.GetStr("RES_TOK_4793"); } }
		[NotNull]
		public static string RES_TOK_4794 { get { return RC.GetStr("RES_TOK_4794"); } }
		[NotNull]
		public static string RES_TOK_4795 { get { return RC.GetStr("RES_TOK_4795"); } }
		[NotNull]
		public static string RES_TOK_4796 { get { return RC.GetStr("RES_TOK_4796"); } }
		[NotNull]
		public static string RES_TOK_4797 { get { return RC.GetStr("RES_TOK_4797"); } }
		[NotNull]
		public static string RES_TOK_4798 { get { return RC.GetStr("RES_TOK_4798"); } }
		[NotNull]
		public static string RES_TOK_4799 { get { return RC.GetStr("RES_TOK_4799"); } }
		/// <summary>
		/// RES_TOK_48 is the second two-digit key. It follows RES_TOK_4799 because "8" sorts after
		/// "7" in the third digit, and it precedes RES_TOK_480 because it is a prefix of that name.
		/// </summary>
		[NotNull]
		public static string RES_TOK_48 { get { return RC.GetStr("RES_TOK_48"); } }
		/// <summary>
		/// RES_TOK_480 begins the run that continues with RES_TOK_4800 through RES_TOK_4809. Its
		/// key "RES_TOK_480" is distinct from both "RES_TOK_48" above and "RES_TOK_4800" below.
		/// </summary>
		[NotNull]
		public static string RES_TOK_480 { get { return RC.GetStr("RES_TOK_480"); } }
		[NotNull]
		public static string RES_TOK_4800 { get { return RC.GetStr("RES_TOK_4800"); } }
		[NotNull]
		public static string RES_TOK_4801 { get { return RC.GetStr("RES_TOK_4801"); } }
		[NotNull]
		public static string RES_TOK_4802 { get { return RC.GetStr("RES_TOK_4802"); } }
		[NotNull]
		public static string RES_TOK_4803 { get { return RC.GetStr("RES_TOK_4803"); } }
		[NotNull]
		public static string RES_TOK_4804 { get { return RC.GetStr("RES_TOK_4804"); } }
		[NotNull]
		public static string RES_TOK_4805 { get { return RC.GetStr("RES_TOK_4805"); } }
		[NotNull]
		public static string RES_TOK_4806 { get { return RC.GetStr("RES_TOK_4806"); } }
		[NotNull]
		public static string RES_TOK_4807 { get { return RC.GetStr("RES_TOK_4807"); } }
		[NotNull]
		public static string RES_TOK_4808 { get { return RC.GetStr("RES_TOK_4808"); } }
		[NotNull]
		public static string RES_TOK_4809 { get { return RC.GetStr("RES_TOK_4809"); } }
		[NotNull]
		public static string RES_TOK_481 { get { return RC.GetStr("RES_TOK_481"); } }
		[NotNull]
		public static string RES_TOK_4810 { get { return RC.GetStr("RES_TOK_4810"); } }
		[NotNull]
		public static string RES_TOK_4811 { get { return RC.GetStr("RES_TOK_4811"); } }
		[NotNull]
		public static string RES_TOK_4812 { get { return RC.GetStr("RES_TOK_4812"); } }
		[NotNull]
		public static string RES_TOK_4813 { get { return RC.GetStr("RES_TOK_4813"); } }
		[NotNull]
		public static string RES_TOK_4814 { get { return RC.GetStr("RES_TOK_4814"); } }
		[NotNull]
		public static string RES_TOK_4815 { get { return RC.GetStr("RES_TOK_4815"); } }
		[NotNull]
		public static string RES_TOK_4816 { get { return RC.GetStr("RES_TOK_4816"); } }
		[NotNull]
		public static string RES_TOK_4817 { get { return RC.GetStr("RES_TOK_4817"); } }
		[NotNull]
		public static string RES_TOK_4818 { get { return RC.GetStr("RES_TOK_4818"); } }
		[NotNull]
		public static string RES_TOK_4819 { get { return RC.GetStr("RES_TOK_4819"); } }
		/// <summary>
		/// RES_TOK_482 follows RES_TOK_4819 and comes before RES_TOK_4820, using the same prefix
		/// rule applied throughout this class.
		/// </summary>
		[NotNull]
		public static string RES_TOK_482 { get { return RC.GetStr("RES_TOK_482"); } }
		[NotNull]
		public static string RES_TOK_4820 { get { return RC.GetStr("RES_TOK_4820"); } }
		[NotNull]
		public static string RES_TOK_4821 { get { return RC.GetStr("RES_TOK_4821"); } }
		[NotNull]
		public static string RES_TOK_4822 { get { return RC.GetStr("RES_TOK_4822"); } }
		[NotNull]
		public static string RES_TOK_4823 { get { return RC.GetStr("RES_TOK_4823"); } }
		[NotNull]
		public static string RES_TOK_4824 { get { return RC.GetStr("RES_TOK_4824"); } }
		[NotNull]
		public static string RES_TOK_4825 { get { return RC.GetStr("RES_TOK_4825"); } }
		[NotNull]
		public static string RES_TOK_4826 { get { return RC.GetStr("RES_TOK_4826"); } }
		[NotNull]
		public static string RES_TOK_4827 { get { return RC.GetStr("RES_TOK_4827"); } }
		[NotNull]
		public static string RES_TOK_4828 { get { return RC.GetStr("RES_TOK_4828"); } }
		[NotNull]
		public static string RES_TOK_4829 { get { return RC.GetStr("RES_TOK_4829"); } }
		[NotNull]
		public static string RES_TOK_483 { get { return RC.GetStr("RES_TOK_483"); } }
		[NotNull]
		public static string RES_TOK_4830 { get { return RC.GetStr("RES_TOK_4830"); } }
		[NotNull]
		public static string RES_TOK_4831 { get { return RC.GetStr("RES_TOK_4831"); } }
		[NotNull]
		public static string RES_TOK_4832 { get { return RC.GetStr("RES_TOK_4832"); } }
		[NotNull]
		public static string RES_TOK_4833 { get { return RC.GetStr("RES_TOK_4833"); } }
		[NotNull]
		public static string RES_TOK_4834 { get { return RC.GetStr("RES_TOK_4834"); } }
		[NotNull]
		public static string RES_TOK_4835 { get { return RC.GetStr("RES_TOK_4835"); } }
		[NotNull]
		public static string RES_TOK_4836 { get { return RC.GetStr("RES_TOK_4836"); } }
		[NotNull]
		public static string RES_TOK_4837 { get { return RC.GetStr("RES_TOK_4837"); } }
		[NotNull]
		public static string RES_TOK_4838 { get { return RC.GetStr("RES_TOK_4838"); } }
		[NotNull]
		public static string RES_TOK_4839 { get { return RC.GetStr("RES_TOK_4839"); } }
		/// <summary>
		/// RES_TOK_484 is the last three-digit key in this class body. Only the four-digit keys
		/// RES_TOK_4840 to RES_TOK_4849 follow it, because a three-digit key such as 485 would sort
		/// after RES_TOK_4849.
		/// </summary>
		[NotNull]
		public static string RES_TOK_484 { get { return RC.GetStr("RES_TOK_484"); } }
		[NotNull]
		public static string RES_TOK_4840 { get { return RC.GetStr("RES_TOK_4840"); } }
		[NotNull]
		public static string RES_TOK_4841 { get { return RC.GetStr("RES_TOK_4841"); } }
		[NotNull]
		public static string RES_TOK_4842 { get { return RC.GetStr("RES_TOK_4842"); } }
		[NotNull]
		public static string RES_TOK_4843 { get { return RC.GetStr("RES_TOK_4843"); } }
		[NotNull]
		public static string RES_TOK_4844 { get { return RC.GetStr("RES_TOK_4844"); } }
		[NotNull]
		public static string RES_TOK_4845 { get { return RC.GetStr("RES_TOK_4845"); } }
		[NotNull]
		public static string RES_TOK_4846 { get { return RC.GetStr("RES_TOK_4846"); } }
		[NotNull]
		public static string RES_TOK_4847 { get { return RC.GetStr("RES_TOK_4847"); } }
		[NotNull]
		public static string RES_TOK_4848 { get { return RC.GetStr("RES_TOK_4848"); } }
		/// <summary>
		/// RES_TOK_4849 closes the sequence. Like every property here it has only a getter, so
		/// callers cannot assign to it, and each read calls RC.GetStr again with "RES_TOK_4849".
		/// </summary>
		[NotNull]
		public static string RES_TOK_4849 { get { return RC.GetStr("RES_TOK_4849"); } }
	}
}
#pragma warning restore
