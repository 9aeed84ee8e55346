/*
 * Values run 0 to 4; SILO_IS_EMPTY takes 1 by position, and the rest are written out.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RESULT_EXTRA_MESSAGE
	{
		NO_MESSAGE = 0,
		SILO_IS_EMPTY,
		FIRST_INTAKE_AFTER_EMPTY_SILO = 2,
		T_MIXSILO_EMPTY = 3,
		BATCH_NOT_COMPLETED = 4
	}
}
