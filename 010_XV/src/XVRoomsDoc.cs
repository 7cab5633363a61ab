/*
 * Presents the leaf groupings under one root grouping as a filtered list of rooms. GetFirst and
 * GetNext walk the leaves of the root and skip any leaf that fails CheckRoomAgainstFilter. Count,
 * MarkAll, AllRequiredSectionsSeen and the ordered insert in Add all reuse that walk, so the
 * active filter changes their results. Each filter setter calls ClearFilter first, so after a
 * setter only that one filter is on. The root is either shared with a peer, or, when copied, a new
 * GroupingDoc built from the peer's root.
 */
using Core.Sys;
using Core.Data.Estimation;
using Ixrerio.Data.ProjDoc;

namespace XV
{
	public class XVRoomsDoc
	{
		public GroupingDoc _pGrpRoot;
		public bool _isCopy;
		public bool _excludeAttachedAndGarages;
		public bool _excludeKitchensAndBathrooms;
		public bool _includeOnlyKitchensAndBathrooms;
		public bool _includeOnlyAttachedAndGarages;
		public bool _includeOnlySiteBuiltAdditions;
		public bool _includeOnlyBathrooms;
		public int _includeOnlyType;
		private XVData _xvData;
		private string _excludeRoom;

		/// <summary>
		/// Value of _includeOnlyType that means no type filter; CheckRoomAgainstFilter skips the
		/// type test when it holds this value.
		/// </summary>
		private const int NoTypeFilter = 33;

		public XVRoomsDoc(XVData xvData)
		{
			_xvData = xvData;
			_isCopy = false;
			ClearFilter();

			// The cast requires EstData to be a ProjectDoc; any other type throws
			// InvalidCastException here.
			_pGrpRoot = ((ProjectDoc)_xvData.EstData).RootGroup;
		}

		public XVRoomsDoc(XVRoomsDoc pPeer)
		{
			_xvData = pPeer._xvData;
			InitXVRoomsDoc(pPeer, false);
		}

		public XVRoomsDoc(XVRoomsDoc pPeer, bool isCopy)
		{
			_xvData = pPeer._xvData;
			InitXVRoomsDoc(pPeer, isCopy);
		}

		/// <summary>
		/// With isCopy and a non-null peer root, the root becomes a new GroupingDoc built from the
		/// peer's root and _isCopy is set. Otherwise the peer's root object is shared, so a null
		/// peer root stays null.
		/// </summary>
		public void InitXVRoomsDoc(XVRoomsDoc pPeer, bool isCopy)
		{
			_pGrpRoot = null; // start by assuming we're not going to get a peer.
			_isCopy = false;
			_excludeAttachedAndGarages = pPeer._excludeAttachedAndGarages;
			_excludeKitchensAndBathrooms = pPeer._excludeKitchensAndBathrooms;
			_includeOnlyKitchensAndBathrooms = pPeer._includeOnlyKitchensAndBathrooms;
			_includeOnlyAttachedAndGarages = pPeer._includeOnlyAttachedAndGarages;
			_includeOnlyBathrooms = pPeer._includeOnlyBathrooms;
			_includeOnlyType = pPeer._includeOnlyType;
			_includeOnlySiteBuiltAdditions = pPeer._includeOnlySiteBuiltAdditions;

			if (isCopy)
			{
				if (pPeer._pGrpRoot != null)
				{
					_pGrpRoot = new GroupingDoc(pPeer._pGrpRoot);
					_isCopy = true;
				}
				else
				{
					_pGrpRoot = null;
					_isCopy = false;
				}
			}
			else
			{
				_pGrpRoot = pPeer._pGrpRoot;
				_isCopy = false;
			}
		}


