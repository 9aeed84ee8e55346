/*
 * Declares the two callback kinds, SET_TO_GHOST and SET_FARM_NAME.
 */
namespace FarmAgentEngine
{
	public enum CALLBACK_TYPE
    { 
        SET_TO_GHOST,
            SET_FARM_NAME
    }
}
