/*
 * Twenty-six kinds numbered 0 to 25 by position, with NONE at 0, SECTIONSILO at 21 after the DF_
 * block, and MP_MIXSILO at 22. No value is given explicitly, so inserting a member renumbers every
 * member after it.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum VIEW_LOGIC_PHYSIC_IO_TYPE
    {
        NONE,        
        COMP_INTAKE,
        COMP_PREP,
        COMP_EQUIP,
        PIPE,
        LIGHT,
        SILO,
        SCALE,
        LIQUID_MINERALS,
        FEEDINGVALVE,
        SECTION_WATER,
        SECTION_TEMPERATURE,
        OUTLET,
        AUGER,
        MIXSILO,
        DF_DELIVERY_PLANT_ONE,
        DF_DELIVERY_PLANT_TWO,
        DF_MIXSILO,
        DF_SECTION,
        DF_SECTIONSILO,
        DF_DELIVERY_OUTLET,
        SECTIONSILO,
        MP_MIXSILO,
        DF_MIXSILO_SHARED,
        VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE,
        VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO
    }
}
