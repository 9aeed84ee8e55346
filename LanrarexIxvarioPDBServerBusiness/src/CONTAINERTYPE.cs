/*
 * Container kinds; NONE is 0, so an unassigned value reads as NONE.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum CONTAINERTYPE { NONE, PRIMARYCOMPONENTSILO, ALTERNATIVECOMPONENTSILO, INTAKETANK, SATELLITETANK };
}
