/*
 * NOT_USED is 0; GROUP_1 through GROUP_9 take the values 1 through 9.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum COMPONENT_GROUP { NOT_USED, GROUP_1, GROUP_2, GROUP_3, GROUP_4, GROUP_5, GROUP_6, GROUP_7, GROUP_8, GROUP_9 };
}
