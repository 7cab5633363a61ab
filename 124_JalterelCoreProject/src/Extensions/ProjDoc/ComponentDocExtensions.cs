using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	/// <summary>
	/// A collection of helper functions for a <see cref="IComponentDoc"/>.
	/// </summary>
	public static class ComponentDocExtensions
	{
		/// <summary>
		/// Determines whether or not this component contains a tag with the given name.
		/// </summary>
		/// <param name="doc">The component to check.</param>
		/// <param name="tag">The name of the tag to find.</param>
		/// <returns>True if found, false otherwise.</returns>
		public static bool HasComponentTag(this IComponentDoc doc, string tag)
		{
			// Scans every tag, so the first match by exact, case-sensitive name wins. A null Tags
			// list throws here rather than returning false.
			foreach (TagNameAndValue tagPair in doc.Tags)
			{
				if (tagPair.Name == tag)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether or not this component contains a PL Fee tag with the given name.
		/// </summary>
		/// <param name="doc">The component to check.</param>
		/// <param name="tag">The name of the PL Fee tag to find.</param>
		/// <returns>True if found, false otherwise.</returns>
		public static bool HasPLFeeTag(this IComponentDoc doc, string tag)
		{
			return doc.PLFeeTags != null && XStrings.StringListContainsString(doc.PLFeeTags, tag);
        }

        /// <summary>
        /// Copies this component into the destination.
        /// </summary>
        /// <param name="source">This component.</param>
        /// <param name="dest">They destination.</param>
        public static void CopyTo(this IComponentDoc source, IComponentDoc dest)
        {
            dest.ID = source.ID;
            dest.Code = source.Code;
            dest.Desc = source.Desc;
            dest.Unit = source.Unit;
            dest.Base = source.Base;
            dest.LabMarkup = source.LabMarkup;
            dest.Taxable = source.Taxable;
            dest.ContractorSupplied = source.ContractorSupplied;
            dest.BscQty = source.BscQty;
            dest.BscDesc = source.BscDesc;
            dest.BscApplies = source.BscApplies;
            dest.BscAppliesUserAnswer = source.BscAppliesUserAnswer;
            dest.LaborEfficiency = source.LaborEfficiency;
            dest.PriceModified = source.PriceModified;
            dest.BscQtyModified = source.BscQtyModified;
            dest.WorkersCompType = source.WorkersCompType;
            dest.WorkersCompAmount = source.WorkersCompAmount;
            dest.FringeBenefitsAmount = source.FringeBenefitsAmount;
            dest.FringeBenefitsPercent = source.FringeBenefitsPercent;
            dest.GeneralLiabilityPercent = source.GeneralLiabilityPercent;
            source.BurdenTaxes.CopyTo(dest.BurdenTaxes);
            // PLFeeTags is assigned by reference, so source and dest end up sharing one list. Tags
            // below is rebuilt item by item so that each copy has its own tag objects.
            dest.PLFeeTags = source.PLFeeTags;
            dest.Tags = source.Tags.Select(i => new TagNameAndValue(i)).ToList();

            // If we are dealing with a material, then we need to copy over the contents flag.
            var srcMat = source as IMatComponentDoc;
            // The flag is copied only when both sides are materials; for any other pairing it is
            // left untouched.
            if (srcMat != null && dest is IMatComponentDoc)
            {
                ((IMatComponentDoc)dest).ContentsFlagString = srcMat.ContentsFlagString;
            }
        }

		/// <summary>
		/// Compares the two component docs against each other and tells us if they are
		/// in essence the same thing (user editable fields).
		/// </summary>
		/// <param name="compareBsc">True to compare BSC values, false to ignore.</param>
		public static int Compare(this IComponentDoc doc, IComponentDoc peer, bool compareBsc)
		{
			// Fields are compared in a fixed order and the first difference decides the result, so
			// reordering these steps changes the sort order. ID, efficiency and the modified flags
			// are never compared.
			int rv = string.CompareOrdinal(doc.Code, peer.Code);
			if (rv != 0) {return rv;}

			rv = string.CompareOrdinal(doc.Desc, peer.Desc);
			if (rv != 0) {return rv;}

			rv = string.CompareOrdinal(doc.Unit, peer.Unit);
			if (rv != 0) {return rv;}

			rv = doc.Base.CompareTo(peer.Base);
			if (rv != 0) {return rv;}

			rv = doc.LabMarkup.CompareTo(peer.LabMarkup);
			if (rv != 0) {return rv;}

			rv = doc.Taxable.CompareTo(peer.Taxable);
			if (rv != 0) {return rv;}

			rv = doc.ContractorSupplied.CompareTo(peer.ContractorSupplied);
			if (rv != 0) {return rv;}

			// When compareBsc is false, BscQty and BscDesc are ignored, so two components that
			// differ only there compare equal (0).
			if (compareBsc)
			{
				rv = doc.BscQty.CompareTo(peer.BscQty);
				if (rv != 0) {return rv;}

				rv = string.CompareOrdinal(doc.BscDesc, peer.BscDesc);
				if (rv != 0) {return rv;}
			}

			rv = doc.WorkersCompType.CompareTo(peer.WorkersCompType);
			if (rv != 0) {return rv;}

			rv = doc.WorkersCompAmount.CompareTo(peer.WorkersCompAmount);
			if (rv != 0) {return rv;}

			rv = doc.FringeBenefitsAmount.CompareTo(peer.FringeBenefitsAmount);
			if (rv != 0) {return rv;}
            
			rv = doc.FringeBenefitsPercent.CompareTo(peer.FringeBenefitsPercent);
			if (rv != 0) {return rv;}

			rv = doc.GeneralLiabilityPercent.CompareTo(peer.GeneralLiabilityPercent);
			if (rv != 0) {return rv;}

			// Burden taxes are compared only by their summed rate. Two sets with different entries
			// but the same total compare equal.
			double thisBurden = doc.BurdenTaxes.GetAccumulatedRate();
			double peerBurden = peer.BurdenTaxes.GetAccumulatedRate();
			return thisBurden.CompareTo(peerBurden);
		}

		/// <summary>
		/// Returns the unit price for this component.  This is a calcualted value for labor
		/// items and simply the Base for everything else.
		/// </summary>
		public static double GetComponentUnitPrice(this IComponentDoc cmp)
		{
			// Only contractor labour is priced from markup and burden. Homeowner labour, material
			// and equipment return Base unchanged.
			return IsContractorLabor(cmp)
				? Calculate.Lab(cmp.Base, cmp.LabMarkup, cmp.GetLaborBurden())
				: cmp.Base;
		}

		/// <summary>
		/// Labour burden is derived from Base, the summed burden tax rate, workers' comp, fringe
		/// benefits and general liability.
		/// </summary>
		public static double GetLaborBurden(this IComponentDoc cmp)
		{
			double totalTaxBurdenRate = cmp.BurdenTaxes.GetAccumulatedRate();
			return Calculate.CmpLabBrd(cmp.Base, totalTaxBurdenRate, cmp.WorkersCompType,
				cmp.WorkersCompAmount, cmp.FringeBenefitsAmount, cmp.FringeBenefitsPercent, cmp.GeneralLiabilityPercent);
		}

		public static bool IsContractorLabor(this IComponentDoc cmp)
		{
			return (cmp as IContractorLabComponentDoc) != null;
		}

		public static bool IsHomeownerLabor(this IComponentDoc cmp)
		{
			return (cmp as IHomeownerLabComponentDoc) != null;
		}

		public static bool IsMaterial(this IComponentDoc cmp)
		{
			return (cmp as IMatComponentDoc) != null;
		}

		public static bool IsEquipment(this IComponentDoc cmp)
		{
			return (cmp as IEquComponentDoc) != null;
		}

		public static string GetDiv(this IComponentDoc doc)
		{
			// The checks run in this order, and the first type that matches decides the letter. A
			// component of no known type gets an empty string.
			if (doc.IsContractorLabor()) {return "L";}
			if (doc.IsHomeownerLabor()) {return "H";}
			if (doc.IsEquipment()) {return "E";}
			if (doc.IsMaterial()) {return "M";}
			return string.Empty;
		}
	}
}
