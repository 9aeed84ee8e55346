using System;
using System.Threading;
using SerialNET;

namespace CenterCom
{
	/// <summary>
	/// Description of SerialCom.
	/// </summary>
	public class SerialCom : VentilationCommunication
	{
		#region Private fields
		// The serial por object
		private Port port;
        // Setup of link body to be put in the *.cid device file
		// All this values are forced because the recieve and transmit methods are not able
		// to handle other values yet, can be set when Number of MasterRooms is >1.
		private byte linkcontrol    = 0x00;		// LinkControl duplex communication
		/// <summary>
		/// Password bytes go into every request header at positions 1 and 2.
		/// </summary>
		private byte passl 			= 0x00;		// LSB of Password 00,00 default
		private byte passh 			= 0x00;		// MSB of Password
		/// <summary>
		/// Reqtype is set to 2 by the default constructor and sent at position 3 of each header.
		/// </summary>
		private byte reqtype 		;			// Request type. Address range > 1 byte: 2-3 bytes 
		private byte unitl 			= 0x00;		// LSB of Unit
		private byte unith 			= 0x00;		// MSB of Unit
		private byte version 		= 0x00;		// 0 up to FF
		private byte cmd 			;			// Command to use, see codes in parserconstants
		private byte rxtx 			;			// Receive: 1, Transmit 2.
		private byte addl 			= 0x00;		// LSB of address
		private byte addh 			= 0x00;		// MSB of address
		private byte block 			;			// Number of bytes to Transmit
		private byte crcl 			= 0x00;		// LSB of CRC
		
		// Time out value for answer from MasterRoom
		private int timeout;
		// Max number of transmission attempts for each block
		private int maxAttempts = 5;
		// Default port
		private int defaultPort = 1;
		// Default Baud rate
		private int defaultSpeed = 9600;
		#endregion
		
		/// <summary>
		/// Serializes FetchData and StoreData so two transfers never interleave on the one port.
		/// </summary>
		private System.Object synchObj = new System.Object();
		
		#region Constructors
		/// <summary>
		/// Default constructur, take default port assumptions above
		/// </summary>
		public SerialCom()
		{
			// License the port
			License lic = new License();
			// The port is created only after the license object has been given a key.
			lic.LicenseKey = "YOUR_SERIALNET_LICENSE_KEY";
			// default values for test communication
			port = new Port();
			port.Parent   = null;
			port.ComPort  = 1;
			port.DTR      = false;
			port.BaudRate = 9600;
			port.Parity		     = Parity.None;
			port.StopBits	     = StopBits.One;
			port.ByteSize	     = 8;
			port.BufferSize	     = 1;
			
			// Initialize all the variable that are not confz
			// these values are forced.
			linkcontrol = 0x00;
			passl = 0x00;
			passh = 0x00;
			reqtype = 0x02;
			unitl = 0x00;
			unith = 0x00;
			version = 0x00;
			cmd = 0x00;
			rxtx = 0x00;
			addl = 0x00;
			addh = 0x00;
			block = 0x00;
			crcl = 0x00;
			// Timeout passed to every port.Read; each header or body wait can take up to this
			// long.
			timeout = 500;			// 500 ms
			
			log = LogWriter.Instance;
			
		}//constructor
		#endregion
		
		#region Properties
		/// <summary>
		/// Baud rate setter, throw and exception if port do not support rate, 
		/// default rate is used in that case
		/// </summary>
		public int BaudRate
		{
			// The setter disables the port before changing the rate, so the port is left closed
			// only if both the requested and the default rate fail.
			get { return port.BaudRate; }
			set
			{
				try
				{
					port.Enabled = false;
					// Throws exception if it do not works
					port.BaudRate = value;
					port.Enabled = true;
				}
				catch
				{
					Console.Out.WriteLine("The Baud rate cannot be used, using default rate: " + defaultSpeed);
					try
					{
						port.Enabled = false;
						// Throws exception if it do not works
						port.BaudRate = defaultSpeed;
						port.Enabled = true;
					}
					catch
					{
						Console.Out.WriteLine("Default Baud rate cannot be set on port " + port.ComPort + ", the port might be in use");
					}
				}
			}
		}
		
