/*
 * Holds one component's settings as a record that checks its values and supports data binding. An
 * instance can be built from typed values, from raw database columns, empty, or by
 * deserialization. Nearly every setter range-checks its value and throws DataValidatingException
 * on a bad one, and most getters repeat the check on the stored field, so an out-of-range value is
 * caught on write and again on read. While the m_list field is set, each notifying setter reports
 * an ItemChanged event at the object's index through InvokeListChanged. clone rebuilds a copy
 * through the full constructor, and serialization is handed to SerializationHelper.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Component data
    /// </summary>
    [Serializable]
    public class Component : ISerializable
    {

        #region Constructors

        /// <summary>
        /// Full constructor: assigns every value through its property setter, so each argument
        /// passes the same range check as a later edit. The first bad argument throws
        /// DataValidatingException and the caller never receives the object. m_list is still null
        /// here, so no list-change events are raised during construction.
        /// </summary>
        public Component(int dbId, string dbName, int dbPreparationTime, int dbPauseTime, double dbTriviaBoundary,
            int dbColor, int dbMinRateKg, int dbMinRateSec, double dbIntakeRate, COMPONENT_TYPE dbComponentType,
			int dbExtractSpeed, int dbReplacementComponent, double dbReplacementFactor, int dbFK_Scale_ID, int dbFK_Silo_ID, DateTime dbDatoTid,
            int dbLogicIOIntakeComponentOut, int dbLogicIOPrepComponentOut, int dbLogicIOIntakeSpeedOut,
            int dbLogicIOIntakeFailIn, int dbLogicIOPrepFailIn,
            int dbLM_logicIO_IntakePump_DOut, int dbLM_logicIO_IntakeValve_DOut, int dbLM_logicIO_IntakeFail_DIn,
            int dbLM_logicIO_AlarmLimit_DIn, int dbLM_logicIO_PumpLimit_DIn, int dbLM_logicIO_FlowCounter_DIn,
			int dbLM_logicIO_PumpSpeed_AOut, COMPONENT_GROUP componentGroup, double dailyUseOfComponent, double expectedDailyUseOfComponent)
		{
			// Id is checked first, so an Id of 100 throws before any other argument is looked at;
			// later bad arguments are reported only once the earlier ones pass.
			this.Id = dbId;
			
			// The Name setter removes single quotes, so the stored name can differ from dbName; a
			// null dbName throws from string.Replace at this step.
			this.Name = dbName;
			
			this.PreparationTime = dbPreparationTime;
			
			this.PauseTime = dbPauseTime;

            // TriviaBoundary accepts 0 through 99999.999 inclusive; for example 100000 throws
            // here.
            this.TriviaBoundary = dbTriviaBoundary;

            this.Color = dbColor;

            this.MinRateKg = dbMinRateKg;

            this.MinRateSec = dbMinRateSec;

			this.IntakeRate = dbIntakeRate;
			
			// Must be a defined COMPONENT_TYPE member; a number cast into the enum that matches no
			// named member throws here.
			this.ComponentType = dbComponentType;
			
			this.ExtractSpeed = dbExtractSpeed;
			
			this.ReplacementComponent = dbReplacementComponent;
			
			this.ReplacementFactor = dbReplacementFactor;
			
			// FK_Scale_ID has the narrowest range of all the arguments, 0 through 5.
			this.FK_Scale_ID = dbFK_Scale_ID;
			
			this.FK_Silo_ID = dbFK_Silo_ID;

            // This setter does not raise a list change, which makes no difference here because
            // m_list is still null.
            this.DatoTid = dbDatoTid;

            // Every LogicIO and LM_logicIO argument from here on must be either 0 or a value from
            // 10000 to 50000; for example 9999 throws.
            this.LogicIOIntakeComponentOut = dbLogicIOIntakeComponentOut;

            this.LogicIOPrepComponentOut = dbLogicIOPrepComponentOut;

            this.LogicIOIntakeSpeedOut = dbLogicIOIntakeSpeedOut;

            this.LogicIOIntakeFailIn = dbLogicIOIntakeFailIn;

            this.LogicIOPrepFailIn = dbLogicIOPrepFailIn;

            this.LM_logicIO_IntakePump_DOut = dbLM_logicIO_IntakePump_DOut;

            this.LM_logicIO_IntakeValve_DOut = dbLM_logicIO_IntakeValve_DOut;

            this.LM_logicIO_IntakeFail_DIn = dbLM_logicIO_IntakeFail_DIn;

            this.LM_logicIO_AlarmLimit_DIn = dbLM_logicIO_AlarmLimit_DIn;

            this.LM_logicIO_PumpLimit_DIn = dbLM_logicIO_PumpLimit_DIn;

            this.LM_logicIO_FlowCounter_DIn = dbLM_logicIO_FlowCounter_DIn;

            this.LM_logicIO_PumpSpeed_AOut = dbLM_logicIO_PumpSpeed_AOut;

            // The full constructor takes no equipment argument, so every instance it builds starts
            // with an empty table unless EquipmentListHT is assigned afterwards, as clone does.
            this.equipmentListHT = new Hashtable();

            // Goes through the validating setter, unlike the database constructor, which writes
            // the group field directly.
            this.ComponentGroup = componentGroup;

            // Both daily-use values must lie in 0 through 999999.
            this.DailyUseOfComponent = dailyUseOfComponent;

            this.ExpectedDailyUseOfComponent = expectedDailyUseOfComponent;
		}

        // Database constructor
        public Component(int dbId, string dbName, int dbPreparationTime, 
            int dbPauseTime, double dbTriviaBoundary, int dbColor, int dbMinRateKg, 
            int dbMinRateSec, double dbIntakeRate, int dbComponentType, 
            int dbExtractSpeed, int dbReplacementComponent, double dbReplacementFactor, 
            int dbFK_Scale_ID, int dbFK_Silo_ID, long dbDatoTid, int componentGroup,
            double dailyUseOfComponent, double expectedDailyUseOfComponent)
        {
            // Database constructor: takes the enum values as ints and the timestamp as a tick
            // count, and leaves every LogicIO and LM_logicIO field at 0, which their getters
            // accept as the allowed zero case. Every assignment except the group goes through a
            // validating setter, so bad column data throws DataValidatingException.
            this.Id = dbId;

            this.Name = dbName;

            this.PreparationTime = dbPreparationTime;

            this.PauseTime = dbPauseTime;

            this.TriviaBoundary = dbTriviaBoundary;

            this.Color = dbColor;

            this.MinRateKg = dbMinRateKg;

            this.MinRateSec = dbMinRateSec;

            this.IntakeRate = dbIntakeRate;

            // The int is cast without a check; the ComponentType setter then rejects it if no
            // named member has that number.
            this.ComponentType = (COMPONENT_TYPE)dbComponentType;

            this.ExtractSpeed = dbExtractSpeed;

            this.ReplacementComponent = dbReplacementComponent;

            this.ReplacementFactor = dbReplacementFactor;

            this.FK_Scale_ID = dbFK_Scale_ID;

            this.FK_Silo_ID = dbFK_Silo_ID;

            // Resets the value to DateTime's default, which is tick 0, midnight on 1 January of
            // year 1; the next line builds on it by reading the backing field.
            this.DatoTid = new DateTime();
            // Adds dbDatoTid ticks to that zero base, so the result is the DateTime whose Ticks
            // equals dbDatoTid. For example, 864000000000 ticks (one day) gives 2 January of year
            // 1 at 00:00. AddTicks throws ArgumentOutOfRangeException if the sum leaves DateTime's
            // range, as any negative count does.
            this.DatoTid = datoTid.AddTicks(dbDatoTid);

            // The table must exist before the constructor returns, because EquipmentListHT hands
            // out this reference directly.
            this.equipmentListHT = new Hashtable();

            // Assigns the backing field directly, so the group skips the enum check and raises no
            // event. An undefined value is stored as it is, and the next read of ComponentGroup,
            // including the one inside clone, throws DataValidatingException.
            this.componentGroup = (COMPONENT_GROUP)componentGroup;

            // Both daily-use values still pass through their setters, so a column value above
            // 999999 throws.
            this.DailyUseOfComponent = dailyUseOfComponent;

            this.ExpectedDailyUseOfComponent = expectedDailyUseOfComponent;
        }

        /// <summary>
        /// Leaves every field at its default: 0 for numbers, "" for Name and MinRateKgSec, GROUP_1
        /// for the group, and DateTime's default. Only the equipment table is created. Reading
        /// ComponentType throws if COMPONENT_TYPE has no member with value 0, because the getter
        /// checks that default.
        /// </summary>
        public Component()
        {
            this.equipmentListHT = new Hashtable();
        }

        #endregion

        #region Properties

        #region Id
        
        /// <summary>
        /// Backing field for Id; it starts at 0, which lies inside the 0-99 range, so a fresh
        /// instance reads back without error.
        /// </summary>
        private int id;
        
        /// <summary>
        /// Id
        /// Unique Component Id between 0 and 99
        /// </summary>
        public int Id
        {
            // Re-checks on read, so a value written straight to the field is still rejected before
            // any caller sees it.
            get
            {
                // Data validation
                if (0 > this.id || this.id > 99)
                {
                    // The second argument names the failing property; every property in the class
                    // passes "Component_" plus its own name in this position.
                    throw new DataValidatingException("\nId property not between 0 and 99.", "Component_Id");
                }
        
                return id;
            }
            // The check runs before the assignment, so a rejected value such as -1 leaves the old
            // Id in place and raises no event.
            set
            {
                // Data validation
                if (0 > value || value > 99)
                {
                    // The setter's message appends the rejected value, so setting 100 gives a
                    // message ending "Value was 100."; the getter's message carries no value.
                    throw new DataValidatingException("\nId set value not between 0 and 99. Value was " + value + ".", "Component_Id");
                }
        
                this.id = value;
                
                // A null m_list means the instance is not bound to a list, and the change stays
                // silent.
                if (m_list != null)
                {
                    // IndexOf gives this instance's position in the bound list, and that position
                    // becomes the index of a single-row ItemChanged event.
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region Name

        /// <summary>
        /// Starts as "" rather than null, so Name returns an empty string on an instance built with
        /// the parameterless constructor.
        /// </summary>
        private string name = "";

        /// <summary>
        /// Name
        /// Name of component
        /// </summary>
        public string Name
        {
            get
            {
            return name;
            }
            set
            {
                // Removes every apostrophe before storing; for example "Mix's base" is stored as
                // "Mixs base". A null value throws NullReferenceException here, before the field
                // changes.
                value = value.Replace("'", "");

                this.name = value;

                if (m_list != null)
                {
                    // There is no equality check, so an ItemChanged event is raised even when the
                    // new name equals the old one; the same holds for every notifying setter.
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region ComponentGroup
        /// <summary>
        /// The GROUP_1 default gives even a parameterless instance a defined member, so its getter
        /// does not throw.
        /// </summary>
        private COMPONENT_GROUP componentGroup = COMPONENT_GROUP.GROUP_1;

        public COMPONENT_GROUP ComponentGroup
        {
            get
            {
                // Data validation
                if (!Enum.IsDefined(typeof(COMPONENT_GROUP), this.componentGroup))
                {
                    // Enum.IsDefined matches only named members, so a number outside them, stored
                    // by a direct field write, fails here on read.
                    throw new DataValidatingException("\nComponentGroup property not a valid enum.", "Component_ComponentGroup");
                }

                return this.componentGroup;
            }
            set
            {
                // Data validation
                if (!Enum.IsDefined(typeof(COMPONENT_GROUP), value))
                {
                    // The setter rejects before assigning, so the previous group stays in effect
                    // after a throw.
                    throw new DataValidatingException("\nComponentGroup set value not a valid enum. Value was " + value + ".", "Component_ComponentGroup");
                }

                this.componentGroup = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }
        #endregion

        #region PreparationTime
        
        /// <summary>
        /// Backing field for PreparationTime; 0 through 999 inclusive is accepted, so 999 is stored
        /// and 1000 throws.
        /// </summary>
        private int preparationTime;
        
        /// <summary>
        /// PreparationTime
        /// Preperation time defined in seconds between 0 and 999
        /// </summary>
        public int PreparationTime
        {
            // Applies the same 0-999 rule on read, so a stored value that breaks it throws instead
            // of being returned.
            get
            {
                // Data validation
                if (0 > this.preparationTime || this.preparationTime > 999)
                {
                    throw new DataValidatingException("\nPreparationTime property not between 0 and 999.", "Component_PreparationTime");
                }
        
                return preparationTime;
            }
            set
            {
                // Data validation
                if (0 > value || value > 999)
                {
                    throw new DataValidatingException("\nPreparationTime set value not between 0 and 999. Value was " + value + ".", "Component_PreparationTime");
                }
        
                // Assigned only after the range test passes; a throw leaves the earlier value.
                this.preparationTime = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region PauseTime
        
        /// <summary>
        /// PauseTime has the same 0-999 bounds as PreparationTime but its own checks, so changing
        /// one range does not change the other.
        /// </summary>
        private int pauseTime;
        
        /// <summary>
        /// PauseTime
        /// Pause time defined in milliseconds between 0 and 999
        /// </summary>
        public int PauseTime
        {
            get
            {
                // Data validation
                if (0 > this.pauseTime || this.pauseTime > 999)
                {
                    throw new DataValidatingException("\nPauseTime property not between 0 and 999.", "Component_PauseTime");
                }
        
                return pauseTime;
            }
            set
            {
                // Data validation
                if (0 > value || value > 999)
                {
                    throw new DataValidatingException("\nPauseTime set value not between 0 and 999. Value was " + value + ".", "Component_PauseTime");
                }
        
                // An event follows only when the instance is bound; an unbound instance changes
                // silently.
                this.pauseTime = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region TriviaBoundary

        /// <summary>
        /// Compared as a double: 99999.999 itself is accepted and 99999.9991 throws. NaN passes
        /// both comparisons because every comparison with NaN is false.
        /// </summary>
        private double triviaBoundary;

        /// <summary>
        /// TriviaBoundary
        /// Trivia bound defined in kilogram between 0 and 99999,999
        /// </summary>
        public double TriviaBoundary
        {
            get
            {
                // Data validation
                if (0 > this.triviaBoundary || this.triviaBoundary > 99999.999)
                {
                    // The message writes the bound with a comma decimal separator, but it refers
                    // to the same 99999.999 limit that the comparison uses.
                    throw new DataValidatingException("\nTriviaBoundary property not between 0 and 99.999,999.", "Component_TriviaBoundary");
                }

                return triviaBoundary;
            }
            // The check runs before assignment, so -0.5 throws and the old boundary is kept.
            set
            {
                // Data validation
                if (0 > value || value > 99999.999)
                {
                    throw new DataValidatingException("\nTriviaBoundary set value not between 0 and 99.999,999. Value was " + value + ".", "Component_TriviaBoundary");
                }

                this.triviaBoundary = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region Color

        /// <summary>
        /// Color takes any int with no range check, negative values included.
        /// </summary>
        private int color;

        /// <summary>
        /// Color 
        /// </summary>
        public int Color
        {
            get
            {
                return color;
            }
            set
            {
                // Stored unchecked and then reported to a bound list like the validated
                // properties.
                this.color = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region MinRateKg

        /// <summary>
        /// MinRateKg accepts 0 through 99; it is checked on its own, and no rule links it to
        /// MinRateSec.
        /// </summary>
        private int minRateKg;

        /// <summary>
        /// MinRateKg
        /// Kilogram to open relevant valve between 0 and 99
        /// </summary>
        public int MinRateKg
        {
            get
            {
                // Data validation
                if (0 > this.minRateKg || this.minRateKg > 99)
                {
                    throw new DataValidatingException("\nMinRateKg property not between 0 and 99.", "Component_MinRateKg");
                }

                return minRateKg;
            }
            // For example 99 is stored and 100 throws.
            set
            {
                // Data validation
                if (0 > value || value > 99)
                {
                    throw new DataValidatingException("\nMinRateKg set value not between 0 and 99. Value was " + value + ".", "Component_MinRateKg");
                }

                this.minRateKg = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region MinRateSec

        /// <summary>
        /// MinRateSec allows 0 through 999 while MinRateKg stops at 99, so 150 is valid here but
        /// would throw for MinRateKg.
        /// </summary>
        private int minRateSec;

        /// <summary>
        /// MinRateSec
        /// Seconds to open relevant valve between 0 and 999
        /// </summary>
        public int MinRateSec
        {
            get
            {
                // Data validation
                if (0 > this.minRateSec || this.minRateSec > 999)
                {
                    throw new DataValidatingException("\nMinRateSec property not between 0 and 999.", "Component_MinRateSec");
                }

                return minRateSec;
            }
            set
            {
                // Data validation
                if (0 > value || value > 999)
                {
                    throw new DataValidatingException("\nMinRateSec set value not between 0 and 999. Value was " + value + ".", "Component_MinRateSec");
                }

                this.minRateSec = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region IntakeRate
        
        /// <summary>
        /// Uses the same inclusive 0 through 99999.999 bounds as TriviaBoundary, in a separate
        /// check.
        /// </summary>
        private double intakeRate;
        
        /// <summary>
        /// IntakeRate
        /// Kilogram pr second between 0 and 99999,999
        /// </summary>
        public double IntakeRate
        {
            get
            {
                // Data validation
                if (0 > this.intakeRate || this.intakeRate > 99999.999)
                {
                    throw new DataValidatingException("\nIntakeRate property not between 0 and 99.999,999.", "Component_IntakeRate");
                }
        
                return intakeRate;
            }
            set
            {
                // Data validation
                if (0 > value || value > 99999.999)
                {
                    throw new DataValidatingException("\nIntakeRate set value not between 0 and 99.999,999. Value was " + value + ".", "Component_IntakeRate");
                }
        
                this.intakeRate = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region ComponentType
        
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value until a constructor sets it.
        /// </summary>
        private COMPONENT_TYPE componentType;
        
        /// <summary>
        /// ComponentType
        /// Type of Component.
        /// </summary>
        public COMPONENT_TYPE ComponentType
        {
            get
            {
                // Data validation
                if (!Enum.IsDefined(typeof(COMPONENT_TYPE), this.componentType))
                {
                    throw new DataValidatingException("\nComponentType property not a valid enum.", "Component_ComponentType");
                }
        
                return componentType;
            }
            // An enum variable can hold any number of its underlying type through a cast, so this
            // test is what rejects a value such as (COMPONENT_TYPE)999 unless 999 is a named
            // member.
            set
            {
                // Data validation
                if (!Enum.IsDefined(typeof(COMPONENT_TYPE), value))
                {
                    throw new DataValidatingException("\nComponentType set value not a valid enum. Value was " + value + ".", "Component_ComponentType");
                }
        
                this.componentType = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region ExtractSpeed

        /// <summary>
        /// Accepts 0 through 100, one more than the two-digit fields; 101 throws.
        /// </summary>
        private int extractSpeed;

        /// <summary>
        /// ExtractSpeed
        /// Percentage of extraction speed between 0 and 100
        /// </summary>
        public int ExtractSpeed
        {
            get
            {
                // Data validation
                if (0 > this.extractSpeed || this.extractSpeed > 100)
                {
                    throw new DataValidatingException("\nExtractSpeed property not between 0 and 100.", "Component_ExtractSpeed");
                }

                return extractSpeed;
            }
            set
            {
                // Data validation
                if (0 > value || value > 100)
                {
                    throw new DataValidatingException("\nExtractSpeed set value not between 0 and 100. Value was " + value + ".", "Component_ExtractSpeed");
                }

                this.extractSpeed = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region ReplacementComponent
        
        /// <summary>
        /// Uses the same 0-99 range as Id; nothing here compares it with this instance's own Id.
        /// </summary>
        private int replacementComponent;
        
        /// <summary>
        /// ReplacementComponent
        /// </summary>
        public int ReplacementComponent
        {
            get
            {
                // Data validation
                if (0 > this.replacementComponent || this.replacementComponent > 99)
                {
                    throw new DataValidatingException("\nReplacementComponent property not between 0 and 99.", "Component_ReplacementComponent");
                }
        
                return replacementComponent;
            }
            set
            {
                // Data validation
                if (0 > value || value > 99)
                {
                    throw new DataValidatingException("\nReplacementComponent set value not between 0 and 99. Value was " + value + ".", "Component_ReplacementComponent");
                }
        
                this.replacementComponent = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region ReplacementFactor
        
        /// <summary>
        /// Fractions are allowed from 0 through 10; for example 2.5 is stored and 10.01 throws.
        /// </summary>
        private double replacementFactor;
        
        /// <summary>
        /// ReplacementFactor
        /// Percentual factor between 0 and 10 for intake component weight
        /// </summary>
        public double ReplacementFactor
        {
            get
            {
                // Data validation
                if (0 > this.replacementFactor || this.replacementFactor > 10)
                {
                    throw new DataValidatingException("\nReplacementFactor property not between 0 and 10.", "Component_ReplacementFactor");
                }
        
                return replacementFactor;
            }
            set
            {
                // Data validation
                if (0 > value || value > 10)
                {
                    throw new DataValidatingException("\nReplacementFactor set value not between 0 and 10. Value was " + value + ".", "Component_ReplacementFactor");
                }
        
                this.replacementFactor = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region FK_Scale_ID
        
        /// <summary>
        /// Only 0 through 5 pass; 6 throws on set and on read.
        /// </summary>
        private int fK_Scale_ID;
        
        /// <summary>
        /// FK_Scale_ID
        /// Primary Key and Foreign Key of Scale.
        /// Scale Id
        /// </summary>
        public int FK_Scale_ID
        {
            get
            {
                // Data validation
                if (0 > this.fK_Scale_ID || this.fK_Scale_ID > 5)
                {
                    throw new DataValidatingException("\nFK_Scale_ID property not between 0 and 5.", "Component_FK_Scale_ID");
                }
        
                return fK_Scale_ID;
            }
            set
            {
                // Data validation
                if (0 > value || value > 5)
                {
                    throw new DataValidatingException("\nFK_Scale_ID set value not between 0 and 5. Value was " + value + ".", "Component_FK_Scale_ID");
                }
        
                this.fK_Scale_ID = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region FK_Silo_ID
        
        /// <summary>
        /// Range 0 through 99, the same as Id and ReplacementComponent.
        /// </summary>
        private int fK_Silo_ID;
        
        /// <summary>
        /// FK_Silo_ID
        /// Primary Key and Foreign Key of Silo.
        /// Silo Id
        /// </summary>
        public int FK_Silo_ID
        {
            get
            {
                // Data validation
                if (0 > this.fK_Silo_ID || this.fK_Silo_ID > 99)
                {
                    throw new DataValidatingException("\nFK_Silo_ID property not between 0 and 99.", "Component_FK_Silo_ID");
                }
        
                return fK_Silo_ID;
            }
            set
            {
                // Data validation
                if (0 > value || value > 99)
                {
                    throw new DataValidatingException("\nFK_Silo_ID set value not between 0 and 99. Value was " + value + ".", "Component_FK_Silo_ID");
                }
        
                this.fK_Silo_ID = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region DatoTid
        
        private DateTime datoTid;
        
        /// <summary>
        /// DatoTid
        /// Date and time when the row is changed.
        /// </summary>
        public DateTime DatoTid
        {
            // The read test compares the stored value's Hour against 0-23 and its Minute against
            // 0-59.
            get
            {
                // Data validation
                if (0 > datoTid.Hour || datoTid.Hour> 23 || 0 > datoTid.Minute || datoTid.Minute > 59) 
                {
                    throw new DataValidatingException("\nDatoTid property not a valid DateTime objekt.", "Component_DatoTid");
                }
        
                return datoTid;
            }
            // The setter applies the same Hour and Minute test and then stores the value without
            // raising a list-change event, so a bound list is not told that DatoTid changed.
            set
            {
                // Data validation
                if (0 > value.Hour || value.Hour> 23 || 0 > value.Minute || value.Minute > 59)
                {
                    throw new DataValidatingException("\nDatoTid set value not a valid DateTime objekt.", "Component_DatoTid");
                }

                this.datoTid = value;
            }
        }

        #endregion

        #region EquipmentListHT

        /// <summary>
        /// Created by the typed, database and parameterless constructors. The getter returns the
        /// live table, so a caller that adds entries changes this instance's contents directly.
        /// </summary>
        private Hashtable equipmentListHT;

        public Hashtable EquipmentListHT
        {
            get
            {
                return equipmentListHT;
            }
            // Replaces the reference, not the contents, and accepts null; clone uses this setter
            // to share its source's table.
            set
            {
                this.equipmentListHT = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region LogicIOIntakeComponentOut
        
        /// <summary>
        /// The LogicIO fields accept 0 or any value from 10000 through 50000: 0 and 10000 are
        /// stored, while 9999 and 50001 throw.
        /// </summary>
        private int logicIOIntakeComponentOut;
        
        /// <summary>
        /// LogicIOIntakeComponentOut
        /// Component intake output when component is intaken
        /// </summary>
        public int LogicIOIntakeComponentOut
        {
            // Reads use the same zero-or-range rule, so the 0 left by the database constructor
            // reads back without error.
            get
            {
                // Data validation
                if (10000 > this.logicIOIntakeComponentOut || this.logicIOIntakeComponentOut > 50000)
                {
                    // Control reaches this branch only for values outside 10000-50000, and 0 is
                    // the one such value let through; 5000 reaches the else branch and throws.
                    if (this.logicIOIntakeComponentOut == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOIntakeComponentOut property not 0 or between 10.000 and 50.000.", "Component_LogicIOIntakeComponentOut");
                    }
                }
        
                return logicIOIntakeComponentOut;
            }
            set
            {
                // Data validation
                if (10000 > value || value > 50000)
                {
                    // Same two-step test on set: the outer test rejects the value, then the inner
                    // branch lets 0 through.
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOIntakeComponentOut set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LogicIOIntakeComponentOut");
                    }
                }
        
                // Stored only after the test passes; a throwing set leaves the previous value.
                this.logicIOIntakeComponentOut = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region LogicIOPrepComponentOut
        
        /// <summary>
        /// Same zero-or-10000-to-50000 rule as LogicIOIntakeComponentOut, checked separately.
        /// </summary>
        private int logicIOPrepComponentOut;
        
        /// <summary>
        /// LogicIOPrepComponentOut
        /// Component intake output when component is prepared
        /// </summary>
        public int LogicIOPrepComponentOut
        {
            get
            {
                // Data validation
                if (10000 > this.logicIOPrepComponentOut || this.logicIOPrepComponentOut > 50000)
                {
                    if (this.logicIOPrepComponentOut == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOPrepComponentOut property not 0 or between 10.000 and 50.000.", "Component_LogicIOPrepComponentOut");
                    }
                }
        
                return logicIOPrepComponentOut;
            }
            set
            {
                // Data validation
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOPrepComponentOut set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LogicIOPrepComponentOut");
                    }
                }
        
                this.logicIOPrepComponentOut = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region LogicIOIntakeSpeedOut
        
        /// <summary>
        /// Same zero-or-10000-to-50000 rule; 0 is the only value below 10000 that is accepted.
        /// </summary>
        private int logicIOIntakeSpeedOut;
        
        /// <summary>
        /// LogicIOIntakeSpeedOut
        /// Speed of intake unit in proportion to maximum speed
        /// </summary>
        public int LogicIOIntakeSpeedOut
        {
            get
            {
                // Data validation
                if (10000 > this.logicIOIntakeSpeedOut || this.logicIOIntakeSpeedOut > 50000)
                {
                    if (this.logicIOIntakeSpeedOut == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOIntakeSpeedOut property not 0 or between 10.000 and 50.000.", "Component_LogicIOIntakeSpeedOut");
                    }
                }
        
                return logicIOIntakeSpeedOut;
            }
            set
            {
                // Data validation
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOIntakeSpeedOut set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LogicIOIntakeSpeedOut");
                    }
                }
        
                this.logicIOIntakeSpeedOut = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region LogicIOIntakeFailIn
        
        /// <summary>
        /// Same zero-or-10000-to-50000 rule, applied on read and on write.
        /// </summary>
        private int logicIOIntakeFailIn;
        
        /// <summary>
        /// LogicIOIntakeFailIn
        /// Indication of error when fetching component comes from the component.
        /// </summary>
        public int LogicIOIntakeFailIn
        {
            get
            {
                // Data validation
                if (10000 > this.logicIOIntakeFailIn || this.logicIOIntakeFailIn > 50000)
                {
                    if (this.logicIOIntakeFailIn == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOIntakeFailIn property not 0 or between 10.000 and 50.000.", "Component_LogicIOIntakeFailIn");
                    }
                }
        
                return logicIOIntakeFailIn;
            }
            set
            {
                // Data validation
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOIntakeFailIn set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LogicIOIntakeFailIn");
                    }
                }
        
                this.logicIOIntakeFailIn = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region LogicIOPrepFailIn
        
        /// <summary>
        /// Same zero-or-10000-to-50000 rule as the other LogicIO fields.
        /// </summary>
        private int logicIOPrepFailIn;
        
        /// <summary>
        /// LogicIOPrepFailIn
        /// Indication of error when fetching component comes from the component.
        /// </summary>
        public int LogicIOPrepFailIn
        {
            get
            {
                // Data validation
                if (10000 > this.logicIOPrepFailIn || this.logicIOPrepFailIn > 50000)
                {
                    if (this.logicIOPrepFailIn == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOPrepFailIn property not 0 or between 10.000 and 50.000.", "Component_LogicIOPrepFailIn");
                    }
                }
        
                return logicIOPrepFailIn;
            }
            set
            {
                // Data validation
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLogicIOPrepFailIn set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LogicIOPrepFailIn");
                    }
                }
        
                this.logicIOPrepFailIn = value;
                
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf(this) ));
                }
            }
        }

        #endregion

        #region MinRateKgSec

        /// <summary>
        /// Free text with no validation. No constructor sets it and clone does not pass it, so a
        /// clone always holds "" here.
        /// </summary>
        private string minRateKgSec = "";

        public string MinRateKgSec
        {
            get
            {
                return this.minRateKgSec;
            }
            set
            {
                // Null is accepted and stored as given; the "" default applies only until the
                // first set.
                this.minRateKgSec = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region LM_logicIO_IntakePump_DOut

        /// <summary>
        /// The LM_logicIO properties use the same zero-or-10000-to-50000 rule on get and set; under
        /// that rule, setting 1 throws.
        /// </summary>
        private int lm_logicIO_IntakePump_DOut;

        /// <summary>
        /// LM_logicIO_IntakePump_DOut
        /// If = 1 then turn on Intake Pump
        /// </summary>
        public int LM_logicIO_IntakePump_DOut
        {
            get
            {
                // The outer test fails everything outside 10000-50000, and the inner branch lets 0
                // back in; 1 fails both and throws.
                if (10000 > this.lm_logicIO_IntakePump_DOut || this.lm_logicIO_IntakePump_DOut > 50000)
                {
                    if (this.lm_logicIO_IntakePump_DOut == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_IntakePump_DOut property not 0 or between 10.000 and 50.000.", "Component_LM_logicIO_IntakePump_DOut");
                    }
                }

                return this.lm_logicIO_IntakePump_DOut;
            }
            set
            {
                // The setter applies the identical test before storing, so a rejected value leaves
                // the pin value unchanged.
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_IntakePump_DOut set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LM_logicIO_IntakePump_DOut");
                    }
                }

                this.lm_logicIO_IntakePump_DOut = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region LM_logicIO_IntakeValve_DOut

        /// <summary>
        /// Same zero-or-10000-to-50000 rule as LM_logicIO_IntakePump_DOut.
        /// </summary>
        private int lm_logicIO_IntakeValve_DOut;

        /// <summary>
        /// LM_logicIO_IntakeValve_DOut
        /// If = 1 then turn on Intake Valve
        /// </summary>
        public int LM_logicIO_IntakeValve_DOut
        {
            get
            {
                if (10000 > this.lm_logicIO_IntakeValve_DOut || this.lm_logicIO_IntakeValve_DOut > 50000)
                {
                    if (this.lm_logicIO_IntakeValve_DOut == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_IntakeValve_DOut property not 0 or between 10.000 and 50.000.", "Component_LM_logicIO_IntakeValve_DOut");
                    }
                }

                return this.lm_logicIO_IntakeValve_DOut;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_IntakeValve_DOut set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LM_logicIO_IntakeValve_DOut");
                    }
                }

                this.lm_logicIO_IntakeValve_DOut = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region LM_logicIO_IntakeFail_DIn

        /// <summary>
        /// Same zero-or-10000-to-50000 rule; the database constructor leaves this at 0, which
        /// passes.
        /// </summary>
        private int lm_logicIO_IntakeFail_DIn;

        /// <summary>
        /// LM_logicIO_IntakeFail_DIn
        /// If = 1 then there has been an Intake Error
        /// </summary>
        public int LM_logicIO_IntakeFail_DIn
        {
            get
            {
                if (10000 > this.lm_logicIO_IntakeFail_DIn || this.lm_logicIO_IntakeFail_DIn > 50000)
                {
                    if (this.lm_logicIO_IntakeFail_DIn == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_IntakeFail_DIn property not 0 or between 10.000 and 50.000.", "Component_LM_logicIO_IntakeFail_DIn");
                    }
                }

                return this.lm_logicIO_IntakeFail_DIn;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_IntakeFail_DIn set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LM_logicIO_IntakeFail_DIn");
                    }
                }

                this.lm_logicIO_IntakeFail_DIn = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region LM_logicIO_AlarmLimit_DIn

        /// <summary>
        /// Same zero-or-10000-to-50000 rule; no percentage is computed anywhere in this class.
        /// </summary>
        private int lm_logicIO_AlarmLimit_DIn;

        /// <summary>
        /// LM_logicIO_AlarmLimit_DIn
        /// If = 1 then set alarm. Percentage = alarm % / 10
        /// </summary>
        public int LM_logicIO_AlarmLimit_DIn
        {
            get
            {
                if (10000 > this.lm_logicIO_AlarmLimit_DIn || this.lm_logicIO_AlarmLimit_DIn > 50000)
                {
                    if (this.lm_logicIO_AlarmLimit_DIn == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_AlarmLimit_DIn property not 0 or between 10.000 and 50.000.", "Component_LM_logicIO_AlarmLimit_DIn");
                    }
                }

                return this.lm_logicIO_AlarmLimit_DIn;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_AlarmLimit_DIn set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LM_logicIO_AlarmLimit_DIn");
                    }
                }

                this.lm_logicIO_AlarmLimit_DIn = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region LM_logicIO_PumpLimit_DIn

        /// <summary>
        /// Same zero-or-10000-to-50000 rule as the other LM_logicIO fields.
        /// </summary>
        private int lm_logicIO_PumpLimit_DIn;

        /// <summary>
        /// LM_logicIO_PumpLimit_DIn
        /// If = 1 then set alarm and range alarm. Percentage = alarm % / 10
        /// </summary>
        public int LM_logicIO_PumpLimit_DIn
        {
            get
            {
                if (10000 > this.lm_logicIO_PumpLimit_DIn || this.lm_logicIO_PumpLimit_DIn > 50000)
                {
                    if (this.lm_logicIO_PumpLimit_DIn == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_PumpLimit_DIn property not 0 or between 10.000 and 50.000.", "Component_LM_logicIO_PumpLimit_DIn");
                    }
                }

                return this.lm_logicIO_PumpLimit_DIn;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_PumpLimit_DIn set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LM_logicIO_PumpLimit_DIn");
                    }
                }

                this.lm_logicIO_PumpLimit_DIn = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region LM_logicIO_FlowCounter_DIn

        /// <summary>
        /// The property only stores and range-checks the int; no conversion from counts to
        /// kilograms is done in this class.
        /// </summary>
        private int lm_logicIO_FlowCounter_DIn;

        /// <summary>
        /// LM_logicIO_FlowCounter_DIn
        /// Count flow, 1 count = 0,25 kg
        /// </summary>
        public int LM_logicIO_FlowCounter_DIn
        {
            get
            {
                if (10000 > this.lm_logicIO_FlowCounter_DIn || this.lm_logicIO_FlowCounter_DIn > 50000)
                {
                    if (this.lm_logicIO_FlowCounter_DIn == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_FlowCounter_DIn property not 0 or between 10.000 and 50.000.", "Component_LM_logicIO_FlowCounter_DIn");
                    }
                }

                return this.lm_logicIO_FlowCounter_DIn;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_FlowCounter_DIn set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LM_logicIO_FlowCounter_DIn");
                    }
                }

                this.lm_logicIO_FlowCounter_DIn = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region LM_logicIO_PumpSpeed_AOut

        /// <summary>
        /// Same zero-or-10000-to-50000 rule; 10000 and 50000 themselves are accepted.
        /// </summary>
        private int lm_logicIO_PumpSpeed_AOut;

        /// <summary>
        /// LM_logicIO_PumpSpeed_AOut
        /// Speed of pump
        /// </summary>
        public int LM_logicIO_PumpSpeed_AOut
        {
            get
            {
                if (10000 > this.lm_logicIO_PumpSpeed_AOut || this.lm_logicIO_PumpSpeed_AOut > 50000)
                {
                    if (this.lm_logicIO_PumpSpeed_AOut == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_PumpSpeed_AOut property not 0 or between 10.000 and 50.000.", "Component_LM_logicIO_PumpSpeed_AOut");
                    }
                }

                return this.lm_logicIO_PumpSpeed_AOut;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value == 0)
                    {
                        // Allow zero input
                    }
                    else
                    {
                        throw new DataValidatingException("\nLM_logicIO_PumpSpeed_AOut set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Component_LM_logicIO_PumpSpeed_AOut");
                    }
                }

                this.lm_logicIO_PumpSpeed_AOut = value;

                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        #endregion

        #region DailyUseOfComponent

        /// <summary>
        /// Accepts 0 through 999999 inclusive, fractions allowed; for example 1000000 throws.
        /// </summary>
        private double dailyUseOfComponent;

        public double DailyUseOfComponent
        {
            get
            {
                // Data validation
                if (0 > this.dailyUseOfComponent || this.dailyUseOfComponent > 999999)
                {
                    throw new DataValidatingException("\nDailyUseOfComponent property not between 0 and 999999.", "Component_DailyUseOfComponent");
                }

                return dailyUseOfComponent;
            }
            // Unlike most setters, this one raises no list-change event, so a bound list does not
            // see daily-use updates.
            set
            {
                // Data validation
                if (0 > value || value > 999999)
                {
                    throw new DataValidatingException("\nDailyUseOfComponent set value not between 0 and 999999. Value was " + value + ".", "Component_DailyUseOfComponent");
                }

                this.dailyUseOfComponent = value;
            }
        }

        #endregion

        #region ExpectedDailyUseOfComponent

        /// <summary>
        /// Same 0-999999 range as DailyUseOfComponent; the two values are not compared with each
        /// other here.
        /// </summary>
        private double expectedDailyUseOfComponent;

        public double ExpectedDailyUseOfComponent
        {
            get
            {
                // Data validation
                if (0 > this.expectedDailyUseOfComponent || this.expectedDailyUseOfComponent > 999999)
                {
                    throw new DataValidatingException("\nExpectedDailyUseOfComponent property not between 0 and 999999.", "Component_ExpectedDailyUseOfComponent");
                }

                return expectedDailyUseOfComponent;
            }
            // Also raises no list-change event on set.
            set
            {
                // Data validation
                if (0 > value || value > 999999)
                {
                    throw new DataValidatingException("\nExpectedDailyUseOfComponent set value not between 0 and 999999. Value was " + value + ".", "Component_ExpectedDailyUseOfComponent");
                }

                this.expectedDailyUseOfComponent = value;
            }
        }

        #endregion
        #endregion

        // CLONE 
        // Clone method 
        public Component clone()
        {
            // Reads every value through its getter and passes it to the full constructor, so the
            // copy goes through the same checks as a new object. If any stored field breaks its
            // rule, for example a group written directly by the database constructor, the getter
            // throws and no clone is made. m_list is not copied, so the clone starts unbound.
            Component newBE = new Component(this.Id,
                                             this.Name,
                                             this.PreparationTime,
                                             this.PauseTime,
                                             this.TriviaBoundary,
                                             this.Color,
                                             this.MinRateKg,
                                             this.MinRateSec,
                                             this.IntakeRate,
                                             this.ComponentType,
                                             this.ExtractSpeed,
                                             this.ReplacementComponent,
                                             this.ReplacementFactor,
                                             this.FK_Scale_ID,
                                             this.FK_Silo_ID,
                                             this.DatoTid,
                                             this.LogicIOIntakeComponentOut,
                                             this.LogicIOPrepComponentOut,
                                             this.LogicIOIntakeSpeedOut,
                                             this.LogicIOIntakeFailIn,
                                             this.LogicIOPrepFailIn,
                                             this.LM_logicIO_IntakePump_DOut,
                                             this.LM_logicIO_IntakeValve_DOut,
                                             this.LM_logicIO_IntakeFail_DIn,
                                             this.LM_logicIO_AlarmLimit_DIn,
                                             this.LM_logicIO_PumpLimit_DIn,
                                             this.LM_logicIO_FlowCounter_DIn,
                                             this.LM_logicIO_PumpSpeed_AOut,
                                             this.ComponentGroup,
                                             this.DailyUseOfComponent,
                                             this.ExpectedDailyUseOfComponent);
            // Copies the reference, not the table, so the clone and its source share one
            // Hashtable. Entries added or removed through either object are seen by both.
            newBE.EquipmentListHT = this.EquipmentListHT;


            // The returned copy holds "" for MinRateKgSec, because that value is not passed to the
            // constructor.
            return newBE;
        }

        #region DataBinding support
        /// <summary>
        /// A null m_list means the instance is unbound, and every notifying setter then skips its
        /// event. The field is internal, so only code in this assembly can bind it. The
        /// NonSerialized attribute keeps it out of field-based serialization.
        /// </summary>
        [NonSerialized()]
        internal IList m_list;
        /// <summary>
        /// Forwards the event to the owning list. m_list must be a ComponentList_Adv, because the
        /// explicit cast throws InvalidCastException for any other IList. The method is virtual, so
        /// a subclass can change how changes are reported.
        /// </summary>
        protected virtual void InvokeListChanged(ListChangedEventArgs e)
        {
            //this will only do anything if this object is in a ComponentList_Adv collection
            if (m_list != null)
            {
                ((ComponentList_Adv)m_list).InvokeOnListChanged(e);
            }
        }
        #endregion


        #region ISerializable Members

        /// <summary>
        /// Deserialization constructor; it passes the SerializationInfo and this instance to
        /// SerializationHelper.deserializeObject and does not itself create the equipment table.
        /// </summary>
        public Component(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// ISerializable hook called when the object is written; which values go into info is
        /// decided by SerializationHelper.serializeObject.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
