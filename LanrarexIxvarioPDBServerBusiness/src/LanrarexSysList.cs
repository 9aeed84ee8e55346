/*
 * Wraps an untyped ArrayList in a serializable object; the setter can replace it with any list,
 * including null.
 */
using System;
using System.Collections.Generic;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class LanrarexSysList
    {
        private System.Collections.ArrayList list = new System.Collections.ArrayList();

        public System.Collections.ArrayList List
        {
            get { return list; }
            set { list = value; }
        }
    }
}
