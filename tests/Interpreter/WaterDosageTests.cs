using System;
using System.Text;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace Interpreter.Tests
{
    /// <summary>
    /// LiquidFeedingTests' plant with mix 1 all Water and a kg curve 2 by days (0.5 kg a day at
    /// day 0, 2.5 at day 100); pens 1 and 2 at days 25 and 75 (1 and 2 kg a day a pig).
    /// </summary>
    public class WaterDosageTests
    {
        [Fact]
        public void AWaterDosageGivesEachPenWithPigsItsAmountFromTheTank()
        {
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder sql = new StringBuilder(LiquidFeedingTests.Plant());
            sql.Append("DELETE FROM mixesconsistof WHERE id = 1;\nUPDATE mixesconsistof SET componentamount = 100 WHERE id = 2;\n");
            sql.AppendFormat("INSERT INTO curve (id, name, regtype, quantityamount) VALUES (2, 'Water', {0}, {1});\n", (int)CURVE_REG_TYPE.DAYS, (int)CURVE_QUANTITY_AMOUNT.KG);
            sql.Append("INSERT INTO curvepoint (id, pointno, dayno, kgperday, fk_curve_id) VALUES (1, 1, 0, 0.5, 2);\n");
            sql.Append("INSERT INTO curvepoint (id, pointno, dayno, kgperday, fk_curve_id) VALUES (2, 2, 100, 2.5, 2);\n");
            sql.Append("UPDATE pen SET days = 25 WHERE id = 1;\nUPDATE pen SET days = 75 WHERE id = 2;\n");
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Water', {0});\n", start.TimeOfDay.Ticks);
            // 60 kg of water into the tank (2 kg a pig of pens 1-2), then the water dosage: percent, curve, pens 1-3.
            ServerRunTests.Line(sql, 101, ProgramLineType.MIX_INTAKE, 1, 1, 100, 0, 100, 1, 1, 2);
            ServerRunTests.Line(sql, 102, ProgramLineType.WATER_DOSAGE, 1, 2, 100, 2, 1, 3);
            sql.Append("UPDATE programline SET scaleid = 1;\n");

            using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", sql.ToString()), 20600, "-rfnas:true"))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                string text = LiquidFeedingTests.MoveWeightTillDone(server, start);
                Assert.True(text.Contains("Program process 1 done at step 2"), server.Output + text);
                // Valve 1 before valve 2; pen 3 (no pigs) left out.
                Assert.True(text.IndexOf("LogicalId :16001; PhysicalId :") < text.IndexOf("LogicalId :16002; PhysicalId :"), text);
                Assert.DoesNotContain("LogicalId :16003; PhysicalId :", text);
                string[] dosed = ComponentIntakeTests.Query(server.Folder, "SELECT fk_ifpen_id, actualamount FROM logbatch WHERE fk_ifpen_id > 0 ORDER BY fk_ifpen_id");
                Assert.Equal(2, dosed.Length);
                Assert.Matches(@"^1 1[0-1](\.0+)?$", dosed[0]);
                Assert.Matches(@"^2 4[0-1](\.0+)?$", dosed[1]);
            }
        }
    }
}
