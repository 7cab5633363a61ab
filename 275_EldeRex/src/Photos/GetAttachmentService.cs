/*
 * Android bound service that downloads project attachments through an AttachmentCache and reports
 * results on the TinyMessenger hub instead of returning them. Callers bind to get the single
 * ServiceBinder, then call GetAttachment for one file or GetImageAttachments for an image plus an
 * optional annotation. An unauthorized network error also sends the app-wide authentication
 * broadcast.
 */
using Android.App;
using Android.Content;
using Android.OS;

using Shared.IoC;
using Shared.Networking.Errors;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using TinyMessenger;

using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;

using Shared.Messages;
using Shared.Caching;

namespace EldeRex.Photos
{
    [Service(Label = "GetAttachmentService")]
	public class GetAttachmentService : Service
    {
		private object _binderLock = new object();
		private ServiceBinder<GetAttachmentService> _binder;

        /// <summary>
        /// Double-checked locking creates one binder lazily and hands the same instance to every
        /// bind.
        /// </summary>
        public override IBinder OnBind(Intent intent)
		{
			if (_binder == null)
			{
				lock (_binderLock)
				{
					if (_binder == null)
					{
						_binder = new ServiceBinder<GetAttachmentService>(this);
					}
				}
			}

			return _binder;
		}

		/// <summary>
		/// Because this is async void, callers learn the outcome only from
		/// GetAttachmentCompleteMessage. A successful download publishes the message with the file
		/// name. A message with a null name is then published after the try on every path that
		/// reaches it, success included.
		/// </summary>
		public async void GetAttachment(string projectGUID, string xssFileName, AttachmentCache attachments)
		{
			var messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();

			try
			{
				if (await attachments.Download(projectGUID, xssFileName))
				{
					messageHub.Publish(new GetAttachmentCompleteMessage(this, xssFileName));
				}
			}
			catch (NetworkTaskException ex)
			{
				if (ex.Error == NetworkTaskException.ErrorType.NotAuthorized)
				{
					BroadcastUtil.SendAuthenticationErrorBroadcast();
				}
			}

			messageHub.Publish(new GetAttachmentCompleteMessage(this, null));
		}

		/// <summary>
		/// The two downloads run one after the other on the thread pool. The annotation is fetched
		/// only when its file name is not blank. If it is blank, or if an exception ends the work
		/// early, the annotation flag stays false.
		/// </summary>
		public async void GetImageAttachments(string projectGUID, string imageKey, string xssFileName, string annotationKey, string annotationXssFileName, AttachmentCache attachments)
        {
			var messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
			var imageSuccess = false;
			var annotationSuccess = false;

			try
			{
				imageSuccess = await Task.Run(() => attachments.Download(projectGUID, xssFileName) );

				if (!string.IsNullOrWhiteSpace(annotationXssFileName))
				{
					annotationSuccess = await Task.Run(() => attachments.Download(projectGUID, annotationXssFileName));
				}
			}
			catch (NetworkTaskException ex)
            {
                if (ex.Error == NetworkTaskException.ErrorType.NotAuthorized)
                {
                    BroadcastUtil.SendAuthenticationErrorBroadcast();
                }
			}

			// Results are keyed by imageKey and annotationKey, so both keys must be non-null and
			// distinct, or Dictionary.Add throws.
			var returnDictionary = new Dictionary<string, GetMultipleAttachmentsCompleteMessage.MultipleAttachmentStatus>();			
			var imageData = new GetMultipleAttachmentsCompleteMessage.MultipleAttachmentStatus() ;
			imageData.Success = imageSuccess;
			imageData.FileName = xssFileName;
			returnDictionary.Add(imageKey, imageData);

			var noteData = new GetMultipleAttachmentsCompleteMessage.MultipleAttachmentStatus();
			noteData.Success = annotationSuccess;
			noteData.FileName = annotationXssFileName;
			returnDictionary.Add(annotationKey, noteData);
			
			messageHub.Publish(new GetMultipleAttachmentsCompleteMessage(this, returnDictionary));
		}
	}
}
