/*
 * Puts two channels and two logic IOs into the database through HolderTest.Insert, then reloads
 * the shared LogicalToPhysicalHolder from them. The tests check how the holder links logic IOs
 * into their channels' LogicIoHT tables. They check how it copies a channel's physical id, module
 * and exit type into an IO message, and how relinking changes both the cache and the logicio row.
 * They also check that an IO state reaches the logic IO and its channel, and that a logic id's
 * range picks an exit type. Dispose reloads after the base class has deleted the rows, so the
 * singleton forgets them. The xUnit collection keeps these tests from running alongside other
 * classes in it.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace HolderTests
{
    /// <summary>
    /// Channels 9001 and 9002 (physic ids 1 and 2 on module 91, digital out); logic IO 19001 on
    /// channel 9001, 19002 on no channel.
    /// </summary>
    [Collection("IXVARIO.GDB")]
    public class LogicalToPhysicalHolderTests : HolderTest
    {
        /// <summary>
        /// A singleton, so its caches outlive each test instance and are shared with other test
        /// classes.
        /// </summary>
        private readonly LogicalToPhysicalHolder holder = LogicalToPhysicalHolder.Instance;

        public LogicalToPhysicalHolderTests()
        {
            // Insert first deletes any leftover row with tid 9001, then registers that delete for
            // Dispose.
            Insert("physicio", "tid, physicid, exittype, fk_iomodule_id", 9001, 1, (int)PHYSICIO_EXIT_TYPE.DIGITAL_OUT, 91);
            Insert("physicio", "tid, physicid, exittype, fk_iomodule_id", 9002, 2, (int)PHYSICIO_EXIT_TYPE.DIGITAL_OUT, 91);
            Insert("logicio", "logicid, name, logicstate, fk_physicio_tid", 19001, "valve", 0, 9001);
            // fk_physicio_tid 0 leaves logic IO 19002 on no channel.
            Insert("logicio", "logicid, name, logicstate, fk_physicio_tid", 19002, "spare", 0, 0);
            // Channels load before logic IOs, whose links the tests then look for in the channels'
            // LogicIoHT tables.
            Assert.True(holder.loadPhysicIO());
            Assert.True(holder.loadLogicIO());
        }

        public override void Dispose()
        {
            // The rows go first; reloading before the delete would keep the test channels in the
            // cache.
            base.Dispose();
            holder.loadPhysicIO();
            holder.loadLogicIO();
        }

        private PhysicIO Channel(int tid)
        {
            return (PhysicIO)holder.getPhysicIOWithTid(tid).EntityObject;
        }

        private static IODataMessage Message(int logicId)
        {
            IODataMessage msg = new IODataMessage();
            msg.LogicalId = logicId;
            // PhysicalId 5 and Node 6 are markers: a message for an unknown logic id is expected
            // back with them untouched.
            msg.PhysicalId = 5;
            msg.Node = 6;
            return msg;
        }

        [Fact]
        public void LoadLinksLogicIOsToTheirChannelsAndGivesTheirPhysicalIds()
        {
            // Same reference: the cached logic IO is the very object held in its channel's table,
            // not a copy.
            Assert.Same(holder.getLogicIO(19001).EntityObject, Channel(9001).LogicIoHT[19001]);
            // The test expects a channel entry for tid 0 to exist, and 19002, whose key is 0, must
            // not be listed in it.
            Assert.False(Channel(0).LogicIoHT.ContainsKey(19002));

            IODataMessage linked = holder.getPhysicalId(Message(19001));
            // Physic id 1 of channel 9001 becomes PhysicalId, and its module 91 becomes Node.
            Assert.Equal(new object[] { 1, 91, PHYSICIO_EXIT_TYPE.DIGITAL_OUT }, new object[] { linked.PhysicalId, linked.Node, linked.ExitType });
            IODataMessage unlinked = holder.getPhysicalId(Message(19002));
            // A known logic IO on no channel gets 0 for both.
            Assert.Equal(new[] { 0, 0 }, new[] { unlinked.PhysicalId, unlinked.Node });
            IODataMessage unknown = holder.getPhysicalId(Message(18999));
            Assert.Equal(new[] { 5, 6 }, new[] { unknown.PhysicalId, unknown.Node });
        }

        [Fact]
        public void RelinkingMovesTheLogicIOBetweenChannelsUnlinksOn00AndRefusesAnUnknownChannel()
        {
            // Physic id 2 on module 91 identifies channel 9002, so 19001 moves out of 9001's table
            // into 9002's, and its row is rewritten.
            Assert.True(holder.updateSingleLogicPhysicIOs(new Result(View(2, 91))).Succeed);
            Assert.False(Channel(9001).LogicIoHT.ContainsKey(19001));
            Assert.True(Channel(9002).LogicIoHT.ContainsKey(19001));
            Assert.Equal(9002, Scalar("SELECT fk_physicio_tid FROM logicio WHERE logicid = @p0", 19001));

            // Physic id 0 on module 0 unlinks: no table holds 19001 and 0 is stored.
            Assert.True(holder.updateSingleLogicPhysicIOs(new Result(View(0, 0))).Succeed);
            Assert.False(Channel(9002).LogicIoHT.ContainsKey(19001));
            Assert.False(Channel(0).LogicIoHT.ContainsKey(19001));
            Assert.Equal(0, Scalar("SELECT fk_physicio_tid FROM logicio WHERE logicid = @p0", 19001));

            // No channel has physic id 77 on module 91, so the update fails and neither the cached
            // key nor the row changes.
            Assert.False(holder.updateSingleLogicPhysicIOs(new Result(View(77, 91))).Succeed);
            Assert.Equal(0, ((LogicIO)holder.getLogicIO(19001).EntityObject).FK_PhysicIO_tID);
            Assert.Equal(0, Scalar("SELECT fk_physicio_tid FROM logicio WHERE logicid = @p0", 19001));
        }

        /// <summary>
        /// A relink request for logic IO 19001 onto the channel named by physic id and module.
        /// </summary>
        private static ViewLogicPhysicIOs View(int physicId, int module)
        {
            ViewLogicPhysicIOs view = new ViewLogicPhysicIOs();
            view.LogicIOId = 19001;
            view.PhysicIOId = physicId;
            view.IoModuleNo = module;
            view.ExitType = PHYSICIO_EXIT_TYPE.DIGITAL_OUT;
            return view;
        }

        [Fact]
        public void AnIOStateSetsTheLogicIOAndItsChannel()
        {
            IODataMessage msg = Message(19001);
            msg.TheValue = 1;
            // The value 1 is expected as the logic IO's LogicState and as its channel 9001's
            // PhysicState.
            holder.setLogicIOState(msg);
            Assert.Equal(1, ((LogicIO)holder.getLogicIO(19001).EntityObject).LogicState);
            Assert.Equal(1, Channel(9001).PhysicState);
        }

        /// <summary>
        /// Each case's logic id lies in a different ten-thousand range, e.g. 20000 gives DIGITAL_IN
        /// and 50000 NONE_OF_THE_ABOVE.
        /// </summary>
        [Theory]
        [InlineData(10000, PHYSICIO_EXIT_TYPE.DIGITAL_OUT)]
        [InlineData(20000, PHYSICIO_EXIT_TYPE.DIGITAL_IN)]
        [InlineData(30000, PHYSICIO_EXIT_TYPE.ANALOG_OUT)]
        [InlineData(40000, PHYSICIO_EXIT_TYPE.ANALOG_IN)]
        [InlineData(50000, PHYSICIO_EXIT_TYPE.NONE_OF_THE_ABOVE)]
        public void TheLogicIdRangeGivesTheExitType(int logicId, PHYSICIO_EXIT_TYPE exitType)
        {
            Assert.Equal(exitType, holder.findPhysicIO_ExitType(logicId));
        }
    }
}
