/* Plainest seed of a mill plant (PCType 1) for IXVARIO.GDB: seed-feeding.sql and the plant's own rows. */
INPUT 'seed-feeding.sql';

/* This machine (ProcessController.xml PCId 1), a mill plant (PLANT_TYPE.MILL = 1) of farm 1. */
INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'Mill', 1, 1);

/* Plant definition: the plant itself; no scales. */
INSERT INTO plantdefinition (id, scaleno, componentname, visible, plant_type, comp_type)
  VALUES (1, 0, 'Mill', 1, 1, 0);
INSERT INTO plantdefinitionsettings (numberofscales, backgroundcolor) VALUES (0, 0);

/* The mill plant's shutdown outs 14001-14099 and 14101-14199, looked up one by one by
   AlarmController.Init, all without a channel. */
SET TERM ^ ;
EXECUTE BLOCK AS
  DECLARE i INTEGER = 14001;
BEGIN
  WHILE (i < 14200) DO
  BEGIN
    IF (i <> 14100) THEN
      INSERT INTO logicio (logicid, name) VALUES (:i, '');
    i = i + 1;
  END
END^
SET TERM ; ^
