/*
 * Stores a two-byte speed setting that can be read or written by meaning, through min and freeze,
 * or by position, through b0 and b1.
 */
namespace CenterCom
{
	/// <summary>
	/// Structure for variable speed
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
	public struct VARIABLE_SPEED
	{
		[System.Runtime.InteropServices.FieldOffset(0)]
		public byte min;
		[System.Runtime.InteropServices.FieldOffset(1)]
		public byte freeze;
		
		
		/// <summary>
		/// b0 shares offset 0 with min and b1 shares offset 1 with freeze, so writing either member
		/// of a pair changes the other.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffset(0)]
		public byte b0;
		[System.Runtime.InteropServices.FieldOffset(1)]
		public byte b1;		
		
		public byte Min
		{
			get { return min; }
			set { min = value; }
		}
		
		public byte Freeze
		{
			get { return freeze; }
			set { freeze = value; }
		}
	}//VARIABLE_SPEED
}
