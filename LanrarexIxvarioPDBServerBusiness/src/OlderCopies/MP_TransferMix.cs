/*
 * Describes a program step that transfers mix to a receiver tank. On top of the ProgramLine data
 * it adds a receiver tank number, a pcid, an outlet id and the receiver tank's own digital
 * agitator speed. The single value constructor takes every value as int and casts the type and
 * both agitator speeds to enums, and clone turns them back into ints to rebuild the object through
 * it. Serialization goes to SerializationHelper, and none of the added properties checks its
 * value.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
  [Serializable]
  public class MP_TransferMix: ProgramLine, ISerializable
 {
    /// <summary>
    /// Defaults to 1 while the other numbers start at 0, so a default-constructed line names tank
    /// 1; the receiver agitator starts at STOP.
    /// </summary>
    private int              receiverTank                        =  1 ;
    private int              receiverTankPcid                    =  0 ;
    private int              outletId                            =  0 ;
    private AgitatorSpeed   receiverTankDigitalAgitatorSpeed   = AgitatorSpeed.STOP;

    public MP_TransferMix()
    {
    }

    public MP_TransferMix( int dbId, int dbType, int dbStepNumber, int dbScaleId, int dbDigitalAgitatorSpeed, int dbAnalogAgitatorSpeed, int dbFK_ProgramProcess_Number, int dbIsActive, int dbReceiverTank, int dbReceiverTankPcid, int dbOutletId, int dbReceiverTankDigitalAgitatorSpeed )
    {
      this.Id = dbId;
      this.Type = (ProgramLineType)dbType;
      this.StepNumber = dbStepNumber;
      this.ScaleId = dbScaleId;
      this.FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
      this.IsActive = dbIsActive;
      this.DigitalAgitatorSpeed = (AgitatorSpeed)dbDigitalAgitatorSpeed;
      this.AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
      this.ReceiverTank = dbReceiverTank;
      this.ReceiverTankPcid = dbReceiverTankPcid;
      this.OutletId = dbOutletId;
      // The cast does not check that the int names an AgitatorSpeed member, and the property
      // setter stores whatever it gets.
      this.ReceiverTankDigitalAgitatorSpeed = (AgitatorSpeed)dbReceiverTankDigitalAgitatorSpeed;
    }

    public int ReceiverTank
    {
      get{ return this.receiverTank; }
      set{ this.receiverTank = value; }
    }

    public int ReceiverTankPcid
    {
      get{ return this.receiverTankPcid; }
      set{ this.receiverTankPcid = value; }
    }

    public int OutletId
    {
      get{ return this.outletId; }
      set{ this.outletId = value; }
    }

   public AgitatorSpeed ReceiverTankDigitalAgitatorSpeed
   {
     get{ return this.receiverTankDigitalAgitatorSpeed; }
     set{ this.receiverTankDigitalAgitatorSpeed = value; }
   }

    #region ICloneable-Members
    public override ProgramLine clone()
    {
      // All three enum values are cast to int only to match the constructor, which casts them
      // straight back, so the copy holds the same values.
      MP_TransferMix temp = new MP_TransferMix(this.Id,
                                               (int) this.Type,
                                               this.StepNumber,
                                               this.ScaleId,
                                               (int) this.DigitalAgitatorSpeed,
                                               this.AnalogAgitatorSpeed,
                                               this.FK_ProgramProcess_Number,
                                               this.IsActive,
                                               this.ReceiverTank,
                                               this.ReceiverTankPcid,
                                               this.OutletId,
                                               (int)this.ReceiverTankDigitalAgitatorSpeed
                                              );
      return temp;
    }
    #endregion

    #region ISerializable-Members
    public MP_TransferMix( SerializationInfo info, StreamingContext context )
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
