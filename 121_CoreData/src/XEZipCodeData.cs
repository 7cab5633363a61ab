/*
 * Finds the postal-code range record that contains a given code, using a sorted list of records
 * keyed by string. A lookup first normalises the code and tries an exact key match. Otherwise it
 * pads the code to a country-specific form and tests the record at the nearest prior position,
 * then the one before it, against padded bounds. For US codes the end bound is cut back so it
 * stays below the next record's start, and a long US code that fails is retried with its first
 * five digits.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
namespace Core.Data
{
	public class XEZipCodeData : SysSortedList<string, XEZipCodeRecord>
	{
		public XEZipCodeData() : base()
		{ }
		public XEZipCodeData(int capacity) : base()
		{
			SetInitialCapacity(capacity);
		}
        public XEZipCodeData(List<Tuple<string, XEZipCodeRecord>> initialList) : base(initialList) { }

		public bool FindZipCodeRecord(CountryType country, string zip, out XEZipCodeRecord pRecord)
		{

			if (string.IsNullOrEmpty(zip))
			{
				pRecord = null;
				return false;
			}

			// Spaces and hyphens are removed first, so "12345-6789" becomes "123456789"; "12345"
			// is tried only when that fails for USA or US_ZIP4 and more than five characters
			// remain.
			string z = zip.Replace(" ", "").Replace("-", "");
			bool found = LookForZipCodeRecord(country, z, out pRecord);
			if (!found)
			{
				if (country == CountryType.USA || country == CountryType.US_ZIP4)
				{
					if (z.Length > 5)
					{
						found = LookForZipCodeRecord(country, z.Substring(0, 5), out pRecord);
					}
				}
			}

			return found;
		}

		private bool LookForZipCodeRecord(CountryType country, string zip, out XEZipCodeRecord pRecord)
		{
			XEZipCodeRecord rec;
			if (TryGetValue(zip, out rec))
			{
				pRecord = rec;
				return true;
			}
			XEZipCodeRecord nextRec;
			// FindEqualOrClosestPrior and IsWithinRange both work on the padded code.
			string z = PadByCountry(country, zip);
			int index = FindEqualOrClosestPrior(z);
			bool found = GetByIndex(index, out rec);
			GetByIndex(index + 1, out nextRec);
            // A following record of another country is dropped, so its start cannot clamp this
            // record's US end bound in GetPaddedEndZip.
            if(rec != null && nextRec != null && rec.Country != nextRec.Country)
            {
                nextRec = null;
            }

			if (found && IsWithinRange(country, z, rec, nextRec))
			{
				pRecord = rec;
				return true;
			}
			// Fallback: the record before the found position is tested, with the found record now
			// acting as its next record.
			nextRec = rec;
			found = GetByIndex(index - 1, out rec);
			if (found && IsWithinRange(country, z, rec, nextRec))
			{
				pRecord = rec;
				return true;
			}
			pRecord = null;
			return false;
		}

		private static string PadByCountry(CountryType country, string zip)
		{
			if (country == CountryType.USA)
			{
				// USA pads right with zeros to nine characters, so "12345" becomes "123450000";
				// unlisted countries and Australian lengths other than five to seven are returned
				// unchanged.
				return PadToLength(zip, 9, "0");
			}
			else if (country == CountryType.CANADA)
			{
				return PadFromPattern(zip, "A0A0A0");
			}
			else if (country == CountryType.UK)
			{
				// UK postcode is of a variable length number (4-7)
				return PadFromPattern(zip, "0000AA");
			}
			else if (country == CountryType.GERMANY
				|| country == CountryType.DENMARK
				|| country == CountryType.FRANCE)
			{
				return PadToLength(zip, 5, "0");
			}
			else if (country == CountryType.SWITZERLAND
				|| country == CountryType.AUSTRIA
				|| country == CountryType.FINLAND)
			{
				return PadToLength(zip, 4, "0");
			}
			else if (country == CountryType.US_ZIP4)
			{
				return PadToLength(zip, 8, "0");
			}
			else if (country == CountryType.AUSTRALIA)
			{
				if (zip.Length == 7)
				{
					return zip.Insert(4, " ");
				}
				else if (zip.Length == 6)
				{
					return zip.Insert(3, " ");
				}
				else if (zip.Length == 5)
				{
					return zip.Insert(2, " ");
				}
			}
			return zip;
		}
		private static string PadToLength([NotNull] string zip, int length, [NotNull] string padString)
		{
			while (zip.Length < length)
			{
				zip += padString;
			}
			return zip;
		}
		private static string PadFromPattern([NotNull] string zip, [NotNull] string pattern)
		{
			int len = zip.Length;
			if (len < pattern.Length)
			{
				// The pattern supplies only the missing tail: "K1A" with "A0A0A0" becomes
				// "K1A0A0"; a code as long as the pattern or longer is returned unchanged.
				return zip + pattern.Substring(len);
			}
			return zip;
		}

		private static string GetPaddedEndZip(string endZip, string nextStartZip, int maxLength)
		{
			string paddedZip = PadToLength(endZip, maxLength, "9");
			if (nextStartZip == null)
			{
				return paddedZip;
			}

			// verify that the end zip falls before the next start zip
			int endZipAsInt;
			if (!int.TryParse(paddedZip, out endZipAsInt))
			{
				return paddedZip;
			}

			nextStartZip = PadToLength(nextStartZip, maxLength, "0");
			int startZipAsInt;
			if (!int.TryParse(nextStartZip, out startZipAsInt))
			{
				return paddedZip;
			}

			// With length 9, end "12345" pads to 123459999 and next start "123455" pads to
			// 123455000, so the end is clamped to 123454999; "D9" keeps leading zeros. Non-numeric
			// values skip this clamp.
			if (endZipAsInt >= startZipAsInt - 1) 
			{
				endZipAsInt = startZipAsInt - 1;
				return endZipAsInt.ToString("D" + maxLength);
			}

			return paddedZip;
		}

		private static bool IsWithinRange(CountryType country, string zip, XEZipCodeRecord record, XEZipCodeRecord nextRecord)
		{
			if (record == null)
			{
				return false;
			}
			string min = record.StartZip;
			string max = record.EndZip;

			int minComp;
			int maxComp;
			bool padded = false;

			if (country == CountryType.USA || country == CountryType.US_ZIP4)
			{
				int intZip;
				if (int.TryParse(zip, out intZip))
				{
					// A non-numeric US code skips this block, and no country branch below handles
					// USA, so its unpadded bounds are compared as they are.
					int maxLength = (country == CountryType.US_ZIP4 ? 8 : 9);
					zip = PadToLength(zip, maxLength, "0");
					min = PadToLength(min, maxLength, "0");
					max = GetPaddedEndZip(max, nextRecord != null ? nextRecord.StartZip : null, maxLength);
					padded = true;
				}
			}
			if (!padded)
			{
				if (country == CountryType.CANADA)
				{
					min = PadFromPattern(min, "A0A0A0");
					max = PadFromPattern(max, "Z9Z9Z9");
				}
				else if (country == CountryType.UK)
				{
					min = PadFromPattern(min, "0000AA");
					max = PadFromPattern(max, "9999ZZ");
				}
				else if (country == CountryType.AUSTRALIA)
				{
					int minPos = min.IndexOf(' ');
					if (minPos > 1)
					{
						min = PadFromPattern(min, min.Substring(0, minPos) + " 0AA");
					}
					int maxPos = max.IndexOf(' ');
					if (maxPos > 1)
					{
						max = PadFromPattern(max, max.Substring(0, maxPos) + " 9ZZ");
					}
				}
				else if (country == CountryType.GERMANY
					|| country == CountryType.DENMARK
					|| country == CountryType.FRANCE)
				{
					min = PadToLength(min, 5, "0");
					max = PadToLength(max, 5, "9");
				}
				else if (country == CountryType.SWITZERLAND
					|| country == CountryType.AUSTRIA
					|| country == CountryType.FINLAND)
				{
					min = PadToLength(min, 4, "0");
					max = PadToLength(max, 4, "9");
				}
			}

			minComp = string.Compare(min, zip);
			maxComp = string.Compare(max, zip);

			// Both bounds are inclusive: the code matches when it equals either bound or sorts
			// between them by culture-sensitive string.Compare.
			return minComp == 0 || maxComp == 0 || minComp == -1 && maxComp == 1;
		}
	}
}
