/*
 * Holds the fields shared by program step lines and checks them: each validated property throws
 * DataValidatingException, with a ProgramLine_ key, when its value is out of range, both on set
 * and on read. The two text properties strip single quotes before storing. Lines order by
 * StepNumber through CompareTo. clone here returns the same instance, and the subclasses shown
 * override it to build a new object.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class ProgramLine : IComparable
	{
		/// <summary>
		/// These fields are protected, so a subclass can write them without the setter's check; the
		/// getter's repeated check then throws on read.
		/// </summary>
		protected int id = 0;
		protected ProgramLineType type = ProgramLineType.DEFAULT;
		protected string typeStr = "";
		protected int stepNumber = 0;
		protected int scaleId = 0;
		/// <summary>
		/// New lines start at MIDDLE agitator speed and, through isActive = 1, as active.
		/// </summary>
		protected AgitatorSpeed digitalAgitatorSpeed = AgitatorSpeed.MIDDLE;
		protected int analogAgitatorSpeed = 0;
		protected int fK_ProgramProcess_Number = 0;
		protected string activity = "";
		protected int isActive = 1;

		/// <summary>
		/// Twenty-three public ints with no property wrapper or validation; the subclasses' clone
		/// methods do not copy them, and neither do the decimal and doubleprecision fields below.
		/// </summary>
		public int smallInt1 = 0;
		public int smallInt2 = 0;
		public int smallInt3 = 0;
		public int smallInt4 = 0;
		public int smallInt5 = 0;
		public int smallInt6 = 0;
		public int smallInt7 = 0;
		public int smallInt8 = 0;
		public int smallInt9 = 0;
		public int smallInt10 = 0;
		public int smallInt11 = 0;
		public int smallInt12 = 0;
		public int smallInt13 = 0;
		public int smallInt14 = 0;
		public int smallInt15 = 0;
		public int smallInt16 = 0;
		public int smallInt17 = 0;
		public int smallInt18 = 0;
		public int smallInt19 = 0;
		public int smallInt20 = 0;
		public int smallInt21 = 0;
		public int smallInt22 = 0;
		public int smallInt23 = 0;

		public double decimal1 = 0.0;
		public double decimal2 = 0.0;

		public long doubleprecision = 0;

		public ProgramLine()
		{}

		/// <summary>
		/// The casts from raw integers always succeed, so undefined type or agitator codes throw
		/// from the setters instead.
		/// </summary>
		public ProgramLine(int id, int programlinetype, int stepnumber, int scaleid, int digitalagitatorspeed, int analogagitatorspeed, int fk_programprocess_number, int isactive)
		{
			this.Id = id;
			this.Type = (ProgramLineType) programlinetype;
			this.StepNumber = stepnumber;
			this.ScaleId = scaleid;
			this.DigitalAgitatorSpeed = (AgitatorSpeed) digitalagitatorspeed;
			this.AnalogAgitatorSpeed = analogagitatorspeed;
			this.FK_ProgramProcess_Number = fk_programprocess_number;
			this.IsActive = isactive;
		}

		public int Id
		{
			get
			{
				// Only negative values are rejected; there is no upper bound.
				if(id < 0)
					throw new DataValidatingException("\nId property less than 0.", "ProgramLine_Id");
				else 
					return id;
			}
			set
			{
				if(value < 0)
					throw new DataValidatingException("\nId set value less than 0. Value was " + value + ".", "ProgramLine_Id");
				else 
					id = value;
			}
		}

		public ProgramLineType Type
		{
			get
			{			
				if(!Enum.IsDefined(typeof(ProgramLineType), type))
					throw new DataValidatingException("\nType property not a valid enum.", "ProgramLine_Type");
				else 
					return type;
			}
			set
			{
				if(!Enum.IsDefined(typeof(ProgramLineType), value))
					throw new DataValidatingException("\nType set value not a valid enum. Value was " + value + ".", "ProgramLine_Type");
				else 
					type = value;
			}
		}	

		public string TypeStr
		{
			get {return typeStr;}
			set 
			{
				// Removes every single quote, e.g. "it's" is stored as "its". A null value throws
				// NullReferenceException because Replace is called on it.
				value = value.Replace("'", "");
				typeStr = value;
			}
		}		

		public int StepNumber
		{
			get
			{
				// Inclusive 0 to 25, so 26 step numbers are valid.
				if(0 > stepNumber || stepNumber > 25)
					throw new DataValidatingException("\nStepNumber property not between 0 and 25.", "ProgramLine_StepNumber");
				else 
					return stepNumber;
			}
			set
			{
				if(0 > value || value > 25)
					throw new DataValidatingException("\nStepNumber set value not between 0 and 25. Value was " + value + ".", "ProgramLine_StepNumber");
				else 
					stepNumber = value;
			}
		}

		public int ScaleId
		{
			get
			{
				// Only 0 through 5 pass.
				if(0 > scaleId || scaleId > 5)
					throw new DataValidatingException("\nScaleId property not between 0 and 5.", "ProgramLine_ScaleId");
				else 
					return scaleId;
			}
			set
			{
				if(0 > value || value > 5)
					throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was " + value + ".", "ProgramLine_ScaleId");
				else 
					scaleId = value;
			}
		}

		public AgitatorSpeed DigitalAgitatorSpeed
		{
			get
			{
				if(!Enum.IsDefined(typeof(AgitatorSpeed), digitalAgitatorSpeed))
					throw new DataValidatingException("\nDigitalAgitatorSpeed property not a valid enum. ", "ProgramLine_DigitalAgitatorSpeed");
				else 
					return digitalAgitatorSpeed;
			}
			set
			{
				if(!Enum.IsDefined(typeof(AgitatorSpeed), value))
					throw new DataValidatingException("\nDigitalAgitatorSpeed set value not a valid enum. Value was " + value + ".", "ProgramLine_DigitalAgitatorSpeed");
				else 
					digitalAgitatorSpeed = value;
			}
		}

		public int AnalogAgitatorSpeed
		{
			get
			{
				// Inclusive 0 to 100: 101 throws.
				if(0 > analogAgitatorSpeed || analogAgitatorSpeed > 100)
					throw new DataValidatingException("\nAnalogAgitatorSpeed property not between 0 and 100.", "ProgramLine_AnalogAgitatorSpeed");
				else 
					return analogAgitatorSpeed;
			}
			set
			{
				if(0 > value || value > 100)
					throw new DataValidatingException("\nAnalogAgitatorSpeed set value not between 0 and 100. Value was " + value + ".", "ProgramLine_AnalogAgitatorSpeed");
				else 
					analogAgitatorSpeed = value;
			}
		}

		public int FK_ProgramProcess_Number
		{
			get
			{
				if(0 > fK_ProgramProcess_Number || fK_ProgramProcess_Number > 99)
					throw new DataValidatingException("\nFK_ProgramProcess_Number property not between 0 and 99.", "ProgramLine_FK_ProgramProcess_Number");
				else 
					return fK_ProgramProcess_Number;
			}
			set
			{
				if(0 > value || value > 99)
					throw new DataValidatingException("\nFK_ProgramProcess_Number set value not between 0 and 99. Value was " + value + ".", "ProgramLine_FK_ProgramProcess_Number");
				else 
					fK_ProgramProcess_Number = value;
			}
		}

		public string Activity
		{
			get {return activity;}
			set 
			{
				// Same quote stripping as TypeStr, and null throws here too.
				value = value.Replace("'", "");
				activity = value;
			}
		}

		public int IsActive
		{
			get
			{
				// Used as a flag stored as an int: only 0 and 1 pass.
				if(0 > isActive || isActive > 1)
					throw new DataValidatingException("\nIsActive property not between 0 and 1.", "ProgramLine_IsActive");
				else 
					return isActive;
			}
			set
			{
				if(0 > value || value > 1)
					throw new DataValidatingException("\nIsActive set value not between 0 and 1. Value was " + value + ".", "ProgramLine_IsActive");
				else 
					isActive = value;
			}
		}

		#region IComparable Members

		/// <summary>
		/// Orders ascending by StepNumber, so step 3 sorts before step 7; equal steps return 0,
		/// leaving their relative order to the sort. obj is cast without a check, so a
		/// non-ProgramLine throws InvalidCastException and null throws NullReferenceException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (this.StepNumber < ((ProgramLine) obj).StepNumber)
				return -1;
			else if (this.StepNumber > ((ProgramLine) obj).StepNumber)
				return 1;
			else
				return 0;
		}

		#endregion

		/// <summary>
		/// Returns this same object, not a copy, so changes through the result also change the
		/// original unless a subclass overrides this method.
		/// </summary>
		public virtual ProgramLine clone()
		{
			return this;
		}
	}    
}
