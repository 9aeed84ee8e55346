namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RESULT_EXTRA_MESSAGE
	{
		/// <summary>
		/// NO_MESSAGE is 0, so an unset extra message means none.
		/// </summary>
		NO_MESSAGE = 0,
		SILO_IS_EMPTY
	}
}
