/*
 * Reference holds a numbered, named entry with a status, and it validates each value when it is
 * set and again when it is read. When its public m_list field points to a ReferenceList_Adv, every
 * property change raises an ItemChanged notification through that list at the entry's current
 * index. Copies made by clone are detached from any list. Serialization in both directions goes
 * through SerializationHelper.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using System;
    using System.Collections;
    using System.Runtime.Serialization;
    using System.ComponentModel;

	[ Serializable ]
	public class Reference : ISerializable
    {
        /// <summary>
        /// The int status is cast without a check, but the Status setter then runs Enum.IsDefined,
        /// so an undefined number throws DataValidatingException. m_list is still null here, so no
        /// notifications fire during construction.
        /// </summary>
        public Reference
        (
            int dbReferenceNo,
            string dbName,
            int dbStatus
        )
        {
            ReferenceNo = dbReferenceNo;
            Name = dbName;
            Status = (REFERENCE_STATUS) dbStatus;
        }

        public Reference
            (
                int dbReferenceNo,
                string dbName,
                REFERENCE_STATUS dbStatus
            )
        {
            ReferenceNo = dbReferenceNo;
            Name = dbName;
            Status = dbStatus;
        }

        public Reference()
        {			
        }

        public int ReferenceNo
        {
            get
            {
                // The stored field is checked on read as well, so a value that reached it without
                // the setter throws here. The accepted range is 0 to 299 inclusive: 299 passes and
                // 300 throws.
                if(0 > referenceNo || referenceNo > 299)
                {
                    throw new DataValidatingException("\nReferenceNo property not between 0 and 99." ,"Reference_ReferenceNo");
                }
                return 
                    referenceNo;
            }
            set
            {
                if(0 > value || value > 299)
                {
                    throw new DataValidatingException("\nReferenceNo set value not between 0 and 99. Value was " + value + "." ,"Reference_ReferenceNo");
                }
                referenceNo = value;
                // IndexOf returns -1 when this entry is not in the list, and the notification is
                // still sent with that index.
                if(m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
            }
        }
        public string Name
        {
            get
            {
                return 
                    name;
            }
            set
            {
                // Every single quote is stripped, so "a'b" is stored as "ab". A null value throws
                // NullReferenceException from Replace before anything is stored.
                value = value.Replace("'","");
                name = value;
                if(m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
            }
        }
        public REFERENCE_STATUS Status
        {
            get
            {
                if(!Enum.IsDefined(typeof(REFERENCE_STATUS),status))
                {
                    throw new DataValidatingException("\nStatus property not a valid enum. " ,"Reference_Status");
                }
                return 
                    status;
            }
            set
            {
                if(!Enum.IsDefined(typeof(REFERENCE_STATUS),value))
                {
                    throw new DataValidatingException("\nStatus set value not a valid enum. Value was " + value + "." ,"Reference_Status");
                }
                status = value;
                if(m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// The values are read through the validating getters, so an invalid stored value throws
        /// here. The copy has no m_list and raises no notifications.
        /// </summary>
        public Reference clone()
        {
            return new Reference(ReferenceNo,Name,Status);	
        }

        /// <summary>
        /// The cast requires m_list to be a ReferenceList_Adv, and any other IList gives an
        /// InvalidCastException when a property changes.
        /// </summary>
        public virtual void InvokeListChanged(ListChangedEventArgs e)
        {
            if(m_list != null)
                ((ReferenceList_Adv)m_list).InvokeOnListChanged(e);
        }

        //
        //Custom serialization
        //
        private int referenceNo;
        private string name = "";
        private REFERENCE_STATUS status;

        /// <summary>
        /// The property setters and InvokeListChanged skip all notifications while this field is
        /// null.
        /// </summary>
        [NonSerialized ]
        public IList m_list = null;

        public Reference(SerializationInfo info, StreamingContext context)
        { SerializationHelper.deserializeObject(info, this); }
        public void GetObjectData(SerializationInfo info, StreamingContext context) 
        { SerializationHelper.serializeObject(info, this); }
	}
}
