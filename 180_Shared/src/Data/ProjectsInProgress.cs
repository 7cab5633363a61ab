/*
 * Keeps a process-wide registry of project actions underway, each identified by list type, profile
 * code, project code and action type. Add skips entries already present, Remove drops the first
 * match and IsInProgress reports whether one exists, all under one shared lock. Passing Any as the
 * action type in a query matches an entry with any action.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Data;
using Shared.Interfaces;
using Shared.Managers;

namespace Shared.Data
{
	public static class ProjectsInProgress
	{
		#region Public
		/// <summary>
		/// Any is meant as a query wildcard; if stored through Add, it matches only queries that
		/// also pass Any.
		/// </summary>
		public enum ProjectActionTypeEnum { DownloadEstimateImages, UploadEstimate, Any, DownloadEstimateVideoThumbnails }

		/// <summary>
		/// Add takes _sysObj, as Remove does, so the duplicate check and the insert cannot
		/// interleave with other calls.
		/// </summary>
		public static void Add(SelectedListTypeIndex listType, string profileCode, string projectCode, ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
		{
			lock (_sysObj)
			{
				if (_projs.Where(proj => proj.ArePropertiesEqualTo(listType, profileCode, projectCode, type)).FirstOrDefault() != null)
				{
					return; // don't add duplicates
				}

				_projs.Add(new ProjectInProgress(listType, profileCode, projectCode, type));
			}
		}

		public static void Remove(SelectedListTypeIndex listType, string profileCode, string projectCode, ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
		{
			lock (_sysObj)
			{
				// With Any, this removes just one entry even when several actions are recorded for
				// the project.
				var item = _projs.Where(proj => proj.ArePropertiesEqualTo(listType, profileCode, projectCode, type))
								.FirstOrDefault();

				if (item != null)
				{
					_projs.Remove(item);
				}
			}
		}

		public static bool IsInProgress(SelectedListTypeIndex listType, string profileCode, string projectCode, ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
		{
			lock (_sysObj)
			{
				return _projs.Any(
					proj => proj != null && proj.ArePropertiesEqualTo(listType, profileCode, projectCode, type));
			}
		}
		#endregion


		#region Private
		private static List<ProjectInProgress> _projs = new List<ProjectInProgress>();
		private static object _sysObj = new object();

		private class ProjectInProgress
		{
			public ProjectInProgress(SelectedListTypeIndex listType, string profileCode, string projectCode, ProjectActionTypeEnum actionType)
			{
				_listType = listType;
				_profileCode = profileCode;
				_projectCode = projectCode;
				_actionType = actionType;
			}

			public bool ArePropertiesEqualTo(SelectedListTypeIndex listType, string profileCode, string projectCode, ProjectActionTypeEnum actionType)
			{
				// Null codes never match, so an entry added with a null profile or project code
				// can never be found or removed, and each such Add stores another entry.
				var baseEqual = _listType == listType
								&& _profileCode != null && _profileCode == profileCode
								&& _projectCode != null && _projectCode == projectCode;

				if (actionType == ProjectActionTypeEnum.Any)
				{
					return baseEqual;
				}

				return baseEqual && _actionType == actionType;
			}

			private SelectedListTypeIndex _listType;
			private string _profileCode;
			private string _projectCode;
			private ProjectActionTypeEnum _actionType;
		}
		#endregion
	}
}
