/*
 * Builds and compares transfer labor components from two sources. From a project component,
 * CreateFromLabProj accepts only contractor or homeowner labor and then calls FillFromLabProj.
 * From the price list, the async CreateFromPL fetches the burden taxes and then FillFromLabPL
 * copies them in. The MinimalComponentQty flag limits the project copy to the pricing and
 * labor-rate fields. ComputeLabBur turns a filled component into its burdened labor figure.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using Jalterel.Core.Pricelist;
	using Jalterel.Core.Pricelist.Busi;
	using Jalterel.Core.Project.Extensions.ProjDoc;

	public static class TransferLaborComponentDocExtensions
	{
		/// <summary>
		/// Passes the base price, the burden taxes' accumulated rate, and the workers comp, fringe
		/// and liability inputs to the shared price list calculation.
		/// </summary>
		public static double ComputeLabBur(this ITransferLaborComponentDoc cmp)
		{
			return Jalterel.Core.Pricelist.Calculations.Calculate.CmpLabBrd(
				cmp.BaseUnitPrice, 
				cmp.BurdenTaxes.GetAccumulatedRate(), 
				cmp.WorkersCompType, 
				cmp.WorkersCompAmount,
				cmp.FringeBenefitsAmount,
				cmp.FringeBenefitsPercent,
				cmp.GeneralLiabilityPercent);
		}

		/// <summary>
		/// The incoming source value is discarded and replaced by a new doc from the factory. The
		/// method returns null for a component that is neither contractor nor homeowner labor, so
		/// callers must check the result.
		/// </summary>
		public static ITransferLaborComponentDoc CreateFromLabProj(this ITransferLaborComponentDoc source,
			ProjDoc.IComponentDoc component, ItemFlags flags,
			Func<ITransferLaborComponentDoc> createNewTransferLaborComponentDoc)
		{
			if (component.IsContractorLabor() || component.IsHomeownerLabor())
			{
				source = createNewTransferLaborComponentDoc();
				FillFromLabProj(source, component, flags);
				return source;
			}

			return null;
		}

		public static void FillFromLabProj(this ITransferLaborComponentDoc doc, ProjDoc.IComponentDoc projCmp, ItemFlags flags)
		{
			// When MinimalComponentQty is set, the code, description, unit, BSC fields and burden
			// taxes keep whatever the doc already holds. Prices, markup, labor rates and tags are
			// copied either way.
			if ((flags & ItemFlags.MinimalComponentQty) == 0)
			{
				doc.Code = projCmp.Code;
				doc.Desc = projCmp.Desc;
				doc.Unit = projCmp.Unit;
			}
			doc.BaseUnitPrice = projCmp.Base;
			doc.Markup = projCmp.LabMarkup;
			doc.PriceModified = projCmp.PriceModified;
			doc.Taxable = projCmp.Taxable;

			if ((flags & ItemFlags.MinimalComponentQty) == 0)
			{
				doc.BSCDesc = projCmp.BscDesc;
				doc.BSCQty = projCmp.BscQty;
				doc.BSCApplies = projCmp.BscApplies;
				doc.BSCAppliesUserAnswer = projCmp.BscAppliesUserAnswer;
				doc.BSCQtyModified = projCmp.BscQtyModified;
			}

			doc.LaborEfficiency = projCmp.LaborEfficiency;
			// IsHomeowner comes from the component's labor kind, not from a stored field.
			doc.IsHomeowner = projCmp.IsHomeownerLabor();
			doc.RefID = projCmp.ID;
			doc.FringeBenefitsAmount = projCmp.FringeBenefitsAmount;
			doc.FringeBenefitsPercent = projCmp.FringeBenefitsPercent;
			doc.WorkersCompType = projCmp.WorkersCompType;
			doc.WorkersCompAmount = projCmp.WorkersCompAmount;
			doc.GeneralLiabilityPercent = projCmp.GeneralLiabilityPercent;
			if ((flags & ItemFlags.MinimalComponentQty) == 0)
			{
				projCmp.BurdenTaxes.CopyTo(doc.BurdenTaxes);
			}
			doc.Tags = projCmp.Tags;
		}

		public static bool CompareLaborSpecificFieldsTo(this ITransferLaborComponentDoc doc, ITransferLaborComponentDoc other)
		{
			// The scalar fields and the burden tax counts are checked first, so the Zip below
			// always pairs lists of equal length.
			if (doc.IsHomeowner != other.IsHomeowner ||
				doc.BSCApplies != other.BSCApplies ||
				doc.BSCAppliesUserAnswer != other.BSCAppliesUserAnswer ||
				doc.BSCQtyModified != other.BSCQtyModified || 
				doc.LaborEfficiency != other.LaborEfficiency ||
				doc.BurdenTaxes.Items.Count != other.BurdenTaxes.Items.Count)
				return false;

			// Burden taxes are compared position by position, so the same taxes in a different
			// order count as a difference.
			foreach (var left in doc.BurdenTaxes.Items.Zip(other.BurdenTaxes.Items, Tuple.Create))
			{
				if (!left.Item1.CompareTo(left.Item2))
					return false;
			}

			return true;
		}

		public static void CopyLaborSpecificFieldsTo(this ITransferLaborComponentDoc source, ITransferLaborComponentDoc dest)
		{
			dest.IsHomeowner = source.IsHomeowner;
			dest.BSCApplies = source.BSCApplies;
			dest.BSCAppliesUserAnswer = source.BSCAppliesUserAnswer;
			dest.BSCQtyModified = source.BSCQtyModified;
			dest.LaborEfficiency = source.LaborEfficiency;
			source.BurdenTaxes.CopyTo(dest.BurdenTaxes);
		}

		public static void FillFromLabPL(this ITransferLaborComponentDoc source, ILaborComponentDoc plCmp, LaborEfficienciesType laborEffType, IBurdenTaxesDoc plBurdenTaxes)
		{
			source.PLId = plCmp.IdString;
			source.Code = plCmp.Code;
			source.Desc = plCmp.Desc;

			source.Unit = plCmp.Unit;
			source.BaseUnitPrice = plCmp.LabBase;

			source.Markup = plCmp.LabMarkup;
			source.Taxable = plCmp.Taxable;
			source.BSCDesc = plCmp.BSCDesc;
			source.BSCQty = plCmp.BSCQty;
			source.LaborEfficiency = laborEffType;
			source.FringeBenefitsAmount = plCmp.FringeBenefitsAmount;
			source.FringeBenefitsPercent = plCmp.FringeBenefitsPercent;
			source.WorkersCompType = plCmp.WorkersCompType;
			source.WorkersCompAmount = plCmp.WorkersCompAmount;
			source.GeneralLiabilityPercent = plCmp.GeneralLiabilityPercent;
			source.PLFeeTags = plCmp.PLFeeTags;
			source.Tags = plCmp.Tags;

			// Burden taxes come from the price list-wide collection passed in, not from the
			// component. Labor efficiency likewise comes from the caller.
			FillBurdenTaxesDoc(plBurdenTaxes, source.BurdenTaxes);
		}

		private static void FillBurdenTaxesDoc(IBurdenTaxesDoc plTaxes, ProjDoc.IBurdenTaxesDoc burdenTaxesDoc)
		{
			// Clearing first makes each fill a replacement. A doc filled twice ends up with only
			// the second set, and each tax takes its type and the price list rate as its percent.
			burdenTaxesDoc.Items.Clear();
			foreach (var plTax in plTaxes.Items)
			{
				var taxDoc = burdenTaxesDoc.CreateItem();
				taxDoc.Type = plTax.Type;
				taxDoc.Percent = plTax.Rate;

				burdenTaxesDoc.Items.Add(taxDoc);
			}
		}

		public static async Task<ITransferLaborComponentDoc> CreateFromPL(
			ILaborComponentDoc plCmp, LaborEfficienciesType labEff, IPriceListBaseAsync pl,
			Func<ITransferLaborComponentDoc> creatFunc)
		{
			var xferCmp = creatFunc();
			// The price list's burden taxes are awaited before filling, so the component is
			// complete when it is returned.
			FillFromLabPL(xferCmp, plCmp, labEff, await pl.GetBurdenTaxes());
			return xferCmp;
		}
	}
}
