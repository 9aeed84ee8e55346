namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RESIDUE_FREE
	{
		/// <summary>
		/// YES is 0, so a field that was never set reads as residue-free.
		/// </summary>
		YES = 0,
		NO,
		NO_RESIDUE_FREE = 2,
		ONE = 3,
		ZERO = 4,
		RESIDUE_START = 7,
		NO_RESIDUE = 8,
		// Other names the server uses for members above; each has that member's value.
		Yes = YES,
		No = NO,
		TRUE = YES,
		FALSE = NO
	}
}
