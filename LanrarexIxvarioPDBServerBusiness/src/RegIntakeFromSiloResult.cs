/*
 * Returns the result of registering an intake from a silo: a success flag and the new
 * BatchConsistOf component. Both normal constructors tag the PCComObj base with
 * RETURN_REG_INTAKE_FROM_SILO. Serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for RegIntakeFromSiloResult.
	/// </summary>
	[Serializable]
	public class RegIntakeFromSiloResult : PCComObj, ISerializable
	{
		#region Private members
		private bool registrationOk;
		private BatchConsistOf newComponent;
		#endregion

		#region Public properties
		public bool RegistrationOk
		{
			get
			{
				return registrationOk;
			}
			set
			{
				registrationOk = value;
			}
		}
		public BatchConsistOf NewComponent
		{
			get
			{
				return newComponent;
			}
			set
			{
				newComponent = value;
			}
		}
		#endregion

		#region Constructors

		public RegIntakeFromSiloResult()
		{
			Type = REMOTE_RETURN_TYPE.RETURN_REG_INTAKE_FROM_SILO;
		}

		/// <summary>
		/// Stores the component reference as given, with no null check. This holds even when
		/// registrationOk is false.
		/// </summary>
		public RegIntakeFromSiloResult(bool registrationOk,BatchConsistOf newComponent)
		{
			Type = REMOTE_RETURN_TYPE.RETURN_REG_INTAKE_FROM_SILO;
			RegistrationOk = registrationOk;
			NewComponent = newComponent;
		}

		#endregion

		public override string ToString()
		{
			// Only the flag appears in the text, and NewComponent is not included. For example, a
			// successful result prints the fixed prefix followed by True.
			return "RegisterMoveMixtureResult: " + registrationOk;
		}

        #region ISerializable Members
        public RegIntakeFromSiloResult(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
