using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using GuiService.Tests;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace Interpreter.Tests
{
    /// <summary>
    /// RunPDBServer on the IO simulation, on the smallest dry feeding plant: delivery plant 1 (run
    /// out 14001, pulse counter 24401) with one level, mix silo 1 (mix 1, 1000 kg) and its
    /// feedhopper 1 (1 kg a round, counter 24404), pens 1 and 2 (10 pigs of 1 kg and 2 kg a day) in
    /// section 1 on feeding valves 1 and 2. Program process 1 orders the mixture for both
    /// pens, checks the queue and delivers it; the simulation turns the counters.
    /// </summary>
    public class DryFeedRunTests
    {
        [Fact]
        public void AProgramProcessOrdersTheMixtureForTwoPensAndDeliversEachItsAmount()
        {
            DateTime start = ServerRunTests.NextMinute();
            using (ServerProcess server = new ServerProcess(4, ServerProcess.Seed("seed-dryfeed.sql", Rows(start)), 18830, "-rfnas:true"))
            {
                ServerProcess.WaitFor(() => server.Log(start).Contains("Program process 1 done"), start.AddSeconds(90));

                string text = server.Log(start);
                string file = Path.Combine(server.Folder, "logs", "DRYFEEDLOG" + start.ToString("yyyyMMdd") + ".txt");
                string dryfeed = File.Exists(file) ? File.ReadAllText(file) : "";
                Assert.True(text.Contains("Program process 1 done at step 4"), server.Output + text + dryfeed);
                Assert.Contains("calcMixtureQuantity pens 1-1 mixture 1: 10 kg", text);
                Assert.Contains("calcMixtureQuantity pens 2-2 mixture 1: 20 kg", text);
                // The run out, the feedhopper and each pen's valve switched on and off; the line
                // is done only after the command process.
                foreach (int output in new int[] { 14001, 15401, 17001, 17002 })
                    foreach (int value in new int[] { 1, 0 })
                        Assert.Matches("LogicalId :" + output + ";[^\n]*; Value : " + value + ";", text);
                Assert.True(text.IndexOf("Program process 1 done") > text.LastIndexOf(": COMMAND_PROCESS_DONE"), text);
                // The simulation moves a counter by one at each read, so a pen gets the rounds its
                // amount needs (10 kg and 20 kg at 1 kg a round) and the few read while the
                // feedhopper starts and stops.
                string[] rounds = Matches(dryfeed, @"Feedhopper round from start to stop : (\d+)");
                Assert.Equal(2, rounds.Length);
                Assert.InRange(int.Parse(rounds[0]), 10, 25);
                Assert.InRange(int.Parse(rounds[1]), 20, 35);
                int delivered = int.Parse(rounds[0]) + int.Parse(rounds[1]);
                Assert.Equal((1000 - delivered).ToString(), Query(server.Folder, "SELECT CAST(actualcontentkg AS INTEGER) FROM silo WHERE id = 101"));
                Assert.Equal(((int)LOG_ORDER_STATUS.DEACTIVATED + " " + (int)LOG_ORDER_STATUS.DEACTIVATED),
                    Query(server.Folder, "SELECT status FROM logorder ORDER BY receiverid"));
                Assert.Equal("", Query(server.Folder, "SELECT logicid FROM deliveryequipment"));
            }
        }

        /// <summary>
        /// The plant orders for section 1 (pen 2 and its mix 1) instead of its pens: pen 1, moved to
        /// a section 2 with a mix 2, has the id of section 1 and keeps its mix.
        /// </summary>
        [Fact]
        public void AnOrderForASectionLeavesThePenWithTheSectionsIdAlone()
        {
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder sql = new StringBuilder(Rows(start));
            sql.Append("DELETE FROM programline;\n");
            sql.AppendFormat("INSERT INTO section (tid, id, name, summationunit, outletid) VALUES (2, 2, 'Section 2', {0}, 1);\n", (int)SECTION_SUMMATION_UNIT.KG);
            sql.Append("INSERT INTO mixes (mixid, name, fk_pc_id, density) VALUES (2, 'Mix 2', 1, 1);\n");
            sql.Append("UPDATE pen SET mixture = 2, fk_section_id = 2 WHERE id = 1;\n");
            ServerRunTests.Line(sql, 101, ProgramLineType.DF_ORDERMIXTURE, 1, 1, (int)DF_MIXTYPE.SINGLE_MIX, (int)DF_DELIVERY_FOR.SECTION, 1,
                (int)DF_ORDER_FOR.DELIVERY, (int)DF_ORDER_CONDITION.ORDER_FOR_OCCASION, 0, 100, 0, 0, 0);
            ServerRunTests.Line(sql, 102, ProgramLineType.Pause, 1, 2, 0);
            using (ServerProcess server = new ServerProcess(4, ServerProcess.Seed("seed-dryfeed.sql", sql.ToString()), 18831, "-rfnas:true"))
            {
                Assert.True(ServerProcess.WaitFor(() => server.Log(start).Contains("Program process 1 done"), start.AddSeconds(90)), server.Output + server.Log(start));
                Assert.Equal("1", Query(server.Folder, "SELECT receiverid FROM logorder"));
                Assert.Equal("2", Query(server.Folder, "SELECT mixture FROM pen WHERE id = 1"));
            }
        }

        /// <summary>
        /// The plant without a start time (00:00): its level of 200 discs (return entrance 150), valves
        /// 1 and 2 at discs 40 and 80, outlet 2, its T and R outlets at 100 and 210 and section silos
        /// returning at 40 and 41. shortenPowerline(1, 1, 50) from a GUI client scales them by 0.75.
        /// </summary>
        [Fact]
        public void AShortenedPowerlineLoadsShortenedAfterARestart()
        {
            StringBuilder sql = new StringBuilder(Rows(DateTime.Today));
            sql.Append("UPDATE pipe SET df_powerlinelengthindiscs = 200, df_returnentranceposition = 150 WHERE id = 1;\n");
            sql.Append("UPDATE feedingvalve SET df_discposition = 40 * id;\n");
            sql.Append("INSERT INTO outlet (id, outletname) VALUES (2, 'Outlet 2');\n");
            sql.AppendFormat("INSERT INTO deliveryplantoutlet (id, deliveryplantid, deliveryplantlevelid, distanceindiscstooutlet, outlettype) VALUES (1, 1, 1, 100, {0});\n", (int)DF_DELIVERYPLANTOUTLET_TYPE.OUTLET_TYPE_T);
            sql.AppendFormat("INSERT INTO deliveryplantoutlet (id, deliveryplantid, deliveryplantlevelid, distanceindiscstooutlet, outlettype) VALUES (2, 1, 1, 210, {0});\n", (int)DF_DELIVERYPLANTOUTLET_TYPE.OUTLET_TYPE_R);
            sql.Append("INSERT INTO sectionsilo (sectionsiloid, name, returnoutletpositionindisc) VALUES (1, 'Silo 1', 40);\n");
            sql.Append("INSERT INTO sectionsilo (sectionsiloid, name, returnoutletpositionindisc) VALUES (2, 'Silo 2', 41);\n");
            using (ServerProcess server = new ServerProcess(4, ServerProcess.Seed("seed-dryfeed.sql", sql.ToString()), 20200, "-rfnas:true"))
            {
                GuiClient.WaitForStart(server, server);
                Result answer = GuiClient.Connect(server.Port).shortenPowerline(1, 1, 50);
                Assert.True(answer.Succeed, server.Output + server.Log(DateTime.Now));
                Pipe level = (Pipe)answer.EntityObject;
                Assert.Equal("150 112", level.DF_PowerlineLengthInDiscs + " " + level.DF_ReturnEntrancePosition);

                // Restarted on the same database, the server answers shortening by no disc with the
                // level as it loaded it, and stores the rest as loaded again.
                server.Restart();
                GuiClient.WaitForStart(server, server);
                Pipe loaded = (Pipe)GuiClient.Connect(server.Port).shortenPowerline(1, 1, 0).EntityObject;
                Assert.Equal("150 112", loaded.DF_PowerlineLengthInDiscs + " " + loaded.DF_ReturnEntrancePosition);
                Assert.Equal("30 60", Query(server.Folder, "SELECT df_discposition FROM feedingvalve ORDER BY id"));
                Assert.Equal("75 158", Query(server.Folder, "SELECT distanceindiscstooutlet FROM deliveryplantoutlet ORDER BY id"));
                Assert.Equal("30 31", Query(server.Folder, "SELECT returnoutletpositionindisc FROM sectionsilo ORDER BY sectionsiloid"));
            }
        }

        private static string Rows(DateTime start)
        {
            StringBuilder sql = new StringBuilder("\n");
            // Counters and outputs on the channels of IO module 1: the plants' counters, the
            // feedhopper's, the run out, the mix silo's feedhopper out and the two feeding valves.
            sql.Append("INSERT INTO iomodule (id, modultype) VALUES (1, 1);\n");
            Channel(sql, 24401, 1, PHYSICIO_EXIT_TYPE.DIGITAL_INPUT);
            Channel(sql, 24901, 2, PHYSICIO_EXIT_TYPE.DIGITAL_INPUT);
            Channel(sql, 24404, 3, PHYSICIO_EXIT_TYPE.DIGITAL_INPUT);
            Channel(sql, 14001, 4, PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            Channel(sql, 15401, 5, PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            Channel(sql, 17001, 6, PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            Channel(sql, 17002, 7, PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            // The mix silo's feedhopper valve, its empty sensor and the section's overflow
            // sensor, without a channel.
            sql.Append("INSERT INTO logicio (logicid, name) VALUES (34401, '');\n");
            sql.Append("INSERT INTO logicio (logicid, name) VALUES (25601, '');\n");
            sql.Append("INSERT INTO logicio (logicid, name) VALUES (26101, '');\n");
            // Scale 1, whose LogLinePer the registration of a delivery reads, with the hard and
            // soft alarm outs AlarmController sets for every scale.
            sql.Append("INSERT INTO scale (id, name) VALUES (1, 'Scale');\n");
            for (int i = 0; i < 4; i++)
            {
                sql.AppendFormat("INSERT INTO logicio (logicid, name) VALUES ({0}, '');\n", 19301 + i);
                sql.AppendFormat("INSERT INTO scalecomponents (id, description, logicio_id, scale_id) VALUES ({0}, {1}, {2}, 1);\n",
                    1 + i, (int)SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE + i, 19301 + i);
            }
            // Delivery plant 1, its level 1 (valves 1-2), its counter, feedhopper 1 and its counter.
            sql.Append("INSERT INTO deliveryplant (id, speedindiscprmin, name, minimumspeedindisc, minimumspeedinsec) VALUES (1, 100, 'Plant', 0, 60);\n");
            sql.Append("INSERT INTO pipe (id, name, signforcorrection, df_deliveryplantid, df_deliveryplantlevelid, df_firstvalveonlevel, df_lastvalveonlevel) VALUES (1, 'Level 1', '+', 1, 1, 1, 2);\n");
            sql.Append("INSERT INTO pulsecounter (deliveryplantid, pulsecount, feedhopperid) VALUES (1, 0, 0);\n");
            sql.Append("INSERT INTO pulsecounter (deliveryplantid, pulsecount, feedhopperid) VALUES (1, 0, 1);\n");
            sql.Append("INSERT INTO feedhopper (id, deliveryplantid, disccounttozeropoint, amountinkgprround) VALUES (1, 1, 2, 1);\n");
            // Mix 1 of component 1, in mix silo 1 (silo 101) as one 1000 kg batch.
            sql.Append("INSERT INTO component (id, name) VALUES (1, 'Grain');\n");
            sql.Append("INSERT INTO mixes (mixid, name, fk_pc_id, density) VALUES (1, 'Mix', 1, 1);\n");
            sql.Append("INSERT INTO mixesconsistof (id, componentamount, fk_mixes_id, fk_component_id) VALUES (1, 100, 1, 1);\n");
            sql.Append("INSERT INTO mixsilo (mixsiloid, mixtureid) VALUES (1, 1);\n");
            sql.Append("INSERT INTO silo (id, name, actualcontentkg, mixsiloid) VALUES (101, 'Mix silo', 1000, 1);\n");
            sql.Append("INSERT INTO batch (batchno, amount, siloid, fk_ifmix_id, remotepcid, activeonsilo) VALUES (1, 1000, 101, 1, 1, 1);\n");
            sql.Append("INSERT INTO logbatch (tid, fk_ifsilo_id, fk_batch_id, batchpcid) VALUES (100, 101, 1, 1);\n");
            sql.Append("INSERT INTO batchconsistof (id, componentamount, fk_component_id, fk_batch_id) VALUES (1, 1000, 1, 1);\n");
            // Pens 1 and 2 in section 1 (summed in kg, on outlet 1), on feeding valves 1 and 2.
            sql.Append("INSERT INTO feedingvalvegroups (id, valvegroupname, lastvalve) VALUES (1, 'Group', 2);\n");
            sql.Append("INSERT INTO outlet (id, outletname) VALUES (1, 'Outlet 1');\n");
            sql.AppendFormat("INSERT INTO section (tid, id, name, summationunit, outletid) VALUES (1, 1, 'Section 1', {0}, 1);\n", (int)SECTION_SUMMATION_UNIT.KG);
            for (int i = 1; i <= 2; i++)
            {
                sql.AppendFormat("INSERT INTO feedingvalve (id, name, fk_feedingvalvegroup_id, logicioonesout, df_discposition) VALUES ({0}, 'Valve {0}', 1, {1}, {2});\n", i, 17000 + i, 4 * i);
                sql.AppendFormat("INSERT INTO pen (tid, id, name, noofpigs, mixture, deviation, fixedquantity, fk_feedingvalve_id, fk_section_id) VALUES ({0}, {0}, 'Pen {0}', 10, 1, '+', {0}, {0}, 1);\n", i);
            }
            // Program process 1: order mixture 1 for pens 1-2 (list positions 0-1) as delivery from
            // plant 1; check the queue for completed orders (none: on to 3); deliver to pens 1-2
            // from the mix silo by amount; pause.
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Dry feeding', {0});\n", start.TimeOfDay.Ticks);
            ServerRunTests.Line(sql, 101, ProgramLineType.DF_ORDERMIXTURE, 1, 1, (int)DF_MIXTYPE.SINGLE_MIX, (int)DF_DELIVERY_FOR.PEN, 1,
                (int)DF_ORDER_FOR.DELIVERY, (int)DF_ORDER_CONDITION.ORDER_FOR_OCCASION, 0, 100, 0, 0, 1);
            ServerRunTests.Line(sql, 102, ProgramLineType.DF_CHECKORDERQUEUE, 1, 2, (int)DF_DELIVERY_FOR.PEN, 1,
                (int)DF_ORDER_FOR.CHECK_FOR_ORDER_STATUS_COMPLETED, 4, 3, 1, 2);
            ServerRunTests.Line(sql, 103, ProgramLineType.dosingfunction_mixdelivery, 1, 3, 1, (int)DF_DELIVERY_FOR.PEN, (int)DF_DELIVER_FROM.MIXSILO,
                (int)DF_STOP_CONDITION.AMOUNT, 1, 2, 60);
            ServerRunTests.Line(sql, 104, ProgramLineType.Pause, 1, 4, 0);
            return sql.ToString();
        }

        private static void Channel(StringBuilder sql, int logicId, int channel, PHYSICIO_EXIT_TYPE type)
        {
            sql.AppendFormat("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES ({0}, {0}, {1}, 1);\n", channel, (int)type);
            sql.AppendFormat("DELETE FROM logicio WHERE logicid = {0};\n", logicId);
            sql.AppendFormat("INSERT INTO logicio (logicid, name, fk_physicio_tid) VALUES ({0}, '', {1});\n", logicId, channel);
        }

        private static string[] Matches(string text, string pattern)
        {
            MatchCollection matches = Regex.Matches(text, pattern);
            string[] found = new string[matches.Count];
            for (int i = 0; i < found.Length; i++)
                found[i] = matches[i].Groups[1].Value;
            return found;
        }

        /// <summary>The rows of a one-column query, space-separated.</summary>
        private static string Query(string folder, string select)
        {
            return string.Join(" ", ComponentIntakeTests.Query(folder, select));
        }
    }
}
