/*
 * Tests DF_DeliveryEquipmentHolder's allocation against the deliveryequipment table. An exclusive
 * request that touches equipment held by another receiver fails as a whole, while a shared request
 * takes that equipment anyway.
 */
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace HolderTests
{
    [Collection("IXVARIO.GDB")]
    public class DeliveryEquipmentHolderTests : HolderTest
    {
        private readonly DF_DeliveryEquipmentHolder equipment = DF_DeliveryEquipmentHolder.Instance;

        public override void Dispose()
        {
            // The base removes the test rows first, and reloading afterwards drops them from the
            // holder too.
            base.Dispose();
            equipment.loadDeliveryEquipments();
        }

        /// <summary>
        /// Builds the requested equipment list, with each entry for receiverId and a logic value of
        /// 0.
        /// </summary>
        private static ArrayList Wanted(int receiverId, params int[] logicIds)
        {
            ArrayList list = new ArrayList();
            foreach (int logicId in logicIds)
                list.Add(new DF_DeliveryEquipment(logicId, 0, receiverId));
            return list;
        }

        private static int Rows(int logicId, int receiverId)
        {
            return Select("SELECT logicid FROM deliveryequipment WHERE logicid = @p0 AND receiverid = @p1", logicId, receiverId).Rows.Count;
        }

        [Fact]
        public void ExclusiveAllocationRefusesEquipmentAnotherReceiverHoldsAndSharedTakesItAnyway()
        {
            Insert("deliveryequipment", "logicid, logicvalue, receiverid", 29001, 0, 801);
            // The shared allocation below inserts 29002, so that row is marked for removal at
            // Dispose.
            DeleteAtDispose("deliveryequipment", "logicid", 29002);
            Assert.True(equipment.loadDeliveryEquipments());

            // Receiver 801 holds 29001, so the whole request fails and 29002 is not taken either,
            // in the holder or in the table.
            Assert.False(equipment.allocDeliveryEquipmentExclusive(Wanted(802, 29002, 29001), new Hashtable { { 802, null } }));
            Assert.False(equipment.getDeliveryEquipment(29002, 802).Succeed);
            Assert.Equal(0, Rows(29002, 802));

            // The shared allocation skips logic id 0 and adds a second row for 29001 beside
            // receiver 801's.
            Assert.True(equipment.allocDeliveryEquipmentShared(Wanted(802, 29002, 0, 29001)));
            Assert.True(equipment.getDeliveryEquipment(29001, 802).Succeed);
            Assert.False(equipment.getDeliveryEquipment(0, 802).Succeed);
            Assert.Equal(new[] { 1, 1, 0 }, new[] { Rows(29001, 802), Rows(29002, 802), Rows(0, 802) });
        }
    }
}
