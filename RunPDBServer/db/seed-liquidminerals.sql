/* Plainest seed of a liquid minerals plant (PCType 5) for IXVARIO.GDB: seed-feeding.sql and the plant's own rows. */
INPUT 'seed-feeding.sql';

/* This machine (ProcessController.xml PCId 1), a liquid minerals plant (PLANT_TYPE.LIQUID_MINERALS = 5) of farm 1. */
INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'LiquidMinerals', 5, 1);

/* Plant definition: the plant itself; no scales. */
INSERT INTO plantdefinition (id, scaleno, componentname, visible, plant_type, comp_type)
  VALUES (1, 0, 'LiquidMinerals', 1, 5, 0);
INSERT INTO plantdefinitionsettings (numberofscales, backgroundcolor) VALUES (0, 0);
