using System;
using Belikov.GenuineChannels;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using ComInterfaces;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.ServiceInterface
{
    public partial class GuiServiceInterface : MarshalByRefObject, IGuiServiceInterface
    {
        /// <summary>
        /// Logs the calling client in with its user (UserDataHolder). Its session keeps the login
        /// ("login", read by the calls made for a user), the entity types it subscribes to and
        /// "readyToRecieve" (GuiFilter); its callback object, if any, gets the server's updates.
        /// </summary>
        public Result login(ClientLogin clientLogin, IGuiClientCallback callback, EntityType[] subscriptions)
        {
            Result result = UserDataHolder.Instance.getUserData(clientLogin);
            if (!result.Succeed)
                return result;
            clientLogin.UserId = ((UserData)result.EntityObject).UserId;
            clientLogin.LoginTime = DateTime.Now;
            ISessionSupport session = GenuineUtility.CurrentSession;
            session["login"] = clientLogin;
            foreach (EntityType type in subscriptions)
                session[type.ToString()] = true;
            session["readyToRecieve"] = true;
            if (callback != null)
                ClientServiceAgent.Instance.attachClient((MarshalByRefObject)callback);
            result = new Result(clientLogin);
            result.setResult(true, clientLogin);
            return result;
        }
    }
}
