/*
 * Represents a ProgramLine step that adds a mixing time before delivery to the common program line
 * fields. The numeric constructor casts the type and the digital agitator speed to their enums and
 * assigns everything through the base class properties. clone turns those enum values back into
 * integers and calls the same constructor, so a copy carries the current base values and the
 * mixing time.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// This class to hold all data for one MixDeliveryToMixsilo entity
    /// </summary>
    [Serializable]
    public class MP_MixDeliveryToMixsilo : ProgramLine, ISerializable
    {
        #region Private members

        /// <summary>
        /// The property stores any int here, including a negative one, without a range check.
        /// </summary>
        private int mixingTimeBeforeDelivery;

        #endregion


        #region Constructor
        public MP_MixDeliveryToMixsilo()
        {
        }


        public MP_MixDeliveryToMixsilo(int id, int type, int stepNumber, int scaleId,
                                    int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int mixingTimeBeforeDelivery)
        {
            this.Id=id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.MixingTimeBeforeDelivery = mixingTimeBeforeDelivery;
        }

        #endregion

        public int MixingTimeBeforeDelivery
        {
            get
            {
                return mixingTimeBeforeDelivery;
            }
            set
            {
                mixingTimeBeforeDelivery = value;
            }
        }


        public override ProgramLine clone()
        {
            // The casts back to int match the constructor's parameters, which cast them forward
            // again, so the enum values survive the round trip unchanged.
            return new MP_MixDeliveryToMixsilo(base.Id, (int)base.Type, base.StepNumber, base.ScaleId,
            (int)base.DigitalAgitatorSpeed, base.AnalogAgitatorSpeed, base.FK_ProgramProcess_Number, base.IsActive, MixingTimeBeforeDelivery);
        }

        #region ISerializable Members
        /// <summary>
        /// Convert serializationInfo to MixDeliveryToMixsilo
        /// </summary>
        /// <param name="info">serializationInfo</param>
        /// <param name="context"></param>
        public MP_MixDeliveryToMixsilo(SerializationInfo info, StreamingContext context)
        {
            // The constructor assigns nothing itself; all state is left to
            // SerializationHelper.deserializeObject.
            SerializationHelper.deserializeObject(info, this);
        }
        /// <summary>
        /// Convert MixDeliveryToMixsilo to serializationInfo
        /// </summary>
        /// <param name="info">serializationInfo</param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
