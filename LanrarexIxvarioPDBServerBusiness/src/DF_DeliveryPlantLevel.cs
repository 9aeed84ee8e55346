using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A level of a dry-feed delivery plant. The pipe holder keeps the levels as Pipe objects with
	/// the DF_* values (DF_DeliveryPlantId, DF_DeliveryPlantLevelId, powerline length, valves on the
	/// level); this type names such a level where one is looked up by its valve.
	/// </summary>
	[Serializable()]
	public class DF_DeliveryPlantLevel : Pipe
	{
		public DF_DeliveryPlantLevel()
		{
		}

		public DF_DeliveryPlantLevel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
