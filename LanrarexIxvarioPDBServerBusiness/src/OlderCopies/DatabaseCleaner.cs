/*
 * Holds a program line with no settings of its own, only the inherited id, type, step number,
 * process number and active flag. Both constructors set the digital agitator to STOP and leave
 * ScaleId unassigned. clone copies through the typed constructor, and serialization goes through
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class DatabaseCleaner : ProgramLine, ISerializable
    {
        #region Constructors

        public DatabaseCleaner() { }

        public DatabaseCleaner(int id, int type, int stepNumber,
            int fK_ProgramProcess_Number, int isActive)
        {
            // Data-access version: the integer type is cast to ProgramLineType with no check in
            // this constructor.
            this.Id = id;
            this.Type = (ProgramLineType)type;
            // There is no parameter for the agitator, so it is always set to STOP.
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.StepNumber = stepNumber;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
        }

        public DatabaseCleaner(int id, ProgramLineType type, int stepNumber,
            int fK_ProgramProcess_Number, int isActive)
        {
            this.Id = id;
            this.Type = type;
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.StepNumber = stepNumber;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
        }

        #endregion

        public override ProgramLine clone()
        {
            // The typed constructor sets STOP itself, so the copy gets STOP even if the source's
            // DigitalAgitatorSpeed was changed after it was built.
            DatabaseCleaner tmp = new DatabaseCleaner(
                this.Id,
                this.Type,
                this.StepNumber,
                this.FK_ProgramProcess_Number,
                this.IsActive);
            return tmp;
        }

        #region ISerializable Members

        public DatabaseCleaner(SerializationInfo info, StreamingContext context)
        {
            // Restoring the fields is left to SerializationHelper.
            SerializationHelper.deserializeObject(info, this);
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }

        #endregion

        #endregion
    }
}
