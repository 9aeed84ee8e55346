/*
 * Nine delivery targets numbered 0 to 8; SECTION_SILO aliases SECTIONSILO, value 2.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_DELIVERY_FOR { PEN, SECTION, SECTIONSILO, SILO, HANDFEEDER, CRANESCALE, CONTAINER, PENPAIR, INNERSILO, SECTION_SILO = SECTIONSILO }
}
