using System;
using System.IO;
using System.Security.Cryptography;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for EncDec.
	/// </summary>
	public class EncDec
	{
		private static string defaultPassword = "<DEFAULT_PASSWORD>";

		//Salt value
		private static readonly byte[] salt = new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
															0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};


		/// <summary>
		/// Key must be a valid Rijndael key length and IV must match the 16-byte default block
		/// size; the password overloads pass 32 and 16.
		/// </summary>
		public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV) 
		{ 
			MemoryStream ms = new MemoryStream(); 
			Rijndael alg = Rijndael.Create(); 
			alg.Key = Key; 
			alg.IV = IV; 
			CryptoStream cs = new CryptoStream(ms, 
				alg.CreateEncryptor(), CryptoStreamMode.Write); 
			cs.Write(clearData, 0, clearData.Length); 
			// Closing flushes the final padded block, so ms must not be read before this. Output
			// rounds up to the next 16 bytes: 6 bytes give 16, and 16 give 32.
			cs.Close(); 
			byte[] encryptedData = ms.ToArray(); 
			return encryptedData; 

		} 
		/// <summary>
		/// Uses the class-wide default password, so only Decrypt(string) or a call with that same
		/// password reverses it.
		/// </summary>
		public static string Encrypt(string clearText) 
		{ 
			return Encrypt(clearText,defaultPassword); 
		} 

		public static string Decrypt(string cipherText) 
		{ 
			return Decrypt(cipherText,defaultPassword); 
		} 

		public static string Encrypt(string clearText, string Password) 
		{ 
			// First we need to turn the input string into a byte array. 
			try
			{
				// UTF-16 gives two bytes per character, so "abc" becomes 6 bytes, then 16
				// encrypted bytes, then 24 Base64 characters. Decrypt must use the same encoding.
				byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText); 
				// Then, we need to turn the password into Key and IV 
				// We are using salt to make it harder to guess our key 
				// using a dictionary attack. 
				PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

				// Now get the key/IV and do the encryption using the function 
				// that accepts byte arrays. 
				byte[] encryptedData = Encrypt(clearBytes, 
					pdb.GetBytes(32), pdb.GetBytes(16)); 
				// Now we need to turn the resulting byte array into a string. 
				return Convert.ToBase64String(encryptedData); 
			}
			catch(Exception)
			{
				// Any exception returns the input unchanged, so a caller cannot tell a failed
				// result from an encrypted one by its type.
				Console.WriteLine("Encryption failed, returned cleartext. ");
				return clearText; 		
			}

		} 

		public static byte[] Encrypt(byte[] clearData, string Password) 
		{ 
			// We need to turn the password into Key and IV. 
			// We are using salt to make it harder to guess our key 
			// using a dictionary attack. 
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

			// Arguments run left to right, so the key comes before the IV from the same derived
			// stream. Decryption must keep this order and salt to get the same bytes.
			return Encrypt(clearData,pdb.GetBytes(32), pdb.GetBytes(16)); 
		} 

		public static void Encrypt(string fileIn, 
			string fileOut, string Password) 
		{ 

			// First we are going to open the file streams 
			FileStream fsIn = new FileStream(fileIn, 
				FileMode.Open, FileAccess.Read); 
			// FileMode.Create truncates an existing fileOut.
			FileStream fsOut = new FileStream(fileOut, 
				FileMode.Create, FileAccess.Write); 

			// Then we are going to derive a Key and an IV from the 
			// Password and create an algorithm 
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt); 

			Rijndael alg = Rijndael.Create(); 
			alg.Key = pdb.GetBytes(32); 
			alg.IV = pdb.GetBytes(16); 

			CryptoStream cs = new CryptoStream(fsOut, 
				alg.CreateEncryptor(), CryptoStreamMode.Write); 

			// Now will will initialize a buffer and will be processing 
			// the input file in chunks. 
			// This is done to avoid reading the whole file (which can be 
			// huge) into memory. 
			int bufferLen = 4096; 
			byte[] buffer = new byte[bufferLen]; 
			int bytesRead; 

			// Stops only when Read returns 0; that last pass writes nothing.
			do 
			{ 
				// read a chunk of data from the input file 
				bytesRead = fsIn.Read(buffer, 0, bufferLen); 

				// encrypt it 
				cs.Write(buffer, 0, bytesRead); 
			} while(bytesRead != 0); 

			// close everything 
			cs.Close(); // this will also close the unrelying fsOut stream 
			// fsOut was already closed by cs.Close, which also wrote the final block.
			fsIn.Close(); 
		}

		public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV) 
		{ 
			MemoryStream ms = new MemoryStream(); 
			Rijndael alg = Rijndael.Create(); 

			alg.Key = Key; 
			alg.IV = IV; 

			CryptoStream cs = new CryptoStream(ms, 
				alg.CreateDecryptor(), CryptoStreamMode.Write); 

			cs.Write(cipherData, 0, cipherData.Length); 

			// Closing checks and strips the padding, so a wrong key usually throws here.
			cs.Close(); 

			byte[] decryptedData = ms.ToArray(); 

			return decryptedData; 
		}
		
		public static string Decrypt(string cipherText, string Password) 
		{ 
			try
			{
				// Expects Base64 as produced by Encrypt(string, string).
				byte[] cipherBytes = Convert.FromBase64String(cipherText); 
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);
			byte[] decryptedData = Decrypt(cipherBytes, 
				pdb.GetBytes(32), pdb.GetBytes(16)); 
			
			return System.Text.Encoding.Unicode.GetString(decryptedData); 
			}
			catch(Exception)
			{
				// Bad Base64 or a failed decrypt returns the input unchanged, as Encrypt does.
				return cipherText;
			}
		} 

		public static byte[] Decrypt(byte[] cipherData, string Password) 
		{ 
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt); 
			return Decrypt(cipherData,pdb.GetBytes(32), pdb.GetBytes(16)); 
		} 

		public static void Decrypt(string fileIn, 
			string fileOut, string Password) 
		{ 
			// First we are going to open the file streams 
			FileStream fsIn = new FileStream(fileIn, 
				FileMode.Open, FileAccess.Read); 
			FileStream fsOut = new FileStream(fileOut, 
				FileMode.Create, FileAccess.Write); 

			// Then we are going to derive a Key and an IV from the 
			// Password and create an algorithm 
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt); 

			Rijndael alg = Rijndael.Create(); 

			// Same order as Encrypt: 32 key bytes first, then 16 IV bytes.
			alg.Key = pdb.GetBytes(32); 
			alg.IV = pdb.GetBytes(16); 

			CryptoStream cs = new CryptoStream(fsOut, 
				alg.CreateDecryptor(), CryptoStreamMode.Write); 

			// Now will will initialize a buffer and will be processing 
			// the input file in chunks. 
			// This is done to avoid reading the whole file (which can be 
			// huge) into memory. 
			int bufferLen = 4096; 
			byte[] buffer = new byte[bufferLen]; 
			int bytesRead; 

			do 
			{ 
				// read a chunk of data from the input file 
				bytesRead = fsIn.Read(buffer, 0, bufferLen); 

				// decrypt it 
				cs.Write(buffer, 0, bytesRead); 

			} while(bytesRead != 0); 

			// close everything 
			cs.Close(); // this will also close the unrelying fsOut stream 
			fsIn.Close(); 
		}
		/// <summary>
		/// With no args, round-trips a string. Otherwise writes args[0].encrypted and
		/// args[0].decrypted.
		/// </summary>
		public static void Test(string[] args) 
		{ 
			if (args.Length ==0) 
			{ 
				string clearText = "This is some plain text"; 
				string Password = "Password"; 
				Console.WriteLine("Plain text: \"" + clearText + "\", Password: \"" + 
					Password + "\""); 
				string cipherText = Encrypt(clearText, Password); 
				Console.WriteLine("Encrypted text: " + cipherText); 
				string clearText2 = Decrypt(cipherText, Password); 
				Console.WriteLine("Decrypted: " + clearText2); 
			} 
			else 
			{ 
				Encrypt(args[0], args[0]+".encrypted", "Password"); 
				Decrypt(args[0]+".encrypted", args[0]+".decrypted", "Password"); 
			} 
			Console.WriteLine("Done."); 
		} 
	}
}
