// Stand-in for AddressParser (a US street address parser library no registry serves), for this project:
// ParseAddress splits "street, city, ST zip" (lines or comma-separated parts) into its parts.
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace AddressParser
{
    /// <summary>
    /// The parts of a parsed address; a part the text lacks is null.
    /// </summary>
    public class AddressParseResult
    {
        public string StreetLine { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
    }

    public class AddressParser
    {
        // "City, ST 12345", "City ST 12345-6789", "City, ST" or a Canadian "City, ON K1A 0B1".
        private static readonly Regex CityStateZip = new Regex(
            @"^(?<city>[^,]*?[^,\s])\s*,?\s+(?<state>[A-Za-z]{2})\.?(?:\s+(?<zip>\d{5}(?:-?\d{4})?|[A-Za-z]\d[A-Za-z]\s?\d[A-Za-z]\d))?$",
            RegexOptions.CultureInvariant);

        /// <summary>
        /// Parses an address whose last line (or last comma-separated part, with the state and
        /// zip in it) is "city, state zip"; whatever comes before it is the street line. Returns
        /// null when no such ending is found.
        /// </summary>
        public AddressParseResult ParseAddress(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }

            string[] lines = input.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(Collapse).Where(l => l.Length > 0).ToArray();
            if (lines.Length == 0)
            {
                return null;
            }

            string street;
            string last;
            if (lines.Length > 1)
            {
                street = string.Join(" ", lines.Take(lines.Length - 1));
                last = lines[lines.Length - 1];
            }
            else
            {
                // One line: "street, city, ST zip" - the city is the part before the last comma.
                string[] parts = lines[0].Split(',').Select(p => p.Trim()).ToArray();
                if (parts.Length < 2)
                {
                    return null;
                }
                if (parts.Length == 2)
                {
                    street = null;
                    last = parts[0] + ", " + parts[1];
                }
                else
                {
                    street = string.Join(", ", parts.Take(parts.Length - 2));
                    last = parts[parts.Length - 2] + ", " + parts[parts.Length - 1];
                }
            }

            Match m = CityStateZip.Match(last);
            if (!m.Success)
            {
                return null;
            }

            return new AddressParseResult
            {
                StreetLine = string.IsNullOrEmpty(street) ? null : street,
                City = m.Groups["city"].Value,
                State = m.Groups["state"].Value.ToUpperInvariant(),
                Zip = m.Groups["zip"].Success ? m.Groups["zip"].Value.ToUpperInvariant() : null,
            };
        }

        private static string Collapse(string s)
        {
            return Regex.Replace(s.Trim(), @"\s+", " ");
        }
    }
}
