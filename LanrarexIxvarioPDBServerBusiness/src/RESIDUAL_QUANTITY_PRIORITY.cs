namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RESIDUAL_QUANTITY_PRIORITY
	{
		/// <summary>
		/// NONE is 0, so an unset priority means none.
		/// </summary>
		NONE = 0,
		PRIORITY,
		// Other names the server uses for members above; each has that member's value.
		ON = PRIORITY,
		Pens = PRIORITY,
		ONE = PRIORITY,
		OFF = NONE
	}
}
