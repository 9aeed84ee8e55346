/*
 * Serializes a V_AO with BinaryFormatter and reads it back, once with Changed false and once with
 * it true, to check that the mark and the voltages survive the round trip.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace Business.Tests
{
    // A ventilation row sent by the GUI keeps its Changed mark; only changed rows go to the controller.
    public class VentilationEntityTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Deserializing_KeepsTheChangedMarkItWasSentWith(bool changed)
        {
            V_AO ao = new V_AO();
            ao.MinVoltage = 1.5f;
            ao.MaxVoltage = 9f;
            ao.Changed = changed;

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, ao);
            stream.Position = 0;
            V_AO copy = (V_AO)formatter.Deserialize(stream);

            // Deserializing must neither reset the mark nor force it on, which is why both cases
            // are run.
            Assert.Equal(changed, copy.Changed);
            Assert.Equal(1.5f, copy.MinVoltage);
            Assert.Equal(9f, copy.MaxVoltage);
        }
    }
}
