using System;
using Microsoft.Data.SqlClient;
using SelsaRen.Diff.Integration;
using Xunit;

namespace SelsaRen.Tests.Addin
{
    /// <summary>
    /// The connection of the integration library's session, which the add-ins hand on.
    /// </summary>
    public class IntegrationSessionTests
    {
        [Fact]
        public void ConnectionString_IsTrustedOnlyWithoutALogin()
        {
            // A login with an empty password is SQL Server authentication.
            Assert.DoesNotContain("Integrated Security", new Session("srv", "db", "user", string.Empty).ConnectionString);
            Assert.Contains("Integrated Security=True", new Session("srv", "db", null, null).ConnectionString);
        }

        [Fact]
        public void SqlConnection_UsesTheActiveDirectoryMethod()
        {
            // No server here: opening fails and the message names the connection string tried.
            var integrated = new Session("srv", "db", null, null) { AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryIntegrated };
            Assert.Contains("Authentication=ActiveDirectoryIntegrated", Assert.Throws<InvalidOperationException>(() => integrated.SqlConnection).Message);
            var interactive = new Session("srv", "db", "user@example.com", null) { AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryInteractive };
            Assert.Contains("Authentication=ActiveDirectoryInteractive", Assert.Throws<InvalidOperationException>(() => interactive.SqlConnection).Message);
        }
    }
}
