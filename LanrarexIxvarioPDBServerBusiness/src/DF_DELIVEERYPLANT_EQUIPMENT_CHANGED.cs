/*
 * Three kinds of delivery plant equipment change, numbered 0 to 2.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_DELIVEERYPLANT_EQUIPMENT_CHANGED { DRIVE_UNIT_CHANGED, DELIVERYPLANT_OUTLET_CHANGED, DELIVERYPLANT_RETURN_OUTLET_CHANGED };
}
