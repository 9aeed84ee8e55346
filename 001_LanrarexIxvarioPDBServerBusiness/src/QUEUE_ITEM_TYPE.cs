namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Failure codes directly follow their success codes, for example IO_ACTION_PERFORMED is 1 and
	/// IO_ACTION_FAILED is 2.
	/// </summary>
	public enum QUEUE_ITEM_TYPE
	{
		DEFAULT = 0,
		IO_ACTION_PERFORMED,
		IO_ACTION_FAILED,
		LOGICAL_UNIT_CHANGED,
		THRESHOLD_REACHED_ON_PHYSICAL_IN,
		THRESHOLD_FAILED_ON_PHYSICAL_IN,
		EVENT_ON_CAN_SUCCEEDED,
		EVENT_ON_CAN_FAILED,
		ERROR_ON_MODULE,
		ERROR_ON_CAN_INTERFACE
	}
}
