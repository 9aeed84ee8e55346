/*
 * Holds one program line that moves mix to a receiver tank. To the values kept by ProgramLine it
 * adds the tank number, ReceiverTankPcid, an outlet id, a digital agitator speed for the receiver
 * tank and a buffer-silo flag. It is built from plain database-style ints and a bool, and none of
 * its own properties validate their input. clone round-trips through that same constructor, and
 * serialization in both directions is passed to SerializationHelper.
 */
using System;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public class MP_TransferMix : ProgramLine, ISerializable
    {
        /// <summary>
        /// Starts at 1 rather than 0; the field initializer runs in every constructor, so an object
        /// built with no arguments or by deserialization also begins with tank 1 until something
        /// overwrites it.
        /// </summary>
        private int receiverTank = 1;
        private int receiverTankPcid;
        private int outletId;
        private AgitatorSpeed receiverTankDigitalAgitatorSpeed;
        private bool transferToBuffersilo;

        public MP_TransferMix()
        {
        }

        public MP_TransferMix(int dbId, int dbType, int dbStepNumber, int dbScaleId, int dbDigitalAgitatorSpeed, int dbAnalogAgitatorSpeed, int dbFK_ProgramProcess_Number, int dbIsActive,
            int dbReceiverTank, int dbReceiverTankPcid, int dbOutletId, int dbReceiverTankDigitalAgitatorSpeed, bool dbTransferToBuffersilo)
        {
            this.Id = dbId;
            this.Type = (ProgramLineType)dbType;
            this.StepNumber = dbStepNumber;
            this.ScaleId = dbScaleId;
            this.FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
            this.IsActive = dbIsActive;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)dbDigitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
            this.ReceiverTank = dbReceiverTank;
            this.ReceiverTankPcid = dbReceiverTankPcid;
            this.OutletId = dbOutletId;
            // The int is cast to AgitatorSpeed, and the ReceiverTankDigitalAgitatorSpeed setter
            // does no membership check, so any integer is kept as is.
            this.ReceiverTankDigitalAgitatorSpeed = (AgitatorSpeed)dbReceiverTankDigitalAgitatorSpeed;
            this.TransferToBuffersilo = dbTransferToBuffersilo;
        }

        public int ReceiverTank
        {
            get { return receiverTank; }
            set { receiverTank = value; }
        }


        public int ReceiverTankPcid
        {
            get { return receiverTankPcid; }
            set { receiverTankPcid = value; }
        }


        public int OutletId
        {
            get { return outletId; }
            set { outletId = value; }
        }


        public AgitatorSpeed ReceiverTankDigitalAgitatorSpeed
        {
            get { return receiverTankDigitalAgitatorSpeed; }
            set { receiverTankDigitalAgitatorSpeed = value; }
        }


        public bool TransferToBuffersilo
        {
            get { return transferToBuffersilo; }
            set { transferToBuffersilo = value; }
        }

        public override ProgramLine clone()
        {
            // The enums are cast to Int32 only so the int-typed constructor can cast them back, so
            // each value round-trips unchanged; e.g. an AgitatorSpeed stored as 2 is passed as 2
            // and restored as the same member.
            return new MP_TransferMix(this.Id, (Int32)this.Type, this.StepNumber, this.ScaleId, (Int32)this.DigitalAgitatorSpeed,
                this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.ReceiverTank, this.ReceiverTankPcid,
                this.OutletId, (Int32)this.ReceiverTankDigitalAgitatorSpeed, this.TransferToBuffersilo);
        }

        #region ISerializable Members
        public MP_TransferMix(SerializationInfo info, StreamingContext context)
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
