using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Thrown when a component of another PDB server has no silo to take it from.
	/// </summary>
	public class RemoteComponentHasNoSiloException : Exception
	{
		public RemoteComponentHasNoSiloException(String message, Exception innerException, int componentId)
			: base(message, innerException)
		{
		}
	}
}
