namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RESIDUAL_QUANTITY_PRIORITY
	{
		/// <summary>
		/// NONE is 0, so an unset priority means none.
		/// </summary>
		NONE = 0,
		PRIORITY,
		ON = 2,
		OFF = 3,
		ONE = 4,
		Pens = 5
	}
}
