/*
 * Wraps one APIFormAction for a queue task, written and read by Newtonsoft.Json through
 * APIFormActionJsonConverter.
 */
using VALDANOR.Forms.Busi.FormActions;
using Newtonsoft.Json;
using Shared.SyncQueue.Shared.Serializer;

namespace Shared.SyncQueue.Estimate.QueueTasks.Payloads
{
	public class FormActionQueueTaskPayload
	{
        [JsonConverter(typeof(APIFormActionJsonConverter))]
        public APIFormAction FormAction { get; set; }

		public FormActionQueueTaskPayload(APIFormAction formAction)
		{
			FormAction = formAction;
		}
	}
}
