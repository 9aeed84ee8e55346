/* The rows every plant's seed needs (each seed-<plant>.sql begins with INPUT of this file or of
   seed-feeding.sql; create-db.sh runs the seed after schema.sql, from this folder). Assumes
   ProcessController.xml with PCId 1 and FarmId 1, and RunPDBServer built with AssemblyVersion
   1.0.0.1 (its revision, 1, must equal triconsys.dbrevision). Every load of the start accepts an
   empty table; only the rows of the seeds are needed. */

/* Database version; backups off, no backup folders set. */
INSERT INTO triconsys (guidebug, dbbackuppathauto, dbbackuppathmanual, dbbackupatmidnight,
  dbnumberofdaytostorebackup, dbbackupmultifilesmanual, dbbackupmultifilesauto,
  dblastbackupauto, dblastbackupmanual, dbmajorversion, dbminorversion, dbbuildnumber, dbrevision)
  VALUES (0, '', '', 0, 7, 0, 0, 0, 0, 1, 0, 0, 1);

/* The farm (ProcessController.xml FarmId 1); its farm database is on this machine. */
INSERT INTO farmlist (id, name, addr, zip, city, tlf, fax, seno, chrno, giro, farmdbport, farmdbip)
  VALUES (1, 'Farm', '', '', '', '', '', '', '', '', 0, '127.0.0.1');

/* The default users Connection.checkDefaultUsers expects: admin (userid 0, password already
   changed from "admin") and supervisor (userid 1). Their usersettings rows are left out. */
INSERT INTO userdata (tid, userid, userpassword, username, profession, language, isactive)
  VALUES (0, 0, 'CHANGE_ME', 'admin', 'admin', 'ENG', 1);
INSERT INTO userdata (tid, userid, userpassword, username, profession, language, isactive)
  VALUES (1, 1, 'supervisor', 'supervisor', 'supervisor', 'ENG', 1);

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
/* OPERATION_MODE (56): AUTOMATIC (3), the mode OperationModeHandler starts in when none is
   stored; 0 would be STOP, in which ExecuteIOMsg sends nothing. */
UPDATE systemsettings SET value1 = 3 WHERE id = 56;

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
INSERT INTO idgenerator (generatorkey, generatorid) VALUES ('softalarm', 1);

/* The single rows the program interpreter, the program clock and the program lines keep their
   state in: their updates change the one row there is (no WHERE), so each table needs one. */
INSERT INTO persistentprogramlinestate DEFAULT VALUES;
INSERT INTO persistentprogramclockstate DEFAULT VALUES;
INSERT INTO persistentinterpreterstate DEFAULT VALUES;
