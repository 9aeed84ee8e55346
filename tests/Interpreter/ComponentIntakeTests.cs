using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ComInterfaces;
using FirebirdSql.Data.FirebirdClient;
using GuiService.Tests;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace Interpreter.Tests
{
    /// <summary>
    /// A mill on the IO simulation: scale 1 (2000 kg, 10 AD per kg, weight on analog in 30001),
    /// silos 1 and 2 with components 1 and 2 (outlets 12001 and 12002, equipment list at scale 1
    /// with the conveyor 15001, afterflow 2 kg). Program process 1, due at the next minute, takes
    /// 100 kg of component 1 and then 50 kg of component 2; the test moves the scale as a
    /// simulation user does (SimScaleAdValue over the GUI service) while an outlet is open.
    /// Program process 2, a minute later, asks for more than the scale can still take.
    /// </summary>
    public class ComponentIntakeTests
    {
        [Fact]
        public void AMillProcessWeighsTwoComponentsFromTheirSilosIntoTheScale()
        {
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder sql = new StringBuilder(Plant());
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Mill', {0});\n", start.TimeOfDay.Ticks);
            Intake(sql, 101, 1, 1, 1, 100);
            Intake(sql, 102, 1, 2, 2, 50);
            // A minute later: 1900 kg do not fit beside the weighed 150 kg (and their afterflow).
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (2, 'Too much', {0});\n", start.AddMinutes(1).TimeOfDay.Ticks);
            Intake(sql, 201, 2, 1, 1, 1900);

            using (ServerProcess server = new ServerProcess(1, ServerProcess.Seed("seed-mill.sql", sql.ToString()), 18800, "-rfnas:true"))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                IGuiServiceInterface gui = GuiClient.Connect(server.Port);
                int kg = 0;
                for (int component = 1; component <= 2; component++)
                {
                    string outletOn = "LogicalId :1200" + component + "; PhysicalId :" + component + "; Node :1; Value : 1;";
                    Assert.True(ServerProcess.WaitFor(() => server.Log(start).Contains(outletOn), start.AddSeconds(60)), server.Log(start));
                    // While the outlet is open the weight rises 5 kg per 100 ms; after the scale's
                    // threshold event the afterflow (2 kg) follows.
                    while (Regex.Matches(server.Log(start), "raiseEvent : 1").Count < component && kg < 400)
                    {
                        kg += 5;
                        gui.SimScaleAdValue(1, kg * 10);
                        Thread.Sleep(100);
                    }
                    kg += 2;
                    gui.SimScaleAdValue(1, kg * 10);
                }
                ServerProcess.WaitFor(() => server.Log(start).Contains("Program process 1 done"), 60);
                string log = server.Log(start);
                Assert.True(log.Contains("Program process 1 done at step 2"), server.Output + log);
                Assert.Equal(2, Regex.Matches(log, "LogicalId :15001; PhysicalId :3; Node :1; Value : 1;").Count);

                // Each component's amount (within a simulation step and its afterflow) in the scale's
                // batch and out of its silo's stock.
                string[] consistOf = Query(server.Folder, "SELECT componentamount, fk_component_id, fk_componentbatch_id FROM batchconsistof ORDER BY fk_component_id");
                Assert.Equal(2, consistOf.Length);
                Assert.Matches(@"^10[0-7](\.0+)? 1 101$", consistOf[0]);
                Assert.Matches(@"^5[0-7](\.0+)? 2 102$", consistOf[1]);
                string[] silos = Query(server.Folder, "SELECT s.id, s.actualcontentkg + b.componentamount, s.totalconsumption - b.componentamount FROM silo s JOIN batchconsistof b ON b.fk_component_id = s.id ORDER BY s.id");
                Assert.Equal(new string[] { "1 1000 0", "2 1000 0" }, silos);
                Assert.Equal(new string[] { "1 101", "2 102" }, Query(server.Folder, "SELECT fk_ifsilo_id, fk_batch_id FROM logbatch WHERE actualamount < 0 AND fk_ifsilo_id > 0 ORDER BY fk_ifsilo_id"));
                // Each step's batch on the scale holds what the scale weighs: the second carries the
                // first (and the afterflow that came after its registration).
                string[] batches = Query(server.Folder, "SELECT amount, scaleid FROM batch WHERE siloid = 0 AND amount > 0 ORDER BY batchno");
                Assert.Equal(new string[] { Kg(consistOf[0]) + " 1", Kg(batches[1]) + " 1" }, batches);
                double carried = Kg(batches[1]) - Kg(consistOf[0]) - Kg(consistOf[1]);
                Assert.True(carried >= 0 && carried <= 2, string.Join(", ", batches));
                // The outlets closed at once, not after the IO acknowledgement timeouts of a blocked IO queue.
                Assert.DoesNotContain("did not receive IOActionPerformed", log);

                Assert.True(ServerProcess.WaitFor(() => Query(server.Folder, "SELECT scaleid FROM hardalarm WHERE alarmdescription = " + (int)HARD_ALARM_DESCRIPTION.COMPONENT_TOO_MUCH).Length > 0,
                    start.AddSeconds(100)), server.Log(start));
                Assert.Equal(2, Regex.Matches(server.Log(start), "NEW STATE: START_INTAKE").Count);
            }
        }

        /// <summary>
        /// The scale asks for at least 90 kg in 2 s (the flow watched from 2 s after the start);
        /// the test moves the scale 65 kg a second, so 600 kg come in whole.
        /// </summary>
        [Fact]
        public void AnIntakeWithTheScalesMinimumFlowIsNotCutShort()
        {
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder sql = new StringBuilder(Plant());
            sql.Append("UPDATE scale SET minweighingkg = 90, minweighingsec = 2 WHERE id = 1;\n");
            sql.Append("UPDATE equipmentlist SET timeinsec = 2;\n");
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Mill', {0});\n", start.TimeOfDay.Ticks);
            Intake(sql, 101, 1, 1, 1, 600);
            using (ServerProcess server = new ServerProcess(1, ServerProcess.Seed("seed-mill.sql", sql.ToString()), 18801, "-rfnas:true"))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                IGuiServiceInterface gui = GuiClient.Connect(server.Port);
                Assert.True(ServerProcess.WaitFor(() => server.Log(start).Contains("LogicalId :12001; PhysicalId :1; Node :1; Value : 1;"), start.AddSeconds(60)), server.Log(start));
                // The weight follows the clock, so the flow does not hang on the loop's speed.
                DateTime opened = DateTime.Now;
                for (int kg = 0; !server.Log(start).Contains("raiseEvent : 1") && kg <= 800; Thread.Sleep(100))
                {
                    kg = (int)((DateTime.Now - opened).TotalSeconds * 65);
                    gui.SimScaleAdValue(1, kg * 10);
                }
                ServerProcess.WaitFor(() => server.Log(start).Contains("Program process 1 done"), 60);
                string log = server.Log(start);
                Assert.DoesNotContain("FLOW ACTION TAKEN", log);
                Assert.Matches(@"^6[01][0-9](\.0+)? 1 101$", Query(server.Folder, "SELECT componentamount, fk_component_id, fk_componentbatch_id FROM batchconsistof")[0]);
            }
        }

        /// <summary>The mill's scale, silos, components and IO.</summary>
        private static string Plant()
        {
            StringBuilder sql = new StringBuilder("\n");
            sql.Append("INSERT INTO scale (id, name) VALUES (0, '');\n");
            sql.Append("INSERT INTO scale (id, name, maxintank, maxinscale, maxintake, actualmaxkg, actualmaxad, actualnullad, fk_logicio_id) VALUES (1, 'Scale', 2000, 2000, 2000, 2000, 20000, 0, 30001);\n");
            sql.Append("INSERT INTO iomodule (id, modultype) VALUES (1, 1);\n");
            sql.Append("INSERT INTO iomodule (id, modultype) VALUES (2, 1);\n");
            IO(sql, 1, 1, 1, PHYSICIO_EXIT_TYPE.DIGITAL_OUT, 12001);
            IO(sql, 2, 2, 1, PHYSICIO_EXIT_TYPE.DIGITAL_OUT, 12002);
            IO(sql, 3, 3, 1, PHYSICIO_EXIT_TYPE.DIGITAL_OUT, 15001);
            IO(sql, 4, 1, 2, PHYSICIO_EXIT_TYPE.ANALOG_INPUT, 30001);
            sql.AppendFormat("INSERT INTO scalecomponents (id, description, logicio_id, scale_id) VALUES (1, {0}, 30001, 1);\n", (int)SCALE_DESCRIPTION.ADC_IN);
            for (int i = 0; i < 4; i++)
            {
                sql.AppendFormat("INSERT INTO logicio (logicid, name) VALUES ({0}, '');\n", 14301 + i);
                sql.AppendFormat("INSERT INTO scalecomponents (id, description, logicio_id, scale_id) VALUES ({0}, {1}, {2}, 1);\n",
                    2 + i, (int)SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE + i, 14301 + i);
            }
            for (int i = 1; i <= 2; i++)
            {
                sql.AppendFormat("INSERT INTO silo (id, name, pcid, actualcontentkg) VALUES ({0}, 'Silo {0}', 1, 1000);\n", i);
                sql.AppendFormat("INSERT INTO logicio (logicid, name) VALUES ({0}, '');\n", 22300 + i);
                sql.AppendFormat("INSERT INTO batch (batchno, siloid, amount, remotepcid, activeonsilo) VALUES ({0}, {1}, 1000, 1, 1);\n", 100 + i, i);
                sql.AppendFormat("INSERT INTO logbatch (tid, fk_ifsilo_id, fk_batch_id, batchpcid) VALUES ({0}, {1}, {0}, 1);\n", 100 + i, i);
                sql.AppendFormat("INSERT INTO component (id, name, intakerate, fk_scale_id, fk_silo_id, logiciointakecomponentout) VALUES ({0}, 'Component {0}', 10, 1, {0}, {1});\n", i, 12000 + i);
                sql.AppendFormat("INSERT INTO equipmentlist (id, name, afterflowinkg, maxafterflowinkg, fk_component_id, fk_scale_id) VALUES ({0}, 'List {0}', 2, 10, {0}, 1);\n", i);
                sql.AppendFormat("INSERT INTO haveequipment (id, flagi, fk_logicio_id, fk_equipmentlist_id) VALUES ({0}, 1, 15001, {0});\n", i);
            }
            return sql.ToString();
        }

        internal static void IO(StringBuilder sql, int tid, int physicId, int module, PHYSICIO_EXIT_TYPE type, int logicId)
        {
            sql.AppendFormat("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES ({0}, {1}, {2}, {3});\n", tid, physicId, (int)type, module);
            sql.AppendFormat("INSERT INTO logicio (logicid, name, fk_physicio_tid) VALUES ({0}, '', {1});\n", logicId, tid);
        }

        private static void Intake(StringBuilder sql, int id, int program, int step, int component, int kg)
        {
            sql.AppendFormat("INSERT INTO programline (id, programlinetype, stepnumber, fk_programprocess_number, scaleid, smallint1, decimal1, decimal2) VALUES ({0}, {1}, {2}, {3}, 1, {4}, {5}, {5});\n",
                id, (int)ProgramLineType.COMPONENT_INTAKE, step, program, component, kg);
        }

        /// <summary>The kg of a row: its first value.</summary>
        private static double Kg(string row)
        {
            return double.Parse(row.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Each row of the query, its values separated by spaces.</summary>
        internal static string[] Query(string folder, string select)
        {
            ArrayList rows = new ArrayList();
            using (FbConnection c = new FbConnection("Database=" + Path.Combine(folder, "IXVARIO.GDB") +
                ";User=SYSDBA;Password=CHANGE_ME;Dialect=1;Charset=NONE;Server=localhost;Pooling=false"))
            {
                c.Open();
                using (FbCommand cmd = new FbCommand(select, c))
                using (FbDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        string[] values = new string[r.FieldCount];
                        for (int i = 0; i < r.FieldCount; i++)
                            values[i] = Convert.ToString(r[i], System.Globalization.CultureInfo.InvariantCulture);
                        rows.Add(string.Join(" ", values));
                    }
            }
            return (string[])rows.ToArray(typeof(string));
        }
    }
}
