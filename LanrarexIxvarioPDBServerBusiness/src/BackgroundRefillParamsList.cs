/*
 * Serializable holder for an untyped ArrayList; the property hands out the live list and can
 * replace it, so every caller shares whatever list is currently stored.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public class BackgroundRefillParamsList
    {
        ArrayList list = new ArrayList();

        public BackgroundRefillParamsList()
        {

        }
        #region Properties

        public System.Collections.ArrayList List
        {
            get { return list; }
            set { list = value; }
        }
        #endregion // End of Properties
    }
}
