/*
 * Declares separate check flags for comparison and for synchronization, an XML form of the checked
 * state, and a hook that receives an XmlElement.
 */
namespace SelsaRen.Diff.Shared.Engine.Db
{
    public interface IChecked
    {
        #region Properties

        bool CheckedForComparison { get; set; }

        bool CheckedForSynchronize { get; set; }

        #endregion
        #region Functions

        string CheckedAsXml { get;}
        void XmlSpecificsProcessor(System.Xml.XmlElement element);

        #endregion
    }
}
