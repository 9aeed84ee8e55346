using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Represents a list of mixes.
    /// </summary>
    [Serializable()]
    public class MixesList_Adv
    {
        /// <summary>
        /// Constructor, "empty" MixesList.
        /// </summary>
        public MixesList_Adv()
            : base()
        {
        }
    }
}
