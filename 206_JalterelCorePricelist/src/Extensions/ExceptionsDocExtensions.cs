/*
 * Copies exceptions documents and chooses which exception applies to a category and selector.
 * CopyTo overwrites the name and default tax, then rebuilds the exception list. GetFromException
 * checks every exception's entry for the category. It tests the selector against that entry's list
 * through IsTaxInList. When several exceptions qualify, it keeps the one that
 * IsExceptionMoreRestrictive favours.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ExceptionsDocExtensions
    {
		/// <summary>
		/// Dest's items are cleared before the refill, so dest ends with the same count and order
		/// as source. Each copy is made by dest.CreateItem rather than taken from source.
		/// </summary>
		public static void CopyTo(this IExceptionsDoc source, IExceptionsDoc dest)
		{
			dest.Name = source.Name;
			dest.TaxDefault = source.TaxDefault;

			dest.Items.Clear();

			foreach (var e in source.Items)
			{
				IExceptionDoc n = dest.CreateItem();
				e.CopyTo(n);
				dest.Items.Add(n);
			}
		}

		/// <summary>
		/// Returns false with a null result when cat is null or empty. An exception qualifies in
		/// four cases: its mode is All; it is InList and the selector matches the list; it is
		/// NotInList and the selector does not match; or it is NotInList and the list is empty. An
		/// InList entry with an empty list never qualifies. When a second match turns up, it
		/// replaces the current result only if result.IsExceptionMoreRestrictive(item) returns
		/// true.
		/// </summary>
		public static bool GetFromException(this IExceptionsDoc doc, string cat, string sel, string categoryForRemove, out IExceptionDoc result)
		{
			result = null;

			if (string.IsNullOrEmpty(cat))
				return false;

			foreach (IExceptionDoc item in doc.Items)
			{
				bool useIt = false;
				if (item.ExceptionItems.Get(cat, out IExceptionItemDoc itemEx))
				{
					if (itemEx.Category == cat)
					{
						// All applies the exception to every selector in the category without
						// checking the list.
						if (itemEx.SelectorsToTax != SelectorsToTaxType.All)
						{
							if (itemEx.SelectorsList.Length > 0)
							{
								// A null cat makes every list entry a plain selector pattern. A
								// null act skips the removal branch, so categoryForRemove has no
								// effect here.
								bool isTaxInList = IsTaxInList(itemEx.SelectorsList, null, sel, null, categoryForRemove);
								if (isTaxInList && itemEx.SelectorsToTax == SelectorsToTaxType.InList
									|| !isTaxInList && itemEx.SelectorsToTax == SelectorsToTaxType.NotInList)
								{
									useIt = true;
								}
							}
							else if (itemEx.SelectorsToTax == SelectorsToTaxType.NotInList)
							{
								useIt = true;
							}
						}
						else
						{
							useIt = true;
						}
					}
				}

				if (useIt)
				{
					if (result == null)
					{
						result = item;
					}
					else if (result.IsExceptionMoreRestrictive(item))
					{
						result = item;
					}
				}
			}

			return result != null;
		}
		/// <summary>
		/// Only the list text is upper-cased; sel and cat are passed to WildcardMatch unchanged.
		/// The list is split on commas, and each entry is trimmed; empty entries are skipped. The
		/// method returns true at the first entry that matches.
		/// </summary>
		public static bool IsTaxInList(string listText, string cat, string sel, string act, string categoryForRemove)
        {
			listText = listText.ToUpper();
			int k = 0;
			int p = 0;
			int len = listText.Length;

			// The loop stops after the last entry, once IndexOf finds no comma, or once k reaches
			// the end. With a trailing comma, as in "A,B,", k equals len after "B" and the loop
			// ends.
			while ((p >= 0) && (k < len))
			{
				p = listText.IndexOf(',', k);
				string str;
				if (p < 0)
					str = listText.Substring(k);
				else
				{
					str = listText.Substring(k, p - k);
					k = p + 1;
				}

				str = str.Trim();
				if (str.Length > 0)
				{
					int i = str.IndexOf(' ');
					string catCode = null;
					string sele;
					if (cat != null)
					{
						// An entry with no space is a bare category code, and its selector
						// defaults to "*".
						if (i < 0)
						{
							catCode = str.Trim();
							sele = "*";
						}
						else
						{
							catCode = str.Substring(0, i).Trim();
							sele = str.Substring(i + 1).Trim();
						}
					}
					else
						sele = str.Trim();

					// Codes longer than three characters are split after the third character. For
					// "ABCDEF", the code becomes "ABC" and the selector "DEF", which replaces any
					// selector found after a space. For "ABC*", only "ABC" is kept, and the
					// earlier selector stays.
					if ((cat != null) && (catCode.Length > 3))
					{
						if (catCode[3] == '*') // wisdom / tax lists can be "cat" or "catX" or "catXsel"
							catCode = catCode.Substring(0, 3);
						else
						{
							sele = catCode.Substring(3);
							catCode = catCode.Substring(0, 3);
						}
					}

					// With act "-", only the category code is matched against categoryForRemove.
					// If that fails, the entry is skipped without looking at the selector.
					if ((act != null) && (act=="-")) // remove check
					{
						if (Jalterel.Core.Calculations.XStrings.WildcardMatch(categoryForRemove, catCode))
                            return true;
                    }
					else if ((cat == null) || Jalterel.Core.Calculations.XStrings.WildcardMatch(cat, catCode))
					{
						if (Jalterel.Core.Calculations.XStrings.WildcardMatch(sel, sele))
                            return true;
                    }
				}
			}

			return false;
		}
	}
}
