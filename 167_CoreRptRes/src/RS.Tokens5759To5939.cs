#pragma warning disable 1591

using Core.Sys;

namespace Core.Rpt.Res {
	
    
    public static partial class RS {
        
        /// <summary>
        /// Every property here has the same shape: a [NotNull] string getter with no setter and no
        /// backing field. RS is a static partial class, so a property added here needs a name no
        /// other member of RS already uses, or the build fails with a duplicate-member error.
        /// </summary>
        [NotNull]
        public static string RES_TOK_576 {
            // The getter is the only accessor, so callers can read the value but can never assign
            // one through RS.
            get {
                // The key is a plain string literal, not nameof(RES_TOK_576). Renaming the
                // property leaves the lookup key as it was, and editing only the literal changes
                // what is looked up while the property name stays the same.
                return RC.GetStr("RES_TOK_576");
            }
        }
        
        [NotNull]
        public static string RES_TOK_577 {
            get {
                return RC.GetStr("RES_TOK_577");
            }
        }
        
        [NotNull]
        public static string RES_TOK_578 {
            get {
                return RC.GetStr("RES_TOK_578");
            }
        }
        
        /// <summary>
        /// Nothing in this getter checks the value it returns, so whatever the [NotNull] annotation
        /// promises depends on what RC.GetStr returns for "RES_TOK_579".
        /// </summary>
        [NotNull]
        public static string RES_TOK_579 {
            get {
                return RC.GetStr("RES_TOK_579");
            }
        }
        
        /// <summary>
        /// This name has two digits after the prefix, unlike its neighbours. Its place among the
        /// three-digit names has no effect on behaviour, because member order in a C# class is not
        /// significant. The literal "RES_TOK_58" is a different string from "RES_TOK_580", even
        /// though one is a prefix of the other, so keep the exact digit count when editing either
        /// key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_58 {
            get {
                return RC.GetStr("RES_TOK_58");
            }
        }
        
        [NotNull]
        public static string RES_TOK_580 {
            get {
                return RC.GetStr("RES_TOK_580");
            }
        }
        
        [NotNull]
        public static string RES_TOK_581 {
            get {
                return RC.GetStr("RES_TOK_581");
            }
        }
        
        [NotNull]
        public static string RES_TOK_582 {
            get {
                return RC.GetStr("RES_TOK_582");
            }
        }
        
        [NotNull]
        public static string RES_TOK_583 {
            get {
                return RC.GetStr("RES_TOK_583");
            }
        }
        
        [NotNull]
        public static string RES_TOK_584 {
            get {
                return RC.GetStr("RES_TOK_584");
            }
        }
        
        [NotNull]
        public static string RES_TOK_585 {
            get {
                return RC.GetStr("RES_TOK_585");
            }
        }
        
        [NotNull]
        public static string RES_TOK_586 {
            get {
                return RC.GetStr("RES_TOK_586");
            }
        }
        
        [NotNull]
        public static string RES_TOK_587 {
            get {
                return RC.GetStr("RES_TOK_587");
            }
        }
        
        [NotNull]
        public static string RES_TOK_588 {
            get {
                return RC.GetStr("RES_TOK_588");
            }
        }
        
        [NotNull]
        public static string RES_TOK_589 {
            get {
                return RC.GetStr("RES_TOK_589");
            }
        }
        