		/// <summary>
		/// Port setter, default port is used if wrong port number is sent
		/// thus is not verified for availability at this point
		/// </summary>
		public int ComPort
		{
			// On a bad port number this falls back to defaultPort; if that also fails the port
			// stays disabled and only a console line reports it.
			set
			{
				try
				{
					port.Enabled = false;
					// Throws exception if it do not exist
					port.ComPort = value;
					port.Enabled = true;
				}
				catch
				{
					Console.Out.WriteLine("Port does not exist, using default port: " + defaultPort);
					try
					{
						port.Enabled = false;
						// Throws exception if it do not exist
						port.ComPort = defaultPort;
						port.Enabled = true;
					}
					catch
					{
						Console.Out.WriteLine("Default port " + defaultPort + " is not available, it might be in use");
					}
				}
			}
			get { return port.ComPort; }
		}
		
		/// <summary>
		/// Get the state of the serial port that follows the transmit object
		/// </summary>
		public bool PortOk
		{
			// Probes the link with a small read of SetupCenter from center 1, master room 0. Any
			// exception or non-OK answer code gives false.
			get
			{
				try
				{
					// Try to fech data from Center (fast call)
					SetupCenter content = new SetupCenter();
					// Any answer other than OK counts as failure here.
					// Indicate success only on OK
					return this.FetchData(content, 0, 1) == RECEIVE_ANSWERS.OK;
				}
				catch(Exception ex)
				{
					Console.Out.WriteLine(ex.ToString());
					return false;
				}
				
			}
		}
		
		#endregion
		
		#region Log
		LogWriter log = null; // Own class that purge buffers and write to file
		#endregion
		
		public RECEIVE_ANSWERS FetchData(DataStruct dataStruct, byte MasterRoom, byte Center)
		{
			return FetchData(dataStruct, MasterRoom, Center, 0);
		}
		
		/// <param name="dataStruct">Reference to structure where data fields are defined.</param>
		/// <param name="MasterRoom">Master Room number</param>
		/// <param name="Center">Center number</param>
		public RECEIVE_ANSWERS FetchData(DataStruct dataStruct, byte MasterRoom, byte Center, ushort add)
		{
			// Holds the lock for the whole exchange, including the log write.
			lock(synchObj)
			{
				// Create a byte array based upon the method sent
				byte[] fetchedData = new byte[dataStruct.DataSize];
				
				RECEIVE_ANSWERS found = RECEIVE_ANSWERS.OK;
				try
				{
					// make an attempt to receive the data
					found = Receive(fetchedData, MasterRoom, Center, dataStruct.Version, dataStruct.Command, dataStruct.DataSize, add);
				}
				catch (Exception e)
				{
					// The error is classified by exact message text, so a different wording ends
					// up as ERR_UNKNOWN.
					if (e.Message == "Port in use")
						found = RECEIVE_ANSWERS.ERR_PORT_IN_USE;
					else
						found = RECEIVE_ANSWERS.ERR_UNKNOWN;
				}
	
				// The table is filled only on OK; on failure the logged buffer holds zeros or
				// partial data.
				if (found == RECEIVE_ANSWERS.OK)
					dataStruct.Fill(fetchedData);
				
				log.writeBytes("FetchData: ", fetchedData, dataStruct.Command, Center, MasterRoom);
				// Return all information anyway
				return found;
			}
		}

