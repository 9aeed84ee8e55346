/*
 * Models one physical input or output channel: its database and channel ids, owning IO module,
 * exit type, input modes, raw state, allocation markers, and two hashtables of the logic IOs and
 * heavy-thread records that use it. Most numeric and enum properties validate in both setter and
 * getter and throw DataValidatingException. PhysicState gives the state as callers see it, flipped
 * for inverted digital inputs, while RealPhysicState gives the stored value. The Counter setter
 * feeds two accumulating totals under a lock on the instance, and two methods read and zero those
 * totals under the same lock. clone deep-copies both hashtables through each entry's own clone.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// This class to hold all data for one PhysicIO entity
    /// </summary>
    [Serializable]
    public class PhysicIO : ISerializable
    {
        #region Private members
        /// <summary>
        /// DB unique identifier
        /// </summary>
        private int tid;
        /// <summary>
        /// PhysicIO unique identifier
        /// </summary>
        private int physicId;
        /// <summary>
        /// Type of I/O type
        /// </summary>
        private PHYSICIO_EXIT_TYPE exitType;
        /// <summary>
        /// IO moduleID of this physicIO, the IOModuleID should be in the range from 0 to 99 or from 1000 to 1099
        /// </summary>
        private int fK_IOModule_ID;
        /// <summary>
        /// State of physic IO
        /// </summary>
        private int physicState;
        /// <summary>
        /// When the physic IO is allocated by some logic IO, set to true
        /// </summary>
        private bool isAllocated; 
        /// <summary>
        /// The valid range runs from -1 to 199, and -1 is what remains whenever a constructor does
        /// not pass this argument, as the parameterless and seven-argument ones do not.
        /// </summary>
        private int isAllocatedByPc = -1;  
        /// <summary>
        /// Whether this IO is allocated by heavy thread 
        /// </summary>
        private bool isHeavyThreaded;
        /// <summary>
        /// HashTable to store the heavy threads that use this IO
        /// </summary>
        private Hashtable heavyThreadedHT;
        /// <summary>
        /// HashTable to store all logic IO that uses this IO
        /// </summary>
        private Hashtable logicIoHT;
        /// <summary>
        /// Whether the IO is inverted
        /// </summary>
        private bool isInverted;
        /// <summary>
        /// enum for analog in connection type 
        /// </summary>
        private ANALOGINMODE analogInMode;
        /// <summary>
        /// enum for digital in connection type 
        /// </summary>
        private DIGITALINMODE digitalInMode;
        //counter the number of times this input has changed since the last read.
        private int counter;
        //counter the number of times this input has changed since the last reset
        private int runningCounter;
        /// <summary>
        /// This second running total is fed by the Counter setter and drained only by
        /// getSecondaryCounterValueAndResetValve, independently of runningCounter.
        /// </summary>
        private int runningCounter2;

        #endregion

        #region Default Constructor
        public PhysicIO() 
        {
            // Both tables are created here so that callers and clone can enumerate and add to them
            // without a null check; the other two non-serialization constructors do the same.
            HeavyThreadedHT = new Hashtable();          
            LogicIoHT = new Hashtable();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Every value except isInverted passes through a validating setter where one exists.
        /// dbPhysicState is stored as given, without inversion, which is why clone passes
        /// RealPhysicState.
        /// </summary>
        public PhysicIO(int dbTid, int dbPhysicId, PHYSICIO_EXIT_TYPE dbExitType, int dbFK_IOModule_ID, int dbPhysicState,bool dbIsAllocated,int dbIsAllocatedByPc, bool dbIsHeavyThreaded,bool isInverted,ANALOGINMODE analogInMode,DIGITALINMODE digitalInMode)
        {
            this.Tid = dbTid;
            this.PhysicId=dbPhysicId;
            this.ExitType=dbExitType;
            this.FK_IOModule_ID=dbFK_IOModule_ID;
            this.PhysicState=dbPhysicState;
            this.IsAllocated=dbIsAllocated;
            this.IsAllocatedByPc=dbIsAllocatedByPc;
            this.IsHeavyThreaded=dbIsHeavyThreaded;
            this.isInverted=isInverted;
            this.AnalogInMode=analogInMode;
            this.DigitalInMode=digitalInMode;
            this.HeavyThreadedHT=new Hashtable();
            this.LogicIoHT=new Hashtable();
        }

        /// <summary>
        /// Sets no state or allocation values, so physicState is 0, IsAllocated and IsHeavyThreaded
        /// are false, and IsAllocatedByPc keeps its initial -1.
        /// </summary>
        public PhysicIO(int dbTid, int dbPhysicId, int dbExitType, int dbFK_IOModule_ID,bool isInverted,ANALOGINMODE analogInMode,DIGITALINMODE digitalInMode)
        {
            this.Tid = dbTid;
            this.PhysicId=dbPhysicId;
            this.ExitType=(PHYSICIO_EXIT_TYPE)dbExitType;
            this.FK_IOModule_ID=dbFK_IOModule_ID;
            this.AnalogInMode=analogInMode;
            this.DigitalInMode=digitalInMode;
            this.HeavyThreadedHT=new Hashtable();
            this.LogicIoHT=new Hashtable();
            this.isInverted=isInverted;
        }



        public int Tid
        {
            get
            {
                // Only negative values are rejected; there is no upper bound.
                if (0 > tid)
                {
                    throw new DataValidatingException("\nTid property less than 0.", "PhysicIO_Tid");
                }

                return tid;
            }
            set
            {
                if (0 > value)
                {
                    throw new DataValidatingException("\nTid set value less than 0. Value was " + value + ".", "PhysicIO_Tid");
                }

                tid = value;
            }
        }

        public ANALOGINMODE AnalogInMode
        {
            get
            {
                if (!Enum.IsDefined(typeof(ANALOGINMODE), this.analogInMode))
                {
                    throw new DataValidatingException("\nAnalogInMode not a valid enum.", "AnalogInMode");
                }

                return analogInMode;
            }
            set
            {
                if (!Enum.IsDefined(typeof(ANALOGINMODE), value))
                {
                    throw new DataValidatingException("\nAnalogInMode not a valid enum. Value was " + value + ".", "AnalogInMode");
                }

                analogInMode = value;
            }
        }

        public DIGITALINMODE DigitalInMode
        {
            get
            {
                if (!Enum.IsDefined(typeof(DIGITALINMODE), this.digitalInMode))
                {
                    throw new DataValidatingException("\nDigitalInMode not a valid enum.", "DigitalInMode");
                }

                return digitalInMode;
            }
            set
            {
                if (!Enum.IsDefined(typeof(DIGITALINMODE), value))
                {
                    throw new DataValidatingException("\nDigitalInMode not a valid enum. Value was " + value + ".", "DigitalInMode");
                }

                digitalInMode = value;
            }
        }

        public int PhysicId
        {
            get
            {
                // Two bands are allowed, 0 to 40 and 10000 to 50000, both inclusive. For example,
                // 40 and 10000 pass, while 41, 9999 and 50001 throw.
                if ((0 > physicId) || (physicId > 50000) || ((physicId > 40) && (10000 > physicId)))
                {
                    throw new DataValidatingException("\nPhysicId property not between 0 and 40 or between 10000 and 50000.", "PhysicIO_PhysicId");
                }

                return physicId;
            }
            set
            {
                if ((0 > value) || (value > 50000) || ((value > 40) && (10000 > value)))
                {
                    throw new DataValidatingException("\nPhysicId set value not between 0 and 40 or between 10000 and 50000. Value was " + value + ".", "PhysicIO_PhysicId");
                }

                physicId = value;
            }
        }

        public PHYSICIO_EXIT_TYPE ExitType
        {
            get
            {
                if (!Enum.IsDefined(typeof(PHYSICIO_EXIT_TYPE), exitType))
                {
                    throw new DataValidatingException("\nExitType property not a valid enum.", "PhysicIO_ExitType");
                }

                return exitType;
            }
            set
            {
                if (!Enum.IsDefined(typeof(PHYSICIO_EXIT_TYPE), value))
                {
                    throw new DataValidatingException("\nExitType set value not a valid enum. Value was " + value + ".", "PhysicIO_ExitType");
                }

                exitType = value;
            }
        }

        public int FK_IOModule_ID
        {
            get
            {
                // Two bands are allowed, 0 to 99 and 1000 to 1099, both inclusive; anything from
                // 100 through 999 throws.
                if ((0 > fK_IOModule_ID) || (fK_IOModule_ID > 1099) || ((fK_IOModule_ID > 99) && (1000 > fK_IOModule_ID)))
                {
                    throw new DataValidatingException("\nFK_IOModule_ID property not between 0 and 99 or between 1000 and 1099.", "PhysicIO_FK_IOModule_ID");
                }

                return fK_IOModule_ID;
            }
            set
            {
                if ((0 > value) || (value > 1099) || ((value > 99) && (1000 > value)))
                {
                    throw new DataValidatingException("\nFK_IOModule_ID set value not between 0 and 99 or between 1000 and 1099. Value was " + value + ".", "PhysicIO_FK_IOModule_ID");
                }

                fK_IOModule_ID = value;
            }
        }

        /// <summary>
        /// return the state of physic IO
        /// </summary>
        public int PhysicState
        {
            get
            {
                // ExitType is read through its validating getter, so an undefined exit type throws
                // here. For an inverted digital input the stored value is XORed with 1, so raw 1
                // reads as 0 and raw 0 as 1. A raw value of 2 would read as 3.
                if (PHYSICIO_EXIT_TYPE.DIGITAL_IN==this.ExitType && isInverted)
                {
                    //physicstate is 0 or 1,xor 1,turn off inverted physic IO
                    return this.physicState ^ 1;
                }
                else
                {
                    return this.physicState;
                }
            }
            set
            {
                // Stores the raw value with no inversion and no range check; inversion is applied
                // only on read.
                this.physicState = value;
            }
        }

        /// <summary>
        /// return the real state of the physic IO
        /// </summary>
        public int RealPhysicState
        {
            get
            {
                // Bypasses both inversion and validation, so it is the value to carry over when
                // the stored state must be preserved, as clone does.
                return this.physicState;
            }
        }


        public bool IsAllocated
        {
            get
            {
                return isAllocated;
            }
            set
            {
                isAllocated = value;
            }
        }

        public int IsAllocatedByPc
        {
            get
            {
                if ((-1 > isAllocatedByPc) || (isAllocatedByPc > 199))
                {
                    throw new DataValidatingException("\nIsAllocatedByPc property not between -1 and 199.", "PhysicIO_IsAllocatedByPc");
                }

                return isAllocatedByPc;
            }
            set
            {
                if ((-1 > value) || (value > 199))
                {
                    throw new DataValidatingException("\nIsAllocatedByPc set value not between -1 and 199. Value was " + value + ".", "PhysicIO_IsAllocatedByPc");
                }

                isAllocatedByPc = value;
            }
        }

        public int Counter
        {
            get
            {
                // Accepts 0 to 65536 inclusive, so 65536 itself passes. The getter does not take
                // the lock.
                if ((0 > counter) || (counter > 65536))
                {
                    throw new DataValidatingException("\nCounter property not between 0 and 65536.", "PhysicIO_Counter");
                }
                return counter;
            }
            set
            {
                // This is the same lock the two reset methods take, so an added value cannot fall
                // between a total being read and that total being set to 0.
                lock (this)
                {
                    if ((0 > value) || (value > 65536))
                    {
                        throw new DataValidatingException("\nCounter set value not between 0 and 65536. Value was " + value + ".", "PhysicIO_Counter");
                    }
                    counter = value;

                    // Each write adds the new value to both totals rather than replacing them.
                    // Starting from zero, writing 3 and then 5 leaves counter at 5, and
                    // RunningCounter and runningCounter2 each at 8.
                    RunningCounter += value;

                    if ((runningCounter2 + value) > int.MaxValue)
                    {
                        runningCounter2 = 0;
                    }

                    runningCounter2 += value;
                    // Console output is written only for a positive value; setting 0 adds nothing
                    // and prints nothing.
                    if (value > 0)
                    {
                        Console.WriteLine("counter :" + counter);
                        Console.WriteLine("RunningCounter :" + RunningCounter);
                        Console.WriteLine("runningCounter2 :" + runningCounter2);
                    }
                }
            }
        }

        public int RunningCounter
        {
            get { return runningCounter; }
            // This setter has no lock and no range check; the Counter setter and
            // getCounterAndResetValve call it while holding the instance lock.
            set { runningCounter = value; }
        }

        /// <summary>
        /// Returns the total accumulated since the last call and zeroes it, without touching
        /// runningCounter2. Continuing the example above, this returns 8 and leaves RunningCounter
        /// at 0, while runningCounter2 stays at 8 until getSecondaryCounterValueAndResetValve
        /// drains it.
        /// </summary>
        public int getCounterAndResetValve()
        {
            int counterValue = 0;
            lock (this)
            {
                counterValue = RunningCounter;
                RunningCounter = 0;
            }
            return counterValue;
        }

        /// <summary>
        /// Applies the same read-and-zero pattern to the second total, under the same lock.
        /// </summary>
        public int getSecondaryCounterValueAndResetValve()
        {
            int counterValue = 0;
            lock (this)
            {
                counterValue = runningCounter2;
                runningCounter2 = 0;
            }
            return counterValue;
        }

        public bool IsHeavyThreaded
        {
            get
            {
                return isHeavyThreaded;
            }
            set
            {
                isHeavyThreaded = value;
            }
        }

        /// <summary>
        /// Hands out the table itself, so callers that add or remove entries change this object's
        /// set of logic IOs directly.
        /// </summary>
        public Hashtable LogicIoHT
        {
            get
            {
                return logicIoHT;
            }
            set
            {
                logicIoHT = value;
            }
        }

        public Hashtable HeavyThreadedHT
        {
            get
            {
                return this.heavyThreadedHT;
            }
            set
            {
                this.heavyThreadedHT = value;
            }
        }

        public bool IsInverted
        {
            get
            {
                return isInverted;
            }
            set
            {
                isInverted = value;
            }
        }

        #endregion

        #region Clone Methods
        public PhysicIO clone()
        {
            // The constructor stores the state raw, so it is given RealPhysicState rather than
            // PhysicState; the inverted reading would flip an inverted digital input in the copy.
            PhysicIO pho = new PhysicIO(this.Tid, this.PhysicId, this.ExitType, this.FK_IOModule_ID, this.RealPhysicState, this.IsAllocated,
                                        this.IsAllocatedByPc, this.IsHeavyThreaded,this.IsInverted,this.AnalogInMode,this.DigitalInMode);
            // If any entry fails to cast or clone, or its key is already present, the exception is
            // caught and the copy is returned holding only the entries added before that point.
            try
            {
                // Each LogicIO is cloned and stored under the clone's LogicId, not under the
                // original key.
                IDictionaryEnumerator lenumerator= LogicIoHT.GetEnumerator();
                while (lenumerator.MoveNext())
                {
                    LogicIO lio = (LogicIO)lenumerator.Value;
                    LogicIO plio = lio.clone();
                    pho.LogicIoHT.Add(plio.LogicId,plio);
                }

                IDictionaryEnumerator htenumerator = HeavyThreadedHT.GetEnumerator();
                while (htenumerator.MoveNext())
                {
                    // Heavy-thread entries are cast to the IsHeavyThreaded type, cloned, and
                    // stored under the clone's Id.
                    IsHeavyThreaded ht = (IsHeavyThreaded)htenumerator.Value;
                    IsHeavyThreaded pht = ht.clone();
                    pho.HeavyThreadedHT.Add(pht.Id, pht);
                }
            }
            catch (Exception e)
            {
                e = e;
            }
            return pho;
        }

        #endregion

        #region ISerializable Members
        /// <summary>
        /// Convert serializationInfo to PhysicIO
        /// </summary>
        /// <param name="info">serializationInfo</param>
        /// <param name="context"></param>
        public PhysicIO(SerializationInfo info, StreamingContext context)
        {
	        // Unlike the other constructors, this one does not create LogicIoHT or HeavyThreadedHT
	        // itself; everything is left to SerializationHelper.deserializeObject.
	        SerializationHelper.deserializeObject(info,this);
        }

        /// <summary>
        /// Convert PhysicIO to serializationInfo
        /// </summary>
        /// <param name="info">serializationInfo</param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
	        SerializationHelper.serializeObject(info,this);
        }

        #endregion
    }
}
