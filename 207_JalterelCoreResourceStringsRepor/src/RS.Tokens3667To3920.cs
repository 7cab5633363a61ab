/*
 * Exposes a run of read-only static string properties. Each one forwards to RC.GetStr with a key
 * literal identical to its own name and returns whatever that call gives back. No state is kept
 * here: there are no fields, so every property read makes a fresh RC.GetStr call and nothing is
 * cached between reads. The class is partial, so these members join the other declarations of RS
 * in this namespace into one type. Callers reach them as RS.RES_TOK_n without creating an
 * instance, and no call order is required. Members are sorted by comparing their names as text,
 * not by numeric value, so short keys such as RES_TOK_37 and RES_TOK_367 sit among the four-digit
 * ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
 using System;
 
 
 public static partial class RS {
        /// <summary>
        /// The string literal is the only link between this property and the key it requests. The
        /// compiler checks the property name but not the text inside the quotes, so renaming one
        /// without the other makes the property ask for a different key while every caller still
        /// builds. The getter has no branch, so whatever RC.GetStr yields, including an empty or
        /// null result, goes straight back to the caller unchanged.
        /// </summary>
        public static String RES_TOK_3667 {
            get {
                // The getter has no body beyond this call and declares no setter. Assigning to
                // RS.RES_TOK_3667 is therefore a compile error, and reading it twice makes two
                // separate RC.GetStr calls.
                return RC.GetStr("RES_TOK_3667");
            }
        }
        
        public static String RES_TOK_3668 {
            get {
                return RC.GetStr("RES_TOK_3668");
            }
        }
        
        public static String RES_TOK_3669 {
            get {
                return RC.GetStr("RES_TOK_3669");
            }
        }
        
        /// <summary>
        /// RES_TOK_367 sits here by text order, not by number. Comparing "RES_TOK_3669" with
        /// "RES_TOK_367", the common prefix is "RES_TOK_36" and then '6' comes before '7', so 3669
        /// sorts first. Comparing "RES_TOK_367" with "RES_TOK_3670", the shorter string is a prefix
        /// of the longer, so 367 comes before 3670. Member order has no effect on behaviour in C#;
        /// it only keeps lookup by eye predictable.
        /// </summary>
        public static String RES_TOK_367 {
            get {
                return RC.GetStr("RES_TOK_367");
            }
        }
        
        /// <summary>
        /// Follows RES_TOK_367 because that shorter name is a prefix of this one. From here the run
        /// continues with four-digit keys up to RES_TOK_3679.
        /// </summary>
        public static String RES_TOK_3670 {
            get {
                return RC.GetStr("RES_TOK_3670");
            }
        }
        
        public static String RES_TOK_3671 {
            get {
                return RC.GetStr("RES_TOK_3671");
            }
        }
        
        public static String RES_TOK_3672 {
            get {
                return RC.GetStr("RES_TOK_3672");
            }
        }
        
        public static String RES_TOK_3673 {
            get {
                return RC.GetStr("RES_TOK_3673");
            }
        }
        
        public static String RES_TOK_3674 {
            get {
                return RC.GetStr("RES_TOK_3674");
            }
        }
        
        public static String RES_TOK_3675 {
            get {
                return RC.GetStr("RES_TOK_3675");
            }
        }
        
        public static String RES_TOK_3676 {
            get {
                return RC.GetStr("RES_TOK_3676");
            }
        }
        
        public static String RES_TOK_3677 {
            get {
                return RC.GetStr("RES_TOK_3677");
            }
        }
        
        public static String RES_TOK_3678 {
            get {
                return RC.GetStr("RES_TOK_3678");
            }
        }
        
        public static String RES_TOK_3679 {
            get {
                return RC.GetStr("RES_TOK_3679");
            }
        }
        
        /// <summary>
        /// The same text ordering puts each three-digit key directly after the last four-digit key
        /// sharing its first three digits. Here "RES_TOK_3679" sorts before "RES_TOK_368" because
        /// '7' comes before '8' after the shared "RES_TOK_36".
        /// </summary>
        public static String RES_TOK_368 {
            get {
                return RC.GetStr("RES_TOK_368");
            }
        }
        
        public static String RES_TOK_3680 {
            get {
                return RC.GetStr("RES_TOK_3680");
            }
        }
        
        public static String RES_TOK_3681 {
            get {
                return RC.GetStr("RES_TOK_3681");
            }
        }
        
        public static String RES_TOK_3682 {
            get {
                return RC.GetStr("RES_TOK_3682");
            }
        }
        
        public static String RES_TOK_3683 {
            get {
                return RC.GetStr("RES_TOK_3683");
            }
        }
        
        public static String RES_TOK_3684 {
            get {
                return RC.GetStr("RES_TOK_3684");
            }
        }
        
        public static String RES_TOK_3685 {
            get {
                return RC.GetStr("RES_TOK_3685");
            }
        }
        
        public static String RES_TOK_3686 {
            get {
                return RC.GetStr("RES_TOK_3686");
            }
        }
        
        public static String RES_TOK_3687 {
            get {
                return RC.GetStr("RES_TOK_3687");
            }
        }
        
        public static String RES_TOK_3688 {
            get {
                return RC.GetStr("RES_TOK_3688");
            }
        }
        
        public static String RES_TOK_3689 {
            get {
                return RC.GetStr("RES_TOK_3689");
            }
        }
        
        /// <summary>
        /// Placed between RES_TOK_3689 and RES_TOK_3690 by the same rule. The key literal matches
        /// the property name exactly, as everywhere in this class.
        /// </summary>
        public static String RES_TOK_369 {
            get {
                return RC.GetStr("RES_TOK_369");
            }
        }
        
        public static String RES_TOK_3690 {
            get {
                return RC.GetStr("RES_TOK_3690");
            }
        }
        
        public static String RES_TOK_3691 {
            get {
                return RC.GetStr("RES_TOK_3691");
            }
        }
        
        public static String RES_TOK_3692 {
            get {
                return RC.GetStr("RES_TOK_3692");
            }
        }
        
        public static String RES_TOK_3693 {
            get {
                return RC.GetStr("RES_TOK_3693");
            }
        }
        
        public static String RES_TOK_3694 {
            get {
                return RC.GetStr("RES_TOK_3694");
            }
        }
        
        public static String RES_TOK_3695 {
            get {
                return RC.GetStr("RES_TOK_3695");
            }
        }
        
        public static String RES_TOK_3696 {
            get {
                return RC.GetStr("RES_TOK_3696");
            }
        }
        
        public static String RES_TOK_3697 {
            get {
                return RC.GetStr("RES_TOK_3697");
            }
        }
        
        public static String RES_TOK_3698 {
            get {
                return RC.GetStr("RES_TOK_3698");
            }
        }
        
        public static String RES_TOK_3699 {
            get {
                return RC.GetStr("RES_TOK_3699");
            }
        }
        
        /// <summary>
        /// Two-digit keys land inside the four-digit run too. "RES_TOK_3699" and "RES_TOK_37" share
        /// "RES_TOK_3", then '6' comes before '7', so 3699 comes first. "RES_TOK_37" then precedes
        /// "RES_TOK_370" because it is a prefix of it. The property is otherwise identical to its
        /// neighbours: one RC.GetStr call with its own name as the key.
        /// </summary>
        public static String RES_TOK_37 {
            get {
                return RC.GetStr("RES_TOK_37");
            }
        }
        
        /// <summary>
        /// RES_TOK_370 follows RES_TOK_37 as its extension. It also comes before RES_TOK_3700,
        /// since "RES_TOK_370" is in turn a prefix of "RES_TOK_3700".
        /// </summary>
        public static String RES_TOK_370 {
            get {
                return RC.GetStr("RES_TOK_370");
            }
        }
        
        /// <summary>
        /// Starts the 3700 block, which runs to RES_TOK_3799 with the three-digit keys RES_TOK_371
        /// through RES_TOK_379 placed after each RES_TOK_37x9.
        /// </summary>
        public static String RES_TOK_3700 {
            get {
                return RC.GetStr("RES_TOK_3700");
            }
        }
        
        public static String RES_TOK_3701 {
            get {
                return RC.GetStr("RES_TOK_3701");
            }
        }
        
        public static String RES_TOK_3702 {
            get {
                return RC.GetStr("RES_TOK_3702");
            }
        }
        
        public static String RES_TOK_3703 {
            get {
                return RC.GetStr("RES_TOK_3703");
            }
        }
        
        public static String RES_TOK_3704 {
            get {
                return RC.GetStr("RES_TOK_3704");
            }
        }
        
        public static String RES_TOK_3705 {
            get {
                return RC.GetStr("RES_TOK_3705");
            }
        }
        
        public static String RES_TOK_3706 {
            get {
                return RC.GetStr("RES_TOK_3706");
            }
        }
        
        public static String RES_TOK_3707 {
            get {
                return RC.GetStr("RES_TOK_3707");
            }
        }
        
        public static String RES_TOK_3708 {
            get {
                return RC.GetStr("RES_TOK_3708");
            }
        }
        
        public static String RES_TOK_3709 {
            get {
                return RC.GetStr("RES_TOK_3709");
            }
        }
        
        /// <summary>
        /// RES_TOK_371 comes after RES_TOK_3709 and before RES_TOK_3710, by the same prefix
        /// comparison used for RES_TOK_367.
        /// </summary>
        public static String RES_TOK_371 {
            get {
                return RC.GetStr("RES_TOK_371");
            }
        }
        
        public static String RES_TOK_3710 {
            get {
                return RC.GetStr("RES_TOK_3710");
            }
        }
        
        public static String RES_TOK_3711 {
            get {
                return RC.GetStr("RES_TOK_3711");
            }
        }
        
        public static String RES_TOK_3712 {
            get {
                return RC.GetStr("RES_TOK_3712");
            }
        }
        
        public static String RES_TOK_3713 {
            get {
                return RC.GetStr("RES_TOK_3713");
            }
        }
        
        public static String RES_TOK_3714 {
            get {
                return RC.GetStr("RES_TOK_3714");
            }
        }
        
        public static String RES_TOK_3715 {
            get {
                return RC.GetStr("RES_TOK_3715");
            }
        }
        
        public static String RES_TOK_3716 {
            get {
                return RC.GetStr("RES_TOK_3716");
            }
        }
        
        public static String RES_TOK_3717 {
            get {
                return RC.GetStr("RES_TOK_3717");
            }
        }
        
        public static String RES_TOK_3718 {
            get {
                return RC.GetStr("RES_TOK_3718");
            }
        }
        
        public static String RES_TOK_3719 {
            get {
                return RC.GetStr("RES_TOK_3719");
            }
        }
        
        public static String RES_TOK_372 {
            get {
                return RC.GetStr("RES_TOK_372");
            }
        }
        
        public static String RES_TOK_3720 {
            get {
                return RC.GetStr("RES_TOK_3720");
            }
        }
        
        public static String RES_TOK_3721 {
            get {
                return RC.GetStr("RES_TOK_3721");
            }
        }
        
        public static String RES_TOK_3722 {
            get {
                return RC.GetStr("RES_TOK_3722");
            }
        }
        
        public static String RES_TOK_3723 {
            get {
                return RC.GetStr("RES_TOK_3723");
            }
        }
        
        public static String RES_TOK_3724 {
            get {
                return RC.GetStr("RES_TOK_3724");
            }
        }
        
        public static String RES_TOK_3725 {
            get {
                return RC.GetStr("RES_TOK_3725");
            }
        }
        
        public static String RES_TOK_3726 {
            get {
                return RC.GetStr("RES_TOK_3726");
            }
        }
        
        public static String RES_TOK_3727 {
            get {
                return RC.GetStr("RES_TOK_3727");
            }
        }
        
        public static String RES_TOK_3728 {
            get {
                return RC.GetStr("RES_TOK_3728");
            }
        }
        
        public static String RES_TOK_3729 {
            get {
                return RC.GetStr("RES_TOK_3729");
            }
        }
        
        public static String RES_TOK_373 {
            get {
                return RC.GetStr("RES_TOK_373");
            }
        }
        
        public static String RES_TOK_3730 {
            get {
                return RC.GetStr("RES_TOK_3730");
            }
        }
        
        public static String RES_TOK_3731 {
            get {
                return RC.GetStr("RES_TOK_3731");
            }
        }
        
        public static String RES_TOK_3732 {
            get {
                return RC.GetStr("RES_TOK_3732");
            }
        }
        
        public static String RES_TOK_3733 {
            get {
                return RC.GetStr("RES_TOK_3733");
            }
        }
        
        public static String RES_TOK_3734 {
            get {
                return RC.GetStr("RES_TOK_3734");
            }
        }
        
        public static String RES_TOK_3735 {
            get {
                return RC.GetStr("RES_TOK_3735");
            }
        }
        
        public static String RES_TOK_3736 {
            get {
                return RC.GetStr("RES_TOK_3736");
            }
        }
        
        public static String RES_TOK_3737 {
            get {
                return RC.GetStr("RES_TOK_3737");
            }
        }
        
        public static String RES_TOK_3738 {
            get {
                return RC.GetStr("RES_TOK_3738");
            }
        }
        
        public static String RES_TOK_3739 {
            get {
                return RC.GetStr("RES_TOK_3739");
            }
        }
        
        public static String RES_TOK_374 {
            get {
                return RC.GetStr("RES_TOK_374");
            }
        }
        
        /// <summary>
        /// Property getters run only when read, so none of these RC.GetStr calls happens when RS is
        /// first touched or when a different property is read. A key problem behind this property
        /// shows up only at the first read of RES_TOK_3740 itself.
        /// </summary>
        public static String RES_TOK_3740 {
            get {
                return RC.GetStr("RES_TOK_3740");
            }
        }
        
        public static String RES_TOK_3741 {
            get {
                return RC.GetStr("RES_TOK_3741");
            }
        }
        
        public static String RES_TOK_3742 {
            get {
                return RC.GetStr("RES_TOK_3742");
            }
        }
        
        public static String RES_TOK_3743 {
            get {
                return RC.GetStr("RES_TOK_3743");
            }
        }
        
        public static String RES_TOK_3744 {
            get {
                return RC.GetStr("RES_TOK_3744");
            }
        }
        
        public static String RES_TOK_3745 {
            get {
                return RC.GetStr("RES_TOK_3745");
            }
        }
        
        public static String RES_TOK_3746 {
            get {
                return RC.GetStr("RES_TOK_3746");
            }
        }
        
        public static String RES_TOK_3747 {
            get {
                return RC.GetStr("RES_TOK_3747");
            }
        }
        
        public static String RES_TOK_3748 {
            get {
                return RC.GetStr("RES_TOK_3748");
            }
        }
        
        public static String RES_TOK_3749 {
            get {
                return RC.GetStr("RES_TOK_3749");
            }
        }
        
        public static String RES_TOK_375 {
            get {
                return RC.GetStr("RES_TOK_375");
            }
        }
        
        public static String RES_TOK_3750 {
            get {
                return RC.GetStr("RES_TOK_3750");
            }
        }
        
        public static String RES_TOK_3751 {
            get {
                return RC.GetStr("RES_TOK_3751");
            }
        }
        
        public static String RES_TOK_3752 {
            get {
                return RC.GetStr("RES_TOK_3752");
            }
        }
        
        public static String RES_TOK_3753 {
            get {
                return RC.GetStr("RES_TOK_3753");
            }
        }
        
        public static String RES_TOK_3754 {
            get {
                return RC.GetStr("RES_TOK_3754");
            }
        }
        
        public static String RES_TOK_3755 {
            get {
                return RC.GetStr("RES_TOK_3755");
            }
        }
        
        /// <summary>
        /// String here is System.String, available unqualified through the using System directive
        /// inside the namespace. The return type is the same for every member, so callers can treat
        /// any of them as a plain string.
        /// </summary>
        public static String RES_TOK_3756 {
            get {
                return RC.GetStr("RES_TOK_3756");
            }
        }
        
        public static String RES_TOK_3757 {
            get {
                return RC.GetStr("RES_TOK_3757");
            }
        }
        
        public static String RES_TOK_3758 {
            get {
                return RC.GetStr("RES_TOK_3758");
            }
        }
        
        public static String RES_TOK_3759 {
            get {
                return RC.GetStr("RES_TOK_3759");
            }
        }
        
        public static String RES_TOK_376 {
            get {
                return RC.GetStr("RES_TOK_376");
            }
        }
        
        public static String RES_TOK_3760 {
            get {
                return RC.GetStr("RES_TOK_3760");
            }
        }
        
        public static String RES_TOK_3761 {
            get {
                return RC.GetStr("RES_TOK_3761");
            }
        }
        
        public static String RES_TOK_3762 {
            get {
                return RC.GetStr("RES_TOK_3762");
            }
        }
        
        public static String RES_TOK_3763 {
            get {
                return RC.GetStr("RES_TOK_3763");
            }
        }
        
        public static String RES_TOK_3764 {
            get {
                return RC.GetStr("RES_TOK_3764");
            }
        }
        
        public static String RES_TOK_3765 {
            get {
                return RC.GetStr("RES_TOK_3765");
            }
        }
        
        public static String RES_TOK_3766 {
            get {
                return RC.GetStr("RES_TOK_3766");
            }
        }
        
        public static String RES_TOK_3767 {
            get {
                return RC.GetStr("RES_TOK_3767");
            }
        }
        
        public static String RES_TOK_3768 {
            get {
                return RC.GetStr("RES_TOK_3768");
            }
        }
        
        public static String RES_TOK_3769 {
            get {
                return RC.GetStr("RES_TOK_3769");
            }
        }
        
        public static String RES_TOK_377 {
            get {
                return RC.GetStr("RES_TOK_377");
            }
        }
        
        public static String RES_TOK_3770 {
            get {
                return RC.GetStr("RES_TOK_3770");
            }
        }
        
        public static String RES_TOK_3771 {
            get {
                return RC.GetStr("RES_TOK_3771");
            }
        }
        
        public static String RES_TOK_3772 {
            get {
                return RC.GetStr("RES_TOK_3772");
            }
        }
        
        public static String RES_TOK_3773 {
            get {
                return RC.GetStr("RES_TOK_3773");
            }
        }
        
        public static String RES_TOK_3774 {
            get {
                return RC.GetStr("RES_TOK_3774");
            }
        }
        
        public static String RES_TOK_3775 {
            get {
                return RC.GetStr("RES_TOK_3775");
            }
        }
        
        public static String RES_TOK_3776 {
            get {
                return RC.GetStr("RES_TOK_3776");
            }
        }
        
        public static String RES_TOK_3777 {
            get {
                return RC.GetStr("RES_TOK_3777");
            }
        }
        
        public static String RES_TOK_3778 {
            get {
                return RC.GetStr("RES_TOK_3778");
            }
        }
        
        public static String RES_TOK_3779 {
            get {
                return RC.GetStr("RES_TOK_3779");
            }
        }
        
        /// <summary>
        /// RES_TOK_378 follows RES_TOK_3779 because '7' comes before '8' after "RES_TOK_37".
        /// </summary>
        public static String RES_TOK_378 {
            get {
                return RC.GetStr("RES_TOK_378");
            }
        }
        
        public static String RES_TOK_3780 {
            get {
                return RC.GetStr("RES_TOK_3780");
            }
        }
        
        public static String RES_TOK_3781 {
            get {
                return RC.GetStr("RES_TOK_3781");
            }
        }
        
        public static String RES_TOK_3782 {
            get {
                return RC.GetStr("RES_TOK_3782");
            }
        }
        
        public static String RES_TOK_3783 {
            get {
                return RC.GetStr("RES_TOK_3783");
            }
        }
        
        public static String RES_TOK_3784 {
            get {
                return RC.GetStr("RES_TOK_3784");
            }
        }
        
        public static String RES_TOK_3785 {
            get {
                return RC.GetStr("RES_TOK_3785");
            }
        }
        
        public static String RES_TOK_3786 {
            get {
                return RC.GetStr("RES_TOK_3786");
            }
        }
        
        public static String RES_TOK_3787 {
            get {
                return RC.GetStr("RES_TOK_3787");
            }
        }
        
        public static String RES_TOK_3788 {
            get {
                return RC.GetStr("RES_TOK_3788");
            }
        }
        
        public static String RES_TOK_3789 {
            get {
                return RC.GetStr("RES_TOK_3789");
            }
        }
        
        public static String RES_TOK_379 {
            get {
                return RC.GetStr("RES_TOK_379");
            }
        }
        
        public static String RES_TOK_3790 {
            get {
                return RC.GetStr("RES_TOK_3790");
            }
        }
        
        public static String RES_TOK_3791 {
            get {
                return RC.GetStr("RES_TOK_3791");
            }
        }
        
        public static String RES_TOK_3792 {
            get {
                return RC.GetStr("RES_TOK_3792");
            }
        }
        
        public static String RES_TOK_3793 {
            get {
                return RC.GetStr("RES_TOK_3793");
            }
        }
        
        public static String RES_TOK_3794 {
            get {
                return RC.GetStr("RES_TOK_3794");
            }
        }
        
        public static String RES_TOK_3795 {
            get {
                return RC.GetStr("RES_TOK_3795");
            }
        }
        
        public static String RES_TOK_3796 {
            get {
                return RC.GetStr("RES_TOK_3796");
            }
        }
        
        public static String RES_TOK_3797 {
            get {
                return RC.GetStr("RES_TOK_3797");
            }
        }
        
        public static String RES_TOK_3798 {
            get {
                return RC.GetStr("RES_TOK_3798");
            }
        }
        
        public static String RES_TOK_3799 {
            get {
                return RC.GetStr("RES_TOK_3799");
            }
        }
        
        /// <summary>
        /// RES_TOK_38 follows RES_TOK_3799: after the shared "RES_TOK_3", '7' comes before '8'. It
        /// comes before RES_TOK_380 because it is a prefix of that name. A new two-digit key would
        /// be placed by the same comparison.
        /// </summary>
        public static String RES_TOK_38 {
            get {
                return RC.GetStr("RES_TOK_38");
            }
        }
        
        /// <summary>
        /// RES_TOK_380 sits between RES_TOK_38 and RES_TOK_3800, each name being a prefix of the
        /// next.
        /// </summary>
        public static String RES_TOK_380 {
            get {
                return RC.GetStr("RES_TOK_380");
            }
        }
        
        /// <summary>
        /// Starts the 3800 block. It follows the same layout as the 3700 block, with RES_TOK_381 to
        /// RES_TOK_389 placed after each RES_TOK_38x9.
        /// </summary>
        public static String RES_TOK_3800 {
            get {
                return RC.GetStr("RES_TOK_3800");
            }
        }
        
        public static String RES_TOK_3801 {
            get {
                return RC.GetStr("RES_TOK_3801");
            }
        }
        
        public static String RES_TOK_3802 {
            get {
                return RC.GetStr("RES_TOK_3802");
            }
        }
        
        public static String RES_TOK_3803 {
            get {
                return RC.GetStr("RES_TOK_3803");
            }
        }
        
        public static String RES_TOK_3804 {
            get {
                return RC.GetStr("RES_TOK_3804");
            }
        }
        
        public static String RES_TOK_3805 {
            get {
                return RC.GetStr("RES_TOK_3805");
            }
        }
        
        public static String RES_TOK_3806 {
            get {
                return RC.GetStr("RES_TOK_3806");
            }
        }
        
        public static String RES_TOK_3807 {
            get {
                return RC.GetStr("RES_TOK_3807");
            }
        }
        
        public static String RES_TOK_3808 {
            get {
                return RC.GetStr("RES_TOK_3808");
            }
        }
        
        public static String RES_TOK_3809 {
            get {
                return RC.GetStr("RES_TOK_3809");
            }
        }
        
        public static String RES_TOK_381 {
            get {
                return RC.GetStr("RES_TOK_381");
            }
        }
        
        public static String RES_TOK_3810 {
            get {
                return RC.GetStr("RES_TOK_3810");
            }
        }
        
        public static String RES_TOK_3811 {
            get {
                return RC.GetStr("RES_TOK_3811");
            }
        }
        
        public static String RES_TOK_3812 {
            get {
                return RC.GetStr("RES_TOK_3812");
            }
        }
        
        public static String RES_TOK_3813 {
            get {
                return RC.GetStr("RES_TOK_3813");
            }
        }
        
        public static String RES_TOK_3814 {
            get {
                return RC.GetStr("RES_TOK_3814");
            }
        }
        
        public static String RES_TOK_3815 {
            get {
                return RC.GetStr("RES_TOK_3815");
            }
        }
        
        public static String RES_TOK_3816 {
            get {
                return RC.GetStr("RES_TOK_3816");
            }
        }
        
        public static String RES_TOK_3817 {
            get {
                return RC.GetStr("RES_TOK_3817");
            }
        }
        
        public static String RES_TOK_3818 {
            get {
                return RC.GetStr("RES_TOK_3818");
            }
        }
        
        public static String RES_TOK_3819 {
            get {
                return RC.GetStr("RES_TOK_3819");
            }
        }
        
        /// <summary>
        /// RES_TOK_382 is placed after RES_TOK_3819 and before RES_TOK_3820. Its getter passes
        /// "RES_TOK_382" to RC.GetStr. That is a different key from "RES_TOK_3820" even though the
        /// text is a prefix, so the two properties request separate entries.
        /// </summary>
        public static String RES_TOK_382 {
            get {
                return RC.GetStr("RES_TOK_382");
            }
        }
        
        public static String RES_TOK_3820 {
            get {
                return RC.GetStr("RES_TOK_3820");
            }
        }
        
        public static String RES_TOK_3821 {
            get {
                return RC.GetStr("RES_TOK_3821");
            }
        }
        
        public static String RES_TOK_3822 {
            get {
                return RC.GetStr("RES_TOK_3822");
            }
        }
        
        public static String RES_TOK_3823 {
            get {
                return RC.GetStr("RES_TOK_3823");
            }
        }
        
        public static String RES_TOK_3824 {
            get {
                return RC.GetStr("RES_TOK_3824");
            }
        }
        
        public static String RES_TOK_3825 {
            get {
                return RC.GetStr("RES_TOK_3825");
            }
        }
        
        public static String RES_TOK_3826 {
            get {
                return RC.GetStr("RES_TOK_3826");
            }
        }
        
        public static String RES_TOK_3827 {
            get {
                return RC.GetStr("RES_TOK_3827");
            }
        }
        
        public static String RES_TOK_3828 {
            get {
                return RC.GetStr("RES_TOK_3828");
            }
        }
        
        public static String RES_TOK_3829 {
            get {
                return RC.GetStr("RES_TOK_3829");
            }
        }
        
        public static String RES_TOK_383 {
            get {
                return RC.GetStr("RES_TOK_383");
            }
        }
        
        public static String RES_TOK_3830 {
            get {
                return RC.GetStr("RES_TOK_3830");
            }
        }
        
        public static String RES_TOK_3831 {
            get {
                return RC.GetStr("RES_TOK_3831");
            }
        }
        
        public static String RES_TOK_3832 {
            get {
                return RC.GetStr("RES_TOK_3832");
            }
        }
        
        public static String RES_TOK_3833 {
            get {
                return RC.GetStr("RES_TOK_3833");
            }
        }
        
        public static String RES_TOK_3834 {
            get {
                return RC.GetStr("RES_TOK_3834");
            }
        }
        
        public static String RES_TOK_3835 {
            get {
                return RC.GetStr("RES_TOK_3835");
            }
        }
        
        public static String RES_TOK_3836 {
            get {
                return RC.GetStr("RES_TOK_3836");
            }
        }
        
        public static String RES_TOK_3837 {
            get {
                return RC.GetStr("RES_TOK_3837");
            }
        }
        
        public static String RES_TOK_3838 {
            get {
                return RC.GetStr("RES_TOK_3838");
            }
        }
        
        public static String RES_TOK_3839 {
            get {
                return RC.GetStr("RES_TOK_3839");
            }
        }
        
        public static String RES_TOK_384 {
            get {
                return RC.GetStr("RES_TOK_384");
            }
        }
        
        public static String RES_TOK_3840 {
            get {
                return RC.GetStr("RES_TOK_3840");
            }
        }
        
        public static String RES_TOK_3841 {
            get {
                return RC.GetStr("RES_TOK_3841");
            }
        }
        
        public static String RES_TOK_3842 {
            get {
                return RC.GetStr("RES_TOK_3842");
            }
        }
        
        public static String RES_TOK_3843 {
            get {
                return RC.GetStr("RES_TOK_3843");
            }
        }
        
        public static String RES_TOK_3844 {
            get {
                return RC.GetStr("RES_TOK_3844");
            }
        }
        
        public static String RES_TOK_3845 {
            get {
                return RC.GetStr("RES_TOK_3845");
            }
        }
        
        public static String RES_TOK_3846 {
            get {
                return RC.GetStr("RES_TOK_3846");
            }
        }
        
        public static String RES_TOK_3847 {
            get {
                return RC.GetStr("RES_TOK_3847");
            }
        }
        
        public static String RES_TOK_3848 {
            get {
                return RC.GetStr("RES_TOK_3848");
            }
        }
        
        public static String RES_TOK_3849 {
            get {
                return RC.GetStr("RES_TOK_3849");
            }
        }
        
        public static String RES_TOK_385 {
            get {
                return RC.GetStr("RES_TOK_385");
            }
        }
        
        public static String RES_TOK_3850 {
            get {
                return RC.GetStr("RES_TOK_3850");
            }
        }
        
        public static String RES_TOK_3851 {
            get {
                return RC.GetStr("RES_TOK_3851");
            }
        }
        
        public static String RES_TOK_3852 {
            get {
                return RC.GetStr("RES_TOK_3852");
            }
        }
        
        public static String RES_TOK_3853 {
            get {
                return RC.GetStr("RES_TOK_3853");
            }
        }
        
        public static String RES_TOK_3854 {
            get {
                return RC.GetStr("RES_TOK_3854");
            }
        }
        
        public static String RES_TOK_3855 {
            get {
                return RC.GetStr("RES_TOK_3855");
            }
        }
        
        public static String RES_TOK_3856 {
            get {
                return RC.GetStr("RES_TOK_3856");
            }
        }
        
        public static String RES_TOK_3857 {
            get {
                return RC.GetStr("RES_TOK_3857");
            }
        }
        
        public static String RES_TOK_3858 {
            get {
                return RC.GetStr("RES_TOK_3858");
            }
        }
        
        public static String RES_TOK_3859 {
            get {
                return RC.GetStr("RES_TOK_3859");
            }
        }
        
        public static String RES_TOK_386 {
            get {
                return RC.GetStr("RES_TOK_386");
            }
        }
        
        public static String RES_TOK_3860 {
            get {
                // No argument or culture is passed here; the key string is the only input to
                // RC.GetStr. Any variation in the returned text therefore depends on RC.GetStr,
                // not on anything this property supplies.
                return RC.GetStr("RES_TOK_3860");
            }
        }
        
        public static String RES_TOK_3861 {
            get {
                return RC.GetStr("RES_TOK_3861");
            }
        }
        
        public static String RES_TOK_3862 {
            get {
                return RC.GetStr("RES_TOK_3862");
            }
        }
        
        public static String RES_TOK_3863 {
            get {
                return RC.GetStr("RES_TOK_3863");
            }
        }
        
        public static String RES_TOK_3864 {
            get {
                return RC.GetStr("RES_TOK_3864");
            }
        }
        
        public static String RES_TOK_3865 {
            get {
                return RC.GetStr("RES_TOK_3865");
            }
        }
        
        public static String RES_TOK_3866 {
            get {
                return RC.GetStr("RES_TOK_3866");
            }
        }
        
        public static String RES_TOK_3867 {
            get {
                return RC.GetStr("RES_TOK_3867");
            }
        }
        
        public static String RES_TOK_3868 {
            get {
                return RC.GetStr("RES_TOK_3868");
            }
        }
        
        public static String RES_TOK_3869 {
            get {
                return RC.GetStr("RES_TOK_3869");
            }
        }
        
        public static String RES_TOK_387 {
            get {
                return RC.GetStr("RES_TOK_387");
            }
        }
        
        public static String RES_TOK_3870 {
            get {
                return RC.GetStr("RES_TOK_3870");
            }
        }
        
        public static String RES_TOK_3871 {
            get {
                return RC.GetStr("RES_TOK_3871");
            }
        }
        
        public static String RES_TOK_3872 {
            get {
                return RC.GetStr("RES_TOK_3872");
            }
        }
        
        public static String RES_TOK_3873 {
            get {
                return RC.GetStr("RES_TOK_3873");
            }
        }
        
        public static String RES_TOK_3874 {
            get {
                return RC.GetStr("RES_TOK_3874");
            }
        }
        
        public static String RES_TOK_3875 {
            get {
                return RC.GetStr("RES_TOK_3875");
            }
        }
        
        public static String RES_TOK_3876 {
            get {
                return RC.GetStr("RES_TOK_3876");
            }
        }
        
        public static String RES_TOK_3877 {
            get {
                return RC.GetStr("RES_TOK_3877");
            }
        }
        
        public static String RES_TOK_3878 {
            get {
                return RC.GetStr("RES_TOK_3878");
            }
        }
        
        public static String RES_TOK_3879 {
            get {
                return RC.GetStr("RES_TOK_3879");
            }
        }
        
        public static String RES_TOK_388 {
            get {
                return RC.GetStr("RES_TOK_388");
            }
        }
        
        public static String RES_TOK_3880 {
            get {
                return RC.GetStr("RES_TOK_3880");
            }
        }
        
        public static String RES_TOK_3881 {
            get {
                return RC.GetStr("RES_TOK_3881");
            }
        }
        
        public static String RES_TOK_3882 {
            get {
                return RC.GetStr("RES_TOK_3882");
            }
        }
        
        public static String RES_TOK_3883 {
            get {
                return RC.GetStr("RES_TOK_3883");
            }
        }
        
        public static String RES_TOK_3884 {
            get {
                return RC.GetStr("RES_TOK_3884");
            }
        }
        
        public static String RES_TOK_3885 {
            get {
                return RC.GetStr("RES_TOK_3885");
            }
        }
        
        public static String RES_TOK_3886 {
            get {
                return RC.GetStr("RES_TOK_3886");
            }
        }
        
        public static String RES_TOK_3887 {
            get {
                return RC.GetStr("RES_TOK_3887");
            }
        }
        
        public static String RES_TOK_3888 {
            get {
                return RC.GetStr("RES_TOK_3888");
            }
        }
        
        public static String RES_TOK_3889 {
            get {
                return RC.GetStr("RES_TOK_3889");
            }
        }
        
        /// <summary>
        /// RES_TOK_389 comes after RES_TOK_3889 and before RES_TOK_3890, ending the three-digit
        /// keys of the 3800 block.
        /// </summary>
        public static String RES_TOK_389 {
            get {
                return RC.GetStr("RES_TOK_389");
            }
        }
        
        public static String RES_TOK_3890 {
            get {
                return RC.GetStr("RES_TOK_3890");
            }
        }
        
        public static String RES_TOK_3891 {
            get {
                return RC.GetStr("RES_TOK_3891");
            }
        }
        
        public static String RES_TOK_3892 {
            get {
                return RC.GetStr("RES_TOK_3892");
            }
        }
        
        public static String RES_TOK_3893 {
            get {
                return RC.GetStr("RES_TOK_3893");
            }
        }
        
        public static String RES_TOK_3894 {
            get {
                return RC.GetStr("RES_TOK_3894");
            }
        }
        
        public static String RES_TOK_3895 {
            get {
                return RC.GetStr("RES_TOK_3895");
            }
        }
        
        public static String RES_TOK_3896 {
            get {
                return RC.GetStr("RES_TOK_3896");
            }
        }
        
        public static String RES_TOK_3897 {
            get {
                return RC.GetStr("RES_TOK_3897");
            }
        }
        
        public static String RES_TOK_3898 {
            get {
                return RC.GetStr("RES_TOK_3898");
            }
        }
        
        public static String RES_TOK_3899 {
            get {
                return RC.GetStr("RES_TOK_3899");
            }
        }
        
        /// <summary>
        /// RES_TOK_39 follows RES_TOK_3899 and precedes RES_TOK_390, mirroring the placement of
        /// RES_TOK_37 and RES_TOK_38 in the earlier blocks.
        /// </summary>
        public static String RES_TOK_39 {
            get {
                return RC.GetStr("RES_TOK_39");
            }
        }
        
        public static String RES_TOK_390 {
            get {
                return RC.GetStr("RES_TOK_390");
            }
        }
        
        /// <summary>
        /// Starts the 3900 block. Only RES_TOK_3900 to RES_TOK_3920 appear, with RES_TOK_390,
        /// RES_TOK_391 and RES_TOK_392 placed among them.
        /// </summary>
        public static String RES_TOK_3900 {
            get {
                return RC.GetStr("RES_TOK_3900");
            }
        }
        
        public static String RES_TOK_3901 {
            get {
                return RC.GetStr("RES_TOK_3901");
            }
        }
        
        public static String RES_TOK_3902 {
            get {
                return RC.GetStr("RES_TOK_3902");
            }
        }
        
        public static String RES_TOK_3903 {
            get {
                return RC.GetStr("RES_TOK_3903");
            }
        }
        
        public static String RES_TOK_3904 {
            get {
                return RC.GetStr("RES_TOK_3904");
            }
        }
        
        public static String RES_TOK_3905 {
            get {
                return RC.GetStr("RES_TOK_3905");
            }
        }
        
        public static String RES_TOK_3906 {
            get {
                return RC.GetStr("RES_TOK_3906");
            }
        }
        
        public static String RES_TOK_3907 {
            get {
                return RC.GetStr("RES_TOK_3907");
            }
        }
        
        public static String RES_TOK_3908 {
            get {
                return RC.GetStr("RES_TOK_3908");
            }
        }
        
        public static String RES_TOK_3909 {
            get {
                return RC.GetStr("RES_TOK_3909");
            }
        }
        
        /// <summary>
        /// RES_TOK_391 sits between RES_TOK_3909 and RES_TOK_3910 by the usual prefix rule.
        /// </summary>
        public static String RES_TOK_391 {
            get {
                return RC.GetStr("RES_TOK_391");
            }
        }
        
        public static String RES_TOK_3910 {
            get {
                return RC.GetStr("RES_TOK_3910");
            }
        }
        
        public static String RES_TOK_3911 {
            get {
                return RC.GetStr("RES_TOK_3911");
            }
        }
        
        public static String RES_TOK_3912 {
            get {
                return RC.GetStr("RES_TOK_3912");
            }
        }
        
        public static String RES_TOK_3913 {
            get {
                return RC.GetStr("RES_TOK_3913");
            }
        }
        
        public static String RES_TOK_3914 {
            get {
                return RC.GetStr("RES_TOK_3914");
            }
        }
        
        public static String RES_TOK_3915 {
            get {
                return RC.GetStr("RES_TOK_3915");
            }
        }
        
        public static String RES_TOK_3916 {
            get {
                return RC.GetStr("RES_TOK_3916");
            }
        }
        
        public static String RES_TOK_3917 {
            get {
                return RC.GetStr("RES_TOK_3917");
            }
        }
        
        public static String RES_TOK_3918 {
            get {
                return RC.GetStr("RES_TOK_3918");
            }
        }
        
        public static String RES_TOK_3919 {
            get {
                return RC.GetStr("RES_TOK_3919");
            }
        }
        
        /// <summary>
        /// RES_TOK_392 comes after RES_TOK_3919, since after "RES_TOK_39" the character '1' comes
        /// before '2'. It comes before RES_TOK_3920 because "RES_TOK_392" is a prefix of that name.
        /// </summary>
        public static String RES_TOK_392 {
            get {
                return RC.GetStr("RES_TOK_392");
            }
        }
        
        /// <summary>
        /// Last member of this declaration. By the same comparison, RES_TOK_3921 would go right
        /// after it, while RES_TOK_393 would go only after RES_TOK_3929. The getter follows the
        /// pattern of every other member: no caching, no setter, and the key literal equal to the
        /// property name.
        /// </summary>
        public static String RES_TOK_3920 {
            get {
                return RC.GetStr("RES_TOK_3920");
            }
        }
    }
}
