namespace Ixrerio.Data.ProjDoc
{
	using System;
	using Core.Sys;
	using Core.Data;

	/// <summary>
	/// Ixrerio Doc object to hold a list of Project snapshots
	/// </summary>
	public partial class ProjectSnapshotsDoc : XactDocContainer<ProjectSnapshotDoc>
	{
		#region XML Declarations
		internal static readonly XMLTag
			TAG_NAME		= XMLTagStrings.GetTag("ProjectSnapshots");
		#endregion // XML Declarations

		/// <summary>
		/// Public default constructor
		/// </summary>
		public ProjectSnapshotsDoc()
			: base(TAG_NAME)
		{

		}

		/// <summary>
		/// Parameterized peer constructor
		/// </summary>
		/// <param name="peer"></param>
		public ProjectSnapshotsDoc([NotNull] ProjectSnapshotsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Parameterized parent constructor
		/// </summary>
		/// <param name="parent"></param>
		public ProjectSnapshotsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{

		}

		#region Public interface
		/// <summary>
		/// XML tag
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		/// <summary>
		/// Check if a snapshot name is unique
		/// </summary>
		/// <param name="snapshotName"></param>
		/// <returns></returns>
		public Boolean IsSnapShotNameUnique(String snapshotName)
		{
			// The comparison is exact and case-sensitive.
			if (GetFirst(out ProjectSnapshotDoc snapshotDoc))
				do
				{
					if (snapshotDoc.Name == snapshotName)
						return false;
				}
				while (GetNext(ref snapshotDoc));

			return true;
		}

		/// <summary>
		/// Remove a snapshot from the list
		/// </summary>
		/// <param name="projectSnapshotDoc"></param>
		public void RemoveSnapshot(ProjectSnapshotDoc projectSnapshotDoc)
		{
			Remove(projectSnapshotDoc);
		}

		/// <summary>
		/// New snapshot added from the project
		/// </summary>
		/// <param name="projectSnapshotDocToAdd"></param>
		public void AddCompletedSnapshot(ProjectSnapshotDoc projectSnapshotDocToAdd)
		{
			//
			// Remove any previously added checkpoint
			//
			if (GetFirst(out ProjectSnapshotDoc projectSnapshotDoc))
				do
				{
					// At most one checkpoint is removed, the first auto-created one not yet
					// uploaded, so the list keeps a single pending checkpoint.
					if (!projectSnapshotDoc.UserCreated && !projectSnapshotDoc.Uploaded)
					{
						Remove(projectSnapshotDoc);
						break;
					}
				}
				while (GetNext(ref projectSnapshotDoc));

			//
			// Add the new snapshot
			//
			Add(projectSnapshotDocToAdd);
		}

		/// <summary>
		/// Complete snapshot uploaded to server
		/// </summary>
		public void MarkCompletedSnapshotAsUploaded()
		{
			if (GetFirst(out ProjectSnapshotDoc projectSnapshotDoc))
				do
				{
					// Only the first pending checkpoint is marked, matching the single one that
					// AddCompletedSnapshot leaves in place.
					if (!projectSnapshotDoc.UserCreated && !projectSnapshotDoc.Uploaded)
					{
						projectSnapshotDoc.Uploaded = true;
						return;
					}

				}
				while (GetNext(ref projectSnapshotDoc));
		}

		/// <summary>
		/// Next available xml ID
		/// </summary>
		public Int32 NextAvailableID
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				Int32 maxID = 0;
				var gotSnapShot = GetFirst(out ProjectSnapshotDoc projectSnapshotDoc);
				while (gotSnapShot)
				{
					if (projectSnapshotDoc.ID > maxID)
						maxID = projectSnapshotDoc.ID;

					gotSnapShot = GetNext(ref projectSnapshotDoc);
				}
				// IDs are one past the highest in use, so an empty list starts at 1 and gaps left
				// by removals are never reused.
				return checked(maxID + 1);
			}
		}

