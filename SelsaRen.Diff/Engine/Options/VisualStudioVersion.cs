using System.ComponentModel;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Visual Studio versions
    /// </summary>
    public enum VisualStudioVersion
    {
        /// <summary>
        /// Visual Studio 2005
        /// </summary>
        [Description( "Visual Studio 2005" )]
        VisualStudio2005 = 0,

        /// <summary>
        /// Visual Studio 2008
        /// </summary>
        [Description( "Visual Studio 2008" )]
        VisualStudio2008 = 1,

        /// <summary>
        /// Visual Studio 2010
        /// </summary>
        [Description( "Visual Studio 2010" )]
        VisualStudio2010 = 2,

        /// <summary>
        /// Visual Studio 2012
        /// </summary>
        [Description( "Visual Studio 2012" )]
        VisualStudio2012 = 3,

        /// <summary>
        /// Visual Studio 2013
        /// </summary>
        [Description("Visual Studio 2013")]
        VisualStudio2013 = 4,

        /// <summary>
        /// Visual Studio 2015
        /// </summary>
        [Description("Visual Studio 2015")]
        VisualStudio2015 = 5,

        /// <summary>
        /// Visual Studio 2017
        /// </summary>
        [Description("Visual Studio 2017")]
        VisualStudio2017 = 6,

        /// <summary>
        /// Visual Studio 2019
        /// </summary>
        [Description("Visual Studio 2019")]
        VisualStudio2019 = 7,
    }
}
