/*
 * Row data for the navigation menus: a base item with a label, an optional icon, and selection and
 * divider flags, plus subtypes naming a fragment tag or an activity type.
 */
using System;

namespace EldeRex.Navigation
{
    public class ProjectListNavigationItem
    {
        public string ListName { get; set; }
        public int? IconId { get; set; }
        public bool Selected { get; set; } = false;
        public bool DividerAbove { get; set; } = false;
    }

    public class FragmentNavigationItem : ProjectListNavigationItem
    {
        public string FragmentTag { get; set; }
    }

    public class ActivityNavigationItem : ProjectListNavigationItem
    {
        public Type ActivityClassName { get; set; }
    }
}
