/*
 * Works out how much liquid mixture a range of pens needs so the pipes end up free of leftover
 * mix, and reports each mix's expected daily use and the date its stock runs out. The two range
 * methods first map each pen to its pipe. If a pen has no pipe, they raise a hard alarm and stop
 * the program line. They then group the pipes by linked chain, clip each group to the requested
 * pens and pass it to calcNeededAmountForResidueFree. That method sums the feeding amount of each
 * pipe, joins consecutive linked pipes into feeding sequences, and adds the largest pipe-volume
 * surplus plus a margin taken from the DENSITET setting. The shove variant uses that call only for
 * its out values and sums pipe and flow volumes back along the chain instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class MixFunctions
    {
        #region identifyFeedingSequence

        /// <summary>
        /// Calculate total mixture need with residue free.
        /// </summary>
        /// <returns></returns>
        [Obsolete("Use method with density calculation")]
        public double Calc3TanksResidueFreeIntakeFeedingMixtureAmount(int fromPen, int toPen, INTAKE_MIX intakeType, int intakeNumber, int maxIntakeAtPen, int mixture, double intakeInPercentOfDailyQuantity)
        {
            //Identify pipes at pen
            Hashtable penPipeHT = new Hashtable();
            // Collects each distinct pipe serving a pen in fromPen..toPen, keyed by pipe id so a
            // pipe serving several pens is stored once. An empty range, where fromPen > toPen,
            // yields no pipes and a total of 0.
            Pipe penPipe = null;
            for (int i = fromPen; i <= toPen; i++)
            {
                Result r = PipeHolder.Instance.locatePipe(i);
                if (r.Succeed)
                {
                    penPipe = (Pipe)r.EntityObject;
                    if (!penPipeHT.ContainsKey(penPipe.Id))
                        penPipeHT.Add(penPipe.Id, penPipe);
                }
                else {
                    //Hardalarm pen not connected to any pipe
                    HardAlarm alarm = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.SYSTEM_ALARM, HARD_ALARM_DESCRIPTION.NONE, 0, HARD_ALARM_STATUS.INVALID, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                        1, 0, 0, 0, 0, 0, 0, 0, "", "", "");
                    alarm.Enum1 = HARD_ALARM_DESCRIPTION_ENUM.PENS_NOT_CONNECTED_TO_ANY_PIPE;
                    AlarmController.Instance.systemHardAlarm(alarm);
                    // The throw ends the calculation at the first unconnected pen, after the alarm
                    // is raised, so no partial total is returned.
                    throw new StopProgramLineException("Hardalarm created.");
                }
            }
            
            //pipeId linked to first pipe in pipe chain. The innerMixHT contains the pipes except the top pipe in the pipe chain (PrevPipeId == 0)
            Hashtable outerMixHT = new Hashtable(); //<int, ArrayList>
            Pipe currentPipe;
            // Groups pipes by chain. A linked pipe walks back through PrevPipeId while the
            // previous pipe is also linked, and is filed under the earliest linked pipe reached. A
            // non-linked pipe forms its own group. Example: non-linked pipe 1 feeds linked pipe 2,
            // which feeds linked pipe 3; pipes 2 and 3 both land under key 2 and pipe 1 under key
            // 1.
            foreach (Pipe aPipeSelected in penPipeHT.Values)
            {
                if (aPipeSelected.LinkedPipe)
                {
                    currentPipe = aPipeSelected;
                    while (currentPipe.PrevPipeId > 0)
                    {
                        if (!((Pipe)PipeHolder.Instance.getPipe(currentPipe.PrevPipeId).EntityObject).LinkedPipe)
                            break;
                        currentPipe = (Pipe)PipeHolder.Instance.getPipe(currentPipe.PrevPipeId).EntityObject;
                    }
                    //Not top pipe in linked pipe chain.
                    if (outerMixHT.ContainsKey(currentPipe.Id))
                    {
                        if (!((ArrayList)outerMixHT[currentPipe.Id]).Contains(aPipeSelected))
                            ((ArrayList)outerMixHT[currentPipe.Id]).Add(aPipeSelected);
                    }
                    else
                    {
                        ArrayList toAL = new ArrayList();
                        toAL.Add(aPipeSelected);
                        outerMixHT.Add(currentPipe.Id, toAL);
                    }
                }
                else
                {
                    //Top pipe in linked pipe chain. First pipe for linked pipes.
                    ArrayList toAL = new ArrayList();
                    toAL.Add(aPipeSelected);
                    // Hashtable.Add throws on a key that already exists. Here keys stay unique
                    // because penPipeHT holds each pipe once, and linked groups are always keyed
                    // by a linked pipe, never by a non-linked one.
                    outerMixHT.Add(aPipeSelected.Id, toAL);
                }
            }

            double totalNeededAmount = 0;
            double extraFeedingAmount;
            int lastPipeWithFeeding;

            // Each group is clipped to the requested range. firstPenOnPipes becomes the lowest
            // first pen inside the range, or fromPen when a pipe starts before the range and
            // reaches into it. lastPenOnPipes becomes the highest last pen inside the range, or
            // toPen when a pipe runs past it. Example: fromPen 5, toPen 20, pipe A with pens 1-10
            // and pipe B with pens 11-30 give 5 and 10 from A, then 20 from B, so the group range
            // is 5..20.
            foreach (ArrayList toAL in outerMixHT.Values)
            {
                //Get pens related to pipes.
                int firstPenOnPipes = -1;
                int lastPenOnPipes = -1;
                int firstPenInRange = 0;
                int lastPenInRange = 0;
                double neededAmount = 0;
                foreach (Pipe pipe in toAL)
                {
                    // getFirstPenOnPipe gives the pipe's first pen and LastPenId its last, so each
                    // pipe covers a pen interval that is compared against fromPen..toPen.
                    firstPenInRange = PipeHolder.Instance.getFirstPenOnPipe(pipe.Id);
                    lastPenInRange = pipe.LastPenId;
                    // The first pipe that reaches the range sets the start without comparison;
                    // later pipes can only lower it.
                    if (firstPenOnPipes < 0)
                    {
                        if (firstPenInRange >= fromPen && firstPenInRange <= toPen)
                            firstPenOnPipes = firstPenInRange;
                        else if (firstPenInRange <= fromPen && lastPenInRange >= fromPen)
                            firstPenOnPipes = fromPen;
                    }
                    else
                    {
                        if (firstPenInRange >= fromPen && firstPenInRange <= toPen && firstPenInRange < firstPenOnPipes)
                            firstPenOnPipes = firstPenInRange;
                        else if (firstPenInRange <= fromPen && lastPenInRange >= fromPen && firstPenInRange < firstPenOnPipes)
                            firstPenOnPipes = fromPen;
                    }

                    if (lastPenInRange <= toPen && lastPenInRange > lastPenOnPipes)
                        lastPenOnPipes = lastPenInRange;
                    else if (lastPenInRange >= toPen && firstPenInRange <= toPen && lastPenOnPipes < toPen)
                        lastPenOnPipes = toPen;
                }

                extraFeedingAmount = 0; //Reset extra feeding amount for each feeding sequnce
                //Need amount will be alwais be the sum of needed amount for each feeding sequence
                neededAmount += calcNeededAmountForResidueFree(firstPenOnPipes, lastPenOnPipes, intakeType, intakeNumber,
                        maxIntakeAtPen, mixture, intakeInPercentOfDailyQuantity, out extraFeedingAmount, out lastPipeWithFeeding);
                // neededAmount is reset to 0 for each group, so the += above equals that group's
                // single result, and the method returns the sum over all groups.
                // extraFeedingAmount and lastPipeWithFeeding are not used in this variant.
                totalNeededAmount += neededAmount;
            }

            return totalNeededAmount;
        }

        /// <summary>
        /// Calculates total mixtureneed with residue free.
        /// </summary>
        /// <returns></returns>
        [Obsolete("Use method with density calculation")]
        public double Calc3TanksResidueFreeIntakeShoveMixtureAmount(int fromPen, int toPen, INTAKE_MIX intakeType, int intakeNumber, int maxIntakeAtPen, int mixture, double intakeInPercentOfDailyQuantity)
        {
            //Identify pipes at pen
            Hashtable penPipeHT = new Hashtable();
            // Pen-to-pipe lookup and chain grouping match the feeding variant above, including the
            // hard alarm and StopProgramLineException when any pen in the range has no pipe.
            Pipe penPipe = null;
            for (int i = fromPen; i <= toPen; i++)
            {
                Result r = PipeHolder.Instance.locatePipe(i);
                if (r.Succeed)
                {
                    penPipe = (Pipe)r.EntityObject;
                    if (!penPipeHT.ContainsKey(penPipe.Id))
                        penPipeHT.Add(penPipe.Id, penPipe);
                }
                else
                {
                    //Hardalarm pen not connected to any pipe
                    HardAlarm alarm = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.SYSTEM_ALARM, HARD_ALARM_DESCRIPTION.NONE, 0, HARD_ALARM_STATUS.INVALID, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                        1, 0, 0, 0, 0, 0, 0, 0, "", "", "");
                    alarm.Enum1 = HARD_ALARM_DESCRIPTION_ENUM.PENS_NOT_CONNECTED_TO_ANY_PIPE;
                    AlarmController.Instance.systemHardAlarm(alarm);
                    throw new StopProgramLineException("Hardalarm created.");
                }
            }

            //pipeId linked to first pipe in pipe chain. The innerMixHT contains the pipes except the top pipe in the pipe chain (PrevPipeId == 0)
            Hashtable outerMixHT = new Hashtable(); //<int, ArrayList>
            Pipe currentPipe;
            foreach (Pipe aPipeSelected in penPipeHT.Values)
            {
                if (aPipeSelected.LinkedPipe)
                {
                    currentPipe = aPipeSelected;
                    while (currentPipe.PrevPipeId > 0)
                    {
                        if (!((Pipe)PipeHolder.Instance.getPipe(currentPipe.PrevPipeId).EntityObject).LinkedPipe)
                            break;
                        currentPipe = (Pipe)PipeHolder.Instance.getPipe(currentPipe.PrevPipeId).EntityObject;
                    }
                    //Not top pipe in linked pipe chain.
                    if (outerMixHT.ContainsKey(currentPipe.Id))
                    {
                        if (!((ArrayList)outerMixHT[currentPipe.Id]).Contains(aPipeSelected))
                            ((ArrayList)outerMixHT[currentPipe.Id]).Add(aPipeSelected);
                    }
                    else
                    {
                        ArrayList toAL = new ArrayList();
                        toAL.Add(aPipeSelected);
                        outerMixHT.Add(currentPipe.Id, toAL);
                    }
                }
                else
                {
                    //Top pipe in linked pipe chain. First pipe for linked pipes.
                    ArrayList toAL = new ArrayList();
                    toAL.Add(aPipeSelected);
                    outerMixHT.Add(aPipeSelected.Id, toAL);
                }
            }

            double totalNeededAmount = 0;
            double extraFeedingAmount;
            int lastPipeWithFeeding;

            foreach (ArrayList toAL in outerMixHT.Values)
            {
                //Get pens related to pipes.
                int firstPenOnPipes = -1;
                int lastPenOnPipes = -1;
                int firstPenInRange = 0;
                int lastPenInRange = 0;
                foreach (Pipe pipe in toAL)
                {
                    firstPenInRange = PipeHolder.Instance.getFirstPenOnPipe(pipe.Id);
                    lastPenInRange = pipe.LastPenId;
                    if (firstPenOnPipes < 0)
                    {
                        if (firstPenInRange >= fromPen && firstPenInRange <= toPen)
                            firstPenOnPipes = firstPenInRange;
                        else if (firstPenInRange <= fromPen && lastPenInRange >= fromPen)
                            firstPenOnPipes = fromPen;
                    }
                    else
                    {
                        if (firstPenInRange >= fromPen && firstPenInRange <= toPen && firstPenInRange < firstPenOnPipes)
                            firstPenOnPipes = firstPenInRange;
                        else if (firstPenInRange <= fromPen && lastPenInRange >= fromPen && firstPenInRange < firstPenOnPipes)
                            firstPenOnPipes = fromPen;
                    }

                    if (lastPenInRange <= toPen && lastPenInRange > lastPenOnPipes)
                        lastPenOnPipes = lastPenInRange;
                    else if (lastPenInRange >= toPen && firstPenInRange <= toPen && lastPenOnPipes < toPen)
                        lastPenOnPipes = toPen;
                }

                // The returned amount is discarded and only the two out values are used.
                // extraFeedingAmount is the largest surplus of pipe volume over feeding amount
                // among the group's feeding sequences. lastPipeWithFeeding is the lowest pipe id
                // with a positive amount.
                extraFeedingAmount = 0; //Reset extra feeding amount for each feeding sequnce
                //Need amount will be alwais be the sum of needed amount for each feeding sequence
                calcNeededAmountForResidueFree(firstPenOnPipes, lastPenOnPipes, intakeType, intakeNumber,
                        maxIntakeAtPen, mixture, intakeInPercentOfDailyQuantity, out extraFeedingAmount, out lastPipeWithFeeding);

                // The DENSITET setting is read here through DoubleValue and subtracted as a start
                // amount. calcNeededAmountForResidueFree reads the same setting through Value1 and
                // adds it twice.
                double shoveLeveranceStart = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.DENSITET).EntityObject).DoubleValue;

                // 0 means no pipe in the group got a positive amount, so the group adds nothing to
                // the total.
                if (lastPipeWithFeeding == 0)
                    continue; //No feeding in this group
                Pipe lastPipeObj = (Pipe)PipeHolder.Instance.getPipe(lastPipeWithFeeding).EntityObject;
                double totalVol, flowVol;
                // The volume starts with the whole content and the flow volume of the feeding
                // pipe. The loop then walks back along PrevPipeId to the chain start. Each
                // predecessor adds its FlowVolume, and a linked predecessor also adds its
                // PipeVolume. Each linked pipe left on the way back, other than the start pipe,
                // adds its RecirculationVolume. Unlike the grouping walk, this one does not stop
                // at non-linked pipes.
                totalVol = lastPipeObj.PipeVolume;
                flowVol = lastPipeObj.FlowVolume;

                currentPipe = lastPipeObj;
                while (currentPipe.PrevPipeId > 0)
                {
                    if (currentPipe.LinkedPipe && currentPipe.Id != lastPipeObj.Id)
                        flowVol += currentPipe.RecirculationVolume;
                    currentPipe = (Pipe)PipeHolder.Instance.getPipe(currentPipe.PrevPipeId).EntityObject;

                    flowVol += currentPipe.FlowVolume;
                    if (currentPipe.LinkedPipe)
                        flowVol += currentPipe.PipeVolume;
                }

                // Example: the feeding pipe has PipeVolume 100 and FlowVolume 10, and its linked
                // predecessor has FlowVolume 5, PipeVolume 80 and PrevPipeId 0. This gives flowVol
                // 95 and totalVol 100; with a start amount of 20 and extraFeedingAmount 30 the
                // group adds 145. The result is not clamped, so it can be negative.
                double thisMixtureAmount = flowVol + totalVol - shoveLeveranceStart - extraFeedingAmount;
                totalNeededAmount += thisMixtureAmount;
            }

            return totalNeededAmount;
        }

        /// <summary>
        /// Calculate needed mixture amount to fill pipes and feeding.
        /// Calculation is performed for each feeding sequence because the amounts for each 
        /// sequence needs to combined in the end.
        /// 
        /// Caculate amount for each pipe that has feeding on it.
        /// Check backwards in pipe chainsequence. If there is feeding before then increase the 
        /// amounthavinf the same pipe added
        /// </summary>
        /// <param name="fromPen">From pen id</param>
        /// <param name="toPen">To pen id</param>
        /// <param name="intakeType">IntakeCategories</param>
        /// <param name="intakeNumber">intakeNumber</param>
        /// <param name="mixture">Mixture identifier</param>
        /// <param name="intakeInPercentOfDailyQuantity">Intage in percent of da</param>
        /// <param name="extraFeedingAmount">Extra feeding used to calc amount but also used when this value have to bre added to next feeding sequence</param>
        /// <param name="lastPipeWithFeeding">Last pipe id to have feeding</param>
        /// <returns>Needed amount in pipes for current feeding sequence</returns>
        [Obsolete("Use method with density calculation")]
        public double calcNeededAmountForResidueFree(int fromPen, int toPen, INTAKE_MIX intakeType, int intakeNumber, int maxIntakeAtPen,
                int mixture, double intakeInPercentOfDailyQuantity, out double extraFeedingAmount, out int lastPipeWithFeeding)
        {
            // Set before any path returns. lastPipeWithFeeding is set to 0 further down, before it
            // is first read.
            extraFeedingAmount = 0;

            //Get pipes for pens
            Hashtable toHT = new Hashtable();
            Pipe penPipe = null;
            for (int i = fromPen; i <= toPen; i++)
            {
                // The Result is cast without checking Succeed, so every pen in fromPen..toPen is
                // expected to resolve to a pipe. The loop builds a map from pipe id to the pens on
                // that pipe, in ascending pen order.
                penPipe = (Pipe)PipeHolder.Instance.locatePipe(i).EntityObject;
                if (toHT.ContainsKey(penPipe.Id))
                    ((ArrayList)toHT[penPipe.Id]).Add(i);
                else
                {
                    toHT.Add(penPipe.Id, new ArrayList());
                    ((ArrayList)toHT[penPipe.Id]).Add(i);
                } 
            }

            Hashtable idHT = new Hashtable();
            ArrayList pensForOneFeeding = null;
            double mixAmount = 0;
            lastPipeWithFeeding = 0;

            //Calc amount for pipes needing amount == Feeding
            foreach (int pipeId in toHT.Keys)
            {
                pensForOneFeeding = (ArrayList)toHT[pipeId];
                // 0 marks "not set" in this min/max scan, so pen ids are taken to be above 0. For
                // pens 7, 8 and 9 on one pipe, the amount is calculated for 7..9.
                int minPenFromTo = 0;
                int maxPenFromTo = 0;
                foreach (int pen in pensForOneFeeding)
                {
                    if (minPenFromTo == 0 || minPenFromTo > pen)
                        minPenFromTo = pen;
                    if (maxPenFromTo == 0 || maxPenFromTo < pen)
                        maxPenFromTo = pen;
                }

                // The amount for each pipe depends on the intake type. A single mix type uses
                // calcMixtureQuantity. A multiple mix type uses MPCalcTotalPenAmountInKg and
                // ignores its out values. The powder tank type needs no liquid, so it gets 0.
                switch (intakeType)
                {
                    case INTAKE_MIX.SINGLE_MIX_TYPE:
                        mixAmount = Instance.calcMixtureQuantity(minPenFromTo, maxPenFromTo, intakeNumber,
                            maxIntakeAtPen, mixture, intakeInPercentOfDailyQuantity,true);
                        break;
                    case INTAKE_MIX.MULTIPLE_MIX_TYPE:
                        //Dummy variables used in method
                        Mixes mixes = null;
                        int numberOfFeedings;
                        int minPen = 0;
                        int maxPen;
                        int suggestedNextIntakeCount;

                        mixAmount = Instance.MPCalcTotalPenAmountInKg(minPenFromTo, maxPenFromTo, maxIntakeAtPen, intakeInPercentOfDailyQuantity, out mixes,
                            out numberOfFeedings, out minPen, out maxPen, out suggestedNextIntakeCount, false);
                        break;
                    case INTAKE_MIX.POWDER_TANK_TYPE:
                        mixAmount = 0.0; //No need for powder feeding
                        break;
                }
                // idHT keeps every pipe of the range with its amount, zero amounts included. Add
                // cannot collide because the toHT keys are unique.
                idHT.Add(pipeId, mixAmount);
                // Despite its name, lastPipeWithFeeding ends as the lowest pipe id with a positive
                // amount, or 0 when no pipe has one. The shove variant starts its backward volume
                // walk from that pipe.
                if (mixAmount > 0)
                {
                    //Check for last pipe with feeding
                    if (lastPipeWithFeeding == 0 || pipeId < lastPipeWithFeeding)
                        lastPipeWithFeeding = pipeId;
                }
            }

            //Caclulate needed amount to fill pipes for feeding
            Stack fsStack = new Stack();
            // Feeding sequences are built in descending pipe id order: getHighestPipeId returns
            // the highest remaining id below the one handled last. Pipes without feeding are
            // dropped. A feeding pipe starts a sequence that takes in the following linked pipes
            // via NextPipeId, as long as each has a positive amount, summing their pipe volumes
            // and feeding amounts.
            int orderCounter = 1;
            ArrayList idAL = new ArrayList();
            foreach (int id in toHT.Keys) { idAL.Add(id); }

            int pipeId1 = 0;
            int prevPipeId1 = 0;
            Pipe currentPipe = null;
            double currentPipeVol;
            double currentAmount;
            while (idAL.Count > 0)
            {
                // When no remaining id lies below prevPipeId1, the call returns 0. With no pipe id
                // 0 in idHT, the skip branch then sets prevPipeId1 to 0, so the next pass starts
                // again from the highest remaining id and the loop still drains idAL.
                pipeId1 = getHighestPipeId(idAL, prevPipeId1);

                if (!idHT.ContainsKey(pipeId1) || (double)idHT[pipeId1] <= 0)
                {
                    prevPipeId1 = pipeId1;
                    idAL.Remove(pipeId1);
                    continue; //No feeding on this pipe. Skip it
                }

                int firstId = pipeId1;
                prevPipeId1 = pipeId1;
                currentPipe = (Pipe)PipeHolder.Instance.getPipe(pipeId1).EntityObject;
                currentPipeVol = currentPipe.PipeVolume;
                currentAmount = (double)idHT[currentPipe.Id];
                idAL.Remove(pipeId1);

                //Add amount from other pipes ex feeding.

                while (currentPipe.LinkedPipe && idHT.ContainsKey(currentPipe.NextPipeId) && (double)idHT[currentPipe.NextPipeId] > 0)
                {
                    currentPipe = (Pipe)PipeHolder.Instance.getPipe(currentPipe.NextPipeId).EntityObject;
                    currentPipeVol += currentPipe.PipeVolume;
                    currentAmount += (double)idHT[currentPipe.Id];
                    // prevPipeId1 follows the chain, so the next search starts below the last pipe
                    // taken in. Those ids leave idAL, so they never start a sequence of their own.
                    prevPipeId1 = currentPipe.Id;
                    idAL.Remove(currentPipe.Id);
                }

                // FeedingSequence gets the order number, the first and last pipe id, the summed
                // pipe volume and the summed feeding amount. Because they are pushed onto a stack,
                // the sequence built last, the one with the lowest starting id, is popped first
                // below.
                fsStack.Push(new FeedingSequence(orderCounter, firstId, prevPipeId1, currentPipeVol, currentAmount));
                orderCounter++;
            }

            double needAmount = 0;
            double totalAmount = 0;
            FeedingSequence fs = null;
            bool firstFeedingSequence = true;
            // Sums all feeding amounts. extraFeedingAmount keeps the largest positive surplus of
            // pipe volume over feeding amount among all sequences, or 0 if no sequence has one.
            // Because it starts at 0, the first-popped branch and the replace branch together
            // yield that maximum. Liters and kilograms are compared directly.
            while (fsStack.Count > 0)
            {
                fs = (FeedingSequence)fsStack.Pop();
                totalAmount += fs.TotalFeedingAmountInKg;
                if (firstFeedingSequence)
                {
                    if (fs.TotalPipeVolInLiters > fs.TotalFeedingAmountInKg)
                        extraFeedingAmount += fs.TotalPipeVolInLiters - fs.TotalFeedingAmountInKg;
                    firstFeedingSequence = false;
                }
                else
                {
                    if (fs.TotalPipeVolInLiters > fs.TotalFeedingAmountInKg && fs.TotalPipeVolInLiters - fs.TotalFeedingAmountInKg > extraFeedingAmount)
                        //Replace extra amount if amount is greater than current extra amount
                        extraFeedingAmount = fs.TotalPipeVolInLiters - fs.TotalFeedingAmountInKg;
                }
            }

            // When no pipe has feeding, the result stays 0 and the setting is not read.
            if (totalAmount > 0)
            {
                SystemSettings systemSetting = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.DENSITET).EntityObject;
                int densitet = systemSetting.Value1;
                    
                // Example: one sequence with volume 120 and amount 100 and another with volume 50
                // and amount 80 give totalAmount 180 and extraFeedingAmount 20. With densitet 15
                // the need is 2 × 15 + 180 + 20 = 230.
                needAmount = 2 * densitet + totalAmount + extraFeedingAmount;
            }
            return needAmount;
        }

        /// <summary>
        /// Returns the smallest id in intAL greater than offset, or -1 if there is none. Ids 3 and
        /// 7 give 7 with offset 5 and -1 with offset 7.
        /// </summary>
        private int getLowestId(ArrayList intAL, int offset)
        {
            int index = -1;
            foreach (int id in intAL)
            {
                if (index == -1 || index > id)
                {
                    if (id > offset)
                        index = id;
                }
            }
            return index;
        }

        /// <summary>
        /// Returns the highest id in idAL strictly below maxId, or the highest id overall when
        /// maxId is 0; 0 means no id qualifies. Ids 4, 9 and 12 give 9 for maxId 10, 12 for maxId 0
        /// and 0 for maxId 4.
        /// </summary>
        private int getHighestPipeId(ArrayList idAL, int maxId)
        {
            int maxValue = 0;
            foreach (int id in idAL)
            {
                if (id < maxId || maxId == 0)
                {
                    if (id > maxValue)
                        maxValue = id;
                }
            }
            return maxValue;
        }
        #endregion //mixture functions

        #region expectedConsumptionOfMix
        /// <summary>
        /// Builds one expected-consumption entry for each mix with a positive MixId. The shared
        /// list's SyncRoot lock is held during the loop, so code that changes the list under the
        /// same lock cannot do so mid-enumeration.
        /// </summary>
        public ExpectedConsumptionOfMixList_Adv getExpectedConsumptionOfMix()
        {
            ExpectedConsumptionOfMixList_Adv resp = new ExpectedConsumptionOfMixList_Adv();
            ExpectedConsumptionOfMix ecm = null;
            MixesList mixList = null;

            mixList = (MixesList)MixesHolder.Instance.getAllMixes().EntityObject;

            lock (mixList.List.SyncRoot)
            {
                foreach (Mixes mix in mixList.List)
                {
                    if (mix.MixId > 0)
                    {
                        ecm = new ExpectedConsumptionOfMix();
                        ecm.Id = mix.MixId;
                        // The int cast truncates DailyUseOfMix toward zero, so 12.9 kg is reported
                        // as 12.
                        ecm.Kg = (int)mix.DailyUseOfMix;
                        ecm.MixId = mix.MixId;
                        ecm.MixName = mix.Name;
                        ecm.StartDate = mix.DatoTid;
                        resp.Add(ecm);
                    }
                }
            }

            return resp;
        }
        #endregion

        #region ExpectedCriticalStockOfMix
        /// <summary>
        /// Estimates, for each mix, when its first silo component runs empty. A component's daily
        /// draw is its share of the mix's summed component amounts times DailyUseOfMix. The
        /// earliest silo run-out among the mix's components sets the date.
        /// </summary>
        public ExpectedCriticalStockOfMixList_Adv getExpectedCriticalStockOfMixOld()
        {
            var resp = new ExpectedCriticalStockOfMixList_Adv();
            ExpectedCriticalStockOfMix ecm = null;
            Component comp = null;
            MixesList mixList = null;
            Silo silo = null;
            double totalDayUseInKg = 0;
            // Taken once, time of day included, so every mix is dated from the same instant.
            DateTime todayDate = DateTime.Now;
            double minDaysLeftInSilo = Double.MaxValue;
            double daysLeftInSilo = 0;

            mixList = (MixesList)MixesHolder.Instance.getAllMixes().EntityObject;

            lock (mixList.List.SyncRoot)
            {
                foreach (Mixes mix in mixList.List)
                {
                    if (mix.MixId > 0)
                    {
                        // Reset for each mix so one mix's minimum and total never carry into the
                        // next.
                        minDaysLeftInSilo = Double.MaxValue;
                        totalDayUseInKg = 0;
                        // The mixes list and each mix's component table are locked while reading,
                        // always in that order.
                        lock (mix.MixesConsistOfHT.SyncRoot)
                        {
                            foreach (MixesConsistOf mc in mix.MixesConsistOfHT.Values)
                            {
                                // Only components with a positive id and a positive amount count,
                                // both in this total and in the loop below, so the shares used
                                // below add up to 1.
                                if (mc.FK_Component_ID > 0 && mc.ComponentAmount > 0)
                                    totalDayUseInKg += mc.ComponentAmount;
                            }

                            foreach (MixesConsistOf mc in mix.MixesConsistOfHT.Values)
                            {
                                if (mc.FK_Component_ID > 0 && mc.ComponentAmount > 0)
                                {
                                    comp = (Component)ComponentHolder.Instance.getComponent(mc.FK_Component_ID).EntityObject;
                                    silo = ((Silo)SiloHolder.Instance.getSilo(comp.FK_Silo_ID).EntityObject);
                                    // Example: components of 60 and 40 give a total of 100. With
                                    // DailyUseOfMix 500 the first draws 300 kg a day, so a silo
                                    // holding 1500 kg lasts 5 days; adding
                                    // UseSinceLastMidnightCalculation 250 / 500 gives 5.5. A
                                    // second component drawing 200 kg a day from 800 kg gives 4.5,
                                    // which becomes the minimum.
                                    daysLeftInSilo = silo.ActualContentKg / ((mc.ComponentAmount * mix.DailyUseOfMix) / totalDayUseInKg); //# days left in silo

                                    //If silo contains less mixture enddate will be closer. 
                                    daysLeftInSilo += mix.UseSinceLastMidnightCalculation / mix.DailyUseOfMix;
                                    minDaysLeftInSilo = daysLeftInSilo < minDaysLeftInSilo ? daysLeftInSilo : minDaysLeftInSilo;
                                }
                            }
                            ecm = new ExpectedCriticalStockOfMix();
                            ecm.Id = mix.MixId;
                            ecm.MixId = mix.MixId;
                            ecm.MixName = mix.Name;
                            // Double.MaxValue means no component qualified, reported as
                            // DateTime.MaxValue. Zero or negative days report the current time.
                            // Any other value adds the fractional days to it.
                            if (minDaysLeftInSilo != Double.MaxValue)
                            {
                                if (minDaysLeftInSilo > 0)
                                    ecm.Date = todayDate.AddDays(minDaysLeftInSilo);
                                else
                                    ecm.Date = todayDate;
                            }
                            else
                                ecm.Date = DateTime.MaxValue;
                            resp.Add(ecm);
                        }
                    }
                }
            }

            return resp;
        }
        #endregion
    }
}
