/*
 * Eight order purposes numbered 0 to 7, DELIVERY as 0 and VALVE as 7.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_ORDER_FOR {DELIVERY, INTAKE, TRANSFER, CHECK_FOR_ORDER_STATUS_TERMINATED, CHECK_FOR_ORDER_STATUS_COMPLETED, CHECK_FOR_ORDER_STATUS_ERROR, SCALE, VALVE}
}