		/// <summary>
		/// Add a snapshot to the list
		/// </summary>
		/// <param name="projectSnapshotDoc"></param>
		public void Add(ProjectSnapshotDoc projectSnapshotDoc)
		{
			// The ID and creation time are always overwritten here, so values set by the caller
			// are lost.
			projectSnapshotDoc.ID = NextAvailableID;
			projectSnapshotDoc.DateTime = new XWDateTime(true);
			base.Add(projectSnapshotDoc);
		}

		/// <summary>
		/// Returns the count of all uploaded checkpoints 
		/// </summary>
		/// <returns></returns>
		public Int32 GetChangeNum()
		{
			Int32 changeNum = 0;

			if (GetFirst(out ProjectSnapshotDoc projectSnapshotDoc))
				do
				{
					// Only uploaded checkpoints count; snapshots and the pending checkpoint are
					// excluded.
					if (!projectSnapshotDoc.UserCreated && projectSnapshotDoc.Uploaded)
						changeNum = checked(changeNum + 1);

				}
				while (GetNext(ref projectSnapshotDoc));

			return changeNum;
		}

		/// <summary>
		/// Returns the index to the most recent uploaded checkpoint. If not found checkpoint not yet uploaded. 
		/// If still not found snapshot, if not found base project
		/// </summary>
		/// <returns></returns>
		public Int32 GetDefaultBaselineSnapshotIndex()
		{
			Int32 index = 0; // counter

			// The following indexes hold the
			// uploaded change report
			Int32 baselineUploadedCheckpointIndex = -1;

			// not uploaded change report
			Int32 baselineNotUploadedCheckpointIndex = -1;

			// not uploaded snapshot
			Int32 baselineNotUploadedSnapShotIndex = -1;

			if (GetFirst(out ProjectSnapshotDoc projectSnapshotDoc))
				do
				{
					// Each pass overwrites the matching index, so every category ends up holding
					// its last, most recent position.
					if (!projectSnapshotDoc.UserCreated && projectSnapshotDoc.Uploaded)
						baselineUploadedCheckpointIndex = index;
					else if (!projectSnapshotDoc.UserCreated && !projectSnapshotDoc.Uploaded)
						baselineNotUploadedCheckpointIndex = index;
					else
						baselineNotUploadedSnapShotIndex = index;
					index = checked(index + 1);
				}
				while (GetNext(ref projectSnapshotDoc));

			//
			// see if most recent uploaded checkpoint
			//
			if (baselineUploadedCheckpointIndex != -1) return baselineUploadedCheckpointIndex;

			//
			// See if most recent not uploaded checkpoint
			//
			if (baselineNotUploadedCheckpointIndex != -1) return baselineNotUploadedCheckpointIndex;

			//
			// return most recent snapshot
			//
			return baselineNotUploadedSnapShotIndex;
		}

		/// <summary>
		/// Returns the most recent two snapShots if exist
		/// </summary>
		/// <param name="baselineSnapshot"></param>
		/// <param name="comparisonSnapShot"></param>
		/// <returns></returns>
		public Boolean GetSnapShotsForUploadingChangeReport([CanBeNull] out ProjectSnapshotDoc baselineSnapshot,
			[CanBeNull] out ProjectSnapshotDoc comparisonSnapShot)
		{
			baselineSnapshot = comparisonSnapShot = null;

			//
			// Two most recent snapShpots to compare for the change report
			//
			if (GetLast(out ProjectSnapshotDoc projectSnapshotDoc))
				do
				{
					// Only auto-created entries count here, so user-created snapshots are skipped
					// and never become the baseline or comparison.
					if (!projectSnapshotDoc.UserCreated) // its a checkpoint
					{
						// Walking backwards from the end, the first checkpoint found is the newest
						// and becomes the comparison; the next one is the baseline.
						if (comparisonSnapShot == null)
							comparisonSnapShot = projectSnapshotDoc;
						else
						{
							baselineSnapshot = projectSnapshotDoc;
							return true;
						}
					}
				}
				while (GetPrev(ref projectSnapshotDoc));

			// Fewer than two checkpoints gives false, though the comparison may already be set
			// when exactly one exists.
			return false;
		}
		#endregion // Public interface
	}
}
