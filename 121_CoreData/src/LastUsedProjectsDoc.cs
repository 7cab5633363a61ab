/*
 * Keeps a list of up to ten recent projects, each a profile and name pair, in one attribute
 * string. The RecentProjects getter parses that string into RecentProject objects, and its setter
 * formats them back as comma-separated profile|name entries. Every update method reads the list,
 * edits it in memory and assigns it back, so each change rewrites the whole attribute.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Mutable profile and name pair that serves as the parsed form of one stored entry.
	/// </summary>
	public class RecentProject
	{
		#region Constructors

		public RecentProject()
		{ }

		public RecentProject(string profile, string name)
		{
			_name = name;
			_profile = profile;
		}

		#endregion


		#region Name Property

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		#endregion Name Property


		#region Profile Property

		public string Profile
		{
			get { return _profile; }
			set { _profile = value; }
		}

		#endregion Profile Property


		private string _name;
		private string _profile;
	}

	/// <summary>
	/// Class that defines the LAST_USED_PROJECTS_DOC element
	/// </summary>
	public class LastUsedProjectsDoc : XactDoc
	{
		#region Constructors

		public LastUsedProjectsDoc() : base(TAG_ID) { }

		//-------------------

		public LastUsedProjectsDoc(LastUsedProjectsDoc peer) : base(peer) { }

		//-------------------

		public LastUsedProjectsDoc(XactDoc parent) : base(parent, TAG_ID) { }

		//-------------------

		#endregion 

		//-------------------

		/// <summary>
		/// Delete an allocated items.
		/// </summary>
		protected override void DestroySubElements()
		{
		}

		//-------------------

		/// <summary>
		/// Assign from a peer
		/// </summary>
		public void Assign(LastUsedProjectsDoc peer)
		{
			base.Assign(peer);
		}

		//-------------------

		#region RecentProjects Property

		public List<RecentProject> RecentProjects
		{
			get
			{
				// Caps how many raw entries are examined; each entry that does not split into
				// exactly two parts raises the cap by one, while duplicate entries still use up a
				// slot.
				int listSize = 10;
				List<RecentProject> recentProjectArray = new List<RecentProject>(listSize);
				string recentProjectString = ReadString(ATTR_RECENT_PROJECTS);
				// An empty attribute yields one entry with a blank profile and name rather than an
				// empty list.
				if (recentProjectString.Length == 0)
				{
					RecentProject recentProject = new RecentProject("", "");
					recentProjectArray.Add(recentProject);
					return recentProjectArray;
				}
				// RemoveEmptyEntries drops the empty piece left by the leading comma the setter
				// writes, so ",A|x,B|y" gives two entries.
				string[] recentProjectArrayTemp = recentProjectString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

				List<string> usedProjects = new List<string>();

				for (int i = 0; i < recentProjectArrayTemp.Length && i < listSize; ++i)
				{
					if (!usedProjects.Contains(recentProjectArrayTemp[i]))
					{
						string[] strTemp = recentProjectArrayTemp[i].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
						// Example: "A|x" gives profile A and name x; "|x" splits into one part, so
						// it is skipped and the cap rises by one.
						if (strTemp.Length == 2)
						{
							RecentProject recentProject = new RecentProject(strTemp[RECENT_PROJECT_PROFILE_INDEX], strTemp[RECENT_PROJECT_NAME_INDEX]);
							recentProjectArray.Add(recentProject);
							usedProjects.Add(recentProjectArrayTemp[i]);
						}
						else
						{
							++listSize;
						}
					}
				}

				return recentProjectArray;
			}
			set
			{
				string recentProjectString = string.Empty;

				if (value.Count > 0)
				{

					// Only the first ten items of value are written, and duplicate profile|name
					// pairs among them are skipped, so fewer than ten may be stored.
					int listSize = (value.Count < 10 ? value.Count : 10);

					List<string> usedProjects = new List<string>();

					for (int i = 0; i < listSize; ++i)
					{
						RecentProject rCurProj = value[i];
						string strCurProj = rCurProj.Profile + "|" + rCurProj.Name;
						if (!usedProjects.Contains(strCurProj))
						{
							usedProjects.Add(strCurProj);
							// usedProjects already holds the current entry at this point, so a
							// comma is written before every entry, the first included.
							if (usedProjects.Count > 0)
							{
								recentProjectString += ",";
							}
							recentProjectString += strCurProj;
						}
					}
				}

				// An empty value list writes an empty string.
				Write(ATTR_RECENT_PROJECTS, recentProjectString);
			}
		}

		#endregion RecentProjects Property

		//-------------------

		/// <summary>
		/// Gets the XML tag for the element
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_ID; } }

		//-------------------

		public List<RecentProject> DeleteProjectFromRecentProjectsList(string profile, string projectCode)
		{
			// Only the first matching entry is removed; the break also stops the enumeration right
			// after the list changes.
			List<RecentProject> recentProjects = RecentProjects;
			foreach (RecentProject rp in recentProjects)
			{
				if (rp.Profile == profile && rp.Name == projectCode)
				{
					recentProjects.Remove(rp);
					break;
				}
			}
			RecentProjects = recentProjects;

			return recentProjects;
		}

		//-------------------

		public void UpdateRecentProjectsList(string profile, string projectCode)
		{
			// Removing the entry and then inserting it at index zero moves an existing project to
			// the front instead of duplicating it; if the list now holds more than ten, the setter
			// drops the oldest.
			List<RecentProject> recentProjects = DeleteProjectFromRecentProjectsList(profile, projectCode);

			// add at the beginning of the list
			RecentProject newRP = new RecentProject(profile, projectCode);
			recentProjects.Insert(0, newRP);

			RecentProjects = recentProjects;
		}

		//-------------------

		public void UpdateRecentProjectsList(string profile, string oldProjectCode, string newProjectCode)
		{
			List<RecentProject> recentProjects = RecentProjects;
			foreach (RecentProject rp in recentProjects)
			{
				// Renaming keeps the entry's position; if newProjectCode already exists under the
				// same profile, the setter keeps only the earlier of the two.
				if (rp.Profile == profile && rp.Name == oldProjectCode)
				{
					rp.Name = newProjectCode;
					break;
				}
			}
			RecentProjects = recentProjects;
		}

		//-------------------

		private const int RECENT_PROJECT_PROFILE_INDEX = 0;
		private const int RECENT_PROJECT_NAME_INDEX = 1;

		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LAST_USED_PROJECTS_DOC");
		private static readonly XMLTag ATTR_RECENT_PROJECTS = XMLTagStrings.GetTag("RecentProjects");
	}
}
