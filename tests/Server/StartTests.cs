using Xunit;

namespace Server.Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData(2, "seed-ventilation.sql")]
        public void ThePlantLoadsFromADatabaseMadeByTheScript(int pcType, string seed)
        {
            using (ServerProcess server = new ServerProcess(pcType, seed, 18700 + pcType))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                Assert.Contains("Database and server version match.", server.Output);
                Assert.DoesNotContain("returns false", server.Output);
                Assert.DoesNotContain("Press Return to continue", server.Output);
            }
        }
    }
}
