using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace Business.Tests
{
    // Values a hard alarm and an equipment's F/I/P flags take from a database row or a code.
    public class StoredCodeTests
    {
        [Fact]
        public void AHardAlarmRefusesANegativeId()
        {
            HardAlarm alarm = new HardAlarm(1, 0, 0, 0, 0, 0L, 0L, 0, 0, 0, 0, 0, 0, 0, 0L, "", "", "");
            Assert.Throws<DataValidatingException>(() => alarm.Id = -1);
        }

        [Fact]
        public void TheEmptyCodeOfNoFlagsTurnsEveryFlagOff()
        {
            HaveEquipment equipment = new HaveEquipment(1, 1, 1, 0, 0, 0);
            Assert.Equal("F+I", equipment.getCode());
            Assert.True(equipment.setCode(new HaveEquipment().getCode()));
            Assert.Equal("", equipment.getCode());
        }
    }
}
