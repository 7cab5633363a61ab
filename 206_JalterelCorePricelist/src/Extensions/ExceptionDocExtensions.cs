using System;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class ExceptionDocExtensions
	{
		/// <summary>
		/// True when testDoc is the stricter one. With equal TaxableOnlyIf settings the larger
		/// Amount is stricter. NotTaxable against TaxableOnlyIf also counts.
		/// </summary>
		public static bool IsExceptionMoreRestrictive( this IExceptionDoc doc, IExceptionDoc testDoc )
		{
			if( doc.Taxable == testDoc.Taxable )
			{
				if( testDoc.Taxable == TaxableType.TaxableOnlyIf )
					return testDoc.Amount > doc.Amount;
			}
			else if( doc.Taxable == TaxableType.NotTaxable )
			{
				if( testDoc.Taxable == TaxableType.TaxableOnlyIf )
					return true;
			}
			
			return false;
		}

		/// <summary>
		/// An empty name maps to a null key. A null name throws.
		/// </summary>
		public static String GetKey(this IExceptionDoc source)
		{
			if (source.ExceptionName.Length ==0)
				return null;
			else
				return (source.ExceptionName);
		}

		/// <summary>
		/// ExceptionItems are copied deeply. The other fields are assigned directly.
		/// </summary>
		public static void CopyTo( this IExceptionDoc source, IExceptionDoc dest )
		{
			dest.PLId = source.PLId;
			dest.ExceptionName = source.ExceptionName;
			dest.Taxable = source.Taxable;
			dest.PortionTaxable = source.PortionTaxable;

			source.ExceptionItems.CopyTo( dest.ExceptionItems );

			dest.Amount = source.Amount;

		}
	}
}
