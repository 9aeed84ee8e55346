/*
 * Holds one component entry of a content batch: the batch number, the component id, a name, the
 * actual and calculated kilograms, a component type, a display string for that type and twelve
 * analysis values. Every property is a plain get/set over its field, with no range or null checks.
 * The full constructor routes each argument through its property. The parameterless constructor
 * relies on field defaults. Serialization in both directions is handed to SerializationHelper, so
 * the stored form is whatever that helper writes and reads for this instance.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class ContentBatchConsistOf : ISerializable
    {
        /// <summary>
        /// Copies each argument into its matching property, ending with componentId.
        /// ComponentType_GUI has no argument here, so it stays null after this constructor until a
        /// caller sets it.
        /// </summary>
        public ContentBatchConsistOf(int dbContentBatchNo, string dbName, double dbActualKg, double dbCalculatedKg, 
                                    COMPONENT_TYPE dbComponentType, double dbAna_v_1, double dbAna_v_2, double dbAna_v_3,
                                    double dbAna_v_4, double dbAna_v_5, double dbAna_v_6, double dbAna_v_7, double dbAna_v_8, 
                                    double dbAna_v_9, double dbAna_v_10, double dbAna_v_11, double dbAna_v_12, int componentId)
        {
            ContentBatchNo = dbContentBatchNo;
            Name = dbName;
            ActualKg = dbActualKg;
            CalculatedKg = dbCalculatedKg;
            ComponentType = dbComponentType;
            Ana_v_1 = dbAna_v_1;
            Ana_v_2 = dbAna_v_2;
            Ana_v_3 = dbAna_v_3;
            Ana_v_4 = dbAna_v_4;
            Ana_v_5 = dbAna_v_5;
            Ana_v_6 = dbAna_v_6;
            Ana_v_7 = dbAna_v_7;
            Ana_v_8 = dbAna_v_8;
            Ana_v_9 = dbAna_v_9;
            Ana_v_10 = dbAna_v_10;
            Ana_v_11 = dbAna_v_11;
            Ana_v_12 = dbAna_v_12;
            ComponentId = componentId;
        }
        

        #region Private fields
        private int contentBatchNo;
        private int componentId;
        /// <summary>
        /// Starts as an empty string so a default-constructed instance returns "" rather than null.
        /// Either constructor that sets Name can still store null if null is passed.
        /// </summary>
        private string name = "";
        
        private double actualKg;
        private double calculatedKg;
        private COMPONENT_TYPE componentType;
        /// <summary>
        /// No constructor here sets this field, and nothing ties it to componentType. The two can
        /// disagree unless the caller sets both.
        /// </summary>
        private string componentType_GUI;

        //analyses
        private double ana_v_1;
        private double ana_v_2;
        private double ana_v_3;
        private double ana_v_4;
        private double ana_v_5;
        private double ana_v_6;
        private double ana_v_7;
        private double ana_v_8;
        private double ana_v_9;
        private double ana_v_10;
        private double ana_v_11;
        private double ana_v_12;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every numeric field at 0, componentType at its enum default and name at "".
        /// Callers fill the rest through the properties.
        /// </summary>
        public ContentBatchConsistOf()
        {

        }
        #endregion

        #region Public Properties

        public int ComponentId { get { return componentId; } set { componentId = value; } }
        public int ContentBatchNo { get { return contentBatchNo; } set { contentBatchNo = value; } }
        public string Name { get { return name; } set { name = value; } }
       
        
        public double ActualKg { get { return actualKg; } set { actualKg = value; } }
        public double CalculatedKg { get { return calculatedKg; } set { calculatedKg = value; } }

        public COMPONENT_TYPE ComponentType { get { return componentType; } set { componentType = value; } }
        public string ComponentType_GUI { get { return componentType_GUI; } set { componentType_GUI = value; } }

        //analyses
        public double Ana_v_1 { get { return ana_v_1; } set { ana_v_1 = value; } }
        public double Ana_v_2 { get { return ana_v_2; } set { ana_v_2 = value; } }
        public double Ana_v_3 { get { return ana_v_3; } set { ana_v_3 = value; } }
        public double Ana_v_4 { get { return ana_v_4; } set { ana_v_4 = value; } }
        public double Ana_v_5 { get { return ana_v_5; } set { ana_v_5 = value; } }
        public double Ana_v_6 { get { return ana_v_6; } set { ana_v_6 = value; } }
        public double Ana_v_7 { get { return ana_v_7; } set { ana_v_7 = value; } }
        public double Ana_v_8 { get { return ana_v_8; } set { ana_v_8 = value; } }
        public double Ana_v_9 { get { return ana_v_9; } set { ana_v_9 = value; } }
        public double Ana_v_10 { get { return ana_v_10; } set { ana_v_10 = value; } }
        public double Ana_v_11 { get { return ana_v_11; } set { ana_v_11 = value; } }
        public double Ana_v_12 { get { return ana_v_12; } set { ana_v_12 = value; } }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// The field initializer for name still runs before this body, so name is "" when
        /// SerializationHelper.deserializeObject receives this instance to fill from info.
        /// </summary>
        public ContentBatchConsistOf(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }
        /// <summary>
        /// Passes the whole instance to SerializationHelper.serializeObject. This must stay paired
        /// with the deserialization constructor above, because both sides go through the same
        /// helper and must agree on what is stored.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
