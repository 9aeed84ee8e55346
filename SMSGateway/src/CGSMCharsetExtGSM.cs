namespace SMSGateway
{
	/// <summary>
	/// Codes of the GSM 03.38 extension table used by CGSMAlphabets: ESCAPE_CHAR (0x1B) is sent
	/// first, then the character's code (the same codes as GSMAlphabet.hex2ExtChar).
	/// </summary>
	internal enum CGSMCharsetExtGSM
	{
		FORM_FEED=0x0A,
		CIRCUMFLEX=0x14,
		ESCAPE_CHAR=0x1B,
		LEFT_CURLY_BRACKET=0x28,
		RIGHT_CURLY_BRACKET=0x29,
		BACKSLASH=0x2F,
		LEFT_SQUARE_BRACKET=0x3C,
		TILDE=0x3D,
		RIGHT_SQUARE_BRACKET=0x3E,
		VERTICAL_BAR=0x40,
		EURO=0x65
	}
}
