/*
 * Holds the settings of one transfer step in a program as a ProgramLine subtype. It adds scale,
 * process controller, feed pump, transfer target, quantity and pipe values to the fields shared
 * through the base class. Every property checks its range or enum membership when set and again
 * when read, and throws DataValidatingException tagged with a TransferMix_ key, so bad data fails
 * at the first access. The three positional constructors assign through these setters, base values
 * first. clone rebuilds a copy through the typed constructor, and binary serialization is handed
 * to SerializationHelper through the ISerializable constructor and GetObjectData.
 */
using System;
using System.Runtime.Serialization;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{
	/// <summary>
	/// This object represents the properties and methods of a TransferMix.
	/// </summary>
	[Serializable]
	public class TransferMix : ProgramLine, ISerializable 
	{
		#region Properties

		#region OtherScale validating property

		/// <summary>
		/// The default 0 lies inside the accepted 0 to 5 range, so a freshly built object reads
		/// back without throwing.
		/// </summary>
		private int otherScale = 0;

		/// <summary>
		/// OtherScale (From table TransferMix)
		/// </summary>
		public int OtherScale
		{
			set 
			{
			    // Bounds are inclusive: 0 and 5 are stored, while -1 or 6 throw before the field
			    // is touched, so a failed set keeps the previous value.
			    if ( 0 > value || value > 5 )
					throw new DataValidatingException("\nOtherScale set value not between 0 and 5. Value was " + value + ".", "TransferMix_OtherScale");

				this.otherScale = value;
			}
			get 
			{
			    // The same range is checked again on read because code inside the class can write
			    // the field without this setter; an out-of-range value then makes every read throw
			    // instead of being returned.
			    if ( 0 > this.otherScale || this.otherScale > 5 )
					throw new DataValidatingException("\nOtherScale property not between 0 and 5.", "TransferMix_OtherScale");

				return this.otherScale;
			}
		}
		
		#endregion


		#region ProcessControllerNo validating property

		private int processControllerNo = 0;

		/// <summary>
		/// ProcessControllerNo (From table TransferMix)
		/// </summary>
		public int ProcessControllerNo
		{
			set 
			{
			    // The accepted range is 0 to 199 inclusive: 199 is stored and 200 throws.
			    if ( 0 > value || value > 199 )
					throw new DataValidatingException("\nProcessControllerNo set value not between 0 and 10. Value was " + value + ".", "TransferMix_ProcessControllerNo");

				this.processControllerNo = value;
			}
			get 
			{
			    // The read check uses the same 0 to 199 comparison as the setter.
			    if ( 0 > this.processControllerNo || this.processControllerNo > 199 )
					throw new DataValidatingException("\nProcessControllerNo property not between 0 and 10.", "TransferMix_ProcessControllerNo");

				return this.processControllerNo;
			}
		}
		
		#endregion


		#region DigitalFeedPumpSpeed validating property

		/// <summary>
		/// The default is MIDDLE, a declared member, so the getter's IsDefined check passes on a
		/// default-constructed object.
		/// </summary>
		private FEED_PUMP_SPEED digitalFeedPumpSpeed = FEED_PUMP_SPEED.MIDDLE;

		/// <summary>
		/// DigitalFeedPumpSpeed (From table TransferMix)
		/// </summary>
		public FEED_PUMP_SPEED DigitalFeedPumpSpeed
		{
			set 
			{
				// In C#, casting an int to an enum does not validate it, so a number cast in the
				// int constructor arrives here unchecked; IsDefined rejects any value that is not
				// a declared member of FEED_PUMP_SPEED.
				if (! Enum.IsDefined(typeof(FEED_PUMP_SPEED), value))
					throw new DataValidatingException("\nDigitalFeedPumpSpeed set value not a valid enum. Value was " + value + ".", "TransferMix_DigitalFeedPumpSpeed");

				this.digitalFeedPumpSpeed = value;
			}
			get 
			{
				// This repeats the membership test on read, so an undefined value written to the
				// field directly throws on access.
				if (! Enum.IsDefined(typeof(FEED_PUMP_SPEED), this.digitalFeedPumpSpeed))
					throw new DataValidatingException("\nDigitalFeedPumpSpeed property not a valid enum. ", "TransferMix_DigitalFeedPumpSpeed");
					
				return this.digitalFeedPumpSpeed;
			}
		}
		
		#endregion


		#region AnalogFeedPumpSpeed validating property

		private int analogFeedPumpSpeed = 0;

		/// <summary>
		/// AnalogFeedPumpSpeed (From table TransferMix)
		/// </summary>
		public int AnalogFeedPumpSpeed
		{
			set 
			{
			    // Accepts 0 to 100 inclusive; a value of 101 throws and leaves the old value.
			    if ( 0 > value || value > 100 )
					throw new DataValidatingException("\nAnalogFeedPumpSpeed set value not between 0 and 100. Value was " + value + ".", "TransferMix_AnalogFeedPumpSpeed");

				this.analogFeedPumpSpeed = value;
			}
			get 
			{
			    if ( 0 > this.analogFeedPumpSpeed || this.analogFeedPumpSpeed > 100 )
					throw new DataValidatingException("\nAnalogFeedPumpSpeed property not between 0 and 100.", "TransferMix_AnalogFeedPumpSpeed");

				return this.analogFeedPumpSpeed;
			}
		}
		
		#endregion


		#region PumpDirection validating property

		/// <summary>
		/// The FORWARD default is a declared member, so a fresh object passes the getter's check.
		/// </summary>
		private PUMP_DIRECTION pumpDirection = PUMP_DIRECTION.FORWARD;

		/// <summary>
		/// PumpDirection (From table TransferMix)
		/// </summary>
		public PUMP_DIRECTION PumpDirection
		{
			set 
			{
				// This is the same IsDefined guard as DigitalFeedPumpSpeed, and it is needed for
				// the same reason: the int constructor casts without checking.
				if (! Enum.IsDefined(typeof(PUMP_DIRECTION), value))
					throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + ".", "TransferMix_PumpDirection");

				this.pumpDirection = value;
			}
			get 
			{
				if (! Enum.IsDefined(typeof(PUMP_DIRECTION), this.pumpDirection))
					throw new DataValidatingException("\nPumpDirection property not a valid enum. ", "TransferMix_PumpDirection");
					
				return this.pumpDirection;
			}
		}
		
		#endregion


		#region WhatToTransfer validating property

		/// <summary>
		/// The default is QUANTITY, which keeps a fresh object readable through the validating
		/// getter.
		/// </summary>
		private TRANSFER whatToTransfer = TRANSFER.QUANTITY;

		/// <summary>
		/// WhatToTransfer (From table TransferMix)
		/// </summary>
		public TRANSFER WhatToTransfer
		{
			set 
			{
				// This rejects any TRANSFER value that is not a declared member, including numbers
				// cast in the int constructor.
				if (! Enum.IsDefined(typeof(TRANSFER), value))
					throw new DataValidatingException("\nWhatToTransfer set value not a valid enum. Value was " + value + ".", "TransferMix_WhatToTransfer");

				this.whatToTransfer = value;
			}
			get 
			{
				if (! Enum.IsDefined(typeof(TRANSFER), this.whatToTransfer))
					throw new DataValidatingException("\nWhatToTransfer property not a valid enum. ", "TransferMix_WhatToTransfer");
					
				return this.whatToTransfer;
			}
		}
		
		#endregion


		#region WantedQuantityInKg validating property

		private double wantedQuantityInKg = 0;

		/// <summary>
		/// WantedQuantityInKg (From table TransferMix)
		/// </summary>
		public double WantedQuantityInKg
		{
			set 
			{
			    // The double is compared as given, with no rounding: 99999.999 is stored,
			    // 99999.9991 throws, and any negative amount throws.
			    if ( 0 > value || value > 99999.999 )
					throw new DataValidatingException("\nWantedQuantityInKg set value not between 0 and 99.999,999. Value was " + value + ".", "TransferMix_WantedQuantityInKg");

				this.wantedQuantityInKg = value;
			}
			get 
			{
			    if ( 0 > this.wantedQuantityInKg || this.wantedQuantityInKg > 99999.999 )
					throw new DataValidatingException("\nWantedQuantityInKg property not between 0 and 99.999,999.", "TransferMix_WantedQuantityInKg");

				return this.wantedQuantityInKg;
			}
		}
		
		#endregion


		#region AcceptableQuantityInKg validating property

		private double acceptableQuantityInKg = 0;

		/// <summary>
		/// AcceptableQuantityInKg (From table TransferMix)
		/// </summary>
		public double AcceptableQuantityInKg
		{
			set 
			{
			    // This setter checks only its own 0 to 99999.999 range; no comparison with
			    // WantedQuantityInKg is made here.
			    if ( 0 > value || value > 99999.999 )
					throw new DataValidatingException("\nAcceptableQuantityInKg set value not between 0 and 99.999,999. Value was " + value + ".", "TransferMix_AcceptableQuantityInKg");

				this.acceptableQuantityInKg = value;
			}
			get 
			{
			    if ( 0 > this.acceptableQuantityInKg || this.acceptableQuantityInKg > 99999.999 )
					throw new DataValidatingException("\nAcceptableQuantityInKg property not between 0 and 99.999,999.", "TransferMix_AcceptableQuantityInKg");

				return this.acceptableQuantityInKg;
			}
		}
		
		#endregion


		#region PipeId validating property

		private int pipeId = 0;

		/// <summary>
		/// PipeId (From table TransferMix)
		/// </summary>
		public int PipeId
		{
			set 
			{
			    // Accepts 0 to 99 inclusive; 100 throws.
			    if ( 0 > value || value > 99 )
					throw new DataValidatingException("\nPipeId set value not between 0 and 99. Value was " + value + ".", "TransferMix_PipeId");

				this.pipeId = value;
			}
			get 
			{
			    if ( 0 > this.pipeId || this.pipeId > 99 )
					throw new DataValidatingException("\nPipeId property not between 0 and 99.", "TransferMix_PipeId");

				return this.pipeId;
			}
		}
		
		#endregion


		#endregion

		#region Constructors

		/// <summary>
		/// Generic constructor.
		/// </summary>
		public TransferMix () : base()
		{
		}
		
		/// <summary>
		/// Constructor with postional property values.
		/// </summary>
		public TransferMix(
			Int32 id,
			Int32 type,
			Int32 stepNumber,
			Int32 scaleId,
			Int32 digitalAgitatorSpeed,
			Int32 analogAgitatorSpeed,
			Int32 fK_ProgramProcess_Number,
			Int32 isActive,
			Int32 otherScale,
			Int32 processControllerNo,
			Int32 digitalFeedPumpSpeed,
			Int32 analogFeedPumpSpeed,
			Int32 pumpDirection,
			Int32 whatToTransfer,
			double wantedQuantityInKg,
			double acceptableQuantityInKg,
			Int32 pipeId
			)
		{
			// This is the int-typed variant. Its Type, DigitalAgitatorSpeed and enum arguments are
			// cast without checking, so undefined numbers reach the setters; the TransferMix enum
			// setters then reject them with IsDefined. Assignments run in order through property
			// setters, so the first invalid argument throws and no object is returned.
			this.Id = id;
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = (AgitatorSpeed) digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.OtherScale = otherScale;
			this.ProcessControllerNo = processControllerNo;
			this.DigitalFeedPumpSpeed = (FEED_PUMP_SPEED) digitalFeedPumpSpeed;
			this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
			this.PumpDirection = (PUMP_DIRECTION) pumpDirection;
			this.WhatToTransfer = (TRANSFER) whatToTransfer;
			this.WantedQuantityInKg = wantedQuantityInKg;
			this.AcceptableQuantityInKg = acceptableQuantityInKg;
			this.PipeId = pipeId;
		}

		
		/// <summary>
		/// Constructor with postional property values.
		/// </summary>
		public TransferMix(
			Int32 id,
			ProgramLineType type,
			Int32 stepNumber,
			Int32 scaleId,
			AgitatorSpeed digitalAgitatorSpeed,
			Int32 analogAgitatorSpeed,
			Int32 fK_ProgramProcess_Number,
			Int32 isActive,
			Int32 otherScale,
			Int32 processControllerNo,
			FEED_PUMP_SPEED digitalFeedPumpSpeed,
			Int32 analogFeedPumpSpeed,
			PUMP_DIRECTION pumpDirection,
			TRANSFER whatToTransfer,
			double wantedQuantityInKg,
			double acceptableQuantityInKg,
			Int32 pipeId
			)
		{
			// This is the typed variant that clone calls. The arguments already carry their enum
			// types, but every assignment still passes through the validating setters.
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.OtherScale = otherScale;
			this.ProcessControllerNo = processControllerNo;
			this.DigitalFeedPumpSpeed = digitalFeedPumpSpeed;
			this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
			this.PumpDirection = pumpDirection;
			this.WhatToTransfer = whatToTransfer;
			this.WantedQuantityInKg = wantedQuantityInKg;
			this.AcceptableQuantityInKg = acceptableQuantityInKg;
			this.PipeId = pipeId;
		}

		/// <summary>
		/// Constructor with postional property values.
		/// </summary>
		public TransferMix(
			ProgramLineType type,
			Int32 stepNumber,
			Int32 scaleId,
			AgitatorSpeed digitalAgitatorSpeed,
			Int32 analogAgitatorSpeed,
			Int32 fK_ProgramProcess_Number,
			Int32 isActive,
			Int32 otherScale,
			Int32 processControllerNo,
			FEED_PUMP_SPEED digitalFeedPumpSpeed,
			Int32 analogFeedPumpSpeed,
			PUMP_DIRECTION pumpDirection,
			TRANSFER whatToTransfer,
			double wantedQuantityInKg,
			double acceptableQuantityInKg,
			Int32 pipeId
			)
		{
			// No id parameter is taken, so Id is never assigned here and keeps the value it has
			// after the base constructor runs. The other values go through the setters in the same
			// order as the other constructors.
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.OtherScale = otherScale;
			this.ProcessControllerNo = processControllerNo;
			this.DigitalFeedPumpSpeed = digitalFeedPumpSpeed;
			this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
			this.PumpDirection = pumpDirection;
			this.WhatToTransfer = whatToTransfer;
			this.WantedQuantityInKg = wantedQuantityInKg;
			this.AcceptableQuantityInKg = acceptableQuantityInKg;
			this.PipeId = pipeId;
		}
		#endregion


		#region public method

		/// <summary>
		/// Returns a shallow copy of the current Object. 
		/// </summary>
		public override ProgramLine clone()
		{
			// Each argument is read through its validating getter, so cloning an object holding an
			// invalid value throws instead of copying it. All seventeen values passed are value
			// types, so the copy shares no mutable state with the source through these properties.
			TransferMix myTransferMix = new TransferMix(
				Id, 
				Type,
				StepNumber,
				ScaleId,
				DigitalAgitatorSpeed,
				AnalogAgitatorSpeed,
				FK_ProgramProcess_Number,
				IsActive,
				OtherScale,
				ProcessControllerNo,
				DigitalFeedPumpSpeed,
				AnalogFeedPumpSpeed,
				PumpDirection,
				WhatToTransfer,
				WantedQuantityInKg,
				AcceptableQuantityInKg,
				PipeId
);

			return myTransferMix;
		}
		#endregion
		#region ClassReflector
		/// <summary>
		/// The formatter calls this constructor when deserializing. Field initializers have already
		/// set the defaults before this body runs, and all restoring is then left to
		/// SerializationHelper.deserializeObject.
		/// </summary>
		public TransferMix(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.deserializeObject(info, (TransferMix) this);
		}
		/// <summary>
		/// The formatter calls this when serializing. What serializeObject writes must match what
		/// deserializeObject in the constructor above reads back.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}
	
	#endregion

	}
}
