/*
 * Program line that adds one flag, DeleteSoftAlarms, to the ProgramLine base values. Its
 * constructors set the digital agitator speed to STOP and take no scale or analog agitator values.
 * The int-typed constructors cast raw values, while the enum-typed one is the overload clone
 * calls. Serialization goes through SerializationHelper in both directions.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	using BusinessEntities;
	using System.Runtime.Serialization;
	[Serializable]
	public class MidnightCalculation: ProgramLine, ISerializable
	{
		private bool deleteSoftAlarms;

		public MidnightCalculation(){}
		/// <summary>
		/// Database layout: smallint1 is the flag to reset all soft alarms; any non-zero value is
		/// true.
		/// </summary>
		public MidnightCalculation( int id, int type, int stepNumber,
			int fK_ProgramProcess_Number, int isActive, int deleteSoftAlarms)
			: this(id, type, stepNumber, fK_ProgramProcess_Number, isActive)
		{
			// The chained constructor has already set the base values before this runs.
			// Convert.ToBoolean maps 0 to false and any other value, such as 1 or -1, to true.
			this.DeleteSoftAlarms = Convert.ToBoolean(deleteSoftAlarms);
		}

		public bool DeleteSoftAlarms
		{
			get { return deleteSoftAlarms; }
			set { deleteSoftAlarms = value; }
		}

		public MidnightCalculation( int id, int type, int stepNumber,					
			int fK_ProgramProcess_Number, int isActive)
			
		{
			this.Id = id;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;			
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;			
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;

		}

        public MidnightCalculation(int id, ProgramLineType type, int stepNumber,
            int fK_ProgramProcess_Number, int isActive)
        {
            this.Id = id;
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;

        }

		#region Methods
		public  override ProgramLine clone()
		{
			// Passing this.Type as a ProgramLineType selects the enum overload. The flag is copied
			// separately because no constructor of that shape takes it, and the digital agitator
			// speed comes out as STOP from the constructor.
			MidnightCalculation r = new MidnightCalculation(this.Id, this.Type, 
				this.StepNumber, 
				this.FK_ProgramProcess_Number, this.IsActive);
			r.DeleteSoftAlarms = this.DeleteSoftAlarms;

			return r;
		}
		#endregion

		/// <summary>
		///  Deserialization constructor
		/// </summary>
		public MidnightCalculation(  SerializationInfo info, StreamingContext context )
		{
			SerializationHelper.deserializeObject( info, this);
		}

		/// <summary>
		/// Serialization function
		/// </summary>
		public void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			SerializationHelper.serializeObject( info, this);
		}
	}}
