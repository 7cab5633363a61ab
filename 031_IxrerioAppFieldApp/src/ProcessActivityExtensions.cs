using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;

using System.Collections.Generic;

using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
	/// <summary>
	/// Custom ITables extensions for ProcessActivity.
	/// </summary>
	public class ProcessActivityExtensions : IProcessActivityExtensions
	{
		private readonly List<string> _exclusions = new List<string>();

		public void OnAfterAdd(ProcessActivityData data)
		{
			if (_exclusions.Contains(data.Activity))
			{
				return;
			}

			CRUDTaskEnqueuer.EnqueueProcessActivity(CRUDQueueOperation.Add, data.Activity, data.Process);
		}

		public void OnAfterDelete(ProcessActivityKey key)
		{
			if (_exclusions.Contains(key.Activity))
			{
				return;
			}

			CRUDTaskEnqueuer.EnqueueProcessActivity(CRUDQueueOperation.Delete, key.Activity, key.Process);
		}

		public void OnAfterUpdate(ProcessActivityData newData, ProcessActivityKey oldKey)
		{
			if (_exclusions.Contains(newData.Activity))
			{
				return;
			}

			// We'll treat this as an Update operation
			if (newData.Activity == oldKey.Activity && newData.Process == oldKey.Process)
			{
				CRUDTaskEnqueuer.EnqueueProcessActivity(CRUDQueueOperation.Update, newData.Activity, newData.Process);
			}
			else
			{
				CRUDTaskEnqueuer.EnqueueProcessActivity(CRUDQueueOperation.Delete, oldKey.Activity, oldKey.Process);
				CRUDTaskEnqueuer.EnqueueProcessActivity(CRUDQueueOperation.Add, newData.Activity, newData.Process);
			}
		}
		public void AddExclusion(string code)
		{
			_exclusions.Add(code);
		}

		public void RemoveExclusion(string code)
		{
			_exclusions.Remove(code);
		}
	}
}
