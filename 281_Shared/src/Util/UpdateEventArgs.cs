/*
 * Carries the result of a project operation to listeners: an action string, the project key and
 * any renamed key, whether the project is local, a message, progress and a lock-broken flag.
 * Constructors chain to two that set the fields; a boolean result becomes "Success" or "Error".
 * IsLocal and ListType are kept in step, one derived from the other. Success is read from the
 * action string by ruling out known failure strings.
 */
using System;

using Ixrerio.Interface.ITables;

using Shared.Data;

namespace Shared.Util
{
	public class UpdateEventArgs
	{
		public string Action {
			get;
			private set;
		}
		public EstimatePrimaryKey EstKey {
			get;
			private set;
		}
		public EstimatePrimaryKey RenamedEstKey {
			get;
			private set;
		}
		public bool IsLocal {
			get;
			private set;
		}
		public string Message {
			get;
			set;
		}
		public SelectedListTypeIndex ListType {
			get;
			private set;
		}
		public float Progress {
			get;
			set;
		}
		public bool IsLockBroken {	// for Action Type -> "ProcessEnd"
			get; set;
		}
		/// <summary>
		/// Every constructor defaults this to UploadEstimate unless a type is passed.
		/// </summary>
		public ProjectsInProgress.ProjectActionTypeEnum ActionType { get; set; }

		public UpdateEventArgs (bool succeeded, EstimatePrimaryKey estKey, bool isLocal, string message = null) : 
			this(succeeded, estKey, null, isLocal, message, ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate)
		{
		}

		/// <summary>
		/// true becomes "Success" and false "Error", which Success then reports as failed.
		/// </summary>
		public UpdateEventArgs (bool succeeded, EstimatePrimaryKey estKey, EstimatePrimaryKey renamedEstKey, bool isLocal, string message = null, ProjectsInProgress.ProjectActionTypeEnum type = ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate) :
			this(succeeded == true ? "Success" : "Error", estKey, renamedEstKey, isLocal, message, type)
		{
		}

		public UpdateEventArgs (string action, EstimatePrimaryKey estKey, bool isLocal, string message = null, ProjectsInProgress.ProjectActionTypeEnum type = ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate) : this (action, estKey, null, isLocal, message, type)
		{
		}

		public UpdateEventArgs (string action, EstimatePrimaryKey estKey, EstimatePrimaryKey renamedEstKey, bool isLocal, string message = null, ProjectsInProgress.ProjectActionTypeEnum type = ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate)
		{
			Action = action;
			EstKey = estKey;
			RenamedEstKey = renamedEstKey;
			IsLocal = isLocal;
			// Derived from isLocal: true gives LocalList, false gives CloudProjectList.
			ListType = IsLocal ? SelectedListTypeIndex.LocalList : SelectedListTypeIndex.CloudProjectList;
			Message = message;
			ActionType = type;
		}

		/// <summary>
		/// Reverse of the other setters: IsLocal is true only for LocalList; RenamedEstKey stays
		/// null, Progress 0 and IsLockBroken false.
		/// </summary>
		public UpdateEventArgs(string action, EstimatePrimaryKey estKey, SelectedListTypeIndex listType, string message = null, ProjectsInProgress.ProjectActionTypeEnum type = ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate)
		{
			Action = action;
			EstKey = estKey;
			ListType = listType;
			IsLocal = ListType == SelectedListTypeIndex.LocalList;
			Message = message;
			ActionType = type;
		}

		public UpdateEventArgs (string action, EstimatePrimaryKey estKey, bool isLocal, string message, float progress, bool isLockBroken = false, ProjectsInProgress.ProjectActionTypeEnum type = ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate) : this (action, estKey, null, isLocal, message, progress, isLockBroken, type)
		{
		}
		/// <summary>
		/// Only the progress constructors set Progress and IsLockBroken; the others leave them at 0
		/// and false.
		/// </summary>
		public UpdateEventArgs (string action, EstimatePrimaryKey estKey, EstimatePrimaryKey renamedEstKey, bool isLocal, string message, float progress, bool isLockBroken = false, ProjectsInProgress.ProjectActionTypeEnum type = ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate)
		{
			Action = action;
			EstKey = estKey;
			RenamedEstKey = renamedEstKey;
			IsLocal = isLocal;
			ListType = IsLocal ? SelectedListTypeIndex.LocalList : SelectedListTypeIndex.CloudProjectList;
			Progress = progress;
			Message = message;
			IsLockBroken = isLockBroken;
			ActionType = type;
		}

		public bool IsProcessBeginOrEnd {
			get {
				// Exact, case-sensitive comparison of the action string.
				return Action == "ProcessBegin" || Action == "ProcessEnd";
			}
		}

		public bool Success {
			get {
				// True for any action not among these four failure strings, so "ProcessBegin",
				// unknown strings and a null action all count as success.
				return Action != "Error"
					&& Action != "PROJECT_CHECKED_OUT_CONFLICT"
					&& Action != "CompleteFailed"
					&& Action != "PROJECT_CHECKED_OUT_CONFLICT_AND_NOT_FOUND";
			}
		}
	}
}
