/*
 * Holds one program line that checks orders in a queue, with four plain integers: GoToIntake,
 * GoToPause, CheckFromId and CheckToId. The data-access constructor fills the inherited fields,
 * then sets the agitator to STOP and 0 whatever speeds are passed, and then stores the four
 * values. clone rebuilds a copy through that constructor, and serialization goes through
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Used to check log orders in queue.
    /// </summary>
    [Serializable]
    public class CheckOrderQueue : ProgramLine, ISerializable
    {
        #region Private variables

        private int goToIntake = 0;
        private int goToPause = 0;
        private int checkFromId = 0;
        private int checkToId = 0;
        
        #endregion

        #region Constructors

        public CheckOrderQueue() { }

        /// <summary>
        /// Used to create CheckOrderQueue object during Data access. Some conversion must be made from integer to appropriate enum.
        /// </summary>
        public CheckOrderQueue(
            int dbId, int dbType, int dbStepNumber, int dbScaleId, int dbDigitalAgitatorSpeed, 
            int dbAnalogAgitatorSpeed, int dbFK_ProgramProcess_Number, int dbIsActive,
            
            int dbGoToIntake, int dbGoToPause, int dbCheckFromId, int dbCheckToId)
        {

            // dbDigitalAgitatorSpeed and dbAnalogAgitatorSpeed are accepted but never read; the
            // two agitator lines below set fixed values instead.
            this.Id = dbId;
            this.Type = (ProgramLineType)dbType;
            this.StepNumber = dbStepNumber;
            this.ScaleId = dbScaleId;
            this.FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
            this.IsActive = dbIsActive;

            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.AnalogAgitatorSpeed = 0;
            // None of the four properties checks its value, so any integer, negative ones
            // included, is stored as given.
            this.GoToIntake = dbGoToIntake;
            this.GoToPause = dbGoToPause;
            this.CheckFromId = dbCheckFromId;
            this.CheckToId = dbCheckToId;
        }

        #endregion

        #region Public properties

        public int GoToIntake
        {
            get { return this.goToIntake; }
            set { this.goToIntake = value; }
        }

        public int GoToPause
        {
            get { return this.goToPause; }
            set { this.goToPause = value; }
        }

        public int CheckFromId
        {
            get { return this.checkFromId; }
            set { this.checkFromId = value; }
        }

        public int CheckToId
        {
            get { return this.checkToId; }
            set { this.checkToId = value; }
        }			

	    #endregion

        public override ProgramLine clone()
        {
            // Type is cast to int here and back to ProgramLineType by the constructor. The
            // agitator speeds passed here are dropped there, so the copy always has STOP and 0.
            CheckOrderQueue tmp = new CheckOrderQueue(
                this.Id,
                (int)this.Type,
                this.StepNumber,
                this.ScaleId,
                (int)this.DigitalAgitatorSpeed,
                this.AnalogAgitatorSpeed,
                this.FK_ProgramProcess_Number,
                this.IsActive,
                this.GoToIntake,
                this.GoToPause,
                this.CheckFromId,
                this.CheckToId);
            return tmp;
        }

        #region ISerializable Members

        public CheckOrderQueue(SerializationInfo info, StreamingContext context)
        {
            // Restoring the fields is left entirely to SerializationHelper.
            SerializationHelper.deserializeObject(info, this);
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing the fields is left entirely to SerializationHelper.
            SerializationHelper.serializeObject(info, this);
        }

        #endregion

        #endregion
    }
}
