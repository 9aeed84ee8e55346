/*
 * Records one scale reading: the scale id, its content in kilograms and the raw ADSignal value.
 * The fields are set by the constructor and exposed only through getters. Serialization goes
 * through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for ScaleWeight.
	/// </summary>
	[Serializable]
	public class ScaleWeight: ISerializable
	{
		private int scaleId;
		private double actualContentKg;
		private int aDSignal;


		public ScaleWeight(int scaleId, double actualContentKg, int aDSignal)
		{
			this.scaleId = scaleId;
			this.actualContentKg = actualContentKg;
			this.aDSignal = aDSignal;
		}


		public int ScaleId
		{
			get { return scaleId; }
		}

		public double ActualContentKg
		{
			get { return actualContentKg; }
		}

		public int ADSignal
		{
			get { return aDSignal; }
		}



		#region deserialization constructor
		/// <summary>
		/// Does not go through the three-argument constructor; the fields get their values only
		/// from SerializationHelper reading info.
		/// </summary>
		public ScaleWeight(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}
		#endregion


		
		#region serialization method
		public void GetObjectData (
		System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
