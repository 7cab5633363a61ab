/*
 * One instance of a group: links back to its parent container and holds its control models, with
 * read-only, visibility and required flags.
 */
using System.Collections.Generic;

namespace Shared.Forms.Interface
{
    public interface IFormGroupModel
    {
        IFormGroupContainerModel ParentContainer { get; }

        string InstanceId { get; }

        bool IsReadOnly { get; }

        bool ShowGroup { get; }

        List<IFormBaseControlModel> Controls { get; }

        bool HasRequiredControls { get; }

        bool HasControlWithRequiredAlert { get; }
    }
}
