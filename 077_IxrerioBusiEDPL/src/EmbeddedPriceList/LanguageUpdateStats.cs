using System;

namespace Ixrerio.Busi.EDPL.EmbeddedPriceList
{
	/// <summary>
	/// This object is for keeping track of updating the EPL in all different supported languages
	/// </summary>
	public class LanguageUpdateStats
	{
		/// <summary>
		/// Category count summary
		/// </summary>
		public Int32 Categories { get; set; }

		/// <summary>
		/// Category count summary
		/// </summary>
		public Int32 CategoriesUpdated { get; set; }

		/// <summary>
		/// Item count summary 
		/// </summary>
		public Int32 Items { get; set; }

		/// <summary>
		/// Item count summary 
		/// </summary>
		public Int32 ItemsUpdated { get; set; }

		/// <summary>
		/// Minimum count summary
		/// </summary>
		public Int32 Minimums { get; set; }

		/// <summary>
		/// Minimum count summary
		/// </summary>
		public Int32 MinimumsUpdated { get; set; }

		/// <summary>
		/// Labor component count summary
		/// </summary>
		public Int32 LaborComponents { get; set; }

		/// <summary>
		/// Labor component count summary
		/// </summary>
		public Int32 LaborComponentsUpdated { get; set; }

		/// <summary>
		/// Labor supporting event count summary
		/// </summary>
		public Int32 LaborSupportingEvents { get; set; }

		/// <summary>
		/// Labor supporting event count summary
		/// </summary>
		public Int32 LaborSupportingEventsUpdated { get; set; }

		/// <summary>
		/// Material component count summary
		/// </summary>
		public Int32 MaterialComponents { get; set; }

		/// <summary>
		/// Material component count summary
		/// </summary>
		public Int32 MaterialComponentsUpdated { get; set; }

		/// <summary>
		/// Material supporting event count summary
		/// </summary>
		public Int32 MaterialSupportingEvents { get; set; }

		/// <summary>
		/// Material supporting events count summary
		/// </summary>
		public Int32 MaterialSupportingEventsUpdated { get; set; }

		/// <summary>
		/// Equipment component count summary
		/// </summary>
		public Int32 EquipmentComponents { get; set; }

		/// <summary>
		/// Equipment component count summary
		/// </summary>
		public Int32 EquipmentComponentsUpdated { get; set; }

		/// <summary>
		/// Equipment supporting event count summary
		/// </summary>
		public Int32 EquipmentSupportingEvents { get; set; }

		/// <summary>
		/// Equipment supporting event count summary
		/// </summary>
		public Int32 EquipmentSupportingEventsUpdated { get; set; }

		/// <summary>
		/// for getting summary log
		/// </summary>
		/// <returns>summmary log string</returns>
		public string GetLog()
		{
			// Each placeholder pair is "updated, total" in that order. For example,
			// CategoriesUpdated = 3 and Categories = 10 prints "3 of 10 Categories updated". The
			// printed order differs from the property order: Minimums come before Items, and all
			// components come before all supporting events. When adding a counter, put its two
			// arguments at the same position as its placeholders and renumber the later indices,
			// or the lines will mislabel counts. Any count never set stays 0 and prints as "0 of
			// 0". Lines are split with a literal "\n" rather than Environment.NewLine, and three
			// tabs indent each line under the header.
			return string.Format("Embedded Price List updated:\n" +
				"\t\t\t{0} of {1} Categories updated\n" +
				"\t\t\t{2} of {3} Minimums updated\n" +
				"\t\t\t{4} of {5} Items updated\n" +
				"\t\t\t{6} of {7} Labor Components updated\n" +
				"\t\t\t{8} of {9} Material Components updated\n" +
				"\t\t\t{10} of {11} Equipment Components updated\n" +
				"\t\t\t{12} of {13} Labor Supporting Events updated\n" +
				"\t\t\t{14} of {15} Material Supporting Events updated\n" +
				"\t\t\t{16} of {17} Equipment Supporting Events updated"
				, CategoriesUpdated, Categories
				, MinimumsUpdated, Minimums
				, ItemsUpdated, Items
				, LaborComponentsUpdated, LaborComponents
				, MaterialComponentsUpdated, MaterialComponents
				, EquipmentComponentsUpdated, EquipmentComponents
				, LaborSupportingEventsUpdated, LaborSupportingEvents
				, MaterialSupportingEventsUpdated, MaterialSupportingEvents
				, EquipmentSupportingEventsUpdated, EquipmentSupportingEvents);
		}
	}
}
