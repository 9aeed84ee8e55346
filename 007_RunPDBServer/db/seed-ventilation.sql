/* Plainest seed of a ventilation plant (PCType 2) for IXVARIO.GDB; create-db.sh runs it after
   schema.sql. Assumes ProcessController.xml with PCId 1 and FarmId 1, and RunPDBServer built with
   AssemblyVersion 1.0.0.1 (its revision, 1, must equal triconsys.dbrevision). */

/* Database version; backups off, no backup folders set. */
INSERT INTO triconsys (guidebug, dbbackuppathauto, dbbackuppathmanual, dbbackupatmidnight,
  dbnumberofdaytostorebackup, dbbackupmultifilesmanual, dbbackupmultifilesauto,
  dblastbackupauto, dblastbackupmanual, dbmajorversion, dbminorversion, dbbuildnumber, dbrevision)
  VALUES (0, '', '', 0, 7, 0, 0, 0, 0, 1, 0, 0, 1);

/* This machine (ProcessController.xml PCId 1), a ventilation plant (PLANT_TYPE.VENTILATION = 2) of farm 1. */
INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'Ventilation', 2, 1);

/* The farm (ProcessController.xml FarmId 1); its farm database is on this machine. */
INSERT INTO farmlist (id, name, addr, zip, city, tlf, fax, seno, chrno, giro, farmdbport, farmdbip)
  VALUES (1, 'Farm', '', '', '', '', '', '', '', '', 0, '127.0.0.1');

/* The default users Connection.checkDefaultUsers expects: admin (userid 0, password already
   changed from "admin") and supervisor (userid 1). Their usersettings rows are left out. */
INSERT INTO userdata (tid, userid, userpassword, username, profession, language, isactive)
  VALUES (0, 0, 'CHANGE_ME', 'admin', 'admin', 'ENG', 1);
INSERT INTO userdata (tid, userid, userpassword, username, profession, language, isactive)
  VALUES (1, 1, 'supervisor', 'supervisor', 'supervisor', 'ENG', 1);

/* Plant definition: the one ventilation unit; no scales. */
INSERT INTO plantdefinition (id, scaleno, componentname, visible, plant_type, comp_type)
  VALUES (1, 0, 'Ventilation', 1, 2, 0);
INSERT INTO plantdefinitionsettings (numberofscales, backgroundcolor) VALUES (0, 0);

/* One row per LIQUID_SYSTEM_SETTINGS member (1..66), all 0 except the ventilation controller
   link: PIG_CENTER_CONTROL_INTERFACE_ON_COM_PORT (64) = COM1, COM_PORT_1_BAUD_RATE (65) = 9600,
   SECTION_EVERY_X_INCH (66) = 15. */
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (1, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (2, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (3, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (4, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (5, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (6, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (7, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (8, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (9, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (10, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (11, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (12, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (13, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (14, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (15, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (16, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (17, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (18, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (19, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (20, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (21, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (22, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (23, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (24, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (25, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (26, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (27, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (28, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (29, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (30, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (31, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (32, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (33, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (34, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (35, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (36, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (37, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (38, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (39, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (40, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (41, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (42, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (43, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (44, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (45, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (46, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (47, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (48, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (49, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (50, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (51, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (52, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (53, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (54, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (55, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (56, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (57, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (58, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (59, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (60, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (61, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (62, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (63, 0, 0, 0);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (64, 1, 0, 1);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (65, 9600, 0, 9600);
INSERT INTO systemsettings (id, value1, longvalue, doublevalue) VALUES (66, 15, 0, 15);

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
