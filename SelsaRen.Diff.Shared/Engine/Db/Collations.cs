using System;
using System.Collections.Generic;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// The SQL Server collations an offline data source (script folder) can be given: the Windows
    /// collations with their sensitivity suffixes and the SQL collations.
    /// </summary>
    public static class Collations
    {
        /// <summary>
        /// The collation of a data source that names none.
        /// </summary>
        public const string DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";

        /// <summary>
        /// Each name here is combined with every entry of s_suffixes, so these 47 names give 47 × 6
        /// = 282 collations, e.g. "Latin1_General" + "_CI_AS" gives "Latin1_General_CI_AS".
        /// </summary>
        private static readonly string[] s_windowsCollations =
        {
            "Albanian", "Arabic", "Azeri_Cyrillic_90", "Azeri_Latin_90", "Chinese_PRC", "Chinese_PRC_Stroke",
            "Chinese_Taiwan_Bopomofo", "Chinese_Taiwan_Stroke", "Croatian", "Cyrillic_General", "Czech", "Danish_Norwegian",
            "Estonian", "Finnish_Swedish", "French", "Georgian_Modern_Sort", "German_PhoneBook", "Greek", "Hebrew",
            "Hungarian", "Hungarian_Technical", "Icelandic", "Indic_General_90", "Japanese", "Japanese_Unicode", "Kazakh_90",
            "Korean_Wansung", "Latin1_General", "Latin1_General_100", "Latvian", "Lithuanian", "Macedonian_FYROM_90",
            "Modern_Spanish", "Polish", "Romanian", "Serbian_Cyrillic_100", "Serbian_Latin_100", "Slovak", "Slovenian",
            "Syriac_90", "Tatar_90", "Thai", "Traditional_Spanish", "Turkish", "Ukrainian", "Uzbek_Latin_90", "Vietnamese"
        };

        private static readonly string[] s_suffixes = { "_BIN", "_BIN2", "_CI_AI", "_CI_AS", "_CS_AI", "_CS_AS" };

        private static readonly string[] s_sqlCollations =
        {
            "SQL_Latin1_General_CP1_CI_AS", "SQL_Latin1_General_CP1_CS_AS", "SQL_Latin1_General_CP1_CI_AI",
            "SQL_Latin1_General_CP437_BIN", "SQL_Latin1_General_CP437_CI_AS", "SQL_Latin1_General_CP437_CS_AS",
            "SQL_Latin1_General_CP850_BIN", "SQL_Latin1_General_CP850_CI_AS", "SQL_Latin1_General_CP850_CS_AS",
            "SQL_Latin1_General_CP1250_CI_AS", "SQL_Latin1_General_CP1250_CS_AS", "SQL_Latin1_General_CP1251_CI_AS",
            "SQL_Latin1_General_CP1251_CS_AS", "SQL_Latin1_General_CP1253_CI_AS", "SQL_Latin1_General_CP1253_CS_AS",
            "SQL_Latin1_General_CP1254_CI_AS", "SQL_Latin1_General_CP1254_CS_AS", "SQL_Latin1_General_CP1255_CI_AS",
            "SQL_Latin1_General_CP1255_CS_AS", "SQL_Latin1_General_CP1256_CI_AS", "SQL_Latin1_General_CP1256_CS_AS",
            "SQL_Latin1_General_CP1257_CI_AS", "SQL_Latin1_General_CP1257_CS_AS", "SQL_Czech_CP1250_CI_AS",
            "SQL_Czech_CP1250_CS_AS", "SQL_Danish_Pref_CP1_CI_AS", "SQL_Polish_CP1250_CI_AS", "SQL_Polish_CP1250_CS_AS",
            "SQL_SwedishStd_Pref_CP1_CI_AS", "SQL_Ukrainian_Cp1251_CI_AS", "SQL_Ukrainian_Cp1251_CS_AS"
        };

        /// <summary>
        /// Built on the first call to Get and then reused. Every caller receives this same array,
        /// so it must not be changed: IsKnownCollation binary-searches it and depends on its order.
        /// </summary>
        private static string[] s_all;

        /// <summary>
        /// All known collation names, sorted.
        /// </summary>
        public static string[] Get()
        {
            if (s_all == null)
            {
                // The 31 SQL collations all begin with "SQL_" and no Windows name does, so
                // together with the 282 combined names the list holds 313 distinct entries.
                List<string> all = new List<string>(s_sqlCollations);
                foreach (string name in s_windowsCollations)
                {
                    foreach (string suffix in s_suffixes)
                    {
                        all.Add(name + suffix);
                    }
                }
                // This must be the same comparer that IsKnownCollation passes to BinarySearch.
                // With any other sort order the search can miss names that are in the list.
                all.Sort(StringComparer.OrdinalIgnoreCase);
                s_all = all.ToArray();
            }
            return s_all;
        }

        /// <summary>
        /// True when the name (in any case) is a known collation.
        /// </summary>
        public static bool IsKnownCollation(string collation)
        {
            // A null or empty name is rejected here, before the search runs.
            return !string.IsNullOrEmpty(collation) &&
                   Array.BinarySearch(Get(), collation, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// True when the collation compares names case-sensitively (a _CS or binary collation).
        /// </summary>
        public static bool IsCaseSensitive(string collation)
        {
            if (string.IsNullOrEmpty(collation))
            {
                return false;
            }
            // A name does not have to be a known collation; the answer comes from its text alone.
            string upper = collation.ToUpperInvariant();
            // "_CS" may appear anywhere in the name, so both _CS_AI and _CS_AS count. "_BIN2"
            // needs its own test because it does not end in "_BIN". For example,
            // "SQL_Latin1_General_CP437_BIN" is true and "Latin1_General_CI_AS" is false.
            return upper.Contains("_CS") || upper.EndsWith("_BIN", StringComparison.Ordinal) || upper.EndsWith("_BIN2", StringComparison.Ordinal);
        }
    }
}
