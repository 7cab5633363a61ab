/*
 * Holds the currency list under a CURRENCY_INFO element and picks a default currency ID for the
 * current culture, caching it until the list is replaced or sub-elements are destroyed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Doc for encapsulating the currencies
	/// </summary>
	public class CurrencyInfoDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CURRENCY_INFO");

		private CurrenciesDoc _currencies;
		/// <summary>
		/// -1 means the default has not been worked out yet; any value of 0 or more is the cached
		/// result.
		/// </summary>
		private int _defaultCurrrency = -1;

		public CurrencyInfoDoc()
			: base(TAG_ID) 
		{
			CheckCRC = true;
		}

		public CurrencyInfoDoc(CurrencyInfoDoc peer)
			: base(peer)
		{
			CheckCRC = true;
		}

		public CurrencyInfoDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		public CurrenciesDoc Currencies
		{
			get
			{
				if (_currencies == null)
				{
					_currencies = new CurrenciesDoc(this);
				}
				return _currencies;
			}
			set
			{
				Currencies.Assign(value);
				_defaultCurrrency = -1;
			}
		}

		public int GetDefaultCurrency()
		{
			if (_defaultCurrrency < 0)
			{
				// The last two characters of a culture name such as "en-US" give "US"; names of
				// two characters or fewer, such as "en", skip the lookup.
				string name = CultureInfo.CurrentCulture.Name;
				
				if (name.Length > 2)
				{
					string countryCode = name.Substring(name.Length - 2);
					string searchString = null;
					
					// see http://wiki.answers.com/Q/What_is_the_currency_code_of_countries
					switch (countryCode)
					{
						case "US":
							searchString = "us dollars";
							break;
						case "CA":
							searchString = "canadian dollars";
							break;
						case "GB":
							searchString = "uk pounds";
							break;
						case "IE":
							searchString = "euros";
							break;
					}

					if (searchString != null)
					{
						string symbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;

						foreach (CurrencyDoc currency in Currencies)
						{
							string desc = currency.Description.ToLower();
							// A currency matches only if its lowercased description contains the
							// phrase and its symbol equals the culture's currency symbol; the
							// first match wins.
							if(desc.Contains(searchString) && currency.Symbol == symbol)
							{
								_defaultCurrrency = currency.ID;
								break;
							}
						}
					}
				}

				if (_defaultCurrrency < 0)
				{
					// With no match, 0 is cached, which is CurrencyDoc.UNKNOWN_ID.
					_defaultCurrrency = 0;
				}
			}

			return _defaultCurrrency;
		}

		protected override void DestroySubElements()
		{
			_currencies = null;
			_defaultCurrrency = -1;
		}
	}
}
