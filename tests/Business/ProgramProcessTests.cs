/*
 * Builds a program process with two typed lines and checks that clone copies each line as its own
 * type and as a separate object, and that it drops a line whose type it cannot copy.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace Business.Tests
{
    // The server copies a program process (ProgramProcess.clone) before it edits or runs it.
    public class ProgramProcessTests
    {
        private static ProgramProcess NewProcess()
        {
            ProgramProcess pp = new ProgramProcess(3, "Morning", new DateTime(1, 1, 1, 6, 30, 0), 2, new DateTime(1, 1, 1, 6, 30, 0));
            // A Pause with a pause time of 15 minutes goes at key 2 and an ordered mixture at key
            // 5; their fields are checked on the copy.
            pp.ProgramLineHT[2] = new Pause(7, ProgramLineType.PAUSE, 2, 1, 3, 1, 15);
            pp.ProgramLineHT[5] = new DF_OrderMixture(8, ProgramLineType.DRYFEED_ORDERMIXTURE, 5, 1, AgitatorSpeed.STOP, 0, 3, 1,
                DF_MIXTYPE.FIXED_MIX, DF_DELIVERY_FOR.PEN, 2, DF_ORDER_FOR.INTAKE, DF_ORDER_CONDITION.ALWAYS,
                DF_PHYSICAL_IN_VALUE_FOR_ORDER.HIGH, 40.0, 10.0, 1, 20);
            return pp;
        }

        [Fact]
        public void Clone_CopiesEachLineThroughItsOwnType()
        {
            ProgramProcess pp = NewProcess();
            ProgramProcess copy = pp.clone();

            // The copy holds 25 lines; the second test expects 24 once key 4 holds a line that
            // clone cannot copy.
            Assert.Equal(25, copy.ProgramLineHT.Count);
            Assert.Equal("Morning", copy.Name);
            Pause pause = Assert.IsType<Pause>(copy.ProgramLineHT[2]);
            // The copy's line is a different object, so it can be edited alone, as the end of this
            // test checks.
            Assert.NotSame(pp.ProgramLineHT[2], pause);
            Assert.Equal(15, pause.PauseTimeInMinutes);
            DF_OrderMixture order = Assert.IsType<DF_OrderMixture>(copy.ProgramLineHT[5]);
            Assert.Equal(40.0, order.PercentOfDailyDelivery);
            Assert.Equal(20, order.OrderTo);

            pause.PauseTimeInMinutes = 30;
            Assert.Equal(15, ((Pause)pp.ProgramLineHT[2]).PauseTimeInMinutes);
        }

        [Fact]
        public void Clone_LeavesOutLineWhoseTypeHasNoCopy()
        {
            ProgramProcess pp = NewProcess();
            // A plain ProgramLine of type MILL_MIXINTAKE_TO_SILO, which clone has no copy for.
            ProgramLine unknown = new ProgramLine(9, (int)ProgramLineType.MILL_MIXINTAKE_TO_SILO, 4, 1, 0, 0, 3, 1);
            pp.ProgramLineHT[4] = unknown;

            ProgramProcess copy = pp.clone();

            Assert.Equal(24, copy.ProgramLineHT.Count);
            // The key is gone from the copy altogether, not kept with some other value.
            Assert.False(copy.ProgramLineHT.ContainsKey(4));
        }
    }
}
