using System;
using System.Text;
using ComInterfaces;
using GuiService.Tests;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// A liquid feeding server on the CAN IO stand-in, driven by hand from the GUI service as the
    /// README's example client does: scale 1, pen 2 with feeding valve 2 (output 14002, module 11,
    /// physic id 8), component 1 whose co-functioning equipment on scale 1 is output 12001 (physic id 1)
    /// and whose preparation is output 12002 (physic id 2).
    /// </summary>
    public class ManualOperationTests
    {
        [Fact]
        public void ManualOperationSwitchesThePlantsOutputsOverTheCanInterface()
        {
            DateTime start = DateTime.Now;
            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO scale (id, name) VALUES (1, 'Tank');\n");
            // The alarm outputs AlarmController.Init sets (HARD_ELECTRIC_ACTIVE .. ZUTROWSKI), unwired.
            for (int description = (int)SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE; description <= (int)SCALE_DESCRIPTION.ZUTROWSKI; description++)
                sql.AppendFormat("INSERT INTO scalecomponents (id, description, logicio_id, scale_id) VALUES ({0}, {0}, {1}, 1);\n", description, 13000 + description);
            sql.Append("INSERT INTO iomodule (id, modultype) VALUES (11, 1);\n");
            sql.AppendFormat("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES (1108, 8, {0}, 11);\n", (int)PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            sql.AppendFormat("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES (1101, 1, {0}, 11);\n", (int)PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            // Logic output 14002 is physic id 8, the feeding valve; 12001 is physic id 1, the
            // co-functioning equipment.
            sql.Append("INSERT INTO logicio (logicid, name, fk_physicio_tid) VALUES (14002, 'Valve 2', 1108);\n");
            sql.Append("INSERT INTO logicio (logicid, name, fk_physicio_tid) VALUES (12001, 'Screw', 1101);\n");
            sql.Append("INSERT INTO feedingvalvegroups (id, valvegroupname, lastvalve) VALUES (1, 'Group', 2);\n");
            // Valve 2 switches logic output 14002, and pen 2 below is tied to valve 2, so choosing
            // pen 2 picks this valve.
            sql.Append("INSERT INTO feedingvalve (id, name, fk_feedingvalvegroup_id, logicioonesout) VALUES (2, 'Valve 2', 1, 14002);\n");
            sql.Append("INSERT INTO section (tid, id, name) VALUES (1, 1, 'Section');\n");
            sql.Append("INSERT INTO pen (tid, id, name, deviation, fk_feedingvalve_id, fk_section_id, fk_section_tid) VALUES (2, 2, 'Pen 2', '!', 2, 1, 1);\n");
            sql.AppendFormat("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES (1102, 2, {0}, 11);\n", (int)PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            sql.Append("INSERT INTO logicio (logicid, name, fk_physicio_tid) VALUES (12002, 'Soaking', 1102);\n");
            // The component's preparation output is 12002, which is physic id 2.
            sql.Append("INSERT INTO component (id, name, logicioprepcomponentout) VALUES (1, 'Wheat', 12002);\n");
            // The equipment list links component 1 to scale 1, and the next row ties output 12001
            // to that list.
            sql.Append("INSERT INTO equipmentlist (id, name, fk_component_id, fk_scale_id) VALUES (1, 'Wheat', 1, 1);\n");
            sql.Append("INSERT INTO haveequipment (id, flagf, fk_logicio_id, fk_equipmentlist_id) VALUES (1, 1, 12001, 1);\n");

            using (CanServerTests.CanInterface can = new CanServerTests.CanInterface(19510))
            using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", sql.ToString()), 18870, "", 19510))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                // The GUI client connects on the server's own port.
                IGuiServiceInterface gui = GuiClient.Connect(server.Port);
                ManualOperation manual = new ManualOperation();
                manual.ScaleNo = 1;
                manual.PenNo = 2;
                manual.ComponentNo = 1;
                // Scale, pen and component are each sent as their own change, in this order,
                // before any switch, and each must succeed.
                Assert.True(gui.updateManualOperation(manual, MANUAL_OPERATION_CHANGED.SCALE_NO).Succeed);
                Assert.True(gui.updateManualOperation(manual, MANUAL_OPERATION_CHANGED.PEN_NO).Succeed);
                Assert.True(gui.updateManualOperation(manual, MANUAL_OPERATION_CHANGED.COMPONENT_NO).Succeed);

                // Each change switched on and then off, and the output the stand-in prints for it.
                MANUAL_OPERATION_CHANGED[] changes = { MANUAL_OPERATION_CHANGED.VALVE_TROUGH_SENSOR_ACT,
                    MANUAL_OPERATION_CHANGED.COFUNCTIONING_EQUIPMENT_IN_OPERATION, MANUAL_OPERATION_CHANGED.PREPARATION_IN_OPERATION };
                // These are the expected output prefixes, one for each change in the same order:
                // physic ids 8, 1 and 2 on module 11.
                string[] outputs = { "out 11 8 ", "out 11 1 ", "out 11 2 " };
                // An even i switches on, an odd i switches off, and i / 2 picks the change. For
                // example, i = 3 turns co-functioning equipment off and expects "out 11 1 0 ".
                for (int i = 0; i < 2 * changes.Length; i++)
                {
                    bool on = i % 2 == 0;
                    MANUAL_OPERATION_CHANGED changed = changes[i / 2];
                    // The valve counts as on when it is ACTIVATED_FEEDING_VALVE and as off when it
                    // is DEACTIVATED_VALVE_TROUGH_SENSOR; the other two changes are plain
                    // booleans.
                    if (changed == MANUAL_OPERATION_CHANGED.VALVE_TROUGH_SENSOR_ACT)
                        manual.ValveTroughSensorAct = on ? VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE : VALVE_TROUGH_SENSOR_ACT.DEACTIVATED_VALVE_TROUGH_SENSOR;
                    else if (changed == MANUAL_OPERATION_CHANGED.COFUNCTIONING_EQUIPMENT_IN_OPERATION)
                        manual.CoFunctioningEquipmentInOperation = on;
                    else
                        manual.PreparationInOperation = on;
                    Result result = gui.updateManualOperation(manual, changed);
                    Assert.True(result.Succeed, changed + " " + on + ": " + result.ErrorCode + "\n" + can.Output + server.Log(start));
                    string output = outputs[i / 2] + (on ? 1 : 0) + " ";
                    // The trailing space keeps, for example, "out 11 1 1 " from matching a longer
                    // value. The wait's result is ignored because the next line asserts.
                    ServerProcess.WaitFor(() => can.Output.Contains(output), 5);
                    Assert.Contains(output, can.Output);
                    // Reading the state back and comparing all three fields checks that each
                    // change left the other two as they were sent.
                    ManualOperation state = (ManualOperation)gui.getManualOperation(1).EntityObject;
                    Assert.Equal(manual.ValveTroughSensorAct, state.ValveTroughSensorAct);
                    Assert.Equal(manual.CoFunctioningEquipmentInOperation, state.CoFunctioningEquipmentInOperation);
                    Assert.Equal(manual.PreparationInOperation, state.PreparationInOperation);
                }
            }
        }
    }
}
