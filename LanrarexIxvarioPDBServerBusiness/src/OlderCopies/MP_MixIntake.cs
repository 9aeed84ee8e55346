/*
 * Describes a program step that carries a preparation start mode and a source and target mix-silo
 * number on top of the ProgramLine data. The three value constructors take raw ints, typed values,
 * or typed values without an id. All three assign PreparationStart through its setter, so an
 * undefined PREPARATIONTYPE throws DataValidatingException during construction. clone reads the
 * properties and rebuilds the object through the typed constructor, and serialization is delegated
 * to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
  [Serializable]
  public class MP_MixIntake: ProgramLine, ISerializable
  {
    /// <summary>
    /// Starts at NONE, a declared member, so a default-constructed object passes the
    /// PreparationStart getter check.
    /// </summary>
    private PREPARATIONTYPE preparationStart = PREPARATIONTYPE.NONE;
    private int              mixSiloFrom          =  0 ;
    private int              mixSiloTo            =  0 ;

    public MP_MixIntake()
    {
    }

    /// <summary>
    /// Only type and digitalAgitatorSpeed are cast from int here; preparationStart already arrives
    /// as an enum and is checked by its setter.
    /// </summary>
    public MP_MixIntake( int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, PREPARATIONTYPE preparationStart, int mixSiloFrom, int mixSiloTo )
    {
      this.Id = id;
      this.Type = (ProgramLineType)type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
      this.AnalogAgitatorSpeed = analogAgitatorSpeed;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.PreparationStart = preparationStart;
      this.MixSiloFrom = mixSiloFrom;
      this.MixSiloTo = mixSiloTo;
    }

    /// <summary>
    /// Typed counterpart of the int constructor: no casts, but PreparationStart is still checked by
    /// its setter.
    /// </summary>
    public MP_MixIntake( int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, PREPARATIONTYPE preparationStart, int mixSiloFrom, int mixSiloTo )
    {
      this.Id = id;
      this.Type = type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
      this.AnalogAgitatorSpeed = analogAgitatorSpeed;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.PreparationStart = preparationStart;
      this.MixSiloFrom = mixSiloFrom;
      this.MixSiloTo = mixSiloTo;
    }

    /// <summary>
    /// Leaves Id unassigned, so it keeps whatever value the ProgramLine part starts with.
    /// </summary>
    public MP_MixIntake( ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, PREPARATIONTYPE preparationStart, int mixSiloFrom, int mixSiloTo )
    {
      this.Type = type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
      this.AnalogAgitatorSpeed = analogAgitatorSpeed;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.PreparationStart = preparationStart;
      this.MixSiloFrom = mixSiloFrom;
      this.MixSiloTo = mixSiloTo;
    }

    /// <summary>
    /// The check runs on read as well as on write. If the field ever holds an undefined value by a
    /// path that skips the setter, reading it throws instead of returning it.
    /// </summary>
    public PREPARATIONTYPE PreparationStart
    {
      get
      {
        if( !Enum.IsDefined( typeof( PREPARATIONTYPE ), this.preparationStart ) )
          throw new DataValidatingException( "\nPreparationStart property not a valid enum.", "MP_MixIntake_PreparationStart" );
        return this.preparationStart;
      }
      set
      {
        if( !Enum.IsDefined( typeof( PREPARATIONTYPE ), value ) )
          throw new DataValidatingException( "\nPreparationStart set value not a valid enum. Value was " + value + ".", "MP_MixIntake_PreparationStart" );
        this.preparationStart = value;
      }
    }

    /// <summary>
    /// MixSiloFrom and MixSiloTo take any int, with no range check and no check of one against the
    /// other.
    /// </summary>
    public int MixSiloFrom
    {
      get{ return this.mixSiloFrom; }
      set{ this.mixSiloFrom = value; }
    }

    public int MixSiloTo
    {
      get{ return this.mixSiloTo; }
      set{ this.mixSiloTo = value; }
    }

    #region ICloneable-Members
    public override ProgramLine clone()
    {
      // Reading PreparationStart here re-runs the enum check, so cloning an object whose field
      // holds an undefined value throws rather than copying it.
      MP_MixIntake temp = new MP_MixIntake( this.Id,
                                          this.Type,
                                          this.StepNumber,
                                          this.ScaleId,
                                          this.DigitalAgitatorSpeed,
                                          this.AnalogAgitatorSpeed,
                                          this.FK_ProgramProcess_Number,
                                          this.IsActive,
                                          this.PreparationStart,
                                          this.MixSiloFrom,
                                          this.MixSiloTo );
      return temp;
    }
    #endregion

    #region ISerializable-Members
    /// <summary>
    /// Field initializers run before this body, so any field SerializationHelper leaves untouched
    /// stays at NONE or 0.
    /// </summary>
    public MP_MixIntake( SerializationInfo info, StreamingContext context )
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
