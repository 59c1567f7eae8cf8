using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// Interface for DbObject image and Unknown object image so they share some common properties
    /// </summary>
    internal interface IObjectType
    {
        /// <summary>
        /// [get; set] UnknownObject visible flag
        /// </summary>
        bool Visible
        {
            // Shared by database-object and unknown-object images, so callers can toggle
            // visibility without knowing which kind they hold.
            get;
            set;
        }

        /// <summary>
        /// [get; set] To indicate if the DbObject image is checked or not
        /// </summary>
        bool Checked
        {
            get;
            set;
        }

        /// <summary>
        /// [get; set] To indicate if the DbObject image should sync using filters
        /// </summary>
        bool UseFilter
        {
            // Kept apart from UseFilterEnabled, so a filter choice can be stored while the option
            // is disabled.
            get;
            set;
        }
        /// <summary>
        /// [get; set] To indicate if syncing using filters is enabled for the DbObject image
        /// </summary>
        bool UseFilterEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// [get] To indicate if the DbObject image is Azure compatible
        /// </summary>
        bool IsAzureCompatible { get; }

        /// <summary>
        /// [get] UnknownObject compatibility level
        /// </summary>
        ScriptCompatibilityLevel CompatibilityLevel 
        { 
            // Read-only through this interface; each implementer decides how the level is
            // obtained.
            get;
        }

        /// <summary>
        /// [get; set] UnknownObject type
        /// </summary>
        SqlObjClass Type
        {
            // Settable, so an image can be retyped after it is created.
            get;
            set;
        }
    }
}
