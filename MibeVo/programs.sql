/* Program processes 1..99 with steps 1..25 each, all set to 0, as MibeVo lists and imports
   them (Form1 shows programs 1..99, the import form steps 1..25). For a database made by
   RunPDBServer/db/create-db.sh from a seed without them:
   isql-fb -q -user SYSDBA -password CHANGE_ME localhost:<folder>/IXVARIO.GDB -i programs.sql */
SET TERM ^ ;
EXECUTE BLOCK AS
DECLARE p INTEGER = 1;
DECLARE s INTEGER;
BEGIN
  WHILE (p <= 99) DO
  BEGIN
    INSERT INTO programprocess (programprocessnumber, name) VALUES (:p, 'Program ' || :p);
    s = 1;
    WHILE (s <= 25) DO
    BEGIN
      INSERT INTO programline (id, stepnumber, fk_programprocess_number) VALUES (:p * 100 + :s, :s, :p);
      s = s + 1;
    END
    p = p + 1;
  END
END^
SET TERM ; ^
COMMIT;
