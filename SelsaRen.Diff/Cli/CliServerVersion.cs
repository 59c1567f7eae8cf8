/*
 * Lists the server versions a command-line option accepts, each matched by a year alias through
 * CliAlias and backed by a fixed integer value.
 */
using SelsaRen.Common.Cli;

namespace SelsaRen.Diff.Cli
{
    internal enum CliServerVersion
    {
        [CliAlias("2005")] SQL2005 = 90,
        [CliAlias("2008")] SQL2008 = 105,
        [CliAlias("2012")] SQL2012 = 110,
        [CliAlias("2014")] SQL2014 = 120,
        [CliAlias("2016")] SQL2016 = 130,
        [CliAlias("2017")] SQL2017 = 140,
        [CliAlias("2019")] SQL2019 = 150
    }
}
