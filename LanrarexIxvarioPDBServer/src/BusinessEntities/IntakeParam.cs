namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	using System;

    /// <summary>
    /// Class to model the intake function parameters: silodiD, Scale Id,...(see fields below)
    /// </summary>
    public class IntakeParam
    {
        /// <summary>
        /// This class does no validation anywhere. Every setter stores its value as given, so
        /// negative quantities, out-of-range percentages and unknown identifiers are passed on
        /// unchanged to whatever reads them.
        /// </summary>
        private int scaleId;
        private int analogAgitatorSpeed;
        private int component;
        private int alternativeComponent;
        private int timeLeftForCurrentPreparation;
        private int pcIdClient;
        private int scaleIdClient;
        private int mixId;
        private int logOrder;
        private int programProcessNumber;
        private int stepNumber;
        private int mix1; // which molasses (for the case of MS)
        private int mix2; // same
        /// <summary>
        /// The percentages are whole numbers, so a split such as 62.5 / 37.5 cannot be expressed.
        /// Nothing here checks that PercentOfMix1 + PercentOfMix2 equals 100; for example, 60 and
        /// 30 would be stored as given.
        /// </summary>
        private int percentOfMix1; // the ratio is dynamic, not static, as til now (for the case of MS)
        private int percentOfMix2; // same
        private int nextComponent; // for the case where we have intake to silo and to transfer;
        private bool areMultiplePreparationEquipmentStarted;
        private bool shouldPreparationKeepRunning;
        private double intakeQuantity;
        private double fermPercent; // for the Fermentator only
        private double acceptableIntakeQuantity;
        private PersistentProgramLineState persistentProgramLineState;
        private AgitatorSpeed digitalAgitatorSpeed;
        private PREPARATIONTYPE preparation;
        private IOMsg multiplePreparationEquipment;
        private INTAKE_COMPONENT_CALLED_BY calledBy;

        /// <summary>
        /// An instance not built with the longest overload holds DateTime.MinValue here until
        /// Started is set. Readers should not treat that value as a real start time.
        /// </summary>
        private DateTime started; // for the updrae of the TASKS table and MIX record (Status = 'ACTIVE')

        // > v 3.8: to add the possibility to intake into a  "Mischer" within a TV comp
        // = -1 if we use the Mix property, 0 if silo, else Mixer:
        private int intakeToSiloId;

        /// <summary>
        /// This constructor leaves every field at its default. Numbers are 0, flags are false,
        /// references and nullable types are null, and Started is DateTime.MinValue. IntakeToSiloId
        /// is therefore 0, which by the rule on the field means a silo intake unless the caller
        /// sets it afterwards.
        /// </summary>
        public IntakeParam()
        { }

        /// <summary>
        /// This overload does not set Mix1, Mix2, PercentOfMix1, PercentOfMix2, NextComponent,
        /// Started or IntakeToSiloId. They stay 0, or DateTime.MinValue for Started. An object
        /// built here therefore carries no blend ratio and targets a silo (IntakeToSiloId = 0), not
        /// the Mix property (-1). Use the longest overload when the target or the start time
        /// matters.
        /// </summary>
        public IntakeParam(int scaleId,
                           AgitatorSpeed digitalAgitatorSpeed,
                           int analogAgitatorSpeed,
                           int component,
                           int alternativeComponent,
                           PREPARATIONTYPE preparation,
                           double intakeQuantity, 
                           bool areMultiplePreparationEquipmentStarted,
                           IOMsg multiplePreparationEquipment, 
                           bool shouldPreparationKeepRunning, 
                           int timeLeftForCurrentPreparation,
                           double acceptableIntakeQuantity,
                           int pcIdClient, 
                           int scaleIdClient,
                           int mixId,
                           int logOrder,
                           PersistentProgramLineState persistentProgramLineState,
                           INTAKE_COMPONENT_CALLED_BY calledBy,
                           int programProcessNumber,
                           int stepNumber,
                           double fermPercent)
        {
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.Component = component;
            this.AlternativeComponent = alternativeComponent;
            this.Preparation = preparation;
            this.IntakeQuantity = intakeQuantity;
            this.AreMultiplePreparationEquipmentStarted = areMultiplePreparationEquipmentStarted;
            this.MultiplePreparationEquipment = multiplePreparationEquipment;
            this.ShouldPreparationKeepRunning = shouldPreparationKeepRunning;
            this.TimeLeftForCurrentPreparation = timeLeftForCurrentPreparation;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.AcceptableIntakeQuantity = acceptableIntakeQuantity;
            this.PcIdClient = pcIdClient;
            this.ScaleIdClient = scaleIdClient;
            this.MixId = mixId;
            this.LogOrder = logOrder;
            this.ThePersistentProgramLineState = persistentProgramLineState;
            // calledBy, stepNumber and fermPercent are written to the fields directly while the
            // other values go through their properties. Both routes behave the same, because every
            // setter here only stores its value. If a setter later gains logic, these three
            // assignments will bypass it.
            this.calledBy = calledBy;
            this.ProgramProcessNumber = programProcessNumber;
            this.stepNumber = stepNumber;
            this.fermPercent = fermPercent;
        }

        /// <summary>
        /// This overload adds the two blend identifiers and their percentages. NextComponent and
        /// Started still keep their defaults, and IntakeToSiloId stays 0, meaning a silo.
        /// </summary>
        public IntakeParam(int scaleId,
                           AgitatorSpeed digitalAgitatorSpeed,
                           int analogAgitatorSpeed,
                           int component,
                           int alternativeComponent,
                           PREPARATIONTYPE preparation,
                           double intakeQuantity,
                           bool areMultiplePreparationEquipmentStarted,
                           IOMsg multiplePreparationEquipment,
                           bool shouldPreparationKeepRunning,
                           int timeLeftForCurrentPreparation,
                           double acceptableIntakeQuantity,
                           int pcIdClient,
                           int scaleIdClient,
                           int mixId,
                           int logOrder,
                           PersistentProgramLineState persistentProgramLineState,
                           INTAKE_COMPONENT_CALLED_BY calledBy,
                           int programProcessNumber,
                           int stepNumber,
                           double fermPercent,
                           int mixId1,
                           int mixId2,
                           int percentOfMix1,
                           int percentOfMix2)
        {
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.Component = component;
            this.AlternativeComponent = alternativeComponent;
            this.Preparation = preparation;
            this.IntakeQuantity = intakeQuantity;
            this.AreMultiplePreparationEquipmentStarted = areMultiplePreparationEquipmentStarted;
            this.MultiplePreparationEquipment = multiplePreparationEquipment;
            this.ShouldPreparationKeepRunning = shouldPreparationKeepRunning;
            this.TimeLeftForCurrentPreparation = timeLeftForCurrentPreparation;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.AcceptableIntakeQuantity = acceptableIntakeQuantity;
            this.PcIdClient = pcIdClient;
            this.ScaleIdClient = scaleIdClient;
            this.MixId = mixId;
            this.LogOrder = logOrder;
            this.ThePersistentProgramLineState = persistentProgramLineState;
            this.calledBy = calledBy;
            this.ProgramProcessNumber = programProcessNumber;
            this.stepNumber = stepNumber;
            this.fermPercent = fermPercent;
            // mix1 and mix2 are written to the fields directly, but the percentages go through
            // their properties. With the current plain setters the result is the same.
            this.mix1 = mixId1;
            this.mix2 = mixId2;
            this.PercentOfMix1 = percentOfMix1;
            this.PercentOfMix2 = percentOfMix2;
        }
        
        /// <summary>
        /// This is the only constructor that sets every field, including the intake target and the
        /// start time.
        /// </summary>
        public IntakeParam(int scaleId,
                           AgitatorSpeed digitalAgitatorSpeed,
                           int analogAgitatorSpeed,
                           int component,
                           int alternativeComponent,
                           PREPARATIONTYPE preparation,
                           double intakeQuantity,
                           bool areMultiplePreparationEquipmentStarted,
                           IOMsg multiplePreparationEquipment,
                           bool shouldPreparationKeepRunning,
                           int timeLeftForCurrentPreparation,
                           double acceptableIntakeQuantity,
                           int pcIdClient,
                           int scaleIdClient,
                           int mixId,
                           int logOrder,
                           PersistentProgramLineState persistentProgramLineState,
                           INTAKE_COMPONENT_CALLED_BY calledBy,
                           int programProcessNumber,
                           int stepNumber,
                           double fermPercent,
                           int mixId1,
                           int mixId2,
                           int percentOfMix1,
                           int percentOfMix2,
                           int nextComponent,
                           DateTime started,
                           int intakeToSiloId)
        {
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.Component = component;
            this.AlternativeComponent = alternativeComponent;
            this.Preparation = preparation;
            this.IntakeQuantity = intakeQuantity;
            this.AreMultiplePreparationEquipmentStarted = areMultiplePreparationEquipmentStarted;
            this.MultiplePreparationEquipment = multiplePreparationEquipment;
            this.ShouldPreparationKeepRunning = shouldPreparationKeepRunning;
            this.TimeLeftForCurrentPreparation = timeLeftForCurrentPreparation;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.AcceptableIntakeQuantity = acceptableIntakeQuantity;
            this.PcIdClient = pcIdClient;
            this.ScaleIdClient = scaleIdClient;
            this.MixId = mixId;
            this.LogOrder = logOrder;
            this.ThePersistentProgramLineState = persistentProgramLineState;
            this.calledBy = calledBy;
            this.ProgramProcessNumber = programProcessNumber;
            this.stepNumber = stepNumber;
            this.fermPercent = fermPercent;
            this.mix1 = mixId1;
            this.mix2 = mixId2;
            this.PercentOfMix1 = percentOfMix1;
            this.PercentOfMix2 = percentOfMix2;
            this.nextComponent = nextComponent;
            this.started = started;
            this.IntakeToSiloId = intakeToSiloId;
        }

        public DateTime Started
        {
            get { return this.started; }
            set { this.started = value; }
        }

        public int Mix1
        {
            get { return this.mix1; }
            set { this.mix1 = value; }
        }

        /// <summary>
        /// The meaning follows the rule on the field: -1 uses the Mix property, 0 is a silo, and
        /// any other value selects a mixer. Because 0 is the int default, an unset value reads as
        /// "silo".
        /// </summary>
        public int IntakeToSiloId
        {
            get { return this.intakeToSiloId; }
            set { this.intakeToSiloId = value; }
        }

        public int Mix2
        {
            get { return this.mix2; }
            set { this.mix2 = value; }
        }

        /// <summary>
        /// The value is a percentage share of Mix1 within the blend. It is an int and is not
        /// range-checked.
        /// </summary>
        public int PercentOfMix1
        {
            get { return this.percentOfMix1; }
            set { this.percentOfMix1 = value; }
        }

        /// <summary>
        /// The value is a percentage share of Mix2. There is no check against PercentOfMix1, so
        /// keeping their sum consistent is the caller's job.
        /// </summary>
        public int PercentOfMix2
        {
            get { return this.percentOfMix2; }
            set { this.percentOfMix2 = value; }
        }

        /// <summary>
        /// Get or sets the next element to be dumped
        /// </summary>
        public int NextComponent
        {
            get { return this.nextComponent; }
            set { this.nextComponent = value; }
        }

        /// <summary>
        /// Get or sets the fermentation percent for the Fermentator (series 63 for the moment)
        /// </summary>
        public double FermPercent
        {
            get { return this.fermPercent; }
            set { this.fermPercent = value; }
        }

        /// <summary>
        /// Get or sets the idenitifier of the process and the Silo, Tank, Tower, T, S, K, UG, component that is related to the order
        /// </summary>
        public int ProgramProcessNumber
        {
            get { return this.programProcessNumber; }
            set { this.programProcessNumber = value; }
        }

        /// <summary>
        /// Get or sets the step's number
        /// </summary>
        public int StepNumber
        {
            get { return this.stepNumber; }
            set { this.stepNumber = value; }
        }

        /// <summary>
        /// Get or sets the calling function for the silo intake
        /// </summary>
        public INTAKE_COMPONENT_CALLED_BY CalledBy
        {
            get { return this.calledBy; }
            set { this.calledBy = value; }
        }

        /// <summary>
        /// Get or sets the current state from the intake that has been constructed and injected in the IntakeParam data
        /// </summary>
        public PersistentProgramLineState ThePersistentProgramLineState
        {
            get { return this.persistentProgramLineState; }
            set { this.persistentProgramLineState = value; }
        }

        /// <summary>
        /// Get or sets the Id od the log to be logged for the next SaveLog(...)
        /// </summary>
        public int LogOrder
        {
            get { return this.logOrder; }
            set { this.logOrder = value; }
        }

        /// <summary>
        /// Get or sets the Client's Id for the PC
        /// </summary>
        public int PcIdClient
        {
            get { return this.pcIdClient; }
            set { this.pcIdClient = value; }
        }

        /// <summary>
        ///  Get or sets the Client's Id for the Scale
        /// </summary>
        public int ScaleIdClient
        {
            get { return this.scaleIdClient; }
            set { this.scaleIdClient = value; }
        }

        /// <summary>
        /// Get or sets the Mix's Id
        /// </summary>
        public int MixId
        {
            get { return this.mixId; } 
            set { this.mixId = value; }
        }

        /// <summary>
        /// Get or sets the Id of the scale for Silo or, Tank, Tower,...
        /// </summary>
        public int ScaleId
        {
            get { return this.scaleId; }
            set { this.scaleId = value; }
        }

        /// <summary>
        /// Get or sets the speed of the digital agitator
        /// </summary>
        public AgitatorSpeed DigitalAgitatorSpeed
        {
            get { return this.digitalAgitatorSpeed; }
            set { this.digitalAgitatorSpeed = value; }
        }

        /// <summary>
        /// Get or sets the speed of the analog agitator
        /// </summary>
        public int AnalogAgitatorSpeed
        {
            get { return this.analogAgitatorSpeed; }
            set { this.analogAgitatorSpeed = value; }
        }

        /// <summary>
        /// Get or sets the component
        /// </summary>
        public int Component
        {
            get { return this.component; }
            set { this.component = value; }
        }

        /// <summary>
        /// Get or sets the alternative component
        /// </summary>
        public int AlternativeComponent
        {
            get { return this.alternativeComponent; }
            set { this.alternativeComponent = value; }
        }

        /// <summary>
        /// Get or sets the preparation
        /// </summary>
        public PREPARATIONTYPE Preparation
        {
            get { return this.preparation; }
            set { this.preparation = value; }
        }

        /// <summary>
        /// Get or sets the intake quantity
        /// </summary>
        public double IntakeQuantity
        {
            get { return this.intakeQuantity; }
            set { this.intakeQuantity = value; }
        }

        /// <summary>
        /// Get or sets the acceptable intake quantity
        /// </summary>
        public double AcceptableIntakeQuantity
        {
            get { return this.acceptableIntakeQuantity; }
            set { this.acceptableIntakeQuantity = value; }
        }

        /// <summary>
        /// Get or sets if multiple preparation equipment are started
        /// </summary>
        public bool AreMultiplePreparationEquipmentStarted
        {
            get { return this.areMultiplePreparationEquipmentStarted; }
            set { this.areMultiplePreparationEquipmentStarted= value; }
        }
        
        /// <summary>
        /// Get or sets the Id of the preparation equipment for multiple preparation
        /// </summary>
        public IOMsg MultiplePreparationEquipment
        {
            get { return this.multiplePreparationEquipment; }
            set {this.multiplePreparationEquipment = value; }
        }
        
        /// <summary>
        /// Get or sets if we should keep-on preparation while we are stopping the silo in intake from the mixer
        /// </summary>
        public bool ShouldPreparationKeepRunning
        {
            get { return this.shouldPreparationKeepRunning; }
            set 
            {
                shouldPreparationKeepRunning = value; 
            }
        }

        /// <summary>
        /// Get or sets the time left for the preparation that is currenlty ongoing 
        /// </summary>
        public int TimeLeftForCurrentPreparation
        {
            get { return this.timeLeftForCurrentPreparation; }
            set { this.timeLeftForCurrentPreparation = value;  }
        }
    }
}
