/*
 * Serializable holder for an untyped ArrayList that starts empty and can be swapped wholesale
 * through the List setter; nothing checks element types.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public class LogicIOList
    {
        ArrayList list = new ArrayList();

        public LogicIOList()
        { }

        public ArrayList List
        {
            get { return list; }
            set { list = value; }
        }
    }
}
