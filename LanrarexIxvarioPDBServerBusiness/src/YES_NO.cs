/*
 * NO is 0 and YES is 1, both set explicitly, so NO is the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum YES_NO{NO=0,YES=1} 
}
