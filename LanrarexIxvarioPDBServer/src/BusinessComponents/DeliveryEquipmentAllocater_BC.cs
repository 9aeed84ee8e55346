/*
 * Tracks which allocater holds each delivery output, in a table keyed by digital-out logical id
 * that the singleton builds on first access. The constructor reads augers 1 to 99 and outlets 1 to
 * 99 from their holders; each auger entry records the logical id of the auger it depends on, and
 * outlets record none. Callers allocate a list of ids in one step, release one id or everything an
 * allocater holds, and can overwrite auger dependences, all under the table's SyncRoot lock.
 * Allocating an auger also claims its dependence entry.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
	public class DeliveryEquipmentAllocater_BC
	{
        private DeliveryEquipmentAllocater_BC()
        {
            BusinessEntities.Pipe subjAuger = null;
            BusinessEntities.Pipe auger = null;
            int[] allocationItem;
            // The dependence is stored as the other auger's logical id, not its auger id, so it
            // can be looked up in the same table later.
            for (int augerId = 1; augerId <= 99; augerId++)
            {
                subjAuger = (BusinessEntities.Pipe)BusinessEntities.PipeHolder.Instance.getAuger(augerId).EntityObject;
                allocationItem = new int[3];
                allocationItem[0] = subjAuger.Auger_ActivateAugerDigitalOutLogicId;
                if (subjAuger.Auger_AllocationDependence == 0)
                {
                    allocationItem[1] = 0;
                }
                else
                {
                    auger = (BusinessEntities.Pipe)BusinessEntities.PipeHolder.Instance.getAuger(subjAuger.Auger_AllocationDependence).EntityObject;
                    allocationItem[1] = auger.Auger_ActivateAugerDigitalOutLogicId;
                }
                allocationItem[2] = 0;
                // Hashtable.Add throws on a duplicate key, so the logical ids of all augers and
                // outlets must differ. The table is already created here because field
                // initializers run before the constructor body.
                m_allocationTableHT.Add(allocationItem[0], allocationItem);
            }

            BusinessEntities.MP_Outlet outlet = null;
            for (int outletId = 1; outletId <= 99; outletId++)
            {
                outlet = (BusinessEntities.MP_Outlet)BusinessEntities.MP_OutletHolder.Instance.getOutlet(outletId).EntityObject;
                allocationItem = new int[3];
                allocationItem[0] = outlet.OutletDigitalOutLogicId;
                allocationItem[1] = 0;
                allocationItem[2] = 0;
                m_allocationTableHT.Add(allocationItem[0], allocationItem);
            }

        }
        private static DeliveryEquipmentAllocater_BC instance = null;
        private static Object singletonLock = new Object();
        public static DeliveryEquipmentAllocater_BC Instance
        {
            get
            {
                // The lock ensures concurrent first callers build only one instance and its table.
                lock (singletonLock)
                {
                    if (instance == null)
                    {
                        instance = new DeliveryEquipmentAllocater_BC();
                    }
                    return instance;
                }
            }
        }

		//key = logicalId of the Delivery Equipment, value = { logicalid, dependence_logicalid , allocaterid}
		//allocaterId = 0 if currently not allocated 
		private Hashtable m_allocationTableHT = new Hashtable();
        
        //return true if allocationTable updated with augerDependents
        public bool augerDependenceUpdated(int allocaterId, Hashtable intArrayHT)
        {
            // Each value in intArrayHT is read as {logicalId, dependence logicalId}. The first
            // unknown id returns false, but entries updated before it keep their new dependence.
            lock (m_allocationTableHT.SyncRoot)
            {
                int[] arrayInt = null;
                foreach (int[] augerArray in intArrayHT.Values)
                {
                    arrayInt = (int[])(m_allocationTableHT[augerArray[0]]);
                    if (arrayInt != null)
                    {
                        arrayInt[1] = augerArray[1];
                        arrayInt = null;
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
        }

		/// <summary>
		/// Works in two passes: the first only checks and logs, and the second writes the holder,
		/// so a refused request changes nothing. Ids missing from the table are logged and skipped
		/// rather than refused.
		/// </summary>
		public bool allocateDeliveryEquipment(int allocaterId, ArrayList allocateEquipmentLogicalIdAL)
		{
			lock ( m_allocationTableHT.SyncRoot )
			{
				int[] arrayInt;
                int[] arrayDependInt;
				bool notAvailable = false;
				foreach( int logicalId in allocateEquipmentLogicalIdAL )
				{
					arrayInt = (int[]) m_allocationTableHT[logicalId];
					if( arrayInt == null )
					{
						LogToFile.Instance.logALineToFile("logicalId : " + logicalId + " not found in allocationHT" , true ) ;
					}
                    else
                    {
                        // An entry is free if its holder is 0 or is the requester itself, so
                        // repeating a request for equipment already held succeeds.
                        if (arrayInt[2] == 0 || arrayInt[2] == allocaterId)
                        {
                           if (arrayInt[1] > 0)//has dependence
                           {
                               // Example: auger entry 105 depends on 103, and allocater 7 asks for
                               // 105. If 103 is held by 9, the request is refused. If 103 is free
                               // or held by 7, both 105 and 103 get holder 7.
                               arrayDependInt = (int[])m_allocationTableHT[arrayInt[1]];
                               // Any other nonzero holder of the dependence blocks; this same
                               // allocater does not.
                               if (arrayDependInt[2] > 0 && arrayDependInt[2] != allocaterId) //dependence being used
                               {
                                   notAvailable = true;
                                   LogToFile.Instance.logALineToFile("Logical Id: " + logicalId + " already allocated", true);
                               }
                           }
                        }
                        else 
                        { 
                            notAvailable = true;
                            LogToFile.Instance.logALineToFile("Logical Id: " + logicalId + " already allocated", true); 
                        }
                        // One refusal is enough, so the remaining ids are not checked.
                        if (notAvailable) //don't go any further
                            break;
                    }
				}
				if( !notAvailable )
				{
					foreach( int logicalId in allocateEquipmentLogicalIdAL )
					{
                        // Unknown ids were only logged in the first pass and are skipped again
                        // here.
                        arrayInt = (int[])m_allocationTableHT[logicalId];
                        if (arrayInt == null)
                            continue;
                        arrayInt[2] = allocaterId;
                        if (arrayInt[1] > 0)//has dependence
                        {
                            arrayDependInt = (int[])m_allocationTableHT[arrayInt[1]];
                            arrayDependInt[2] = allocaterId;
                        }
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only the current holder can release an entry. Its dependence is freed only if the same
		/// allocater holds it, so a dependence claimed by another allocater stays allocated.
		/// </summary>
		public bool deallocateDeliveryEquipment( int deallocaterId, int logicalId )
		{
			lock ( m_allocationTableHT.SyncRoot )
			{
				Console.WriteLine("Deallocating : logicalId = : " + logicalId);
				int[] arrayInt = (int[]) m_allocationTableHT[logicalId];
				if( arrayInt != null && arrayInt[2] == deallocaterId )
				{
					arrayInt[2] = 0;
                    if (arrayInt[1] > 0)  //dependence
                    {
                        int[] arrayDependInt = (int[])m_allocationTableHT[arrayInt[1]];
                        if (arrayDependInt[2] == deallocaterId)
                        {
                            arrayDependInt[2] = 0;
                        }
                    }
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Every entry is compared on its own, so dependences this allocater claimed are released
		/// along with the entries that claimed them.
		/// </summary>
		public void deallocateAllDeliveryEquipment( int deallocaterId )
		{
			lock ( m_allocationTableHT.SyncRoot )
			{
				foreach( int[] arrayInt in m_allocationTableHT.Values )
				{
					if( arrayInt[2] == deallocaterId )
					{
						arrayInt[2] = 0;
					}
				}
			}
		}

		public void showAllocatedEquipment()
		{
			lock ( m_allocationTableHT.SyncRoot )
			{
				LogToFile.Instance.logALineToFile("*** Allocation list ***" , true );
				foreach( int[] arrayInt in m_allocationTableHT.Values )
				{
					// A holder of 0 means free, so only allocated entries are logged.
					if( arrayInt[2] > 0 )
					{
						LogToFile.Instance.logALineToFile("LogicalId : " + arrayInt[0] + " Allocater : " + arrayInt[2] , true );
					}
				}
			}
		}
	}
}
