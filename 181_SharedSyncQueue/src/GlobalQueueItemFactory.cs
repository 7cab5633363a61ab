/*
 * Builds the global queue tasks and stamps each one with the instance id, user code and user xid
 * read from the estimate operations' Xm8State at creation time. The constructor resolves the
 * messenger from the IoC container and creates one preferences object, which the checkout models
 * and download tasks share for their data directory. Checkout tasks reuse the caller's id as
 * Identifier, so GlobalQueue drops a second checkout of the same id. Download tasks get fresh
 * GUIDs, so they are not merged as duplicates of each other.
 */
using Core.Interface.ITables;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Managers;
using Shared.Messages;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.Project.Checkout;
using static Shared.SyncData.ProfileSyncTask;
using Shared.SyncQueue.Global;
using Shared.SyncQueue.Interfaces.Global;
using Shared.Util;
using Shared.Xm8Operations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;
using Shared.ItemSearch.SuperItems;

namespace Shared.SyncQueue
{
	public class GlobalQueueItemFactory : IGlobalQueueItemFactory
	{
		private IXm8EstimateOperations _estimateOperations;
		private IXm8SyncTableOperations _syncTableOperations;
		/// <summary>
		/// Optional, and handed on as given, possibly null, to every CheckoutProjectModel.
		/// </summary>
		private Func<string, Task<ProfileSyncResult>> _syncProfile;
		private ITinyMessengerHub _messenger;
		private IPreferences _preferences;

		public GlobalQueueItemFactory(IXm8EstimateOperations estimateOperations,
										IXm8SyncTableOperations syncTableOperations,
										Func<string, Task<ProfileSyncResult>> syncProfile = null)
		{
			this._estimateOperations = estimateOperations;
			this._syncTableOperations = syncTableOperations;
			this._syncProfile = syncProfile;
			this._messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
			this._preferences = FactoryManager.PreferenceFactory.Create();
		}

		public IGlobalQueueTask CreateCheckoutEstimateQueueItem(string id, string profileCode)
		{
			// Each checkout task gets its own model instance, built from the shared preferences,
			// messenger and operations.
			var checkout = new CheckoutProjectModel(_preferences, _messenger, _estimateOperations, _syncTableOperations, false, _syncProfile);

			return new CheckoutProjectQueueItem
			{
				InstanceId = _estimateOperations.Xm8State.Instance,
				UserCode = _estimateOperations.Xm8State.UserCode,
				UserXid = _estimateOperations.Xm8State.UserXid,
				Model = checkout,
				Identifier = id,
				ProfileCode = profileCode,
			};
		}

		public IGlobalQueueTask CreateSuperItemsDownloadTask(string countryCode)
		{
			return new SuperItemsQueueItem
			{
				CountryCode = countryCode,
				InstanceId = _estimateOperations.Xm8State.Instance,
				UserCode = _estimateOperations.Xm8State.UserCode,
				UserXid = _estimateOperations.Xm8State.UserXid
			};
		}

		/// <summary>
		/// Works like a plain checkout, but the model also receives the retain flag and correction
		/// info, and both are copied onto the task as well.
		/// </summary>
		public IGlobalQueueTask CreateSupplementalCorrectionCheckoutItem(string id, 
			string profileCode, 
			bool retainProjectStatus, 
			SupplementCorrectionInfo supplementCorrectionInfo)
		{
			var checkout = new CheckoutProjectModel(_preferences, _messenger, _estimateOperations, _syncTableOperations, false, _syncProfile, retainProjectStatus, supplementCorrectionInfo);

			return new SuppCorrCheckoutQueueItem
			{
				InstanceId = _estimateOperations.Xm8State.Instance,
				UserCode = _estimateOperations.Xm8State.UserCode,
				UserXid = _estimateOperations.Xm8State.UserXid,
				Model = checkout,
				Identifier = id,
				ProfileCode = profileCode,
				RetainProjectStatus = retainProjectStatus,
				SupplementCorrectionInfo = supplementCorrectionInfo
			};
		}

		/// <summary>
		/// Splits the guids into tasks of at most 15. For 40 guids the loop yields tasks of 15, 15
		/// and 10, and an empty sequence yields an empty list. Take and Skip are deferred, so each
		/// task's AttachmentGuids is a query over the source sequence rather than a copied list.
		/// </summary>
		public List<IGlobalQueueTask> CreateThumbnailDownloadItems(string projectGuid, string profileCode, IEnumerable<string> thumbnailGuids)
		{
			const int maxAttachmentsToDownload = 15;

			// Create Download Queue Items

			var attachmentToDownload = thumbnailGuids.Take(maxAttachmentsToDownload);
			thumbnailGuids = thumbnailGuids.Skip(maxAttachmentsToDownload);

			var items = new List<IGlobalQueueTask>();
			while (attachmentToDownload.Any())
			{
				var item = new DownloadThumbnailQueueItem(_messenger, _preferences.DataDir)
				{
					InstanceId = _estimateOperations.Xm8State.Instance,
					UserCode = _estimateOperations.Xm8State.UserCode,
					UserXid = _estimateOperations.Xm8State.UserXid,
					Identifier = Guid.NewGuid().ToString(),
					ProfileCode = profileCode,
					ProjectGuid = projectGuid,
					AttachmentGuids = attachmentToDownload
				};
				items.Add(item);
				attachmentToDownload = thumbnailGuids.Take(maxAttachmentsToDownload);
				thumbnailGuids = thumbnailGuids.Skip(maxAttachmentsToDownload);
			}

			return items;
		}

		/// <summary>
		/// Unlike thumbnails, all ids go into one task with no batching.
		/// </summary>
		public IGlobalQueueTask CreateVideoThumbnailsDownloadItem(string projectGuid, string profileCode, IEnumerable<string> delimitedIds)
		{
			return new DownloadVideoThumbnailsQueueItem(_preferences.DataDir)
			{
				InstanceId = _estimateOperations.Xm8State.Instance,
				UserCode = _estimateOperations.Xm8State.UserCode,
				UserXid = _estimateOperations.Xm8State.UserXid,
				Identifier = Guid.NewGuid().ToString(),
				ProfileCode = profileCode,
				ProjectGuid = projectGuid,
				AttachmentGuids = delimitedIds
			};
		}

		public IGlobalQueueTask CreateUpdateNotificationTask(string identifier)
		{
			// The state goes to the constructor, and this initializer sets only InstanceId and
			// Identifier.
			return new UpdateNotificationsQueueItem(_estimateOperations.Xm8State)
			{
				InstanceId = _estimateOperations.Xm8State.Instance,
				Identifier = identifier,
			};
		}
	}
}
