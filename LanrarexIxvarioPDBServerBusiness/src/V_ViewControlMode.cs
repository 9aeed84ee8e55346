/*
 * Holds the control settings for one room. These are an active mode plus four groups (pre-washing,
 * washing, empty, heat) that each have the same eight values in the same order: output, VSpeed,
 * heat, alarm low, alarm high, wash on, wash off and alarm. Every property is a plain get and set
 * with no checks and no notification, so changes stay silent even when m_list is set.
 * InvokeListChanged forwards an event to the parent list, but nothing in this class calls it, so
 * only a derived class reaches it. Serialization goes through SerializationHelper in both
 * directions.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The Serializable attribute is still needed alongside ISerializable, because runtime
    /// formatters reject the type without it even though GetObjectData supplies the data.
    /// </summary>
    [Serializable()]
    public class V_ViewControlMode : V_Changed, ISerializable
    {
        private byte roomNo = 0;
        /// <summary>
        /// The literal 0 converts implicitly to any enum, so activeMode and each OnOff field start
        /// at the enum's zero value even if no named member equals zero.
        /// </summary>
        private VentilationMode activeMode = 0;
        /// <summary>
        /// Pre-washing group: six byte settings and two OnOff flags. The washing, empty and heat
        /// groups below repeat this layout field for field, so a new setting must be added to all
        /// four.
        /// </summary>
        private byte preWashingOutput = 0;
        private OnOff preWashingVSpeed = 0;
        private byte preWashingHeat = 0;
        private byte preWashingAlarmLow = 0;
        private byte preWashingAlarmHigh = 0;
        private byte preWashingWashOn = 0;
        private byte preWashingWashOff = 0;
        private OnOff preWashingAlarm = 0;
        private byte washingOutput = 0;
        private OnOff washingVSpeed = 0;
        private byte washingHeat = 0;
        private byte washingAlarmLow = 0;
        private byte washingAlarmHigh = 0;
        private byte washingWashOn = 0;
        private byte washingWashOff = 0;
        private OnOff washingAlarm = 0;
        private byte emptyOutput = 0;
        private OnOff emptyVSpeed = 0;
        private byte emptyHeat = 0;
        private byte emptyAlarmLow = 0;
        private byte emptyAlarmHigh = 0;
        private byte emptyWashOn = 0;
        private byte emptyWashOff = 0;
        private OnOff emptyAlarm = 0;
        private byte heatOutput = 0;
        private OnOff heatVSpeed = 0;
        private byte heatHeat = 0;
        private byte heatAlarmLow = 0;
        private byte heatAlarmHigh = 0;
        private byte heatWashOn = 0;
        private byte heatWashOff = 0;
        private OnOff heatAlarm = 0;

        /// <summary>
        /// Public and assigned nowhere in this class, so it stays null unless outside code sets it,
        /// and InvokeListChanged does nothing while it is null.
        /// </summary>
        [NonSerialized()] public IList m_list; //reference to parent list for list item notifications
        #region Constructor

        /// <summary>
        /// Leaves every field, including roomNo, at zero.
        /// </summary>
        public V_ViewControlMode() { }

        //Public constructors to allow strong typing when instance initializing.
        public V_ViewControlMode(byte roomNo)
        {
            // Only the room is set; all mode settings stay zero until their setters run.
            this.roomNo = roomNo;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Stores the value as given; an enum property accepts any cast integer, e.g.
        /// (VentilationMode)99, since C# does not range-check enums.
        /// </summary>
        public VentilationMode ActiveMode
        {
            get { return activeMode; }
            set
            {
                activeMode = value;
            }
        }
        /// <summary>
        /// Byte properties cover 0 to 255 by type alone; a caller casting an int in an unchecked
        /// context wraps it, so (byte)300 is stored as 44.
        /// </summary>
        public byte PreWashingOutput
        {
            get { return preWashingOutput; }
            set
            {
                preWashingOutput = value;
            }
        }
        public OnOff PreWashingVSpeed
        {
            get { return preWashingVSpeed; }
            set
            {
                preWashingVSpeed = value;
            }
        }
        public byte PreWashingHeat
        {
            get { return preWashingHeat; }
            set
            {
                preWashingHeat = value;
            }
        }
        public byte PreWashingAlarmLow
        {
            get { return preWashingAlarmLow; }
            set
            {
                preWashingAlarmLow = value;
            }
        }
        public byte PreWashingAlarmHigh
        {
            get { return preWashingAlarmHigh; }
            set
            {
                preWashingAlarmHigh = value;
            }
        }
        public byte PreWashingWashOn
        {
            get { return preWashingWashOn; }
            set
            {
                preWashingWashOn = value;
            }
        }
        public byte PreWashingWashOff
        {
            get { return preWashingWashOff; }
            set
            {
                preWashingWashOff = value;
            }
        }
        public OnOff PreWashingAlarm
        {
            get { return preWashingAlarm; }
            set
            {
                preWashingAlarm = value;
            }
        }
        /// <summary>
        /// Washing settings, with the same eight members in the same order as the pre-washing ones.
        /// </summary>
        public byte WashingOutput
        {
            get { return washingOutput; }
            set
            {
                washingOutput = value;
            }
        }
        public OnOff WashingVSpeed
        {
            get { return washingVSpeed; }
            set
            {
                washingVSpeed = value;
            }
        }
        public byte WashingHeat
        {
            get { return washingHeat; }
            set
            {
                washingHeat = value;
            }
        }
        public byte WashingAlarmLow
        {
            get { return washingAlarmLow; }
            set
            {
                washingAlarmLow = value;
            }
        }
        public byte WashingAlarmHigh
        {
            get { return washingAlarmHigh; }
            set
            {
                washingAlarmHigh = value;
            }
        }
        public byte WashingWashOn
        {
            get { return washingWashOn; }
            set
            {
                washingWashOn = value;
            }
        }
        public byte WashingWashOff
        {
            get { return washingWashOff; }
            set
            {
                washingWashOff = value;
            }
        }
        public OnOff WashingAlarm
        {
            get { return washingAlarm; }
            set
            {
                washingAlarm = value;
            }
        }
        /// <summary>
        /// Empty settings, following the same layout again.
        /// </summary>
        public byte EmptyOutput
        {
            get { return emptyOutput; }
            set
            {
                emptyOutput = value;
            }
        }
        public OnOff EmptyVSpeed
        {
            get { return emptyVSpeed; }
            set
            {
                emptyVSpeed = value;
            }
        }
        public byte EmptyHeat
        {
            get { return emptyHeat; }
            set
            {
                emptyHeat = value;
            }
        }
        public byte EmptyAlarmLow
        {
            get { return emptyAlarmLow; }
            set
            {
                emptyAlarmLow = value;
            }
        }
        public byte EmptyAlarmHigh
        {
            get { return emptyAlarmHigh; }
            set
            {
                emptyAlarmHigh = value;
            }
        }
        public byte EmptyWashOn
        {
            get { return emptyWashOn; }
            set
            {
                emptyWashOn = value;
            }
        }
        public byte EmptyWashOff
        {
            get { return emptyWashOff; }
            set
            {
                emptyWashOff = value;
            }
        }
        public OnOff EmptyAlarm
        {
            get { return emptyAlarm; }
            set
            {
                emptyAlarm = value;
            }
        }
        /// <summary>
        /// Heat group, the last of the four with the same eight members.
        /// </summary>
        public byte HeatOutput
        {
            get { return heatOutput; }
            set
            {
                heatOutput = value;
            }
        }
        public OnOff HeatVSpeed
        {
            get { return heatVSpeed; }
            set
            {
                heatVSpeed = value;
            }
        }
        public byte HeatHeat
        {
            get { return heatHeat; }
            set
            {
                heatHeat = value;
            }
        }
        public byte HeatAlarmLow
        {
            get { return heatAlarmLow; }
            set
            {
                heatAlarmLow = value;
            }
        }
        public byte HeatAlarmHigh
        {
            get { return heatAlarmHigh; }
            set
            {
                heatAlarmHigh = value;
            }
        }
        public byte HeatWashOn
        {
            get { return heatWashOn; }
            set
            {
                heatWashOn = value;
            }
        }
        public byte HeatWashOff
        {
            get { return heatWashOff; }
            set
            {
                heatWashOff = value;
            }
        }
        public OnOff HeatAlarm
        {
            get { return heatAlarm; }
            set
            {
                heatAlarm = value;
            }
        }

        /// <summary>
        /// Same roomNo that the one-argument constructor sets; changing it here leaves the mode
        /// settings untouched.
        /// </summary>
        public byte RoomNo
        {
            get { return roomNo; }
            set
            {
                roomNo = value;
            }
        }

        #endregion

        #region Serialization

        //Deserialization Constructor.
        public V_ViewControlMode(SerializationInfo info, StreamingContext context)
        {
            // Field initializers run first, so any field that SerializationHelper does not restore
            // keeps its zero value.
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // What this writes must match what the deserialization constructor reads back, since
            // both delegate to the same helper with this instance.
            SerializationHelper.serializeObject(info, this);
        }
        #endregion

        /// <summary>
        /// Casts the parent to V_AlarmList_Adv exactly as V_Alarm does, so m_list must hold that
        /// type or the first call throws InvalidCastException; being protected virtual, a derived
        /// class can route it elsewhere.
        /// </summary>
        protected virtual void InvokeListChanged(ListChangedEventArgs e)
        {
            if (m_list != null)
                ((V_AlarmList_Adv)m_list).InvokeOnListChanged(e);
        }

    }
}
