using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Thrown inside a program line's workflow to stop the line: the workflow's entry point catches
	/// it and ends the line.
	/// </summary>
	public class StopProgramLineException : Exception
	{
		public StopProgramLineException(string message)
			: base(message)
		{
		}

		public StopProgramLineException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
