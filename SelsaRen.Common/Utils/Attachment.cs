namespace SelsaRen.Common.Utils
{
    /// <summary>
    /// A file or a folder attached to a message to support (packed into a zip first).
    /// </summary>
    public class Attachment
    {
        /// <summary>Creates the attachment of a file or folder.</summary>
        public Attachment(string attachmentName, string attachmentPath, bool isFolder)
        {
            AttachmentName = attachmentName;
            AttachmentPath = attachmentPath;
            IsFolder = isFolder;
        }

        /// <summary>The name the attachment is sent under (the name of its zip file).</summary>
        public string AttachmentName { get; private set; }

        /// <summary>The path of the file or folder.</summary>
        public string AttachmentPath { get; private set; }

        /// <summary>True when the path is a folder whose files are attached.</summary>
        public bool IsFolder { get; private set; }
    }
}
