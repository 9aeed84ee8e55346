/*
 * Converts between characters and two-digit hex codes of the GSM 7-bit default alphabet, where a
 * character's code is its position in the alphabet table. char2Hex and hex2Char map single codes
 * in each direction, and hex2ExtChar decodes the extension characters that follow an escape code
 * 0x1B. text2Hex encodes a whole string: it writes the escape plus the extension code for those
 * characters and substitutes table characters for several letters the table lacks. hex2Text
 * reverses this, reading two hex digits at a time. Only GSM7BITDEFAULT selects the table.
 */
using System;

namespace SMSGateway
{
	public class GSMAlphabet
	{
		/// <summary>
		/// Position is the code: the character at index n has GSM code n, so hex2Char indexes it
		/// directly and char2Hex searches it.
		/// </summary>
		private static string alphabet = "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦÃËÙÐØÓÈÎ@ÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";

		public const int GSM7BITDEFAULT = 1;
		
		/// <summary>
		/// Returns lowercase hex: the first matching table index when charSet is GSM7BITDEFAULT,
		/// otherwise the character's Unicode value.
		/// </summary>
		protected static string char2Hex(char c, int charSet)
		{
			switch (charSet)
			{
				case GSM7BITDEFAULT:
				{
					for(int i=0;i<alphabet.Length;i++)
					{
						if(alphabet[i] == c)
						{
							// Indexes 0 to 15 give a single hex digit and get a leading zero:
							// index 5 gives "05", index 32 gives "20".
							if(i>15)
							{
								return i.ToString("x");
							}
							else
							{
								return "0"+i.ToString("x");
							}
						}						
					}
				}
					break;
			}

			// This fallback is reached for characters missing from the table and for any other
			// character set; values above 0xFF give more than two digits.
			if(Convert.ToInt32(c).ToString("x").Length >= 2)
			{
				return Convert.ToInt32(c).ToString("x");
			}
			else
			{
				return "0" + Convert.ToInt32(c).ToString("x");
			}
		}

		/// <summary>
		/// A code at or past the end of the table, or any other character set, yields '?'.
		/// </summary>
		public static char hex2Char(int index, int charSet)
		{
			switch(charSet)
			{
				case GSM7BITDEFAULT:
				{
					if(index < alphabet.Length)
					{
						return alphabet[index];
					}
					else
					{
						return '?';
					}
				}
			}
			return '?';
		}

		/// <summary>
		/// Decodes the code that follows an escape 0x1B, using the same pairs that text2Hex writes.
		/// Any unlisted code yields '?'.
		/// </summary>
		public static char hex2ExtChar(int ch, int charSet)
		{
			switch(charSet)
			{
				case GSM7BITDEFAULT:
				{
					switch(ch)
					{
						case 0x0A:
						{
							return '\f';
						}
						case 0x14:
						{
							return '^';
						}
						case 0x28:
						{
							return '{';
						}
						case 0x29:
						{
							return '}';
						}
						case 0x2F:
						{
							return '\\';
						}
						case 0x3C:
						{
							return '[';
						}
						case 0x3D:
						{
							return '~';
						}
						case 0x3E:
						{
							return ']';
						}
						case 0x40:
						{
							return '|';
						}
						case 0x65:
						{
							return '€';
						}
					}
				}
					break;
			}
			return '?';
						
		}

