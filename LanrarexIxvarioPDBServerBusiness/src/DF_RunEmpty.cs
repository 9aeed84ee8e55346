using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	/// <summary>
	/// PL_DF_RunEmpty
	/// </summary>
	[Serializable()]
	public class DF_RunEmpty : ProgramLine, ISerializable {
		#region DVF_properties
		/// <summary>
		/// Unlike ActivationStartStop, these values are stored without any range check.
		/// </summary>
		private int sectionFrom;
		private int sectionTo;
		private int runEmptyTime;

		/// <summary>
		/// Property for SectionFrom ( int )
		/// </summary>
		public int SectionFrom {
			get { return sectionFrom; }
			set {
				sectionFrom = value;
			}
		}

		/// <summary>
		/// Property for SectionTo ( int )
		/// </summary>
		public int SectionTo {
			get { return sectionTo; }
			set {
				sectionTo = value;
			}
		}

		/// <summary>
		/// Property for RunEmptyTime ( int )
		/// </summary>
		public int RunEmptyTime {
			get { return runEmptyTime; }
			set {
				runEmptyTime = value;
			}
		}
		#endregion

		/// <summary>
		/// Empty constructor ( needed for cloning ). 
		/// </summary>
		public DF_RunEmpty() {}
		
		/// <summary>
		/// Overloaded Constructor, which accepts following parameters: id, type, stepNumber, scaleId, digitalAgitatorSpeed, analogAgitatorSpeed, processNumber, isActive, sectionFrom, sectionTo, runEmptyTime
		/// </summary>
		public DF_RunEmpty(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int sectionFrom, int sectionTo, int runEmptyTime) {
			// Both constructors set the agitator to STOP and 0 whatever arguments are passed, so
			// clone() also gives a copy with those values.
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			AnalogAgitatorSpeed = 0;
			Id = id;
			// The int is cast to the enum without an Enum.IsDefined check.
			Type = (ProgramLineType) type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			SectionFrom = sectionFrom;
			SectionTo = sectionTo;
			RunEmptyTime = runEmptyTime;

		}

		/// <summary>
		/// Overloaded Constructor, which accepts following parameters: id, type, stepNumber, scaleId, digitalAgitatorSpeed, analogAgitatorSpeed, processNumber, isActive, sectionFrom, sectionTo, runEmptyTime
		/// </summary>
		public DF_RunEmpty(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int sectionFrom, int sectionTo, int runEmptyTime) {
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			AnalogAgitatorSpeed = 0;
			Id = id;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			SectionFrom = sectionFrom;
			SectionTo = sectionTo;
			RunEmptyTime = runEmptyTime;
		}

		/// <summary>
		/// Method for returning a copy of this instance. ( Please override this method in any extended class! )
		/// </summary>
		/// <returns>Object of new instanciation with same property values.</returns>
		public override ProgramLine clone() {
			// Copies the values field by field. Because the constructor fixes the agitator values,
			// they are not carried over from this instance.
			return new DF_RunEmpty(Id,Type,StepNumber,ScaleId,DigitalAgitatorSpeed,AnalogAgitatorSpeed,FK_ProgramProcess_Number,IsActive,SectionFrom,SectionTo,RunEmptyTime);
		}

		#region Serialization / ISerializable
		/// Constructor for deserializing this instance.
		public DF_RunEmpty(SerializationInfo info, StreamingContext context) {
			SerializationHelper.deserializeObject(info , this);}

		/// Method for serializing this instance.
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			SerializationHelper.serializeObject(info , this);}
		#endregion
	}
}
