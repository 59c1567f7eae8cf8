/*
 * Declares the actions offered for a project file and the accessor model used to read summary data
 * from project files. ProjectAccessor is a Project with neutral defaults: null filter and
 * extension, -1 image indexes, no data sources and document methods that do nothing. Subclasses
 * override only what their file type provides and must give both database names. Factories create
 * one accessor per file path, and IProjectAccessorFactory2 adds two display texts.
 */
using System;
using SelsaRen.Diff.Shared.Common;
using System.Drawing;


namespace SelsaRen.Diff.Shared.DiffCommon
{
    namespace ProjectActions
    {
        #region Nested declarations

        /// <summary>
        /// The Description texts are the user-facing labels returned by Utils.GetDescription; for
        /// example, New shows as "Compare this".
        /// </summary>
        public enum ActionTypes
        {
            [System.ComponentModel.Description("Compare this")]
            New,
            [System.ComponentModel.Description("Parameters for this")]
            Edit,
            [System.ComponentModel.Description("Open")]
            Open
        }
        #endregion


        public abstract class ProjectAccessor : Project
        {

            public override string Filter
            {
                // Null unless a subclass overrides it; the same holds for CurrentExt and both
                // datasource type names.
                get { return null; }
            }

            public override string CurrentExt
            {
                get { return null; }
            }

            public virtual string DatasourceType1
            {
                get { return null; }
            }

            public virtual string DatasourceType2
            {
                get { return null; }
            }

            public virtual Image DatasourceImage
            {
                get { return null; }
            }

            public virtual Image Datasource2Image
            {
                get { return null; }
            }

            /// <summary>
            /// -1 is the default for each image index below when a subclass does not supply one.
            /// </summary>
            public virtual int DatasourceImageIndex1
            {
                get { return -1; }
            }
            public virtual int DatasourceImageIndex2
            {
                get { return -1; }
            }

            public virtual int DirectionImageIndex
            {
                get { return -1; }
            }

            public virtual int DatasourceLargeImageIndex1
            {
                get { return -1; }
            }
            public virtual int DatasourceLargeImageIndex2
            {
                get { return -1; }
            }


            /// <summary>
            /// Nothing is written, so saving an accessor stores only the Version and Application
            /// attributes.
            /// </summary>
            public override void FillProjectDocument()
            {
            }

            public override bool ReadProjectDocument(bool firstTime)
            {
                 // Returning true lets SetProjectAsXml accept any well-formed project without
                 // reading settings from it.
                 return true;
            }

            public virtual DateTime DateProcessed
            {
                // DateTime.MinValue is the default when a subclass gives no processing date.
                get { return DateTime.MinValue; }
            }

            public virtual bool HasTwoDataSources
            {
                // Defaults to a single data source; subclasses with a second source override this
                // along with Database2.
                get { return false; }
            }

            /// <summary>
            /// Does nothing by default; secondDataSource selects which of the two sources a
            /// subclass should describe in dd.
            /// </summary>
            public virtual void FillDataSourceDetails(bool secondDataSource, IDataSourceDetails dd)
            {
            }


            public abstract string Database { get; }

            public abstract string Database2 { get; }
        }

        public interface IProjectAccessorFactory
        {
            /// <summary>
            /// Gets a new instance of ProjectAccessor for given file
            /// </summary>
            /// <param name="filePath">Filepath to load the Project Accessor from.</param>
            ProjectAccessor GetProjectAccessor(string filePath);
        }

        /// <summary>
        /// New version of IProjectAccessorFactory.
        /// </summary>
        public interface IProjectAccessorFactory2 : IProjectAccessorFactory
        {
            string ProcessedTitle { get; }
            string ProcessNowText { get; }

        }

    }
}
