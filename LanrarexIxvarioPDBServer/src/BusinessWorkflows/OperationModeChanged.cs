/*
 * Declares an assembly-internal delegate type that takes one OperationMode and returns nothing.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    internal delegate void OperationModeChanged(OperationMode mode);
}
