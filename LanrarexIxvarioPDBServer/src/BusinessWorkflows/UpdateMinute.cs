/*
 * Declares an assembly-internal delegate type that takes one DateTime and returns nothing.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    delegate void UpdateMinute(DateTime time);
}
