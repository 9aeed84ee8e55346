/*
 * Builds the start-up package that a remoting client loads for one plant type, returned as a
 * single positional ArrayList. getStartupPackage reads the login from the current GenuineChannels
 * session and lowers the calling thread's priority. It then runs one branch per plant type, which
 * queries GuiHelperComponent (and ComponentHolder for mineral intake) in a fixed order. Each
 * successful query adds one entry, sometimes filtered by Id, by name, or (in the logic branch
 * only) by the caller's UserId. The IO mapping lists are gathered into one Hashtable under string
 * keys, and that table is added to the list as a single entry. Exceptions are caught, and the
 * caller receives whatever entries were gathered up to that point.
 */
using System;
using System.Collections.Generic;
using ComInterfaces;
using System.Collections;
using Belikov.GenuineChannels;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Threading;

namespace Lanrarex.Ixvario.PDBServer.ServiceInterface
{
    /// <summary>
    /// Remoting service object that builds the start-up package a control client loads for one
    /// plant type. Each call reads the current session, so the result depends on who is logged in.
    /// </summary>
    public partial class GuiServiceInterface : MarshalByRefObject,IGuiServiceInterface
    {
        /// <summary>
        /// Returns an ArrayList whose entries are added in a fixed order per plant type. Most
        /// entries are skipped when their query fails, so later entries move up one position. A
        /// Hashtable of IO mapping lists, keyed by fixed strings, is added as one entry among the
        /// others. If anything throws, the entries gathered so far are returned rather than an
        /// error.
        /// </summary>
        public ArrayList getStartupPackage(PLANT_TYPE type)
        {
            // The client reads this list by position, so the order of the Add calls below is part
            // of the contract with it. When every query succeeds, the dry feed package has 25
            // entries, logic has 17, mineral has 7 and mill has 18. Each query whose entry is
            // skipped on failure makes the package one shorter and moves all later entries
            // forward.
            ArrayList returnObj = new ArrayList();
            // Collects the IO mapping lists under string keys such as "comp_prep", "silo" and
            // "scales". The same keys are reused across plant types, but each type fills its own
            // subset.
            Hashtable returnwithlogicpysicio = new Hashtable();
            // Stays null when the session holds no login. Every filter below treats a null login
            // the same as a non-zero user, so such a caller gets the filtered lists.
            ClientLogin loginObj = null;
            // Declared without a value, and each branch assigns it before the first read. One
            // variable is reused for every query, so any test of result sees only the most recent
            // query. That reuse is what makes the log-order fetch depend on the pen query.
            Result result;
            // This outer try only receives exceptions raised before a branch's own try begins,
            // such as a failed login cast. Its handler is empty, so control goes straight to the
            // priority print and the return of whatever list exists.
            try
            {
                // Lowers the priority of the calling pooled thread while the large query set runs.
                // Each plant branch puts it back to Normal in its finally block. A type with no
                // branch skips that reset and leaves the thread at Lowest.
                Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                // Throws if the session entry is not a ClientLogin. The outer catch then returns
                // an empty list.
                loginObj = (ClientLogin)GenuineUtility.CurrentSession["login"];

                // Only DRYFEED, LOGIC, MINERAL and MILL are handled. Any other value falls through
                // to the end and returns an empty list.
                switch (type)
                {
                    // Dry feed applies no login-based filtering, and rows are dropped only by Id
                    // tests. This is the only branch that fills the df_ keys of the IO table, and
                    // it fills 15 keys in all when every mapping query succeeds.
                    case PLANT_TYPE.DRYFEED:
                        #region Dryfeed
                        // Failures inside this branch are written to the console, then the branch
                        // breaks out and the partial list is returned at the bottom of the method.
                        try
                        {
                            // Every branch starts with the scale list at position 0.
                            result = GuiHelperComponent.Instance.getAllScales();
                            // A null result and a result whose Succeed is false are treated alike:
                            // the scale entry is left out, and the pipe list moves up to position
                            // 0.
                            if (result != null && result.Succeed)
                            {                                
                                // Only the first scale has its pump, agitator and mill objects
                                // cleared; the other scales keep theirs. An empty scale list
                                // is added as it is.
                                ScaleList sl = (ScaleList)result.EntityObject;
                                // sl is the query's own ScaleList, reached by a cast rather than a
                                // copy, so clearing these three properties changes the objects
                                // that GuiHelperComponent returned.
                                if (sl.List.Count > 0)
                                {
                                    ((Scale)sl.List[0]).PumpObj = null;
                                    ((Scale)sl.List[0]).AgitatorObj = null;
                                    ((Scale)sl.List[0]).MillObj = null;
                                }
                                // Position 0 of the 25 dry feed entries when every query succeeds.
                                returnObj.Add(sl);
                            }

                            // The dry feed plant asks for pipes 1 to 20, while the logic and mill
                            // branches ask for 0 to 99.
                            result = GuiHelperComponent.Instance.getPipeRange(1, 20);
                            // Pipes are added without any filter here; only the logic branch
                            // filters them by name and LastPenId.
                            if (result != null && result.Succeed)
                            {
                                // Position 1 when every earlier query succeeded. The query's
                                // object is added as returned, without a cast, so its runtime type
                                // is whatever getPipeRange produced.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllCurves();
                            // The queries from curves through program processes each add the
                            // returned object directly, so a failure only drops that one entry and
                            // never throws here.
                            if (result != null && result.Succeed)
                            {
                                // Position 2 when every earlier query succeeded: the curve list,
                                // unfiltered.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllFeedingValveGroups();
                            if (result != null && result.Succeed)
                            {
                                // Position 3 when every earlier query succeeded: the feeding valve
                                // groups. The mill package puts the raw outlet table in this slot
                                // instead.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllLogProgramProcesses();
                            if (result != null && result.Succeed)
                            {
                                // Position 4 when every earlier query succeeded: the log program
                                // processes.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllMixes();
                            if (result != null && result.Succeed)
                            {
                                // Position 5 when every earlier query succeeded: the mixes, which
                                // are not filtered by name in this branch.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllReferences();
                            if (result != null && result.Succeed)
                            {
                                // Position 6 when every earlier query succeeded: the references.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllSections();
                            if (result != null && result.Succeed)
                            {
                                // Position 7 when every earlier query succeeded: the sections.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getPlantDefinitionSetting();
                            if (result != null && result.Succeed)
                            {
                                // Position 8 when every earlier query succeeded: the plant
                                // definition setting, a single object rather than a list.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllProgramProcesses();
                            if (result != null && result.Succeed)
                            {
                                // Position 9 when every earlier query succeeded: the program
                                // processes.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllDeliveryPlantsHT();
                            if (result != null && result.Succeed)
                            {
                                // Position 10 when every earlier query succeeded. The delivery
                                // plants object is added as returned, whereas the scale settings
                                // just below are unpacked from their Hashtable into a typed list.
                                // Only the dry feed package carries delivery plants.
                                returnObj.Add(result.EntityObject);
                            }
                            // The settings arrive as a Hashtable and are copied from its Values,
                            // so their order follows the table's internal order, not the key
                            // order.
                            result = GuiHelperComponent.Instance.getAllScaleSettingsHT();
                            if (result != null && result.Succeed)
                            {
                                ScaleSettingsList sc = new ScaleSettingsList();
                                // The foreach casts each value to ScaleSettings, so a value of any
                                // other type throws here and sends the branch to its catch.
                                foreach (ScaleSettings scale in ((Hashtable)result.EntityObject).Values)
                                {
                                    sc.List.Add(scale);
                                }
                                // Position 11 when every earlier query succeeded. The
                                // ScaleSettingsList is built fresh on each call, so it never
                                // shares a list object with the Hashtable.
                                returnObj.Add(sc);
                            }

                            // Created before the query, so an empty pen list is still added when
                            // the query fails. This keeps the pen entry in its position.
                            PenList_Adv penlistobj = new PenList_Adv();
                            result = GuiHelperComponent.Instance.getAllPens();
                            if (result != null && result.Succeed)
                            {
                                // The entity is read as a PenList, but the entry added to the
                                // package is the separate PenList_Adv, which holds only the pens
                                // that pass the filter.
                                foreach (Pen peno in ((PenList)result.EntityObject).List)
                                {
                                    // Drops entries with Id 0. Negative ids pass this test.
                                    if (peno.Id != 0)
                                    {
                                        penlistobj.Add(peno);
                                    }
                                }
                            }
                            // Position 12 when every earlier query succeeded. Because this list is
                            // always added, the pen slot exists even after a failed pen query.
                            returnObj.Add(penlistobj);

                            // This initial empty list is never added to the package; only the
                            // object assigned from getAllLogOrders reaches it.
                            LogOrderList_Adv lloa = new LogOrderList_Adv();
                            // Tests the pen query's result, not a log-order result. Log orders are
                            // fetched only when pens succeeded, and their own result is used
                            // without a success check. A failed log-order query therefore throws
                            // here and ends the branch.
                            if (result != null && result.Succeed)
                            {
                                result = GuiHelperComponent.Instance.getAllLogOrders();
                                // If this cast or the EntityObject read throws, the silos and
                                // every later entry are never added, including the keyed IO table,
                                // which the dry feed branch adds last.
                                lloa = (LogOrderList_Adv)result.EntityObject;
                                // Position 13 when every earlier query succeeded. It is missing
                                // whenever the pen query failed, and every later position then
                                // moves up by one.
                                returnObj.Add(lloa);
                            }

                            result = GuiHelperComponent.Instance.getAllSilos();
                            // Silos, refill parameters and components are added only on success. A
                            // failure shifts every later entry.
                            if (result != null && result.Succeed)
                            {
                                SiloList_Adv sla = new SiloList_Adv();
                                foreach (Silo silo in ((SiloList)result.EntityObject).List)
                                {
                                    // Drops the Id 0 silo. The refill parameters below are copied
                                    // without any filter.
                                    if (silo.Id!= 0)
                                    {
                                        sla.Add(silo);
                                    }
                                }
                                // Position 14 when every earlier query succeeded: the silos with
                                // non-zero ids.
                                returnObj.Add(sla);
                            }

                            result = GuiHelperComponent.Instance.getAllBackgroundRefillParams();
                            if (result != null && result.Succeed)
                            {
                                // Every refill parameter is copied into the typed list, so the
                                // added list has the same count as the query's list.
                                BackgroundRefillParamsList_Adv al = new BackgroundRefillParamsList_Adv();                                
                                foreach (BackgroundRefillParams param in ((BackgroundRefillParamsList)result.EntityObject).List)
                                {
                                    al.Add(param);                                

                                }
                                // Position 15 when every earlier query succeeded: the background
                                // refill parameters. Only the dry feed package sends these.
                                returnObj.Add(al);
                            }

                            result = GuiHelperComponent.Instance.getAllComponents();
                            if (result != null && result.Succeed)
                            {
                                ComponentList_Adv cla = new ComponentList_Adv();                                
                                foreach (Component c in ((ComponentList)result.EntityObject).List)
                                {
                                    // Drops the Id 0 component. Negative ids are kept.
                                    if (c.Id != 0)
                                    {
                                        cla.Add(c);
                                    }

                                }
                                // Position 16 when every earlier query succeeded: the components
                                // with non-zero ids.
                                returnObj.Add(cla);
                            }

                            result = GuiHelperComponent.Instance.getAllMixsilo();
                            if (result != null && result.Succeed)
                            {
                                // Position 17 when every earlier query succeeded: the mixsilo
                                // object, added as returned and unfiltered.
                                returnObj.Add(result.EntityObject);
                            }

                            result = GuiHelperComponent.Instance.getAllSectionSilos();
                            if (result != null && result.Succeed)
                            {
                                // Position 18 when every earlier query succeeded: the section
                                // silos, which only this branch sends as a positional entry.
                                returnObj.Add(result.EntityObject);
                            }

                            //outlet
                            MP_OutletList_Adv mpoa = new MP_OutletList_Adv();
                            // Outlets come back as a Hashtable and are added as a typed list only
                            // on success. The mill branch instead adds an empty list on failure.
                            result = GuiHelperComponent.Instance.getAllMPOutlets();
                            if (result != null && result.Succeed)
                            {
                                // Each Hashtable value must be an MP_Outlet. The list follows the
                                // table's enumeration order, not the order of its keys.
                                foreach (MP_Outlet outlet in ((Hashtable)result.EntityObject).Values)
                                {
                                    mpoa.Add(outlet);
                                }
                                // Position 19 when every earlier query succeeded: the typed outlet
                                // list.
                                returnObj.Add(mpoa);
                            }

                            //df
                            result = GuiHelperComponent.Instance.getAllFeedhoppers();
                            if (result != null && result.Succeed)
                            {
                                DF_FeedhopperList_Adv df = new DF_FeedhopperList_Adv();
                                // The per-value cast to DF_Feedhopper throws for any other value
                                // type and ends the branch before the IO table is added.
                                foreach (DF_Feedhopper o in ((Hashtable)result.EntityObject).Values)
                                {
                                    // Keeps only positive ids, which is stricter than the Id != 0
                                    // tests used elsewhere. Zero and negative ids are both
                                    // dropped.
                                    if (o.Id > 0)
                                    {
                                        df.Add(o);
                                    }
                                }
                                // Position 20 when every earlier query succeeded: the feedhoppers
                                // with positive ids.
                                returnObj.Add(df);
                            }

                            // Active deliveries, delivery equipment and delivery plant outlets are
                            // copied unfiltered from their Hashtable values.
                            result = GuiHelperComponent.Instance.getAllActiveDeliveries();
                            if (result != null && result.Succeed)
                            {
                                DF_ActiveDelivery_Adv af = new DF_ActiveDelivery_Adv();
                                // Each value is cast to DF_ActiveDelivery. As with the other
                                // Hashtable-backed lists, the order follows the table's
                                // enumeration.
                                foreach (DF_ActiveDelivery o in ((Hashtable)result.EntityObject).Values)
                                {
                                    af.Add(o);
                                }
                                // Position 21 when every earlier query succeeded: the active
                                // deliveries.
                                returnObj.Add(af);
                            }

                            result = GuiHelperComponent.Instance.getAllDeliveryEquipment();
                            if (result != null && result.Succeed)
                            {
                                DF_DeliveryEquipment_Adv de = new DF_DeliveryEquipment_Adv();
                                foreach (DF_DeliveryEquipment o in ((Hashtable)result.EntityObject).Values)
                                {
                                    de.Add(o);
                                }
                                // Position 22 when every earlier query succeeded: the delivery
                                // equipment.
                                returnObj.Add(de);
                            }

                            result = GuiHelperComponent.Instance.getAllDeliveryPlantOutlet();
                            if (result != null && result.Succeed)
                            {
                                DF_DeliveryPlantOutletList_Adv da = new DF_DeliveryPlantOutletList_Adv();
                                foreach (DF_DeliveryPlantOutlet o in ((Hashtable)result.EntityObject).Values)
                                {
                                    da.Add(o);
                                }
                                // Position 23 when every earlier query succeeded: the delivery
                                // plant outlets. This is the last positional list before the keyed
                                // table.
                                returnObj.Add(da);
                            }

                            //componentsObj logic physci io here
                            result = GuiHelperComponent.Instance.getAllPrep();
                            // From here on the results go into the keyed Hashtable rather than the
                            // positional list. A failed query leaves its key absent, not empty.
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv resultprep = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv prep = new ViewLogicPhysicIOsList_Adv();
                                // The freshly created list on the line above is replaced by the
                                // query's own list, so only resultprep is new.
                                prep = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                // Enumerating prep walks the query's own list, and resultprep
                                // receives only references to the rows that pass. The query's list
                                // itself is not changed.
                                foreach (ViewLogicPhysicIOs io in prep)
                                {
                                    // The prep, intake, water and temperature lists drop Id 0
                                    // rows, matching the mill branch.
                                    if (io.Id != 0)
                                    {
                                        resultprep.Add(io);
                                    }
                                }
                                // comp_prep is also filled by the logic and mill branches, each
                                // with its own filtering, so a client sees different row sets
                                // under the same key depending on plant type.
                                returnwithlogicpysicio["comp_prep"] = resultprep;
                            }
                            result = GuiHelperComponent.Instance.getAllIntake();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv intake = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv resultintake = new ViewLogicPhysicIOsList_Adv();
                                intake = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in intake)
                                {
                                    if (io.Id != 0)
                                    {
                                        resultintake.Add(io);
                                    }
                                }
                                // Dry feed and mill store intake under comp_intake, while the
                                // mineral branch stores its intake under lm_all instead.
                                returnwithlogicpysicio["comp_intake"] = resultintake;
                            }

                            result = GuiHelperComponent.Instance.getIOForSectionWater();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv water = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv resultwater = new ViewLogicPhysicIOsList_Adv();
                                water = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in water)
                                {
                                    if (io.Id != 0)
                                    {
                                        resultwater.Add(io);
                                    }
                                }
                                // The water IO rows go under comp_IOForSectionWater, with only
                                // rows of Id 0 removed.
                                returnwithlogicpysicio["comp_IOForSectionWater"] = resultwater;
                            }

                            result = GuiHelperComponent.Instance.getIOForSectionTemperature();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temperature = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv resultTemperature = new ViewLogicPhysicIOsList_Adv();
                                temperature = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in temperature)
                                {
                                    if (io.Id != 0)
                                    {                                        
                                        resultTemperature.Add(io);
                                    }
                                }
                                // The temperature IO rows go under comp_IOForSectionTemperature.
                                // The key is absent, not empty, when the query fails.
                                returnwithlogicpysicio["comp_IOForSectionTemperature"] = resultTemperature;
                            }

                            

                            // Equipment, IO module and feeding valve mappings are stored as
                            // returned, with no Id filter in this branch.
                            result = GuiHelperComponent.Instance.viewHaveEquipmentLogicPhysicIOs();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                // In this branch comp_equip can contain rows with Id 0, whereas
                                // the logic branch removes them and also checks IoModuleNo.
                                returnwithlogicpysicio["comp_equip"] = temp;
                            }                            

                            result = GuiHelperComponent.Instance.viewIOModulesLogicPhysicIOs();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                // all_io is stored exactly as the query returned it. The same key
                                // in the logic branch is filtered by Id and, for non-zero users,
                                // by IoModuleNo.
                                returnwithlogicpysicio["all_io"] = temp;
                            }

                            result = GuiHelperComponent.Instance.viewAllFeedingValvesLogicPhysicIOs();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                // feedingValvesIO is filled only by the dry feed and logic
                                // branches. The mill package has no such key.
                                returnwithlogicpysicio["feedingValvesIO"] = temp;
                            }
                           

                            // Silo mappings drop Id 0 rows before they are stored.
                            result = GuiHelperComponent.Instance.viewSilosLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    if (io.Id != 0)
                                    {
                                        temp.Add(io);
                                    }
                                }
                                // The silo key holds only rows with non-zero ids. Dry feed, logic
                                // and mill all fill it, each from viewSilosLogicPhysicIO.
                                returnwithlogicpysicio["silo"] = temp;
                            }

                            // Uses the dry feed specific scale component view. The logic branch
                            // uses viewAllScaleComponents() and the mill branch uses
                            // viewAllScaleComponentsMillPlant().
                            result = GuiHelperComponent.Instance.viewAllScaleComponentsDryfeedPlant();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                // The scales key holds the dry feed scale component view, stored
                                // as returned with no filter.
                                returnwithlogicpysicio["scales"] = temp;
                            }

