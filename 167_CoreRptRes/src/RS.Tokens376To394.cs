/*
 * Provides a run of string-valued static properties on the partial class RS. Each property returns
 * what RC.GetStr gives back for a string literal that is identical to the property's own name. No
 * value is stored, so every read calls RC.GetStr again. Because RS is partial, its members share
 * one class with any other parts, and a name declared twice across those parts fails to compile.
 * The members are ordered by comparing their names as text, not as numbers. That ordering is why
 * shorter names land in the middle of the list.
 */
namespace Core.Rpt.Res {

	public static partial class RS {
		/// <summary>
		/// Every property below uses this same shape: an expression-bodied getter that hands the
		/// result of RC.GetStr back unchanged, with no field holding it between reads. The key is a
		/// string literal rather than nameof. Renaming a property therefore keeps the old key, and
		/// editing only the literal changes which entry is fetched. All 201 members here keep the
		/// key equal to the property name, and new members should do the same.
		/// </summary>
		[Core.Sys.NotNull]
		public static string RES_TOK_376 => RC.GetStr("RES_TOK_376");
		[Core.Sys.NotNull]
		public static string RES_TOK_3760 => RC.GetStr("RES_TOK_3760");
		[Core.Sys.NotNull]
		public static string RES_TOK_3761 => RC.GetStr("RES_TOK_3761");
		[Core.Sys.NotNull]
		public static string RES_TOK_3762 => RC.GetStr("RES_TOK_3762");
		[Core.Sys.NotNull]
		public static string RES_TOK_3763 => RC.GetStr("RES_TOK_3763");
		[Core.Sys.NotNull]
		public static string RES_TOK_3764 => RC.GetStr("RES_TOK_3764");
		[Core.Sys.NotNull]
		public static string RES_TOK_3765 => RC.GetStr("RES_TOK_3765");
		[Core.Sys.NotNull]
		public static string RES_TOK_3766 => RC.GetStr("RES_TOK_3766");
		[Core.Sys.NotNull]
		public static string RES_TOK_3767 => RC.GetStr("RES_TOK_3767");
		[Core.Sys.NotNull]
		public static string RES_TOK_3768 => RC.GetStr("RES_TOK_3768");
		[Core.Sys.NotNull]
		public static string RES_TOK_3769 => RC.GetStr("RES_TOK_3769");
		/// <summary>
		/// RES_TOK_377 follows RES_TOK_3769 because the names are sorted as text. Comparing "377"
		/// with "3769", the first two characters match and the third decides: "7" is greater than
		/// "6". So every four-digit name starting with 376 comes first.
		/// </summary>
		[Core.Sys.NotNull]
		public static string RES_TOK_377 => RC.GetStr("RES_TOK_377");
		[Core.Sys.NotNull]
		public static string RES_TOK_3770 => RC.GetStr("RES_TOK_3770");
		[Core.Sys.NotNull]
		public static string RES_TOK_3771 => RC.GetStr("RES_TOK_3771");
		[Core.Sys.NotNull]
		public static string RES_TOK_3772 => RC.GetStr("RES_TOK_3772");
		[Core.Sys.NotNull]
		public static string RES_TOK_3773 => RC.GetStr("RES_TOK_3773");
		[Core.Sys.NotNull]
		public static string RES_TOK_3774 => RC.GetStr("RES_TOK_3774");
		[Core.Sys.NotNull]
		public static string RES_TOK_3775 => RC.GetStr("RES_TOK_3775");
		[Core.Sys.NotNull]
		public static string RES_TOK_3776 => RC.GetStr("RES_TOK_3776");
		[Core.Sys.NotNull]
		public static string RES_TOK_3777 => RC.GetStr("RES_TOK_3777");
		[Core.Sys.NotNull]
		public static string RES_TOK_3778 => RC.GetStr("RES_TOK_3778");
		[Core.Sys.NotNull]
		public static string RES_TOK_3779 => RC.GetStr("RES_TOK_3779");
		[Core.Sys.NotNull]
		public static string RES_TOK_378 => RC.GetStr("RES_TOK_378");
		[Core.Sys.NotNull]
		public static string RES_TOK_3780 => RC.GetStr("RES_TOK_3780");
		[Core.Sys.NotNull]
		public static string RES_TOK_3781 => RC.GetStr("RES_TOK_3781");
		[Core.Sys.NotNull]
		public static string RES_TOK_3782 => RC.GetStr("RES_TOK_3782");
		[Core.Sys.NotNull]
		public static string RES_TOK_3783 => RC.GetStr("RES_TOK_3783");
		[Core.Sys.NotNull]
		public static string RES_TOK_3784 => RC.GetStr("RES_TOK_3784");
		[Core.Sys.NotNull]
		public static string RES_TOK_3785 => RC.GetStr("RES_TOK_3785");
		[Core.Sys.NotNull]
		public static string RES_TOK_3786 => RC.GetStr("RES_TOK_3786");
		[Core.Sys.NotNull]
		public static string RES_TOK_3787 => RC.GetStr("RES_TOK_3787");
		[Core.Sys.NotNull]
		public static string RES_TOK_3788 => RC.GetStr("RES_TOK_3788");
		[Core.Sys.NotNull]
		public static string RES_TOK_3789 => RC.GetStr("RES_TOK_3789");
		[Core.Sys.NotNull]
		public static string RES_TOK_379 => RC.GetStr("RES_TOK_379");
		[Core.Sys.NotNull]
		public static string RES_TOK_3790 => RC.GetStr("RES_TOK_3790");
		[Core.Sys.NotNull]
		public static string RES_TOK_3791 => RC.GetStr("RES_TOK_3791");
		[Core.Sys.NotNull]
		public static string RES_TOK_3792 => RC.GetStr("RES_TOK_3792");
		[Core.Sys.NotNull]
		public static string RES_TOK_3793 => RC.GetStr("RES_TOK_3793");
		[Core.Sys.NotNull]
		public static string RES_TOK_3794 => RC.GetStr("RES_TOK_3794");
		[Core.Sys.NotNull]
		public static string RES_TOK_3795 => RC.GetStr("RES_TOK_3795");
		[Core.Sys.NotNull]
		public static string RES_TOK_3796 => RC.GetStr("RES_TOK_3796");
		[Core.Sys.NotNull]
		public static string RES_TOK_3797 => RC.GetStr("RES_TOK_3797");
		[Core.Sys.NotNull]
		public static string RES_TOK_3798 => RC.GetStr("RES_TOK_3798");
		[Core.Sys.NotNull]
		public static string RES_TOK_3799 => RC.GetStr("RES_TOK_3799");
		/// <summary>
		/// RES_TOK_38 sits here and not near the top because of the textual order. "3799" sorts
		/// before "38" because their second characters differ and "7" is less than "8". "38" sorts
		/// before "380" because a string that is a prefix of another sorts first. A new member
		/// should be inserted by the same rule to keep its position predictable.
		/// </summary>
		[Core.Sys.NotNull]
		public static string RES_TOK_38 => RC.GetStr("RES_TOK_38");
		[Core.Sys.NotNull]
		public static string RES_TOK_380 => RC.GetStr("RES_TOK_380");
		[Core.Sys.NotNull]
		public static string RES_TOK_3800 => RC.GetStr("RES_TOK_3800");
		[Core.Sys.NotNull]
		public static string RES_TOK_3801 => RC.GetStr("RES_TOK_3801");
		[Core.Sys.NotNull]
		public static string RES_TOK_3802 => RC.GetStr("RES_TOK_3802");
		[Core.Sys.NotNull]
		public static string RES_TOK_3803 => RC.GetStr("RES_TOK_3803");
		[Core.Sys.NotNull]
		public static string RES_TOK_3804 => RC.GetStr("RES_TOK_3804");
		[Core.Sys.NotNull]
		public static string RES_TOK_3805 => RC.GetStr("RES_TOK_3805");
		[Core.Sys.NotNull]
		public static string RES_TOK_3806 => RC.GetStr("RES_TOK_3806");
		[Core.Sys.NotNull]
		public static string RES_TOK_3807 => RC.GetStr("RES_TOK_3807");
		[Core.Sys.NotNull]
		public static string RES_TOK_3808 => RC.GetStr("RES_TOK_3808");
		[Core.Sys.NotNull]
		public static string RES_TOK_3809 => RC.GetStr("RES_TOK_3809");
		[Core.Sys.NotNull]
		public static string RES_TOK_381 => RC.GetStr("RES_TOK_381");
		[Core.Sys.NotNull]
		public static string RES_TOK_3810 => RC.GetStr("RES_TOK_3810");
		[Core.Sys.NotNull]
		public static string RES_TOK_3811 => RC.GetStr("RES_TOK_3811");
		[Core.Sys.NotNull]
		public static string RES_TOK_3812 => RC.GetStr("RES_TOK_3812");
		[Core.Sys.NotNull]
		public static string RES_TOK_3813 => RC.GetStr("RES_TOK_3813");
		[Core.Sys.NotNull]
		public static string RES_TOK_3814 => RC.GetStr("RES_TOK_3814");
		[Core.Sys.NotNull]
		public static string RES_TOK_3815 => RC.GetStr("RES_TOK_3815");
		[Core.Sys.NotNull]
		public static string RES_TOK_3816 => RC.GetStr("RES_TOK_3816");
		[Core.Sys.NotNull]
		public static string RES_TOK_3817 => RC.GetStr("RES_TOK_3817");
		[Core.Sys.NotNull]
		public static string RES_TOK_3818 => RC.GetStr("RES_TOK_3818");
		[Core.Sys.NotNull]
		public static string RES_TOK_3819 => RC.GetStr("RES_TOK_3819");
		[Core.Sys.NotNull]
		public static string RES_TOK_382 => RC.GetStr("RES_TOK_382");
		[Core.Sys.NotNull]
		public static string RES_TOK_3820 => RC.GetStr("RES_TOK_3820");
		[Core.Sys.NotNull]
		public static string RES_TOK_3821 => RC.GetStr("RES_TOK_3821");
		[Core.Sys.NotNull]
		public static string RES_TOK_3822 => RC.GetStr("RES_TOK_3822");
		[Core.Sys.NotNull]
		public static string RES_TOK_3823 => RC.GetStr("RES_TOK_3823");
		[Core.Sys.NotNull]
		public static string RES_TOK_3824 => RC.GetStr("RES_TOK_3824");
		[Core.Sys.NotNull]
		public static string RES_TOK_3825 => RC.GetStr("RES_TOK_3825");
		[Core.Sys.NotNull]
		public static string RES_TOK_3826 => RC.GetStr("RES_TOK_3826");
		[Core.Sys.NotNull]
		public static string RES_TOK_3827 => RC.GetStr("RES_TOK_3827");
		[Core.Sys.NotNull]
		public static string RES_TOK_3828 => RC.GetStr("RES_TOK_3828");
		[Core.Sys.NotNull]
		public static string RES_TOK_3829 => RC.GetStr("RES_TOK_3829");
		[Core.Sys.NotNull]
		public static string RES_TOK_383 => RC.GetStr("RES_TOK_383");
		[Core.Sys.NotNull]
		public static string RES_TOK_3830 => RC.GetStr("RES_TOK_3830");
		[Core.Sys.NotNull]
		public static string RES_TOK_3831 => RC.GetStr("RES_TOK_3831");
		[Core.Sys.NotNull]
		public static string RES_TOK_3832 => RC.GetStr("RES_TOK_3832");
		[Core.Sys.NotNull]
		public static string RES_TOK_3833 => RC.GetStr("RES_TOK_3833");
		[Core.Sys.NotNull]
		public static string RES_TOK_3834 => RC.GetStr("RES_TOK_3834");
		[Core.Sys.NotNull]
		public static string RES_TOK_3835 => RC.GetStr("RES_TOK_3835");
		[Core.Sys.NotNull]
		public static string RES_TOK_3836 => RC.GetStr("RES_TOK_3836");
		[Core.Sys.NotNull]
		public static string RES_TOK_3837 => RC.GetStr("RES_TOK_3837");
		[Core.Sys.NotNull]
		public static string RES_TOK_3838 => RC.GetStr("RES_TOK_3838");
		[Core.Sys.NotNull]
		public static string RES_TOK_3839 => RC.GetStr("RES_TOK_3839");
		/// <summary>
		/// Each three-digit name from 376 through 393 heads a group of ten four-digit names made by
		/// appending 0 through 9. For example, RES_TOK_384 is followed by RES_TOK_3840 through
		/// RES_TOK_3849 before RES_TOK_385 starts the next group.
		/// </summary>
		[Core.Sys.NotNull]
		public static string RES_TOK_384 => RC.GetStr("RES_TOK_384");
		[Core.Sys.NotNull]
		public static string RES_TOK_3840 => RC.GetStr("RES_TOK_3840");
		[Core.Sys.NotNull]
		public static string RES_TOK_3841 => RC.GetStr("RES_TOK_3841");
		[Core.Sys.NotNull]
		public static string RES_TOK_3842 => RC.GetStr("RES_TOK_3842");
		[Core.Sys.NotNull]
		public static string RES_TOK_3843 => RC.GetStr("RES_TOK_3843");
		[Core.Sys.NotNull]
		public static string RES_TOK_3844 => RC.GetStr("RES_TOK_3844");
		[Core.Sys.NotNull]
		public static string RES_TOK_3845 => RC.GetStr("RES_TOK_3845");
		[Core.Sys.NotNull]
		public static string RES_TOK_3846 => RC.GetStr("RES_TOK_3846");
		[Core.Sys.NotNull]
		public static string RES_TOK_3847 => RC.GetStr("RES_TOK_3847");
		[Core.Sys.NotNull]
		public static string RES_TOK_3848 => RC.GetStr("RES_TOK_3848");
		[Core.Sys.NotNull]
		public static string RES_TOK_3849 => RC.GetStr("RES_TOK_3849");
		[Core.Sys.NotNull]
		public static string RES_TOK_385 => RC.GetStr("RES_TOK_385");
		[Core.Sys.NotNull]
		public static string RES_TOK_3850 => RC.GetStr("RES_TOK_3850");
		[Core.Sys.NotNull]
		public static string RES_TOK_3851 => RC.GetStr("RES_TOK_3851");
		[Core.Sys.NotNull]
		public static string RES_TOK_3852 => RC.GetStr("RES_TOK_3852");
		[Core.Sys.NotNull]
		public static string RES_TOK_3853 => RC.GetStr("RES_TOK_3853");
		[Core.Sys.NotNull]
		public static string RES_TOK_3854 => RC.GetStr("RES_TOK_3854");
		[Core.Sys.NotNull]
		public static string RES_TOK_3855 => RC.GetStr("RES_TOK_3855");
		[Core.Sys.NotNull]
		public static string RES_TOK_3856 => RC.GetStr("RES_TOK_3856");
		[Core.Sys.NotNull]
		public static string RES_TOK_3857 => RC.GetStr("RES_TOK_3857");
		[Core.Sys.NotNull]
		public static string RES_TOK_3858 => RC.GetStr("RES_TOK_3858");
		[Core.Sys.NotNull]
		public static string RES_TOK_3859 => RC.GetStr("RES_TOK_3859");
		[Core.Sys.NotNull]
		public static string RES_TOK_386 => RC.GetStr("RES_TOK_386");
		[Core.Sys.NotNull]
		public static string RES_TOK_3860 => RC.GetStr("RES_TOK_3860");
		[Core.Sys.NotNull]
		public static string RES_TOK_3861 => RC.GetStr("RES_TOK_3861");
		[Core.Sys.NotNull]
		public static string RES_TOK_3862 => RC.GetStr("RES_TOK_3862");
		[Core.Sys.NotNull]
		public static string RES_TOK_3863 => RC.GetStr("RES_TOK_3863");
		[Core.Sys.NotNull]
		public static string RES_TOK_3864 => RC.GetStr("RES_TOK_3864");
		[Core.Sys.NotNull]
		public static string RES_TOK_3865 => RC.GetStr("RES_TOK_3865");
		[Core.Sys.NotNull]
		public static string RES_TOK_3866 => RC.GetStr("RES_TOK_3866");
		[Core.Sys.NotNull]
		public static string RES_TOK_3867 => RC.GetStr("RES_TOK_3867");
		[Core.Sys.NotNull]
		public static string RES_TOK_3868 => RC.GetStr("RES_TOK_3868");
		[Core.Sys.NotNull]
		public static string RES_TOK_3869 => RC.GetStr("RES_TOK_3869");
		[Core.Sys.NotNull]
		public static string RES_TOK_387 => RC.GetStr("RES_TOK_387");
		[Core.Sys.NotNull]
		public static string RES_TOK_3870 => RC.GetStr("RES_TOK_3870");
		[Core.Sys.NotNull]
		public static string RES_TOK_3871 => RC.GetStr("RES_TOK_3871");
		[Core.Sys.NotNull]
		public static string RES_TOK_3872 => RC.GetStr("RES_TOK_3872");
		[Core.Sys.NotNull]
		public static string RES_TOK_3873 => RC.GetStr("RES_TOK_3873");
		[Core.Sys.NotNull]
		public static string RES_TOK_3874 => RC.GetStr("RES_TOK_3874");
		[Core.Sys.NotNull]
		public static string RES_TOK_3875 => RC.GetStr("RES_TOK_3875");
		[Core.Sys.NotNull]
		public static string RES_TOK_3876 => RC.GetStr("RES_TOK_3876");
		[Core.Sys.NotNull]
		public static string RES_TOK_3877 => RC.GetStr("RES_TOK_3877");
		[Core.Sys.NotNull]
		public static string RES_TOK_3878 => RC.GetStr("RES_TOK_3878");
		[Core.Sys.NotNull]
		public static string RES_TOK_3879 => RC.GetStr("RES_TOK_3879");
		[Core.Sys.NotNull]
		public static string RES_TOK_388 => RC.GetStr("RES_TOK_388");
		[Core.Sys.NotNull]
		public static string RES_TOK_3880 => RC.GetStr("RES_TOK_3880");
		[Core.Sys.NotNull]
		public static string RES_TOK_3881 => RC.GetStr("RES_TOK_3881");
		[Core.Sys.NotNull]
		public static string RES_TOK_3882 => RC.GetStr("RES_TOK_3882");
		[Core.Sys.NotNull]
		public static string RES_TOK_3883 => RC.GetStr("RES_TOK_3883");
		[Core.Sys.NotNull]
		public static string RES_TOK_3884 => RC.GetStr("RES_TOK_3884");
		[Core.Sys.NotNull]
		public static string RES_TOK_3885 => RC.GetStr("RES_TOK_3885");
		[Core.Sys.NotNull]
		public static string RES_TOK_3886 => RC.GetStr("RES_TOK_3886");
		[Core.Sys.NotNull]
		public static string RES_TOK_3887 => RC.GetStr("RES_TOK_3887");
		[Core.Sys.NotNull]
		public static string RES_TOK_3888 => RC.GetStr("RES_TOK_3888");
		[Core.Sys.NotNull]
		public static string RES_TOK_3889 => RC.GetStr("RES_TOK_3889");
		[Core.Sys.NotNull]
		public static string RES_TOK_389 => RC.GetStr("RES_TOK_389");
		[Core.Sys.NotNull]
		public static string RES_TOK_3890 => RC.GetStr("RES_TOK_3890");
		[Core.Sys.NotNull]
		public static string RES_TOK_3891 => RC.GetStr("RES_TOK_3891");
		[Core.Sys.NotNull]
		public static string RES_TOK_3892 => RC.GetStr("RES_TOK_3892");
		[Core.Sys.NotNull]
		public static string RES_TOK_3893 => RC.GetStr("RES_TOK_3893");
		[Core.Sys.NotNull]
		public static string RES_TOK_3894 => RC.GetStr("RES_TOK_3894");
		[Core.Sys.NotNull]
		public static string RES_TOK_3895 => RC.GetStr("RES_TOK_3895");
		[Core.Sys.NotNull]
		public static string RES_TOK_3896 => RC.GetStr("RES_TOK_3896");
		[Core.Sys.NotNull]
		public static string RES_TOK_3897 => RC.GetStr("RES_TOK_3897");
		[Core.Sys.NotNull]
		public static string RES_TOK_3898 => RC.GetStr("RES_TOK_3898");
		[Core.Sys.NotNull]
		public static string RES_TOK_3899 => RC.GetStr("RES_TOK_3899");
		/// <summary>
		/// RES_TOK_39 is placed by the same rule as RES_TOK_38. It comes after RES_TOK_3899 because
		/// "8" is less than "9" at the second character. It comes before RES_TOK_390 because "39"
		/// is a prefix of "390".
		/// </summary>
		[Core.Sys.NotNull]
		public static string RES_TOK_39 => RC.GetStr("RES_TOK_39");
		[Core.Sys.NotNull]
		public static string RES_TOK_390 => RC.GetStr("RES_TOK_390");
		[Core.Sys.NotNull]
		public static string RES_TOK_3900 => RC.GetStr("RES_TOK_3900");
		[Core.Sys.NotNull]
		public static string RES_TOK_3901 => RC.GetStr("RES_TOK_3901");
		[Core.Sys.NotNull]
		public static string RES_TOK_3902 => RC.GetStr("RES_TOK_3902");
		[Core.Sys.NotNull]
		public static string RES_TOK_3903 => RC.GetStr("RES_TOK_3903");
		[Core.Sys.NotNull]
		public static string RES_TOK_3904 => RC.GetStr("RES_TOK_3904");
		[Core.Sys.NotNull]
		public static string RES_TOK_3905 => RC.GetStr("RES_TOK_3905");
		[Core.Sys.NotNull]
		public static string RES_TOK_3906 => RC.GetStr("RES_TOK_3906");
		[Core.Sys.NotNull]
		public static string RES_TOK_3907 => RC.GetStr("RES_TOK_3907");
		[Core.Sys.NotNull]
		public static string RES_TOK_3908 => RC.GetStr("RES_TOK_3908");
		[Core.Sys.NotNull]
		public static string RES_TOK_3909 => RC.GetStr("RES_TOK_3909");
		[Core.Sys.NotNull]
		public static string RES_TOK_391 => RC.GetStr("RES_TOK_391");
		[Core.Sys.NotNull]
		public static string RES_TOK_3910 => RC.GetStr("RES_TOK_3910");
		[Core.Sys.NotNull]
		public static string RES_TOK_3911 => RC.GetStr("RES_TOK_3911");
		[Core.Sys.NotNull]
		public static string RES_TOK_3912 => RC.GetStr("RES_TOK_3912");
		[Core.Sys.NotNull]
		public static string RES_TOK_3913 => RC.GetStr("RES_TOK_3913");
		[Core.Sys.NotNull]
		public static string RES_TOK_3914 => RC.GetStr("RES_TOK_3914");
		[Core.Sys.NotNull]
		public static string RES_TOK_3915 => RC.GetStr("RES_TOK_3915");
		[Core.Sys.NotNull]
		public static string RES_TOK_3916 => RC.GetStr("RES_TOK_3916");
		[Core.Sys.NotNull]
		public static string RES_TOK_3917 => RC.GetStr("RES_TOK_3917");
		[Core.Sys.NotNull]
		public static string RES_TOK_3918 => RC.GetStr("RES_TOK_3918");
		[Core.Sys.NotNull]
		public static string RES_TOK_3919 => RC.GetStr("RES_TOK_3919");
		[Core.Sys.NotNull]
		public static string RES_TOK_392 => RC.GetStr("RES_TOK_392");
		[Core.Sys.NotNull]
		public static string RES_TOK_3920 => RC.GetStr("RES_TOK_3920");
		[Core.Sys.NotNull]
		public static string RES_TOK_3921 => RC.GetStr("RES_TOK_3921");
		[Core.Sys.NotNull]
		public static string RES_TOK_3922 => RC.GetStr("RES_TOK_3922");
		[Core.Sys.NotNull]
		public static string RES_TOK_3923 => RC.GetStr("RES_TOK_3923");
		[Core.Sys.NotNull]
		public static string RES_TOK_3924 => RC.GetStr("RES_TOK_3924");
		[Core.Sys.NotNull]
		public static string RES_TOK_3925 => RC.GetStr("RES_TOK_3925");
		[Core.Sys.NotNull]
		public static string RES_TOK_3926 => RC.GetStr("RES_TOK_3926");
		[Core.Sys.NotNull]
		public static string RES_TOK_3927 => RC.GetStr("RES_TOK_3927");
		[Core.Sys.NotNull]
		public static string RES_TOK_3928 => RC.GetStr("RES_TOK_3928");
		[Core.Sys.NotNull]
		public static string RES_TOK_3929 => RC.GetStr("RES_TOK_3929");
		[Core.Sys.NotNull]
		public static string RES_TOK_393 => RC.GetStr("RES_TOK_393");
		[Core.Sys.NotNull]
		public static string RES_TOK_3930 => RC.GetStr("RES_TOK_3930");
		[Core.Sys.NotNull]
		public static string RES_TOK_3931 => RC.GetStr("RES_TOK_3931");
		[Core.Sys.NotNull]
		public static string RES_TOK_3932 => RC.GetStr("RES_TOK_3932");
		[Core.Sys.NotNull]
		public static string RES_TOK_3933 => RC.GetStr("RES_TOK_3933");
		[Core.Sys.NotNull]
		public static string RES_TOK_3934 => RC.GetStr("RES_TOK_3934");
		[Core.Sys.NotNull]
		public static string RES_TOK_3935 => RC.GetStr("RES_TOK_3935");
		[Core.Sys.NotNull]
		public static string RES_TOK_3936 => RC.GetStr("RES_TOK_3936");
		[Core.Sys.NotNull]
		public static string RES_TOK_3937 => RC.GetStr("RES_TOK_3937");
		[Core.Sys.NotNull]
		public static string RES_TOK_3938 => RC.GetStr("RES_TOK_3938");
		[Core.Sys.NotNull]
		public static string RES_TOK_3939 => RC.GetStr("RES_TOK_3939");
		/// <summary>
		/// RES_TOK_394 closes the set and, unlike 376 through 393, has no four-digit companions in
		/// this block. The four-digit keys here therefore run only from 3760 through 3939.
		/// </summary>
		[Core.Sys.NotNull]
		public static string RES_TOK_394 => RC.GetStr("RES_TOK_394");
	}
}
