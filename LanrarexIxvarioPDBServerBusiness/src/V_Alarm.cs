/*
 * Carries one alarm record, a room byte and an alarm message. When the record is linked to a
 * parent list through m_list, each property change is reported to that list as ItemChanged at the
 * record's current position in the list. Serialization runs in both directions through
 * SerializationHelper.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]

    public class V_Alarm : ISerializable
    {
        public V_Alarm() { }

        private byte room = 0;
        private ALARMS_EVENTS_MESSAGE alarmMessage = 0;


        /// <summary>
        /// Null means there is no parent, so the setters only store the value and raise nothing.
        /// </summary>
        [NonSerialized()]	public IList m_list; //reference to parent list for list item notifications

        public byte Room
        {
            get { return room; }
            set
            {
                room = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        public ALARMS_EVENTS_MESSAGE AlarmMessage
        {
            get { return alarmMessage; }
            set
            {
                alarmMessage = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        #region Constructor

        //Public constructors to allow strong typing when instance initializing.
        public V_Alarm(byte room, ALARMS_EVENTS_MESSAGE alarmMessage)
        {
            // Fields are written directly, skipping the setters, so constructing an item never
            // raises ListChanged.
            this.room = room;
            this.alarmMessage = alarmMessage;

        }

        #endregion


        #region Serialization

        //Deserialization Constructor.
        public V_Alarm(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion

        /// <summary>
        /// The parent is cast to V_AlarmList_Adv, so any other IList stored in m_list throws
        /// InvalidCastException on the first property change.
        /// </summary>
        protected virtual void InvokeListChanged(ListChangedEventArgs e)
        {
            if (m_list != null)
                ((V_AlarmList_Adv)m_list).InvokeOnListChanged(e);
        }
    }
}
