using System.Windows.Forms;

using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Options;
using IOUtility = SelsaRen.Common.IO.Utility;
using DiffUtility = SelsaRen.Common.Shared.Utility;
using SelsaRen.Diff.UI.Controls;

namespace SelsaRen.Diff.Forms
{
    /// <summary>
    /// Supported options dialog types
    /// </summary>
    public enum OptionsType
    {
        /// <summary>
        /// Plain HTML options
        /// </summary>
        HTMLPlain       = 0x00,

        /// <summary>
        /// Detailed HTML options
        /// </summary>
        HTMLDetailed    = 0x01,

        /// <summary>
        /// Structure HTML options
        /// </summary>
        HTMLStructure   = 0x02,

        /// <summary>
        /// Excel options
        /// </summary>
        Excel           = 0x03,

        /// <summary>
        /// XML options
        /// </summary>
        XML             = 0x04,

        /// <summary>
        /// SSIS options
        /// </summary>
        SSIS            = 0x05,
    }
}
