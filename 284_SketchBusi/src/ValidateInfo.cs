using System;
using System.Collections.Generic;

using Sketch.Interface.Extras;

using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
	/// <summary>
	/// Passed to ValidateDocument to adjust the validation tests.
	/// </summary>
	[Serializable]
	public class ValidateInfo
	{
		/// <summary>
		/// Flags that adjust validation testing.
		/// </summary>
		[Flags]
		public enum VALIDATE_FLAGS 
		{ 
			VAL_SKIP_ADJACENT_TEST = 0x01, 
			VAL_DO_WALL_INTERSECT_AT_END_TEST = 0x02, 
			VAL_DO_EXTRA_ARCWALL_TEST = 0x04,
			// Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
			CheckConnectedWalls = 0x08,
			// Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
			RESET_AND_VALIDATE_WALL_POLYS = 0x10,
		}
		SktIDs ignores;
		SktIDs adjs;
		SktIDs adjTos;
		SktIDs mergeIgnores;
		SktIDs mergeModIgnores;
		SktIDs mergeVertIgnores;
		SktIDs mergeTempVertIgnores;
		SktIDs coVert;
		SktIDs coVertTemp;
		SktIDs CanBeZeroLen;
		SktIDs movingVerts;
		SktIDs arcTestVerts;
		List<MergeInfo> mergeInfo;
		VALIDATE_FLAGS validateFlags;


		/// <summary>
		/// Construct the information.
		/// </summary>
		public ValidateInfo()
		{
			validateFlags = (VALIDATE_FLAGS) 0;
			ignores = new SktIDs();
			adjs = new SktIDs();
			adjTos = new SktIDs();
			mergeIgnores = new SktIDs();
			mergeModIgnores = new SktIDs();
			mergeVertIgnores = new SktIDs();
			mergeTempVertIgnores = new SktIDs();
			coVert = new SktIDs();
			coVertTemp = new SktIDs();
			CanBeZeroLen = new SktIDs();
			movingVerts = new SktIDs();
			arcTestVerts = new SktIDs();
			mergeInfo = new List<MergeInfo>();
		}


		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="copy">Object from which to copy the validation information.</param>
		public ValidateInfo(ValidateInfo copy)
		{
			// Each list is rebuilt from the source, so later changes to either object do not
			// affect the other. The MergeInfo entries themselves are shared, because only the list
			// is new.
			ignores = new SktIDs(copy.ignores);
			adjs = new SktIDs(copy.adjs);
			adjTos = new SktIDs(copy.adjTos);
			mergeIgnores = new SktIDs(copy.mergeIgnores);
			mergeModIgnores = new SktIDs(copy.mergeModIgnores);
			mergeVertIgnores = new SktIDs(copy.mergeVertIgnores);
			mergeTempVertIgnores = new SktIDs(copy.mergeTempVertIgnores);
			coVert = new SktIDs(copy.coVert);
			coVertTemp = new SktIDs(copy.coVertTemp);
			CanBeZeroLen = new SktIDs(copy.CanBeZeroLen);
			movingVerts = new SktIDs(copy.movingVerts);
			arcTestVerts = new SktIDs(copy.arcTestVerts);
			mergeInfo = new List<MergeInfo>(copy.mergeInfo);
			validateFlags = copy.validateFlags;
		}


		/// <summary>
		/// Adds a info about coincidence merges.
		/// </summary>
		/// <param name="modT">Intersection T for the modified wall</param>
		/// <param name="modVert">The modified vertex</param>
		/// <param name="cand">The merge candidate with which the modified wall intersects.</param>
		private void SetCoVert(double modT, SktID modVert, MergeCandidate cand)
		{
			// The rounded T (0 or 1) selects which end vertex of the candidate wall coincides.
			// coVert and coVertTemp are filled in step so that equal indexes pair up.
			coVert.Add(cand.candWall.GetVertexID(SktMath.RoundDoubleToInt(modT)));
			coVertTemp.Add(modVert);
		}


		/// <summary>
		/// Checks if a wall is an Adjacent ignore.
		/// </summary>
		/// <param name="wall">Wall to check.</param>
		/// <returns>True of wall is an ignore.</returns>
		public bool IsIgnore(SktID wall)
		{
			if (ignores.Contains(wall) ||
				mergeIgnores.Contains(wall))
				return true;
			return false;
		}



		/// <summary>
		/// Copy input ValidateInfo into this one.
		/// </summary>
		/// <param name="srcObj">ValidateInfo that should be copied to this one.</param>
		/// <returns>True on success.</returns>
		public bool CopyFrom(ValidateInfo srcObj)
		{
			// CopyFrom overwrites the exclusion lists but leaves movingVerts and arcTestVerts as
			// they were. It appends merge info to the existing entries rather than replacing them,
			// so call RemoveAllMergeInfo first to avoid duplicates.
			ignores.CopyFrom(srcObj.ignores);
			adjs.CopyFrom(srcObj.adjs);
			adjTos.CopyFrom(srcObj.adjTos);
			mergeIgnores.CopyFrom(srcObj.mergeIgnores);
			mergeModIgnores.CopyFrom(srcObj.mergeModIgnores);
			mergeVertIgnores.CopyFrom(srcObj.mergeVertIgnores);
			mergeTempVertIgnores.CopyFrom(srcObj.mergeTempVertIgnores);
			coVert.CopyFrom(srcObj.coVert);
			coVertTemp.CopyFrom(srcObj.coVertTemp);
			CanBeZeroLen.CopyFrom(srcObj.CanBeZeroLen);
			validateFlags = srcObj.validateFlags;

			// Each MergeInfo is deep-copied through MergeInfo.CopyFrom, so the two objects do not
			// share merge records. The copy constructor differs here, because it shares them.
			for (int i = 0, cnt = srcObj.mergeInfo.Count; i < cnt; i++)
			{
				MergeInfo info = srcObj.mergeInfo[i];
				MergeInfo m = new MergeInfo();
				m.CopyFrom(info);
				AddMergeInfo(m);
			}

			return true;
		}



		/// <summary>
		/// Adds the validation information for the merge.
		/// </summary>
		public void AddMergeValidationInfo()
		{
			int infoCount = mergeInfo.Count;

			for (int infoIdx = 0; infoIdx < infoCount; infoIdx++)
			{
				MergeInfo info = mergeInfo[infoIdx];

				if (info.modWall != null)
				{
					mergeModIgnores.AppendUnique(info.modWall.ID);

					if (info.e0IntersectID.IsValid())
						mergeTempVertIgnores.AppendUnique(info.modWall.V0);
					if (info.e1IntersectID.IsValid())
						mergeTempVertIgnores.AppendUnique(info.modWall.V1);

					MergeCandidate cand;

					// A coincidence is recorded only when the intersection T is 0 or 1. That is
					// the case where the modified wall's end lands on an existing vertex of the
					// candidate wall.
					if (info.e0IntersectID.IsValid() &&
						info.e0IntersectT.EQ0_1())
					{
						// The start end (e0) is matched against the first candidate and the end
						// end (e1) against the last, so the candidates are expected in order along
						// the modified wall.
						cand = info.candidates[0];
						if (cand != null)
							SetCoVert(info.e0IntersectT, info.modWall.V0, cand);
					}

					if (info.e1IntersectID.IsValid() &&
						info.e1IntersectT.EQ0_1())
					{
						cand = info.candidates[info.candidates.Count - 1];
						if (cand != null)
							SetCoVert(info.e1IntersectT, info.modWall.V1, cand);
					}

					MergeCandidate candidate;
					for (int i = 0, num = info.candidates.Count; i < num; i++)
					{
						candidate = info.candidates[i];
						if (candidate.candID.IsValid() && candidate.candWall != null)
						{
							mergeIgnores.AppendUnique(candidate.candID);
							mergeVertIgnores.AppendUnique(candidate.candWall.V0);
							mergeVertIgnores.AppendUnique(candidate.candWall.V1);
						}
					}
				}
			}
		}


		/// <summary>
		/// Remove the validation information for the merge.
		/// </summary>
		public void RemoveMergeValidationInfo()
		{
			// This clears only the lists built by AddMergeValidationInfo. The mergeInfo entries
			// remain, so AddMergeValidationInfo can rebuild them, and RemoveAllMergeInfo discards
			// them separately.
			mergeIgnores.Clear();
			mergeModIgnores.Clear();
			mergeVertIgnores.Clear();
			mergeTempVertIgnores.Clear();
			coVert.Clear();
			coVertTemp.Clear();
		}

		public void RemoveAllMergeInfo()
		{
			mergeInfo.Clear();
		}

		public bool IsModIgnore(SktID wall)
		{
			return mergeModIgnores.Contains(wall);
		}

		public bool IsMergeIgnore(SktID wall)
		{
			if (mergeIgnores.Contains(wall))
				return true;
			return false;
		}

		public bool IsIgnoreVert(SktID vert)
		{
			if (mergeVertIgnores.Contains(vert))
				return true;
			return false;
		}

		public bool IsTempIgnoreVert(SktID vert)
		{
			if (mergeTempVertIgnores.Contains(vert))
				return true;
			return false;
		}

		public bool IsCoincidentVert(SktID vert, SktID tempVert)
		{
			// The lookup uses only the first occurrence of vert. If the same vertex was recorded
			// twice with different temp vertices, the later pairs are never matched.
			int idx = coVert.IndexOf(vert);
			if (idx >= 0)
			{
				if (coVertTemp[idx] == tempVert)
					return true;
			}
			return false;
		}

		public MergeInfo GetFirstMergeInfo()
		{
			return mergeInfo.Count > 0
				? mergeInfo[0]
				: null;
		}

		public void AddMergeInfo(MergeInfo pInfo)
		{
			mergeInfo.Add(pInfo);
		}

		public void RemoveCurrentMergeInfo(int idx)
		{
			mergeInfo.RemoveAt(idx);
		}

		public void SetDisposableWalls(SktIDs disposableWalls)
		{
			// The disposable walls are copied in rather than referenced, yet GetDisposableWalls
			// returns the internal list itself, so callers can modify it directly.
			CanBeZeroLen.CopyFrom(disposableWalls);
		}

		public bool CanBeZeroLength(SktID testWall)
		{
			return CanBeZeroLen.Contains(testWall);
		}

		public VALIDATE_FLAGS GetValidateFlags()
		{
			return validateFlags;
		}

		public void ClearValidateFlags(VALIDATE_FLAGS flagsToClear)
		{
			// This clears only the given bits and leaves the others untouched. For example, with
			// flags 0x03 and an argument of 0x01, the result is 0x02.
			validateFlags &= ~flagsToClear;
		}

		public void SetValidateFlags(VALIDATE_FLAGS flagsToSet)
		{
			validateFlags |= flagsToSet;
		}

		public void AddIgnore(SktID ignore)
		{
			ignores.Add(ignore);
		}

		public void AddAdjacent(SktID adj, SktID adjTo)
		{
			// adjs and adjTos are parallel lists, so each adjacent wall sits at the same index as
			// the wall it is adjacent to.
			adjs.Add(adj);
			adjTos.Add(adjTo);
		}

		public void AddMovingVert(SktID vert)
		{
			movingVerts.Add(vert);
		}

		public SktIDs GetDisposableWalls()
		{
			return CanBeZeroLen;
		}

		public void AddArcTestVert(SktID vert)
		{
			arcTestVerts.Add(vert);
		}

		public bool IsArcTestVert(SktID vert)
		{
			return arcTestVerts.Contains(vert);
		}

		public void RemoveArcTestVertInfo()
		{
			arcTestVerts.Clear();
		}
	}
}
