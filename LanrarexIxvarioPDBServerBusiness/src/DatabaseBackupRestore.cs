/*
 * Represents a program line that carries only the shared ProgramLine fields and adds no data of
 * its own. Three constructors cover raw-int input, typed input with an id, and typed input without
 * one. clone copies through the typed overload that takes an id, and serialization goes through
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class DatabaseBackupRestore : ProgramLine, ISerializable
    {
        #region Constructors
        public DatabaseBackupRestore()
        {

        }

        /// <summary>
        /// The digitalAgitatorSpeed argument is ignored and STOP is stored, while the analog speed
        /// is kept. The type int is cast to ProgramLineType unchecked, so an out-of-range number is
        /// stored without complaint.
        /// </summary>
        public DatabaseBackupRestore(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed,
            int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive)
        {
            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
        }

        public DatabaseBackupRestore(int id, ProgramLineType type, int stepNumber, int scaleId, 
            AgitatorSpeed digitalAgitatorSpeed,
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

        /// <summary>
        /// Id is never assigned here, so it keeps whatever value the object already had from
        /// ProgramLine's construction.
        /// </summary>
        public DatabaseBackupRestore(ProgramLineType type, int stepNumber, int scaleId,
            AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed,
            int fK_ProgramProcess_Number, int isActive)
        {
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
        /// Unlike the int constructor, the typed overload used here keeps the digital agitator
        /// speed, so the copy matches the original in every value passed.
        /// </summary>
        public override ProgramLine clone()
        {
            return new DatabaseBackupRestore(Id, Type, StepNumber, ScaleId,
                DigitalAgitatorSpeed, AnalogAgitatorSpeed, FK_ProgramProcess_Number, IsActive);
        }

        #region ISerializable Members

        /// <summary>
        /// The runtime calls this when deserializing, and the object's values come through
        /// SerializationHelper rather than any constructor above.
        /// </summary>
        public DatabaseBackupRestore(SerializationInfo info,StreamingContext context)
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