		/// <summary>
		/// Builds the hex one character at a time. Each extension character becomes "1b" followed
		/// by its extension code, and each ordinary table character adds two digits.
		/// </summary>
		protected static string text2Hex(string text, int charSet)
		{
			
			string hex="";
			for(int i=0;i<text.Length;i++)
			{
				switch(text[i])
				{
					case '\f':
						hex += 0x1B.ToString("x") + 0x0A.ToString("x");
						break;
					case '^':
						hex += 0x1B.ToString("x") + 0x14.ToString("x");
						break;
					case '{':
						hex += 0x1B.ToString("x") + 0x28.ToString("x");
						break;
					case '}':
						hex += 0x1B.ToString("x") + 0x29.ToString("x");
						break;
					case '\\':
						hex += 0x1B.ToString("x") + 0x2F.ToString("x");
						break;
					case '[':
						hex += 0x1B.ToString("x") + 0x3C.ToString("x");
						break;
					case '~':
						hex += 0x1B.ToString("x") + 0x3D.ToString("x");
						break;
					case ']':
						hex += 0x1B.ToString("x") + 0x3E.ToString("x");
						break;
					case '|':
						hex += 0x1B.ToString("x") + 0x40.ToString("x");
						break;
					case '€':
						hex += 0x1B.ToString("x") + 0x65.ToString("x");
						break;
					// Letters missing from the table are sent as the substitute character named in
					// each case, so 'á' encodes exactly as 'A'.
					case 'Á':
					case 'á':
						hex += char2Hex('A', charSet);
						break;
					case 'â':		
					case 'Â':
						hex += char2Hex('B', charSet);
						break;
					case 'Ã':
					case 'ã':
						hex += char2Hex('Ã',charSet);
						break;
					case 'Ä':
								
						hex += char2Hex('Ä',charSet);
						break;
					case 'Ý':
						hex += char2Hex('E',charSet);
						break;
					case 'Æ':
					case 'æ':
						hex += char2Hex(text[i],charSet);
						break;
					case 'ç':
					case 'Þ':
						hex += char2Hex('H',charSet);
						break;
					case 'È':
						hex += char2Hex('È',charSet);
						break;
					case 'É':
					case 'é':
					case 'ß':
						hex += char2Hex(text[i],charSet);
						break;
					case 'ê':
					case 'Ê':
						hex += char2Hex('K',charSet);
						break;
					case 'Ë':
					case 'ë':
						hex += char2Hex('Ë',charSet);
						break;
					case 'Ì':
						hex += char2Hex('M',charSet);
						break;
					case 'í':
					case 'Í':
						hex += char2Hex('N',charSet);
						break;
					case 'Î':
					case 'î':
						hex += char2Hex('Î',charSet);
						break;
					case 'Ï':
					case 'ï':
						hex += char2Hex('O',charSet);
						break;
					case 'Ð': 
					case 'ð':
						hex += char2Hex('Ð',charSet);
						break;
					case 'ñ':
					case 'Ñ':
						hex += char2Hex(text[i],charSet);
						break;
					case 'Ó':
					case 'ó':
						hex += char2Hex('Ó',charSet);
						break;
					case 'ô':
					case 'Ô':
						hex += char2Hex('T',charSet);
						break;
					case 'õ':
					case 'Õ':
					case 'ý':
						hex += char2Hex('Y',charSet);
						break;
					case 'Ö':
						hex += char2Hex('Ö',charSet);
						break;
					case '×':
						hex += char2Hex('X',charSet);
						break;
					case 'Ø':
						hex += char2Hex('Ø',charSet);
						break;
					case 'Ù':
					case 'þ':
						hex += char2Hex('Ù',charSet);
						break;
					case '÷':
						hex += char2Hex('X',charSet);
						break;
					default:
						hex += char2Hex(text[i],charSet);
						break;
				}
			}
			return hex;
		}

		/// <summary>
		/// Reads text in pairs of hex digits. An odd length, or an escape pair with nothing after
		/// it, makes the indexing throw.
		/// </summary>
		protected static string hex2Text(string text, int charSet)
		{
			string txt = "";
			for(int i=0;i<text.Length;i+=2)
			{
				string hex = text[i] + "" + text[i+1];
				int number = Convert.ToInt32(hex,16);

				if(number == 0x1B) // ESCAPE
				{
					// Consumes the escape pair, so the following pair is read as an extension
					// code; "1b28" decodes to '{'.
					i += 2;
					txt += hex2ExtChar(Convert.ToInt32(text.Substring(i, 2), 16), charSet);
				}
				else
				{
					txt += hex2Char(number, charSet);
				}
			}
			return txt;
		}
	}
}
