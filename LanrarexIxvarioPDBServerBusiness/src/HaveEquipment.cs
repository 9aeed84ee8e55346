/*
 * Holds one equipment link row: a record id, three CODE_FIP flags, two logic IO references and a
 * foreign key to an equipment list. Each range or enum rule is checked in both the setter and the
 * getter, so a bad value throws DataValidatingException when it is written or read. The
 * constructors assign through the setters, so construction fails on the same rules. getCode and
 * setCode convert the three flags to and from a short text code such as "F+I", working on the
 * fields directly and so skipping validation. clone copies through the getters into the
 * seven-argument constructor, and serialization in both directions is handed to
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// This class to hold all data for one HaveEquipment entity
    /// </summary>
    [Serializable]
    public class HaveEquipment : ISerializable
    {
        #region Private members

        /// <summary>
        /// DB unique identifier
        /// </summary>
        private int id;
        /// <summary>
        /// Fixed Setpoint
        /// </summary>
        private CODE_FIP flagF;
        /// <summary>
        /// Interlock
        /// </summary>
        private CODE_FIP flagI;
        /// <summary>
        /// PID
        /// </summary>
        private CODE_FIP flagP;
		 /// <summary>
        /// a foreign key to the logic IO table
        /// </summary>
        private int fK_LogicIO_ID;
		/// <summary>
        /// a foreign key to the equipment list table
        /// </summary>
        private int fK_EquipmentList_ID;
        /// <summary>
        /// The LogicIO that verifies the operation of the equipment
        /// </summary>
        private int logicIOFail;

        #endregion

        #region Constructor
        /// <summary>
        /// Integer flag arguments are cast to CODE_FIP without a check, and the FlagF, FlagI and
        /// FlagP setters then reject any number that matches no defined member. LogicIOFail is not
        /// set here, so it stays 0, which its getter accepts.
        /// </summary>
        public HaveEquipment(int dbId, int dbFlagF, int dbFlagI, int dbFlagP, int dbFK_LogicIO_ID, int dbFK_EquipmentList_ID)
        {
            this.Id = dbId;
            this.FlagF = (CODE_FIP)dbFlagF;
            this.FlagI = (CODE_FIP)dbFlagI;
            this.FlagP = (CODE_FIP)dbFlagP;
            this.FK_LogicIO_ID = dbFK_LogicIO_ID;
            this.FK_EquipmentList_ID = dbFK_EquipmentList_ID;
        }

        /// <summary>
        /// Unlike the integer overload, this one also sets LogicIOFail, and it is the overload
        /// clone uses.
        /// </summary>
        public HaveEquipment(int dbId, CODE_FIP dbFlagF, CODE_FIP dbFlagI, CODE_FIP dbFlagP, int dbFK_LogicIO_ID, int dbFK_EquipmentList_ID, int dbLogicIOFail)
        {
            this.Id = dbId;
            this.FlagF = dbFlagF;
            this.FlagI = dbFlagI;
            this.FlagP = dbFlagP;
            this.FK_LogicIO_ID = dbFK_LogicIO_ID;
            this.FK_EquipmentList_ID = dbFK_EquipmentList_ID;
            this.LogicIOFail = dbLogicIOFail;
        }

        /// <summary>
        /// Assigns nothing, so every field stays at its default of 0, and the flag getters throw on
        /// read if 0 is not a defined CODE_FIP value.
        /// </summary>
        public HaveEquipment()
        {
        }

        #endregion

        public int Id
        {
            get
            {
                // Repeats the setter's check on read, so a field that got its value without the
                // setter is still caught. The accepted range is 0 to 5000 inclusive: 5000 passes
                // and 5001 throws.
                if (0 > id || id > 5000)
                {
                    throw new DataValidatingException("\nId property not between 0 and 5.000.", "HaveEquipment_Id");
                }

                return id;
            }
            set
            {
                // The value is rejected before the field is touched, so a failed set leaves the
                // previous id in place.
                if (0 > value || value > 5000)
                {
                    throw new DataValidatingException("\nId set value not between 0 and 5.000. Value was " + value + ".", "HaveEquipment_Id");
                }

                id = value;
            }
        }

        public CODE_FIP FlagF
        {
            get
            {
                // Repeats the setter's check on read, because setCode and the parameterless
                // constructor write flagF without going through the setter.
                if (!Enum.IsDefined(typeof(CODE_FIP), flagF))
                {
                    throw new DataValidatingException("\nFlagF property not a valid enum.", "HaveEquipment_FlagF");
                }

                return flagF;
            }
            set
            {
                // Enum.IsDefined rejects numbers that were cast into CODE_FIP but match no
                // declared member, such as an out-of-range integer passed to the first
                // constructor.
                if (!Enum.IsDefined(typeof(CODE_FIP), value))
                {
                    throw new DataValidatingException("\nFlagF set value not a valid enum. Value was " + value + ".", "HaveEquipment_FlagF");
                }

                flagF = value;
            }
        }

        public CODE_FIP FlagI
        {
            get
            {
                if (!Enum.IsDefined(typeof(CODE_FIP), flagI))
                {
                    throw new DataValidatingException("\nFlagI property not a valid enum.", "HaveEquipment_FlagI");
                }

                return flagI;
            }
            set
            {
                if (!Enum.IsDefined(typeof(CODE_FIP), value))
                {
                    throw new DataValidatingException("\nFlagI set value not a valid enum. Value was " + value + ".", "HaveEquipment_FlagI");
                }

                flagI = value;
            }
        }

        public CODE_FIP FlagP
        {
            get
            {
                if (!Enum.IsDefined(typeof(CODE_FIP), flagP))
                {
                    throw new DataValidatingException("\nFlagP property not a valid enum.", "HaveEquipment_FlagP");
                }

                return flagP;
            }
            set
            {
                if (!Enum.IsDefined(typeof(CODE_FIP), value))
                {
                    throw new DataValidatingException("\nFlagP set value not a valid enum. Value was " + value + ".", "HaveEquipment_FlagP");
                }

                flagP = value;
            }
        }

        public int FK_LogicIO_ID
        {
            get
            {
                // Zero is allowed, and so is any value from 10000 to 50000 inclusive. For example,
                // 0 and 10000 pass, while 9999 and 50001 throw.
                if ((10000 > fK_LogicIO_ID || fK_LogicIO_ID > 50000) && fK_LogicIO_ID != 0)
                {
                    throw new DataValidatingException("\nFK_LogicIO_ID property not 0 or between 10.000 and 50.000.", "HaveEquipment_FK_LogicIO_ID");
                }

                return fK_LogicIO_ID;
            }
            set
            {
                if ((10000 > value || value > 50000) && value != 0)
                {
                    throw new DataValidatingException("\nFK_LogicIO_ID set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "HaveEquipment_FK_LogicIO_ID");
                }

                fK_LogicIO_ID = value;
            }
        }

        public int FK_EquipmentList_ID
        {
            get
            {
                // The range is 0 to 500 inclusive, with 0 inside the range rather than handled as
                // a special case.
                if (0 > fK_EquipmentList_ID || fK_EquipmentList_ID > 500)
                {
                    throw new DataValidatingException("\nFK_EquipmentList_ID property not between 0 and 500.", "HaveEquipment_FK_EquipmentList_ID");
                }

                return fK_EquipmentList_ID;
            }
            set
            {
                if (0 > value || value > 500)
                {
                    throw new DataValidatingException("\nFK_EquipmentList_ID set value not between 0 and 500. Value was " + value + ".", "HaveEquipment_FK_EquipmentList_ID");
                }

                fK_EquipmentList_ID = value;
            }
        }

        public int LogicIOFail
        {
            get
            {
                // Same rule as FK_LogicIO_ID: the value must be 0 or lie between 10000 and 50000
                // inclusive.
                if ((10000 > logicIOFail || logicIOFail > 50000) && logicIOFail != 0)
                {
                    throw new DataValidatingException("\nLogicIOFail property not 0 or between 10.000 and 50.000.", "HaveEquipment_LogicIOFail");
                }

                return logicIOFail;
            }
            set
            {
                if ((10000 > value || value > 50000) && value != 0)
                {
                    throw new DataValidatingException("\nLogicIOFail set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "HaveEquipment_LogicIOFail");
                }

                logicIOFail = value;
            }
        }

        /// <summary>
        /// Reads the three fields directly, so an undefined enum value never throws here, and any
        /// value other than CODE_FIP.ACTIVE counts as off. Active letters always appear in the
        /// order F, I, P joined by "+", giving one of eight codes. With all flags off the result is
        /// the empty string, and any exception in the body returns "fault" instead.
        /// </summary>
        public string getCode()
        {
            string flags = "";
            try
            {
                // Worked case: with flagF ACTIVE, flagI NOT_ACTIVE and flagP ACTIVE, control takes
                // the outer branch here, then the inner else, then the P test, giving "F+P".
                if (this.flagF.Equals(CODE_FIP.ACTIVE))
                {
                    if (this.flagI.Equals(CODE_FIP.ACTIVE))
                    {
                        if (this.flagP.Equals(CODE_FIP.ACTIVE))
                            flags = "F+I+P";
                        else
                            flags = "F+I";
                    }
                    else
                    {
                        if (this.flagP.Equals(CODE_FIP.ACTIVE))
                            flags = "F+P";
                        else
                            flags = "F";
                    }
                }
                else
                {
                    if (this.flagI.Equals(CODE_FIP.ACTIVE))
                    {
                        if (this.flagP.Equals(CODE_FIP.ACTIVE))
                            flags = "I+P";
                        else
                            flags = "I";
                    }
                    else
                    {
                        if (this.flagP.Equals(CODE_FIP.ACTIVE))
                            flags = "P";
                        else
                            flags = "";
                    }
                }
            }
            catch (Exception ex)
            {
                ex = ex;
                return "fault";
            }
            return flags;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. The empty code that getCode gives for all flags
        /// off turns them all off; any other unrecognised string leaves all flags unchanged and
        /// still returns true. A null code throws inside the try, so false is returned. Fields
        /// are written directly, bypassing the setters.
        /// </summary>
        public bool setCode(string code)
        {
            try
            {
                // The tests are separate ifs rather than an else chain, but the eight codes are
                // distinct strings, so at most one branch matches. Each branch sets all three
                // flags, so passing back a code produced by getCode restores every flag as ACTIVE
                // or NOT_ACTIVE. "fault" matches no branch and changes nothing.
                if (code.Equals("F+I+P"))
                {
                    this.flagF = CODE_FIP.ACTIVE;
                    this.flagI = CODE_FIP.ACTIVE;
                    this.flagP = CODE_FIP.ACTIVE;                    
                }
                if (code.Equals("F+I"))
                {
                    this.flagF = CODE_FIP.ACTIVE;
                    this.flagI = CODE_FIP.ACTIVE;
                    this.flagP = CODE_FIP.NOT_ACTIVE;  
                }
                if (code.Equals("F+P"))
                {
                    this.flagF = CODE_FIP.ACTIVE;
                    this.flagI = CODE_FIP.NOT_ACTIVE;
                    this.flagP = CODE_FIP.ACTIVE;                   
                }
                if (code.Equals("F"))
                {
                    this.flagF = CODE_FIP.ACTIVE;
                    this.flagI = CODE_FIP.NOT_ACTIVE;
                    this.flagP = CODE_FIP.NOT_ACTIVE;
                }
                if (code.Equals("I+P"))
                {
                    this.flagF = CODE_FIP.NOT_ACTIVE;
                    this.flagI = CODE_FIP.ACTIVE;
                    this.flagP = CODE_FIP.ACTIVE;
                }
                if (code.Equals("I"))
                {
                    this.flagF = CODE_FIP.NOT_ACTIVE;
                    this.flagI = CODE_FIP.ACTIVE;
                    this.flagP = CODE_FIP.NOT_ACTIVE;
                }
                if (code.Equals("P"))
                {
                    this.flagF = CODE_FIP.NOT_ACTIVE;
                    this.flagI = CODE_FIP.NOT_ACTIVE;
                    this.flagP = CODE_FIP.ACTIVE;
                }
                if (code.Equals(""))
                {
                    this.flagF = CODE_FIP.NOT_ACTIVE;
                    this.flagI = CODE_FIP.NOT_ACTIVE;
                    this.flagP = CODE_FIP.NOT_ACTIVE;
                }


            }
            catch (Exception ex)
            {
                ex = ex;
                return false;
            }
            return true;
        }

        #region Clone Methods
        /// <summary>
        /// Reads every property through its validating getter and writes through the new object's
        /// setters, so an instance holding an out-of-range value throws DataValidatingException
        /// instead of producing a copy.
        /// </summary>
        public HaveEquipment clone()
        {
            return new HaveEquipment(this.Id, this.FlagF, this.FlagI, this.FlagP,
                                                  this.FK_LogicIO_ID, this.FK_EquipmentList_ID, this.LogicIOFail);
        }

        #endregion

        #region ISerializable Members
        /// <summary>
        /// Convert serializationInfo to HaveEquipment
        /// </summary>
        /// <param name="info">serializationInfo</param>
        /// <param name="context"></param>
        public HaveEquipment(SerializationInfo info, StreamingContext context)
        {
	        // Field population is left entirely to SerializationHelper.deserializeObject, and no
	        // defaults are applied in this constructor.
	        SerializationHelper.deserializeObject(info,this);
        }
        /// <summary>
        /// Convert HaveEquipment to serializationInfo
        /// </summary>
        /// <param name="info">serializationInfo</param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
	        // SerializationHelper.serializeObject writes this object's state into info.
	        SerializationHelper.serializeObject(info,this);
        }
        #endregion
    }
}
