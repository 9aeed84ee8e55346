/*
 * Values run 0 to 3 by position, from DIGITAL_IN to ANALOG_OUT.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum SCALE_COMPONENT_TYPE
	{
		DIGITAL_IN = 0,
		DIGITAL_OUT,
		ANALOG_IN,
		ANALOG_OUT
	}
}
