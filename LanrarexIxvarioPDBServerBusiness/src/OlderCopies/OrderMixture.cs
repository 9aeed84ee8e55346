/*
 * Describes an order-mixture program step: intake percentage and number, a pen range for the
 * intake calculation, a mixture number, a regulation quantity, scale and controller numbers, three
 * rest-quantity flags, a residue-free flag and two enum choices. Each int, double and enum
 * property added here checks its range or enum membership in both getter and setter, and throws
 * DataValidatingException with a message and a key on failure. Every constructor assigns through
 * these setters, so bad input stops construction, and clone reads through the getters, so a bad
 * stored value stops the copy. All three value constructors fix the digital agitator speed at
 * STOP.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
  [Serializable]
  public class OrderMixture: ProgramLine, ISerializable
 {
    private int              intakeInPercentOfDailyQuantity         =  0 ;
    private int              intakeNumber                           =  0 ;
    private int              maxIntakeAtPen                         =  0 ;
    private int              firstPenInIntakeCalculation            =  0 ;
    /// <summary>
    /// Starts at 1 while the other counters start at 0; 1 lies inside Mixture's 0 to 50 range, so a
    /// default-constructed object reads back without error.
    /// </summary>
    private int              mixture                                =  1 ;
    private int              lastPenInIntakeCalcultion              =  0 ;
    private double           regulationQuantity                     =  0.0 ;
    private int              otherScale                             =  0 ;
    private int              processControllerNo                    =  0 ;
    /// <summary>
    /// Defaults to true, unlike the other flags; isResidueFree has no initializer and so starts as
    /// false.
    /// </summary>
    private bool             calculateWithRestQuantity              = true;
    private bool             decompositionOfRestQuantityTank        = false;
    private bool             decompositionOfRestQuantityPipes       = false;
    private bool             isResidueFree;
    /// <summary>
    /// NONE and REGULAR_MIX are declared members, so the defaults pass the enum checks in the
    /// AddQuantity and IntakeMix getters.
    /// </summary>
    private ADD_QUANTITY     addQuantity                            = ADD_QUANTITY.NONE;
    private INTAKE_MIX       intakeMix                              = INTAKE_MIX.REGULAR_MIX;

    public OrderMixture()
    {
    }

    /// <summary>
    /// Takes raw ints. The three rest-quantity flags and isResidueFree go through
    /// Convert.ToBoolean, so 0 gives false and any other value, such as 2 or -1, gives true.
    /// addQuantity and intakeMix are cast and then rejected by their setters if they name no
    /// member.
    /// </summary>
    public OrderMixture( int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, double regulationQuantity, int otherScale, int processControllerNo, int calculateWithRestQuantity, int decompositionOfRestQuantityTank, int decompositionOfRestQuantityPipes, int addQuantity, int intakeMix, int isResidueFree)
    {
      this.Id = id;
      this.Type = (ProgramLineType)type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      // The digitalAgitatorSpeed argument is not read; this step always starts with its digital
      // agitator at STOP.
      this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
      this.AnalogAgitatorSpeed = analogAgitatorSpeed;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
      this.IntakeNumber = intakeNumber;
      this.MaxIntakeAtPen = maxIntakeAtPen;
      this.FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
      this.Mixture = mixture;
      this.LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
      this.RegulationQuantity = regulationQuantity;
      this.OtherScale = otherScale;
      this.ProcessControllerNo = processControllerNo;
      this.CalculateWithRestQuantity = Convert.ToBoolean(calculateWithRestQuantity);
      this.DecompositionOfRestQuantityTank = Convert.ToBoolean(decompositionOfRestQuantityTank);
      this.DecompositionOfRestQuantityPipes = Convert.ToBoolean(decompositionOfRestQuantityPipes);
      this.AddQuantity = (ADD_QUANTITY) addQuantity;
      this.IntakeMix = (INTAKE_MIX) intakeMix;
      this.IsResidueFree = Convert.ToBoolean(isResidueFree);
    }

    /// <summary>
    /// Typed counterpart of the int constructor. It needs no Convert or casts, and it likewise
    /// replaces digitalAgitatorSpeed with STOP.
    /// </summary>
    public OrderMixture( int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, double regulationQuantity, int otherScale, int processControllerNo, bool calculateWithRestQuantity, bool decompositionOfRestQuantityTank, bool decompositionOfRestQuantityPipes, ADD_QUANTITY addQuantity, INTAKE_MIX intakeMix, bool isResidueFree )
    {
      this.Id = id;
      this.Type = type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
      this.AnalogAgitatorSpeed = analogAgitatorSpeed;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
      this.IntakeNumber = intakeNumber;
      this.MaxIntakeAtPen = maxIntakeAtPen;
      this.FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
      this.Mixture = mixture;
      this.LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
      this.RegulationQuantity = regulationQuantity;
      this.OtherScale = otherScale;
      this.ProcessControllerNo = processControllerNo;
      this.CalculateWithRestQuantity = calculateWithRestQuantity;
      this.DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
      this.DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
      this.AddQuantity = addQuantity;
      this.IntakeMix = intakeMix;
      this.IsResidueFree = isResidueFree;
    }

    /// <summary>
    /// Same as the typed constructor but without an id, so Id keeps whatever value the ProgramLine
    /// part starts with.
    /// </summary>
    public OrderMixture( ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, double regulationQuantity, int otherScale, int processControllerNo, bool calculateWithRestQuantity, bool decompositionOfRestQuantityTank, bool decompositionOfRestQuantityPipes, ADD_QUANTITY addQuantity, INTAKE_MIX intakeMix, bool isResidueFree )
    {
      this.Type = type;
      this.StepNumber = stepNumber;
      this.ScaleId = scaleId;
      this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
      this.AnalogAgitatorSpeed = analogAgitatorSpeed;
      this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
      this.IsActive = isActive;
      this.IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
      this.IntakeNumber = intakeNumber;
      this.MaxIntakeAtPen = maxIntakeAtPen;
      this.FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
      this.Mixture = mixture;
      this.LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
      this.RegulationQuantity = regulationQuantity;
      this.OtherScale = otherScale;
      this.ProcessControllerNo = processControllerNo;
      this.CalculateWithRestQuantity = calculateWithRestQuantity;
      this.DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
      this.DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
      this.AddQuantity = addQuantity;
      this.IntakeMix = intakeMix;
      this.IsResidueFree = isResidueFree;
    }

    /// <summary>
    /// Accepts 0 to 100 inclusive: 100 is stored, while 101 or -1 throws. The getter repeats the
    /// test, so an out-of-range value that reached the field some other way throws on read.
    /// </summary>
    public int IntakeInPercentOfDailyQuantity
    {
      get
      {
        if( 0 > this.intakeInPercentOfDailyQuantity || this.intakeInPercentOfDailyQuantity > 100 )
          throw new DataValidatingException( "\nIntakeInPercentOfDailyQuantity property not between 0 and 100.", "OrderMixture_IntakeInPercentOfDailyQuantity" );
        return this.intakeInPercentOfDailyQuantity;
      }
      set
      {
        if( 0 > value || value > 100 )
          throw new DataValidatingException( "\nIntakeInPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", "OrderMixture_IntakeInPercentOfDailyQuantity" );
        this.intakeInPercentOfDailyQuantity = value;
      }
    }

    /// <summary>
    /// Range 0 to 4 inclusive. For example, setting 5 throws with "Value was 5." appended to the
    /// message.
    /// </summary>
    public int IntakeNumber
    {
      get
      {
        if( 0 > this.intakeNumber || this.intakeNumber > 4 )
          throw new DataValidatingException( "\nIntakeNumber property not between 0 and 4.", "OrderMixture_IntakeNumber" );
        return this.intakeNumber;
      }
      set
      {
        if( 0 > value || value > 4 )
          throw new DataValidatingException( "\nIntakeNumber set value not between 0 and 4. Value was " + value + ".", "OrderMixture_IntakeNumber" );
        this.intakeNumber = value;
      }
    }

    /// <summary>
    /// Same 0 to 100 inclusive rule as IntakeInPercentOfDailyQuantity, checked on both read and
    /// write.
    /// </summary>
    public int MaxIntakeAtPen
    {
      get
      {
        if( 0 > this.maxIntakeAtPen || this.maxIntakeAtPen > 100 )
          throw new DataValidatingException( "\nMaxIntakeAtPen property not between 0 and 100.", "OrderMixture_MaxIntakeAtPen" );
        return this.maxIntakeAtPen;
      }
      set
      {
        if( 0 > value || value > 100 )
          throw new DataValidatingException( "\nMaxIntakeAtPen set value not between 0 and 100. Value was " + value + ".", "OrderMixture_MaxIntakeAtPen" );
        this.maxIntakeAtPen = value;
      }
    }

    /// <summary>
    /// Each pen bound is checked on its own against 0 to 999; no check relates it to
    /// LastPenInIntakeCalcultion.
    /// </summary>
    public int FirstPenInIntakeCalculation
    {
      get
      {
        if( 0 > this.firstPenInIntakeCalculation || this.firstPenInIntakeCalculation > 999 )
          throw new DataValidatingException( "\nFirstPenInIntakeCalculation property not between 0 and 999.", "OrderMixture_FirstPenInIntakeCalculation" );
        return this.firstPenInIntakeCalculation;
      }
      set
      {
        if( 0 > value || value > 999 )
          throw new DataValidatingException( "\nFirstPenInIntakeCalculation set value not between 0 and 999. Value was " + value + ".", "OrderMixture_FirstPenInIntakeCalculation" );
        this.firstPenInIntakeCalculation = value;
      }
    }

    /// <summary>
    /// Range 0 to 50 inclusive, so the default of 1 and a value of 50 pass, while 51 throws.
    /// </summary>
    public int Mixture
    {
      get
      {
        if( 0 > this.mixture || this.mixture > 50 )
          throw new DataValidatingException( "\nMixture property not between 0 and 50.", "OrderMixture_Mixture" );
        return this.mixture;
      }
      set
      {
        if( 0 > value || value > 50 )
          throw new DataValidatingException( "\nMixture set value not between 0 and 50. Value was " + value + ".", "OrderMixture_Mixture" );
        this.mixture = value;
      }
    }

    /// <summary>
    /// Same 0 to 999 inclusive rule as FirstPenInIntakeCalculation, tested independently of it.
    /// </summary>
    public int LastPenInIntakeCalcultion
    {
      get
      {
        if( 0 > this.lastPenInIntakeCalcultion || this.lastPenInIntakeCalcultion > 999 )
          throw new DataValidatingException( "\nLastPenInIntakeCalcultion property not between 0 and 999.", "OrderMixture_LastPenInIntakeCalcultion" );
        return this.lastPenInIntakeCalcultion;
      }
      set
      {
        if( 0 > value || value > 999 )
          throw new DataValidatingException( "\nLastPenInIntakeCalcultion set value not between 0 and 999. Value was " + value + ".", "OrderMixture_LastPenInIntakeCalcultion" );
        this.lastPenInIntakeCalcultion = value;
      }
    }

    /// <summary>
    /// Accepts 0.0 to 99999.999 inclusive as a double: 99999.999 passes, while 100000 or -0.001
    /// throws. The message writes the upper limit with a dot for thousands and a comma for
    /// decimals.
    /// </summary>
    public double RegulationQuantity
    {
      get
      {
        if( 0.0 > this.regulationQuantity || this.regulationQuantity > 99999.999 )
          throw new DataValidatingException( "\nRegulationQuantity property not between 0 and 99.999,999.", "OrderMixture_RegulationQuantity" );
        return this.regulationQuantity;
      }
      set
      {
        if( 0.0 > value || value > 99999.999 )
          throw new DataValidatingException( "\nRegulationQuantity set value not between 0 and 99.999,999. Value was " + value + ".", "OrderMixture_RegulationQuantity" );
        this.regulationQuantity = value;
      }
    }

    /// <summary>
    /// Enum.IsDefined accepts only values equal to a declared INTAKE_MIX member, so an int with no
    /// matching member, cast in the int constructor, is rejected here.
    /// </summary>
    public INTAKE_MIX IntakeMix
    {
      get
      {
        if( !Enum.IsDefined( typeof( INTAKE_MIX ), this.intakeMix ) )
          throw new DataValidatingException( "\nIntakeMix property not a valid enum.", "OrderMixture_IntakeMix" );
        return this.intakeMix;
      }
      set
      {
        if( !Enum.IsDefined( typeof( INTAKE_MIX ), value ) )
          throw new DataValidatingException( "\nIntakeMix set value not a valid enum. Value was " + value + ".", "OrderMixture_IntakeMix" );
        this.intakeMix = value;
      }
    }

    /// <summary>
    /// Range 0 to 5 inclusive; 6 or any negative value throws.
    /// </summary>
    public int OtherScale
    {
      get
      {
        if( 0 > this.otherScale || this.otherScale > 5 )
          throw new DataValidatingException( "\nOtherScale property not between 0 and 5.", "OrderMixture_OtherScale" );
        return this.otherScale;
      }
      set
      {
        if( 0 > value || value > 5 )
          throw new DataValidatingException( "\nOtherScale set value not between 0 and 5. Value was " + value + ".", "OrderMixture_OtherScale" );
        this.otherScale = value;
      }
    }

    /// <summary>
    /// Range 0 to 199 inclusive; 200 throws.
    /// </summary>
    public int ProcessControllerNo
    {
      get
      {
        if( 0 > this.processControllerNo || this.processControllerNo > 199 )
          throw new DataValidatingException( "\nProcessControllerNo property not between 0 and 199.", "OrderMixture_ProcessControllerNo" );
        return this.processControllerNo;
      }
      set
      {
        if( 0 > value || value > 199 )
          throw new DataValidatingException( "\nProcessControllerNo set value not between 0 and 199. Value was " + value + ".", "OrderMixture_ProcessControllerNo" );
        this.processControllerNo = value;
      }
    }

    /// <summary>
    /// The four bool flags carry no check, since either value is valid.
    /// </summary>
    public bool CalculateWithRestQuantity
    {
      get{ return this.calculateWithRestQuantity; }
      set{ this.calculateWithRestQuantity = value; }
    }

    public bool DecompositionOfRestQuantityTank
    {
      get{ return this.decompositionOfRestQuantityTank; }
      set{ this.decompositionOfRestQuantityTank = value; }
    }

    public bool DecompositionOfRestQuantityPipes
    {
      get{ return this.decompositionOfRestQuantityPipes; }
      set{ this.decompositionOfRestQuantityPipes = value; }
    }

    public bool IsResidueFree
    {
      get{ return this.isResidueFree; }
      set{ this.isResidueFree = value; }
    }

    /// <summary>
    /// Checked the same way as IntakeMix, against the members of ADD_QUANTITY.
    /// </summary>
    public ADD_QUANTITY AddQuantity
    {
      get
      {
        if( !Enum.IsDefined( typeof( ADD_QUANTITY ), this.addQuantity ) )
          throw new DataValidatingException( "\nAddQuantity property not a valid enum.", "OrderMixture_AddQuantity" );
        return this.addQuantity;
      }
      set
      {
        if( !Enum.IsDefined( typeof( ADD_QUANTITY ), value ) )
          throw new DataValidatingException( "\nAddQuantity set value not a valid enum. Value was " + value + ".", "OrderMixture_AddQuantity" );
        this.addQuantity = value;
      }
    }

    #region ICloneable-Members
    public override ProgramLine clone()
    {
      // Every value passes a getter check here and a setter check in the constructor.
      // DigitalAgitatorSpeed is passed along, but the constructor replaces it with STOP.
      OrderMixture temp = new OrderMixture(this.Id,
                                        this.Type,
                                        this.StepNumber,
                                        this.ScaleId,
                                        this.DigitalAgitatorSpeed,
                                        this.AnalogAgitatorSpeed,
                                        this.FK_ProgramProcess_Number,
                                        this.IsActive,
                                        this.IntakeInPercentOfDailyQuantity,
                                        this.IntakeNumber,
                                        this.MaxIntakeAtPen,
                                        this.FirstPenInIntakeCalculation,
                                        this.Mixture,
                                        this.LastPenInIntakeCalcultion,
                                        this.RegulationQuantity,
                                        this.OtherScale,
                                        this.ProcessControllerNo,
                                        this.CalculateWithRestQuantity,
                                        this.DecompositionOfRestQuantityTank,
                                        this.DecompositionOfRestQuantityPipes,
                                        this.AddQuantity,
                                        this.IntakeMix,
                                        this.IsResidueFree
                                        );
      return temp ;
    }
    #endregion

    #region ISerializable-Members
    /// <summary>
    /// Field initializers run first, so values SerializationHelper leaves untouched keep their
    /// defaults, such as mixture 1 and calculateWithRestQuantity true.
    /// </summary>
    public OrderMixture( SerializationInfo info, StreamingContext context )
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