        /// <summary>
        /// As with RES_TOK_58, "RES_TOK_59" is its own key and differs from "RES_TOK_590", which
        /// follows. Dropping or adding a digit in either literal would make one property look up
        /// the other's key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_59 {
            get {
                return RC.GetStr("RES_TOK_59");
            }
        }
        
        [NotNull]
        public static string RES_TOK_590 {
            get {
                return RC.GetStr("RES_TOK_590");
            }
        }
        
        [NotNull]
        public static string RES_TOK_591 {
            get {
                return RC.GetStr("RES_TOK_591");
            }
        }
        
        [NotNull]
        public static string RES_TOK_592 {
            get {
                return RC.GetStr("RES_TOK_592");
            }
        }
        
        [NotNull]
        public static string RES_TOK_593 {
            get {
                return RC.GetStr("RES_TOK_593");
            }
        }
        
        /// <summary>
        /// From here on, the names carry four digits and the getter pattern is unchanged. The key
        /// for RES_TOK_5759 is "RES_TOK_5759", with the same spelling and case as the property.
        /// </summary>
        [NotNull]
        public static string RES_TOK_5759 {
            // The getters share no fields, so concurrent reads of different properties touch no
            // common state in this class. Anything shared lives behind RC.GetStr.
            get {
                return RC.GetStr("RES_TOK_5759");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5760 {
            get {
                return RC.GetStr("RES_TOK_5760");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5761 {
            get {
                return RC.GetStr("RES_TOK_5761");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5762 {
            get {
                return RC.GetStr("RES_TOK_5762");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5763 {
            get {
                return RC.GetStr("RES_TOK_5763");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5764 {
            get {
                return RC.GetStr("RES_TOK_5764");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5765 {
            get {
                return RC.GetStr("RES_TOK_5765");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5766 {
            get {
                return RC.GetStr("RES_TOK_5766");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5767 {
            get {
                return RC.GetStr("RES_TOK_5767");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5768 {
            get {
                return RC.GetStr("RES_TOK_5768");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5769 {
            get {
                return RC.GetStr("RES_TOK_5769");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5770 {
            get {
                return RC.GetStr("RES_TOK_5770");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5771 {
            get {
                return RC.GetStr("RES_TOK_5771");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5772 {
            get {
                return RC.GetStr("RES_TOK_5772");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5773 {
            get {
                return RC.GetStr("RES_TOK_5773");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5774 {
            get {
                return RC.GetStr("RES_TOK_5774");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5775 {
            get {
                return RC.GetStr("RES_TOK_5775");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5776 {
            get {
                return RC.GetStr("RES_TOK_5776");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5777 {
            get {
                return RC.GetStr("RES_TOK_5777");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5778 {
            get {
                return RC.GetStr("RES_TOK_5778");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5779 {
            get {
                return RC.GetStr("RES_TOK_5779");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5780 {
            get {
                return RC.GetStr("RES_TOK_5780");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5781 {
            get {
                return RC.GetStr("RES_TOK_5781");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5782 {
            get {
                return RC.GetStr("RES_TOK_5782");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5783 {
            get {
                return RC.GetStr("RES_TOK_5783");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5784 {
            get {
                return RC.GetStr("RES_TOK_5784");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5785 {
            get {
                return RC.GetStr("RES_TOK_5785");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5786 {
            get {
                return RC.GetStr("RES_TOK_5786");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5787 {
            get {
                return RC.GetStr("RES_TOK_5787");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5788 {
            get {
                return RC.GetStr("RES_TOK_5788");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5789 {
            get {
                return RC.GetStr("RES_TOK_5789");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5790 {
            get {
                return RC.GetStr("RES_TOK_5790");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5791 {
            get {
                return RC.GetStr("RES_TOK_5791");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5792 {
            get {
                return RC.GetStr("RES_TOK_5792");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5793 {
            get {
                return RC.GetStr("RES_TOK_5793");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5794 {
            get {
                return RC.GetStr("RES_TOK_5794");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5795 {
            get {
                return RC.GetStr("RES_TOK_5795");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5796 {
            get {
                return RC.GetStr("RES_TOK_5796");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5797 {
            get {
                return RC.GetStr("RES_TOK_5797");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5798 {
            get {
                return RC.GetStr("RES_TOK_5798");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5799 {
            get {
                return RC.GetStr("RES_TOK_5799");
            }
        }
        
        /// <summary>
        /// RES_TOK_5800 follows RES_TOK_5799 with nothing special at the boundary. Each key is
        /// written out in full, so no digits are computed or padded anywhere in this code.
        /// </summary>
        [NotNull]
        public static string RES_TOK_5800 {
            get {
                return RC.GetStr("RES_TOK_5800");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5801 {
            get {
                return RC.GetStr("RES_TOK_5801");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5802 {
            get {
                return RC.GetStr("RES_TOK_5802");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5803 {
            get {
                return RC.GetStr("RES_TOK_5803");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5804 {
            get {
                return RC.GetStr("RES_TOK_5804");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5805 {
            get {
                return RC.GetStr("RES_TOK_5805");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5806 {
            get {
                return RC.GetStr("RES_TOK_5806");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5807 {
            get {
                return RC.GetStr("RES_TOK_5807");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5808 {
            get {
                return RC.GetStr("RES_TOK_5808");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5809 {
            get {
                return RC.GetStr("RES_TOK_5809");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5810 {
            get {
                return RC.GetStr("RES_TOK_5810");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5811 {
            get {
                return RC.GetStr("RES_TOK_5811");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5812 {
            get {
                return RC.GetStr("RES_TOK_5812");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5813 {
            get {
                return RC.GetStr("RES_TOK_5813");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5814 {
            get {
                return RC.GetStr("RES_TOK_5814");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5815 {
            get {
                return RC.GetStr("RES_TOK_5815");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5816 {
            get {
                return RC.GetStr("RES_TOK_5816");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5817 {
            get {
                return RC.GetStr("RES_TOK_5817");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5818 {
            get {
                return RC.GetStr("RES_TOK_5818");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5819 {
            get {
                return RC.GetStr("RES_TOK_5819");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5820 {
            get {
                return RC.GetStr("RES_TOK_5820");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5821 {
            get {
                return RC.GetStr("RES_TOK_5821");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5822 {
            get {
                return RC.GetStr("RES_TOK_5822");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5823 {
            get {
                return RC.GetStr("RES_TOK_5823");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5824 {
            get {
                return RC.GetStr("RES_TOK_5824");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5825 {
            get {
                return RC.GetStr("RES_TOK_5825");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5826 {
            get {
                return RC.GetStr("RES_TOK_5826");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5827 {
            get {
                return RC.GetStr("RES_TOK_5827");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5828 {
            get {
                return RC.GetStr("RES_TOK_5828");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5829 {
            get {
                return RC.GetStr("RES_TOK_5829");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5830 {
            get {
                return RC.GetStr("RES_TOK_5830");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5831 {
            get {
                return RC.GetStr("RES_TOK_5831");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5832 {
            get {
                return RC.GetStr("RES_TOK_5832");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5833 {
            get {
                return RC.GetStr("RES_TOK_5833");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5834 {
            get {
                return RC.GetStr("RES_TOK_5834");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5835 {
            get {
                return RC.GetStr("RES_TOK_5835");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5836 {
            get {
                return RC.GetStr("RES_TOK_5836");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5837 {
            get {
                return RC.GetStr("RES_TOK_5837");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5838 {
            get {
                return RC.GetStr("RES_TOK_5838");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5839 {
            get {
                return RC.GetStr("RES_TOK_5839");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5840 {
            get {
                return RC.GetStr("RES_TOK_5840");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5841 {
            get {
                return RC.GetStr("RES_TOK_5841");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5842 {
            get {
                return RC.GetStr("RES_TOK_5842");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5843 {
            get {
                return RC.GetStr("RES_TOK_5843");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5844 {
            get {
                return RC.GetStr("RES_TOK_5844");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5845 {
            get {
                return RC.GetStr("RES_TOK_5845");
            }
        }
        
        /// <summary>
        /// A new entry in this range is added by copying one property block and changing both the
        /// property name and the literal to the same new text. Changing only one of them leaves a
        /// property whose name and key disagree.
        /// </summary>
        [NotNull]
        public static string RES_TOK_5846 {
            get {
                return RC.GetStr("RES_TOK_5846");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5847 {
            get {
                return RC.GetStr("RES_TOK_5847");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5848 {
            get {
                return RC.GetStr("RES_TOK_5848");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5849 {
            get {
                return RC.GetStr("RES_TOK_5849");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5850 {
            get {
                return RC.GetStr("RES_TOK_5850");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5851 {
            get {
                return RC.GetStr("RES_TOK_5851");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5852 {
            get {
                return RC.GetStr("RES_TOK_5852");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5853 {
            get {
                return RC.GetStr("RES_TOK_5853");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5854 {
            get {
                return RC.GetStr("RES_TOK_5854");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5855 {
            get {
                return RC.GetStr("RES_TOK_5855");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5856 {
            get {
                return RC.GetStr("RES_TOK_5856");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5857 {
            get {
                return RC.GetStr("RES_TOK_5857");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5858 {
            get {
                return RC.GetStr("RES_TOK_5858");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5859 {
            get {
                return RC.GetStr("RES_TOK_5859");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5860 {
            get {
                return RC.GetStr("RES_TOK_5860");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5861 {
            get {
                return RC.GetStr("RES_TOK_5861");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5862 {
            get {
                return RC.GetStr("RES_TOK_5862");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5863 {
            get {
                return RC.GetStr("RES_TOK_5863");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5864 {
            get {
                return RC.GetStr("RES_TOK_5864");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5865 {
            get {
                return RC.GetStr("RES_TOK_5865");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5866 {
            get {
                return RC.GetStr("RES_TOK_5866");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5867 {
            get {
                return RC.GetStr("RES_TOK_5867");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5868 {
            get {
                return RC.GetStr("RES_TOK_5868");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5869 {
            get {
                return RC.GetStr("RES_TOK_5869");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5870 {
            get {
                return RC.GetStr("RES_TOK_5870");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5871 {
            get {
                return RC.GetStr("RES_TOK_5871");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5872 {
            get {
                return RC.GetStr("RES_TOK_5872");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5873 {
            get {
                return RC.GetStr("RES_TOK_5873");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5874 {
            get {
                return RC.GetStr("RES_TOK_5874");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5875 {
            get {
                return RC.GetStr("RES_TOK_5875");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5876 {
            get {
                return RC.GetStr("RES_TOK_5876");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5877 {
            get {
                return RC.GetStr("RES_TOK_5877");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5878 {
            get {
                return RC.GetStr("RES_TOK_5878");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5879 {
            get {
                return RC.GetStr("RES_TOK_5879");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5880 {
            get {
                return RC.GetStr("RES_TOK_5880");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5881 {
            get {
                return RC.GetStr("RES_TOK_5881");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5882 {
            get {
                return RC.GetStr("RES_TOK_5882");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5883 {
            get {
                return RC.GetStr("RES_TOK_5883");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5884 {
            get {
                return RC.GetStr("RES_TOK_5884");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5885 {
            get {
                return RC.GetStr("RES_TOK_5885");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5886 {
            get {
                return RC.GetStr("RES_TOK_5886");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5887 {
            get {
                return RC.GetStr("RES_TOK_5887");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5888 {
            get {
                return RC.GetStr("RES_TOK_5888");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5889 {
            get {
                return RC.GetStr("RES_TOK_5889");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5890 {
            get {
                return RC.GetStr("RES_TOK_5890");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5891 {
            get {
                return RC.GetStr("RES_TOK_5891");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5892 {
            get {
                return RC.GetStr("RES_TOK_5892");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5893 {
            get {
                return RC.GetStr("RES_TOK_5893");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5894 {
            get {
                return RC.GetStr("RES_TOK_5894");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5895 {
            get {
                return RC.GetStr("RES_TOK_5895");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5896 {
            get {
                return RC.GetStr("RES_TOK_5896");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5897 {
            get {
                return RC.GetStr("RES_TOK_5897");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5898 {
            get {
                return RC.GetStr("RES_TOK_5898");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5899 {
            get {
                return RC.GetStr("RES_TOK_5899");
            }
        }
        
        /// <summary>
        /// RES_TOK_5900 repeats the four-digit pattern, and its literal "RES_TOK_5900" is passed to
        /// RC.GetStr unchanged on every read.
        /// </summary>
        [NotNull]
        public static string RES_TOK_5900 {
            get {
                return RC.GetStr("RES_TOK_5900");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5901 {
            get {
                return RC.GetStr("RES_TOK_5901");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5902 {
            get {
                return RC.GetStr("RES_TOK_5902");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5903 {
            get {
                return RC.GetStr("RES_TOK_5903");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5904 {
            get {
                return RC.GetStr("RES_TOK_5904");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5905 {
            get {
                return RC.GetStr("RES_TOK_5905");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5906 {
            get {
                return RC.GetStr("RES_TOK_5906");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5907 {
            get {
                return RC.GetStr("RES_TOK_5907");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5908 {
            get {
                return RC.GetStr("RES_TOK_5908");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5909 {
            get {
                return RC.GetStr("RES_TOK_5909");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5910 {
            get {
                return RC.GetStr("RES_TOK_5910");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5911 {
            get {
                return RC.GetStr("RES_TOK_5911");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5912 {
            get {
                return RC.GetStr("RES_TOK_5912");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5913 {
            get {
                return RC.GetStr("RES_TOK_5913");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5914 {
            get {
                return RC.GetStr("RES_TOK_5914");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5915 {
            get {
                return RC.GetStr("RES_TOK_5915");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5916 {
            get {
                return RC.GetStr("RES_TOK_5916");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5917 {
            get {
                return RC.GetStr("RES_TOK_5917");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5918 {
            get {
                return RC.GetStr("RES_TOK_5918");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5919 {
            get {
                return RC.GetStr("RES_TOK_5919");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5920 {
            get {
                return RC.GetStr("RES_TOK_5920");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5921 {
            get {
                return RC.GetStr("RES_TOK_5921");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5922 {
            get {
                return RC.GetStr("RES_TOK_5922");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5923 {
            get {
                return RC.GetStr("RES_TOK_5923");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5924 {
            get {
                return RC.GetStr("RES_TOK_5924");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5925 {
            get {
                return RC.GetStr("RES_TOK_5925");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5926 {
            get {
                return RC.GetStr("RES_TOK_5926");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5927 {
            get {
                return RC.GetStr("RES_TOK_5927");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5928 {
            get {
                return RC.GetStr("RES_TOK_5928");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5929 {
            get {
                return RC.GetStr("RES_TOK_5929");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5930 {
            get {
                return RC.GetStr("RES_TOK_5930");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5931 {
            get {
                return RC.GetStr("RES_TOK_5931");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5932 {
            get {
                return RC.GetStr("RES_TOK_5932");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5933 {
            get {
                return RC.GetStr("RES_TOK_5933");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5934 {
            get {
                return RC.GetStr("RES_TOK_5934");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5935 {
            get {
                return RC.GetStr("RES_TOK_5935");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5936 {
            get {
                return RC.GetStr("RES_TOK_5936");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5937 {
            get {
                return RC.GetStr("RES_TOK_5937");
            }
        }
        
        [NotNull]
        public static string RES_TOK_5938 {
            get {
                return RC.GetStr("RES_TOK_5938");
            }
        }
        
        /// <summary>
        /// RES_TOK_5939 is the last property in this block. Like the others, it returns the
        /// RC.GetStr result for its own name directly, with no fallback or transformation applied
        /// here.
        /// </summary>
        [NotNull]
        public static string RES_TOK_5939 {
            get {
                return RC.GetStr("RES_TOK_5939");
            }
        }
    }
}
