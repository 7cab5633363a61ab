/*
 * A group of questions in the action-item tree that can be collapsed, with IsExpanded as the
 * inverse of IsCollapsed for binding.
 */
using System.Collections.ObjectModel;

namespace Ixrerio.MP.EWD.Model
{
    public class ValbenixItemActionItemFilter : ValbenixItemActionItemBase
    {
        public ObservableCollection<ValbenixItemActionItemQuestion> Questions { get; set; }
        public bool IsCollapsed { get; set; }
        public bool CanCollapse { get; set; }

        /// <summary>
        /// Neither flag raises change notifications, so a bound view does not see later changes
        /// made in code.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return !IsCollapsed;
            }
            set
            {
                IsCollapsed = !value;
            }
        }

        public ValbenixItemActionItemFilter(string display, string name, int order, bool bold, string toolTip, bool isCollapsed, bool canCollapse)
            : base(display, name, order, bold, toolTip)
        {
            // The list starts empty. AddQuestion appends in call order and does not sort by Order.
            Questions = new ObservableCollection<ValbenixItemActionItemQuestion>();
            IsCollapsed = isCollapsed;
            CanCollapse = canCollapse;
        }

        public void AddQuestion(ValbenixItemActionItemQuestion question)
        {
            Questions.Add(question);
        }
    }
}
