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
    }
}
