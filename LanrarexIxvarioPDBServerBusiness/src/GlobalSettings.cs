namespace Lanrarex.Ixvario.PDBServer.Front
{
	/// <summary>
	/// Settings shared by the entities and the front end (Sow.cs, LogicIO.cs and ResidueFreeFeeding.cs
	/// import this namespace).
	/// </summary>
	public class GlobalSettings
	{
		/// <summary>
		/// Characters a sow id may not start or end with (Sow.SowId trims them and refuses the id
		/// when anything was trimmed): blanks and the quoting and separator characters of the
		/// database and of the exported lists.
		/// </summary>
		public static char[] illegalSowIdCharacters = new char[] { ' ', '\t', '\r', '\n', '\'', '"', ';', ',' };
	}
}
