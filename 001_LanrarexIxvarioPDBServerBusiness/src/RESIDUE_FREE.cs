namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RESIDUE_FREE
	{
		/// <summary>
		/// YES is 0, so a field that was never set reads as residue-free.
		/// </summary>
		YES = 0,
		NO
	}
}
