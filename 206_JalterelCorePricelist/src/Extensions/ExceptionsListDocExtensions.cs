/*
 * Copies a list of exceptions documents and finds them by exact Name, taking the first match.
 * GetNextAvailExceptionName calls XStrings.IncrementCode with a limit of 40 at least once. It
 * keeps calling it while the name is already taken, so the original name is never returned
 * unchanged without an increment.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ExceptionsListDocExtensions
    {
		public static void CopyTo(this IExceptionsListDoc source, IExceptionsListDoc dest)
		{
			dest.Items.Clear();

			foreach (var e in source.Items)
			{
				IExceptionsDoc n = dest.CreateItem();
				e.CopyTo(n);
				dest.Items.Add(n);
			}
		}

		public static string GetNextAvailExceptionName(this IExceptionsListDoc doc, string name)
		{
			string result = name;
			do
			{
				Jalterel.Core.Calculations.XStrings.IncrementCode(ref result, 40);
			}
			while (doc.Get(result, out _));

			return result;
		}

		public static bool Get(this IExceptionsListDoc doc, string name, out IExceptionsDoc result)
		{
			result = doc.Get(name);
			return result != null;
		}

		public static IExceptionsDoc Get(this IExceptionsListDoc doc, string name)
		{
			return doc.Items.FirstOrDefault(d => d.Name == name);
		}
	}
}
