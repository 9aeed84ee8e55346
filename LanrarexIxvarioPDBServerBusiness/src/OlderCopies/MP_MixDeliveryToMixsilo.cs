/*
 * Holds one program step that adds a mixing time before delivery to a mix silo, on top of the step
 * data kept in ProgramLine. Its value constructor takes every value as a plain int and casts Type
 * and DigitalAgitatorSpeed to their enums. clone feeds the current values back through that
 * constructor, and serialization in both directions is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
  [Serializable]
  public class MP_MixDeliveryToMixsilo: ProgramLine, ISerializable
  {
    private int        mixingTimeBeforeDelivery  =  0 ;

    public MP_MixDeliveryToMixsilo()
    {
    }

    /// <summary>
    /// Every value arrives as int, and type and digitalAgitatorSpeed are cast to their enums; the
    /// cast itself does not check that the int names an enum member, and MixingTimeBeforeDelivery
    /// is stored with no range check.
    /// </summary>
    public MP_MixDeliveryToMixsilo( int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int mixingTimeBeforeDelivery )
    {
      this.Id = id;
      this.Type = (ProgramLineType)type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
      this.AnalogAgitatorSpeed = analogAgitatorSpeed;
      this.MixingTimeBeforeDelivery = mixingTimeBeforeDelivery;
    }

    public int MixingTimeBeforeDelivery
    {
      get{ return this.mixingTimeBeforeDelivery; }
      set{ this.mixingTimeBeforeDelivery = value; }
    }

    #region ICloneable-Members
    public override ProgramLine clone()
    {
      // Type and DigitalAgitatorSpeed are cast to int only to fit the int-only constructor, which
      // casts them straight back, so the copy holds the same enum values field for field.
      MP_MixDeliveryToMixsilo temp = new MP_MixDeliveryToMixsilo(this.Id,
                                                       (int) this.Type,
                                                       this.StepNumber,
                                                       this.ScaleId,
                                                       (int) this.DigitalAgitatorSpeed,
                                                       this.AnalogAgitatorSpeed,
                                                       this.FK_ProgramProcess_Number,
                                                       this.IsActive,
                                                       this.MixingTimeBeforeDelivery
                                                      );
      return temp;
    }
    #endregion

    #region ISerializable-Members
    public MP_MixDeliveryToMixsilo( SerializationInfo info, StreamingContext context )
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
