/* Plainest seed of a dry feeding plant (PCType 4) for IXVARIO.GDB: seed-feeding.sql and the plant's own rows. */
INPUT 'seed-feeding.sql';

/* This machine (ProcessController.xml PCId 1), a dry feeding plant (PLANT_TYPE.DRY_FEEDING = 4) of farm 1. */
INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'DryFeed', 4, 1);

/* Plant definition: the plant itself; no scales. */
INSERT INTO plantdefinition (id, scaleno, componentname, visible, plant_type, comp_type)
  VALUES (1, 0, 'DryFeed', 1, 4, 0);
INSERT INTO plantdefinitionsettings (numberofscales, backgroundcolor) VALUES (0, 0);

/* DF_PulseCounterController's delivery plant run outs (14001, 14501) and pulse counters (24401,
   24901), looked up one by one, all without a channel. */
INSERT INTO logicio (logicid, name) VALUES (14001, '');
INSERT INTO logicio (logicid, name) VALUES (14501, '');
INSERT INTO logicio (logicid, name) VALUES (24401, '');
INSERT INTO logicio (logicid, name) VALUES (24901, '');
