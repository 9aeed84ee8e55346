/*
 * A ProgramLine subtype that adds no state of its own. It can be built from raw ints or from typed
 * values, copied through clone, and persisted through the ISerializable pattern. Both
 * serialization directions hand the whole object to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class DF_MoveMixture : ProgramLine, ISerializable
    {
        public DF_MoveMixture() 
        {
        }

        /// <summary>
        /// Takes the line type as a raw int and casts it to ProgramLineType without checking that
        /// the value is a defined member. Only the inherited properties are set here.
        /// </summary>
        public DF_MoveMixture(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive) 
        {
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.AnalogAgitatorSpeed = 0;
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
        }

        /// <summary>
        /// Typed overload, and the constructor that clone uses to build its copy.
        /// </summary>
        public DF_MoveMixture(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive) 
        {
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.AnalogAgitatorSpeed = 0;
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
        }

        /// <summary>
        /// Returns a separate new instance built from the current inherited property values through
        /// the typed constructor.
        /// </summary>
        public override ProgramLine clone()
        {
            return new DF_MoveMixture(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive);
        }

        /// <summary>
        /// Deserialization constructor called by the formatter. The instance is filled by
        /// SerializationHelper from info rather than through the other constructors' assignments.
        /// </summary>
        public DF_MoveMixture(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Pairs with the deserialization constructor above: the entries SerializationHelper writes
        /// into info here are what it reads back there.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}
