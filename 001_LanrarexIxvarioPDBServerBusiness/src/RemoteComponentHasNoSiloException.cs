using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Thrown when a component of another PDB server has no silo to take it from; ComponentId
	/// names the component.
	/// </summary>
	public class RemoteComponentHasNoSiloException : Exception
	{
		private int componentId;

		public RemoteComponentHasNoSiloException(String message, Exception innerException, int componentId)
			: base(message, innerException)
		{
			this.componentId = componentId;
		}

		public int ComponentId
		{
			get { return componentId; }
		}
	}
}
