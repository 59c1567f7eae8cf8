using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// Interface for db objects control to share public functions
    /// </summary>
    public interface IDbObjects
    {

        /// <summary>
        /// Get selected flag (true/false) for Db object
        /// </summary>
        /// <param name="cls">Db object type</param>
        bool GetChecked(SqlObjClass cls);

        /// <summary>
        /// Set checked flag (true/false) for Db object
        /// </summary>
        /// <param name="cls">Db object type</param>
        /// <param name="value">Bool indicating if Db object is checked or not</param>
        void SetChecked(SqlObjClass cls, bool value);

        /// <summary>
        /// Separate func to load options for deriving classes to set some seeds and/or filter samples via import
        /// </summary>
        /// <param name="import">True if it is an import session</param>
        void LoadOptions(bool import);
        /// <summary>
        /// Separate func to load default options for deriving classes to set some seeds and/or filter samples
        /// </summary>
        void LoadDefaultOptions();
        /// <summary>
        /// Write options only. Seeds and and filter samples are written from main settings form.
        /// </summary>
        void SaveOptions();
    }
}
