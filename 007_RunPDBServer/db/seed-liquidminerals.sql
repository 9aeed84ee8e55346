/* Plainest seed of a liquid minerals plant (PCType 5) for IXVARIO.GDB; create-db.sh runs it after
   schema.sql. Assumes ProcessController.xml with PCId 1 and FarmId 1, and RunPDBServer built with
   AssemblyVersion 1.0.0.1 (its revision, 1, must equal triconsys.dbrevision). Every load of the
   start accepts an empty table; only the rows below are needed. */

/* Database version; backups off, no backup folders set. */
INSERT INTO triconsys (guidebug, dbbackuppathauto, dbbackuppathmanual, dbbackupatmidnight,
  dbnumberofdaytostorebackup, dbbackupmultifilesmanual, dbbackupmultifilesauto,
  dblastbackupauto, dblastbackupmanual, dbmajorversion, dbminorversion, dbbuildnumber, dbrevision)
  VALUES (0, '', '', 0, 7, 0, 0, 0, 0, 1, 0, 0, 1);

/* This machine (ProcessController.xml PCId 1), a liquid minerals plant (PLANT_TYPE.LIQUID_MINERALS = 5) of farm 1. */
INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'LiquidMinerals', 5, 1);

/* The farm (ProcessController.xml FarmId 1); its farm database is on this machine. */
INSERT INTO farmlist (id, name, addr, zip, city, tlf, fax, seno, chrno, giro, farmdbport, farmdbip)
  VALUES (1, 'Farm', '', '', '', '', '', '', '', '', 0, '127.0.0.1');

/* The default users Connection.checkDefaultUsers expects: admin (userid 0, password already
   changed from "admin") and supervisor (userid 1). Their usersettings rows are left out. */
INSERT INTO userdata (tid, userid, userpassword, username, profession, language, isactive)
  VALUES (0, 0, 'CHANGE_ME', 'admin', 'admin', 'ENG', 1);
INSERT INTO userdata (tid, userid, userpassword, username, profession, language, isactive)
  VALUES (1, 1, 'supervisor', 'supervisor', 'supervisor', 'ENG', 1);

/* Plant definition: the plant itself; no scales. */
INSERT INTO plantdefinition (id, scaleno, componentname, visible, plant_type, comp_type)
  VALUES (1, 0, 'LiquidMinerals', 1, 5, 0);
INSERT INTO plantdefinitionsettings (numberofscales, backgroundcolor) VALUES (0, 0);

/* One row per LIQUID_SYSTEM_SETTINGS member (1..66), all 0. */
SET TERM ^ ;
EXECUTE BLOCK AS
  DECLARE i INTEGER = 1;
BEGIN
  WHILE (i <= 66) DO
  BEGIN
    INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (:i, 0, 0, 0);
    i = i + 1;
  END
END^
SET TERM ; ^

/* Keys of Connection.generateIdNo. */
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('batch', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('batch_supplierbatchno', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('batchconsistof', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('batchconsistoftemp', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('physicio_tid', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('transferid', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('logevent', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('pen_tid', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('logorder', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('backgroundrefillparams', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('logbatch', 1);
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('componentpersection', 1);

/* The single rows the program interpreter, the program clock and the program lines keep their
   state in: their updates change the one row there is (no WHERE), so each table needs one. */
INSERT INTO persistentprogramlinestate DEFAULT VALUES;
INSERT INTO persistentprogramclockstate DEFAULT VALUES;
INSERT INTO persistentinterpreterstate DEFAULT VALUES;

/* The dual pipe settings, read as one row. */
INSERT INTO dualpipesettings DEFAULT VALUES;

/* The stored hard alarm AlarmController.Init reads: reset (HARD_ALARM_STATUS.RESET = 2,
   isactive 1), so none is open. */
INSERT INTO hardalarm (id, alarmstatus, isactive) VALUES (0, 2, 1);

/* The logic IOs AlarmController.Init looks up one by one, all without a channel: the hard alarm
   outs 12201-12299. */
SET TERM ^ ;
EXECUTE BLOCK AS
  DECLARE i INTEGER = 12201;
BEGIN
  WHILE (i < 12300) DO
  BEGIN
    INSERT INTO logicio (logicid, name) VALUES (:i, '');
    i = i + 1;
  END
END^
SET TERM ; ^
