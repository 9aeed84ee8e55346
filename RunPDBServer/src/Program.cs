/*
 * Reports unhandled exceptions to the console and then to the LogToFile log, and holds debug-only
 * checks that compare enum member names with entries in the language XML files. The exception
 * handler writes to the console inside a try block and does its logging in the finally block, so
 * the log is written even if console output fails. The checks are marked Conditional("DEBUG"), so
 * calls to them exist only in builds that define DEBUG.
 */
using System;
using System.Linq;
using System.Xml;

using System.Net.Sockets;
using System.IO;

using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace RunPDBServer
{
    partial class RunPDBServer
    {
        const string FirebirdSql_Data_Firebird_Version = "1.5.4.0";
        const string Genuine_Channels_Version = "2.5.0.116";

        /// <summary>
        /// The signature matches UnhandledExceptionEventHandler. The first attempt at the detailed
        /// trace is made inside its own try with an empty catch, so it cannot stop the logging in
        /// the finally block.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Console.WriteLine("**********UNHANDLED_EXCEPTION***********");
                if (e != null && e.ExceptionObject != null)
                {
                    Console.WriteLine("UNHANDLED_EXCEPTION: " + e.ExceptionObject.ToString(), true);
                    try
                    {
                        // The cast succeeds only when the exception object is a
                        // TypeInitializationException. For any other type it throws
                        // InvalidCastException, which the empty catch absorbs, so this extra
                        // message and stack trace appear only for type-initializer failures.
                        Console.WriteLine(((TypeInitializationException)e.ExceptionObject).Message + ((TypeInitializationException)e.ExceptionObject).StackTrace);
                    }
                    catch (Exception) { }
                }
                else
                {
                    Console.WriteLine("UNHANDLED_EXCEPTION - no exception object!", true);
                }
            }
            finally
            {
                // The steps run in a fixed order: collect garbage, enable logging, write the
                // exception line, then flush under the UNHANDLED_EXCEPTION tag.
                System.GC.Collect();
                //LogToFile is accessable from DLL
                LogToFile.enableLog();
                LogToFile.Instance.logALineToFile("UNHANDLED_EXCEPTION: " + e.ExceptionObject.ToString(), true);
                LogToFile.Instance.flushLogs("UNHANDLED_EXCEPTION");
            }
            return;
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are removed at compile time unless
        /// DEBUG is defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        static private void validateAllXmlFiles()
        {
        }
        /// <summary>
        /// For each name in _array, scans the nodes of list whose first attribute equals matchValue
        /// and looks for a child whose first attribute matches the name after trimming and
        /// uppercasing. For example, " alarm1 " matches an attribute "ALARM1".
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        static private void checkThatXMLAndEnumsMatch(XmlNodeList list, string[] _array, string matchValue, string languageName)
        {
            foreach (string str in _array)
            {
                // Once a name is found, foundYet stays true for the rest of the node loop, so
                // later matching nodes are skipped. A "not found" line is printed for each
                // matching node scanned before the name turns up.
                bool foundYet = false;
                foreach (XmlNode node in list)
                {
                    if (!foundYet)
                    {
                        // Every node in list must have at least one attribute, because
                        // Attributes[0] is read without a check.
                        if (node.Attributes[0].Value == matchValue)
                        {
                            XmlNodeList nodes1 = node.ChildNodes;
                            foreach (XmlNode node2 in nodes1)
                            {
                                // Child nodes with no attributes, such as text nodes whose
                                // Attributes is null, are skipped rather than indexed.
                                if ((node2.Attributes != null && node2.Attributes.Count > 0) &&
                                    (node2.Attributes[0].InnerText.Trim().ToUpper() == str.Trim().ToUpper()))
                                {
                                    foundYet = true;
                                    break;
                                }
                            }
                            if (!foundYet)
                            {
                                // Missing names are expected in two groups and not reported: under
                                // GenerelSettingsCC, names starting with S_ in any case; under
                                // SCALE_DESCRIPTION, the name DUMMY.
                                if (matchValue.Trim().ToUpper() == ("Lanrarex.Ixvario.UI.Function.GenerelSettingsCC").ToUpper())
                                {
                                    if (!(str.Trim().ToUpper().StartsWith(@"S_")))
                                    {
                                        Console.WriteLine(str + " (LIQUID_SYSTEM_SETTINGS) not found in " + languageName + " xml file");
                                    }
                                }
                                else if (matchValue.Trim().ToUpper() == ("SCALE_DESCRIPTION").ToUpper())
                                {
                                    if (!(str.Trim().ToUpper() == @"DUMMY"))
                                    {
                                        Console.WriteLine(str + " (SCALE_DESCRIPTION) not found in " + languageName + " xml file");
                                    }
                                }
                                else
                                {
                                    Console.WriteLine(str + " (" + matchValue + ") not found in " + languageName + " xml file");
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the member names of eight enums, then loads the Danish and English language files
        /// if they exist in the current working directory. If a file is absent, a notice is
        /// printed.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        static private void checkThatXMLAndEnumsMatch()
        {
            string[] fault_names = Enum.GetNames(typeof(HARD_ALARM_DESCRIPTION));
            string[] header_names = Enum.GetNames(typeof(PROGRAMLINE_STATUS_MESSAGE));
            string[] event_names = Enum.GetNames(typeof(LOGEVENT_ENTRY_TYPE));
            string[] alarms_names = Enum.GetNames(typeof(SOFT_ALARM_CODE));
            string[] liquid_names = Enum.GetNames(typeof(LIQUID_SYSTEM_SETTINGS));
            string[] scale_description_names = Enum.GetNames(typeof(SCALE_DESCRIPTION));
            string[] error_messages = Enum.GetNames(typeof(ERROR_CODE));
            string[] logevent_enum_descriptions = Enum.GetNames(typeof(LOGEVENT_ENUM_DESCRIPTION));

            FileInfo file_dansk = new FileInfo("language_Dansk.xml");
            if (file_dansk.Exists)
            {
                XmlDocument _xml_document_Dansk = null;
                _xml_document_Dansk = new XmlDocument();
                // XmlDocument.Load throws on malformed XML, and nothing in this method catches
                // that.
                _xml_document_Dansk.Load("language_Dansk.xml");

                if (_xml_document_Dansk != null)
                {
                    XmlNodeList dansk_form_list = _xml_document_Dansk.GetElementsByTagName("Form");
                }
            }
            else
            {
                Console.WriteLine("*********** language_Dansk.xml does not exist **********");
            }

            FileInfo file_endlish = new FileInfo("language_English.xml");
            if (file_endlish.Exists)
            {
                XmlDocument _xml_document_English = null;
                _xml_document_English = new XmlDocument();
                _xml_document_English.Load("language_English.xml");

                if (_xml_document_English != null)
                {
                    XmlNodeList eng_form_list = _xml_document_English.GetElementsByTagName("Form");
                }
            }
            else
            {
                Console.WriteLine("*********** language_English.xml does not exist **********");
            }
        }
    }
}
