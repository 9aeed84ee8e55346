/*
 * Converts text to and from strings of two-digit hexadecimal codes, where a character's code is
 * its position in the alphabet string and the characters {, }, [, ], ~, |, ^, \, € and form feed
 * are written as an escape code followed by an extension code. text2Hex emits those escape pairs
 * itself and hands every other character to char2Hex. hex2Text reads two digits at a time, routing
 * each pair to hex2Char or, after an escape code, to hex2ExtChar. Only charSet 1 has a table.
 */
using System;

namespace SMSGateway
{
	internal	class CGSMAlphabets
	{
		/// <summary>
		/// The only character-set value that the switches below recognise.
		/// </summary>
		public  const int GSM7BITDEFAULT= 1;
		
		/// <summary>
		/// A character's code is its index in this string; '@' and 'Ø' each appear twice, and
		/// lookups stop at the first match, so '@' encodes as "00".
		/// </summary>
		private const string alphabet =
			"@£$¥èéùìòÇ\nØø\rÅåΔ_ΦÃËÙÐØÓÈÎ@ÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?¡"+
			"ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿"+
			"abcdefghijklmnopqrstuvwxyzäöñüà";

		//metoden tager bogstavet c, f.eks  A, og returnerer systemets opslag til ordet 41 (for A) i decimal tal
		protected static string char2Hex(char c,int charSet)
		{
			// Searches the alphabet in order and returns the index in hex, zero-padded to two
			// digits; for example '\n' sits at index 10 and gives "0a", while index 16 gives "10".
			switch (charSet)
			{
				case 1:
				{
					for (int i = 0; i < alphabet.Length; i++)
					{
						if (alphabet[i] == c)
						{
							if (i > 0xf)
								return Convert.ToString(i, 16);
							else
								return "0"+Convert.ToString(i, 16);
						}
					}
					break;
				}
			}
			// Reached when the character is not in the alphabet or charSet is not 1: the result is
			// the character's own code point in hex, padded only when it has a single digit, so
			// code points above 0xFF yield three or four digits.
			if (Convert.ToString((int)c, 16).Length>=2)
				return Convert.ToString((int)c, 16);
			else
				return "0"+Convert.ToString((int)c, 16);

		}
		
		protected static char hex2Char(int index, int charSet)
		{
			char retVal = '?';
			switch (charSet)
			{
				case 1:
				{
					// Indices past the end of the alphabet, and any charSet other than 1, decode
					// to '?'.
					if (index < alphabet.Length)
					{
						retVal = alphabet[index];
					}
					else
					{
						retVal = '?';
					}
					break;
				}
			}
			return retVal;
		}
		
		protected static char hex2ExtChar(int ch, int charSet)
		{
			switch (charSet)
			{
				case 1:
				{
					switch (ch)
					{
						case (int)CGSMCharsetExtGSM.FORM_FEED:
							return '\f';
						case (int)CGSMCharsetExtGSM.CIRCUMFLEX:
							return '^';
						case (int)CGSMCharsetExtGSM.LEFT_CURLY_BRACKET:
							return '{';
						case (int)CGSMCharsetExtGSM.RIGHT_CURLY_BRACKET:
							return '}';
						case (int)CGSMCharsetExtGSM.BACKSLASH:
							return '\\';
						case (int)CGSMCharsetExtGSM.LEFT_SQUARE_BRACKET:
							return '[';
						case (int)CGSMCharsetExtGSM.TILDE:
							return '~';
						case (int)CGSMCharsetExtGSM.RIGHT_SQUARE_BRACKET:
							return ']';
						case (int)CGSMCharsetExtGSM.VERTICAL_BAR:
							return '|';
						case (int)CGSMCharsetExtGSM.EURO:
							return '€';
						default:
							return '?';
					}
				}
				default:
					return '?';
			}
		}
		
		public static String text2Hex(string text,int charSet)
		{
			string retVal = "";
			for (int i = 0; i < text.Length; i++)
			{
				switch(text[i])
				{
					case '\f':
					{
						// Form feed is the only escape whose extension code gets a literal "0" in
						// front of it.
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							"0" + Convert.ToString((int)CGSMCharsetExtGSM.FORM_FEED, 16);
						continue;
					}
					case '^':
					{
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							Convert.ToString((int)CGSMCharsetExtGSM.CIRCUMFLEX, 16);
						continue;
					}
					case '{':
					{
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							Convert.ToString((int)CGSMCharsetExtGSM.LEFT_CURLY_BRACKET, 16);
						continue;
					}
					case '}':
					{
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							Convert.ToString((int)CGSMCharsetExtGSM.RIGHT_CURLY_BRACKET, 16);
						continue;
					}
					case '\\':
					{
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							Convert.ToString((int)CGSMCharsetExtGSM.BACKSLASH, 16);
						continue;
					}
					case '[':
					{
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							Convert.ToString((int)CGSMCharsetExtGSM.LEFT_SQUARE_BRACKET, 16);
						continue;
					}
					case '~':
					{
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							Convert.ToString((int)CGSMCharsetExtGSM.TILDE, 16);
						continue;
					}
					case ']':
					{
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							Convert.ToString((int)CGSMCharsetExtGSM.RIGHT_SQUARE_BRACKET, 16);
						continue;
					}
					case '|':
					{
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							Convert.ToString((int)CGSMCharsetExtGSM.VERTICAL_BAR, 16);
						continue;
					}
					case '€':
					{
						retVal += 
							Convert.ToString((int)CGSMCharsetExtGSM.ESCAPE_CHAR, 16)+
							Convert.ToString((int)CGSMCharsetExtGSM.EURO, 16);
						continue;
					}
				}
				
				retVal += char2Hex(text[i],charSet);
			}
			return retVal;
		}
		
		protected static string hex2Text(string text, int charSet)
		{
			string retVal = "";
			// Expects an even number of hex digits; a trailing lone digit makes text[i + 1] throw.
			for (int i = 0; i < text.Length; i+=2)
			{
				string s = text[i]+""+text[i + 1];
				int ch;
				ch = Convert.ToInt32(s,16);
				if (ch == (int)CGSMCharsetExtGSM.ESCAPE_CHAR)
				{
					// Moves to the pair after the escape; if the escape is the last pair, ch keeps
					// the escape code itself and is passed to hex2ExtChar unchanged.
					i+=2;
					if (i + 1 < text.Length)
						ch = Convert.ToInt32(text.Substring(i, 2),16);
					retVal += hex2ExtChar(ch, charSet);
				}
				else
				{
					retVal += hex2Char(ch, charSet);
				}
			}
			return retVal;
		}
	}
}
