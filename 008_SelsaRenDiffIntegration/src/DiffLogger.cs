using System;
using SelsaRen.Diff.Integration;
using SelsaRen.Common.Logging.Logging;

namespace SelsaRen.Diff.Integration
{
    /// <summary>
    /// Logger singleton whose header tags every entry with the integration version.
    /// </summary>
    public class DiffLogger : AddinLogger
    {
        //Singleton reference
        private static readonly Lazy<DiffLogger> s_instance = new Lazy<DiffLogger>(() => new DiffLogger());

        //C-tor
        private DiffLogger()
        {
            Header = @"DIFF:: " + DiffInfo.Instance.Version;
        }
     
        public static DiffLogger Instance => s_instance.Value;

        //Store the header to add the type of the integration process
        protected override string Header { get; set; }
    }
}
