using SelsaRen.Common.Cli;

namespace SelsaRen.Diff.Shared.Cli
{
    /// <summary>
    /// Support  version of the CLI mode 
    /// </summary>
    enum CliServerVersion
    {
        /// <summary>
        /// 2005
        /// </summary>
        [CliAlias("2005")]
        SQL2005 = 90,

        /// <summary>
        /// 2008
        /// </summary>
        [CliAlias("2008")]
        SQL2008 = 105,

        /// <summary>
        /// 2012
        /// </summary>
        [CliAlias("2012")]
        SQL2012 = 110,

        /// <summary>
        /// 2014
        /// </summary>
        [CliAlias("2014")]
        SQL2014 = 120,

        /// <summary>
        /// 2016
        /// </summary>
        [CliAlias("2016")]
        SQL2016 = 130,

        /// <summary>
        /// 2017
        /// </summary>
        [CliAlias("2017")]
        SQL2017 = 140,

        /// <summary>
        /// 2019
        /// </summary>
        [CliAlias("2019")]
        SQL2019 = 150,
    }
}
