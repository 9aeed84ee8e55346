using Xunit;

namespace Server.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Plants other than ventilation start the CAN link; they run on the IO simulation
        /// (-rfnas:true), there being no CAN interface here.
        /// </summary>
        [Theory]
        [InlineData(1, "seed-mill.sql", "-rfnas:true")]
        [InlineData(2, "seed-ventilation.sql", "")]
        [InlineData(3, "seed-liquidfeeding.sql", "-rfnas:true")]
        [InlineData(4, "seed-dryfeed.sql", "-rfnas:true")]
        [InlineData(5, "seed-liquidminerals.sql", "-rfnas:true")]
        public void ThePlantLoadsFromADatabaseMadeByTheScript(int pcType, string seed, string options)
        {
            using (ServerProcess server = new ServerProcess(pcType, seed, 18700 + pcType, options))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                Assert.Contains("Database and server version match.", server.Output);
                Assert.DoesNotContain("returns false", server.Output);
                Assert.DoesNotContain("Press Return to continue", server.Output);
            }
        }
    }
}
