/*
 * Twelve section silo input kinds numbered implicitly from 0 to 11, starting with
 * SECTIONSILO_FULL_SENSOR at 0 and ending with ClearSiloAlarmAbort at 11.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_SECTIONSILO_INPUT_TYPE {SECTIONSILO_FULL_SENSOR,SECTIONSILO_LEVEL_SENSOR,SECTIONSILO_EMPTY_SENSOR,SECTIONSILO_OPEN_RETURN_OUTLET,SECTIONSILO_RETURN_OUTLET_OPEN,SECTIONSILO_RETURN_OUTLET_CLOSED, ProcessInterrupted, ClearSiloAlarmComplete, ClearSiloAlarmStart, TurnOff, TurnOn, ClearSiloAlarmAbort}
}
