using System;
using Core.Sys;
namespace Ixrerio.Data.ProjDoc
{
	public partial class PTPaymentsDoc : Core.Sys.XactDocContainer<PTPaymentDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_PAYMENTS");

		public PTPaymentsDoc()
			: base(TAG_NAME)
		{
		}

		public PTPaymentsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public PTPaymentsDoc([NotNull] PTPaymentsDoc peer)
			: base(peer)
		{
		}

		protected override XMLTag EleTag
		{
			get { return PTPaymentsDoc.TAG_NAME; }
		}

		public void AddAfter(PTPaymentDoc afterPaymentDoc, [NotNull] PTPaymentDoc newPaymentDoc)
		{
			if (afterPaymentDoc == null)
				this.Add(newPaymentDoc);
			else
				this.AddChildAfter(afterPaymentDoc, newPaymentDoc);
		}

		public bool GetNth(int n, out PTPaymentDoc doc)
		{
			PTPaymentDoc result = new PTPaymentDoc();
			if (this.GetNthChild(n, result))
			{
				doc = result;
				return true;
			}
			doc = null;
			return false;
		}

		internal static double GetAmountFromPaymentDists([NotNull] CoverageIDList covIDList, [NotNull] PTPaymentDoc payment)
		{
			double amount = 0.0;
			PTPaymentDistsDoc distDocs = payment.PTPaymentDists;

			PTPaymentDistDoc distDoc;
			if (distDocs.GetFirst(out distDoc))
			{
				do
				{
					if (covIDList.Contains(distDoc.CoverageID))
						amount += distDoc.Amount;
				} while (distDocs.GetNext(ref distDoc));
			}
			return SysMath.Round(amount, 2);
		}

		internal static double GetAmountFromPaymentDists(int covID, int subCovID, [NotNull] PTPaymentDoc payment)
		{
			double amount = 0.0;
			PTPaymentDistDoc distDoc;
			foreach (object node in payment.PTPaymentDists)
			{
				distDoc = (PTPaymentDistDoc)node;
				if (covID == distDoc.CoverageID)
				{
					foreach (PTPaymentSubDistDoc subNode in distDoc.PTPaymentSubDists)
					{
						if (subCovID < 0 || subCovID == subNode.SubCoverageID)
						{
							amount += subNode.Amount;
						}
					}
				}
			}
			return SysMath.Round(amount, 2);
		}

		internal static double GetACVAmountFromPaymentDists([NotNull] CoverageIDList covIDList, [NotNull] PTPaymentDoc payment)
		{
			double amount = 0.0;
			PTPaymentDistsDoc distDocs = payment.PTPaymentDists;
			PTPaymentDistDoc distDoc;
			if (distDocs.GetFirst(out distDoc))
			{
				do
				{
					if (covIDList.Contains(distDoc.CoverageID))
						amount += distDoc.ACVAmount;
				} while (distDocs.GetNext(ref distDoc));
			}
			return SysMath.Round(amount, 2);
		}

		internal static double GetACVAmountFromPaymentDists([NotNull] ProjectDoc projDoc, int covID, int subCovID, [NotNull] PTPaymentDoc payment)
		{
			double amount = 0.0;
			PTPaymentDistsDoc distDocs = payment.PTPaymentDists;
			PTPaymentDistDoc distDoc;
			if (distDocs.GetFirst(out distDoc))
			{
				do
				{
					if (distDoc.CoverageID == covID)
					{
						if (projDoc.IsDefect50982FlagSet())
						{
							// A dist with subID of 0 means that subdist does not exist
							if (subCovID == 0)
								amount += distDoc.ACVAmount;

							// If only coverages with a non-zero subcoverage part(bldg, contents, etc) are paid,
							// a subdist with subID = 0 is created to make up for the balance up to the dist
							// level. We need to subtrack the subdist with subID = 0 from the current dist.
							foreach (PTPaymentSubDistDoc subDoc in distDoc.PTPaymentSubDists)
							{
								// For normal code path of paying building, "Coverage A - Dwelling", the
								// subCovID is kept 0. So only amount from the subdist with subID = 0
								// needs to be picked. This case is taken care of be the code segment below.

								// i.e. GetACVPaymentTotal( building )
								if (subCovID == 0)
								{
									amount -= subDoc.ACVAmount;
								}
								// For code path of all cases except paying building, "Coverage A - Dwelling" the 
								// subCovID is an actually part of the coverage part (bldg, contents, etc)
								// for paying a specific subcoverage. We need to include subdist with subID = 0
								// for amount calculation. The includes the following 2 cases:

								// i.e. GetACVPaymentTotal( garage, 1003, -1 )
								// i.e. GetACVPaymentTotal( garage, 1003, 4003 )			// Paying for line item 4003
								else if (subCovID == -1 || subDoc.SubCoverageID == subCovID)
								{
									amount += subDoc.ACVAmount;
								}
							}
						}
						else
						{
							foreach (PTPaymentSubDistDoc subDoc in distDoc.PTPaymentSubDists)
							{
								if (subDoc.SubCoverageID == subCovID)
								{
									amount += subDoc.ACVAmount;
								}
							}
						}
					}
				} while (distDocs.GetNext(ref distDoc));
			}
			return SysMath.Round(amount, 2);
		}

