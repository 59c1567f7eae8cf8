using System;
using System.Windows.Forms;

using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Options;
using SharedMessages = SelsaRen.Diff.Engine.Messages.Messages;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    /// <summary>
    /// Provides access to the data grid holding the database objects
    /// </summary>
    public interface IDbObjects
    {
        #region Methods

        /// <summary>
        /// Gets a value that can be either TRUE or FALSE to indicate whether the object that is associated
        /// with the specified type exists and is checked
        /// </summary>
        /// <param name="cls">An SqlObjClass identifying the database object</param>
        /// <returns>The value for the checked property of a matching field</returns>
        bool GetChecked( SqlObjClass cls );

        /// <summary>
        /// Sets a TRUE or FALSE value to indicate whether the object that is associated with the specified
        /// type is checked
        /// </summary>
        /// <param name="cls">An SqlObjClass identifying the database object</param>
        /// <param name="value">The value for the checked property of a matching field</param>
        void SetChecked( SqlObjClass cls, bool value );

        /// <summary>
        /// Loads database options from the settings file
        /// </summary>
        /// <param name="import">Load plain options (default) or from the scheduled database options or recent load</param>
        void LoadOptions( bool import );

        /// <summary>
        /// Loads database default options (does not use settings file)
        /// </summary>
        void LoadDefaultOptions();

        /// <summary>
        /// Saves database options to the settings file
        /// </summary>
        void SaveOptions();

        #endregion
    }

    /// <summary>
    /// Describes one selectable object type in the database objects grid; Type ties the entry to an
    /// SqlObjClass, which is how IDbObjects.GetChecked and SetChecked find the entry to read or
    /// update. Visible, Checked, UseFilter and UseFilterEnabled are settable, while
    /// IsAzureCompatible and CompatibilityLevel are read-only, so code that must hide or disable an
    /// entry for Azure or for a compatibility level has to read them and set the other properties
    /// itself.
    /// </summary>
    internal interface IObjectType
    {
        #region Properties

        /// <summary>
        /// Specifies whether the object is visible
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Specified whether the object is checked/selected
        /// </summary>
        bool Checked { get; set; }

        /// <summary>
        /// Specified whether the object has the filter enabled
        /// </summary>
        bool UseFilter { get; set; }

        /// <summary>
        /// Specifies whether the 'Use Filter' is enabled (TRUE) or disabled (FALSE)
        /// </summary>
        bool UseFilterEnabled { get; set; }

        /// <summary>
        /// Specifies whether the object is Azure compatible
        /// </summary>
        bool IsAzureCompatible { get; }

        /// <summary>
        /// Database compatibility level
        /// </summary>
        ScriptCompatibilityLevel CompatibilityLevel { get; }

        /// <summary>
        /// Database object type
        /// </summary>
        SqlObjClass Type { get; set; }
        #endregion
    }
}
