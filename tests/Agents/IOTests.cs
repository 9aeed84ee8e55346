/*
 * Puts two channels on module 92, a digital out and a digital in, each with a logic IO, and
 * reloads the mapping holders. The first test drives them through the simulation. The second makes
 * the CAN interface fail and checks that the failure raises a hard alarm. The third calls the
 * event handler directly and checks that it tells a subscriber when a bus event fails. Dispose
 * reloads the holders once base.Dispose has deleted the rows.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;
using Server.Tests;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// Module 92: channel 9101 (physic id 1, digital out) with logic IO 19101, channel 9102 (physic
    /// id 3, digital in, as the modules report them) with logic IO 29101.
    /// </summary>
    [Collection("IXVARIO.GDB")]
    public class IOTests : AgentTest
    {
        public IOTests()
        {
            Insert("physicio", "tid, physicid, exittype, fk_iomodule_id", 9101, 1, (int)PHYSICIO_EXIT_TYPE.DIGITAL_OUT, 92);
            Insert("physicio", "tid, physicid, exittype, fk_iomodule_id", 9102, 3, (int)PHYSICIO_EXIT_TYPE.DIGITAL_INPUT, 92);
            Insert("logicio", "logicid, name, logicstate, fk_physicio_tid", 19101, "valve", 0, 9101);
            Insert("logicio", "logicid, name, logicstate, fk_physicio_tid", 29101, "sensor", 0, 9102);
            // Without this reload getPhysicalId and getLogicIO would not know the new channels.
            Assert.True(LogicalToPhysicalHolder.Instance.loadPhysicIO() && LogicalToPhysicalHolder.Instance.loadLogicIO());
        }

        public override void Dispose()
        {
            // Rows go newest first, so the logicio rows are deleted before the physicio rows they
            // point to.
            base.Dispose();
            LogicalToPhysicalHolder.Instance.loadPhysicIO();
            LogicalToPhysicalHolder.Instance.loadLogicIO();
            // The first test leaves 19101 in ActivatedIOs, and this stops it reaching later tests.
            EntityUpdater.Instance.ActivatedIOs.Remove(19101);
        }

        /// <summary>
        /// Builds a message with one SET_ACTUATOR_VALUE for the logic id, turned into its physical
        /// form by the holder.
        /// </summary>
        private static IOMsg SetOutput(int logicId, int value)
        {
            IODataMessage data = new IODataMessage();
            data.LogicalId = logicId;
            data.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
            data.TheValue = value;
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            msg.addDataMessage(LogicalToPhysicalHolder.Instance.getPhysicalId(data));
            return msg;
        }

        /// <summary>
        /// Reads the state the holder keeps, which is what the server updates, not the database
        /// row.
        /// </summary>
        private static int State(int logicId)
        {
            return ((LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject).LogicState;
        }

        [Fact]
        public void TheSimulationSwitchesAnOutputAndTakesASimulatedInput()
        {
            // AgentTest.Dispose sets UseSim back to false.
            ExecuteIOMsg.Instance.UseSim = true;
            Assert.True(ExecuteIOMsg.Instance.executeIOMsg(SetOutput(19101, 1)));
            Assert.Equal(1, State(19101));
            Assert.True(EntityUpdater.Instance.ActivatedIOs.ContainsKey(19101));

            // Module 92, physic id 3 is channel 9102, so logic IO 29101 should take the value; it
            // arrives later, hence the wait.
            new GuiServiceInterface().SimSetDigitalInState(92, 3, 1);
            Assert.True(ServerProcess.WaitFor(() => State(29101) == 1, 10));
        }

        [Fact]
        public void ACanInterfaceThatDoesNotAnswerRaisesTheCanInterfaceAlarm()
        {
            // The test expects nothing to answer on this port, so the output cannot be set.
            Environment.SetEnvironmentVariable("IXVARIO_CANIO_PORT", "19501");
            Assert.False(ExecuteIOMsg.Instance.executeIOMsg(SetOutput(19101, 1)));
            Assert.True(ServerProcess.WaitFor(() => AlarmController.Instance.HasHardAlarm(), 20));
            // The alarm's description in the table must name the CAN interface.
            Assert.True(ServerProcess.WaitFor(() => Value("SELECT alarmdescription FROM hardalarm") == (int)HARD_ALARM_DESCRIPTION.CAN_INTERFACE_FAILED, 10));
            // While that alarm stands, a second output still fails.
            Assert.False(ExecuteIOMsg.Instance.executeIOMsg(SetOutput(19101, 1)));
        }

        // What waits on a bus event (an intake on its scale's threshold) is told when the event
        // fails on the bus.
        [Fact]
        public void AnEventThatFailsOnTheBusIsReportedToWhatWaitsOnIt()
        {
            EventWaiter waiter = new EventWaiter();
            IOMessageHandler.Instance.subscribeEvent(waiter, 3);
            IOMessageHandler.Instance.eventOnCANFailed(3);
            IOMessageHandler.Instance.unsubscribeEvent(waiter, 3);
            // The assertion follows with no wait, so the test relies on the notice arriving during
            // the call.
            Assert.Equal(3, waiter.FailedEventId);
        }

        /// <summary>
        /// Only the failure callback records anything; the other members just meet the interface.
        /// </summary>
        private class EventWaiter : IIOMessageObserver
        {
            public int FailedEventId;
            public void logicalUnitChanged(IOMsg msg) { }
            public void IOActionPerformed(IOMsg msg) { }
            public void IOActionFailed(IOMsg msg) { }
            public void eventOnCANSucceeded(int eventId) { }
            public void eventOnCANFailed(int eventId) { FailedEventId = eventId; }
            public void CanEvent(object sender, CANEventArgs args) { }
        }
    }
}