		internal static double GetRCAmountFromPaymentDists([NotNull] CoverageIDList covIDList, [NotNull] PTPaymentDoc payment, PaymentTrackerDoc snapshot)
		{
			double amount = 0.0;
			PTPaymentDistsDoc distDocs = payment.PTPaymentDists;
			PTPaymentDistDoc distDoc;

			if (distDocs.GetFirst(out distDoc))
			{
				do
				{
					if (covIDList.Contains(distDoc.CoverageID))
					{
						CoverageIDList covIDOfDist = new CoverageIDList();
						covIDOfDist.Add(distDoc.CoverageID);

						double distCR = distDoc.Deferred;

						// If ACV has been paid in full, total RC = Deferred, no adjustment necessary.
						// Otherwise we need to get the amount of payments that came from ACV. This
						// amount may be less than the amount from RC ( ACV < Deferred).
						double distACVPart = distDoc.ACVAmount - (snapshot == null ? 0.0 : snapshot.GetTotalACVOfCreditItems(covIDOfDist, false));
						if (SysMath.CompareDoubles(distACVPart, 0.0) < 0)
							distCR += distACVPart;

						// ACV may have underpaid in some special cases, groundcover payment > gc rc available,
						// if ACV underpaid RC will < 0. Need to normalize RC to 0 instead of < 0
						amount += Math.Max(distCR, 0.0);
					}
				} while (distDocs.GetNext(ref distDoc));
			}
			return SysMath.Round(amount, 2);
		}

		internal static double GetRCAmountFromPaymentDists([NotNull] ProjectDoc projDoc, int covID, int subCovID, [NotNull] PTPaymentDoc payment, PaymentTrackerDoc snapshot)
		{
			double amount = 0.0;
			PTPaymentDistsDoc distDocs = payment.PTPaymentDists;
			PTPaymentDistDoc distDoc;

			if (distDocs.GetFirst(out distDoc))
			{
				do
				{
					if (distDoc.CoverageID == covID)
					{
						if (projDoc.IsDefect50982FlagSet())
						{
							if (subCovID == 0)
							{
								// A dist with subID of 0 means that subdist does not exist
								CoverageIDList covIDOfDist = new CoverageIDList();
								covIDOfDist.Add(covID);

								double distCR = distDoc.Deferred;
								double distACVPart = distDoc.ACVAmount - (snapshot == null ? 0.0 : snapshot.GetTotalACVOfCreditItems(covIDOfDist, false));
								if (SysMath.CompareDoubles(distACVPart, 0.0) < 0)
									distCR += distACVPart;

								amount += Math.Max(distCR, 0.0);
							}

							// If only coverages with a non-zero subcoverage part(bldg, contents, etc) are paid,
							// a subdist with subID = 0 is created to make up for the balance up to the dist
							// level. We need to subtrack the subdist with subID = 0 from the current dist.
							foreach (PTPaymentSubDistDoc subDoc in distDoc.PTPaymentSubDists)
							{
								// For normal code path of paying building, "Coverage A - Dwelling", the
								// subCovID is kept 0. So only amount from the subdist with subID = 0
								// needs to be picked. This case is taken care of be the code segment below.

								// i.e. GetRCPaymentTotal( building )
								if (subCovID == 0 || subCovID == -1 || subDoc.SubCoverageID == subCovID)
								{
									double subRC = subDoc.Deferred;
									double distACVPart = subDoc.ACVAmount - (snapshot == null ? 0.0 : snapshot.GetTotalACVOfCreditItems(covID, subDoc.SubCoverageID, false));
									if (SysMath.CompareDoubles(distACVPart, 0.0) < 0)
										subRC += distACVPart;

									// For code path of all cases except paying building, "Coverage A - Dwelling" the 
									// subCovID is an actually part of the coverage part (bldg, contents, etc)
									// for paying a specific subcoverage. We need to include subdist with subID = 0
									// for amount calculation. The includes the following 2 cases:

									// i.e. GetRCPaymentTotal( garage, 1003, -1 )
									// i.e. GetRCPaymentTotal( garage, 1003, 4003 )			// Paying for line item 4003
									if (subCovID == 0)
										amount -= Math.Max(subRC, 0.0);
									else
										amount += Math.Max(subRC, 0.0);
								}
							}
						}
						else
						{
							foreach (PTPaymentSubDistDoc subDoc in distDoc.PTPaymentSubDists)
							{
								if (subDoc.SubCoverageID == subCovID)
								{
									double subRC = subDoc.Deferred;

									double distACVPart = subDoc.ACVAmount - (snapshot == null ? 0.0 : snapshot.GetTotalACVOfCreditItems(covID, subCovID, false));
									if (SysMath.CompareDoubles(distACVPart, 0.0) < 0)
										subRC += distACVPart;

									amount += Math.Max(subRC, 0.0);
								}
							}
						}
					}
				} while (distDocs.GetNext(ref distDoc));
			}
			return SysMath.Round(amount, 2);
		}

