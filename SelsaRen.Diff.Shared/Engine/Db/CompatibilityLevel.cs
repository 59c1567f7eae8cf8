/*
 * Builds lists of anonymous objects, each pairing a ScriptCompatibilityLevel value with display
 * text, to be offered as choices. One method returns every script level with short labels, another
 * narrows the list to the levels a given server version number supports, and a third returns the
 * full list for Azure. Each call builds a new array, so a caller that changes its copy does not
 * affect later calls. The item type is anonymous, so code receiving these objects reaches Value
 * and Text by property name, as data binding does.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public static class CompatibilityLevel
    {
        /// <summary>
        /// Gets the list of all possible compatibility level lists for all editions of SQL Server tools
        /// </summary>
        public static object[] GetScriptCompatibilityLevels()
        {
            // Labels here are shorter than in the other two methods, e.g. "SQL 2005" rather than
            // "SQL Server 2005 (90)". Items run oldest to newest, which is the order a bound list
            // shows them in.
            object[] compatibilityLevel =
            {
                new { Value = ScriptCompatibilityLevel.Sql2005, Text = "SQL 2005" },
                new { Value = ScriptCompatibilityLevel.Sql2008, Text = "SQL 2008" },
                new { Value = ScriptCompatibilityLevel.Sql2012, Text = "SQL 2012" },
                new { Value = ScriptCompatibilityLevel.Sql2014, Text = "SQL 2014" },
                new { Value = ScriptCompatibilityLevel.Sql2016, Text = "SQL 2016" },
                new { Value = ScriptCompatibilityLevel.Sql2017, Text = "SQL 2017" },
                new { Value = ScriptCompatibilityLevel.Sql2019, Text = "SQL 2019" },
            };
            return compatibilityLevel;
        }

        /// <summary>
        /// Based on given version gets all supported compatibility level lists
        /// </summary>
        public static object[] GetSupportedCompatibilityLevels(int version)
        {
            // Each case returns every level from Sql2005 up to the one whose number in parentheses
            // equals version, so the list loses one item per step down: 150 gives seven items, 120
            // gives four, 90 gives one. Only exact values match, so a version such as 115 falls
            // through to default.
            switch (version)
            {
                case 150:
                    // Despite its name, this list is returned only when version is exactly 150. It
                    // holds the same seven items as the Azure list.
                    object[] compatibilityLevelsDefault =
                    {
                        new { Value = ScriptCompatibilityLevel.Sql2005, Text = "SQL Server 2005 (90)" },
                        new { Value = ScriptCompatibilityLevel.Sql2008, Text = "SQL Server 2008 (100)" },
                        new { Value = ScriptCompatibilityLevel.Sql2012, Text = "SQL Server 2012 (110)" },
                        new { Value = ScriptCompatibilityLevel.Sql2014, Text = "SQL Server 2014 (120)" },
                        new { Value = ScriptCompatibilityLevel.Sql2016, Text = "SQL Server 2016 (130)" },
                        new { Value = ScriptCompatibilityLevel.Sql2017, Text = "SQL Server 2017 (140)" },
                        new { Value = ScriptCompatibilityLevel.Sql2019, Text = "SQL Server 2019 (150)" }
                    };
                    return compatibilityLevelsDefault;

                case 140:
                    // Stops at Sql2017 (140); Sql2019 is left out because it needs version 150.
                    object[] compatibilityLevels140 =
                    {
                        new { Value = ScriptCompatibilityLevel.Sql2005, Text = "SQL Server 2005 (90)" },
                        new { Value = ScriptCompatibilityLevel.Sql2008, Text = "SQL Server 2008 (100)" },
                        new { Value = ScriptCompatibilityLevel.Sql2012, Text = "SQL Server 2012 (110)" },
                        new { Value = ScriptCompatibilityLevel.Sql2014, Text = "SQL Server 2014 (120)" },
                        new { Value = ScriptCompatibilityLevel.Sql2016, Text = "SQL Server 2016 (130)" },
                        new { Value = ScriptCompatibilityLevel.Sql2017, Text = "SQL Server 2017 (140)" },
                    };
                    return compatibilityLevels140;

                case 130:
                    object[] compatibilityLevels130 =
                    {
                        new { Value = ScriptCompatibilityLevel.Sql2005, Text = "SQL Server 2005 (90)" },
                        new { Value = ScriptCompatibilityLevel.Sql2008, Text = "SQL Server 2008 (100)" },
                        new { Value = ScriptCompatibilityLevel.Sql2012, Text = "SQL Server 2012 (110)" },
                        new { Value = ScriptCompatibilityLevel.Sql2014, Text = "SQL Server 2014 (120)" },
                        new { Value = ScriptCompatibilityLevel.Sql2016, Text = "SQL Server 2016 (130)" }
                    };
                    return compatibilityLevels130;

                case 120:
                    object[] compatibilityLevels120 =
                    {
                        new { Value = ScriptCompatibilityLevel.Sql2005, Text = "SQL Server 2005 (90)" },
                        new { Value = ScriptCompatibilityLevel.Sql2008, Text = "SQL Server 2008 (100)" },
                        new { Value = ScriptCompatibilityLevel.Sql2012, Text = "SQL Server 2012 (110)" },
                        new { Value = ScriptCompatibilityLevel.Sql2014, Text = "SQL Server 2014 (120)" }
                    };
                    return compatibilityLevels120;

                case 110:
                    // For 110 the top entry is Sql2012 (110), giving three items.
                    object[] compatibilityLevels110 =
                    {
                        new { Value = ScriptCompatibilityLevel.Sql2005, Text = "SQL Server 2005 (90)" },
                        new { Value = ScriptCompatibilityLevel.Sql2008, Text = "SQL Server 2008 (100)" },
                        new { Value = ScriptCompatibilityLevel.Sql2012, Text = "SQL Server 2012 (110)" }
                    };
                    return compatibilityLevels110;

                // Versions 100 and 105 share one list: 105 has no level of its own and stops at
                // Sql2008 (100), the highest level listed below 110.
                case 100:
                case 105:
                    object[] compatibilityLevels105 =
                    {
                        new { Value = ScriptCompatibilityLevel.Sql2005, Text = "SQL Server 2005 (90)" },
                        new { Value = ScriptCompatibilityLevel.Sql2008, Text = "SQL Server 2008 (100)" }
                    };
                    return compatibilityLevels105;

                // The lowest version handled, so a recognised version never yields an empty list.
                case 90:
                    object[] compatibilityLevels90 =
                    {
                        new { Value = ScriptCompatibilityLevel.Sql2005, Text = "SQL Server 2005 (90)" }
                    };
                    return compatibilityLevels90;

                // Any version not listed, including anything above 150, returns null
                // rather than an empty array, so callers must check for null before binding.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets supported compatibility levels for Azure
        /// </summary>
        public static object[] GetAzureSupportedCompatibilityLevels()
        {
            // Takes no version and returns all seven levels up to Sql2019 (150), matching the list
            // that GetSupportedCompatibilityLevels gives for 150.
            object[] compatibilityLevelsDefault =
            {
                new { Value = ScriptCompatibilityLevel.Sql2005, Text = "SQL Server 2005 (90)" },
                new { Value = ScriptCompatibilityLevel.Sql2008, Text = "SQL Server 2008 (100)" },
                new { Value = ScriptCompatibilityLevel.Sql2012, Text = "SQL Server 2012 (110)" },
                new { Value = ScriptCompatibilityLevel.Sql2014, Text = "SQL Server 2014 (120)" },
                new { Value = ScriptCompatibilityLevel.Sql2016, Text = "SQL Server 2016 (130)" },
                new { Value = ScriptCompatibilityLevel.Sql2017, Text = "SQL Server 2017 (140)" },
                new { Value = ScriptCompatibilityLevel.Sql2019, Text = "SQL Server 2019 (150)" }
            };
            return compatibilityLevelsDefault;
        }
    }
}
