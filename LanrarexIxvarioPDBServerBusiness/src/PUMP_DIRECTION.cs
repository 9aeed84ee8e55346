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
		BYPASS,
		FORWARD_AND_BACKWARD = 4,
		FlowCentral = 5,
		RecirculationCentral = 6,
		NA = 7,
		Unknown = 8,
		MixingTankToPipeSameDirection = 9,
		PipeToMixingTankSameDirection = 10,
		MixingTankToPipeReverseDirection = 11,
		PipeToMixingTankReverseDirection = 12,
		// Other names the server uses for members above; each has that member's value.
		BY_PASS = BYPASS,
		FORWARD_BACKWARD = FORWARD_AND_BACKWARD,
		FORWARDS = FORWARD,
		BACKWARDS = BACKWARD
	}
}
