using System;
using System.Collections;
using System.Text;
using System.Threading;
using ComInterfaces;
using GuiService.Tests;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace Interpreter.Tests
{
    /// <summary>
    /// A liquid feeding plant on the IO simulation: tank = scale 1 (2000 kg, 10 AD per kg, weight
    /// on analog in 30001) with its feed pump and agitator, components Meal and Water (silos 1
    /// and 2, intake valves 15011 and 15012), mix 1 = 25 Meal / 75 Water, section 1, pipe 1 with
    /// pens 1, 2 and 3 (10, 20 and 0 pigs at 2 kg) on feeding valves 16001 to 16003. Program
    /// process 1 is due at the next minute; the tests move the weight as MoveWeightTillDone says.
    /// </summary>
    public class LiquidFeedingTests
    {
        [Fact]
        public void AProcessMixesFeedInTheTankAndDistributesItToThePens()
        {
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder sql = new StringBuilder(Plant());
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Morning', {0});\n", start.TimeOfDay.Ticks);
            // Mix intake: percent of the daily quantity, intake number, max at pen, pens 1-2, mix 1.
            ServerRunTests.Line(sql, 101, ProgramLineType.MIX_INTAKE, 1, 1, 100, 0, 100, 1, 1, 2);
            // Feed distribution: percent, distribution number, max at pen, pens 1-2, mix 1; not residue free (smallint11).
            ServerRunTests.Line(sql, 102, ProgramLineType.FEED_DISTRIBUTION, 1, 2, 100, 0, 100, 1, 1, 2, 0, 0, 0, 0, (int)RESIDUE_FREE.NO);
            ServerRunTests.Line(sql, 103, ProgramLineType.MIX_INTAKE, 1, 3, 0, 0, 100, 1, 1, 2);
            sql.Append("UPDATE programline SET scaleid = 1;\n");

            using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", sql.ToString()), 18810, "-rfnas:true"))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                string text = MoveWeightTillDone(server, start);
                Assert.True(text.Contains("Program process 1 done at step 3"), server.Output + text);
                Assert.Contains("NOTHING TO FEED", text);
                Assert.Matches("LogicalId :15001; PhysicalId :[0-9]+; Node :1; Value : 1;", text);

                AssertTheTankTookInTheMix(server);
                // Each pen fed its amount, valve 1 before valve 2.
                Assert.True(text.IndexOf("LogicalId :16001; PhysicalId :") < text.IndexOf("LogicalId :16002; PhysicalId :"), text);
                string[] fed = ComponentIntakeTests.Query(server.Folder, "SELECT fk_ifpen_id, actualamount FROM logbatch WHERE fk_ifpen_id > 0 ORDER BY fk_ifpen_id");
                Assert.Equal(2, fed.Length);
                Assert.Matches(@"^1 2[0-1](\.0+)?$", fed[0]);
                Assert.Matches(@"^2 4[0-1](\.0+)?$", fed[1]);
            }
        }

        [Fact]
        public void AMixIntakeTakesInTheAmountOfPensOnAPriceCurve()
        {
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder sql = new StringBuilder(Plant());
            // Meal costs 2 a kg, so the mix costs 0.5 a kg; the curve gives each pig 1 a day, i.e. 2 kg.
            sql.Append("UPDATE batch SET price = 2 WHERE batchno = 101;\n");
            sql.AppendFormat("INSERT INTO curve (id, name, regtype, quantityamount) VALUES (2, 'Price', {0}, {1});\n", (int)CURVE_REG_TYPE.DAYS, (int)CURVE_QUANTITY_AMOUNT.PRICE);
            sql.Append("INSERT INTO curvepoint (id, pointno, dayno, kgperday, fk_curve_id) VALUES (1, 1, 0, 1, 2);\n");
            sql.Append("INSERT INTO curvepoint (id, pointno, dayno, kgperday, fk_curve_id) VALUES (2, 2, 100, 1, 2);\n");
            sql.Append("UPDATE pen SET fk_curve_id = 2;\n");
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Morning', {0});\n", start.TimeOfDay.Ticks);
            ServerRunTests.Line(sql, 101, ProgramLineType.MIX_INTAKE, 1, 1, 100, 0, 100, 1, 1, 2);
            sql.Append("UPDATE programline SET scaleid = 1;\n");

            using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", sql.ToString()), 18815, "-rfnas:true"))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                string text = MoveWeightTillDone(server, start);
                Assert.True(text.Contains("Program process 1 done at step 1"), server.Output + text);
                AssertTheTankTookInTheMix(server);
            }
        }

        /// <summary>Both components of 60 kg of mix 1 went into the tank at their amounts, from their silos.</summary>
        private static void AssertTheTankTookInTheMix(ServerProcess server)
        {
            string[] consistOf = ComponentIntakeTests.Query(server.Folder, "SELECT fk_component_id, componentamount FROM batchconsistof WHERE fk_componentbatch_id > 0 ORDER BY fk_component_id");
            Assert.Equal(2, consistOf.Length);
            Assert.Matches(@"^1 1[5-6](\.0+)?$", consistOf[0]);
            Assert.Matches(@"^2 4[5-6](\.0+)?$", consistOf[1]);
        }

        /// <summary>
        /// Moves the tank's weight as MoveWeightsTillDone does: up while an intake valve is on, down
        /// while a feeding valve is on.
        /// </summary>
        internal static string MoveWeightTillDone(ServerProcess server, DateTime start)
        {
            return MoveWeightsTillDone(server, start, new SimScale(1, 0, new int[] { 15011, 15012 }, new int[] { 16001, 16002, 16003 }));
        }

        /// <summary>A scale of the simulation: its weight in kg and the outputs that fill and empty it.</summary>
        internal class SimScale
        {
            public readonly int Id;
            public int Kg;
            public readonly int[] Up, Down;

            public SimScale(int id, int kg, int[] up, int[] down)
            {
                Id = id;
                Kg = kg;
                Up = up;
                Down = down;
            }
        }

        /// <summary>
        /// Moves the scales' weights as a simulation user does over the GUI service (the simulated
        /// outputs' states, SimScaleAdValue): 1 kg per 100 ms up while one of a scale's Up outputs is
        /// on, down while one of its Down outputs is, until program process 1 is done (at most
        /// 180 s); returns the day's log.
        /// </summary>
        internal static string MoveWeightsTillDone(ServerProcess server, DateTime start, params SimScale[] scales)
        {
            IGuiServiceInterface gui = GuiClient.Connect(server.Port);
            foreach (SimScale scale in scales)
                if (scale.Kg != 0)
                    gui.SimScaleAdValue(scale.Id, scale.Kg * 10);
            DateTime end = start.AddSeconds(180);
            while (!server.Log(start).Contains("Program process 1 done") && DateTime.Now < end)
            {
                Hashtable on = new Hashtable();
                foreach (ViewLogicPhysicIOs io in (ViewLogicPhysicIOsList_Adv)gui.GetAllUsedViewLogicPhysicIO().EntityObject)
                    on[io.LogicIOId] = io.PhysicState == 1;
                foreach (SimScale scale in scales)
                {
                    int step = (AnyOn(on, scale.Up) ? 1 : 0) - (AnyOn(on, scale.Down) ? 1 : 0);
                    if (step != 0)
                    {
                        scale.Kg += step;
                        gui.SimScaleAdValue(scale.Id, scale.Kg * 10);
                    }
                }
                Thread.Sleep(100);
            }
            return server.Log(start);
        }

        private static bool AnyOn(Hashtable on, int[] outputs)
        {
            foreach (int output in outputs)
                if (on[output].Equals(true))
                    return true;
            return false;
        }

        /// <summary>The tank, its equipment, the components and silos, the mix, the pens and their valves.</summary>
        internal static string Plant()
        {
            StringBuilder sql = new StringBuilder("\n");
            sql.Append("INSERT INTO scale (id, name) VALUES (0, 'Plant');\n");
            sql.Append("INSERT INTO scale (id, name, maxintank, maxinscale, maxintake, actualmaxkg, actualmaxad, actualnullad, fk_logicio_id) VALUES (1, 'Tank', 2000, 2000, 2000, 2000, 20000, 0, 30001);\n");
            sql.Append("INSERT INTO iomodule (id, modultype) VALUES (1, 1);\n");
            int tid = 0;
            foreach (int logicId in new int[] { 15001, 15002, 15003, 15004, 15011, 15012, 16001, 16002, 16003 })
                ComponentIntakeTests.IO(sql, ++tid, tid, 1, PHYSICIO_EXIT_TYPE.DIGITAL_OUT, logicId);
            ComponentIntakeTests.IO(sql, ++tid, tid, 1, PHYSICIO_EXIT_TYPE.ANALOG_INPUT, 30001);
            // The tank's weight and its feed pump and agitator (middle and low speed).
            ScaleIO(sql, 1, SCALE_DESCRIPTION.ADC_IN, 30001);
            ScaleIO(sql, 2, SCALE_DESCRIPTION.FEEDPUMP_MIDDLE_SPEED_D_OUT, 15001);
            ScaleIO(sql, 3, SCALE_DESCRIPTION.AGITATOR_MIDDLE_SPEED_D_OUT, 15002);
            ScaleIO(sql, 4, SCALE_DESCRIPTION.FEEDPUMP_LOW_SPEED_D_OUT, 15003);
            ScaleIO(sql, 5, SCALE_DESCRIPTION.AGITATOR_LOW_SPEED_D_OUT, 15004);
            for (int i = 0; i < 4; i++)
            {
                sql.AppendFormat("INSERT INTO logicio (logicid, name) VALUES ({0}, '');\n", 14301 + i);
                ScaleIO(sql, 6 + i, SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE + i, 14301 + i);
            }
            string[] names = { "Meal", "Water" };
            for (int i = 1; i <= 2; i++)
            {
                sql.AppendFormat("INSERT INTO silo (id, name, pcid, actualcontentkg) VALUES ({0}, '{1}', 1, 1000);\n", i, names[i - 1]);
                sql.AppendFormat("INSERT INTO logicio (logicid, name) VALUES ({0}, '');\n", 22300 + i);
                sql.AppendFormat("INSERT INTO batch (batchno, siloid, amount, remotepcid, activeonsilo) VALUES ({0}, {1}, 1000, 1, 1);\n", 100 + i, i);
                sql.AppendFormat("INSERT INTO logbatch (tid, fk_ifsilo_id, fk_batch_id, batchpcid) VALUES ({0}, {1}, {0}, 1);\n", 100 + i, i);
                sql.AppendFormat("INSERT INTO component (id, name, componenttype, intakerate, fk_scale_id, fk_silo_id, logiciointakecomponentout) VALUES ({0}, '{1}', {2}, 10, 1, {0}, {3});\n",
                    i, names[i - 1], (int)COMPONENT_TYPE.AGITATORCOMPONENT, 15010 + i);
                sql.AppendFormat("INSERT INTO equipmentlist (id, name, afterflowinkg, maxafterflowinkg, fk_component_id, fk_scale_id) VALUES ({0}, '{1}', 1, 10, {0}, 1);\n", i, names[i - 1]);
            }
            sql.Append("INSERT INTO mixes (mixid, name, fk_pc_id, density) VALUES (1, 'Mix', 1, 1);\n");
            sql.Append("INSERT INTO mixesconsistof (id, componentamount, fk_mixes_id, fk_component_id) VALUES (1, 25, 1, 1);\n");
            sql.Append("INSERT INTO mixesconsistof (id, componentamount, fk_mixes_id, fk_component_id) VALUES (2, 75, 1, 2);\n");
            // The fermented feed mix the mix intake's fermentation calculation reads (setting FerFeedMixNum).
            sql.Append("INSERT INTO mixes (mixid, name, fk_pc_id, density) VALUES (2, 'Fermented', 1, 1);\n");
            sql.AppendFormat("UPDATE systemsettings SET value1 = 2 WHERE id = {0};\n", (int)LIQUID_SYSTEM_SETTINGS.FerFeedMixNum);
            // Section 1 sums in kg; each pen gets its fixed 2 kg per pig.
            sql.AppendFormat("INSERT INTO section (tid, id, name, summationunit) VALUES (1, 1, 'Section', {0});\n", (int)SECTION_SUMMATION_UNIT.KG);
            // Pipe 1 ends at pen 3, its shut-off valve set fully open, its pump at middle speed; valves 1 to 3 are in group 1.
            sql.AppendFormat("INSERT INTO pipe (id, name, lastpenid, openingpercentage, digitalfeedpumpspeed) VALUES (1, 'Pipe', 3, 100, {0});\n", (int)FEED_PUMP_SPEED.MIDDLE);
            sql.Append("INSERT INTO feedingvalvegroups (id, valvegroupname, lastvalve) VALUES (1, 'Group', 3);\n");
            for (int i = 1; i <= 3; i++)
            {
                sql.AppendFormat("INSERT INTO feedingvalve (id, name, logicioonesout, fk_feedingvalvegroup_id) VALUES ({0}, 'Valve {0}', {1}, 1);\n", i, 16000 + i);
                sql.AppendFormat("INSERT INTO pen (tid, id, name, deviation, noofpigs, mixture, fixedquantity, fk_feedingvalve_id, fk_section_id, fk_section_tid) VALUES ({0}, {0}, 'Pen {0}', '+', {1}, 1, 2, {0}, 1, 1);\n", i, i < 3 ? 10 * i : 0);
            }
            return sql.ToString();
        }

        internal static void ScaleIO(StringBuilder sql, int id, SCALE_DESCRIPTION description, int logicId, int scaleId = 1)
        {
            sql.AppendFormat("INSERT INTO scalecomponents (id, description, logicio_id, scale_id) VALUES ({0}, {1}, {2}, {3});\n", id, (int)description, logicId, scaleId);
        }
    }
}