 		/// <summary>
 		/// Writes the table, then reads it back. DONE is returned only when both the write and the
 		/// read-back succeed.
 		/// </summary>
 		public RECEIVE_ANSWERS StoreData(DataStruct dataStruct, byte MasterRoom, byte Center)
		{
			lock(synchObj)
			{
				// Byte array from structure to send in write methods
				byte[] data = dataStruct.GetBytes();
	
				log.writeLine("****************************** begin store ********************************");
				log.writeBytes("StoreData - send: ", data, dataStruct.Command, Center, MasterRoom);

				RECEIVE_ANSWERS found = RECEIVE_ANSWERS.BUSY;
				// Retries only while the unit answers BUSY, up to 5 times with 100 ms between
				// tries; any other answer ends the loop at once.
				for (int i=0; ((found == RECEIVE_ANSWERS.BUSY) && (i < 5)); i++)
				{
					try
					{
						// Try to transfer data
						found = Transmit(data, MasterRoom,  Center, dataStruct.Version, dataStruct.Command, dataStruct.DataSize);
					}
					catch(Exception e)
						{
						if (e.Message == "Port in use")
							found = RECEIVE_ANSWERS.ERR_PORT_IN_USE;
						else
							found = RECEIVE_ANSWERS.ERR_UNKNOWN;
					}
					Thread.Sleep(100);
				}
				
				log.writeBytes("StoreData - receive: ", data, dataStruct.Command, Center, MasterRoom);
				log.writeLine("******************************  end store  ********************************");			
	
				// The read-back replaces the struct contents with what the unit now holds.
				if (found == RECEIVE_ANSWERS.DONE)
				{
					try
					{
						found = FetchData(dataStruct, MasterRoom, Center);
					}
					catch(Exception e)
					{
						if (e.Message == "Port in use")
							found = RECEIVE_ANSWERS.ERR_PORT_IN_USE;
						else
							found = RECEIVE_ANSWERS.ERR_UNKNOWN;
					}
				}
	
				// A read-back OK is reported as DONE. On any failure the port is purged and closed
				// so the next call starts clean.
				if (found == RECEIVE_ANSWERS.OK) 
					found = RECEIVE_ANSWERS.DONE; // correct the answer
				else if (port.Enabled)
				{
					port.Purge();
					port.Enabled = false;
				}
				
				return found;
			}
		}
		
		private enum RECEIVE_FIELDS
		{
			UNITH = 0,
			CONTROL = 1,
			VERSION = 2,
			CMD = 3,
			ANSWER = 4,
			CRCL = 5
		}
		
