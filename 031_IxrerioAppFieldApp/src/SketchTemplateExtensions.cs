using Shared.SyncQueue;

using Shared.SyncQueue.Interfaces.CRUD;

using System.Collections.Generic;

using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
	/// <summary>
	/// Custom ITables extensions for sketch template.
	/// </summary>
	public class SketchTemplateExtensions : ISketchTemplateExtensions
	{
		private readonly List<string> _exclusions = new List<string>();

		public void OnAfterAdd(string name)
		{
			if (_exclusions.Contains(name))
			{
				return;
			}

			CRUDTaskEnqueuer.EnqueubrimeRelTemplate(CRUDQueueOperation.Add, name);
		}

		public void OnAfterUpdate(string newName, string oldName)
		{
			if (_exclusions.Contains(newName))
			{
				return;
			}

			// We'll treat this as an Update operation
			if (newName == oldName)
			{
				CRUDTaskEnqueuer.EnqueubrimeRelTemplate(CRUDQueueOperation.Update, newName);
			}
			else
			{
				CRUDTaskEnqueuer.EnqueubrimeRelTemplate(CRUDQueueOperation.Delete, oldName);
				CRUDTaskEnqueuer.EnqueubrimeRelTemplate(CRUDQueueOperation.Add, newName);
			}
		}

		public void OnAfterDelete(string name)
		{
			if (_exclusions.Contains(name))
			{
				return;
			}

			CRUDTaskEnqueuer.EnqueubrimeRelTemplate(CRUDQueueOperation.Delete, name);
		}

		public void AddExclusion(string newCode)
		{
			_exclusions.Add(newCode);
		}

		public void RemoveExclusion(string newCode)
		{
			_exclusions.Remove(newCode);
		}
	}
}
