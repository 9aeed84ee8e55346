/*
 * Delivery plant levels numbered 1 to 10, so each level's value is its number and no member is 0;
 * DF_DELIVERYPLANT_LEVEL_ID_A is level 1 again.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_DELIVERYPLANT_LEVEL_ID {DELIVERYPLANT_LEVEL_1=1,DELIVERYPLANT_LEVEL_2=2,DELIVERYPLANT_LEVEL_3=3,DELIVERYPLANT_LEVEL_4=4,DELIVERYPLANT_LEVEL_5=5,DELIVERYPLANT_LEVEL_6=6,DELIVERYPLANT_LEVEL_7=7,DELIVERYPLANT_LEVEL_8=8,DELIVERYPLANT_LEVEL_9=9,DELIVERYPLANT_LEVEL_10=10, DF_DELIVERYPLANT_LEVEL_ID_A = DELIVERYPLANT_LEVEL_1 /* first level: loops run from it to level 10 */ };
}