		/// <summary>
		/// Sends data in blocks of at most 255 bytes, each with one appended checksum. Example:
		/// size 300 gives a block of 255 at offset 0, then 45 at offset 255.
		/// </summary>
		public RECEIVE_ANSWERS Transmit(byte[] data, byte unitl, byte unith, byte version, byte cmd, int size)
		{
			byte[] blockdata = null;
	
			// Block length and rxtx will vary, could be changed to local variables
			byte blocklength = 0;
			byte addL = 0;
			byte addH = 0;
			byte reg3 = 0;
			
			// The attempt count is shared by all blocks, so maxAttempts limits the whole transfer,
			// not each block.
			int totalAttempts = 0;
			int blockCounter = 0;		// Counter for the number of blocks sent of the attempted

			RECEIVE_ANSWERS foundAnswerFromMaster = RECEIVE_ANSWERS.ERR_UNKNOWN;
			
			// Split message in blocks of 255 bytes
			ushort ofs = 0;						// Data read address (offset values)
			while (size > 0)
			{
				addH = (byte)(ofs >> 8);
				// Splits the 16-bit offset into low and high bytes. Example: 255 gives addL 0xFF,
				// addH 0x00.
				addL = (byte)(ofs - (addH << 8));			// Calculate and save offset address
				
				if (size > 255)						// Are there more than 255 bytes left
				{
					blocklength = (byte)255;		// yes - set length of this body < 255
				}
				else
				{
					blocklength = (byte)size;
				}
	
				try
				{
					// Append only one checksum to the complete data block, access via pointer and send
					blockdata = CRCcalc.Append1(data, ofs, blocklength);
				}
				catch (Exception e)
				{
					Console.Out.WriteLine(e.ToString());
					throw;
				}
				
				// Remove bytes that are transmitted and update offset for next block
				size -= blocklength;
				ofs += blocklength;
				
				// Fill up structure
				byte[] transmitheader = {linkcontrol, passl, passh, reqtype, unitl, unith, 
									version, cmd, reg3, addL, addH, blocklength};
				// Append checksum to header
				transmitheader = CRCcalc.Append1(transmitheader);
				
				// Now perform a while loop to be able to repeat transmission for the same block
				// Try transmit blocks until received back from serial port, corresponding to SEND
				while (totalAttempts < maxAttempts)
				{
					// Every error path purges the port, so each attempt reopens it if needed and
					// resends the full header.
					if (!port.Enabled)
						port.Enabled = true;
					// Send command AT to unit
					port.Write("ATTE");
					// Sending header
					port.Write (Port.ByteArrayToString(transmitheader));
					
					// Try receiving transmitheader
					string respond = Port.ByteArrayToString(new byte[]{unith, 0xA4}) ;

					// Header respond
					string aString = port.Read(respond, respond, timeout);
					if (aString == null)
					{
						byte[] container = new byte[1];
						log.writeBytes("Transmit - trigger rcv header = null: (attempt:" + totalAttempts + "):", container, cmd, unith, unitl);
						foundAnswerFromMaster = RECEIVE_ANSWERS.ERR_NO_COMMUNICATION;
						totalAttempts += 1;
						Thread.Sleep(50);
						port.Purge();
						continue;
					}
					
					// '4' gave adding add to respond, since respond is 3 long plus one respond and CRC
					aString = aString + port.Read(4, timeout);
					byte[] rcv = Port.StringToByteArray(aString);
					if (! CRCcalc.Check1(rcv))
					{
						// Show header
						log.writeBytes("Transmit - rcv header with CRC error: (attempt:" + totalAttempts + "):", rcv, cmd, unith, unitl);
						foundAnswerFromMaster = RECEIVE_ANSWERS.ERR_CRC;
						totalAttempts += 1;
						Thread.Sleep(50);
						port.Purge();
						continue;
					}
					
					// Show answer
					foundAnswerFromMaster = (RECEIVE_ANSWERS)rcv[(int)RECEIVE_FIELDS.ANSWER];
					// Both OK and DONE let the body be sent; any other answer code is retried.
					if (foundAnswerFromMaster != RECEIVE_ANSWERS.OK && foundAnswerFromMaster != RECEIVE_ANSWERS.DONE)
					{
						log.writeBytes("Transmit - rcv header with answer != OK: (attempt:" + totalAttempts + "):", rcv, cmd, unith, unitl);
						totalAttempts += 1;
						Thread.Sleep(50);
						port.Purge();
						continue;
					}
					
					// Send body
					port.Write(Port.ByteArrayToString(blockdata));
					
					// Respond from Transmission
					aString = port.Read(6, timeout);
					if (aString == null)
					{
						byte[] container = new byte[1];
						log.writeBytes("Transmit - rcv transmission respons = null: (attempt:" + totalAttempts + "):", container, cmd, unith, unitl);
						foundAnswerFromMaster = RECEIVE_ANSWERS.ERR_NO_COMMUNICATION;
						totalAttempts += 1;
						Thread.Sleep(50);
						port.Purge();
						// Disable block, restart whole attempt
						continue;
					}
					
					rcv = Port.StringToByteArray(aString);
					if (! CRCcalc.Check1(rcv))
					{
						log.writeBytes("Transmit - rcv transmission respons with CRC error: (attempt:" + totalAttempts + "):", rcv, cmd, unith, unitl);
						foundAnswerFromMaster = RECEIVE_ANSWERS.ERR_CRC;
						totalAttempts += 1;
						Thread.Sleep(50);
						port.Purge();
						continue;
					}
					
					foundAnswerFromMaster = (RECEIVE_ANSWERS)rcv[(int)RECEIVE_FIELDS.ANSWER];
					if (foundAnswerFromMaster == RECEIVE_ANSWERS.OK || foundAnswerFromMaster == RECEIVE_ANSWERS.DONE)
						break;
					log.writeBytes("Transmit - rcv transmission respons with answer != OK: (attempt:" + totalAttempts + "):", rcv, cmd, unith, unitl);
					totalAttempts += 1;
					Thread.Sleep(50);
					port.Purge();
				}//end while inside while
				// A final DONE also stops further blocks, because only OK continues to the next
				// block.
				if (foundAnswerFromMaster != RECEIVE_ANSWERS.OK)	// exit while if last answer was not OK
				{
					break;
				}
			}	//end outside while
			// The port is always closed at the end, even on success.
			port.Enabled = false;
			
			// Send back Done if no error has happened
			return foundAnswerFromMaster;
		}//transmit
		