		#region GetPaidAmountByCov
		public double GetNonLossOfUsePaymentsTotal([NotNull] CoverageIDList covIDList)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType != PTPaymentType.LossOfUse)
					{
						amount += PTPaymentsDoc.GetAmountFromPaymentDists(covIDList, doc);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetNonLossOfUsePaymentsTotal(int covID, int subCovID)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType != PTPaymentType.LossOfUse)
					{
						amount += PTPaymentsDoc.GetAmountFromPaymentDists(covID, subCovID, doc);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetAdvancedPaymentsTotal([NotNull] CoverageIDList covIDList)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.Advanced)
					{
						amount += PTPaymentsDoc.GetAmountFromPaymentDists(covIDList, doc);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetAdvancedPaymentsTotal([NotNull] CoverageIDList covIDList, int supplementNum)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.Advanced && doc.SupplementNum == supplementNum)
					{
						amount += PTPaymentsDoc.GetAmountFromPaymentDists(covIDList, doc);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetAdvancedPaymentsTotalSub([NotNull] ProjectDoc projDoc, int covID, int subCoverageID)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			PTPaymentDistDoc dist;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.Advanced && doc.PTPaymentDists.GetByCov(covID, out dist))
					{
						if (subCoverageID == -1)
						{
							amount += dist.Amount;
						}
						else
						{
							PTPaymentSubDistDoc subDistDoc;
							if (projDoc.IsDefect50982FlagSet() && subCoverageID == 0)
							{
								amount += dist.Amount;
								foreach (PTPaymentSubDistDoc subDistDoc2 in dist.PTPaymentSubDists)
								{
									amount -= subDistDoc2.Amount;
								}
							}
							else if (dist.PTPaymentSubDists.GetBySubCovID(subCoverageID, out subDistDoc))
							{
								amount += subDistDoc.Amount;
							}
						}
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetACVPaymentsTotal([NotNull] CoverageIDList covIDList)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						amount += PTPaymentsDoc.GetACVAmountFromPaymentDists(covIDList, doc);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetACVPaymentsTotal([NotNull] CoverageIDList covIDList, int supplementNum)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.ACV_RCDeferred && doc.SupplementNum == supplementNum)
					{
						amount += PTPaymentsDoc.GetACVAmountFromPaymentDists(covIDList, doc);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetACVPaymentsTotal([NotNull] ProjectDoc projDoc, int covID, int subCovID)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						amount += PTPaymentsDoc.GetACVAmountFromPaymentDists(projDoc, covID, subCovID, doc);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetACVPaymentsTotalAFFD([NotNull] CoverageIDList covIDList, int currSupNum)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			bool processPrvSuppPaymts = false;

			if (this.GetLast(out doc))
			{
				do
				{
					if (doc.SupplementNum < currSupNum)
					{
						processPrvSuppPaymts = true;
					}

					if (!doc.Voided && doc.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						double payACV = PTPaymentsDoc.GetACVAmountFromPaymentDists(covIDList, doc);
						if (!processPrvSuppPaymts && SysMath.CompareDoubles(payACV, 0) > 0)
						{
							processPrvSuppPaymts = true;
						}
						else
						{
							amount += payACV;
						}
					}
				} while (this.GetPrev(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetACVPaymentsTotalAFFD([NotNull] ProjectDoc projDoc, int covID, int subCovID, int currSupNum)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			bool processPrvSuppPaymts = false;

			if (this.GetLast(out doc))
			{
				do
				{
					if (doc.SupplementNum < currSupNum)
					{
						processPrvSuppPaymts = true;
					}

					if (!doc.Voided && doc.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						double payACV = PTPaymentsDoc.GetACVAmountFromPaymentDists(projDoc, covID, subCovID, doc);
						if (!processPrvSuppPaymts && SysMath.CompareDoubles(payACV, 0) > 0)
						{
							processPrvSuppPaymts = true;
						}
						else
						{
							amount += payACV;
						}
					}
				} while (this.GetPrev(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetRCPaymentsTotal([NotNull] CoverageIDList covIDList, PaymentTrackerDoc snapshot)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						amount += PTPaymentsDoc.GetRCAmountFromPaymentDists(covIDList, doc, snapshot);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetRCPaymentsTotal([NotNull] ProjectDoc projDoc, int covID, int subCovID, PaymentTrackerDoc snapshot)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						amount += PTPaymentsDoc.GetRCAmountFromPaymentDists(projDoc, covID, subCovID, doc, snapshot);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetRCPaymentsBeforeSup([NotNull] CoverageIDList covIDList, PaymentTrackerDoc snapshot, int suppNum)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (doc.SupplementNum >= suppNum)
					{
						break;
					}

					if (!doc.Voided && doc.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						amount += PTPaymentsDoc.GetRCAmountFromPaymentDists(covIDList, doc, snapshot);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetRCPaymentsBeforeSup([NotNull] ProjectDoc projDoc, int covID, int subCovID, PaymentTrackerDoc snapshot, int suppNum)
		{
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (doc.SupplementNum >= suppNum)
					{
						break;
					}

					if (!doc.Voided && doc.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						amount += PTPaymentsDoc.GetRCAmountFromPaymentDists(projDoc, covID, subCovID, doc, snapshot);
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}
		#endregion

		#region LossOfUse
		private static bool IsLossOfUseCoverage([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
		{
			CoveragesDoc covs = projDoc.Adm.CoverageLossInfo.Coverages;
			CoverageDoc cov;
			if (!covs.GetFirst(CovBaseType.LossOfUse, false, out cov) && !covs.GetFirst(false, out cov))
				return false;
			return covIDList.Contains(cov.ID);
		}

		public double GetLossOfUsePaymentsTotal([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList, LossOfUseCoverageType coverageType)
		{
			if (!IsLossOfUseCoverage(projDoc, covIDList))
				return 0;
			
			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.LossOfUse)
					{
						PTPaymentLossOfUseListDoc lossOfUseListDoc = doc.LossOfUseList;
						PTPaymentLossOfUseDoc lossOfUseDoc;
						if (lossOfUseListDoc.GetFirst(out lossOfUseDoc))
						{
							do
							{
								if (lossOfUseDoc.LossOfUseCoverage == coverageType)
								{
									amount += lossOfUseDoc.Amount;
								}
							} while (lossOfUseListDoc.GetNext(ref lossOfUseDoc));
						}
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}

		public double GetLossOfUsePaymentsTotal([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
		{
			if (!IsLossOfUseCoverage(projDoc, covIDList))
				return 0;

			double amount = 0.0;
			PTPaymentDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (!doc.Voided && doc.PaymentType == PTPaymentType.LossOfUse)
					{
						amount += doc.Amount;
					}
				} while (this.GetNext(ref doc));
			}
			return SysMath.Round(amount, 2);
		}
		#endregion

	}
}
