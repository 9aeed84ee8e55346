/*
 * Two intake targets: PEN is 0 and SECTIONSILO is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_INTAKE_FOR { PEN, SECTIONSILO }
}