		/// <summary>
		/// Reads from address 0.
		/// </summary>
		public RECEIVE_ANSWERS Receive(byte[] data, byte unitl, byte unith, byte version, byte cmd, int size)
		{
			return Receive(data, unitl, unith, version, cmd, size, 0);
		}
		
		/// <param name="data">Byte array where fetchd data are to be stored.</param>
		/// <param name="unitl">Low Byte of Center unit'</param>
		/// <param name="unith">High Byte of Center unit'</param>
		/// <param name="version">Version of command to be executed in Center</param>
		/// <param name="cmd">Command number</param>
		public RECEIVE_ANSWERS Receive(byte[] data, byte unitl, byte unith, byte version, byte cmd, int size, ushort add)
		{
			// Block length and rxtx will vary, could be changed to local variables
			byte rxtx = 0x01;					// Receive
			byte addlocal = 0x00;				// Defaults
			byte addhlocal = 0x00;
			int attempt = 0;
			RECEIVE_ANSWERS found = RECEIVE_ANSWERS.ERR_UNKNOWN;
			
			// Start from 0 to local variable
			ushort ofs = 0;
			
			// Send at + fetchData
			while (size > 0)
			{
				byte blocklength;
				if (size > 255)
				{
					blocklength = 255;
				}
				else
				{
					blocklength = (byte)size;
				}
				// Remove fetched header
				size -= blocklength;
	
				// Use variable add instead of add = addh*256 + addl
				addhlocal   = (byte)(add >> 8);
				// Example: add 0x012C gives high byte 0x01 and low byte 0x2C.
				addlocal    = (byte)(add - (addhlocal << 8));
				
				// Initialize receive header
				byte[] rcvheader = {linkcontrol, passl, passh, reqtype, unitl, unith, 
									version, cmd, rxtx, addlocal, addhlocal, blocklength};
				
				rcvheader = CRCcalc.Append1(rcvheader);
				
				//Try to receive header from MasterRoom
				attempt = 0;
				
				// Unlike Transmit, the attempt count restarts for every block.
				while (attempt < maxAttempts)
				{
					// Send command and receive header from MasterRoom
					if (!port.Enabled)
						port.Enabled = true;
					
					// AT
					port.Write("ATTE");
					// Write header to MasterRoom set in forced variables upstairs
					port.Write(Port.ByteArrayToString(rcvheader));
					
					string aString = "";
					// The header reply is 6 bytes; the answer code is at index 4.
					aString = aString = port.Read(6, timeout);
					
					//Check if there was answer
					if (aString == null)
					{
						byte[] container = new byte[1];
						log.writeBytes("Receive\theader = null: (attempt:" + attempt + "):", container, cmd, unith, unitl);
						found = RECEIVE_ANSWERS.ERR_NO_COMMUNICATION;
						attempt ++;
						Thread.Sleep(50);
						port.Purge();
						continue;
					}
					
					// Convert string to byte array for CRC calc
					byte[] rcv = Port.StringToByteArray(aString);
					
					//Test CRC
					if (! CRCcalc.Check1(rcv))
					{
						log.writeBytes("Receive\theader with\tCRC\terror: (attempt:" + attempt + "):", rcv, cmd, unith, unitl);
						found = RECEIVE_ANSWERS.ERR_CRC;
						attempt ++;
						Thread.Sleep(50);
						port.Purge();
						continue;
					}
					
					//Test answer from header received
					found = (RECEIVE_ANSWERS)rcv[(int)RECEIVE_FIELDS.ANSWER];
					// Only OK is accepted for a read header; DONE counts as a failure here.
					if (found != RECEIVE_ANSWERS.OK)
					{
						log.writeBytes("Receive\theader with\tanswer != OK: (attempt:" + attempt + "):", rcv, cmd, unith, unitl);
						attempt ++;
						Thread.Sleep(50);
						port.Purge();
						continue;
					}
					
					// Header seems to be good if program gets here
					
					// Get body only if OK for header
					aString = port.Read(blocklength + 1, timeout);
					//Check if there was answer
					if (aString == null)
					{
						byte[] container = new byte[1];
						log.writeBytes("Receive\tdatablock = null: (attempt:" + attempt + "):", container, cmd, unith, unitl);
						found = RECEIVE_ANSWERS.ERR_NO_COMMUNICATION;
						attempt ++;
						Thread.Sleep(50);
						port.Purge();
						continue;
					}
					
					// Otherwise convert and perform CRC
					rcv = Port.StringToByteArray(aString);
							
					// Verify CRC calculation of received data
					if (! CRCcalc.Check1(rcv))
					{
						log.writeBytes("Receive\tdatablock with CRC error:  (attempt:" + attempt + "):", rcv, cmd, unith, unitl);
						found = RECEIVE_ANSWERS.ERR_CRC;
						attempt ++;
						Thread.Sleep(50);
						port.Purge();
						continue;
					}
					else
					{
						// Do if CRC was OK: save data from answer
						System.Buffer.BlockCopy(rcv, 0, data, (int)ofs, (int)blocklength);
						// Advances both the device address and the buffer offset by the same block
						// length.
						add += blocklength;
						ofs += blocklength;
						break;
					}
				}
				//end if all went OK
				if (found != RECEIVE_ANSWERS.OK)
				{
					// Stops at the first block that still fails after all attempts; data keeps
					// whatever blocks arrived before it.
					break;
				}
			} //end for while (size-> fetchData -<
			port.Enabled = false;
			
			return found;					// Return all recived data
		}//receive
		
