/*
 * Copies a labor component and clears its costs. CopyTo assigns every field, including ID and
 * Code. It builds Tags as a new list of TagNameAndValue objects made by the copy constructor, so
 * dest does not share source's list.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class LaborComponentDocExtensions
    {
		public static void CopyTo(this ILaborComponentDoc source, ILaborComponentDoc dest)
		{
			dest.Unit = source.Unit;
			dest.LabBase = source.LabBase;
			dest.LabMarkup = source.LabMarkup;
			dest.BSCQty = source.BSCQty;
			dest.BSCDesc = source.BSCDesc;
			dest.FringeBenefitsPercent = source.FringeBenefitsPercent;
			dest.FringeBenefitsAmount = source.FringeBenefitsAmount;
			dest.WorkersCompType = source.WorkersCompType;
			dest.WorkersCompAmount = source.WorkersCompAmount;
			dest.GeneralLiabilityPercent = source.GeneralLiabilityPercent;
			dest.ID = source.ID;
			dest.Code = source.Code;
			dest.Desc = source.Desc;
			dest.Taxable = source.Taxable;
			dest.PLFeeTags = source.PLFeeTags;

			dest.Tags = source.Tags.Select(i => new TagNameAndValue(i)).ToList();
		}

		/// <summary>
		/// Zeroes the base, markup, workers' comp, fringe and general liability values and sets the
		/// comp type to Percent. Unit, BSC, ID, Code, Desc, Taxable and the tags keep their values.
		/// </summary>
		public static void EmptyCosts(this ILaborComponentDoc doc)
		{
			doc.LabBase = 0.0;
			doc.LabMarkup = 0.0;

			doc.WorkersCompType = WorkersCompType.Percent;
			doc.WorkersCompAmount = 0.0;
			doc.FringeBenefitsAmount = 0.0;
			doc.FringeBenefitsPercent = 0.0;
			doc.GeneralLiabilityPercent = 0.0;
		}
	}
}