		public XVData XVData { get { return _xvData; } }
		public void SetGroupingRoot(GroupingDoc pGrpRoot)
		{
			// The current root must be non-null, since the new root is cloned into the existing
			// object rather than assigned.
			_pGrpRoot.CloneReferenceFrom(pGrpRoot);
			_isCopy = false;
		}
		/// <summary>
		/// Keeps rooms ordered by type, then by description. For example, a new Kitchen "B" among
		/// Kitchen "A" and Kitchen "C" goes to InsertGroup with "C", the first room that sorts
		/// after it. A Final room never sorts later by type. Only rooms that pass the filter are
		/// scanned, so the filter affects the position.
		/// </summary>
		public void Add(XVRoomDoc pNewDoc)
		{
			Core.Data.Estimation.GroupingType theType = pNewDoc.Type;
			string theDesc = pNewDoc.Desc;
			XVRoomDoc pDoc = new XVRoomDoc();
			if (GetFirst(pDoc))
			{
				do
				{
					Core.Data.Estimation.GroupingType docType = pDoc.Type;
					string docDesc = pDoc.Desc;
					if (((docType > theType) && (docType != Core.Data.Estimation.GroupingType.Final)) ||
						((docType == theType) && (string.Compare(docDesc, theDesc) > 0)))
					{
						pNewDoc.XVRooms = this;
						_xvData.EstData.InsertGroup(pDoc, pNewDoc);
						return;
					}
				} while (GetNext(pDoc, pDoc));
			}

			// Set the context pointers
			pNewDoc.XVRooms = this;
			// No filtered room sorts after the new one, so it is attached to the root.
			_xvData.EstData.AttachGroup(_pGrpRoot, pNewDoc);
			return;
		}
        /// <summary>
        /// Attaches the room with no ordering and no filter check.
        /// </summary>
        public void AddToEnd(XVRoomDoc pDoc)
        {
            // Set the context pointers
            pDoc.XVRooms = this;
            _xvData.EstData.AttachGroup(_pGrpRoot, pDoc);
        }
		/// <summary>
		/// The search runs under this root and ignores the filter. The doc is linked to this list
		/// even when nothing is found.
		/// </summary>
		public bool GetFromCode(string code, XVRoomDoc doc)
		{
			doc.XVRooms = this;
			GroupingDoc pFind = new GroupingDoc();
			bool found = _pGrpRoot.GetFromCode(code, out pFind);
			if (found)
				doc.CloneReferenceFrom(pFind);
			return found;
		}
		public bool GetFromID(int id, XVRoomDoc doc)
		{
			doc.XVRooms = this;
			GroupingDoc pGrpDoc;
			// The search runs over the whole project document, not just this root, and ignores the
			// filter.
			bool found = ((ProjectDoc)_xvData.EstData).Get(id, out pGrpDoc);
			if (found)
				doc.CloneReferenceFrom(pGrpDoc);
			return found;
		}

		public bool GetFirst(XVRoomDoc pDoc)
		{
			GroupingDoc pGrpDoc = new GroupingDoc();
			if (_pGrpRoot.GetFirstLeaf(out pGrpDoc))
			{
				do
				{
					// The leaf is cloned into pDoc before the test because the filter reads the
					// room's type and code from pDoc.
					pDoc.CloneReferenceFrom(pGrpDoc);
					if (CheckRoomAgainstFilter(pDoc))
					{
						pDoc.XVRooms = this;
						return true;
					}
				} while (_pGrpRoot.GetNextLeaf(pDoc, out pGrpDoc));
				pDoc.ResetDoc();				// in case there weren't any that got filtered in
			}
			return false;
		}

		public bool GetNext(XVRoomDoc doc, XVRoomDoc nextDoc)
		{
			GroupingDoc pGrpDoc;
			// The next leaf is found from doc before nextDoc is overwritten. This lets callers
			// pass the same object as both arguments, as the loops here do.
			if (_pGrpRoot.GetNextLeaf(doc, out pGrpDoc))
			{
				do
				{
					nextDoc.CloneReferenceFrom(pGrpDoc);
					if (CheckRoomAgainstFilter(nextDoc))
					{
						nextDoc.XVRooms = this;
						return true;
					}
				} while (_pGrpRoot.GetNextLeaf(nextDoc, out pGrpDoc));
				nextDoc.ResetDoc();				// in case there weren't any that got filtered in
			}
			return false;
		}

