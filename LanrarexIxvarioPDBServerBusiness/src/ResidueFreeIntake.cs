using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Program line of type RESIDUE_FREE_INTAKE. Its settings are the programline columns
	/// smallint1..smallint20, decimal1 and decimal2, kept in the fields of the same names that
	/// ProgramLine holds (smallint20 is a flag: nonzero is true, kept as 1).
	/// </summary>
	[Serializable()]
	public class ResidueFreeIntake : ProgramLine
	{
		public ResidueFreeIntake()
		{
		}

		public ResidueFreeIntake(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed,
			int fK_ProgramProcess_Number, int isActive,
			int smallint1, int smallint2, int smallint3, int smallint4, int smallint5, int smallint6, int smallint7, int smallint8,
			double decimal1,
			int smallint9, int smallint10, int smallint11, int smallint12, int smallint13, int smallint14, int smallint15,
			int smallint16, int smallint17, int smallint18,
			double decimal2,
			int smallint19, bool smallint20)
			: base(id, type, stepNumber, scaleId, digitalAgitatorSpeed, analogAgitatorSpeed, fK_ProgramProcess_Number, isActive)
		{
			this.smallInt1 = smallint1;
			this.smallInt2 = smallint2;
			this.smallInt3 = smallint3;
			this.smallInt4 = smallint4;
			this.smallInt5 = smallint5;
			this.smallInt6 = smallint6;
			this.smallInt7 = smallint7;
			this.smallInt8 = smallint8;
			this.decimal1 = decimal1;
			this.smallInt9 = smallint9;
			this.smallInt10 = smallint10;
			this.smallInt11 = smallint11;
			this.smallInt12 = smallint12;
			this.smallInt13 = smallint13;
			this.smallInt14 = smallint14;
			this.smallInt15 = smallint15;
			this.smallInt16 = smallint16;
			this.smallInt17 = smallint17;
			this.smallInt18 = smallint18;
			this.decimal2 = decimal2;
			this.smallInt19 = smallint19;
			this.smallInt20 = smallint20 ? 1 : 0;
		}

		public override ProgramLine clone()
		{
			return (ProgramLine)this.MemberwiseClone();
		}
	}
}
