/* The rows the four feeding plants (mill, liquid feeding, dry feeding, liquid minerals) need
   beside seed-common.sql: the start runs AlarmController.Init and the program interpreter. */
INPUT 'seed-common.sql';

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
