/*
 * Creates and deletes custom albums by adding or removing PersonalGroupingDoc nodes under the
 * estimate's personal root group, then calls the grouping doc handler so the album tree follows.
 * New ids come from the last id this instance generated, or from a recursive scan for the highest
 * id in use.
 */
using System;
using System.Linq;
using Shared.Forms;
using Shared.Xm8Operations;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using Shared.Logging;

namespace Shared.Project
{
	public class PhotoAlbumManager : IPhotoAlbumManager
	{
		#region Constants
		/// <summary>
		/// Ids up to this value are never generated: if the highest id in use is 2, the next id is
		/// max(2, 3) + 1 = 4.
		/// </summary>
		public const int HighestReservedGroupId = 3;
		#endregion

		readonly EstData _estData;
		readonly IXm8ItemEntryOperations _xm8ItemOps;
		readonly IPhotoAlbumGroupingDocHandler _docHandler;
		/// <summary>
		/// Stays -1 until this instance creates an album with a generated id.
		/// </summary>
		int _lastGroupID = -1;

		public PhotoAlbumManager(IProjectModel project, IPhotoAlbumGroupingDocHandler docHandler)
		{
			_estData = project.EstimateData;
            _xm8ItemOps = new Xm8ItemEntryOperations(project.EDPL, project.SketchOperations);
			_docHandler = docHandler;
		}

		public IPhotoAlbumModel CreateCustomAlbum(string name)
		{
			PersonalGroupingDoc doc;

			var preliminaryGroupId =
				FormsPhotoAlbumHelper.PreliminaryGroupingDocId;

			// The preliminary report name gets the fixed preliminary id, but only while no group
			// with that id exists; a second album with that name falls through to a generated id.
			if (name == Res.RS.PRELIMINARY_REPORT_ALBUM_NAME &&
				!_xm8ItemOps.GetPersonalGroupingDoc(
					preliminaryGroupId,
					out PersonalGroupingDoc _))
			{
				doc = new PersonalGroupingDoc
				{
					ID = FormsPhotoAlbumHelper.PreliminaryGroupingDocId,
					Desc = name
				};
			}
			else
			{
				doc = new PersonalGroupingDoc
				{
					ID = NextAvailableGroupID(),
					Desc = name
				};

				_lastGroupID = doc.ID;
			}

			_estData.EstimateDoc.PersonalRootGroup.Add(doc);

			MediaLogger.CustomAlbumAdded();

			return _docHandler.AddedCustomAlbum(doc.ID);
		}

		public int DeleteCustomAlbum(IPhotoAlbumModel album)
		{
			if(!album.ID.StartsWith(PersonalGroupingDoc.IDPrefix, StringComparison.InvariantCulture))
			{
				throw new ArgumentException("method may only be used for albums representing personal folders");
			}

			// The part after the prefix is parsed as the group id, for example "12" gives 12; if
			// the remainder isn't numeric, int.Parse throws.
			var groupID = int.Parse(album.ID.Remove(0, PersonalGroupingDoc.IDPrefix.Length));

			// The personal root itself is never removed; only its photo assignments are cleared
			// below.
			if (groupID != _estData.PersonalRootGrpID)
			{
				if (!_xm8ItemOps.GetPersonalGroupingDoc(groupID, out PersonalGroupingDoc deleteMe) ||
					!deleteMe.GetGroupParent(out PersonalGroupingDoc parent))
				{
					return -1;
				}

				// Deleting a custom album moves its children to the level the album was at prior to deletion
				foreach (var personalGroupingDoc in deleteMe.Items
					.Select(x => x as PersonalGroupingDoc).ToList())
				{
					personalGroupingDoc.MoveBefore(deleteMe);
				}

				parent.Remove(deleteMe);
			}

			// but get all photos assigned to the deleted album out of it
			// onHandler shouldnt need to worry about that as the PhotoAlbumModels
			// get reset and thus forget their media when an album is deleted
			foreach (var image in _estData.EstimateDoc.Images.Items.Where(
				image => image.FilterID == album.ID))
			{
				image.FilterID = string.Empty;
			}

			MediaLogger.CustomAlbumDeleted();

			return _docHandler.RemovedCustomAlbum(groupID);
		}

		int NextAvailableGroupID()
		{
			// Fast path: if the id right after the last generated one is free, it is used without
			// scanning the tree.
			if (_lastGroupID > -1 && !_xm8ItemOps.GetPersonalGroupingDoc(_lastGroupID + 1, out PersonalGroupingDoc doc))
			{
				return _lastGroupID + 1;
			}

			var candidate = Math.Max(HighestGroupID(), HighestReservedGroupId) + 1;
			return candidate;
		}

		// recursively iterates through the PersonalRootGrouping Document and returns the highest id that was found
		int HighestGroupID(int groupID = -1)
		{
			groupID = groupID == -1 ? _estData.PersonalRootGrpID : groupID;

			if (!_xm8ItemOps.GetPersonalGroupingDoc(groupID, out PersonalGroupingDoc groupingDoc))
			{
				// When a group has no document, its own id counts as the highest.
				return groupID;
			}

			if (groupingDoc.GetFirst(out PersonalGroupingDoc child))
			{
				do
				{
					groupID = Math.Max(groupID, HighestGroupID(child.ID));
				}
				while (groupingDoc.GetNext(ref child));
			}

			return groupID;
		}
	}
}
