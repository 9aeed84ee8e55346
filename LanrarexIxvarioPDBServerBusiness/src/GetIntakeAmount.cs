/*
 * Request parameter for remote intake amounts: it tags itself with GET_REMOTE_INTAKE_AMOUNT and
 * carries a list of components, and serialization is delegated to SerializationHelper.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class GetIntakeAmount : PCParam, ISerializable
    {
        

        private ArrayList componentBCOAL;
        public ArrayList ComponentBCOAL
        {
            set {componentBCOAL=value;}
            get {return componentBCOAL;}
        }
        

        /// <summary>
        /// The list is stored by reference, not copied, so later changes the caller makes to it
        /// show up in the request.
        /// </summary>
        public GetIntakeAmount(ArrayList componentBCOAL)
        {
            Type = REMOTE_PARAM.GET_REMOTE_INTAKE_AMOUNT;
            ComponentBCOAL = componentBCOAL;
        }

        #region Serialisation
        public GetIntakeAmount(SerializationInfo info, StreamingContext context)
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
