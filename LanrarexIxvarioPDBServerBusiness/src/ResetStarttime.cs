/*
 * Represents a program line with no fields beyond those of ProgramLine. It is built from raw ints
 * or typed values, copied by clone and serialized through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class ResetStarttime : ProgramLine, ISerializable
    {
        #region Constructors
        public ResetStarttime()
        {

        }

        /// <summary>
        /// Both enum ints are cast unchecked, so a value with no matching member is kept as is.
        /// Unlike the other int overloads in these files, this one takes the digital agitator speed
        /// from its argument.
        /// </summary>
        public ResetStarttime(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed,
                        int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive)
        {
            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;

        }

        public ResetStarttime(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed,
                        int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive)
        {
            Id = id;
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = digitalAgitatorSpeed;
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
        }

        #endregion

        /// <summary>
        /// Copies every value through the typed constructor, which stores each argument unchanged.
        /// </summary>
        public override ProgramLine clone()
        {
            return new ResetStarttime(Id, Type, StepNumber, ScaleId, DigitalAgitatorSpeed,
                AnalogAgitatorSpeed, FK_ProgramProcess_Number, IsActive);
        }

        #region ISerializable Members

        /// <summary>
        /// Runtime deserialization path that works together with GetObjectData below, since both
        /// delegate to SerializationHelper.
        /// </summary>
        public ResetStarttime(SerializationInfo info, StreamingContext context)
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
