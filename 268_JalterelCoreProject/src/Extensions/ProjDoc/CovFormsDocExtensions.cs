using System.Linq;

using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
	/// <summary>
	/// CommaDelimitedList writes each form as its name and edition date separated by a space,
	/// joined with ", ". An empty collection yields an empty string.
	/// </summary>
	public static class CovFormsDocExtensions {
		/// <summary>
		/// Determines if forms collection contains a form whose name starts with CP
		/// </summary>
		/// <param name="self"></param>
		/// <returns>true if any form name starts with CP, false otherwise</returns>
		public static bool StartsWithCP(this ICovFormsDoc self) => self.Items.FirstOrDefault(x => x.Name.StartsWith("CP")) != null;

		/// <summary>
		/// Returns delimted list of Covered forms with delimited string ", "
		/// </summary>
		/// <param name="source"></param>
		/// <returns>string</returns>
		public static string CommaDelimitedList(this ICovFormsDoc source) => string.Join(", ", source.Items.Select(t => t.Name + " " + t.EditionDate));

		/// <summary>
		/// Returns the form names alone, sorted, joined with ", "
		/// </summary>
		public static string FormWithOutDateList(this ICovFormsDoc source)
		{
			var forms = source.Items.Select(item => item.Name).ToList();
			forms.Sort();
			return string.Join(", ", forms);
		}

		/// <summary>
		/// Copies the forms of source into dest. dest is cleared first, so the copy replaces its
		/// forms rather than appending to them.
		/// </summary>
		public static void CopyTo(this ICovFormsDoc source, ICovFormsDoc dest)
		{
			dest.Items.Clear();
			foreach (var item in source.Items)
			{
				var itemDoc = dest.CreateItem();
				itemDoc.Name = item.Name;
				itemDoc.EditionDate = item.EditionDate;
				dest.Items.Add(itemDoc);
			}
		}
	}
}
