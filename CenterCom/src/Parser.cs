/*
 * Converts objects to byte arrays and back, using a static table that maps a type's short name to
 * the ordered list of its properties that go on the wire. objectToBytes walks that list and
 * appends each value: single bytes and byte arrays unchanged, multi-byte numbers with their byte
 * order reversed, and other types by recursing into nested objects or arrays of them.
 * bytesToObject walks the same list, reading from a shared offset that it advances as it goes.
 * Because both directions follow only the list order, the byte layout of a type is defined
 * entirely by its table entry.
 */
using System;
using System.Collections;
using System.Reflection;

namespace CenterCom
{
    /// <summary>
    /// Converts data objects to and from big-endian byte sequences.
    /// </summary>
    public class Parser
    {
        /// <summary>
        /// Filling the table here means any Parser instance, even one created just to call a method
        /// once, leaves the shared table ready for every later instance.
        /// </summary>
        public Parser()
        {
            
            // The table is static and shared by all instances, so only the first construction
            // fills it; later ones see a non-zero Count and skip the whole block.
            if(classes.Count == 0)
            {    
                
                // Each list gives the wire order of properties for the type whose Type.Name equals
                // the key; reordering, adding or removing a name changes the byte layout for both
                // serialising and parsing.
                classes["Main"] = new ArrayList( new string[] {"Alarm", 
                                                               "Vent", 
                                                               "Heat", 
                                                               "Triac", 
                                                               "Output", 
                                                               "Winch", 
                                                               "Relay", 
                                                               "SysMode", 
                                                               "Day", 
                                                               "Clock", 
                                                               "Cycle", 
                                                               "Temp", 
                                                               "Humid", 
                                                               "Water", 
                                                               "Feed", 
                                                               "Press", 
                                                               "Extra1", 
                                                               "Extra2", 
                                                               "Extra3", 
                                                               "Extra4" } );
                                   
                
                classes["MainCycle"] = new ArrayList( new string[] { "Sprinkler", 
                                                                  "Heat", 
                                                                  "Fan", 
                                                                  "Cool",
                                                                  "ExtraSys" } );
                                   
                classes["MainTemp"] = new ArrayList( new string[] { "Average", 
                                                                 "Target",
                                                                 "OutTemp", 
                                                                 "Climate",
                                                                 "Sensor1",
                                                                 "Sensor2" } );
                            
                classes["MainHumid"] = new ArrayList( new string[] { "Present", "Target" } );
                        
                // MainWater and MainFeed list the same three names, so types with these names
                // share one layout apart from the sizes of their property types.
                classes["MainWater"] = new ArrayList( new string[] { "Daily", "Change", "Total" } );
                        
                classes["MainFeed"] =  new ArrayList( new string[] { "Daily", "Change", "Total" } );
                    
                classes["MainPress"] = new ArrayList( new string[] { "Present", "Target" } );

                classes["SETUP_CENTER"] = new ArrayList( new string[] { "Rooms", 
                                                                        "Outside",
                                                                        "Exhaust" } );
            
                classes["SETUP_SERIAL"] = new ArrayList( new string[] { "Unit", "BaudRate" } );
                
                classes["SETUP_MAIN"] = new ArrayList( new string[] { "Language", "TempUnit", "PressUnit", "WSpeedUnit" } );
            
                classes["TemperatureHumidity"] = new ArrayList( new string[] { "Day", "Values" } );

                classes["TemperatureHumidityValue"] = new ArrayList( new string[] { "Min", "Average", "Max" } );

                classes["AlarmEvent"] = new ArrayList( new string[] { "List", "Values" } );

                classes["AlarmEventValue"]= new ArrayList( new string[] { "Code", "Attribute", "Day", "Time" } );

                classes["CLIMATE"] = new ArrayList( new string[] { "TemperatureStart", 
                                                                   "TemperatureEnd", 
                                                                   "Day", 
                                                                   "Hysterese" } );

                classes["ControlMode"] = new ArrayList( new string[] { "PreWashing", "Washing", "Empty", "Heating" } );
            
                classes["Mode"] = new ArrayList( new string[] { "Output", "VSpeed", "Heat", "AlarmLow", "AlarmHigh", "WashOn", "WashOff", "Alarm" } );

                classes["D2A"] = new ArrayList( new string[] { "Low", "High" } );

                // These eleven names are the properties of the PRESSURE struct in wire order; with
                // three bytes, six Int16 and two Single values they take 1+1+1+6*2+2*4 = 23 bytes.
                classes["PRESSURE"] = new ArrayList( new string[] { "Pid", "Wind", "MinVent", "Inlet", "AlarmLow", "AlarmHigh", 
                                                                    "TargetWarm", "TargetCold", "Band", "TempWarm", "TempCold" } );
            
                // Request, Zero and Atd are byte, byte and Int16, giving 1+1+2 = 4 bytes per
                // entry.
                classes["PRESSURE_RPS"] = new ArrayList( new string[] { "Request", "Zero", "Atd" } );

                classes["SET_CLOCK"] = new ArrayList( new string[] { "Time" } );

                classes["Sys_Mode"] = new ArrayList ( new string[] { "ActiveMode" } );

                classes["CALIBRATION"] = new ArrayList( new string[] { "Motor", "Temp1", "Temp2", "Humidity", "Press", "Feed", "Water" } );

                classes["SYSTEM_PARAMETERS"] = new ArrayList( new string[] { "Pid_XP", "Pid_I", "Pid_D", "Pid_I_Time", "Humidity_Max_Heat",
                                                                             "Humidity_Max_Vent", "Heat_Offset", "Heat_Min_Operation",
                                                                             "Heat_Cycle", "OutTempLimit_XP", "OutTempLimit_Set", "OutTempLimit_Max",
                                                                             "Hysteresis", "Cool_Day" } );
            }            
        }
        
