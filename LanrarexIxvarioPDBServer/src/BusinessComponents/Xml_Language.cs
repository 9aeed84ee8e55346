using System;
using System.Collections;
using System.IO;
using System.Xml;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
	/// <summary>
	/// Holds the texts of the language files beside the exe: language name (userdata.language,
	/// e.g. ENG) -> form name (enum type, e.g. HARD_ALARM_DESCRIPTION) -> enum member name -> text.
	/// </summary>
	public class Xml_Language
	{
		private static Xml_Language instance = null;
		private static object syncObj = new object();
		private static readonly string[] languageFiles = { "English", "Dansk" };
		private Hashtable languages = new Hashtable();

		private Xml_Language()
		{
		}

		public static Xml_Language Instance
		{
			get
			{
				lock (syncObj)
				{
					if (instance == null)
						instance = new Xml_Language();

					return instance;
				}
			}
		}

		/// <summary>
		/// Reads every language file. The files that read well are kept; the first that fails is
		/// then thrown as a DataValidatingException whose sender is its language name.
		/// </summary>
		public void readXmlLanguage()
		{
			Hashtable newLanguages = new Hashtable();
			DataValidatingException firstError = null;

			foreach (string fileLanguage in languageFiles)
			{
				string languageName = fileLanguage;
				try
				{
					XmlDocument document = new XmlDocument();
					document.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "language_" + fileLanguage + ".xml"));

					XmlAttribute nameAttribute = document.DocumentElement.Attributes["name"];
					if (nameAttribute == null || nameAttribute.Value.Trim().Length == 0)
						throw new Exception("Language element has no name");
					languageName = nameAttribute.Value.Trim();

					Hashtable forms = new Hashtable();
					foreach (XmlNode form in document.GetElementsByTagName("Form"))
					{
						if (form.Attributes == null || form.Attributes.Count == 0)
							continue;

						Hashtable texts = new Hashtable();
						foreach (XmlNode text in form.ChildNodes)
						{
							if (text.Attributes != null && text.Attributes.Count > 0)
								texts[text.Attributes[0].Value.Trim()] = text.InnerText.Trim();
						}
						forms[form.Attributes[0].Value] = texts;
					}
					newLanguages[languageName] = forms;
				}
				catch (Exception e)
				{
					if (firstError == null)
						firstError = new DataValidatingException(e.Message, e, languageName);
				}
			}

			lock (syncObj)
			{
				languages = newLanguages;
			}

			if (firstError != null)
				throw firstError;
		}

		public Hashtable getAllLanguages()
		{
			lock (syncObj)
			{
				return languages;
			}
		}
	}
}
