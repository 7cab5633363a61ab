/*
 * Groups task and phase elements under one name, either for a whole schedule or for one resource
 * and the tasks assigned to it.
 */
namespace Ixrerio.Busi.ProjMan
{
    using System.Collections.Generic;

    using Core.Data;
    using Core.Sys;

    using Ixrerio.Data;

    public class ScheduleDocElement
    {
        #region Constructors and Destructors

        public ScheduleDocElement([NotNull] ScheduleDoc doc)
        {
            ScheduleDoc = doc;
            Name = doc.Name;
            // Both lists start empty.
            TaskElements = new List<TaskInfoElement>();
            PhaseElements = new List<PhaseInfoElement>();
        }

        /// <summary>
        /// Collects the tasks whose resource tag matches this resource's tag in value, type and
        /// name. This constructor sets no ScheduleDoc and no PhaseElements.
        /// </summary>
        public ScheduleDocElement([NotNull] SchedulableResourceDoc resourceDoc, [NotNull] List<ScheduleTask> tasks)
        {
            Tag tag = resourceDoc.TagInfo.Tag;

            // The tag value is read as a string on both sides of the match.
            var name = (string)tag.GetValue();
            TagTypeEnum type = tag.Type;
            string tagName = tag.Name;

            Name = name;
            TaskElements = new List<TaskInfoElement>();
            foreach (ScheduleTask task in tasks)
            {
                Tag otherTag = task.GetResourceTag(null).Tag;
                if (name == (string)otherTag.GetValue() && type == otherTag.Type && tagName == otherTag.Name)
                {
                    TaskElements.Add(new TaskInfoElement(task));
                }
            }
        }

        #endregion

        #region Public Properties

        [NotNull]
        public ScheduleDoc ScheduleDoc { get; set; }

        [NotNull]
        public List<TaskInfoElement> TaskElements { get; set; }

        [NotNull]
        public List<PhaseInfoElement> PhaseElements { get; set; }

        [NotNull]
        public string Name { get; set; }

        #endregion
    }
}
