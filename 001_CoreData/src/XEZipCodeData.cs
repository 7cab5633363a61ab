using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;

using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Data
{
	/// <summary>
	/// Postal-code range records sorted by their start code; lookup matches exact keys first, then
	/// tests the neighbouring ranges.
	/// </summary>
	public class XEZipCodeData : SysSortedList<string, XEZipCodeRecord>
	{
		public XEZipCodeData(List<Tuple<string, XEZipCodeRecord>> initialList) : base(initialList)
		{
		}

		public bool FindZipCodeRecord(CountryType country, string zip, out XEZipCodeRecord pRecord)
		{
			if (string.IsNullOrEmpty(zip))
			{
				pRecord = null;
				return false;
			}

			// Spaces and hyphens are removed before lookup, so "12345-6789" is searched as
			// "123456789".
			string s = zip.Replace(" ", "").Replace("-", "");
			bool found = LookForZipCodeRecord(country, s, out pRecord);
			//see if a US zip plus is not found, get its first 5 digits and try to find that
			if (!found && (country == CountryType.US || country == CountryType.Virgin) && s.Length > 5)
			{
				// A 9-digit US code with no range of its own falls back to its 5-digit prefix,
				// e.g. "123456789" to "12345".
				found = LookForZipCodeRecord(country, s.Substring(0, 5), out pRecord);
			}

			return found;
		}

		private bool LookForZipCodeRecord(CountryType country, string zip, out XEZipCodeRecord pRecord)
		{
			XEZipCodeRecord record;
			if (TryGetValue(zip, out record))
			{
				pRecord = record;
				return true;
			}

			//Binary search our list
			XEZipCodeRecord nextRecord;
			// Padding makes a short code sort beside full-length range starts, e.g. US "12345"
			// becomes "123450000".
			string paddedZip = PadByCountry(country, zip);
			int low = FindEqualOrClosestPrior(paddedZip);
			bool success = GetByIndex(low, out record);
			GetByIndex(low + 1, out nextRecord);
			// A range never borrows its end bound from a record of another country.
			if (record != null && nextRecord != null && record.Country != nextRecord.Country)
			{
				//Don't use the next record since it is a different country
				nextRecord = null;
			}
			if (success && IsWithinRange(country, paddedZip, record, nextRecord))
			{
				pRecord = record;
				return true;
			}

			//We didn't find a direct match, we might be in whitespace between two records 
			nextRecord = record;
			//See if the record before us is a match
			if (GetByIndex(low - 1, out record) && IsWithinRange(country, paddedZip, record, nextRecord))
			{
				pRecord = record;
				return true;
			}

			pRecord = null;
			return false;
		}

		private static string PadByCountry(CountryType country, string zip)
		{
			if (country == CountryType.Canada)
			{
				return PadFromPattern(zip, "A0A0A0");
			}
			if (country == CountryType.UK)
			{
				return PadFromPattern(zip, "0000AA");
			}
			if (country == CountryType.France || country == CountryType.Italy ||
					country == CountryType.International_9)
			{
				return PadToLength(zip, 5, "0");
			}
			if (country == CountryType.Australia || country == CountryType.Denmark ||
					country == CountryType.NewZealand)
			{
				return PadToLength(zip, 4, "0");
			}
			if (country == CountryType.Virgin)
			{
				return PadToLength(zip, 8, "0");
			}
			if (country == CountryType.Germany_1)
			{
				if (zip.Length == 7)
				{
					return zip.Insert(4, " ");
				}
				if (zip.Length == 6)
				{
					return zip.Insert(3, " ");
				}
				if (zip.Length == 5)
				{
					return zip.Insert(2, " ");
				}
			}
			if (country == CountryType.US)
			{
				return PadToLength(zip, 9, "0");
			}
			return zip;
		}

		/// <summary>
		/// Appends padString until the length is reached; longer input is returned unchanged.
		/// </summary>
		private static string PadToLength([NotNull] string zip, int length, [NotNull] string padString)
		{
			while (zip.Length < length)
			{
				zip += padString;
			}

			return zip;
		}

		/// <summary>
		/// Fills only the missing tail from the pattern, e.g. Canada "K1A" with "A0A0A0" gives
		/// "K1A0A0".
		/// </summary>
		private static string PadFromPattern([NotNull] string zip, [NotNull] string pattern)
		{
			int zipLength = zip.Length;
			if (zipLength < pattern.Length)
			{
				string padString = pattern.Substring(zipLength);
				return zip + padString;
			}

			return zip;
		}

		/// <summary>
		/// Pads the range end with 9s, then pulls it back to one below the next range's start when
		/// the two would touch or overlap, e.g. end "12345" becomes "123459999"; if the next start
		/// is "123450000" the end becomes "123449999".
		/// </summary>
		private static string GetPaddedEndZip(string endZip, string nextStartZip, int maxLength)
		{
			//unless it has a numerical value
			string paddedEndZip = PadToLength(endZip, maxLength, "9");
			//and it's followed by another number
			if (nextStartZip == null)
			{
				//leave it
				return paddedEndZip;
			}

			int endZipValue;
			if (!int.TryParse(paddedEndZip, out endZipValue))
			{
				return paddedEndZip;
			}
			nextStartZip = PadToLength(nextStartZip, maxLength, "0");

			int nextStartZipValue;
			if (!int.TryParse(nextStartZip, out nextStartZipValue))
			{
				return paddedEndZip;
			}

			if (endZipValue < nextStartZipValue - 1)
			{
				return paddedEndZip;
			}

			//In this case, set the end value as 1 less than the next start value
			endZipValue = nextStartZipValue - 1;

			// Zero-padded to maxLength so it compares as text against the padded query code.
			return string.Format("{0:D" + maxLength + "}", endZipValue);
		}

		private static bool IsWithinRange(CountryType country, string zip, XEZipCodeRecord record, XEZipCodeRecord nextRecord)
		{
			if (record == null)
			{
				return false;
			}

			string startZip = record.StartZip;
			string endZip = record.EndZip;

			//US and Virgin need special checking - they are two separate numbers which should only be padded to the length
			//of what is passed in
			if (country == CountryType.US || country == CountryType.Virgin)
			{
				//See if it is even a US type zip
				int zipVal;
				// Only all-digit codes take the numeric path; others fall through to the plain
				// comparison.
				if (int.TryParse(zip, out zipVal))
				{
					//The passed in zip and the zip record need to be padded to the max length - 9 for a normal
					//zip and 8 for a virgin island
					int maxLength = country == CountryType.Virgin ? 8 : 9;
					zip = PadToLength(zip, maxLength, "0");
					startZip = PadToLength(startZip, maxLength, "0");
					string nextStartZip = nextRecord != null ? nextRecord.StartZip : null;
					endZip = GetPaddedEndZip(endZip, nextStartZip, maxLength);
					goto DoCompare;
				}
			}
			if (country == CountryType.Canada)
			{
				startZip = PadFromPattern(startZip, "A0A0A0");
				// Start pads with the lowest pattern characters and end with the highest, so
				// partial codes cover their whole block.
				endZip = PadFromPattern(endZip, "Z9Z9Z9");
			}
			else if (country == CountryType.UK)
			{
				startZip = PadFromPattern(startZip, "0000AA");
				endZip = PadFromPattern(endZip, "9999ZZ");
			}
			else if (country == CountryType.Germany_1)
			{
				//first, determine if we have a space in our pattern and find that index
				int spaceIndex = startZip.IndexOf(' ');
				// The space must come after at least two characters before a pattern is built from
				// it.
				if (spaceIndex > 1)
				{
					//Build a pattern - the part before the space, plus " 0AA"
					string germanPattern = startZip.Substring(0, spaceIndex) + " 0AA";
					startZip = PadFromPattern(startZip, germanPattern);
				}
				spaceIndex = endZip.IndexOf(' ');
				if (spaceIndex > 1)
				{
					string germanPattern = endZip.Substring(0, spaceIndex) + " 9ZZ";
					endZip = PadFromPattern(endZip, germanPattern);
				}
			}
			else if (country == CountryType.France || country == CountryType.Italy ||
					country == CountryType.International_9)
			{
				startZip = PadToLength(startZip, 5, "0");
				endZip = PadToLength(endZip, 5, "9");
			}
			else if (country == CountryType.Australia || country == CountryType.Denmark ||
					country == CountryType.NewZealand)
			{
				startZip = PadToLength(startZip, 4, "0");
				endZip = PadToLength(endZip, 4, "9");
			}

		DoCompare:
			int compareStart = string.Compare(startZip, zip);
			int compareEnd = string.Compare(endZip, zip);
			// String.Compare is culture-sensitive; the test accepts a code equal to either bound
			// or lying strictly between them.
			if (compareStart == 0 || compareEnd == 0 ||
					(compareStart == -1 && compareEnd == 1))
			{
				return true;
			}
			return false;
		}
	}
}
