namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// FORWARD is 0, so a direction that was never set reads as forward.
	/// </summary>
	public enum PUMP_DIRECTION
	{
		FORWARD = 0,
		BACKWARD,
		BOTH,
		BYPASS
	}
}
