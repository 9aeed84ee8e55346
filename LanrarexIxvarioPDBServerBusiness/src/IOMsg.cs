/*
 * Groups one or more IODataMessage items for a transfer between two PCs, together with an id, a
 * type, an allocate flag and the outcome as ErrorCode and Succeed. Items are added through the
 * constructor or addDataMessage and read back one at a time with nextDataMessage, which keeps a
 * cursor in the object between calls. clone produces a copy with cloned items, and serialization
 * is delegated to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{	
    [Serializable]
	public class IOMsg : ISerializable
	{

        #region members
        /// <summary>
        /// number of messages in messages.
        /// </summary>
        private int count = 0;
        /// <summary>
        /// the messages.
        /// </summary>
        private ArrayList messages = new ArrayList();
        /// <summary>
        /// the message type of the messages.
        /// </summary>
        private int ioType = -1;

        /// <summary>
        /// Cursor shared by nextDataMessage and reset; null means the next read starts from the
        /// first item.
        /// </summary>
        private IEnumerator m_listEnumerator = null;

        /// <summary>
        /// the id of the transfer.
        /// </summary>
        private int id = -1;
        /// <summary>
        /// the pc from witch the msg will sent.
        /// </summary>
        private int fromPcId = -1;
        /// <summary>
        /// the pc to witch to sent.
        /// </summary>
        private int atPcId = -1;
        private bool allocate = false;
        /// <summary>
        /// the error code.
        /// </summary>
        private ERROR_CODE errorCode = ERROR_CODE.NONE;
        private bool succeed = false;
        #endregion

        public IOMsg()
        {
        }

        public IOMsg(IODataMessage data, int id, int fromPcId,int atPcId, bool allocate)
        {
            messages.Add(data);
            this.count++;
            this.Id = id;
            this.fromPcId = fromPcId;
            this.AtPcId = atPcId;
            this.Allocate = allocate;
        }

        public int Count
        {
            // The getter reports the list size, so Count matches the items held whatever the
            // setter has written to the count field.
            get{return messages.Count;}
            set{count = value;}
        }

        public int IOType
        {
            get{return ioType;}
            set{ioType = value;}
        }

        public int Id
        {
            get{ return id;}
            set{id=value;}
        }

        public int FromPcId
        {
            get{return fromPcId;}
            set{fromPcId=value;}
        }

        public int AtPcId
        {
            get{return atPcId;}
            set{atPcId=value;}
        }

        public bool Allocate
        {
            get { return allocate; }
            set { allocate = value; }
        }

        public IODataMessage nextDataMessage()
        {
            try
            {
                // Created lazily, so the first call after construction, after the end was reached,
                // or after an error begins at the first item.
                if (m_listEnumerator == null)
                {
                    m_listEnumerator = messages.GetEnumerator();
                }
                if (m_listEnumerator.MoveNext())
                {
                    return (IODataMessage)m_listEnumerator.Current;
                }
                else
                {
                    // Clearing the cursor at the end makes the next call start over; with two
                    // items the calls return item 1, item 2, null, then item 1 again.
                    m_listEnumerator = null;
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Adding to the list while iterating makes the ArrayList enumerator throw on
                // MoveNext; that lands here, the cursor is cleared and null is returned as if the
                // end were reached.
                System.Console.Out.WriteLine("IOMsg : " + ex.Message);
                m_listEnumerator = null;
                return null;
            }
        }

        public void reset()
        {
            try
            {
                // With no cursor there is nothing to rewind, and the next read starts at the first
                // item anyway.
                if (m_listEnumerator != null)
                {
                    m_listEnumerator.Reset();
                }
            }
            catch (Exception ex)
            {
                System.Console.Out.WriteLine("IOMsg : " + ex.Message);
            }
        }

        public void addDataMessage(IODataMessage msg)
        {
            // Count++ reads the list size before the add, so the count field ends equal to the new
            // list size.
            this.Count++;
            messages.Add(msg);
        }

        public bool Succeed
        {
            get { return succeed; }
            set { succeed = value; }
        }

        public ERROR_CODE ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        public ArrayList MessagesAL
        {
            get { return messages; }
            set { messages = value; }
        }

        public IOMsg clone()
        {
            // The copy gets a clone of each item but no cursor, so reading it starts at the first
            // item.
            IOMsg msg = new IOMsg();
            foreach (IODataMessage mess in messages)
            {
                msg.addDataMessage(mess.clone());
            }
            msg.Allocate = Allocate;
            msg.AtPcId = AtPcId;
            msg.ErrorCode = ErrorCode;
            msg.FromPcId = FromPcId;
            msg.Id = Id;
            msg.IOType = IOType;
            msg.Succeed = Succeed;
            return msg;
        }

        #region Serialisation
        public IOMsg(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
	}
}
