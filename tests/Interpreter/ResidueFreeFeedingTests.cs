using System;
using System.Text;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace Interpreter.Tests
{
    /// <summary>
    /// LiquidFeedingTests' plant with a shove scale 2 (its weight on analog in 30002, its pump on
    /// 15005/15006) holding 500 kg of water and a buffer tank scale 3 on this server (PC 1, port
    /// 20400) or on a second liquid feeding server of the farm (PC 2, port 20401); pipe 1 holds
    /// 30 l with 5 l safety margins before and after. Program process 1: a mix intake of 60 kg
    /// for pens 1-2, then their residue-free feeding at 50 % (10 and 20 kg). The test moves the
    /// weights as the simulation user does: 1 kg per 100 ms up in the tank while an intake valve
    /// is on, down in a scale while its feed pump runs.
    /// </summary>
    public class ResidueFreeFeedingTests
    {
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void AResidueFreeFeedingFeedsThePensAndPushesThePipeRestWithTheShoveMix(int bufferPcId)
        {
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder sql = new StringBuilder(LiquidFeedingTests.Plant());
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Morning', {0});\n", start.TimeOfDay.Ticks);
            ServerRunTests.Line(sql, 101, ProgramLineType.MIX_INTAKE, 1, 1, 100, 0, 100, 1, 1, 2);
            // Percent, distribution number, max at pen, pens 1-2, mix 1, pump direction, throttle valves, pause, residual
            // quantity priority, distribution type, shove scale, buffer tank of the feed tank, its PC, buffer tank of the shove scale.
            ServerRunTests.Line(sql, 102, ProgramLineType.RESIDUE_FREE_FEEDING, 1, 2, 50, 1, 100, 1, 1, 2, 0, 0, 0, 0,
                (int)FEED_DISTRIBUTION_TYPE.PENBATCH, 2, 3, bufferPcId, 3, 0);
            sql.Append("UPDATE programline SET scaleid = 1;\n");
            sql.Append("INSERT INTO scale (id, name, maxintank, maxinscale, maxintake, actualmaxkg, actualmaxad, actualnullad, fk_logicio_id) VALUES (2, 'Shove', 2000, 2000, 2000, 2000, 20000, 0, 30002);\n");
            ComponentIntakeTests.IO(sql, 21, 21, 1, PHYSICIO_EXIT_TYPE.DIGITAL_OUT, 15005);
            ComponentIntakeTests.IO(sql, 22, 22, 1, PHYSICIO_EXIT_TYPE.DIGITAL_OUT, 15006);
            // The shove scale's weight on a module of its own (a scale module's threshold is its node's).
            sql.Append("INSERT INTO iomodule (id, modultype) VALUES (2, 1);\n");
            ComponentIntakeTests.IO(sql, 23, 1, 2, PHYSICIO_EXIT_TYPE.ANALOG_INPUT, 30002);
            LiquidFeedingTests.ScaleIO(sql, 21, SCALE_DESCRIPTION.ADC_IN, 30002, 2);
            LiquidFeedingTests.ScaleIO(sql, 22, SCALE_DESCRIPTION.FEEDPUMP_MIDDLE_SPEED_D_OUT, 15005, 2);
            LiquidFeedingTests.ScaleIO(sql, 23, SCALE_DESCRIPTION.FEEDPUMP_LOW_SPEED_D_OUT, 15006, 2);
            sql.Append("INSERT INTO batch (batchno, scaleid, amount, remotepcid) VALUES (201, 2, 500, 1);\n");
            sql.Append("UPDATE pipe SET pipevolume = 30, presafetymargin = 5, postsafetymargin = 5;\n");
            // Closed valves, which the residue-free feeding takes; section 1 takes its pens' shared status.
            sql.AppendFormat("UPDATE pen SET valvestatus = {0};\n", (int)FEEDINGVALVE_STATUS.CLOSED_OK);
            sql.Append("INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (2, 'Buffer', 3, 1);\n");
            // Scales 2 and 3 (the buffer tank, on both servers) with their HARD_ELECTRIC_ACTIVE..ELECTRONIC_SCALE.
            StringBuilder buffer = new StringBuilder("INSERT INTO scale (id, name, maxintank, maxinscale, maxintake) VALUES (3, 'Buffer', 2000, 2000, 2000);\n");
            for (int i = 0; i < 8; i++)
            {
                (i < 4 ? sql : buffer).AppendFormat("INSERT INTO logicio (logicid, name) VALUES ({0}, '');\n", 14305 + i);
                LiquidFeedingTests.ScaleIO(i < 4 ? sql : buffer, 24 + i, SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE + i % 4, 14305 + i, 2 + i / 4);
            }
            sql.Append(buffer);
            buffer.Append("UPDATE processcontroller SET id = 2 WHERE id = 1;\n");
            buffer.Append("INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'LiquidFeeding', 3, 1);\n");
            buffer.Append("INSERT INTO scale (id, name) VALUES (0, 'Plant');\n");
            buffer.Append("INSERT INTO mixes (mixid, name, fk_pc_id, density) VALUES (1, 'Mix', 1, 1);\n");

            string[] ports = { "IXVARIO_PDB_PORT_1=20400", "IXVARIO_PDB_PORT_2=20401" };
            using (ServerProcess bufferServer = bufferPcId == 2 ? new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", buffer.ToString()), 20401, "-rfnas:true", 0, 2, ports) : null)
            using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", sql.ToString()), 20400, "-rfnas:true", 0, 1, ports))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                Assert.True(bufferServer == null || bufferServer.WaitFor("Press Return to close the server", 120), bufferServer == null ? "" : bufferServer.Output);
                LiquidFeedingTests.SimScale shove = new LiquidFeedingTests.SimScale(2, 500, new int[0], new int[] { 15005, 15006 });
                string text = LiquidFeedingTests.MoveWeightsTillDone(server, start,
                    new LiquidFeedingTests.SimScale(1, 0, new int[] { 15011, 15012 }, new int[] { 15001, 15003 }), shove);
                Assert.True(text.Contains("Program process 1 done at step 2"), server.Output + text);

                // Each pen fed its amount; the shove scale pushed the pipe's rest, its batch now in the pipe's flow part.
                string[] fed = ComponentIntakeTests.Query(server.Folder, "SELECT fk_ifpen_id, actualamount FROM logbatch WHERE fk_ifpen_id > 0 ORDER BY fk_ifpen_id");
                Assert.Equal(2, fed.Length);
                Assert.Matches(@"^1 1[0-1](\.0+)?$", fed[0]);
                Assert.Matches(@"^2 2[0-1](\.0+)?$", fed[1]);
                Assert.True(shove.Kg < 480, shove.Kg.ToString());
                Assert.Matches(@"^201 [1-9][0-9]*$", Assert.Single(ComponentIntakeTests.Query(server.Folder, "SELECT fk_batchflow_id, fk_batchpipe_id FROM pipe")));
                // The change of batch pushed 35 kg (the pipe and its pre margin) into the buffer tank, registered on its server.
                Assert.Matches(@"^3[4-7](\.0+)?$", Assert.Single(ComponentIntakeTests.Query((bufferServer ?? server).Folder, "SELECT amount FROM batch WHERE scaleid = 3")));
            }
        }
    }
}
