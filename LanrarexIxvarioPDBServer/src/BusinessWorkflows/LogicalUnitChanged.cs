/*
 * Declares an assembly-internal delegate type that takes one IOMsg and returns nothing.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    internal delegate void LogicalUnitChanged(IOMsg msg);
}