        /// <summary>
        /// Keyed by short type name, so the namespace plays no part in the lookup; values are
        /// ArrayLists of property names.
        /// </summary>
        private static Hashtable classes = new Hashtable();
        
        
        /// <summary>
        /// Returns an empty array when the type has no table entry. Properties named in the table
        /// but absent on the object are skipped with a console message, which makes the result
        /// shorter than the expected layout.
        /// </summary>
        public byte[] objectToBytes(object obj)
        {
            ArrayList byteArray = new ArrayList();
            
            Type t = obj.GetType();
            
            string objName = t.Name;
            
            ArrayList propertyList = (ArrayList)classes[objName];
            
            if(propertyList != null)
            {    
                foreach(string propName in propertyList)
                {
                    // GetProperty(string) finds only public properties, so a name matching a
                    // private field or a non-public property counts as not found.
                    PropertyInfo pi = t.GetProperty(propName);
                    
                    if(pi != null)
                    {    
                        object currentValue = pi.GetValue(obj, null);

                        // The switch uses the full runtime type name, so a property declared with
                        // the C# alias short still matches "System.Int16".
                        switch(pi.PropertyType.ToString())
                        {
                        
                            case "System.Byte":

                                byteArray.Add((byte)currentValue);
                                
                                break;
                        
                            case "System.Byte[]":

                                // The array is appended with no length prefix, so the reader must
                                // already know how many bytes belong to it.
                                byteArray.AddRange((byte[])currentValue);
                                
                                break;
                                                            
                            case "System.Int16":

                                // BitConverter uses the machine's byte order; reversing it gives
                                // big-endian on a little-endian host, e.g. Int16 258 (0x0102)
                                // yields {0x02,0x01} and is appended as {0x01,0x02}.
                                byteArray.AddRange(reverseBytes(BitConverter.GetBytes((Int16)currentValue)));
                                    
                            break;
                                
                            case "System.UInt16":

                                byteArray.AddRange(reverseBytes(BitConverter.GetBytes((UInt16)currentValue)));
                                    
                            break;
                                
                            case "System.Single":

                                byteArray.AddRange(reverseBytes(BitConverter.GetBytes((Single)currentValue)));
                                    
                            break;
                                
                            case "System.Int32":

                                byteArray.AddRange(reverseBytes(BitConverter.GetBytes((Int32)currentValue)));
                                    
                            break;

                            case "System.UInt32":

                                byteArray.AddRange(reverseBytes(BitConverter.GetBytes((UInt32)currentValue)));

                            break;
                            
                            default:
                        
                                // Any other property type is treated as a nested object (or an
                                // array of them) with its own table entry and serialised
                                // recursively in place.
                                if(currentValue is System.Array)
                                {
                                    // Each element is serialised back to back with no count, so
                                    // the receiving side must size the array in advance.
                                    foreach(object item in (System.Array)currentValue)
                                        byteArray.AddRange(objectToBytes(item));
                                }
                                else
                                    byteArray.AddRange(objectToBytes(currentValue));
                                
                            break;
                        }
                    }
                    else
                        Console.Out.WriteLine(propName + " not found on object: " + obj);
                }
            }
            else
                Console.Out.WriteLine(objName + " not found in classList");         
            
            // The ArrayList holds boxed bytes; CopyTo unboxes them into a plain byte array.
            byte[] bytes = new byte[byteArray.Count];
            
            byteArray.CopyTo(bytes);
            return bytes;
        }
        
