using System;
using System.Text;
using Interpreter.Tests;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// A farm of two servers on this machine, started as the README says: a mill (PC 1, port
    /// 18820) and a dry feeding plant (PC 2, port 18821), each with both in processcontroller and
    /// the other's port in IXVARIO_PDB_PORT_(id). The mill's program process switches output 19101,
    /// whose channel is on server 2 (module 1002) as its logic IO 19201, waits for reference 11
    /// of server 2 (set there) and clears it, then waits for a reference of PC 3, which runs nowhere
    /// (its port 18829 is not listened on): RemotePDBServerOfflineException.
    /// </summary>
    public class FarmOfTwoTests
    {
        [Fact]
        public void TwoServersOfAFarmAnswerEachOther()
        {
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder mill = new StringBuilder();
            mill.Append("INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (2, 'DryFeed', 4, 1);\n");
            mill.Append("INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (3, 'Gone', 4, 1);\n");
            mill.AppendFormat("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES (9101, 19201, {0}, 1002);\n", (int)PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            mill.Append("INSERT INTO logicio (logicid, name, logicstate, fk_physicio_tid) VALUES (19101, 'valve at the dry feeding', 0, 9101);\n");
            mill.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Morning', {0});\n", start.TimeOfDay.Ticks);
            ServerRunTests.Line(mill, 101, ProgramLineType.ActivationLine, 1, 1, 600, (int)ACTIVATIONMETHOD.PULL, 19101);
            ServerRunTests.Line(mill, 102, ProgramLineType.SynchronizationLine, 1, 2, 0, 11, 2);
            ServerRunTests.Line(mill, 103, ProgramLineType.SynchronizationLine, 1, 3, 0, 11, 3);
            StringBuilder dry = new StringBuilder();
            dry.Append("UPDATE processcontroller SET id = 2 WHERE id = 1;\n");
            dry.Append("INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'Mill', 1, 1);\n");
            dry.AppendFormat("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES (9201, 1, {0}, 92);\n", (int)PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            dry.Append("INSERT INTO logicio (logicid, name, logicstate, fk_physicio_tid) VALUES (19201, 'valve', 0, 9201);\n");
            dry.AppendFormat("INSERT INTO reference (referenceno, name, status) VALUES (11, 'Mill may go on', {0});\n", (int)REFERENCE_STATUS.RESPONDED);

            string[] ports = { "IXVARIO_PDB_PORT_1=18820", "IXVARIO_PDB_PORT_2=18821", "IXVARIO_PDB_PORT_3=18829" };
            using (ServerProcess dryFeeding = new ServerProcess(4, ServerProcess.Seed("seed-dryfeed.sql", dry.ToString()), 18821, "-rfnas:true", 0, 2, ports))
            using (ServerProcess millServer = new ServerProcess(1, ServerProcess.Seed("seed-mill.sql", mill.ToString()), 18820, "-rfnas:true", 0, 1, ports))
            {
                Assert.True(dryFeeding.WaitFor("Press Return to close the server", 120), dryFeeding.Output);

                // An order sent to the dry feeding server is stored in its order queue.
                StartPDBServiceInterface channel = StartPDBServiceInterface.Instance;
                IPDBServiceInterface dryService = (IPDBServiceInterface)Activator.GetObject(typeof(IPDBServiceInterface), "gtcp://127.0.0.1:18821/" + PDBServiceAgent.OBJECT_URI);
                RemoteOrderStatus sent = (RemoteOrderStatus)dryService.sendMsg(new RemoteOrder(new Batch(), 1, 0, 2, 1, ORDER_TYPE.DRYFEED, 7,
                    0, 0, 1, 0, 1, 0, 100, 0, DF_DELIVERY_FOR.PEN, 1, 250, LOGORDER_ORDERED_AS.FIXED_MIXTURE));
                Assert.True(sent.OrderCreateSucceeded, dryFeeding.Output + dryFeeding.Log(DateTime.Now));
                Assert.True(((RemoteOrderStatus)dryService.sendMsg(new CheckRemoteOrder(sent.OrderId))).DoesOrderExist);

                ServerProcess.WaitFor(() => millServer.Log(start).Contains("PDBServiceAgent: REMOTE_REF to pc 3"), start.AddSeconds(60));
                string millLog = millServer.Log(start), dryLog = dryFeeding.Log(start);
                Assert.True(dryLog.Contains("LogicalId :19201; PhysicalId :1; Node :92"), millServer.Output + millLog + dryLog);
                Assert.Contains("Program process 1 step 3", millLog);
                Assert.Contains("PDBServiceAgent: REMOTE_REF to pc 3 (gtcp://Gone:18829/PDBServiceInterface) failed", millLog);
                Assert.False(((RemoteReference)dryService.sendMsg(new RemoteRef(11))).IsSet);
            }
        }
    }
}
