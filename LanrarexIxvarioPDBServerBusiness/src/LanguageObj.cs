using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
    

    /// <summary>
    /// All text fields start as empty strings, so a new object holds no null text.
    /// </summary>
    [Serializable]
    public class LanguageObj:ISerializable {

        #region members
        /// <summary>
        /// the current text 
        /// </summary>
        protected string currentText ="";
        /// <summary>
        /// the new text. 
        /// </summary>
        protected string newText ="";
        /// <summary>
        /// the name of the Form.
        /// </summary>
        public string formName="";
        /// <summary>
        /// the name of the field(control).
        /// </summary>
        public string fieldName="";
        /// <summary>
        /// the language for this table row.
        /// </summary>
        public string language="";
        /// <summary>
        /// the key (index ) of this row -> currentText
        /// </summary>
        public string key="";
        #endregion

        public LanguageObj()
        {
        }

        /// <summary>
        /// Virtual so a subclass can change how the current text is read or stored.
        /// </summary>
        public virtual string CurrentText
        {
            get{return currentText;}
            set{currentText=value;}
        }

        public string NewText
        {
            get{return newText;}
            set{newText=value;}
        }

        public string FormName
        {
            get {return formName;}
            set{formName=value;}
        }

        public string FieldName
        {
            get{return fieldName;}
            set{fieldName = value;}
        }
        #region Serialisation
        public LanguageObj(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);

            // language and key are read by name after the helper runs. The names must match those
            // written in GetObjectData.
            this.language = info.GetString("language");
            this.key = info.GetString("key"); 
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);

            // These two fields are added explicitly under "language" and "key". Renaming either
            // one breaks reading data that was written with the old names.
            info.AddValue("language", language);
            info.AddValue("key", key);
        }
        #endregion
    }
}
