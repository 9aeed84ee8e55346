/*
 * Builds placeholder program lines of type DEFAULT for a given step and process, and numbers them
 * from a counter shared by all instances.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class DefaultProgramLine : ProgramLine, ISerializable
    {
        /// <summary>
        /// Static counter shared by every instance in the process: the first line built gets Id 1,
        /// the next 2, and so on. It is only ever incremented.
        /// </summary>
        private static int defaultId = 1;

        public DefaultProgramLine(int stepNumber, int fK_ProgramProcess_Number)
        {
            this.Id = DefaultProgramLine.defaultId;
            this.Type = ProgramLineType.DEFAULT;
            this.StepNumber = stepNumber;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            // Incremented after the Id is taken, so each construction uses up exactly one number.
            DefaultProgramLine.defaultId++;
        }

        public override ProgramLine clone()
        {
            // Building the copy advances the shared counter, so the copy's Id is then overwritten
            // with the source's; the number used up is not given back.
            DefaultProgramLine tmp = new DefaultProgramLine(this.StepNumber, this.FK_ProgramProcess_Number);
            tmp.Id = this.Id;
            tmp.Type = this.Type;
            return tmp;
        }

        #region ISerializable Members

        public DefaultProgramLine(SerializationInfo info, StreamingContext context)
        {
            // Deserialization does not advance the shared counter.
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
