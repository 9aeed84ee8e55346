/*
 * Describes a pause step whose only added value is a wait time in minutes, limited to 0 to 99. The
 * value constructors set the ProgramLine data and route the time through the checked setter. clone
 * rebuilds the object through the typed constructor with the current values, and serialization is
 * delegated to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
  [Serializable]
  public class Pause: ProgramLine, ISerializable
 {
    /// <summary>
    /// Starts at 0, the lower bound, so a default-constructed pause reads back without error.
    /// </summary>
    private int              pauseTimeInMinutes  =  0;

    public Pause()
    {
    }

    /// <summary>
    /// Takes no agitator argument and sets DigitalAgitatorSpeed to STOP. type is cast to
    /// ProgramLineType, and the cast does not check that the int names a member.
    /// </summary>
    public Pause(int id, int type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive, int pauseTimeInMinutes)
    {
      this.Id = id;
      this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
      this.Type = (ProgramLineType)type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.PauseTimeInMinutes = pauseTimeInMinutes;
    }
    
    public Pause(int id, ProgramLineType type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive, int pauseTimeInMinutes)
    {
      this.Id = id;
      this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
      this.Type = type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.PauseTimeInMinutes = pauseTimeInMinutes;
    }

    /// <summary>
    /// Has no id parameter, so Id keeps the ProgramLine starting value. It also does not assign
    /// DigitalAgitatorSpeed, which keeps whatever ProgramLine starts with.
    /// </summary>
    public Pause( ProgramLineType type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive, int pauseTimeInMinutes)
    {
      this.Type = type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.PauseTimeInMinutes = pauseTimeInMinutes;
    }

    /// <summary>
    /// Range 0 to 99 inclusive on read and write: 99 is stored, while 100 or -1 throws
    /// DataValidatingException.
    /// </summary>
    public int PauseTimeInMinutes
    {
      get
      {
        if( 0 > this.pauseTimeInMinutes || this.pauseTimeInMinutes > 99 )
          throw new DataValidatingException( "\nPauseTimeInMinutes property not between 0 and 99.", "Pause_PauseTimeInMinutes" );
        return this.pauseTimeInMinutes;
      }
      set
      {
        if( 0 > value || value > 99 )
          throw new DataValidatingException( "\nPauseTimeInMinutes set value not between 0 and 99. Value was " + value + ".", "Pause_PauseTimeInMinutes" );
        this.pauseTimeInMinutes = value;
      }
    }

    #region ICloneable-Members
    public override ProgramLine clone()
    {
      // The copy gets STOP from the typed constructor, whatever DigitalAgitatorSpeed this object
      // holds. Reading PauseTimeInMinutes re-runs its range check.
      return new Pause(this.Id,
                             this.Type,
                             this.StepNumber,
                             this.ScaleId,
                             this.FK_ProgramProcess_Number,
                             this.IsActive,
                             this.PauseTimeInMinutes);
    }
    #endregion

    #region ISerializable-Members
    /// <summary>
    /// Field initializers run before this body, so a value SerializationHelper leaves untouched
    /// keeps pauseTimeInMinutes at 0.
    /// </summary>
    public Pause( SerializationInfo info, StreamingContext context )
    {
       SerializationHelper.deserializeObject( info, this );
    }

    public void GetObjectData( SerializationInfo info, StreamingContext context )
    {
       SerializationHelper.serializeObject( info, this );
    }
    #endregion ISerializable-Members
  }
}
