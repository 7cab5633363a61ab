/*
 * Holds the instances of one group and lets callers add an instance or remove one by index,
 * reporting visibility, duplication and required alerts for the whole set.
 */
using System.Collections.Generic;

namespace Shared.Forms.Interface
{
    public interface IFormGroupContainerModel
    {
        string GroupContainerId { get; }

        string Name { get; }

        bool ShowGroupContainer { get; }

        List<IFormGroupModel> GroupInstances { get; }

        bool Duplicatable { get; }

        bool ShowRemoveGroupInstance { get; }

        bool HasControlWithRequiredAlert { get; }

        IFormGroupModel AddNewGroup();

        bool RemoveGroup(int groupIndex);
    }
}
