/* Plainest seed of a ventilation plant (PCType 2) for IXVARIO.GDB: seed-common.sql and the plant's own rows. */
INPUT 'seed-common.sql';

/* This machine (ProcessController.xml PCId 1), a ventilation plant (PLANT_TYPE.VENTILATION = 2) of farm 1. */
INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'Ventilation', 2, 1);

/* Plant definition: the one ventilation unit; no scales. */
INSERT INTO plantdefinition (id, scaleno, componentname, visible, plant_type, comp_type)
  VALUES (1, 0, 'Ventilation', 1, 2, 0);
INSERT INTO plantdefinitionsettings (numberofscales, backgroundcolor) VALUES (0, 0);

/* The ventilation controller link: PIG_CENTER_CONTROL_INTERFACE_ON_COM_PORT (64) = COM1,
   COM_PORT_1_BAUD_RATE (65) = 9600, SECTION_EVERY_X_INCH (66) = 15. */
UPDATE systemsettings SET value1 = 1, doublevalue = 1 WHERE id = 64;
UPDATE systemsettings SET value1 = 9600, doublevalue = 9600 WHERE id = 65;
UPDATE systemsettings SET value1 = 15, doublevalue = 15 WHERE id = 66;