		// Set up properties that can be controlled if changed in INI file
		public byte Passl
		{
			get { return passl; }
			set { passl = value; }
		}
		
		public byte Passh
		{
			get { return passh; }
			set { passh = value; }
		}
		
		public byte Reqtype
		{
			get { return reqtype; }
			set { reqtype = value; }
		}
		
		public byte Unitl
		{
			get { return unitl; }
			set { unitl = value; }
		}
		
		public byte Unith
		{
			get { return unith; }
			set { unith = value; }
		}
		
		public byte Version
		{
			get { return version; }
			set { version = value; }
		}
		
		public byte Cmd
		{
			get { return cmd; }
			set { cmd = value; }
		}
		
		public byte Rxtx
		{
			get { return rxtx; }
			set { rxtx = value; }
		}
		
		public byte Addl
		{
			get { return addl; }
			set { addl = value; }
		}
		
		public byte Addh
		{
			get { return addh; }
			set { addh = value; }
		}
		
		public byte Block
		{
			get { return block; }
			set { block = value; }
		}
		
		public byte Crcl
		{
			get { return crcl; }
			set { crcl = value; }
		}
		#region Constructors
		/// <summary>
		/// Takes a ready Port and every header byte. The timeout and log are set as in the default
		/// constructor.
		/// </summary>
		public SerialCom(Port port, byte linkcontrol, byte passl, byte passh, byte reqtype, byte unitl, byte unith, 
			byte version, byte cmd, byte rxtx, byte addl, byte addh, byte block, byte crcl)
		{
			this.port = port;
			this.linkcontrol    = linkcontrol;
			this.passl			= passl;
			this.passh			= passh;
			this.reqtype		= reqtype;
			this.unitl			= unitl;
			this.unith			= unith;
			this.version		= version;
			this.cmd			= cmd;
			this.rxtx			= rxtx;
			this.addl			= addl;
			this.addh			= addh;
			this.block			= block;
			this.crcl			= crcl;
			timeout = 500;			// 500 ms
			log = LogWriter.Instance;
		}
		#endregion
	}
}
