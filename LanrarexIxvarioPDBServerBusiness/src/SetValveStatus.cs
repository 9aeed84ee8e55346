/*
 * A program line for a valve action between two pens: the pen to empty, the pen to fill and the
 * valve status to apply. All three full constructors assign through the validating properties. A
 * pen outside 0 to 999 or an undefined FEEDINGVALVE_STATUS therefore throws
 * DataValidatingException during construction, and each of these constructors sets
 * DigitalAgitatorSpeed to STOP. The getters repeat the same checks, so a bad value that reaches a
 * field by another path fails on read. Serialization in both directions goes through
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Ska skicas till PLCn för att styra ventilerna på Recptablen.
	/// </summary>
	[Serializable]
	public class SetValveStatus : ProgramLine, ISerializable
	{
		private int fromPenNo;
		private int toPenNo;
		private FEEDINGVALVE_STATUS valveStatus;

		/// <summary>
		/// Sets no fields, so valveStatus keeps the enum's default of 0, and the ValveStatus getter
		/// throws if 0 is not a defined member.
		/// </summary>
		public SetValveStatus()
		{
		}

		/// <summary>
		/// Overload for raw integer values; type and valveStatus are cast to their enums, and the
		/// ValveStatus setter rejects an integer with no defined FEEDINGVALVE_STATUS member.
		/// </summary>
		public SetValveStatus(int id, int type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive, int fromPenNo, int toPenNo, int valveStatus)
		{
			this.Id = id;
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.FromPenNo = fromPenNo;
			this.ToPenNo = toPenNo;
			this.ValveStatus = (FEEDINGVALVE_STATUS) valveStatus;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
		}

		public SetValveStatus(int id, ProgramLineType type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive, int fromPenNo, int toPenNo, FEEDINGVALVE_STATUS valveStatus)
		{
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.FromPenNo = fromPenNo;
			this.ToPenNo = toPenNo;
			this.ValveStatus = valveStatus;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
		}
		
		/// <summary>
		/// Same as the typed overload but without an id; Id is not assigned here.
		/// </summary>
		public SetValveStatus(ProgramLineType type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive, int fromPenNo, int toPenNo, FEEDINGVALVE_STATUS valveStatus)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.FromPenNo = fromPenNo;
			this.ToPenNo = toPenNo;
			this.ValveStatus = valveStatus;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
		}	

		/// <summary>
		/// Kärl som ska töms
		/// </summary>
		public int FromPenNo
		{
			get 
			{
				// Validerar
                if (0 > this.fromPenNo || this.fromPenNo > 999)
                {
                    throw new DataValidatingException(
                        "\nFromPenNo property not between 0 and 999.", "SetValveStatus_FromPenNo");
                }

                return this.fromPenNo;
			}
		
			// The range is inclusive at both ends: 0 and 999 pass, while -1 and 1000 throw.
			set 
			{
				// Validerar
                if (0 > value || value > 999)
                {
                    throw new DataValidatingException(
                        "\nFromPenNo set value not between 0 and 999. Value was " + value + ".", "SetValveStatus_FromPenNo");
                }

                this.fromPenNo = value;
			}
		}

		/// <summary>
		/// Kärl som ska fyllas
		/// </summary>
		public int ToPenNo
		{
			get 
			{
				// Validerar
                if (0 > this.toPenNo || this.toPenNo > 999)
                {
                    throw new DataValidatingException(
                        "\nToPenNo property not between 0 and 999.", "SetValveStatus_ToPenNo");
                }
				
				return this.toPenNo;
			}
		
			// Uses the same inclusive 0 to 999 range as FromPenNo.
			set 
			{
				// Validerar
                if (0 > value || value > 999)
                {
                    throw new DataValidatingException(
                        "\nToPenNo set value not between 0 and 999. Value was " + value + ".", "SetValveStatus_ToPenNo");
                }
								
				this.toPenNo = value;
			}
		}
	
		/// <summary>
		/// Vilken ventil som ska öppnas/stängas.
		/// Se FEEDINGVALVE_STATUS
		/// </summary>
		public FEEDINGVALVE_STATUS ValveStatus
		{
			get 
			{
				// Validerar
				if (!Enum.IsDefined (typeof (FEEDINGVALVE_STATUS), this.valveStatus))
				{
					throw new DataValidatingException(
						"\nValveStatus property not a valid enum.", "SetValveStatus_ValveStatus");
				}
				
				return this.valveStatus;
			}
		
			// Enum.IsDefined checks against the declared members, so a cast such as
			// (FEEDINGVALVE_STATUS)99 throws unless 99 is a declared value.
			set 
			{
				// Validerar
				if (!Enum.IsDefined (typeof (FEEDINGVALVE_STATUS), value))
				{
					throw new DataValidatingException(
						"\nValveStatus set value not a valid enum. Value was " + value + ".", "SetValveStatus_ValveStatus");
				}
				
				this.valveStatus = value;
			}
		}

		/// <summary>
		/// Skapar en kopia med samma data som detta objekt.
		/// </summary>
		public override ProgramLine clone()
		{
			// Copies through the typed constructor, which checks every value again; the copy's
			// DigitalAgitatorSpeed is STOP, set by that constructor, whatever this object holds.
			return new SetValveStatus(this.Id, this.Type, this.StepNumber, this.ScaleId, this.FK_ProgramProcess_Number, this.IsActive, this.FromPenNo, this.ToPenNo, this.ValveStatus);
		}

		/// <summary>
		/// Restores state from info through SerializationHelper; unlike the other constructors, it
		/// does not itself set DigitalAgitatorSpeed.
		/// </summary>
		public SetValveStatus(SerializationInfo info, StreamingContext context)
		{		
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}			
	}
}
