using System;

namespace SelsaRen.Common.MsSQL.Db
{
    /// <summary>
    /// The settings of an interactive Azure Active Directory login to a server: the application
    /// (client) id and redirect address it signs in with, and the account.
    /// </summary>
    [Serializable]
    public class AzureInteractiveClient
    {
        /// <summary>The server the settings are for.</summary>
        public string ServerName { get; set; } = string.Empty;

        /// <summary>The account that signs in.</summary>
        public string Login { get; set; } = string.Empty;

        /// <summary>The application (client) id registered in Azure Active Directory.</summary>
        public string ClientId { get; set; } = string.Empty;

        /// <summary>The redirect address of the application.</summary>
        public string RedirectUrl { get; set; } = string.Empty;

        /// <summary>Whether the sign-in goes through an authentication provider set up with these settings.</summary>
        public bool UseProvider { get; set; }

        /// <summary>
        /// A copy of the settings.
        /// </summary>
        public AzureInteractiveClient Clone()
        {
            return (AzureInteractiveClient)MemberwiseClone();
        }
    }
}
