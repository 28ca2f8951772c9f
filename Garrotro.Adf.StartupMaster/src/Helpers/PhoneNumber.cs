using System.Text.RegularExpressions;

namespace Garrotro.Adf.StartupMaster.Helpers
{
    /// <summary>
    /// A phone number of country code, city code and number, written as "+7 (495) 1234567"; the parts left out
    /// are left out of the text too.
    /// </summary>
    public class PhoneNumber
    {
        private static readonly Regex pattern = new Regex(@"^\s*(?:\+(?<country>\d+)\s*)?(?:\((?<city>[^)]*)\)\s*)?(?<phone>.*?)\s*$");

        public PhoneNumber(string country, string city, string phone)
        {
            Country = (country ?? string.Empty).Trim().TrimStart('+');
            City = (city ?? string.Empty).Trim();
            Phone = (phone ?? string.Empty).Trim();
        }

        public string Country { get; private set; }

        public string City { get; private set; }

        public string Phone { get; private set; }

        public static PhoneNumber Parse(string value)
        {
            Match match = pattern.Match(value ?? string.Empty);
            return new PhoneNumber(match.Groups["country"].Value, match.Groups["city"].Value, match.Groups["phone"].Value);
        }

        public override string ToString()
        {
            string result = Country.Length > 0 ? "+" + Country : string.Empty;
            if (City.Length > 0)
                result += (result.Length > 0 ? " (" : "(") + City + ")";
            if (Phone.Length > 0)
                result += (result.Length > 0 ? " " : string.Empty) + Phone;
            return result;
        }
    }
}