                            // The mixsilo, delivery plant one and two, and outlet mappings are
                            // copied unfiltered. The section and section-silo mappings below keep
                            // only positive ids.
                            result = GuiHelperComponent.Instance.df_viewMixsiloLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    temp.Add(io);
                                }
                                // The mixsilo mappings use the df_mixsilo key here. The mill
                                // branch stores its own mixsilo view under the plain key mixsilo.
                                returnwithlogicpysicio["df_mixsilo"] = temp;
                            }

                            result = GuiHelperComponent.Instance.df_viewDeliveryPlantOneLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    temp.Add(io);
                                }
                                // The first delivery plant's IO rows are copied unfiltered into a
                                // new list under df_delivery_plant_one.
                                returnwithlogicpysicio["df_delivery_plant_one"] = temp;
                            }

                            result = GuiHelperComponent.Instance.df_viewDeliveryPlantTwoLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    temp.Add(io);
                                }
                                // The second delivery plant's IO rows are copied unfiltered under
                                // df_delivery_plant_two.
                                returnwithlogicpysicio["df_delivery_plant_two"] = temp;
                            }

                            result = GuiHelperComponent.Instance.df_viewSectionLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    // Positive ids only, so a zero or negative id is left out of
                                    // "df_section".
                                    if (io.Id > 0)
                                    {
                                        temp.Add(io);
                                    }
                                }
                                returnwithlogicpysicio["df_section"] = temp;
                            }

                            result = GuiHelperComponent.Instance.df_viewSectionSiloLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    if (io.Id > 0) 
                                    {
                                        temp.Add(io);
                                    }
                                }
                                // The same positive-id rule as df_section applies. An Id of -1 is
                                // dropped here, yet the same row would pass the Id != 0 tests used
                                // by other keys.
                                returnwithlogicpysicio["df_section_silo"] = temp;
                            }
                            result = GuiHelperComponent.Instance.df_viewOutletLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    temp.Add(io);
                                }
                                // The outlet IO rows use the df_outlet key in this branch. The
                                // mill branch stores its outlet view under outlet.
                                returnwithlogicpysicio["df_outlet"] = temp;
                            }

                            // The keyed IO table is the last entry in the dry feed package. In the
                            // logic and mill branches it sits in the middle, and in the mineral
                            // branch it comes after three entries.
                            returnObj.Add(returnwithlogicpysicio);

                            // A return inside the try still runs the finally first, so the
                            // priority is back to Normal. The priority print at the end of the
                            // method is skipped on this path.
                            return returnObj;
                        }
                        catch (Exception ex)
                        {                            
                            // Only the message is written to the console. Execution continues at
                            // the break, and the partial list is returned below.
                            Console.WriteLine(ex.Message);
                        }
                        finally
                        {
                            // Restores the priority whether the branch returned or threw.
                            Thread.CurrentThread.Priority = ThreadPriority.Normal;
                        }
                        #endregion Dryfeed
                        // Reached only after the catch above. The caller gets what was added
                        // before the exception, and never the keyed table, because this branch
                        // adds that table last.
                        break;
                    // Worked example for this branch: a caller with UserId 7 loses a section whose
                    // name is only spaces but keeps one named A. A caller with UserId 0 keeps
                    // both. A session with no login follows the UserId 7 path.
                    case PLANT_TYPE.LOGIC:
                        #region Logic
                        // In this branch most lists are filtered by login. UserId 0 sees every
                        // row; everyone else sees only named or assigned rows.
                        try
                        {
                            result = GuiHelperComponent.Instance.getAllScales();
                            if (result != null && result.Succeed)
                            {
                                ScaleList sl = (ScaleList)result.EntityObject;
                                if (sl.List.Count > 0)
                                {
                                    ((Scale)sl.List[0]).PumpObj = null;
                                    ((Scale)sl.List[0]).AgitatorObj = null;
                                    ((Scale)sl.List[0]).MillObj = null;
                                }
                                // Position 0 of the 17 logic entries when every query succeeds.
                                returnObj.Add(sl);
                            }
                            // Pipes 0 to 99 are requested. Pipe 0 is included, unlike the dry feed
                            // range.
                            result = GuiHelperComponent.Instance.getPipeRange(0, 99);
                            if (result != null && result.Succeed)
                            {
                                // Only this branch casts the pipe entity to PipeList_Adv. Dry feed
                                // and mill add the object unchecked, so only here can a different
                                // type throw and end the branch.
                                PipeList_Adv pipepro = (PipeList_Adv)result.EntityObject;
                                PipeList_Adv comprealpipe = new PipeList_Adv();
                                foreach (Pipe p in pipepro)
                                {
                                    // For UserId 0 every pipe passes. For other or missing logins
                                    // a pipe passes only if it has a non-blank name or a LastPenId
                                    // above 0. A pipe with a null name throws on Trim and ends the
                                    // branch.
                                    if (loginObj != null && loginObj.UserId == 0)
                                    {
                                        comprealpipe.Add(p);
                                    }
                                    else if (p.Name.Trim().Length > 0 || p.LastPenId > 0)
                                    {
                                        // For a non-zero user, a pipe named P1 with LastPenId 0 is
                                        // kept, a pipe whose name is only spaces with LastPenId 4
                                        // is kept, and one with a name of only spaces and
                                        // LastPenId 0 is dropped.
                                        comprealpipe.Add(p);
                                    }
                                }
                                // Position 1 when every earlier query succeeded. The filtered copy
                                // is added, not the query's list.
                                returnObj.Add(comprealpipe);
                            }
                            result = GuiHelperComponent.Instance.getAllCurves();
                            if (result != null && result.Succeed)
                            {
                                CurveList curvepro = (CurveList)result.EntityObject;
                                // Curves, mixes, references, sections and program processes follow
                                // the same rule: UserId 0 gets all of them, and others get only
                                // those whose trimmed name is not empty.
                                CurveList comprealcurve = new CurveList();                                
                                foreach (Curve c in curvepro.List)
                                {
                                    if (loginObj != null && loginObj.UserId == 0)
                                    {
                                        comprealcurve.List.Add(c);
                                    }
                                    else if (c.Name.Trim().Length > 0)
                                    {
                                        // A curve with a null Name throws on Trim for non-zero
                                        // users only, because UserId 0 takes the first branch and
                                        // never reads Name. The exception ends the branch before
                                        // the keyed table is added.
                                        comprealcurve.List.Add(c);
                                    }
                                }
                                returnObj.Add(comprealcurve);
                            }
                            result = GuiHelperComponent.Instance.getAllFeedingValveGroups();
                            if (result != null && result.Succeed)
                            {
                                // Feeding valve groups and log program processes are passed
                                // through unfiltered for every user.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllLogProgramProcesses();
                            if (result != null && result.Succeed)
                            {
                                // Position 4 when every earlier query succeeded: the log program
                                // processes, unfiltered for every user.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllMixes();
                            if (result != null && result.Succeed)
                            {
                                // The mixes are copied into a new MixesList, so filtering never
                                // removes anything from the list the query returned.
                                MixesList ml = (MixesList)result.EntityObject;
                                MixesList realml = new MixesList();
                                foreach (Mixes o in ml.List)
                                {
                                    if (loginObj != null && loginObj.UserId == 0)
                                    {
                                        realml.List.Add(o);
                                    }
                                    else if (o.Name.Trim().Length > 0)
                                    {
                                        realml.List.Add(o);
                                    }
                                }
                                // Position 5 when every earlier query succeeded: the filtered
                                // mixes.
                                returnObj.Add(realml);
                            }
                            result = GuiHelperComponent.Instance.getAllReferences();
                            if (result != null && result.Succeed)
                            {
                                // References are enumerated directly as a ReferenceList_Adv, while
                                // curves, mixes, sections and program processes are read through
                                // their List property.
                                ReferenceList_Adv rla = (ReferenceList_Adv)result.EntityObject;
                                ReferenceList_Adv realrla = new ReferenceList_Adv();
                                foreach (Reference r in rla)
                                {
                                    if (loginObj != null && loginObj.UserId == 0)
                                    {
                                        realrla.Add(r);
                                    }
                                    else if (r.Name.Trim().Length > 0)
                                    {
                                        realrla.Add(r);
                                    }
                                }
                                // Position 6 when every earlier query succeeded: the filtered
                                // references.
                                returnObj.Add(realrla);
                            }
                            result = GuiHelperComponent.Instance.getAllSections();
                            if (result != null && result.Succeed)
                            {
                                SectionList sl = (SectionList)result.EntityObject;
                                SectionList realsl = new SectionList();
                                foreach (Section se in sl.List)
                                {
                                    if (loginObj != null && loginObj.UserId == 0)
                                    {
                                        realsl.List.Add(se);
                                    }
                                    else if (se.Name.Trim().Length > 0)
                                    {
                                        realsl.List.Add(se);
                                    }
                                }
                                // Position 7 when every earlier query succeeded: the filtered
                                // sections.
                                returnObj.Add(realsl);
                            }
                            result = GuiHelperComponent.Instance.getPlantDefinitionSetting();
                            if (result != null && result.Succeed)
                            {
                                // Position 8 when every earlier query succeeded. The plant
                                // definition setting is sent to every user without filtering.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllProgramProcesses();
                            if (result != null && result.Succeed)
                            {
                                // The program processes follow the same name rule as curves. A
                                // null Name throws on Trim for non-zero users.
                                ProgramProcessList ppl = (ProgramProcessList)result.EntityObject;
                                ProgramProcessList realppl = new ProgramProcessList();
                                foreach (ProgramProcess pp in ppl.List)
                                {
                                    if (loginObj != null && loginObj.UserId == 0)
                                    {
                                        realppl.List.Add(pp);
                                    }
                                    else if (pp.Name.Trim().Length > 0)
                                    {
                                        realppl.List.Add(pp);
                                    }
                                }
                                // Position 9 when every earlier query succeeded: the filtered
                                // program processes.
                                returnObj.Add(realppl);
                            }

                            result = GuiHelperComponent.Instance.getAllScaleSettingsHT();
                            if (result != null && result.Succeed)
                            {
                                ScaleSettingsList sc = new ScaleSettingsList();
                                foreach (ScaleSettings scale in ((Hashtable)result.EntityObject).Values)
                                {
                                    sc.List.Add(scale);
                                }
                                // Position 10 when every earlier query succeeded. Scale settings
                                // are not filtered by login, even in this branch.
                                returnObj.Add(sc);
                            }
                            // As in the dry feed branch, each mapping query that fails leaves its
                            // key missing from the table rather than mapped to an empty list.
                            result = GuiHelperComponent.Instance.getAllPrep();
                            if (result != null && result.Succeed)
                            {
                                // Here prep is the new filtered list and resultprep is the query's
                                // list, which is the reverse of how the dry feed branch names
                                // them.
                                ViewLogicPhysicIOsList_Adv prep = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv resultprep = new ViewLogicPhysicIOsList_Adv();
                                resultprep = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in resultprep)
                                {
                                    // In the IO mapping lists, Id 0 rows are dropped for everyone.
                                    // Non-zero users additionally need an IoModuleNo above 0,
                                    // which means the row is mapped to a module.
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            prep.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            // For a non-zero user, a row with Id 12 and IoModuleNo
                                            // 0 is dropped, while the same row with IoModuleNo 3
                                            // is kept.
                                            prep.Add(io);
                                        }
                                    }
                                }                                
                                // comp_prep holds the filtered rows. For UserId 0 it matches the
                                // dry feed rule of dropping only Id 0.
                                returnwithlogicpysicio["comp_prep"] = prep;
                            }
                            result = GuiHelperComponent.Instance.getAllIntake();
                            if (result != null && result.Succeed)
                            {
                                // Intake, water and temperature each cast the query's list and
                                // filter it into a new one, with the same Id and IoModuleNo rules
                                // as prep.
                                ViewLogicPhysicIOsList_Adv intake = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                ViewLogicPhysicIOsList_Adv resultintake = new ViewLogicPhysicIOsList_Adv();
                                foreach (ViewLogicPhysicIOs io in intake)
                                {
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            resultintake.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            resultintake.Add(io);
                                        }
                                    }
                                }
                                // comp_intake under the logic rules: Id 0 rows are always dropped,
                                // and rows without a module are dropped for non-zero users.
                                returnwithlogicpysicio["comp_intake"] = resultintake;
                            }

                            result = GuiHelperComponent.Instance.getIOForSectionWater();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv water = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                ViewLogicPhysicIOsList_Adv resultwater = new ViewLogicPhysicIOsList_Adv();
                                foreach (ViewLogicPhysicIOs io in water)
                                {
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            resultwater.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            resultwater.Add(io);
                                        }
                                    }
                                }
                                // comp_IOForSectionWater holds only rows that pass the logic
                                // rules.
                                returnwithlogicpysicio["comp_IOForSectionWater"] = resultwater;
                            }

                            result = GuiHelperComponent.Instance.getIOForSectionTemperature();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temperature = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                ViewLogicPhysicIOsList_Adv resulttemperature = new ViewLogicPhysicIOsList_Adv();
                                foreach (ViewLogicPhysicIOs io in temperature)
                                {
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            resulttemperature.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            resulttemperature.Add(io);
                                        }
                                    }
                                }
                                // comp_IOForSectionTemperature holds only rows that pass the logic
                                // rules.
                                returnwithlogicpysicio["comp_IOForSectionTemperature"] = resulttemperature;
                            }

                            result = GuiHelperComponent.Instance.viewHaveEquipmentLogicPhysicIOs();
                            if (result != null && result.Succeed)
                            {
                                // Unlike the dry feed and mill branches, equipment rows here are
                                // filtered by Id and, for non-zero users, by IoModuleNo.
                                ViewLogicPhysicIOsList_Adv temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                ViewLogicPhysicIOsList_Adv real = new ViewLogicPhysicIOsList_Adv();
                                foreach (ViewLogicPhysicIOs io in temp)
                                {
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            real.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            real.Add(io);
                                        }
                                    }
                                }
                                // comp_equip for this branch. Under the logic rules, a row with Id
                                // 0 never appears here, even for UserId 0.
                                returnwithlogicpysicio["comp_equip"] = real;
                            }                            

                            result = GuiHelperComponent.Instance.viewIOModulesLogicPhysicIOs();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv result2 = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach(ViewLogicPhysicIOs io in result2)
                                {
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            temp.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            temp.Add(io);
                                        }
                                    }
                                }
                                // all_io is filtered the same way as comp_equip, so a non-zero
                                // user only sees IO rows with a module number above 0.
                                returnwithlogicpysicio["all_io"] = temp;

                            } 

                            // Pipe light and pipe IO mappings are only sent in this branch, under
                            // "pipe_light" and "pipes".
                            result = GuiHelperComponent.Instance.viewPipesLightLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv result2 = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in result2)
                                {
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            temp.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            temp.Add(io);
                                        }
                                    }
                                }
                                // pipe_light is filled only by this branch, and uses the same Id
                                // and IoModuleNo rules.
                                returnwithlogicpysicio["pipe_light"] = temp;

                            }

                            result = GuiHelperComponent.Instance.viewPipesLogicPhysicIOs();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv result2 = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in result2)
                                {
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            temp.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            temp.Add(io);
                                        }
                                    }
                                }
                                // pipes is also filled only by this branch. It is separate from
                                // the positional pipe list, which is filtered by name and
                                // LastPenId instead.
                                returnwithlogicpysicio["pipes"] = temp;

                            }

                            result = GuiHelperComponent.Instance.viewAllFeedingValvesLogicPhysicIOs();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv result2 = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                // Feeding valve IO is the only mapping list here without the Id 0
                                // test. UserId 0 therefore also receives Id 0 rows for it.
                                foreach (ViewLogicPhysicIOs io in result2)
                                {
                                    if (loginObj != null && loginObj.UserId == 0)
                                    {
                                        temp.Add(io);
                                    }
                                    else if (io.IoModuleNo > 0)
                                    {
                                        temp.Add(io);
                                    }
                                }
                                // feedingValvesIO can hold Id 0 rows for UserId 0, but for a
                                // non-zero user such a row still needs an IoModuleNo above 0.
                                returnwithlogicpysicio["feedingValvesIO"] = temp;
                            }

                            result = GuiHelperComponent.Instance.viewSilosLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv result2 = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in result2)
                                {
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            temp.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            temp.Add(io);
                                        }
                                    }
                                }
                                // The silo mappings for this branch. A non-zero user only sees
                                // silo IO rows that are mapped to a module.
                                returnwithlogicpysicio["silo"] = temp;

                            }

                            // Scale components use the unparameterised view here, whereas the
                            // mineral branch passes 1.
                            result = GuiHelperComponent.Instance.viewAllScaleComponents();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv result2 = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in result2)
                                {
                                    if (io.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            temp.Add(io);
                                        }
                                        else if (io.IoModuleNo > 0)
                                        {
                                            temp.Add(io);
                                        }
                                    }
                                }
                                // scales comes from viewAllScaleComponents without an argument and
                                // is filtered like the other mapping lists.
                                returnwithlogicpysicio["scales"] = temp;
                            }
                            // Added before pens, silos and components, so in this package the
                            // keyed table sits in the middle of the list.
                            returnObj.Add(returnwithlogicpysicio);

                            // Always added, and empty when the query fails, so the pen position
                            // stays fixed.
                            PenList_Adv penlistobj = new PenList_Adv();
                            result = GuiHelperComponent.Instance.getAllPens();
                            if (result != null && result.Succeed)
                            {
                                foreach (Pen peno in ((PenList)result.EntityObject).List)
                                {
                                    // Id 0 pens are dropped for everyone. Other users only see
                                    // pens with a Section_Id above 0.
                                    if (peno.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            penlistobj.Add(peno);
                                        }
                                        else if (peno.Section_Id > 0)
                                        {
                                            // For a non-zero user, a pen with Id 4 and Section_Id
                                            // 0 is dropped, while the same pen with Section_Id 2
                                            // is kept.
                                            penlistobj.Add(peno);
                                        }
                                    }
                                }
                            }
                            // Position 12 when every earlier query succeeded: the filtered pens,
                            // present even if empty.
                            returnObj.Add(penlistobj);

                            LogOrderList_Adv lloa = new LogOrderList_Adv();
                            // Depends on the pen query succeeding, as in the dry feed branch. The
                            // log-order result is cast without its own check.
                            if (result != null && result.Succeed)
                            {
                                result = GuiHelperComponent.Instance.getAllLogOrders();
                                // If this cast or the EntityObject read throws, the keyed table is
                                // already in the package, but silos, components and mixsilo are
                                // not.
                                lloa = (LogOrderList_Adv)result.EntityObject;
                                // Position 13 when every earlier query succeeded. Log orders are
                                // not filtered by login.
                                returnObj.Add(lloa);
                            }

                            // Always added, even when empty. Non-zero users only see silos with a
                            // non-blank name.
                            SiloList_Adv silo_list = new SiloList_Adv();
                            result = GuiHelperComponent.Instance.getAllSilos();
                            if (result != null && result.Succeed)
                            {
                                foreach (Silo silo in ((SiloList)result.EntityObject).List)
                                {
                                    if (silo.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            silo_list.Add(silo);
                                        }
                                        else if (silo.Name.Trim().Length > 0)
                                        {
                                            // A silo with a null Name throws on Trim only for
                                            // non-zero users. UserId 0 takes the first branch and
                                            // never reads Name.
                                            silo_list.Add(silo);
                                        }

                                    }
                                }
                            }
                            // Position 14 when every earlier query succeeded: the silo list,
                            // possibly empty.
                            returnObj.Add(silo_list);

                            // Always added. Non-zero users see a component if it has a name or a
                            // positive FK_Silo_ID.
                            ComponentList_Adv components = new ComponentList_Adv();
                            result = GuiHelperComponent.Instance.getAllComponents();
                            if (result != null && result.Succeed)
                            {
                                foreach (Component component in ((ComponentList)result.EntityObject).List)
                                {
                                    if (component.Id != 0)
                                    {
                                        if (loginObj != null && loginObj.UserId == 0)
                                        {
                                            components.Add(component);
                                        }
                                        else if (component.Name.Trim().Length > 0 || component.FK_Silo_ID > 0)
                                        {
                                            // For a non-zero user, a component whose name is only
                                            // spaces but with FK_Silo_ID 5 is kept, while one with
                                            // such a name and FK_Silo_ID 0 is dropped.
                                            components.Add(component);
                                        }

                                    }
                                }
                            }
                            // Position 15 when every earlier query succeeded: the component list,
                            // possibly empty.
                            returnObj.Add(components);

                            result = GuiHelperComponent.Instance.getAllMixsilo();
                            if (result != null && result.Succeed)
                            {
                                // Position 16 when every earlier query succeeded, and the last
                                // logic entry. The mixsilo object is sent unfiltered to every
                                // user.
                                returnObj.Add(result.EntityObject);
                            }

                            // As in the dry feed branch, the finally restores Normal priority
                            // before this return completes.
                            return returnObj;
                        }
                        catch (Exception ex)
                        {                            
                            // If the exception came after the keyed table was added, the package
                            // keeps the table and the positional lists before it. An exception in
                            // the early lists leaves the table out entirely.
                            Console.WriteLine(ex.Message);
                        }
                        finally
                        {
                            Thread.CurrentThread.Priority = ThreadPriority.Normal;
                        }
                        #endregion Logic
                        // Reached only after the catch, so the partial list is returned at the end
                        // of the method.
                        break;
                    // The mineral package has seven entries when every query succeeds: scales, log
                    // orders, references, the keyed table, scale settings, silos and components.
                    // It sends no pipes, curves, mixes or pens.
                    case PLANT_TYPE.MINERAL:
                        #region Mineral
                        // The mineral package has no login filtering. It drops Id 0 rows only in
                        // the intake, silo and component lists.
                        try
                        {
                            result = GuiHelperComponent.Instance.getAllScales();
                            if (result != null && result.Succeed)
                            {
                                ScaleList sl = (ScaleList)result.EntityObject;
                                if (sl.List.Count > 0)
                                {
                                    ((Scale)sl.List[0]).PumpObj = null;
                                    ((Scale)sl.List[0]).AgitatorObj = null;
                                    ((Scale)sl.List[0]).MillObj = null;
                                }
                                // Position 0 of the 7 mineral entries when every query succeeds.
                                returnObj.Add(sl);
                            }
                            // Log orders are fetched directly here with a success check, not tied
                            // to the pen query as in the other branches.
                            result = GuiHelperComponent.Instance.getAllLogOrders();
                            // Because this result is checked before it is read, a failed log-order
                            // query here only drops its own entry and cannot end the branch.
                            if (result != null && result.Succeed)
                            {
                                // Position 1 when the scale query succeeded. The object is added
                                // as returned, without a cast to LogOrderList_Adv.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllReferences();
                            if (result != null && result.Succeed)
                            {
                                // Position 2 when the earlier queries succeeded: the references,
                                // unfiltered.
                                returnObj.Add(result.EntityObject);
                            }                            
                            // Intake comes from ComponentHolder rather than GuiHelperComponent and
                            // is stored under "lm_all". It is the only keyed entry besides
                            // "scales".
                            result = ComponentHolder.Instance.getAllMineralIntake();
                            if (result != null && result.Succeed)
                            {
                                // intake is the new filtered list and temp is the query's own
                                // list, so only Id 0 rows are removed from what ComponentHolder
                                // returned.
                                ViewLogicPhysicIOsList_Adv intake = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in temp)
                                {
                                    if (io.Id != 0)
                                    {
                                        intake.Add(io);
                                    }
                                }
                                // lm_all is filled only by this branch. Dry feed and mill use
                                // comp_intake for their intake mappings.
                                returnwithlogicpysicio["lm_all"] = intake;
                            }
                            // The scale mapping is stored as returned, without an Id filter.
                            result = GuiHelperComponent.Instance.viewAllScaleComponents(1);
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                returnwithlogicpysicio["scales"] = temp;
                            }
                            // The table is added even when both of its queries failed, so in that
                            // case position 3 holds an empty Hashtable rather than being skipped.
                            returnObj.Add(returnwithlogicpysicio);

                            result = GuiHelperComponent.Instance.getAllScaleSettingsHT();
                            if (result != null && result.Succeed)
                            {
                                ScaleSettingsList sc = new ScaleSettingsList();
                                foreach (ScaleSettings scale in ((Hashtable)result.EntityObject).Values)
                                {
                                    sc.List.Add(scale);
                                }
                                // Position 4 when every earlier query succeeded: the scale
                                // settings, copied from the Hashtable's values.
                                returnObj.Add(sc);
                            }

                            // Uses the mineral-specific silo and component queries. Both lists are
                            // always added, even when empty.
                            SiloList_Adv silo_list = new SiloList_Adv();
                            result = GuiHelperComponent.Instance.getAllMineralSilos();
                            if (result != null && result.Succeed)
                            {
                                foreach (Silo silo in ((SiloList)result.EntityObject).List)
                                {
                                    if (silo.Id != 0)
                                    {
                                        silo_list.Add(silo);
                                    }
                                }
                            }
                            // Position 5 when every earlier query succeeded: the mineral silos
                            // with non-zero ids, present even if empty.
                            returnObj.Add(silo_list);

                            ComponentList_Adv components = new ComponentList_Adv();
                            result = GuiHelperComponent.Instance.getAllMineralComponents();
                            if (result != null && result.Succeed)
                            {
                                foreach (Component component in ((ComponentList)result.EntityObject).List)
                                {
                                    if (component.Id != 0)
                                    {
                                        components.Add(component);
                                    }
                                }
                            }
                            // Position 6 when every earlier query succeeded, and the last mineral
                            // entry: the mineral components with non-zero ids.
                            returnObj.Add(components);

                            // The finally restores Normal priority before this return completes.
                            return returnObj;
                        }
                        catch (Exception ex)
                        {                            
                            // Because the keyed table is added third, an exception in the first
                            // three queries leaves the package without a table. A later exception
                            // keeps it.
                            Console.WriteLine(ex.Message);
                        }
                        finally
                        {
                            Thread.CurrentThread.Priority = ThreadPriority.Normal;
                        }
                        #endregion Mineral
                        break;
                    // The mill package has 18 entries when every query succeeds. It sends no
                    // feeding valve groups, and it has no feedingValvesIO key.
                    case PLANT_TYPE.MILL:
                        #region Mill
                        // The mill package follows the dry feed layout but adds auger, outlet and
                        // mixsilo mappings, and has no login filtering.
                        try
                        {
                            result = GuiHelperComponent.Instance.getAllScales();
                            if (result != null && result.Succeed)
                            {
                                ScaleList sl = (ScaleList)result.EntityObject;
                                if (sl.List.Count > 0)
                                {
                                    ((Scale)sl.List[0]).PumpObj = null;
                                    ((Scale)sl.List[0]).AgitatorObj = null;
                                    ((Scale)sl.List[0]).MillObj = null;
                                }
                                // Clears the pump on every scale, not only the first. The agitator
                                // and mill objects are cleared only on scale 0.
                                foreach (Scale s in sl.List)
                                {
                                    s.PumpObj = null;
                                }
                                // Position 0 of the 18 mill entries when every query succeeds.
                                // Every scale in it has a null PumpObj.
                                returnObj.Add(sl);
                            }
                            result = GuiHelperComponent.Instance.getPipeRange(0, 99);
                            if (result != null && result.Succeed)
                            {
                                // Position 1 when every earlier query succeeded: pipes 0 to 99,
                                // added as returned and unfiltered.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllCurves();
                            if (result != null && result.Succeed)
                            {
                                returnObj.Add(result.EntityObject);
                            }
                            // The raw outlet Hashtable is added here on success. A typed outlet
                            // list is added again near the end, so the outlets appear twice in
                            // this package.
                            result = GuiHelperComponent.Instance.getAllMPOutlets();
                            if (result != null && result.Succeed)
                            {
                                // Position 3 when every earlier query succeeded. In the dry feed
                                // and logic packages this slot holds the feeding valve groups
                                // instead.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllLogProgramProcesses();
                            if (result != null && result.Succeed)
                            {
                                returnObj.Add(result.EntityObject);
                            }                            
                            result = GuiHelperComponent.Instance.getAllMixes();
                            if (result != null && result.Succeed)
                            {
                                // Position 5 when every earlier query succeeded. The mixes are
                                // unfiltered, because the mill branch does not consult the login.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllReferences();
                            if (result != null && result.Succeed)
                            {
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllSections();
                            if (result != null && result.Succeed)
                            {
                                // Position 7 when every earlier query succeeded: the sections,
                                // unfiltered.
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getPlantDefinitionSetting();
                            if (result != null && result.Succeed)
                            {
                                returnObj.Add(result.EntityObject);
                            }
                            result = GuiHelperComponent.Instance.getAllProgramProcesses();
                            if (result != null && result.Succeed)
                            {
                                // Position 9 when every earlier query succeeded: the program
                                // processes.
                                returnObj.Add(result.EntityObject);
                            }
                            
                            result = GuiHelperComponent.Instance.getAllScaleSettingsHT();
                            if (result != null && result.Succeed)
                            {
                                ScaleSettingsList sc = new ScaleSettingsList();
                                foreach (ScaleSettings scale in ((Hashtable)result.EntityObject).Values)
                                {
                                    sc.List.Add(scale);
                                }
                                // Position 10 when every earlier query succeeded: the scale
                                // settings.
                                returnObj.Add(sc);
                            }

                            result = GuiHelperComponent.Instance.getAllPrep();
                            if (result != null && result.Succeed)
                            {
                                // The same filtering as the dry feed branch: resultprep is the new
                                // list, and prep ends up as the query's list.
                                ViewLogicPhysicIOsList_Adv resultprep = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv prep = new ViewLogicPhysicIOsList_Adv();
                                prep = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in prep)
                                {
                                    if (io.Id != 0)
                                    {
                                        resultprep.Add(io);
                                    }
                                }
                                returnwithlogicpysicio["comp_prep"] = resultprep;
                            }

                            result = GuiHelperComponent.Instance.getAllIntake();
                            if (result != null && result.Succeed)
                            {                                
                                ViewLogicPhysicIOsList_Adv intake = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv resultintake = new ViewLogicPhysicIOsList_Adv();
                                intake = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in intake)
                                {
                                    if (io.Id != 0)
                                    {
                                        resultintake.Add(io);
                                    }
                                }
                                // Prep, intake, water and temperature use the same keys as the
                                // other branches, with only Id 0 rows removed.
                                returnwithlogicpysicio["comp_intake"] = resultintake;
                            }

                            result = GuiHelperComponent.Instance.getIOForSectionWater();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv water = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv resultwater = new ViewLogicPhysicIOsList_Adv();
                                water = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in water)
                                {
                                    if (io.Id != 0)
                                    {
                                        resultwater.Add(io);
                                    }
                                }
                                returnwithlogicpysicio["comp_IOForSectionWater"] = resultwater;
                            }

                            result = GuiHelperComponent.Instance.getIOForSectionTemperature();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temperature = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv resulttemperature = new ViewLogicPhysicIOsList_Adv();
                                temperature = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in temperature)
                                {
                                    if (io.Id != 0)
                                    {
                                        resulttemperature.Add(io);
                                    }
                                }
                                returnwithlogicpysicio["comp_IOForSectionTemperature"] = resulttemperature;
                            }

                            result = GuiHelperComponent.Instance.viewHaveEquipmentLogicPhysicIOs();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                // comp_equip is stored unfiltered, as in the dry feed branch.
                                returnwithlogicpysicio["comp_equip"] = temp;
                            }                            

                            result = GuiHelperComponent.Instance.viewIOModulesLogicPhysicIOs();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                // all_io is stored unfiltered, as in the dry feed branch.
                                returnwithlogicpysicio["all_io"] = temp;
                            }

                            // Outlet, auger, mixsilo and silo mappings drop Id 0 rows.
                            result = GuiHelperComponent.Instance.viewOutletLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    if (io.Id != 0)
                                    {
                                        temp.Add(io);
                                    }
                                }
                                // The outlet key is used only by this branch. The dry feed outlet
                                // mappings go under df_outlet.
                                returnwithlogicpysicio["outlet"] = temp;                                
                            }

                            result = GuiHelperComponent.Instance.viewAugerLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    if (io.Id != 0)
                                    {
                                        temp.Add(io);
                                    }
                                }
                                // auger is filled only by the mill branch.
                                returnwithlogicpysicio["auger"] = temp;
                            }

                            result = GuiHelperComponent.Instance.viewMixsiloLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    if (io.Id != 0)
                                    {
                                        temp.Add(io);
                                    }
                                }
                                // The mixsilo key is used only here. The dry feed mixsilo mappings
                                // use df_mixsilo and are not filtered by Id.
                                returnwithlogicpysicio["mixsilo"] = temp;
                            }
                            result = GuiHelperComponent.Instance.viewSilosLogicPhysicIO();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                ViewLogicPhysicIOsList_Adv tempresult = new ViewLogicPhysicIOsList_Adv();
                                tempresult = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                foreach (ViewLogicPhysicIOs io in tempresult)
                                {
                                    if (io.Id != 0)
                                    {
                                        temp.Add(io);
                                    }
                                }
                                // silo holds the silo IO rows with non-zero ids, from the same
                                // query the other branches use.
                                returnwithlogicpysicio["silo"] = temp;
                            }
                            // Uses the mill-specific scale component view and stores it
                            // unfiltered.
                            result = GuiHelperComponent.Instance.viewAllScaleComponentsMillPlant();
                            if (result != null && result.Succeed)
                            {
                                ViewLogicPhysicIOsList_Adv temp = new ViewLogicPhysicIOsList_Adv();
                                temp = (ViewLogicPhysicIOsList_Adv)result.EntityObject;
                                // scales holds the mill plant scale component view, with Id 0 rows
                                // kept.
                                returnwithlogicpysicio["scales"] = temp;
                            }
                            // Position 11 when every earlier query succeeded, the same slot as in
                            // the logic package.
                            returnObj.Add(returnwithlogicpysicio);

                            PenList_Adv penlistobj = new PenList_Adv();
                            result = GuiHelperComponent.Instance.getAllPens();
                            if (result != null && result.Succeed)
                            {
                                foreach (Pen peno in ((PenList)result.EntityObject).List)
                                {
                                    if (peno.Id != 0)
                                    {
                                        penlistobj.Add(peno);
                                    }
                                }
                            }
                            // Position 12 when every earlier query succeeded: the pens with
                            // non-zero ids, present even if empty.
                            returnObj.Add(penlistobj);

                            LogOrderList_Adv lloa = new LogOrderList_Adv();
                            // Depends on the pen query succeeding. If it did not, the log-order
                            // entry is missing and later positions shift by one.
                            if (result != null && result.Succeed)
                            {
                                result = GuiHelperComponent.Instance.getAllLogOrders();
                                // If this cast or the EntityObject read throws, silos, components,
                                // the typed outlets and mixsilo are never added, though the keyed
                                // table already is.
                                lloa = (LogOrderList_Adv)result.EntityObject;
                                returnObj.Add(lloa);
                            }

                            SiloList_Adv silo_list = new SiloList_Adv();
                            result = GuiHelperComponent.Instance.getAllSilos();
                            if (result != null && result.Succeed)
                            {
                                foreach (Silo silo in ((SiloList)result.EntityObject).List)
                                {
                                    if (silo.Id != 0)
                                    {
                                        silo_list.Add(silo);
                                    }
                                }
                            }
                            // Position 14 when every earlier query succeeded: the silos with
                            // non-zero ids.
                            returnObj.Add(silo_list);

                            ComponentList_Adv components = new ComponentList_Adv();
                            result = GuiHelperComponent.Instance.getAllComponents();
                            if (result != null && result.Succeed)
                            {
                                foreach (Component component in ((ComponentList)result.EntityObject).List)
                                {
                                    if (component.Id != 0)
                                    {
                                        components.Add(component);
                                    }
                                }
                            }
                            // Position 15 when every earlier query succeeded: the components with
                            // non-zero ids.
                            returnObj.Add(components);

                            // Always added as a typed list, and empty when the query fails. This
                            // differs from the dry feed branch, which skips it.
                            MP_OutletList_Adv mpoa = new MP_OutletList_Adv();
                            result = GuiHelperComponent.Instance.getAllMPOutlets();
                            if (result != null && result.Succeed)
                            {
                                foreach (MP_Outlet outlet in ((Hashtable)result.EntityObject).Values)
                                {
                                    mpoa.Add(outlet);
                                }
                            }
                            // Position 16 when every earlier query succeeded. It comes from a
                            // second call to getAllMPOutlets, separate from the one that filled
                            // position 3.
                            returnObj.Add(mpoa);
                            // The mixsilo list is the final entry and is only present on success.
                            result = GuiHelperComponent.Instance.getAllMixsilo();
                            if (result != null && result.Succeed)
                            {
                                // Position 17 when every earlier query succeeded.
                                returnObj.Add(result.EntityObject);
                            }                            
                         
                            // The finally restores Normal priority before this return completes.
                            return returnObj;
                        }
                        catch (Exception ex)
                        {                            
                            // As in the other branches, only the message is printed, and the
                            // partial list survives to the end of the method.
                            Console.WriteLine(ex.Message);
                        }
                        finally
                        {
                            Thread.CurrentThread.Priority = ThreadPriority.Normal;
                        }
                        #endregion Mill
                        // The switch has no default case, so any other PLANT_TYPE leaves it with
                        // nothing added to the package.
                        break;
                }

            }
            catch (Exception)
            {
            }

            // Also runs after an unhandled type or an exception. For an unhandled type it reports
            // the Lowest priority set at the start.
            Console.WriteLine("Thread Priority: " + Thread.CurrentThread.Priority.ToString());    
            // The same ArrayList is returned on every path. It is empty for an unhandled type or a
            // failed login cast, and partial after a branch exception. A fully built package is
            // returned from inside its branch instead.
            return returnObj;
        }

        
    }
}
