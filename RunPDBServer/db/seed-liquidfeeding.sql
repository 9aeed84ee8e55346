/* Plainest seed of a liquid feeding plant (PCType 3) for IXVARIO.GDB: seed-feeding.sql and the plant's own rows. */
INPUT 'seed-feeding.sql';

/* This machine (ProcessController.xml PCId 1), a liquid feeding plant (PLANT_TYPE.LIQUID_FEEDING = 3) of farm 1. */
INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'LiquidFeeding', 3, 1);

/* Plant definition: the plant itself; no scales. */
INSERT INTO plantdefinition (id, scaleno, componentname, visible, plant_type, comp_type)
  VALUES (1, 0, 'LiquidFeeding', 1, 3, 0);
INSERT INTO plantdefinitionsettings (numberofscales, backgroundcolor) VALUES (0, 0);
