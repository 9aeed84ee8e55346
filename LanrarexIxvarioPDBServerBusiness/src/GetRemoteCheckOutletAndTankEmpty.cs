/*
 * Carries a tank's id and PC id as a remote parameter whose Type both regular constructors set to
 * GET_OUTLET_CLOSE_AND_TANK_EMPTY. Serialization in both directions is handed to
 * SerializationHelper, and the SerializationInfo constructor reads back what GetObjectData wrote.
 */
using System;



namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{
    [Serializable]
    public class GetRemoteCheckOutletAndTankEmpty : PCParam, System.Runtime.Serialization.ISerializable
    {
      
        int tankId;
        int tankPcid;
   
        public GetRemoteCheckOutletAndTankEmpty() : base()
        {
            Type = REMOTE_PARAM.GET_OUTLET_CLOSE_AND_TANK_EMPTY;
        }

        /// <summary>
        /// Fixes Type and then assigns through the properties, with no range check on either id.
        /// </summary>
        public GetRemoteCheckOutletAndTankEmpty(int tankId , int tankPcid) : base()
        {
            Type = REMOTE_PARAM.GET_OUTLET_CLOSE_AND_TANK_EMPTY;
            TankId = tankId;
            TankPcid = tankPcid;
        }

        public int TankId
        {
            get { return tankId; }
            set { tankId = value; }
        }

        public int TankPcid
        {
            get { return tankPcid; }
            set { tankPcid = value; }
        }


        /// <summary>
        /// Unlike the other constructors, this one does not assign Type; the implicit base() call
        /// still runs first.
        /// </summary>
        public GetRemoteCheckOutletAndTankEmpty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        #region Implementation of ISerializable
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion


    }
}
