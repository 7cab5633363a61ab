/*
 * Keeps an in-memory list of estimate keys that are locked and answers lookups by key equality.
 */
using System.Collections.Generic;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Project
{
    public class LockedProjects : ILockedProjects
    {
        protected readonly IXm8EstimateOperations Xm8Operations;

        protected IEstimate EstTable => Xm8Operations.Xm8State.Xm8Tables.Estimate;

        private readonly List<EstimatePrimaryKey> _lockedProjects = new List<EstimatePrimaryKey>();

        public LockedProjects(IXm8EstimateOperations xm8Operations)
        {
            Xm8Operations = xm8Operations;
        }

        public void Add(EstimatePrimaryKey estKey)
        {
            _lockedProjects.Add(estKey);
        }

        public virtual bool IsLocked(EstimatePrimaryKey estKey)
        {
            // Matching uses the key's Equals. Because List.Remove drops only the first copy, a key
            // added twice stays locked after one Remove.
            return _lockedProjects.Contains(estKey);
        }

        public void Remove(EstimatePrimaryKey estKey)
        {
            _lockedProjects.Remove(estKey);
        }
    }
}
