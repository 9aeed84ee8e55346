/*
 * Loads the plant's process-controller identity from ProcessController.xml into a singleton
 * created on first access, read afterwards through the locked Plant property. load builds a fresh
 * Plant for each PC element and logs the PCId and PCType it ends with.
 */
using System;
using System.Xml;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class PlantHolder
    {
        private static PlantHolder instance;
        private Plant m_plant;
        private PlantHolder()
        {
        }

        public static PlantHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlantHolder();
                }
                return instance;
            }
        }

        public Plant Plant
        {
            get
            {
                lock (DatabaseLock.Instance)
                {
                    return m_plant;
                }
            }
            set
            {
                lock (DatabaseLock.Instance)
                {
                    m_plant = value;
                }
            }
        }

        public void load()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {

                    XmlDocument xmlDoc = new XmlDocument();
                    // A relative path, resolved against the process's current working directory; a
                    // missing file raises an exception the XmlException handler below does not
                    // catch.
                    xmlDoc.Load("ProcessController.xml");

                    XmlNodeList pcNodeList = null;
                    pcNodeList = xmlDoc.GetElementsByTagName("PC");

                    // Each PC element replaces m_plant, so with several elements only the last one
                    // remains.
                    foreach (XmlNode node in pcNodeList)
                    {
                        m_plant = new Plant();
                        m_plant.PCId = Convert.ToInt32(node["PCId"].InnerText);
                        // The integer is cast straight to PCTYPE, which C# accepts even when
                        // PCTYPE defines no member for that value; a missing PCId or PCType child
                        // makes node[...] null and throws NullReferenceException.
                        m_plant.PCType = (PCTYPE)Convert.ToInt32(node["PCType"].InnerText);

                    }
                    LogToFile.Instance.logALineToFile("PLANT INFORMATION" + "\nPCId   : " + m_plant.PCId + "\nPCType : " + m_plant.PCType, false);

                }
                catch (XmlException e)
                {
                    // Only XML parse errors are logged and swallowed, leaving m_plant as the loop
                    // last set it.
                    LogToFile.Instance.logALineToFile(e.Message, false);
                }


            }
        }

    }
}
