/*
 * A named node holding child nodes of the same type, so the elements can form a tree.
 */
namespace Ixrerio.Busi.ProjMan
{
    using System.Collections.Generic;

    using Core.Sys;

    public class ScheduleItemElement
    {
        #region Public Properties

        [NotNull]
        public string Name { get; set; }

        [NotNull]
        public List<ScheduleItemElement> ChildElements { get; set; }

        #endregion
    }
}
