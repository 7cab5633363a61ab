/*
 * Builds wall-lining take-off items for a level and passes them to the host's estimate. Execute
 * copies the level's document, finds the same level in the copy by ID, and calls
 * ProduceLiningItems. That method turns the face area of each lined wall side into board and
 * finish items, grouped by group ID. Each group's items are collated and passed to
 * AddItemToEstimate together with that group's existing wall-lining items. Any existing item still
 * in that list afterwards is deleted from the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.Busi
{
	[Serializable]
	public class FrameWallLining : FrameBase, IWallLinging
	{
		#region Public methods

		public FrameWallLining(IHost host, bool isMetric)
			: base(host, isMetric)
		{
		}

		/// <summary>
		/// Execute the algorithm to produce the lining
		/// </summary>
		/// <param name="level">Level where the lining resides.</param>
		/// <returns>True is can execute, false otherwise.</returns>
		public override bool Execute(Level level, bool generateItems)
		{
			// The flag is stored before the null check, so it is updated even when Execute returns
			// false.
			_generateItems = generateItems;

			if (level == null)
			{
				return false;
			}

			// The clone keeps IDs, so the level can be found again by its ID, and the rest of the
			// work reads the clone.
			Document doc = level.Document.CloneKeepIDs<Document>();

			_pLevel = doc.GetByID<Level>(level.ID);
			ProduceLiningItems();

			return true;
		}

		#endregion //Public methods

		#region Private methods

		private void ProduceLiningItems()
		{
			if (_pLevel == null) return;

			var aWall = _pLevel.GetWalls(true);

			// ItemModificationInProgress stays raised while items are added and deleted, and is
			// cleared at the end.
			_iHost.ItemModificationInProgress = true;

			var dimItems = new Dictionary<int, TakeOffItemCollection>();

			if (aWall.Any())
			{
				foreach (Wall pWall in aWall)
				{
					for (var sideIdx = 0; sideIdx < 2; sideIdx++)
					{
						var pSurface = pWall.GetSurface(sideIdx);
						var pGrp = pSurface.GetGroup();

						if (pGrp == null) continue;
						if (pSurface.LiningConstID != LiningConstructionID.None)
						{
							// A lined surface with no SF value adds no items and does not register
							// its group.
							if (pSurface.GetVariable("SF", out var faceArea, null, false))
							{
								var grpId = pGrp.GrpID;

								var ddItem = _iHost.LoadDDItemFromPersistName("SKDDWLB", pSurface.LiningBoard, (long)pWall.ID, pWall.Name);
								var ddItem1 = _iHost.LoadDDItemFromPersistName("SKDDWLF", pSurface.LiningFinish, (long)pWall.ID, pWall.Name);
								// Any setting other than SINGLE counts as two layers. For example,
								// a 120 SF face with a double lining gives 240 SF for both the
								// board and the finish.
								double layerCnt = pSurface.LiningLayer == LiningLayerID.SINGLE ? 1 : 2;
								if (ddItem != null)
								{
									var pTakeOffItem = new TakeOffItem(_isMetric);
									pTakeOffItem.Desc = ddItem.DisplayName;
									pTakeOffItem.Code = ddItem.ItemCode;
									pTakeOffItem.Qty = (faceArea * layerCnt);
									pTakeOffItem.Unit = TakeOffItemUnit.SF;

									if (!dimItems.ContainsKey(grpId))
									{
										dimItems.Add(grpId, new TakeOffItemCollection());
									}

									dimItems[grpId].Add(pTakeOffItem);
								}

								if (ddItem1 != null)
								{
									var pTakeOffItem = new TakeOffItem(_isMetric);
									pTakeOffItem.Desc = ddItem1.DisplayName;
									pTakeOffItem.Code = ddItem1.ItemCode;
									pTakeOffItem.Qty = (faceArea * layerCnt);
									pTakeOffItem.Unit = TakeOffItemUnit.SF;

									if (!dimItems.ContainsKey(grpId))
									{
										dimItems.Add(grpId, new TakeOffItemCollection());
									}

									dimItems[grpId].Add(pTakeOffItem);
								}
							}
						}
						else
						{
							// An unlined side still registers an empty collection for its group,
							// so that group's old wall-lining items are deleted below.
							if (!dimItems.ContainsKey(pGrp.GrpID))
							{
								dimItems.Add(pGrp.GrpID, new TakeOffItemCollection());
							}
						}
					}
				}

				foreach (KeyValuePair<int, TakeOffItemCollection> kvKdp in dimItems)
				{
					if (kvKdp.Value != null)
					{
						kvKdp.Value.Collate();

						var aAlgos = new List<ISketchTransferItemDoc>();

						_iHost.GetAlgorithmItems(kvKdp.Key, (int) AlgorithmType.WallLining, aAlgos);

						foreach (TakeOffItem pTakeOffItem in kvKdp.Value)
						{
							AddItemToEstimate(pTakeOffItem, aAlgos, AlgorithmType.WallLining, kvKdp.Key);
						}

						foreach (ISketchTransferItemDoc pTransferItemDoc in aAlgos)
						{
							_iHost.DeleteLineItem((uint) pTransferItemDoc.RefItemID);
						}
					}
				}
			}
			else
			{
				// With no walls on the level, every wall-lining item for the level's group is
				// deleted.
				var aAlgos = new List<ISketchTransferItemDoc>();

				_iHost.GetAlgorithmItems(_pLevel.GrpID, (int) AlgorithmType.WallLining, aAlgos);

				foreach (ISketchTransferItemDoc pTransferItemDoc in aAlgos)
				{
					_iHost.DeleteLineItem((uint) pTransferItemDoc.RefItemID);
				}
			}

			_iHost.ItemModificationInProgress = false;
		}

		#endregion //Private methods
	}
}
