/*
 * Two emptying methods: AMOUNT is 0 and the default, REST_AMOUNT is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum EMPTYING_METHOD { AMOUNT, REST_AMOUNT };
}
