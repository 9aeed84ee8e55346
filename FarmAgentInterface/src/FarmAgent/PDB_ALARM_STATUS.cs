namespace FarmAgent
{
	/// <summary>
	/// Inkapsla en enum
	/// </summary>
	public enum PDB_ALARM_STATUS
	{
        /// <summary>
        /// NONE is 0, so a new node with no alarm set reports NONE.
        /// </summary>
        NONE        = 0,
        SOFT_ALARM  = 1,
        HARD_ALARM  = 2,
	}
}
