/*
 * Holds the settings and live readings of one scale: weight and pH calibration, alarm limits, pump
 * and rinse timings, the current content and mill power signal, the attached agitator, pump and
 * mill, a table of components and references to batches. Most numeric properties check a fixed
 * range on both get and set and throw DataValidatingException outside it. The two data
 * constructors, clone and ToString all go through these properties, so one out-of-range value
 * stops them. One constructor takes configuration only and turns an int load-cell flag into a
 * bool. The other also takes live readings, batches and flags, and clone rebuilds a copy through
 * it before setting AdSignalMill and deep-copying the parts.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Marking the class [Serializable] while it implements ISerializable makes formatters call
	/// GetObjectData to write it and the SerializationInfo constructor at the end of the class to
	/// read it back.
	/// </summary>
	[Serializable()]
	public class Scale : ISerializable
	{
		/// <summary>
		/// Kept in 0 to 5 by the Id property. The constructors and clone assign it through that
		/// property, so a value such as 6 never reaches this field from them.
		/// </summary>
		private int id;
		/// <summary>
		/// Starts as a non-null string, so the Name getter returns a string even on an object built
		/// by the parameterless constructor, which never assigns a name.
		/// </summary>
		private string name = "";
		/// <summary>
		/// MaxInTank limits this to 0 to 99999, while MinInTank only allows 0 to 9999. The two
		/// ranges are checked separately, and no rule ties the minimum to the maximum.
		/// </summary>
		private int maxInTank;
		private int minInTank;
		private int alarmMin;
		/// <summary>
		/// Backing store for three properties: StopAgitator, MillTankEmptyAtKg and
		/// DryfeedTankEmptyAtKg. Each reads and writes this one field with the same 0 to 999 check,
		/// so setting any of them overwrites the others.
		/// </summary>
		private int stopAgitator;
		/// <summary>
		/// Its property keeps this as an int flag of 0 or 1 rather than as a bool.
		/// </summary>
		private int stopAgitatorDuringHardAlarm;
		/// <summary>
		/// Their properties limit both minimum weighing values to 0 to 99.
		/// </summary>
		private int minWeighingKg;
		private int minWeighingSec;
		/// <summary>
		/// Balancing settings such as this one and flowBalancing are limited to a single digit, 0
		/// to 9.
		/// </summary>
		private int afterflowBalancing;
		private int alarmAfterflow;
		/// <summary>
		/// One of several int flags, with alarmAfterflow and clOffValBfSt, that the properties
		/// limit to 0 or 1.
		/// </summary>
		private int logLinePer;
		/// <summary>
		/// Also read and written through ExtraEmptyingSubcontainerTimeInSec, so both names share
		/// this 0 to 99 value.
		/// </summary>
		private int pumpStartDelay;
		private int pumpStopDelay;
		private int clOffValBfSt;
		private int flowBalancing;
		/// <summary>
		/// Stored as a double. Its property accepts 0 to 9.9 inclusive, the same range as
		/// flowHysterese, flowSetpoint and flowActual.
		/// </summary>
		private double flowActive;
		private double flowHysterese;
		/// <summary>
		/// Calibration values for the weight signal. The kilogram maximum is limited to 0 to 99999
		/// and the two A/D values to 0 to 65536 inclusive.
		/// </summary>
		private int actualMaxKg;
		private int actualMaxAd;
		private int actualNullAd;
		/// <summary>
		/// pH calibration: the pH maximum is a double limited to 0 to 15, and its two A/D points
		/// are limited to 0 to 65536.
		/// </summary>
		private double actualPhMax;
		private int actualPhMaxAd;
		private int actualPhNullAd;
		/// <summary>
		/// Stored as an int and limited to 0 to 255 by PHBalancing.
		/// </summary>
		private int pHBalancing;
		/// <summary>
		/// Only the constructor that takes live readings sets this and currentPH. The other
		/// constructor leaves both at 0.
		/// </summary>
		private int phAdSignal;
		private double currentPH;
		/// <summary>
		/// Zero and max A/D points for the mill signal. The AdSignalMill setter divides by their
		/// difference, so equal values make the computed power infinite or NaN.
		/// </summary>
		private int millPowerConsumptionMaxAdSignal;
		private int millPowerConsumptionZeroAdSignal;
		/// <summary>
		/// Unlike the A/D points above, these mill power values have no range check in their
		/// properties.
		/// </summary>
		private double millPowerConsumptionMaxValue;
		private double optimumMillPowerconsumption;
		private double millPowerconsumptionHysterese;
		/// <summary>
		/// An unchecked int, unlike analogChangeFactor, which AnalogChangeFactor limits to 0 to 9.
		/// </summary>
		private int intakeRateChangeFactor;
		private double maxMillPowerconsumption;
		/// <summary>
		/// The accepted values are 0 or 10000 to 50000. FK_LogicIO_ID enforces this on both read
		/// and write.
		/// </summary>
		private int fK_LogicIO_ID;
		/// <summary>
		/// The configuration-only constructor derives this from an int, where any nonzero value
		/// gives true. The other constructor takes it as a bool.
		/// </summary>
		private bool scaleWithLoadCell;
		private int analogChangeFactor;
		/// <summary>
		/// Limited to 0 to 5, the same range as id.
		/// </summary>
		private int secondaryScaleId;
		/// <summary>
		/// The raw weight A/D reading, limited to 0 to 65536 by ADSignal.
		/// </summary>
		private int adSignal;
		/// <summary>
		/// Only an upper limit of 99999.999 applies, so negative content is stored as given.
		/// </summary>
		private double actualContentKg;
		/// <summary>
		/// Holds whatever Batch reference is passed in. clone passes the same reference on, so the
		/// original and the copy point to one object.
		/// </summary>
		private Batch actualContentBatch;
		/// <summary>
		/// new DateTime() gives the default value, midnight of the minimum date, and the
		/// configuration-only constructor keeps it.
		/// </summary>
		private DateTime programLine = new DateTime();
		private double flowSetpoint;
		private double flowActual;
		/// <summary>
		/// In this class it is written only in the AdSignalMill setter, which recomputes
		/// actualMillPowerConsumption each time. A direct write to this field would leave the
		/// computed power unchanged.
		/// </summary>
		private int adSignalMill;
		private double actualMillPowerConsumption; //The power consumption for the mill calulated from the adSignalMill
		private int analogComponentIntakeSpeedInProcent;//A new way of programming products for the mill. This state is the state used in the graphic programming of the coal mill
		/// <summary>
		/// This field is excluded from default serialization. Code that reads it after
		/// deserialization has to allow for it being missing.
		/// </summary>
		[NonSerialized()] private Hashtable scaleComponentsHT; //Bruges til at holde de tilsluttede komponenter i påvejningsskalaen.
		private sbyte weightSignalReceived;  //Bruges til at holde om der har været argivet signal fra vægten.
		private Agitator agitatorObj; // til de nyest typer af den kombinerede skala som omrører og påvejning til komponent blanker
		private Pump pumpObj; // -- " --
		private Mill millObj; // -- " --
		private bool isActive; //Den kombinerede skala bruger denne attribut til at skjule hele siloen i talautlæsningseskrmen

		private int maxInScale;				//Max mængde i siloen
		private int maxIntake;				//Max mængde der må påvejes i en råvare

		/// <summary>
		/// Limited to 0 to 9.9 by LeakingPipeAlarmLimit, the same range as the flow values.
		/// </summary>
		private	double leakingPipeAlarmLimit;
		/// <summary>
		/// Shared with MaxTimeForEmptyingTankMin, which forwards to MaxIndicationTime. clone reads
		/// this field directly, without the getter check, and the copy's constructor then checks it
		/// through the setter.
		/// </summary>
		private	int maxIndicationTime;
		/// <summary>
		/// The four rinse times are each limited to 0 to 99. clone reads scalePreRinseTime and
		/// scalePostRinseTime from the fields, so they are checked only in the copy's setters.
		/// </summary>
		private	int scalePreRinseTime;
		private	int scalePostRinseTime;
		private	int tankPreRinseTime;
		private	int tankPostRinseTime;
		/// <summary>
		/// The pause after a transfer is limited to 0 to 99 for the scale but 0 to 999 for the
		/// tank.
		/// </summary>
		private	int scalePostTransferPauseTime;
		private	int tankPostTransferPauseTime;
		/// <summary>
		/// Both rinse flow rates are limited to 0 to 1000 inclusive. clone reads
		/// tankRinseFlowRateGPerSec from the field rather than the property.
		/// </summary>
		private	int scaleRinseFlowRateGPerSec;
		private	int tankRinseFlowRateGPerSec;
		/// <summary>
		/// Limited to 0 to 999 by ScalePostIntakePauseTime.
		/// </summary>
		private	int scalePostIntakePauseTime;

		/// <summary>
		/// Also exposed as SubcontainerOneBatch, as tankContainerBatch is exposed as
		/// SubcontainerTwoBatch. Either name reads and writes the same reference.
		/// </summary>
		private Batch scaleContainerBatch;
		private Batch tankContainerBatch;
		/// <summary>
		/// Limited to 0 to 99 by OutletId.
		/// </summary>
		private int outletId;
		/// <summary>
		/// The order and subcontainer ids have no range check. The subcontainer batch ids are
		/// separate from the subcontainer batch references above, and setting one does not change
		/// the other.
		/// </summary>
		private int orderId;
		private int orderIdDeliveryPlantOneBufferContainer;
		private int orderIdDeliveryPlantTwoBufferContainer;
		private int subcontainerOneBatchId;
		private int subcontainerTwoBatchId;

		/// <summary>
		/// This constructor only creates the component table. The agitator, pump, mill and batches
		/// stay null, and the numeric settings stay 0.
		/// </summary>
		public Scale()
		{
			// Without this line ScaleComponentsHT would be null, and adding a component to a scale
			// built this way would throw.
			scaleComponentsHT = new Hashtable();
		}

		// New contructor for LPEngineangle og LPEngine
		public Scale(int dbId, string dbName, int dbMaxInTank, int dbMinInTank, int dbAlarmMin, 
								int dbStopAgitator,int dbstopAgitatorDuringHardAlarm,  int dbMinWeighingKg, int dbMinWeighingSec, int dbAfterflowBalancing,
								int dbAlarmAfterflow,int dbLogLinePer, int dbPumpStartDelay,
								int dbPumpStopDelay, int dbClOffValBfSt, int dbFlowBalancing,
								double dbFlowActive, double dbFlowHysterese, int dbActualMaxKg,
								int dbActualMaxAd, int dbActualNullAd, int dbFK_LogicIO_ID,
								int dbMaxInScale, int dbMaxIntake,				
double dbLeakingPipeAlarmLimit, int dbMaxIndicationTime, int dbScalePreRinseTime, 
								   int dbScalePostRinseTime, int dbTankPreRinseTime, int dbTankPostRinseTime, 
								   int dbScalePostTransferPauseTime, int dbTankPostTransferPauseTime,				
               int dbScaleRinseFlowRateGPerSec,  int dbTankRinseFlowRateGPerSec, 
                                     int dbScaleWithLoadCell, int dbAnalogChangeFactor, int dbScalePostIntakePauseTime, int dbSecondaryScaleId, 
                                     double actualPhMax, int actualPhMaxAd, int actualPhNullAd, int pHBalancing,
                                     int dbMillPowerConsumptionMaxAdSignal, int dbMillPowerConsumptionZeroAdSignal,
		double dbMillPowerConsumptionMaxValue, double dbOptimumMillPowerconsumption, double dbMillPowerconsumptionHysterese, 
		int dbIntakeRateChangeFactor, double dbMaxMillPowerconsumption,
		int dbOutletId, int dbOrderId,
		int orderIdDeliveryPlantOneBufferContainer, int orderIdDeliveryPlantTwoBufferContainer, 
		int subcontainerOneBatchId, int subcontainerTwoBatchId)
		{
			// Every assignment goes through a validating property setter, so one out-of-range
			// value from the database aborts the whole construction with a
			// DataValidatingException.
			this.Id	 = dbId;
			// Name strips single quotes, so a name given as Tank'1 is stored as Tank1.
			this.Name = dbName;
			// MaxInTank and MinInTank are checked independently against their upper bounds of
			// 99999 and 9999.
			this.MaxInTank = dbMaxInTank;
			this.MinInTank = dbMinInTank;
			this.AlarmMin = dbAlarmMin;
			this.StopAgitator = dbStopAgitator;
			this.StopAgitatorDuringHardAlarm = dbstopAgitatorDuringHardAlarm;
			this.MinWeighingKg  = dbMinWeighingKg;
			this.MinWeighingSec = dbMinWeighingSec;
			this.AfterflowBalancing = dbAfterflowBalancing;
			this.AlarmAfterflow = dbAlarmAfterflow;
			this.LogLinePer = dbLogLinePer;
			this.PumpStartDelay = dbPumpStartDelay;
			this.PumpStopDelay = dbPumpStopDelay;
			this.ClOffValBfSt = dbClOffValBfSt;
			this.FlowBalancing = dbFlowBalancing;
			this.FlowActive  = dbFlowActive;
			// AnalogChangeFactor sits between the flow values here. The setters do not read each
			// other, so the order only decides which bad value is reported first.
			this.AnalogChangeFactor = dbAnalogChangeFactor;
			this.FlowHysterese = dbFlowHysterese;
			this.ActualMaxKg = dbActualMaxKg;
			this.ActualMaxAd = dbActualMaxAd;
			this.ActualNullAd = dbActualNullAd;
			this.FK_LogicIO_ID = dbFK_LogicIO_ID;
			// Converts the database int to a bool: 0 gives false, and every other value, including
			// negatives such as -1, gives true.
			if (dbScaleWithLoadCell == 0)
			{
				this.scaleWithLoadCell = false;
			}
			else
			{
				this.scaleWithLoadCell = true;
			}
			this.SecondaryScaleId = dbSecondaryScaleId;
			// MaxInScale and MaxIntake share the 0 to 99999 range.
			this.MaxInScale = dbMaxInScale;		
			this.MaxIntake = dbMaxIntake;				
			// LeakingPipeAlarmLimit is a double checked against 0 to 9.9.
			this.LeakingPipeAlarmLimit = dbLeakingPipeAlarmLimit; 		
			// The timing values that follow have their own ranges: 0 to 999 for MaxIndicationTime,
			// TankPostTransferPauseTime and ScalePostIntakePauseTime, 0 to 1000 for the two rinse
			// flow rates, and 0 to 99 for the rest.
			this.MaxIndicationTime = dbMaxIndicationTime;				
			this.ScalePreRinseTime = dbScalePreRinseTime;							
			this.ScalePostRinseTime = dbScalePostRinseTime;					
			this.TankPreRinseTime = dbTankPreRinseTime;				
			this.TankPostRinseTime = dbTankPostRinseTime;				
			this.ScalePostTransferPauseTime = dbScalePostTransferPauseTime;			
			this.TankPostTransferPauseTime = dbTankPostTransferPauseTime;				
            this.ScaleRinseFlowRateGPerSec = dbScaleRinseFlowRateGPerSec;				
            this.TankRinseFlowRateGPerSec = dbTankRinseFlowRateGPerSec;					
			this.ScalePostIntakePauseTime = dbScalePostIntakePauseTime;
			// The parts always start as fresh empty objects, so a new scale never has null parts.
			this.scaleComponentsHT = new Hashtable();
			this.agitatorObj = new Agitator();
			this.pumpObj = new Pump();
			this.millObj = new Mill();
			// The pH calibration is checked after the parts are created. A failure here still
			// discards the whole object, parts included.
			this.ActualPhMaxAd = actualPhMaxAd;
			this.ActualPhMax = actualPhMax;
			this.ActualPhNullAd = actualPhNullAd;
			this.PHBalancing = pHBalancing;
            // Only the two mill A/D points are checked here, against 0 to 65536. This constructor
            // does not set AdSignalMill, so ActualMillPowerConsumption stays 0.
            this.MillPowerConsumptionMaxAdSignal = dbMillPowerConsumptionMaxAdSignal;
            this.MillPowerConsumptionZeroAdSignal = dbMillPowerConsumptionZeroAdSignal;
            // The mill calibration fields are written directly and have no range check.
            this.millPowerConsumptionMaxValue = dbMillPowerConsumptionMaxValue;
			this.optimumMillPowerconsumption = dbOptimumMillPowerconsumption;
			this.millPowerconsumptionHysterese = dbMillPowerconsumptionHysterese;
			this.intakeRateChangeFactor = dbIntakeRateChangeFactor;
			this.maxMillPowerconsumption = dbMaxMillPowerconsumption;
			// OutletId is checked against 0 to 99. The order and subcontainer ids that follow go
			// to their fields with no check, which matches what their properties would do.
			this.OutletId = dbOutletId;
			this.orderId = dbOrderId;
			this.orderIdDeliveryPlantOneBufferContainer = orderIdDeliveryPlantOneBufferContainer;
			this.orderIdDeliveryPlantTwoBufferContainer = orderIdDeliveryPlantTwoBufferContainer;
			this.subcontainerOneBatchId = subcontainerOneBatchId;
			// This constructor leaves the live readings at their defaults. ADSignal,
			// ActualContentKg, PHAdSignal and CurrentPH are 0, IsActive is false, and all three
			// batch references are null.
			this.subcontainerTwoBatchId = subcontainerTwoBatchId;
		}

		// New contructor for FK Datasource taken from LP datasource
		public Scale(int dbId, string dbName, int dbMaxInTank, int dbMinInTank, int dbAlarmMin, 
								int dbStopAgitator,int dbstopAgitatorDuringHardAlarm, int dbMinWeighingKg, int dbMinWeighingSec, int dbAfterflowBalancing,
								int dbAlarmAfterflow,int dbLogLinePer, int dbPumpStartDelay,
								int dbPumpStopDelay, int dbClOffValBfSt, int dbFlowBalancing,
								double dbFlowActive, double dbFlowHysterese, int dbActualMaxKg,
								int dbActualMaxAd, int dbActualNullAd, int dbFK_LogicIO_ID,
								double dbActualContentKg, int dbADSignal, Batch dbActualContentBatch, 
								DateTime dbProgramLine, double dbFlowSetpoint, double dbFlowActual, 
								bool dbIsActive, bool dbScaleWithLoadCell, int dbAnalogChangeFactor,
								int dbMaxInScale, int dbMaxIntake,
								double dbLeakingPipeAlarmLimit, int dbMaxIndicationTime, int dbScalePreRinseTime, 
								int dbScalePostRinseTime, int dbTankPreRinseTime, int dbTankPostRinseTime, 
								int dbScalePostTransferPauseTime, int dbTankPostTransferPauseTime,				int dbScaleRinseFlowRateGPerSec,  int dbTankRinseFlowRateGPerSec,
								Batch dbScaleContainerBatch, Batch dbTankContainerBatch, int dbScalePostIntakePauseTime, int dbSecondaryScaleId,
								double actualPhMax, int actualPhMaxAd, int actualPhNullAd, int pHBalancing, int pHAdSignal, double currentPH,
								int dbMillPowerConsumptionMaxAdSignal, int dbMillPowerConsumptionZeroAdSignal,
								double dbMillPowerConsumptionMaxValue, double dbOptimumMillPowerconsumption, double dbMillPowerconsumptionHysterese, int dbIntakeRateChangeFactor, double dbMaxMillPowerconsumption,
								int dbOutletId, int dbOrderId, int orderIdDeliveryPlantOneBufferContainer, int orderIdDeliveryPlantTwoBufferContainer, 
								int subcontainerOneBatchId, int subcontainerTwoBatchId)
		{
			// Same checked assignments as the configuration-only constructor, extended with live
			// readings, batches and flags. The first value that fails its setter throws, and no
			// object is returned.
			this.Id	 = dbId;
			this.Name = dbName;
			this.MaxInTank = dbMaxInTank;
			this.MinInTank = dbMinInTank;
			this.AlarmMin = dbAlarmMin;
			this.StopAgitator = dbStopAgitator;
			this.StopAgitatorDuringHardAlarm = dbstopAgitatorDuringHardAlarm;
			this.MinWeighingKg  = dbMinWeighingKg;
			this.MinWeighingSec = dbMinWeighingSec;
			this.AfterflowBalancing = dbAfterflowBalancing;
			this.AlarmAfterflow = dbAlarmAfterflow;
			this.LogLinePer = dbLogLinePer;
			this.PumpStartDelay = dbPumpStartDelay;
			this.PumpStopDelay = dbPumpStopDelay;
			this.ClOffValBfSt = dbClOffValBfSt;
			this.FlowBalancing = dbFlowBalancing;
			this.FlowActive  = dbFlowActive;
			this.AnalogChangeFactor = dbAnalogChangeFactor;
			this.FlowHysterese = dbFlowHysterese;
			this.ActualMaxKg = dbActualMaxKg;
			this.ActualMaxAd = dbActualMaxAd;
			this.ActualNullAd = dbActualNullAd;
			this.FK_LogicIO_ID = dbFK_LogicIO_ID;
			// SecondaryScaleId is checked against 0 to 5, the same as Id.
			this.SecondaryScaleId = dbSecondaryScaleId;
			this.MaxInScale = dbMaxInScale;
			this.MaxIntake = dbMaxIntake;				
			this.LeakingPipeAlarmLimit = dbLeakingPipeAlarmLimit; 		
			this.MaxIndicationTime = dbMaxIndicationTime;				
			this.ScalePreRinseTime = dbScalePreRinseTime;							
			this.ScalePostRinseTime = dbScalePostRinseTime;					
			this.TankPreRinseTime = dbTankPreRinseTime;				
			this.TankPostRinseTime = dbTankPostRinseTime;				
			this.ScalePostTransferPauseTime = dbScalePostTransferPauseTime;			
			this.TankPostTransferPauseTime = dbTankPostTransferPauseTime;				
			this.ScaleRinseFlowRateGPerSec = dbScaleRinseFlowRateGPerSec;				
			this.TankRinseFlowRateGPerSec = dbTankRinseFlowRateGPerSec;				
			this.ScalePostIntakePauseTime = dbScalePostIntakePauseTime;
			// The A/D reading must be 0 to 65536. ActualContentKg below accepts any value up to
			// 99999.999, so -3.5 passes.
			this.ADSignal = dbADSignal;
			this.ActualContentKg = dbActualContentKg;
			// The batch references are stored without a copy, and null is accepted.
			this.actualContentBatch = dbActualContentBatch;
			// programLine is written to the field, so the ProgramLine setter's hour and minute
			// check does not run here.
			this.programLine = dbProgramLine;
			// Both flow readings must be 0 to 9.9, so a reading such as 10.2 throws.
			this.FlowSetpoint = dbFlowSetpoint;
			this.FlowActual  = dbFlowActual;
			// Fresh parts are created here too, although clone replaces them with copies right
			// after.
			this.scaleComponentsHT = new Hashtable();
			this.agitatorObj = new Agitator();
			this.pumpObj = new Pump();
			this.millObj = new Mill();
			// isActive and scaleWithLoadCell come in as bools and are stored without a check.
			this.isActive = dbIsActive;
			this.scaleWithLoadCell = dbScaleWithLoadCell;
			// The two container batches are stored as the same references, so they are shared with
			// the caller. Null is allowed.
			this.scaleContainerBatch = dbScaleContainerBatch;
			this.tankContainerBatch = dbTankContainerBatch;
			this.ActualPhMax = actualPhMax;
			this.ActualPhMaxAd = actualPhMaxAd;
			this.ActualPhNullAd = actualPhNullAd;
			this.PHBalancing = pHBalancing;
			// Only this constructor sets the live pH A/D reading and the current pH, checked
			// against 0 to 65536 and 0 to 15.
			this.PHAdSignal = pHAdSignal;
			this.CurrentPH = currentPH;
			this.MillPowerConsumptionMaxAdSignal = dbMillPowerConsumptionMaxAdSignal;
			this.MillPowerConsumptionZeroAdSignal = dbMillPowerConsumptionZeroAdSignal;
			// As in the other constructor, the mill power values go straight to their fields
			// without a check.
			this.millPowerConsumptionMaxValue = dbMillPowerConsumptionMaxValue;
			this.optimumMillPowerconsumption = dbOptimumMillPowerconsumption;
			this.millPowerconsumptionHysterese = dbMillPowerconsumptionHysterese;
			this.intakeRateChangeFactor = dbIntakeRateChangeFactor;
			this.maxMillPowerconsumption = dbMaxMillPowerconsumption;
			this.OutletId = dbOutletId;
			this.orderId = dbOrderId;
			this.orderIdDeliveryPlantOneBufferContainer = orderIdDeliveryPlantOneBufferContainer;
			this.orderIdDeliveryPlantTwoBufferContainer = orderIdDeliveryPlantTwoBufferContainer;
			this.subcontainerOneBatchId = subcontainerOneBatchId;
			this.subcontainerTwoBatchId = subcontainerTwoBatchId;
		}

		#region Properties

		/// <summary>
		/// Both the getter and the setter check the range 0 to 5, so a field that was filled out of
		/// range without the setter fails on its next read as well.
		/// </summary>
		public int Id
		{
			get
			{
				if (0 > id || id > 5)
				{
					throw new DataValidatingException("\nId property not between 0 and 5.", "Scale_Id");
				}
				else
				{
					return id;
				}
			}
			set
			{
				if (0 > value || value > 5)
				{
					// The setter message includes the rejected value, for example "Value was 7.",
					// while the getter message leaves it out.
					throw new DataValidatingException("\nId set value not between 0 and 5. Value was " + value + ".", "Scale_Id");
				}
				else
				{
					this.id = value;
				}
			}
		}


		/// <summary>
		/// The getter returns the stored string without any check.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Single quotes are removed before storing. A null name throws, because Replace is
				// called on it.
				value = value.Replace(@"'", "");
				name = value;
			}
		}


		/// <summary>
		/// The valid range is 0 to 99999 inclusive: 99999 is stored, while 100000 or -1 throws
		/// DataValidatingException with Scale_MaxInTank as its second argument.
		/// </summary>
		public int MaxInTank
		{
			get
			{
				if (0 > maxInTank || maxInTank > 99999)
				{
					throw new DataValidatingException("\nMaxInTank property not between 0 and 99999.", "Scale_MaxInTank");
				}
				else
				{
					return maxInTank;
				}
			}
			set
			{
				if (0 > value || value > 99999)
				{
					throw new DataValidatingException("\nMaxInTank set value not between 0 and 99999. Value was " + value + ".", "Scale_MaxInTank");
				}
				else
				{
					maxInTank = value;
				}
			}
		}


		/// <summary>
		/// A smaller range than MaxInTank, 0 to 9999. Nothing here compares the minimum with the
		/// maximum.
		/// </summary>
		public int MinInTank
		{
			get
			{
				if (0 > minInTank || minInTank > 9999)
				{
					throw new DataValidatingException("\nMinInTank property not between 0 and 9999.", "Scale_MinInTank");
				}
				else
				{
					return minInTank;
				}
			}
			set
			{
				if (0 > value || value > 9999)
				{
					throw new DataValidatingException("\nMinInTank set value not between 0 and 9999. Value was " + value + ".", "Scale_MinInTank");
				}
				else
				{
					minInTank = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 999, so 1000 throws.
		/// </summary>
		public int AlarmMin
		{
			get
			{
				if (0 > alarmMin || alarmMin > 999)
				{
					throw new DataValidatingException("\nAlarmMin property not between 0 and 999.", "Scale_AlarmMin");
				}
				else
				{
					return alarmMin;
				}
			}
			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nAlarmMin set value not between 0 and 999. Value was " + value + ".", "Scale_AlarmMin");
				}
				else
				{
					alarmMin = value;
				}
			}
		}


		/// <summary>
		/// Shares its field with MillTankEmptyAtKg and DryfeedTankEmptyAtKg, so a value set through
		/// either of those names is returned here.
		/// </summary>
		public int StopAgitator
		{
			get
			{
				if (0 > stopAgitator || stopAgitator > 999)
				{
					throw new DataValidatingException("\nStopAgitator property not between 0 and 999.", "Scale_StopAgitator");
				}
				else
				{
					return stopAgitator;
				}
			}
			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nStopAgitator set value not between 0 and 999. Value was " + value + ".", "Scale_StopAgitator");
				}
				else
				{
					stopAgitator = value;
				}
			}
		}

				
		/// <summary>
		/// A 0 or 1 flag held as an int, so 2 throws in the setter.
		/// </summary>
		public int StopAgitatorDuringHardAlarm
		{
			get
			{
				if (0 > stopAgitatorDuringHardAlarm || stopAgitatorDuringHardAlarm > 1)
				{
					throw new DataValidatingException("\nStopAgitatorDuringHardAlarm property not between 0 and 1.", "Scale_StopAgitatorDuringHardAlarm");
				}
				else
				{
					return stopAgitatorDuringHardAlarm;
				}
			}
			set
			{
				if (0 > value || value > 1)
				{
					throw new DataValidatingException("\nStopAgitatorDuringHardAlarm set value not between 0 and 1. Value was " + value + ".", "Scale_StopAgitatorDuringHardAlarm");
				}
				else
				{
					stopAgitatorDuringHardAlarm = value;
				}
			}
		}

		/// <summary>
		/// Limited to 0 to 99. This and MinWeighingSec use the same bounds.
		/// </summary>
		public int MinWeighingKg
		{
			get
			{
				if (0 > minWeighingKg || minWeighingKg > 99)
				{
					throw new DataValidatingException("\nMinWeighingKg property not between 0 and 99.", "Scale_MinWeighingKg");
				}
				else
				{
					return minWeighingKg;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nMinWeighingKg set value not between 0 and 99. Value was " + value + ".", "Scale_MinWeighingKg");
				}
				else
				{
					minWeighingKg = value;
				}
			}
		}


		/// <summary>
		/// The same 0 to 99 check as MinWeighingKg, in a separate field.
		/// </summary>
		public int MinWeighingSec
		{
			get
			{
				if (0 > minWeighingSec || minWeighingSec > 99)
				{
					throw new DataValidatingException("\nMinWeighingSec property not between 0 and 99.", "Scale_MinWeighingSec");
				}
				else
				{
					return minWeighingSec;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nMinWeighingSec set value not between 0 and 99. Value was " + value + ".", "Scale_MinWeighingSec");
				}
				else
				{
					minWeighingSec = value;
				}
			}
		}


		/// <summary>
		/// A single digit, 0 to 9.
		/// </summary>
		public int AfterflowBalancing
		{
			get
			{
				if (0 > afterflowBalancing || afterflowBalancing > 9)
				{
					throw new DataValidatingException("\nAfterflowBalancing property not between 0 and 9.", "Scale_AfterflowBalancing");
				}
				else
				{
					return afterflowBalancing;
				}
			}
			set
			{
				if (0 > value || value > 9)
				{
					throw new DataValidatingException("\nAfterflowBalancing set value not between 0 and 9. Value was " + value + ".", "Scale_AfterflowBalancing");
				}
				else
				{
					afterflowBalancing = value;
				}
			}
		}


		/// <summary>
		/// A 0 or 1 flag.
		/// </summary>
		public int AlarmAfterflow
		{
			get
			{
				if (0 > alarmAfterflow || alarmAfterflow > 1)
				{
					throw new DataValidatingException("\nAlarmAfterflow property not between 0 and 1.", "Scale_AlarmAfterflow");
				}
				else
				{
					return alarmAfterflow;
				}
			}
			set
			{
				if (0 > value || value > 1)
				{
					throw new DataValidatingException("\nAlarmAfterflow set value not between 0 and 1. Value was " + value + ".", "Scale_AlarmAfterflow");
				}
				else
				{
					alarmAfterflow = value;
				}
			}
		}


		/// <summary>
		/// A 0 or 1 flag, like AlarmAfterflow and ClOffValBfSt.
		/// </summary>
		public int LogLinePer
		{
			get
			{
				if (0 > logLinePer || logLinePer > 1)
				{
					throw new DataValidatingException("\nLogLinePer property not between 0 and 1.", "Scale_LogLinePer");
				}
				else
				{
					return logLinePer;
				}
			}
			set
			{
				if (0 > value || value > 1)
				{
					throw new DataValidatingException("\nLogLinePer set value not between 0 and 1. Value was " + value + ".", "Scale_LogLinePer");
				}
				else
				{
					logLinePer = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 99. ExtraEmptyingSubcontainerTimeInSec reads and writes this same
		/// property.
		/// </summary>
		public int PumpStartDelay
		{
			get
			{
				if (0 > pumpStartDelay || pumpStartDelay > 99)
				{
					throw new DataValidatingException("\nPumpStartDelay property not between 0 and 99.", "Scale_PumpStartDelay");
				}
				else
				{
					return pumpStartDelay;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nPumpStartDelay set value not between 0 and 99. Value was " + value + ".", "Scale_PumpStartDelay");
				}
				else
				{
					pumpStartDelay = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 99 in its own field, separate from PumpStartDelay.
		/// </summary>
		public int PumpStopDelay
		{
			get
			{
				if (0 > pumpStopDelay || pumpStopDelay > 99)
				{
					throw new DataValidatingException("\nPumpStopDelay property not between 0 and 99.", "Scale_PumpStopDelay");
				}
				else
				{
					return pumpStopDelay;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nPumpStopDelay set value not between 0 and 99. Value was " + value + ".", "Scale_PumpStopDelay");
				}
				else
				{
					pumpStopDelay = value;
				}
			}
		}


		/// <summary>
		/// A 0 or 1 flag held as an int.
		/// </summary>
		public int ClOffValBfSt
		{
			get
			{
				if (0 > clOffValBfSt || clOffValBfSt > 1)
				{
					throw new DataValidatingException("\nClOffValBfSt property not between 0 and 1.", "Scale_ClOffValBfSt");
				}
				else
				{
					return clOffValBfSt;
				}
			}
			set
			{
				if (0 > value || value > 1)
				{
					throw new DataValidatingException("\nClOffValBfSt set value not between 0 and 1. Value was " + value + ".", "Scale_ClOffValBfSt");
				}
				else
				{
					clOffValBfSt = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 9, the same single-digit range as AfterflowBalancing and
		/// AnalogChangeFactor.
		/// </summary>
		public int FlowBalancing
		{
			get
			{
				if (0 > flowBalancing || flowBalancing > 9)
				{
					throw new DataValidatingException("\nFlowBalancing property not between 0 and 9.", "Scale_FlowBalancing");
				}
				else
				{
					return flowBalancing;
				}
			}
			set
			{
				if (0 > value || value > 9)
				{
					throw new DataValidatingException("\nFlowBalancing set value not between 0 and 9. Value was " + value + ".", "Scale_FlowBalancing");
				}
				else
				{
					flowBalancing = value;
				}
			}
		}


		/// <summary>
		/// The range is 0 to 9.9 inclusive, compared as a double.
		/// </summary>
		public double FlowActive
		{
			get
			{
				if (0 > flowActive  || flowActive > 9.9)
				{
					throw new DataValidatingException("\nFlowActive property not between 0 and 9,9.", "Scale_FlowActive");
				}
				else
				{
					return flowActive ;
				}
			}
			set
			{
				if (0 > value || value > 9.9)
				{
					throw new DataValidatingException("\nFlowActive set value not between 0 and 9,9. Value was " + value + ".", "Scale_FlowActive");
				}
				else
				{
					flowActive  = value;
				}
			}
		}


		/// <summary>
		/// Compared as a double against 0 and 9.9, so 9.9 is stored and 9.95 throws. NaN fails
		/// neither comparison and is stored as is.
		/// </summary>
		public double FlowHysterese
		{
			get
			{
				if (0 > flowHysterese  || flowHysterese > 9.9)
				{
					throw new DataValidatingException("\nFlowHysterese property not between 0 and 9,9.", "Scale_FlowHysterese");
				}
				else
				{
					return flowHysterese ;
				}
			}
			set
			{
				if (0 > value || value > 9.9)
				{
					throw new DataValidatingException("\nFlowHysterese set value not between 0 and 9,9. Value was " + value + ".", "Scale_FlowHysterese");
				}
				else
				{
					flowHysterese  = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 99999 inclusive.
		/// </summary>
		public int ActualMaxKg
		{
			get
			{
				if (0 > actualMaxKg || actualMaxKg > 99999)
				{
					throw new DataValidatingException("\nActualMaxKg property not between 0 and 99.999.", "Scale_ActualMaxKg");
				}
				else
				{
					return actualMaxKg;
				}
			}
			set
			{
				if (0 > value || value > 99999)
				{
					throw new DataValidatingException("\nActualMaxKg set value not between 0 and 99.999. Value was " + value + ".", "Scale_ActualMaxKg");
				}
				else
				{
					actualMaxKg = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 65536 inclusive, so 65536 itself is accepted.
		/// </summary>
		public int ActualMaxAd
		{
			get
			{
				if (0 > actualMaxAd || actualMaxAd > 65536)
				{
					throw new DataValidatingException("\nActualMaxAd property not between 0 and 65.536.", "Scale_ActualMaxAd");
				}
				else
				{
					return actualMaxAd;
				}
			}
			set
			{
				if (0 > value || value > 65536)
				{
					throw new DataValidatingException("\nActualMaxAd set value not between 0 and 65.536. Value was " + value + ".", "Scale_ActualMaxAd");
				}
				else
				{
					actualMaxAd = value;
				}
			}
		}


		/// <summary>
		/// The same 0 to 65536 range as ActualMaxAd. Nothing checks that the null point lies below
		/// the maximum point.
		/// </summary>
		public int ActualNullAd
		{
			get
			{
				if (0 > actualNullAd || actualNullAd > 65536)
				{
					throw new DataValidatingException("\nActualNullAd property not between 0 and 65.536.", "Scale_ActualNullAd");
				}
				else
				{
					return actualNullAd;
				}
			}
			set
			{
				if (0 > value || value > 65536)
				{
					throw new DataValidatingException("\nActualNullAd set value not between 0 and 65.536. Value was " + value + ".", "Scale_ActualNullAd");
				}
				else
				{
					actualNullAd = value;
				}
			}
		}


		/// <summary>
		/// The valid values are 0 or 10000 to 50000. Zero is let through separately, while values
		/// from 1 to 9999 are rejected.
		/// </summary>
		public int FK_LogicIO_ID
		{
			get
			{
				// Worked cases: 0 returns 0 through the inner branch, 9999 and 50001 throw, and
				// 10000 and 50000 return through the outer else.
				if (10000 > fK_LogicIO_ID || fK_LogicIO_ID > 50000)
				{
					if(fK_LogicIO_ID!=0)
					{
						throw new DataValidatingException("\nFK_LogicIO_ID property not 0 or between 10.000 and 50.000.", "Scale_FK_LogicIO_ID");						
					}
					else
					{
						return fK_LogicIO_ID;
					}
				}
				else
				{
					return fK_LogicIO_ID;
				}
			}
			set
			{
				// The range test fails for 0 as well, so the inner check is what lets 0 pass.
				if (10000 > value || value > 50000)
				{
					if(value!=0)
					{
						throw new DataValidatingException("\nFK_LogicIO_ID set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Scale_FK_LogicIO_ID");					
					}
					else
					{
						fK_LogicIO_ID = value;
					}
				}
				else
				{
					fK_LogicIO_ID = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 65536 inclusive, like the calibration A/D values.
		/// </summary>
		public int ADSignal
		{
			get
			{
				if (0 > adSignal || adSignal > 65536)
				{
					throw new DataValidatingException("\nADSignal property not between 0 and 65.536.", "Scale_ADSignal");
				}
				else
				{
					return adSignal;
				}
			}
			set
			{
				if (0 > value || value > 65536)
				{
					throw new DataValidatingException("\nADSignal set value not between 0 and 65.536. Value was " + value + ".", "Scale_ADSignal");
				}
				else
				{
					adSignal = value;
				}
			}
		}


		/// <summary>
		/// Only the upper bound is checked, so negative content values are accepted.
		/// </summary>
		public double ActualContentKg
		{
			get
			{
				if (actualContentKg > 99999.999)
				{
					throw new DataValidatingException("\nActualContentKg property not between 0 and 99.999,999.", "Scale_ActualContentKg");
				}
				else
				{
					return actualContentKg;
				}
			}
			set
			{
				// For example, 100000.0 throws, while 99999.999 and -5.0 are stored.
				if (value > 99999.999)
				{
					throw new DataValidatingException("\nActualContentKg set value not between 0 and 99.999,999. Value was " + value + ".", "Scale_ActualContentKg");
				}
				else
				{
					actualContentKg = value;
				}
			}
		}

		/// <summary>
		/// No check is made, so null is accepted, and ToString then prints it as null.
		/// </summary>
		public Batch ActualContentBatch
		{
			get
			{
				return actualContentBatch;
			}
			set
			{
				actualContentBatch = value;
			}
		}

		/// <summary>
		/// Only the hour and minute are checked, against 0 to 23 and 0 to 59. The date part of the
		/// value is not looked at.
		/// </summary>
		public DateTime ProgramLine
		{
			get
			{
				if (0 > programLine.Hour || programLine.Hour > 23 || 0 > programLine.Minute || programLine.Minute > 59)
				{
					throw new DataValidatingException("\nProgramLine property not a valid DateTime objekt.", "Scale_ProgramLine");
				}
				else
				{
					return programLine;
				}
			}
			set
			{
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
				{
					throw new DataValidatingException("\nProgramLine set value not a valid DateTime objekt.", "Scale_ProgramLine"); 
				}
				else
				{
					programLine = value;
				}
			}
		}

		/// <summary>
		/// Limited to 0 to 9.9, compared as a double.
		/// </summary>
		public double FlowSetpoint
		{
			get
			{
				if (0 > flowSetpoint  || flowSetpoint > 9.9)
				{
					throw new DataValidatingException("\nFlowSetpoint property not between 0 and 9,9.", "Scale_FlowSetpoint");
				}
				else
				{
					return flowSetpoint ;
				}
			}
			set
			{
				if (0 > value || value > 9.9)
				{
					throw new DataValidatingException("\nFlowSetpoint set value not between 0 and 9,9. Value was " + value + ".", "Scale_FlowSetpoint");
				}
				else
				{
					flowSetpoint  = value;
				}
			}
		}

		/// <summary>
		/// The same range as FlowSetpoint, in a separate field.
		/// </summary>
		public double FlowActual
		{
			get
			{
				if (0 > flowActual  || flowActual > 9.9)
				{
					throw new DataValidatingException("\nFlowActual property not between 0 and 9,9.", "Scale_FlowActual");
				}
				else
				{
					return flowActual ;
				}
			}
			set
			{
				if (0 > value || value > 9.9)
				{
					throw new DataValidatingException("\nFlowActual set value not between 0 and 9,9. Value was " + value + ".", "Scale_FlowActual");
				}
				else
				{
					flowActual  = value;
				}
			}
		}

		/// <summary>
		/// Limited to 0 to 9, so 10 throws.
		/// </summary>
		public int AnalogChangeFactor
		{
			get
			{
				if (0 > analogChangeFactor || analogChangeFactor > 9)
				{
					throw new DataValidatingException("\nAnalogChangeFactor property not between 0 and 9.", "Scale_AnalogChangeFactor");
				}
				else
				{
					return analogChangeFactor;
				}
			}
			set
			{
				if (0 > value || value > 9)
				{
					throw new DataValidatingException("\nAnalogChangeFactor set value not between 0 and 9. Value was " + value + ".", "Scale_AnalogChangeFactor");
				}
				else
				{
					analogChangeFactor = value;
				}
			}
		}
        
        //Bruges til at holde de tilsluttede komponenter i påvejningsskalaen.
		public Hashtable ScaleComponentsHT
		{
			get
			{
				return scaleComponentsHT;
			}
			set
			{
				// Any table, including null, is accepted. clone skips copying when it is null and
				// casts each value to ScaleComponents, so a value of another type makes that cast
				// throw inside clone's try block.
				scaleComponentsHT = value;
			}
		}

        //Bruges til den kombinerede skala
        public Agitator AgitatorObj
        {
            get
            {
                return agitatorObj;
            }
            set
            {
                // Null is allowed. clone then leaves the copy with the fresh Agitator its
                // constructor made, and PumpObj and MillObj work the same way.
                agitatorObj = value;
            }
        }
        
        //Bruges til den kombinerede skala
        public Pump PumpObj
        {
            get
            {
                return pumpObj;
            }
            set
            {
                // Null is accepted, as for AgitatorObj.
                pumpObj = value;
            }        
        }

        //Bruges til den kombinerede skala
        public Mill MillObj 
        {
            get
            {
                return millObj;
            }
            set
            {
                millObj = value;
            }        
        
        }

        //Bruges til at holde om der har været argivet signal fra vægten.
		public sbyte WeightSignalReceived
		{
			// The getter returns the field without a check. Only the setter limits it to 0 or 1.
			get
			{
				return weightSignalReceived;
			}
			set
			{
				if (0 > value || value > 1)
				{
					throw new DataValidatingException("\nweightSignalReceived set value not between 0 and 1. Value was " + value + ".", "Scale_WeightSignalReceived");
				}
				else
				{
					weightSignalReceived = value;
				}
			}
		}

        //Bruges til den kombinerede skala visualisering der skal skjue skalaen
		public bool IsActive
		{
			get
			{
				return isActive;
			}
			// No check is made. The configuration-only constructor leaves this false.
			set
			{
				isActive = value;
			}
		}

		/// <summary>
		/// This flag is stored without validation.
		/// </summary>
		public bool ScaleWithLoadCell
		{
			get
			{
				return scaleWithLoadCell;
			}
			set
			{
				scaleWithLoadCell = value;
			}
		}

		/// <summary>
		/// Limited to 0 to 5, the same range as Id.
		/// </summary>
		public int SecondaryScaleId
		{
			get
			{
				if (0 > secondaryScaleId || secondaryScaleId > 5)
				{
					throw new DataValidatingException("\nSecondaryScaleId property not between 0 and 5.", "Scale_SecondaryScaleId");
				}
				else
				{
					return secondaryScaleId;
				}
			}
			set
			{
				if (0 > value || value > 5)
				{
					throw new DataValidatingException("\nSecondaryScaleId set value not between 0 and 5. Value was " + value + ".", "Scale_SecondaryScaleId");
				}
				else
				{
					secondaryScaleId = value;
				}
			}
		}
		
		/// <summary>
		/// pH values are limited to 0 to 15.
		/// </summary>
		public double ActualPhMax
		{
			get
			{
				if (0 > actualPhMax || actualPhMax > 15)
				{
					throw new DataValidatingException("\nActualPhMax property not between 0 and 15.", "Scale_ActualPhMax");
				}
				else
				{
					return actualPhMax;
				}
			}
			set
			{
				if (0 > value || value > 15)
				{
					throw new DataValidatingException("\nActualPhMax set value not between 0 and 15. Value was " + value + ".", "Scale_ActualPhMax");
				}
				else
				{
					actualPhMax = value;
				}
			}
		}

		/// <summary>
		/// Limited to 0 to 65536 inclusive.
		/// </summary>
		public int ActualPhMaxAd
		{
			get
			{
				if (0 > actualPhMaxAd || actualPhMaxAd > 65536)
				{
					throw new DataValidatingException("\nActualPhMaxAd property not between 0 and 65536.", "Scale_ActualPhMaxAd");
				}
				else
				{
					return actualPhMaxAd;
				}
			}
			set
			{
				if (0 > value || value > 65536)
				{
					throw new DataValidatingException("\nActualPhMaxAd set value not between 0 and 65536. Value was " + value + ".", "Scale_ActualPhMaxAd");
				}
				else
				{
					actualPhMaxAd = value;
				}
			}
		}

		/// <summary>
		/// The same range as ActualPhMaxAd.
		/// </summary>
		public int ActualPhNullAd
		{
			get
			{
				if (0 > actualPhNullAd || actualPhNullAd > 65536)
				{
					throw new DataValidatingException("\nActualPhNullAd property not between 0 and 65536.", "Scale_ActualPhNullAd");
				}
				else
				{
					return actualPhNullAd;
				}
			}
			set
			{
				if (0 > value || value > 65536)
				{
					throw new DataValidatingException("\nActualPhNullAd set value not between 0 and 65536. Value was " + value + ".", "Scale_ActualPhNullAd");
				}
				else
				{
					actualPhNullAd = value;
				}
			}		
		}
				
		/// <summary>
		/// PHBalancing is limited to 0 to 255.
		/// </summary>
		public int PHBalancing
		{
			get
			{
				if (0 > pHBalancing || pHBalancing > 255)
				{
					throw new DataValidatingException("\nPHBalancing property not between 0 and 255.", "Scale_PHBalancing");
				}
				else
				{
					return pHBalancing;
				}
			}
			set
			{
				if (0 > value || value > 255)
				{
					throw new DataValidatingException("\nPHBalancing set value not between 0 and 255. Value was " + value + ".", "Scale_PHBalancing");
				}
				else
				{
					pHBalancing = value;
				}
			}
		}		

		/// <summary>
		/// Limited to 0 to 65536. It is set only by the constructor that takes live readings, or
		/// later by a caller.
		/// </summary>
		public int PHAdSignal
		{
			get
			{
				if (0 > phAdSignal || phAdSignal > 65536)
				{
					throw new DataValidatingException("\nPHAdSignal property not between 0 and 65536.", "Scale_PHAdSignal");
				}
				else
				{
					return phAdSignal;
				}
			}
			set
			{
				if (0 > value || value > 65536)
				{
					throw new DataValidatingException("\nPHAdSignal set value not between 0 and 65536. Value was " + value + ".", "Scale_PHAdSignal");
				}
				else
				{
					phAdSignal = value;
				}
			}
		}	

		/// <summary>
		/// Compared as a double, so 15.0 passes and 15.01 throws.
		/// </summary>
		public double CurrentPH
		{
			get
			{
				if (0 > currentPH || currentPH > 15)
				{
					throw new DataValidatingException("\nCurrentPH property not between 0.0 and 15.0.", "Scale_CurrentPH");
				}
				else
				{
					return currentPH;
				}
			}
			set
			{
				if (0 > value || value > 15)
				{
					throw new DataValidatingException("\nCurrentPH set value not between 0.0 and 15.0. Value was " + value + ".", "Scale_CurrentPH");
				}
				else
				{
					currentPH = value;
				}
			}
		}

        /// <summary>
        /// This and MillPowerConsumptionZeroAdSignal form the divisor in the AdSignalMill setter.
        /// Changing either one does not recompute ActualMillPowerConsumption; the new values are
        /// used the next time AdSignalMill is set.
        /// </summary>
        public int MillPowerConsumptionMaxAdSignal
        {
            get
            {
                if (0 > millPowerConsumptionMaxAdSignal || millPowerConsumptionMaxAdSignal > 65536)
                {
                    throw new DataValidatingException("\nMillPowerConsumptionMaxAdSignal property not between 0 and 65536.", "Scale_MillPowerConsumptionMaxAdSignal");
                }
                else
                {
                    return millPowerConsumptionMaxAdSignal;
                }
            }
            set
            {
                if (0 > value || value > 65536)
                {
                    throw new DataValidatingException("\nMillPowerConsumptionMaxAdSignal set value not between 0 and 65536. Value was " + value + ".", "Scale_MillPowerConsumptionMaxAdSignal");
                }
                else
                {
                    millPowerConsumptionMaxAdSignal = value;
                }
            }
        }

        /// <summary>
        /// Limited to 0 to 65536, like the max point.
        /// </summary>
        public int MillPowerConsumptionZeroAdSignal
        {
            get
            {
                if (0 > millPowerConsumptionZeroAdSignal || millPowerConsumptionZeroAdSignal > 65536)
                {
                    throw new DataValidatingException("\nMillPowerConsumptionZeroAdSignal property not between 0 and 65536.", "Scale_MillPowerConsumptionZeroAdSignal");
                }
                else
                {
                    return millPowerConsumptionZeroAdSignal;
                }
            }
            set
            {
                if (0 > value || value > 65536)
                {
                    throw new DataValidatingException("\nMillPowerConsumptionZeroAdSignal set value not between 0 and 65536. Value was " + value + ".", "Scale_MillPowerConsumptionZeroAdSignal");
                }
                else
                {
                    millPowerConsumptionZeroAdSignal = value;
                }
            }
        }

        /// <summary>
        /// The mill power values from here on have no range checks. MaxValue feeds the AdSignalMill
        /// conversion.
        /// </summary>
        public double MillPowerConsumptionMaxValue
        {
            get
            {
                return millPowerConsumptionMaxValue;
            }
            // As with the A/D points, a new value here only affects ActualMillPowerConsumption
            // after AdSignalMill is set again.
            set
            {
                millPowerConsumptionMaxValue = value;
            }
        }

	    public double OptimumMillPowerconsumption
	    {
		    get{return optimumMillPowerconsumption;}
		    set{optimumMillPowerconsumption = value;}
	    }

	    public double MillPowerconsumptionHysterese
	    {
		    get{return millPowerconsumptionHysterese;}
		    set{millPowerconsumptionHysterese = value;}
	    }

	    /// <summary>
	    /// No range check, unlike AnalogChangeFactor.
	    /// </summary>
	    public int IntakeRateChangeFactor
	    {
		    get{return intakeRateChangeFactor;}
		    set{intakeRateChangeFactor = value;}
	    }

	    public double MaxMillPowerconsumption
	    {
		    get{return maxMillPowerconsumption;}
		    set{maxMillPowerconsumption = value;}
	    }

        /// <summary>
        /// AdSignalMill and ActualMillPowerConsumption have no range checks.
        /// </summary>
        public int AdSignalMill
        {
            get
            {
                return adSignalMill;
            }
            set
            {
                // The signal is stored without a check, so a signal outside the calibration points
                // extrapolates along the same line. With the figures in the comment below, a
                // signal of 2000 gives 100 / 16000 * -2000 = -12.5.
                adSignalMill = value;
                // Converts the raw mill signal to power by a straight line through the zero and
                // max calibration points. For example, with MaxValue 100, MaxAdSignal 20000,
                // ZeroAdSignal 4000 and a signal of 12000, this gives 100 / 16000 * 8000 = 50. The
                // divisor is an int but the dividend is a double, so equal zero and max signals
                // give Infinity or NaN rather than an exception.
                ActualMillPowerConsumption = MillPowerConsumptionMaxValue / (MillPowerConsumptionMaxAdSignal - MillPowerConsumptionZeroAdSignal) * (AdSignalMill - MillPowerConsumptionZeroAdSignal);
            }
        }

        public double ActualMillPowerConsumption
        {
            get
            {
                // Infinity or NaN from an uncalibrated mill signal is reported as 0, so callers
                // always get a finite number.
                if (!(Double.IsNaN(actualMillPowerConsumption)) && (!(Double.IsInfinity(actualMillPowerConsumption))))
                {
                    return actualMillPowerConsumption;
                }
                else
                {
                    return 0;
                }
            }
            // NaN or Infinity is stored as given. Only the getter replaces it with 0.
            set
            {
                actualMillPowerConsumption = value;
            }
        }

        /// <summary>
        /// No range check and no constructor parameter, so clone copies it after construction.
        /// </summary>
        public int AnalogComponentIntakeSpeedInProcent
        {
            get
            {
                return analogComponentIntakeSpeedInProcent;
            }
            set
            {
                analogComponentIntakeSpeedInProcent = value;
            }
        }

		/// <summary>
		/// Limited to 0 to 99999, the same range as MaxInTank.
		/// </summary>
		public int MaxInScale
		{
			get
			{
				if (0 > maxInScale || maxInScale > 99999)
				{
					throw new DataValidatingException("\nMaxInScale property not between 0 and 99999.", "Scale_MaxInScale");
				}
				else
				{
					return maxInScale;
				}
			}
			set
			{
				if (0 > value || value > 99999)
				{
					throw new DataValidatingException("\nMaxInScale set value not between 0 and 99999. Value was " + value + ".", "Scale_MaxInScale");
				}
				else
				{
					maxInScale = value;
				}
			}
		}


		/// <summary>
		/// Also limited to 0 to 99999.
		/// </summary>
		public int MaxIntake
		{
			get
			{
				if (0 > maxIntake || maxIntake > 99999)
				{
					throw new DataValidatingException("\nMaxIntake property not between 0 and 99999.", "Scale_MaxIntake");
				}
				else
				{
					return maxIntake;
				}
			}
			set
			{
				if (0 > value || value > 99999)
				{
					throw new DataValidatingException("\nMaxIntake set value not between 0 and 99999. Value was " + value + ".", "Scale_MaxIntake");
				}
				else
				{
					maxIntake = value;
				}
			}
		}

		/// <summary>
		/// Compared as a double against 0 and 9.9.
		/// </summary>
		public double LeakingPipeAlarmLimit
		{
			get
			{
				if (0 > leakingPipeAlarmLimit  || leakingPipeAlarmLimit  > 9.9)
				{
					throw new DataValidatingException("\nLeakingPipeAlarmLimit property not between 0 and 9,9.", "Scale_LeakingPipeAlarmLimit");
				}
				else
				{
					return leakingPipeAlarmLimit ;
				}
			}
			set
			{
				if (0 > value || value > 9.9)
				{
					throw new DataValidatingException("\nLeakingPipeAlarmLimit set value not between 0 and 9,9. Value was " + value + ".", "Scale_LeakingPipeAlarmLimit");
				}
				else
				{
					leakingPipeAlarmLimit  = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 999. MaxTimeForEmptyingTankMin goes through this property and gets the
		/// same check.
		/// </summary>
		public int MaxIndicationTime
		{
			get
			{
				if (0 > maxIndicationTime || maxIndicationTime > 999)
				{
					throw new DataValidatingException("\nMaxIndicationTime property not between 0 and 999.", "Scale_MaxIndicationTime");
				}
				else
				{
					return maxIndicationTime;
				}
			}
			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nMaxIndicationTime set value not between 0 and 999. Value was " + value + ".", "Scale_MaxIndicationTime");
				}
				else
				{
					maxIndicationTime = value;
				}
			}
		}

		/// <summary>
		/// Limited to 0 to 99, like the other three rinse times.
		/// </summary>
		public int ScalePreRinseTime
		{
			get
			{
				if (0 > scalePreRinseTime || scalePreRinseTime > 99)
				{
					throw new DataValidatingException("\nScalePreRinseTime property not between 0 and 99.", "Scale_ScalePreRinseTime");
				}
				else
				{
					return scalePreRinseTime;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nScalePreRinseTime set value not between 0 and 99. Value was " + value + ".", "Scale_ScalePreRinseTime");
				}
				else
				{
					scalePreRinseTime = value;
				}
			}
		}


		public int ScalePostRinseTime
		{
			get
			{
				if (0 > scalePostRinseTime || scalePostRinseTime > 99)
				{
					throw new DataValidatingException("\nScalePostRinseTime property not between 0 and 99.", "Scale_ScalePostRinseTime");
				}
				else
				{
					return scalePostRinseTime;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nScalePostRinseTime set value not between 0 and 99. Value was " + value + ".", "Scale_ScalePostRinseTime");
				}
				else
				{
					scalePostRinseTime = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 99, as for the scale rinse times.
		/// </summary>
		public int TankPreRinseTime
		{
			get
			{
				if (0 > tankPreRinseTime || tankPreRinseTime > 99)
				{
					throw new DataValidatingException("\nTankPreRinseTime property not between 0 and 99.", "Scale_TankPreRinseTime");
				}
				else
				{
					return tankPreRinseTime;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nTankPreRinseTime set value not between 0 and 99. Value was " + value + ".", "Scale_TankPreRinseTime");
				}
				else
				{
					tankPreRinseTime = value;
				}
			}
		}


		public int TankPostRinseTime
		{
			get
			{
				if (0 > tankPostRinseTime || tankPostRinseTime > 99)
				{
					throw new DataValidatingException("\nTankPostRinseTime property not between 0 and 99.", "Scale_TankPostRinseTime");
				}
				else
				{
					return tankPostRinseTime;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nTankPostRinseTime set value not between 0 and 99. Value was " + value + ".", "Scale_TankPostRinseTime");
				}
				else
				{
					tankPostRinseTime = value;
				}
			}
		}


		public int ScalePostTransferPauseTime
		{
			get
			{
				if (0 > scalePostTransferPauseTime || scalePostTransferPauseTime > 99)
				{
					throw new DataValidatingException("\nScalePostTransferPauseTime property not between 0 and 99.", "Scale_ScalePostTransferPauseTime");
				}
				else
				{
					return scalePostTransferPauseTime;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nScalePostTransferPauseTime set value not between 0 and 99. Value was " + value + ".", "Scale_ScalePostTransferPauseTime");
				}
				else
				{
					scalePostTransferPauseTime = value;
				}
			}
		}


		/// <summary>
		/// Three digits, 0 to 999, unlike ScalePostTransferPauseTime with its 0 to 99.
		/// </summary>
		public int TankPostTransferPauseTime
		{
			get
			{
				if (0 > tankPostTransferPauseTime || tankPostTransferPauseTime > 999)
				{
					throw new DataValidatingException("\nTankPostTransferPauseTime property not between 0 and 999.", "Scale_TankPostTransferPauseTime");
				}
				else
				{
					return tankPostTransferPauseTime;
				}
			}
			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nTankPostTransferPauseTime set value not between 0 and 999. Value was " + value + ".", "Scale_TankPostTransferPauseTime");
				}
				else
				{
					tankPostTransferPauseTime = value;
				}
			}
		}


		/// <summary>
		/// Limited to 0 to 1000 inclusive, so 1000 is stored and 1001 throws.
		/// </summary>
		public int ScaleRinseFlowRateGPerSec
		{
			get
			{
				if (0 > scaleRinseFlowRateGPerSec || scaleRinseFlowRateGPerSec > 1000)
				{
					throw new DataValidatingException("\nScaleRinseFlowRateGPerSec property not between 0 and 1000.", "Scale_ScaleRinseFlowRateGPerSec");
				}
				else
				{
					return scaleRinseFlowRateGPerSec;
				}
			}
			set
			{
				if (0 > value || value > 1000)
				{
					throw new DataValidatingException("\nScaleRinseFlowRateGPerSec set value not between 0 and 1000. Value was " + value + ".", "Scale_ScaleRinseFlowRateGPerSec");
				}
				else
				{
					scaleRinseFlowRateGPerSec = value;
				}
			}
		}


		/// <summary>
		/// The same range as ScaleRinseFlowRateGPerSec.
		/// </summary>
		public int TankRinseFlowRateGPerSec
		{
			get
			{
				if (0 > tankRinseFlowRateGPerSec || tankRinseFlowRateGPerSec > 1000)
				{
					throw new DataValidatingException("\nTankRinseFlowRateGPerSec property not between 0 and 1000.", "Scale_TankRinseFlowRateGPerSec");
				}
				else
				{
					return tankRinseFlowRateGPerSec;
				}
			}
			set
			{
				if (0 > value || value > 1000)
				{
					throw new DataValidatingException("\nTankRinseFlowRateGPerSec set value not between 0 and 1000. Value was " + value + ".", "Scale_TankRinseFlowRateGPerSec");
				}
				else
				{
					tankRinseFlowRateGPerSec = value;
				}
			}
		}


		/// <summary>
		/// The accepted range is 0 to 999 inclusive.
		/// </summary>
		public int ScalePostIntakePauseTime
		{
			get
			{
				if (scalePostIntakePauseTime > 999 || scalePostIntakePauseTime < 0)
				{
					throw new DataValidatingException("\nScalePostIntakePauseTime property not between 0 and 1000.", "Scale_ScalePostIntakePauseTime");
				}
				else
				{
					return scalePostIntakePauseTime;
				}
			}
			set
			{
				if (value > 999 || value < 0)
				{
					throw new DataValidatingException("\nScalePostIntakePauseTime set value not between 0 and 1000. Value was " + value + ".", "Scale_ScalePostIntakePauseTime");
				}
				else
				{
					scalePostIntakePauseTime = value;
				}
			}
		}

		/// <summary>
		/// The same field also backs SubcontainerOneBatch.
		/// </summary>
		public Batch ScaleContainerBatch
		{
			get
			{
				return scaleContainerBatch;
			}
			set
			{
				scaleContainerBatch = value;
			}
		}


		/// <summary>
		/// The same field also backs SubcontainerTwoBatch.
		/// </summary>
		public Batch TankContainerBatch
		{
			get
			{
				return tankContainerBatch;
			}
			set
			{
				tankContainerBatch = value;
			}
		}

		/// <summary>
		/// The valid range is 0 to 99 inclusive.
		/// </summary>
		public int OutletId
		{
			get
			{
				if (outletId > 99 || outletId < 0)
				{
					throw new DataValidatingException("\nOutletId property not between 0 and 99.", "Scale_OutletId");
				}
				else
				{
					return outletId;
				}
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nOutletId set value not between 0 and 99. Value was " + value + ".", "Scale_OutletId");
				}
				else
				{
					outletId = value;
				}
			}
		}

		/// <summary>
		/// This shares the stopAgitator field with StopAgitator and DryfeedTankEmptyAtKg. Writing
		/// any one of the three changes all of them, and they share the same 0 to 999 range.
		/// </summary>
		public int MillTankEmptyAtKg
		{
			get
			{
				if (0 > stopAgitator || stopAgitator > 999)
				{
					throw new DataValidatingException("\nMillTankEmptyAtKg property not between 0 and 999.", "Scale_MillTankEmptyAtKg");
				}
				else
				{
					return stopAgitator;
				}
			}
			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nMillTankEmptyAtKg set value not between 0 and 999. Value was " + value + ".", "Scale_MillTankEmptyAtKg");
				}
				else
				{
					stopAgitator = value;
				}
			}
		}

		/// <summary>
		/// This is an alias for MaxIndicationTime and keeps its 0 to 999 check.
		/// </summary>
		public int MaxTimeForEmptyingTankMin
		{
			get
			{
				return MaxIndicationTime;
			}
			set
			{
				MaxIndicationTime = value;
			}
		}

		/// <summary>
		/// The order and subcontainer ids are stored as given, with no range check.
		/// </summary>
		public int OrderId
		{
			get
			{
				return orderId;
			}
			set
			{
				orderId = value;
			}
		}
		
		/// <summary>
		/// No check is made, and the value is stored as given.
		/// </summary>
		public int OrderIdDeliveryPlantOneBufferContainer
		{
			get
			{
				return orderIdDeliveryPlantOneBufferContainer;
			}
			set
			{
				orderIdDeliveryPlantOneBufferContainer = value;
			}
		}

		/// <summary>
		/// This is the same stopAgitator storage as StopAgitator and MillTankEmptyAtKg, under
		/// another name.
		/// </summary>
		public int DryfeedTankEmptyAtKg
		{
			get
			{
				if (0 > stopAgitator || stopAgitator > 999)
				{
					throw new DataValidatingException("\nDryfeedTankEmptyAtKg property not between 0 and 999.", "Scale_DryfeedTankEmptyAtKg");
				}
				else
				{
					return stopAgitator;
				}
			}
			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nDryfeedTankEmptyAtKg set value not between 0 and 999. Value was " + value + ".", "Scale_DryfeedTankEmptyAtKg");
				}
				else
				{
					stopAgitator = value;
				}
			}
		}
				
		/// <summary>
		/// No check is made, as for the plant one buffer order id.
		/// </summary>
		public int OrderIdDeliveryPlantTwoBufferContainer
		{
			get
			{
				return orderIdDeliveryPlantTwoBufferContainer;
			}
			set
			{
				orderIdDeliveryPlantTwoBufferContainer = value;
			}
		}

		/// <summary>
		/// This is the same storage as ScaleContainerBatch. It is not tied to
		/// SubcontainerOneBatchId, which is a separate field.
		/// </summary>
		public Batch SubcontainerOneBatch
		{
			get{return this.scaleContainerBatch;}
			set{this.scaleContainerBatch = value;}
		}

		/// <summary>
		/// This is the same storage as TankContainerBatch. It is not tied to
		/// SubcontainerTwoBatchId.
		/// </summary>
		public Batch SubcontainerTwoBatch
		{
			get{return this.tankContainerBatch;}
			set{this.tankContainerBatch = value;}
		}

		/// <summary>
		/// This is an alias for PumpStartDelay, so it is limited to 0 to 99 and changing it changes
		/// the pump start delay.
		/// </summary>
		public int ExtraEmptyingSubcontainerTimeInSec
		{
			get
			{
				return PumpStartDelay;
			}
			set
			{
				PumpStartDelay = value;
			}
		}

		/// <summary>
		/// A plain int, independent of the SubcontainerOneBatch reference.
		/// </summary>
		public int SubcontainerOneBatchId
		{
			get
			{
				return subcontainerOneBatchId;
			}
			set
			{
				subcontainerOneBatchId = value;
			}
		}

		/// <summary>
		/// Likewise independent of the SubcontainerTwoBatch reference.
		/// </summary>
		public int SubcontainerTwoBatchId
		{
			get
			{
				return subcontainerTwoBatchId;
			}
			set
			{
				subcontainerTwoBatchId = value;
			}
		}
		#endregion

		#region Methods Clone and ToString
		/// <summary>
		/// Builds the copy through the full constructor using the checked getters. Any field that
		/// is out of range throws here, before anything is copied.
		/// </summary>
		public Scale clone()
		{
			// The Batch objects are passed as they are, so the copy and the original share the
			// same ActualContentBatch, ScaleContainerBatch and TankContainerBatch instances.
			Scale tempScale = new Scale(this.Id, this.Name, this.MaxInTank, this.MinInTank, this.AlarmMin, this.StopAgitator, this.StopAgitatorDuringHardAlarm, 
										this.MinWeighingKg, this.MinWeighingSec, this.AfterflowBalancing, this.AlarmAfterflow, this.LogLinePer, this.PumpStartDelay, 
										this.PumpStopDelay, this.ClOffValBfSt, this.FlowBalancing, this.FlowActive, this.FlowHysterese, 
										this.ActualMaxKg, this.ActualMaxAd, this.ActualNullAd, this.FK_LogicIO_ID, this.ActualContentKg, this.ADSignal, 
										this.ActualContentBatch, this.ProgramLine, this.FlowSetpoint, this.FlowActual, this.IsActive, this.ScaleWithLoadCell, this.AnalogChangeFactor,
										this.MaxInScale, this.MaxIntake, this.LeakingPipeAlarmLimit, this.maxIndicationTime, 
										this.scalePreRinseTime, this.scalePostRinseTime, this.TankPreRinseTime, this.TankPostRinseTime, 
										this.ScalePostTransferPauseTime, this.TankPostTransferPauseTime, 
										this.ScaleRinseFlowRateGPerSec, this.tankRinseFlowRateGPerSec,
										this.ScaleContainerBatch, this.TankContainerBatch, this.ScalePostIntakePauseTime, this.SecondaryScaleId,
										this.ActualPhMax, this.ActualPhMaxAd, this.ActualPhNullAd, this.PHBalancing, this.PHAdSignal, this.CurrentPH,
                                        this.MillPowerConsumptionMaxAdSignal, this.MillPowerConsumptionZeroAdSignal,
										this.MillPowerConsumptionMaxValue,  this.OptimumMillPowerconsumption,  this.MillPowerconsumptionHysterese,
										this.IntakeRateChangeFactor,  this.MaxMillPowerconsumption, this.OutletId, this.OrderId,
										this.OrderIdDeliveryPlantOneBufferContainer, this.OrderIdDeliveryPlantTwoBufferContainer, 
										this.SubcontainerOneBatchId, this.SubcontainerTwoBatchId);

			// AdSignalMill is set after construction, because its setter recomputes
			// ActualMillPowerConsumption from the mill calibration values that the constructor has
			// just set.
			tempScale.AdSignalMill = this.AdSignalMill;
            // No constructor parameter carries this value, so without this line the copy would
            // keep 0.
            tempScale.AnalogComponentIntakeSpeedInProcent = this.AnalogComponentIntakeSpeedInProcent;
			
			
			// Any exception while copying the parts is caught and only written to the console. The
			// caller then gets a copy whose agitator, pump, mill or component table may be left as
			// the constructor made them, or only partly filled.
			try
			{
				// Each part is checked for null on the original. A null part leaves the copy with
				// the new part from its constructor rather than null.
				if(this.AgitatorObj != null)
				{
					// The constructor has already created fresh parts, and these deep copies
					// replace them.
					tempScale.AgitatorObj = agitatorObj.clone();
				}
				
				if(this.PumpObj != null)
				{
					// The same replacement, done for the pump.
					tempScale.PumpObj = pumpObj.clone();
				}
				
				if(this.MillObj != null)
				{
					// And again for the mill.
					tempScale.MillObj = millObj.clone();
				}
				
				if(this.ScaleComponentsHT != null)
				{
					// The enumeration order of the table is not defined. That does not matter
					// here, because each copy is re-keyed by its Id.
					IDictionaryEnumerator myEnumerator = this.ScaleComponentsHT.GetEnumerator();
					while (myEnumerator.MoveNext())
					{
						// A value that is not a ScaleComponents makes this cast throw
						// InvalidCastException, which the catch below absorbs.
						ScaleComponents tempScaleComponents = (ScaleComponents)myEnumerator.Value;
						// Each component gets its own copy through ScaleComponents.clone, so the
						// two tables hold different component objects.
						ScaleComponents cloneScaleComponents = tempScaleComponents.clone();
						// The components are re-keyed by the cloned component's Id. Two components
						// with the same Id make Add throw, and the remaining entries are then
						// skipped by the catch below.
						tempScale.ScaleComponentsHT.Add(cloneScaleComponents.Id, cloneScaleComponents);
					}
				}
			}
			catch(Exception ex)
			{
				// Only this fixed text is written, and the exception is not rethrown.
				System.Console.WriteLine("Exception fanget i Scale.Clone()!!!!");
			}
			
            return tempScale;
		}


		/// <summary>
		/// This reads ActualContentBatch, ScaleContainerBatch and TankContainerBatch, and shows a
		/// batch that is not set as null. The constructor without batch arguments leaves them
		/// null.
		/// </summary>
		public override string ToString()
		{
			// Every validated getter runs here, so one out-of-range field makes ToString throw
			// instead of returning text. Each batch is cast to object so that both branches of the
			// conditional have one type. The pH, mill power, outlet and order values are not part
			// of the text.
			return "Scales values are: Id = " + this.Id + ", Name = " + this.Name + ", MaxInTank = " + this.MaxInTank + ", MinInTank = " + this.MinInTank +
				", AlarmMin = " + this.AlarmMin + ", StopAgitator = " + this.StopAgitator + ", StopAgitatorDuringHardAlarm = " + this.StopAgitatorDuringHardAlarm + ", MinWeighingKg = " + this.MinWeighingKg + 
				", MinWeighingSec = " + this.MinWeighingSec + ", AfterflowBalancing = " + this.AfterflowBalancing + 
				", AlarmAfterflow = " + this.AlarmAfterflow + ", LogLinePer = " + this.LogLinePer + ", PumpStartDelay = " + this.PumpStartDelay + 
				", PumpStopDelay = " + this.PumpStopDelay + ", ClOffValBfSt = " + this.ClOffValBfSt + ", FlowBalancing = " + this.FlowBalancing + ", FlowActive = " + this.FlowActive + 
				", FlowHysterese = " + this.FlowHysterese + ", ActualMaxKg = " + this.ActualMaxKg + ", ActualMaxAd = " + this.ActualMaxAd + 
				", ActualNullAd = " + this.ActualNullAd + ", FK_LogicIO_ID = " + this.FK_LogicIO_ID +  ", ActualContentKg = " + this.ActualContentKg + ", ADSignal = " + this.ADSignal + 
				", ActualContentBatch.BatchNo = " + (this.ActualContentBatch != null ? (object)this.ActualContentBatch.BatchNo : "null") + ", ProgramLine = " + this.ProgramLine + ", FlowSetpoint = " + this.FlowSetpoint + 
				", FlowActual = " + this.FlowActual + ", AnalogChangeFactor = " + this.AnalogChangeFactor + 
				", IsActive = " + this.IsActive + ", ScaleWithLoadCell = " + this.ScaleWithLoadCell + ", MaxInScale = " + this.MaxInScale + 
				", MaxIntake = " + this.MaxIntake + ", LeakingPipeAlarmLimit = " + this.LeakingPipeAlarmLimit + ", MaxIndicationTime = " + this.MaxIndicationTime + 
				", ScalePreRinseTime = " + this.ScalePreRinseTime + ", ScalePostRinseTime = " + this.ScalePostRinseTime + ", TankPreRinseTime = " + this.TankPreRinseTime + 
				", TankPostRinseTime = " + this.TankPostRinseTime + ", ScalePostTransferPauseTime = " + this.ScalePostTransferPauseTime + 
				", TankPostTransferPauseTime = " + this.TankPostTransferPauseTime + ", ScaleRinseFlowRateGPerSec = " + this.ScaleRinseFlowRateGPerSec + 
				", TankRinseFlowRateGPerSec = " + this.TankRinseFlowRateGPerSec + ", ScaleContainerBatch.BatchNo = " + (this.ScaleContainerBatch != null ? (object)this.ScaleContainerBatch.BatchNo : "null") + 
				", TankContainerBatch.BatchNo = " + (this.TankContainerBatch != null ? (object)this.TankContainerBatch.BatchNo : "null") + ", ScalePostIntakePauseTime = " + this.ScalePostIntakePauseTime;
		}

		#endregion		
		#region CustomSerialization
		/// <summary>
		/// This is the deserialization constructor required by ISerializable. scaleComponentsHT is
		/// marked NonSerialized and is not created here.
		/// </summary>
		public Scale(SerializationInfo info, StreamingContext context)
		{
			// Field initializers still run before the helper, so name and programLine start at
			// their initial values. If scaleComponentsHT stays null after this, clone skips the
			// table, and adding through ScaleComponentsHT throws NullReferenceException.
			SerializationHelper.deserializeObject(info,this);
		}

		/// <summary>
		/// Implements ISerializable.GetObjectData, which the formatter calls to collect the values
		/// it writes for this object.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The data is written through SerializationHelper. The deserialization constructor
			// above reads it back through the same helper.
			SerializationHelper.serializeObject(info,this);
		}
		#endregion
	}
}
