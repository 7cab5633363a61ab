/*
 * Describes a disposable form: its text, read-only and completion state, and its grouped control
 * containers.
 */
using System;
using System.Collections.Generic;

namespace Shared.Forms.Interface
{
    public interface IFormModel : IDisposable
    {
        string Title { get; }
        string Description { get; }
        bool IsReadOnly { get; }
        bool IsCompleted { get; set; }

        bool HasCompleteFormFunctionality { get; }

        List<IFormGroupContainerModel> GroupContainers { get; }
        bool HasControlWithRequiredAlert { get; }

        /// <summary>
        /// Set-only, so implementers keep the supplied two-string callback and callers cannot read
        /// it back.
        /// </summary>
        Action<string, string> RefreshForm { set; }
    }
}
