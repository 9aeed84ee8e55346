/*
 * Holds one row tying FK_Mixes_ID to FK_Component_ID with amounts, agitator settings, last intake
 * weights and a timestamp. Most value properties range-check in both getter and setter and throw
 * DataValidatingException, so bad state is caught on read as well as on write. While the item sits
 * in a MixesConsistOfList_Adv, that list sets m_list. Most setters then report ItemChanged for the
 * item's index through the list's InvokeOnListChanged, so bound views refresh that row.
 * Serialization and deserialization both go through SerializationHelper.
 */
using System; 
using System.Runtime.Serialization; 
using System.ComponentModel; 
using System.Collections; 
using System.Reflection; 
using System.Windows.Forms; 
using System.Xml.Schema; 

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{ 
    [Serializable()] 
    public class MixesConsistOf : ISerializable 
    { 
        #region Attributes 
        /// <summary>
        /// Numeric defaults are 0 and datoTid starts at the zero-tick DateTime, all inside their
        /// checked ranges; only DigitalAgitatorSpeed's default of 0 depends on AgitatorSpeed
        /// declaring that value.
        /// </summary>
        private int id; 
        private double componentAmount; 
        private int alternativeComponentId; 
        private AgitatorSpeed digitalAgitatorSpeed; 
        private int analogAgitatorSpeed; 
        private double lastIntakeCalculatedKg; 
        private double lastIntakeActualKg; 
        private int fK_Mixes_ID; 
        private int fK_Component_ID; 
        private DateTime datoTid; 
        private bool updateMixtureAtComponentEmpty; 
        /// <summary>
        /// Both strings start non-null, so their getters do not return null on a new object.
        /// </summary>
        private string colorComponent = "-1"; 

        private string componentName = ""; 
        /// <summary>
        /// Back-reference to the owning list, set and cleared by MixesConsistOfList_Adv; while it
        /// is null, setters raise no change events.
        /// </summary>
        [NonSerialized()] 
        internal IList m_list; 
        #endregion 

        /// <summary> 
        /// Constructs a MixesConsistOf using values from the PDB. 
        /// </summary> 
        public MixesConsistOf(int dbId, 
        double dbComponentAmount, 
        int dbAlternativeComponentId, 
        int dbDigitalAgitatorSpeed, 
        int dbAnalogAgitatorSpeed, 
        double dbLastIntakeCalculatedKg, 
        double dbLastIntakeActualKg, 
        int dbFK_Mixes_ID, 
        int dbFK_Component_ID, 
        long dbDatoTid, 
        bool updateMixtureAtComponentEmpty) 
        { 
            // Each value goes through its property setter, so an out-of-range database value
            // throws DataValidatingException here; m_list is still null, so no events fire.
            this.Id = dbId; 
            this.ComponentAmount = dbComponentAmount; 
            this.AlternativeComponentId = dbAlternativeComponentId; 
            // The int is cast without a check; a value with no declared AgitatorSpeed member is
            // rejected by the setter's Enum.IsDefined test.
            this.DigitalAgitatorSpeed = (AgitatorSpeed)dbDigitalAgitatorSpeed; 
            this.AnalogAgitatorSpeed = dbAnalogAgitatorSpeed; 
            this.LastIntakeCalculatedKg = dbLastIntakeCalculatedKg; 
            this.LastIntakeActualKg = dbLastIntakeActualKg; 
            this.FK_Mixes_ID = dbFK_Mixes_ID; 
            this.FK_Component_ID = dbFK_Component_ID; 
            this.DatoTid = new DateTime(); 
            // datoTid now holds zero ticks from the line above, so the result's Ticks equal
            // dbDatoTid; for example 864000000000 ticks is exactly one day. A negative or too
            // large count makes AddTicks throw ArgumentOutOfRangeException.
            this.DatoTid = datoTid.AddTicks(dbDatoTid); 
            this.UpdateMixtureAtComponentEmpty = updateMixtureAtComponentEmpty; 
        } 

        /// <summary>
        /// Typed overload, the one clone uses; values pass through the same validating setters.
        /// </summary>
        public MixesConsistOf(int dbId, 
        double dbComponentAmount, 
        int dbAlternativeComponentId, 
        AgitatorSpeed dbDigitalAgitatorSpeed, 
        int dbAnalogAgitatorSpeed, 
        double dbLastIntakeCalculatedKg, 
        double dbLastIntakeActualKg, 
        int dbFK_Mixes_ID, 
        int dbFK_Component_ID, 
        DateTime dbDatoTid, 
        bool updateMixtureAtComponentEmpty) 
        { 
            this.Id = dbId; 
            this.ComponentAmount = dbComponentAmount; 
            this.AlternativeComponentId = dbAlternativeComponentId; 
            this.DigitalAgitatorSpeed = dbDigitalAgitatorSpeed; 
            this.AnalogAgitatorSpeed = dbAnalogAgitatorSpeed; 
            this.LastIntakeCalculatedKg = dbLastIntakeCalculatedKg; 
            this.LastIntakeActualKg = dbLastIntakeActualKg; 
            this.FK_Mixes_ID = dbFK_Mixes_ID; 
            this.FK_Component_ID = dbFK_Component_ID; 
            this.DatoTid = dbDatoTid; 
            this.UpdateMixtureAtComponentEmpty = updateMixtureAtComponentEmpty; 
        } 

        /// <summary>Constructs an empty MixesConsistOf object.</summary> 
        public MixesConsistOf() 
        { 
        } 

        #region Properties 
        public int Id 
        { 
            get 
            { 
                // The range is inclusive: 0 and 10000 pass, while -1 and 10001 throw. The getter
                // repeats the check, so an out-of-range field is caught on read.
                if ((0 > id) || (id > 10000)) 
                    throw new DataValidatingException("\nId property not between 0 and 10.000.", "MixesConsistOf_Id"); 
                return id; 
            } 
            set 
            { 
                if ((0 > value) || (value > 10000)) 
                    throw new DataValidatingException("\nId set value not between 0 and 10.000. Value was " + value + ".", "MixesConsistOf_Id"); 
                id = value; 


                // The event carries the item's current position in the owning list, so a bound
                // view refreshes only that row.
                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        public double ComponentAmount 
        { 
            get 
            { 
                // The upper bound 99999.999 is inclusive; 100000 throws, as does any negative
                // amount.
                if ((0 > componentAmount) || (componentAmount > 99999.999)) 
                    throw new DataValidatingException("\nComponentAmount property not between 0 and 99.999,999.", "MixesConsistOf_ComponentAmount"); 
                return componentAmount; 
            } 
            set 
            { 
                if ((0 > value) || (value > 99999.999)) 
                    throw new DataValidatingException("\nComponentAmount set value not between 0 and 99.999,999. Value was " + value + ".", "MixesConsistOf_ComponentAmount"); 
                componentAmount = value; 


                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        public int AlternativeComponentId 
        { 
            get 
            { 
                // AlternativeComponentId and FK_Component_ID share the range 0 to 99.
                if ((0 > alternativeComponentId) || (alternativeComponentId > 99)) 
                    throw new DataValidatingException("\nAlternativeComponentId property not between 0 and 99.", "MixesConsistOf_AlternativeComponentId"); 
                return alternativeComponentId; 
            } 
            set 
            { 
                if ((0 > value) || (value > 99)) 
                    throw new DataValidatingException("\nAlternativeComponentId set value not between 0 and 99. Value was " + value + ".", "MixesConsistOf_AlternativeComponentId"); 
                alternativeComponentId = value; 


                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        public AgitatorSpeed DigitalAgitatorSpeed 
        { 
            get 
            { 
                // Enum.IsDefined accepts only values that have a declared name, so an integer cast
                // to AgitatorSpeed that matches no member fails here and in the setter.
                if (!Enum.IsDefined(typeof(AgitatorSpeed), digitalAgitatorSpeed)) 
                    throw new DataValidatingException("\nDigitalAgitatorSpeed property not a valid enum.", "MixesConsistOf_DigitalAgitatorSpeed"); 
                return digitalAgitatorSpeed; 
            } 
            set 
            { 
                if (!Enum.IsDefined(typeof(AgitatorSpeed), value)) 
                    throw new DataValidatingException("\nDigitalAgitatorSpeed set value not a valid enum. Value was " + value + ".", "MixesConsistOf_DigitalAgitatorSpeed"); 
                digitalAgitatorSpeed = value; 


                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        public int AnalogAgitatorSpeed 
        { 
            get 
            { 
                // 0 to 100 inclusive, one wider than the 0 to 99 used for the component ids.
                if ((0 > analogAgitatorSpeed) || (analogAgitatorSpeed > 100)) 
                    throw new DataValidatingException("\nAnalogAgitatorSpeed property not between 0 and 100.", "MixesConsistOf_AnalogAgitatorSpeed"); 
                return analogAgitatorSpeed; 
            } 
            set 
            { 
                if ((0 > value) || (value > 100)) 
                    throw new DataValidatingException("\nAnalogAgitatorSpeed set value not between 0 and 100. Value was " + value + ".", "MixesConsistOf_AnalogAgitatorSpeed"); 
                analogAgitatorSpeed = value; 


                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        public int FK_Mixes_ID 
        { 
            get 
            { 
                // Mix keys are limited to 0 to 50 inclusive; 51 throws.
                if ((0 > fK_Mixes_ID) || (fK_Mixes_ID > 50)) 
                    throw new DataValidatingException("\nFK_Mixes_ID property not between 0 and 50.", "MixesConsistOf_FK_Mixes_ID"); 
                return fK_Mixes_ID; 
            } 
            set 
            { 
                if ((0 > value) || (value > 50)) 
                    throw new DataValidatingException("\nFK_Mixes_ID set value not between 0 and 50. Value was " + value + ".", "MixesConsistOf_FK_Mixes_ID"); 
                fK_Mixes_ID = value; 


                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        public int FK_Component_ID 
        { 
            get 
            { 
                if ((0 > fK_Component_ID) || (fK_Component_ID > 99)) 
                    throw new DataValidatingException("\nFK_Component_ID property not between 0 and 99.", "MixesConsistOf_FK_Component_ID"); 
                return fK_Component_ID; 
            } 
            set 
            { 
                if ((0 > value) || (value > 99)) 
                    throw new DataValidatingException("\nFK_Component_ID set value not between 0 and 99. Value was " + value + ".", "MixesConsistOf_FK_Component_ID"); 
                fK_Component_ID = value; 


                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        /// <summary>
        /// Calculated and actual intake share ComponentAmount's range of 0 to 99999.999.
        /// </summary>
        public double LastIntakeCalculatedKg 
        { 
            get 
            { 
                if ((0 > lastIntakeCalculatedKg) || (lastIntakeCalculatedKg > 99999.999)) 
                    throw new DataValidatingException("\nLastIntakeCalculatedKg property not between 0 and 99.999,999.", "MixesConsistOf_LastIntakeCalculatedKg"); 
                return lastIntakeCalculatedKg; 
            } 
            set 
            { 
                if ((0 > value) || (value > 99999.999)) 
                    throw new DataValidatingException("\nLastIntakeCalculatedKg set value not between 0 and 99.999,999. Value was " + value + ".", "MixesConsistOf_LastIntakeCalculatedKg"); 
                lastIntakeCalculatedKg = value; 


                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        public double LastIntakeActualKg 
        { 
            get 
            { 
                if ((0 > lastIntakeActualKg) || (lastIntakeActualKg > 99999.999)) 
                    throw new DataValidatingException("\nLastIntakeActualKg property not between 0 and 99.999,999.", "MixesConsistOf_LastIntakeActualKg"); 
                return lastIntakeActualKg; 
            } 
            set 
            { 
                if ((0 > value) || (value > 99999.999)) 
                    throw new DataValidatingException("\nLastIntakeActualKg set value not between 0 and 99.999,999. Value was " + value + ".", "MixesConsistOf_LastIntakeActualKg"); 
                lastIntakeActualKg = value; 


                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        public DateTime DatoTid 
        { 
            get 
            { 
                if ((0 > datoTid.Hour) || (datoTid.Hour > 23) || (0 > datoTid.Minute) || (datoTid.Minute > 59)) 
                    throw new DataValidatingException("\nDatoTid property not a valid DateTime objekt.", "MixesConsistOf_DatoTid"); 
                return datoTid; 
            } 
            set 
            { 
                if ((0 > value.Hour) || (value.Hour > 23) || (0 > value.Minute) || (value.Minute > 59)) 
                    throw new DataValidatingException("\nDatoTid set value not a valid DateTime objekt.", "MixesConsistOf_DatoTid"); 
                datoTid = value; 


                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        /// <summary>
        /// Unlike the other values, this flag is not checked and its setter raises no ListChanged
        /// event.
        /// </summary>
        public bool UpdateMixtureAtComponentEmpty 
        { 
            get 
            { 
                return updateMixtureAtComponentEmpty; 
            } 
            set 
            { 
                updateMixtureAtComponentEmpty = value; 
            } 
        } 

        public string ColorComponent 
        { 
            get 
            { 
                return colorComponent; 
            } 
            set 
            { 
                // Every single quote is removed, so a'b is stored as ab; a null value throws
                // NullReferenceException from Replace.
                value = value.Replace("'", ""); 
                colorComponent = value; 

                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        public string ComponentName 
        { 
            get 
            { 
                return componentName; 
            } 
            set 
            { 
                // Quotes are stripped as in ColorComponent before the value is stored and the
                // change is reported.
                value = value.Replace("'", ""); 
                componentName = value; 

                if (m_list != null) 
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this))); 

            } 
        } 

        /// <summary>
        /// Always reports true, and assignments are discarded.
        /// </summary>
        public bool IsActive 
        { 
            get 
            { 
                return true; 
            } 
            set 
            { 
            } 
        } 
        #endregion // End of Properties 


        /// <summary>
        /// Copies through the getters, so an out-of-range field makes clone throw. The copy is
        /// built by the typed constructor and gets the two strings afterwards. It has no m_list, so
        /// it belongs to no list and raises no events until it is inserted.
        /// </summary>
        public MixesConsistOf clone() 
        { 
            MixesConsistOf mixesConsistOf = new MixesConsistOf( 
            this.Id, 
            this.ComponentAmount, 
            this.AlternativeComponentId, 
            this.DigitalAgitatorSpeed, 
            this.AnalogAgitatorSpeed, 
            this.LastIntakeCalculatedKg, 
            this.LastIntakeActualKg, 
            this.FK_Mixes_ID, 
            this.FK_Component_ID, 
            this.DatoTid, 
            this.UpdateMixtureAtComponentEmpty 
            ); 
            mixesConsistOf.ColorComponent = this.ColorComponent; 
            mixesConsistOf.ComponentName = this.ComponentName; 

            return mixesConsistOf; 
        } 

        protected virtual void InvokeListChanged(ListChangedEventArgs e) 
        { 
            // m_list must hold a MixesConsistOfList_Adv; that list drops the event while it is in
            // batch initialization.
            if (m_list != null) 
                ((MixesConsistOfList_Adv)m_list).InvokeOnListChanged(e); 

        } 


        #region Deserialization Constructor 
        /// <summary>
        /// The runtime calls this constructor because the class implements ISerializable; field
        /// initializers such as colorComponent = "-1" run before the helper is called.
        /// </summary>
        public MixesConsistOf(SerializationInfo info, StreamingContext context) 
        { 
            SerializationHelper.deserializeObject(info, this); 
        } 

        #endregion 

        #region ISerializable Members 

        /// <summary>
        /// Counterpart of the deserialization constructor; both delegate to SerializationHelper.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context) 
        { 
            SerializationHelper.serializeObject(info, this); 
        } 

        #endregion 
    } 
} 
