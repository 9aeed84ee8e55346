using System;
using System.Collections;

using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class InsertStatements
    {
        /// <summary>
        /// Gives the event a new Id from the "logevent" generator and builds its INSERT, so it can
        /// join another statement's transaction.
        /// </summary>
        public FbCommand _insertLogEvent(LogEvent logEvent)
        {
            logEvent.Id = Connection.Instance.generateIdNo("logevent");
            return StatementHelper.logEventInsert(logEvent);
        }

        public LogEvent insertLogEvent(LogEvent logEvent)
        {
            StatementHelper.run(_insertLogEvent(logEvent));
            return logEvent;
        }

        public DF_DeliveryEquipment insertDeliveryEquipment(DF_DeliveryEquipment deliveryEquipment)
        {
            insertDeliveryEquipments(new ArrayList(new object[] { deliveryEquipment }));
            return deliveryEquipment;
        }

        /// <summary>
        /// Inserts all rows in one transaction.
        /// </summary>
        public bool insertDeliveryEquipments(ArrayList deliveryEquipments)
        {
            ArrayList commands = new ArrayList();
            foreach (DF_DeliveryEquipment d in deliveryEquipments)
                commands.Add(StatementHelper.insert("deliveryequipment", "logicid, logicvalue, receiverid", d.LogicId, d.LogicValue, d.ReceiverId));
            return StatementHelper.run(commands);
        }
    }
}
