/*
 * Looks up the two-letter postal code of a full US state name in one fixed table built once per
 * process.
 */
using System;
using System.Collections.Generic;

namespace Lorvator.Utility
{
    public static class Helpers
    {
        /// <summary>
        /// Keys must match apart from case, so inner spacing counts ("New  York" with two spaces
        /// misses) and territories such as "Puerto Rico" are absent.
        /// </summary>
        private static readonly Dictionary<string, string> stateAbbreviations =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "Alabama", "AL" }, { "Alaska", "AK" }, { "Arizona", "AZ" }, { "Arkansas", "AR" },
                { "California", "CA" }, { "Colorado", "CO" }, { "Connecticut", "CT" }, { "Delaware", "DE" },
                { "District of Columbia", "DC" }, { "Florida", "FL" }, { "Georgia", "GA" }, { "Hawaii", "HI" },
                { "Idaho", "ID" }, { "Illinois", "IL" }, { "Indiana", "IN" }, { "Iowa", "IA" },
                { "Kansas", "KS" }, { "Kentucky", "KY" }, { "Louisiana", "LA" }, { "Maine", "ME" },
                { "Maryland", "MD" }, { "Massachusetts", "MA" }, { "Michigan", "MI" }, { "Minnesota", "MN" },
                { "Mississippi", "MS" }, { "Missouri", "MO" }, { "Montana", "MT" }, { "Nebraska", "NE" },
                { "Nevada", "NV" }, { "New Hampshire", "NH" }, { "New Jersey", "NJ" }, { "New Mexico", "NM" },
                { "New York", "NY" }, { "North Carolina", "NC" }, { "North Dakota", "ND" }, { "Ohio", "OH" },
                { "Oklahoma", "OK" }, { "Oregon", "OR" }, { "Pennsylvania", "PA" }, { "Rhode Island", "RI" },
                { "South Carolina", "SC" }, { "South Dakota", "SD" }, { "Tennessee", "TN" }, { "Texas", "TX" },
                { "Utah", "UT" }, { "Vermont", "VT" }, { "Virginia", "VA" }, { "Washington", "WA" },
                { "West Virginia", "WV" }, { "Wisconsin", "WI" }, { "Wyoming", "WY" },
            };

        /// <summary>
        /// The two-letter USPS abbreviation of a full US state name (the 50 states and
        /// "District of Columbia"), case-insensitive, e.g. "Texas" gives "TX"; "" for null or unknown.
        /// </summary>
        public static string GetStatesAbbreviation(string stateName)
        {
            string abbreviation;
            // Only outer whitespace is trimmed, so " Texas " gives "TX"; null is tested first
            // because Trim on null would throw.
            if (stateName != null && stateAbbreviations.TryGetValue(stateName.Trim(), out abbreviation))
                return abbreviation;
            // Unknown names, the empty string and a code passed in itself, such as "TX", all fall
            // through to "", since only full names are keys.
            return "";
        }
    }
}
