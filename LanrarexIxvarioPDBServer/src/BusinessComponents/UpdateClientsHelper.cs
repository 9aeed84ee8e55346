/*
 * Holds an entity, its entity type and a status so that a later call can push them to the entity's
 * subscribers through the shared ClientServiceAgent; the stored login is kept but that call never
 * passes it on.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    public class UpdateClientsHelper
    {
        ClientLogin m_login;
        EntityType m_type;
        object m_entity;
        Status m_status;

        public UpdateClientsHelper(ClientLogin login, EntityType type, object entity, Status status)
        {
            m_login = login;
            m_type = type;
            m_entity = entity;
            m_status = status;
        }

        /// <summary>
        /// Leaves m_login null; updateEntitySubscribersNoLogin does not read it.
        /// </summary>
        public UpdateClientsHelper(EntityType type, object entity, Status status)
        {
            m_type = type;
            m_entity = entity;
            m_status = status;
        }
        public void updateEntitySubscribersNoLogin()
        {
            ClientServiceAgent.Instance.updateEntitySubscribers(m_type, m_entity, m_status);
        }
    }

}