        /// <summary>
        /// Fills obj from bytes starting at offSet, and leaves offSet just past the last byte read
        /// so that nested calls and the caller continue from there. Reads past the end of bytes
        /// throw an IndexOutOfRangeException. No exception is caught here, and on a missing table
        /// entry or property it only writes a console message.
        /// </summary>
        public object bytesToObject(object obj, byte[] bytes, ref int offSet)
        {
            Type t = obj.GetType();
            
            string objName = t.Name;
            
            ArrayList propertyList = (ArrayList)classes[objName];
            
            if(propertyList != null)
            {    
                foreach(string propName in propertyList)
                {
                    PropertyInfo pi = t.GetProperty(propName);
                    
                    if(pi != null)
                    {  
                        switch(pi.PropertyType.ToString())
                        {                      
                            case "System.Byte":

                                // The byte is boxed for SetValue; offSet advances by exactly one.
                                pi.SetValue(obj, bytes[offSet], null);
                                offSet++;
                                
                                break;
                                
                            case "System.Byte[]":

                                // The current array's length decides how many bytes are read, so
                                // the property must already hold an array of the expected size;
                                // the array is then replaced by a new one.
                                byte[] v = (byte[])pi.GetValue(obj, null);

                                byte[] vb = new byte[v.Length];

                                for(int i=0; i<v.Length; i++)
                                    vb[i] = bytes[offSet+i];

                                pi.SetValue(obj, vb, null);
                                offSet += v.Length;

                                break;
                        
                            case "System.Int16":

                                // getByteSequence returns the bytes reversed, e.g. {0x01,0x02} at
                                // offset 0 becomes {0x02,0x01}, which BitConverter reads as 258 on
                                // a little-endian host; offSet moves on to 2.
                                pi.SetValue(obj, BitConverter.ToInt16(getByteSequence(bytes, ref offSet, 2), 0), null);
                                    
                            break;
                                
                            case "System.UInt16":

                                pi.SetValue(obj, BitConverter.ToUInt16(getByteSequence(bytes, ref offSet, 2), 0), null);
                                    
                            break;
                                
                            case "System.Single":

                                pi.SetValue(obj, BitConverter.ToSingle(getByteSequence(bytes, ref offSet, 4), 0), null);
                                    
                            break;
                                
                            case "System.Int32":

                                pi.SetValue(obj, BitConverter.ToInt32(getByteSequence(bytes, ref offSet, 4), 0), null);
                                    
                            break;

                            case "System.UInt32":

                                pi.SetValue(obj, BitConverter.ToUInt32(getByteSequence(bytes, ref offSet, 4), 0), null);

                                break;
                            
                            default:
                        
                                if(pi.GetValue(obj, null) is System.Array)
                                {
                                    System.Array values = (System.Array)pi.GetValue(obj, null);

                                    // Each element is decoded in turn and the result stored back,
                                    // which for value-type elements replaces the copy with the
                                    // decoded box.
                                    for (int i=0; i<values.Length; i++)
                                        values.SetValue(bytesToObject(values.GetValue(i), bytes, ref offSet), i);
                                }
                                else
                                {
                                    object nested = bytesToObject(pi.GetValue(obj, null), bytes, ref offSet);
                                    // For a value-type property the getter returned a copy, so
                                    // writing back is what keeps the decoded values. For a
                                    // reference type the nested object was already filled in
                                    // place.
                                    if(pi.CanWrite)
                                        pi.SetValue(obj, nested, null);
                                }

                            break;
                        }
                    }
                    else
                        Console.Out.WriteLine(propName + " not found on object: " + obj);
                }
            }
            else
                Console.Out.WriteLine(objName + " not found in classList");

            // When obj is a boxed struct, the changes exist only in this box, so callers must use
            // the return value rather than their original variable.
            return obj;
        }
    
        /// <summary>
        /// Copies typeLength bytes starting at offSet in reverse order and advances offSet past
        /// them; e.g. offSet 4, typeLength 4 reads bytes[7] down to bytes[4] and leaves offSet at
        /// 8.
        /// </summary>
        private byte[] getByteSequence(byte[] bytes, ref int offSet, int typeLength)
        {
            int currPos = offSet+(typeLength-1);
            
            byte[] cBytes = new byte[typeLength];
            
            int i=0;
            
            for(int x=currPos;x>=offSet;x--)
            {
                cBytes[i] = bytes[x];
                i++;
            }
            
            offSet += typeLength;
            
            return cBytes;
        }
        
        /// <summary>
        /// Returns a new array with the order reversed; the input is left unchanged.
        /// </summary>
        private byte[] reverseBytes(byte[] bytes)
        {
            byte[] buffer = new byte[bytes.Length];
            
            int i=0;
            
            for(int x=(bytes.Length-1);x>=0;x--)
            {
                buffer[i] = bytes[x];
                i++;
            }
             
            return buffer;   
        }


    }
}
