using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The feed pump of a scale: its speed outputs and the analog speed.
	/// </summary>
	[Serializable()]
	public class Pump : ISerializable
	{
		private LogicIO logicIOSpeedLowOut;
		private LogicIO logicIOSpeedMiddleOut;
		private int analogPumpSpeed;

		public Pump()
		{
		}

		public LogicIO LogicIOSpeedLowOut
		{
			get { return logicIOSpeedLowOut; }
			set { logicIOSpeedLowOut = value; }
		}

		public LogicIO LogicIOSpeedMiddleOut
		{
			get { return logicIOSpeedMiddleOut; }
			set { logicIOSpeedMiddleOut = value; }
		}

		public int AnalogPumpSpeed
		{
			get { return analogPumpSpeed; }
			set { analogPumpSpeed = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public Pump clone()
		{
			return (Pump)this.MemberwiseClone();
		}

		public Pump(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