		/// <summary>
		/// Counts only the rooms that pass the current filter.
		/// </summary>
		public int Count()
		{
			int c = 0;
			XVRoomDoc pDoc = new XVRoomDoc();
			if (GetFirst(pDoc))
			{
				do
				{
					c++;
				} while (GetNext(pDoc, pDoc));
			}
			return c;
		}

		public int NextAvailID { get { return _pGrpRoot.NextAvailID;} }

		public void MarkAll(Ixrerio.Busi.EstimateData.GroupMarks grpMarks)
		{
			// Unmarks first, so the marks end up matching exactly the rooms that pass the current
			// filter.
			grpMarks.UnmarkAll();
			XVRoomDoc pDoc = new XVRoomDoc();
			if (GetFirst(pDoc))
			{
				do
				{
					grpMarks.Mark(pDoc.ID);
				} while (GetNext(pDoc, pDoc));
			}
		}

		public void ClearFilter()
		{
            _excludeAttachedAndGarages = false;
            _excludeKitchensAndBathrooms = false;
            _includeOnlyKitchensAndBathrooms = false;
            _includeOnlySiteBuiltAdditions = false;
            _includeOnlyAttachedAndGarages = false;
            _includeOnlyBathrooms = false;
            _includeOnlyType = NoTypeFilter;
            _excludeRoom = string.Empty;
        }

		public void ExcludeAttachedAndGarages()
		{
			ClearFilter();
			_excludeAttachedAndGarages = true;
		}
		public void IncludeOnlyKitchensAndBathrooms()
		{
			ClearFilter();
			_includeOnlyKitchensAndBathrooms = true;
		}

		public void IncludeOnlyBathrooms()
		{
			ClearFilter();
			_includeOnlyBathrooms = true;
		}
		public void IncludeOnlySiteBuiltAdditions()
		{
			ClearFilter();
			_includeOnlySiteBuiltAdditions = true;
		}

		public void IncludeOnlyType(Core.Data.Estimation.GroupingType type)
		{
			ClearFilter();
			_includeOnlyType = (int) type;
		}

		/// <summary>
		/// Check to see if the appraisal has all required sections for all rooms. 
		/// </summary>
        public bool AllRequiredSectionsSeen()
        {
            // With no rooms passing the filter, the loop never runs and the result is true.
            XVRoomDoc pDoc = new XVRoomDoc();
            if(GetFirst(pDoc))
            {
                do    
                {
                    if(!pDoc.AllRequiredSectionsSeen())
                        return false;
                }while(GetNext(pDoc, pDoc));
            }
            return true;
        }

		/// <summary>
		/// The tests run in order, and the first one that fails rejects the room. The XVData type
		/// check applies under every filter. For example, after IncludeOnlyBathrooms, a Kitchen
		/// passes the earlier tests and is rejected by the IsBathType test.
		/// </summary>
		private bool CheckRoomAgainstFilter(XVRoomDoc room)
		{
			Core.Data.Estimation.GroupingType type = room.Type;

			if (!_xvData.IsAllowedGrpType((int)type))
				return false;

            // if we're excluding attached rooms and this is one...
            if(_excludeAttachedAndGarages && GroupingRoutines.IsAttachedType(type))
                return false;
            if(_excludeKitchensAndBathrooms)
            {
                if((type == Core.Data.Estimation.GroupingType.Kitchen) || room.IsBathType)
                    return false;
            }
            if(_excludeRoom == room.Code)
                return false;
            if(_includeOnlyKitchensAndBathrooms)
            {
                if((type != Core.Data.Estimation.GroupingType.Kitchen) && (room.IsBathType == false))
                    return false;
            }
            if(_includeOnlyBathrooms)
            {
                if(!room.IsBathType)
                    return false;
            }
			if (_includeOnlySiteBuiltAdditions)
			{
                if (!GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(type))
                    return false;
			}
			if(_includeOnlyAttachedAndGarages)
			{
                if(!GroupingRoutines.IsAttachedType(type))
                    return false;
			}
            // The stored type is compared as an int against the no-filter value, and then against
            // the room's type.
            if (_includeOnlyType != NoTypeFilter)
            {
                if ((int)type != _includeOnlyType)
                    return false;
            }
			return true;
		}

	}
}
