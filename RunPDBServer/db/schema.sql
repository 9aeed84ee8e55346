/* Schema of IXVARIO.GDB, the PDB server's database (Firebird, SQL dialect 1).
   Every table that the SQL of LanrarexIxvarioPDBServer (FireBirdUtil included) and MibeVo names,
   and those the holders' loads need (systemsettings, the persistent* states, logevent, ...).
   Column types follow the readers' casts: (int) INTEGER, (short) SMALLINT, (decimal) NUMERIC(9,3),
   (double) DOUBLE PRECISION, (string) VARCHAR. Dialect 1 has no BIGINT: columns bound as BigInt
   (longs, tick counts) are DOUBLE PRECISION, which the readers cast to double.
   Tables that no SQL of the code names column by column take their columns from the entity's
   database constructor (activedelivery, iomodule, physicio, logevent, logonoff, logorder,
   logprogramprocess, persistentparalleloutactivated, persistentprogramclockstate,
   persistentinterpreterstate (PersistentProgramInterpreterState), systemsettings).
   Run by create-db.sh; the database itself is created there. */

CREATE TABLE activedelivery (
  receiverid                      INTEGER DEFAULT 0,
  deliveryplantid                 INTEGER DEFAULT 0,
  receivertype                    INTEGER DEFAULT 0,
  dp_disccounter_fhstart          DOUBLE PRECISION DEFAULT 0,
  dp_disccounter_fhstop           DOUBLE PRECISION DEFAULT 0,
  disccountfhtooverflowsensor     INTEGER DEFAULT 0,
  overflowsensorlogicid           INTEGER DEFAULT 0,
  feedhopperid                    INTEGER DEFAULT 0,
  stopcondition                   INTEGER DEFAULT 0,
  primary_disccounter_fhstart     DOUBLE PRECISION DEFAULT 0,
  primary_disccounter_fhstop      DOUBLE PRECISION DEFAULT 0,
  feedhopperrunning               INTEGER DEFAULT 0,
  receiveroutletvalveopen         INTEGER DEFAULT 0,
  mixsiloreturnoutletopen         INTEGER DEFAULT 0,
  secondary_disccounter_fhstart   DOUBLE PRECISION DEFAULT 0,
  secondary_disccounter_fhstop    DOUBLE PRECISION DEFAULT 0,
  setpointinkg                    DOUBLE PRECISION DEFAULT 0,
  deliverytype                    INTEGER DEFAULT 0,
  secondaryfeedhopperid           INTEGER DEFAULT 0,
  discsfhtoreceiveroutletvalve    INTEGER DEFAULT 0,
  amountinpassageatstartinkg      DOUBLE PRECISION DEFAULT 0,
  feedstartpositionindiscs        INTEGER DEFAULT 0,
  logorderid                      INTEGER DEFAULT 0,
  sectionsilofeedhopperrunning    INTEGER DEFAULT 0,
  sectionsiloreturnoutletopen     INTEGER DEFAULT 0
);

CREATE TABLE backgroundrefillparams (
  id                              INTEGER DEFAULT 0,
  timeaday                        DOUBLE PRECISION DEFAULT 0,
  sectionfrom                     INTEGER DEFAULT 0,
  sectionto                       INTEGER DEFAULT 0,
  maxtime                         INTEGER DEFAULT 0,
  backgroundrefilltype            INTEGER DEFAULT 0
);

CREATE TABLE batch (
  batchno                         INTEGER DEFAULT 0,
  deliverydate                    DOUBLE PRECISION DEFAULT 0,
  suppliername                    VARCHAR(50) DEFAULT '',
  supplierbatchno                 VARCHAR(50) DEFAULT '',
  price                           NUMERIC(9,3) DEFAULT 0,
  amount                          NUMERIC(9,3) DEFAULT 0,
  scaleid                         INTEGER DEFAULT 0,
  siloid                          INTEGER DEFAULT 0,
  ana_v_1                         NUMERIC(9,3) DEFAULT 0,
  ana_v_2                         NUMERIC(9,3) DEFAULT 0,
  ana_v_3                         NUMERIC(9,3) DEFAULT 0,
  ana_v_4                         NUMERIC(9,3) DEFAULT 0,
  ana_v_5                         NUMERIC(9,3) DEFAULT 0,
  ana_v_6                         NUMERIC(9,3) DEFAULT 0,
  ana_v_7                         NUMERIC(9,3) DEFAULT 0,
  ana_v_8                         NUMERIC(9,3) DEFAULT 0,
  ana_v_9                         NUMERIC(9,3) DEFAULT 0,
  ana_v_10                        NUMERIC(9,3) DEFAULT 0,
  ana_v_11                        NUMERIC(9,3) DEFAULT 0,
  ana_v_12                        NUMERIC(9,3) DEFAULT 0,
  actualfermpercent               INTEGER DEFAULT 0,
  fk_ifmix_id                     INTEGER DEFAULT 0,
  ifmixid1                        INTEGER DEFAULT 0,
  ifmixid2                        INTEGER DEFAULT 0,
  remotepcid                      INTEGER DEFAULT 0,
  remotecomponentid               INTEGER DEFAULT 0,
  activeonsilo                    INTEGER DEFAULT 0,
  percentmix1                     INTEGER DEFAULT 0,
  percentmix2                     INTEGER DEFAULT 0,
  previousbatchno                 INTEGER DEFAULT 0
);

CREATE TABLE batchconsistof (
  id                              DOUBLE PRECISION DEFAULT 0,
  componentamount                 NUMERIC(9,3) DEFAULT 0,
  fk_component_id                 INTEGER DEFAULT 0,
  fk_batch_id                     INTEGER DEFAULT 0,
  fk_componentbatch_id            INTEGER DEFAULT 0,
  calculatedamount                NUMERIC(9,3) DEFAULT 0,
  remotepcid                      INTEGER DEFAULT 0,
  showongui                       INTEGER DEFAULT 0
);

CREATE TABLE canbus (
  tid                             INTEGER DEFAULT 0,
  port                            INTEGER DEFAULT 0,
  pccanid                         INTEGER DEFAULT 0
);

CREATE TABLE commandprocess (
  commandprocessid                INTEGER DEFAULT 0,
  commandprocesstype              INTEGER DEFAULT 0,
  commandstate                    INTEGER DEFAULT 0,
  createdbyprogramprocessid       INTEGER DEFAULT 0,
  createdbyprogramprocessstepno   INTEGER DEFAULT 0,
  restartcommandprocessid         INTEGER DEFAULT 0,
  restartcommandstepno            INTEGER DEFAULT 0,
  actiontype                      INTEGER DEFAULT 0,
  scaleid                         INTEGER DEFAULT 0,
  mixsiloid                       INTEGER DEFAULT 0,
  starttime                       DOUBLE PRECISION DEFAULT 0,
  transferamount                  INTEGER DEFAULT 0,
  mixid                           INTEGER DEFAULT 0,
  mixid1                          INTEGER DEFAULT 0,
  mixid2                          INTEGER DEFAULT 0
);

CREATE TABLE commandstep (
  commandprocessid                INTEGER DEFAULT 0,
  commandstepno                   INTEGER DEFAULT 0,
  commandtype                     INTEGER DEFAULT 0,
  commandstate                    INTEGER DEFAULT 0,
  restartcondition                INTEGER DEFAULT 0,
  int1                            INTEGER DEFAULT 0,
  int2                            INTEGER DEFAULT 0,
  int3                            INTEGER DEFAULT 0,
  int4                            INTEGER DEFAULT 0,
  int5                            INTEGER DEFAULT 0,
  executeatcondition              INTEGER DEFAULT 0,
  long1                           DOUBLE PRECISION DEFAULT 0,
  long2                           DOUBLE PRECISION DEFAULT 0,
  long3                           DOUBLE PRECISION DEFAULT 0,
  int6                            INTEGER DEFAULT 0,
  int7                            INTEGER DEFAULT 0,
  long4                           DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE component (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  preparationtime                 INTEGER DEFAULT 0,
  pausetime                       INTEGER DEFAULT 0,
  triviaboundary                  NUMERIC(9,3) DEFAULT 0,
  color                           INTEGER DEFAULT 0,
  minratekg                       INTEGER DEFAULT 0,
  minratesec                      INTEGER DEFAULT 0,
  intakerate                      NUMERIC(9,3) DEFAULT 0,
  componenttype                   INTEGER DEFAULT 0,
  extractspeed                    INTEGER DEFAULT 0,
  replacementcomponent            INTEGER DEFAULT 0,
  replacementfactor               NUMERIC(9,3) DEFAULT 0,
  fk_scale_id                     INTEGER DEFAULT 0,
  fk_silo_id                      INTEGER DEFAULT 0,
  datotid                         DOUBLE PRECISION DEFAULT 0,
  componentgroup                  INTEGER DEFAULT 0,
  dailyuseofcomponent             DOUBLE PRECISION DEFAULT 0,
  expecteddailyuseofcomponent     DOUBLE PRECISION DEFAULT 0,
  logiciointakecomponentout       INTEGER DEFAULT 0,
  logiciointakespeedout           INTEGER DEFAULT 0,
  logicioprepcomponentout         INTEGER DEFAULT 0
);

CREATE TABLE componentpersection (
  id                              INTEGER DEFAULT 0,
  amount                          DOUBLE PRECISION DEFAULT 0,
  fk_component_id                 INTEGER DEFAULT 0,
  fk_section_id                   INTEGER DEFAULT 0,
  datotid                         DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE curve (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  regtype                         INTEGER DEFAULT 0,
  quantityamount                  INTEGER DEFAULT 0,
  use                             INTEGER DEFAULT 0,
  feedingtype                     INTEGER DEFAULT 0,
  startweight_gui                 NUMERIC(9,3) DEFAULT 0,
  endweight_gui                   NUMERIC(9,3) DEFAULT 0,
  dailyweight_gui                 NUMERIC(9,3) DEFAULT 0,
  daysbetweenpoints_gui           INTEGER DEFAULT 0,
  basiccurve_gui                  INTEGER DEFAULT 0,
  datotid                         DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE curvepoint (
  id                              INTEGER DEFAULT 0,
  pointno                         INTEGER DEFAULT 0,
  mix1                            INTEGER DEFAULT 0,
  mix2                            INTEGER DEFAULT 0,
  mix3                            INTEGER DEFAULT 0,
  mix4                            INTEGER DEFAULT 0,
  dayno                           INTEGER DEFAULT 0,
  weight                          NUMERIC(9,3) DEFAULT 0,
  kgperday                        NUMERIC(9,3) DEFAULT 0,
  percentmix1                     INTEGER DEFAULT 0,
  fk_curve_id                     INTEGER DEFAULT 0,
  kgperdaypiglet                  NUMERIC(9,3) DEFAULT 0,
  multiphasemixid                 INTEGER DEFAULT 0,
  datotid                         DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE deliveryequipment (
  logicid                         INTEGER DEFAULT 0,
  logicvalue                      INTEGER DEFAULT 0,
  receiverid                      INTEGER DEFAULT 0
);

CREATE TABLE deliveryplant (
  id                              INTEGER DEFAULT 0,
  speedindiscprmin                INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  minimumspeedindisc              INTEGER DEFAULT 0,
  minimumspeedinsec               INTEGER DEFAULT 0
);

CREATE TABLE deliveryplantoutlet (
  id                              INTEGER DEFAULT 0,
  deliveryplantid                 INTEGER DEFAULT 0,
  deliveryplantlevelid            INTEGER DEFAULT 0,
  distanceindiscstooutlet         INTEGER DEFAULT 0,
  outlettype                      INTEGER DEFAULT 0
);

CREATE TABLE dualpipesettings (
  pumpstartuptime                 INTEGER DEFAULT 0,
  pumpspeedincreasementinpercent  INTEGER DEFAULT 0,
  recirculationtimeatmaxpumpspeed INTEGER DEFAULT 0,
  adjustpumptospeedtime           INTEGER DEFAULT 0
);

CREATE TABLE equipmentlist (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  timeinsec                       INTEGER DEFAULT 0,
  afterflowinkg                   NUMERIC(9,3) DEFAULT 0,
  millspeeddigital                INTEGER DEFAULT 0,
  millspeedanalog                 INTEGER DEFAULT 0,
  millf                           INTEGER DEFAULT 0,
  milli                           INTEGER DEFAULT 0,
  millp                           INTEGER DEFAULT 0,
  fk_component_id                 INTEGER DEFAULT 0,
  fk_scale_id                     INTEGER DEFAULT 0,
  maxafterflowinkg                DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE farmlist (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  addr                            VARCHAR(50) DEFAULT '',
  zip                             VARCHAR(50) DEFAULT '',
  city                            VARCHAR(50) DEFAULT '',
  tlf                             VARCHAR(50) DEFAULT '',
  fax                             VARCHAR(50) DEFAULT '',
  seno                            VARCHAR(50) DEFAULT '',
  chrno                           VARCHAR(50) DEFAULT '',
  giro                            VARCHAR(50) DEFAULT '',
  farmdbport                      INTEGER DEFAULT 0,
  farmdbip                        VARCHAR(50) DEFAULT ''
);

CREATE TABLE feedhopper (
  id                              INTEGER DEFAULT 0,
  deliveryplantid                 INTEGER DEFAULT 0,
  disccounttozeropoint            INTEGER DEFAULT 0,
  isrunning                       INTEGER DEFAULT 0,
  laststopped                     DOUBLE PRECISION DEFAULT 0,
  amountinkgprround               DOUBLE PRECISION DEFAULT 0,
  startpulsevalue                 DOUBLE PRECISION DEFAULT 0,
  stoppulsevalue                  DOUBLE PRECISION DEFAULT 0,
  totalpulsecount                 DOUBLE PRECISION DEFAULT 0,
  taringlowanalogpercent          INTEGER DEFAULT 0,
  taringlowanalogamount           DOUBLE PRECISION DEFAULT 0,
  taringhighanalogpercent         INTEGER DEFAULT 0,
  taringhighanalogamount          DOUBLE PRECISION DEFAULT 0,
  amountinkgprmin                 DOUBLE PRECISION DEFAULT 0,
  analogfhspeedinpercent          INTEGER DEFAULT 0,
  taringlowanalogamountprmin      DOUBLE PRECISION DEFAULT 0,
  taringhighanalogamountprmin     DOUBLE PRECISION DEFAULT 0,
  runningas                       INTEGER DEFAULT 0
);

CREATE TABLE feedingvalve (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  afterflowinkg                   DOUBLE PRECISION DEFAULT 0,
  maxafterflow                    DOUBLE PRECISION DEFAULT 0,
  secondaryafterflowinkg          DOUBLE PRECISION DEFAULT 0,
  analogpumpspeedmix1             INTEGER DEFAULT 0,
  analogpumpspeedmix2             INTEGER DEFAULT 0,
  fk_feedingvalvegroup_id         INTEGER DEFAULT 0,
  logicioonesout                  INTEGER DEFAULT 0,
  logiciotensout                  INTEGER DEFAULT 0,
  logiciohundredsout              INTEGER DEFAULT 0,
  logiciosensorout                INTEGER DEFAULT 0,
  logicioonesformix1out           INTEGER DEFAULT 0,
  logicioonesformix2out           INTEGER DEFAULT 0,
  df_discposition                 INTEGER DEFAULT 0
);

CREATE TABLE feedingvalvegroups (
  id                              INTEGER DEFAULT 0,
  valvegroupname                  VARCHAR(50) DEFAULT '',
  lastvalve                       INTEGER DEFAULT 0
);

CREATE TABLE hardalarm (
  id                              INTEGER DEFAULT 0,
  alarmtype                       INTEGER DEFAULT 0,
  alarmdescription                INTEGER DEFAULT 0,
  scaleid                         INTEGER DEFAULT 0,
  alarmstatus                     INTEGER DEFAULT 0,
  programtime                     DOUBLE PRECISION DEFAULT 0,
  actualtime                      DOUBLE PRECISION DEFAULT 0,
  isactive                        INTEGER DEFAULT 0,
  int1                            INTEGER DEFAULT 0,
  int2                            INTEGER DEFAULT 0,
  int3                            INTEGER DEFAULT 0,
  double1                         NUMERIC(9,3) DEFAULT 0,
  double2                         NUMERIC(9,3) DEFAULT 0,
  double3                         NUMERIC(9,3) DEFAULT 0,
  hardalarmno                     DOUBLE PRECISION DEFAULT 0,
  string1                         VARCHAR(255) DEFAULT '',
  string2                         VARCHAR(255) DEFAULT '',
  string3                         VARCHAR(255) DEFAULT ''
);

CREATE TABLE haveequipment (
  id                              INTEGER DEFAULT 0,
  flagf                           INTEGER DEFAULT 0,
  flagi                           INTEGER DEFAULT 0,
  flagp                           INTEGER DEFAULT 0,
  fk_logicio_id                   INTEGER DEFAULT 0,
  fk_equipmentlist_id             INTEGER DEFAULT 0
);

CREATE TABLE idgenerator (
  generatorkey                    VARCHAR(50) DEFAULT '',
  generatorid                     INTEGER DEFAULT 0
);

CREATE TABLE iomodule (
  id                              INTEGER DEFAULT 0,
  modultype                       INTEGER DEFAULT 0,
  canbusmodultype                 INTEGER DEFAULT 0,
  status                          INTEGER DEFAULT 0,
  fk_canbus_port                  INTEGER DEFAULT 0
);

CREATE TABLE isheavythreaded (
  id                              INTEGER DEFAULT 0,
  physicio_tid                    INTEGER DEFAULT 0,
  heavythreadphysicio_tid         INTEGER DEFAULT 0,
  alloctype                       INTEGER DEFAULT 0
);

CREATE TABLE logbatch (
  tid                             INTEGER DEFAULT 0,
  retaf                           SMALLINT DEFAULT 0,
  datotid                         DOUBLE PRECISION DEFAULT 0,
  transactionno                   INTEGER DEFAULT 0,
  transactiontype                 SMALLINT DEFAULT 0,
  status                          SMALLINT DEFAULT 0,
  actualamount                    NUMERIC(9,3) DEFAULT 0,
  description                     VARCHAR(255) DEFAULT '',
  fk_logorder_tid                 INTEGER DEFAULT 0,
  fk_ifpen_id                     INTEGER DEFAULT 0,
  fk_ifpen_tid                    INTEGER DEFAULT 0,
  fk_scale_id                     INTEGER DEFAULT 0,
  fk_ifsilo_id                    INTEGER DEFAULT 0,
  fk_batch_id                     INTEGER DEFAULT 0,
  fk_tobatch_id                   INTEGER DEFAULT 0,
  calcfeedamount                  NUMERIC(9,3) DEFAULT 0,
  batchpcid                       INTEGER DEFAULT 0
);

CREATE TABLE logevent (
  id                              INTEGER DEFAULT 0,
  datotid                         DOUBLE PRECISION DEFAULT 0,
  logentrytype                    INTEGER DEFAULT 0,
  retaf                           INTEGER DEFAULT 0,
  username                        VARCHAR(50) DEFAULT '',
  loggroup                        INTEGER DEFAULT 0,
  scaleno                         INTEGER DEFAULT 0,
  programprocessno                INTEGER DEFAULT 0,
  stepno                          INTEGER DEFAULT 0,
  scaleactualweight               DOUBLE PRECISION DEFAULT 0,
  int1                            INTEGER DEFAULT 0,
  int2                            INTEGER DEFAULT 0,
  int3                            INTEGER DEFAULT 0,
  int4                            INTEGER DEFAULT 0,
  int5                            INTEGER DEFAULT 0,
  double1                         DOUBLE PRECISION DEFAULT 0,
  double2                         DOUBLE PRECISION DEFAULT 0,
  double3                         DOUBLE PRECISION DEFAULT 0,
  double4                         DOUBLE PRECISION DEFAULT 0,
  double5                         DOUBLE PRECISION DEFAULT 0,
  enum1                           INTEGER DEFAULT 0,
  enum2                           INTEGER DEFAULT 0,
  enum3                           INTEGER DEFAULT 0,
  enum4                           INTEGER DEFAULT 0,
  enum5                           INTEGER DEFAULT 0,
  long1                           DOUBLE PRECISION DEFAULT 0,
  long2                           DOUBLE PRECISION DEFAULT 0,
  long3                           DOUBLE PRECISION DEFAULT 0,
  long4                           DOUBLE PRECISION DEFAULT 0,
  long5                           DOUBLE PRECISION DEFAULT 0,
  smsnumber                       VARCHAR(30) DEFAULT '',
  string1                         VARCHAR(255) DEFAULT '',
  string2                         VARCHAR(255) DEFAULT ''
);

CREATE TABLE logicio (
  logicid                         INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  logicstate                      INTEGER DEFAULT 0,
  fk_physicio_tid                 INTEGER DEFAULT 0
);

CREATE TABLE logonoff (
  tid                             INTEGER DEFAULT 0,
  userid                          INTEGER DEFAULT 0,
  logtime                         DOUBLE PRECISION DEFAULT 0,
  status                          INTEGER DEFAULT 0
);

CREATE TABLE logorder (
  id                              INTEGER DEFAULT 0,
  retaf                           INTEGER DEFAULT 0,
  datotid                         DOUBLE PRECISION DEFAULT 0,
  pcidclient                      INTEGER DEFAULT 0,
  pcid                            INTEGER DEFAULT 0,
  scaleidclient                   INTEGER DEFAULT 0,
  scaleid                         INTEGER DEFAULT 0,
  ifcomponentid                   INTEGER DEFAULT 0,
  ifmixesid                       INTEGER DEFAULT 0,
  orderedamount                   DOUBLE PRECISION DEFAULT 0,
  ana_v_1                         DOUBLE PRECISION DEFAULT 0,
  ana_v_2                         DOUBLE PRECISION DEFAULT 0,
  ana_v_3                         DOUBLE PRECISION DEFAULT 0,
  ana_v_4                         DOUBLE PRECISION DEFAULT 0,
  ana_v_5                         DOUBLE PRECISION DEFAULT 0,
  ana_v_6                         DOUBLE PRECISION DEFAULT 0,
  ana_v_7                         DOUBLE PRECISION DEFAULT 0,
  ana_v_8                         DOUBLE PRECISION DEFAULT 0,
  ana_v_9                         DOUBLE PRECISION DEFAULT 0,
  ana_v_10                        DOUBLE PRECISION DEFAULT 0,
  ana_v_11                        DOUBLE PRECISION DEFAULT 0,
  ana_v_12                        DOUBLE PRECISION DEFAULT 0,
  status                          INTEGER DEFAULT 0,
  siloid                          INTEGER DEFAULT 0,
  priority                        INTEGER DEFAULT 0,
  mixid                           VARCHAR(50) DEFAULT '',
  mixname                         VARCHAR(50) DEFAULT '',
  deliveryplantid                 INTEGER DEFAULT 0,
  mixtureid                       INTEGER DEFAULT 0,
  mixsiloid1                      INTEGER DEFAULT 0,
  mixsiloid2                      INTEGER DEFAULT 0,
  percentofmixsilo1               DOUBLE PRECISION DEFAULT 0,
  percentofmixsilo2               DOUBLE PRECISION DEFAULT 0,
  ordertype                       INTEGER DEFAULT 0,
  receiverid                      INTEGER DEFAULT 0,
  amount                          DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE logprogramprocess (
  id                              INTEGER DEFAULT 0,
  pcid                            INTEGER DEFAULT 0,
  programprocessno                INTEGER DEFAULT 0,
  starttime                       DOUBLE PRECISION DEFAULT 0,
  stoptime                        DOUBLE PRECISION DEFAULT 0,
  startstep                       INTEGER DEFAULT 0,
  stopstep                        INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT ''
);

CREATE TABLE mixes (
  mixid                           INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  fermpercent                     INTEGER DEFAULT 0,
  fk_pc_id                        INTEGER DEFAULT 0,
  datotid                         DOUBLE PRECISION DEFAULT 0,
  proteinsickdays                 INTEGER DEFAULT 0,
  proteinregulation               INTEGER DEFAULT 0,
  dailyuseofmix                   DOUBLE PRECISION DEFAULT 0,
  usesincelastmidnightcalculation DOUBLE PRECISION DEFAULT 0,
  density                         DOUBLE PRECISION DEFAULT 0,
  lastmixesbatchno                INTEGER DEFAULT 0
);

CREATE TABLE mixesconsistof (
  id                              INTEGER DEFAULT 0,
  componentamount                 NUMERIC(9,3) DEFAULT 0,
  alternativecomponentid          INTEGER DEFAULT 0,
  digitalagitatorspeed            INTEGER DEFAULT 0,
  analogagitatorspeed             INTEGER DEFAULT 0,
  lastintakecalculatedkg          NUMERIC(9,3) DEFAULT 0,
  lastintakeactualkg              NUMERIC(9,3) DEFAULT 0,
  fk_mixes_id                     INTEGER DEFAULT 0,
  fk_component_id                 INTEGER DEFAULT 0,
  datotid                         DOUBLE PRECISION DEFAULT 0,
  updatemixtureatcomponentempty   INTEGER DEFAULT 0
);

CREATE TABLE mixsilo (
  mixsiloid                       INTEGER DEFAULT 0,
  outletid                        INTEGER DEFAULT 0,
  percentofdailyquantity          NUMERIC(9,3) DEFAULT 0,
  mixtureid                       INTEGER DEFAULT 0,
  multiphasemixtureid             VARCHAR(50) DEFAULT '',
  numberoforderswaiting           INTEGER DEFAULT 0,
  mixsilotopsensorpriority        INTEGER DEFAULT 0,
  mixsilomiddlesensorpriority     INTEGER DEFAULT 0,
  mixsilobottomsensorpriority     INTEGER DEFAULT 0,
  mixsilotopsensorcontentkg       NUMERIC(9,3) DEFAULT 0,
  mixsilomiddlesensorcontentkg    NUMERIC(9,3) DEFAULT 0,
  mixsilobottomsensorcontentkg    NUMERIC(9,3) DEFAULT 0,
  orderamountkgtopsensor          NUMERIC(9,3) DEFAULT 0,
  orderamountkgmiddlesensor       NUMERIC(9,3) DEFAULT 0,
  orderamountkgbottomsensor       NUMERIC(9,3) DEFAULT 0,
  sectionid                       INTEGER DEFAULT 0,
  penpcid                         INTEGER DEFAULT 0
);

CREATE TABLE outlet (
  id                              INTEGER DEFAULT 0,
  outletname                      VARCHAR(50) DEFAULT '',
  emptyingtime                    INTEGER DEFAULT 0,
  outlettype                      INTEGER DEFAULT 0
);

CREATE TABLE pen (
  tid                             INTEGER DEFAULT 0,
  recstatus                       INTEGER DEFAULT 0,
  prevtid                         INTEGER DEFAULT 0,
  nexttid                         INTEGER DEFAULT 0,
  opraf                           INTEGER DEFAULT 0,
  oprdatotid                      DOUBLE PRECISION DEFAULT 0,
  retaf                           INTEGER DEFAULT 0,
  retdatotid                      DOUBLE PRECISION DEFAULT 0,
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  days                            INTEGER DEFAULT 0,
  weight                          NUMERIC(9,3) DEFAULT 0,
  noofsows                        INTEGER DEFAULT 0,
  noofpigs                        INTEGER DEFAULT 0,
  mixture                         INTEGER DEFAULT 0,
  deviation                       CHAR(1) DEFAULT '',
  deviationdays                   INTEGER DEFAULT 0,
  deviationpercent                INTEGER DEFAULT 0,
  distributionquantitykg          NUMERIC(9,3) DEFAULT 0,
  percentofmaxdailyquantity       NUMERIC(9,3) DEFAULT 0,
  pendays                         INTEGER DEFAULT 0,
  summation                       NUMERIC(9,3) DEFAULT 0,
  fixedquantity                   NUMERIC(9,3) DEFAULT 0,
  valvestatus                     INTEGER DEFAULT 0,
  fk_feedingvalve_id              INTEGER DEFAULT 0,
  fk_section_id                   INTEGER DEFAULT 0,
  fk_section_tid                  INTEGER DEFAULT 0,
  fk_group_id                     INTEGER DEFAULT 0,
  fk_curve_id                     INTEGER DEFAULT 0,
  multiphasemixture               VARCHAR(50) DEFAULT '',
  prevgroupid                     INTEGER DEFAULT 0
);

CREATE TABLE penlog (
  tid                             INTEGER DEFAULT 0,
  penid                           INTEGER DEFAULT 0,
  sowid                           VARCHAR(50) DEFAULT '',
  noofdead                        INTEGER DEFAULT 0,
  avgweightofdead                 NUMERIC(9,3) DEFAULT 0,
  noofmoved                       INTEGER DEFAULT 0,
  avgweightofmoved                NUMERIC(9,3) DEFAULT 0,
  movedtoid                       INTEGER DEFAULT 0,
  movedtonodeid                   INTEGER DEFAULT 0,
  movedfromnodeid                 INTEGER DEFAULT 0,
  timestamp_                      VARCHAR(30) DEFAULT '',
  timestamp_datetime              DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE persistentparalleloutactivated (
  programprocessnumber            INTEGER DEFAULT 0,
  stepnumber                      INTEGER DEFAULT 0,
  activationmode                  INTEGER DEFAULT 0,
  timeleft                        INTEGER DEFAULT 0,
  tuplestate                      INTEGER DEFAULT 0,
  logicalout1                     INTEGER DEFAULT 0,
  logicalout2                     INTEGER DEFAULT 0,
  logicalout3                     INTEGER DEFAULT 0,
  logicalout4                     INTEGER DEFAULT 0,
  logicalout5                     INTEGER DEFAULT 0,
  logicalout6                     INTEGER DEFAULT 0,
  logicalout7                     INTEGER DEFAULT 0,
  logicalout8                     INTEGER DEFAULT 0,
  logicalout9                     INTEGER DEFAULT 0,
  logicalout10                    INTEGER DEFAULT 0
);

CREATE TABLE persistentprogramclockstate (
  programclocktime                DOUBLE PRECISION DEFAULT 0,
  lastcheckedminut                DOUBLE PRECISION DEFAULT 0,
  runningprogram                  INTEGER DEFAULT 0
);

CREATE TABLE persistentinterpreterstate (
  returnprogramprocessnumber      INTEGER DEFAULT 0,
  returnprogramprocessstepnumber  INTEGER DEFAULT 0,
  state                           INTEGER DEFAULT 0,
  activeprogramprocessnumber      INTEGER DEFAULT 0,
  activeprogramlinenumber         INTEGER DEFAULT 0,
  programprocessexecutingstopped  INTEGER DEFAULT 0,
  returnset                       INTEGER DEFAULT 0,
  parallelactivatedouts           INTEGER DEFAULT 0
);

CREATE TABLE persistentprogramlinestate (
  tuplestatus                     INTEGER DEFAULT 0,
  programlinetype                 INTEGER DEFAULT 0,
  state                           INTEGER DEFAULT 0,
  programprocessnumber            INTEGER DEFAULT 0,
  stepnumber                      INTEGER DEFAULT 0,
  scaleid                         INTEGER DEFAULT 0,
  int1                            INTEGER DEFAULT 0,
  int2                            INTEGER DEFAULT 0,
  int3                            INTEGER DEFAULT 0,
  int4                            INTEGER DEFAULT 0,
  int5                            INTEGER DEFAULT 0,
  int6                            INTEGER DEFAULT 0,
  int7                            INTEGER DEFAULT 0,
  int8                            INTEGER DEFAULT 0,
  int9                            INTEGER DEFAULT 0,
  int10                           INTEGER DEFAULT 0,
  int11                           INTEGER DEFAULT 0,
  int12                           INTEGER DEFAULT 0,
  int13                           INTEGER DEFAULT 0,
  int14                           INTEGER DEFAULT 0,
  int15                           INTEGER DEFAULT 0,
  double1                         DOUBLE PRECISION DEFAULT 0,
  double2                         DOUBLE PRECISION DEFAULT 0,
  double3                         DOUBLE PRECISION DEFAULT 0,
  double4                         DOUBLE PRECISION DEFAULT 0,
  double5                         DOUBLE PRECISION DEFAULT 0,
  double6                         DOUBLE PRECISION DEFAULT 0,
  double7                         DOUBLE PRECISION DEFAULT 0,
  double8                         DOUBLE PRECISION DEFAULT 0,
  double9                         DOUBLE PRECISION DEFAULT 0,
  double10                        DOUBLE PRECISION DEFAULT 0,
  double11                        DOUBLE PRECISION DEFAULT 0,
  double12                        DOUBLE PRECISION DEFAULT 0,
  double13                        DOUBLE PRECISION DEFAULT 0,
  double14                        DOUBLE PRECISION DEFAULT 0,
  double15                        DOUBLE PRECISION DEFAULT 0,
  string1                         VARCHAR(255) DEFAULT '',
  string2                         VARCHAR(255) DEFAULT '',
  string3                         VARCHAR(255) DEFAULT '',
  string4                         VARCHAR(255) DEFAULT '',
  string5                         VARCHAR(255) DEFAULT '',
  bool1                           INTEGER DEFAULT 0,
  bool2                           INTEGER DEFAULT 0,
  bool3                           INTEGER DEFAULT 0,
  bool4                           INTEGER DEFAULT 0,
  bool5                           INTEGER DEFAULT 0,
  bool6                           INTEGER DEFAULT 0,
  bool7                           INTEGER DEFAULT 0,
  bool8                           INTEGER DEFAULT 0,
  bool9                           INTEGER DEFAULT 0,
  bool10                          INTEGER DEFAULT 0,
  long1                           DOUBLE PRECISION DEFAULT 0,
  long2                           DOUBLE PRECISION DEFAULT 0,
  long3                           DOUBLE PRECISION DEFAULT 0,
  long4                           DOUBLE PRECISION DEFAULT 0,
  long5                           DOUBLE PRECISION DEFAULT 0,
  transferid                      DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE physicio (
  tid                             INTEGER DEFAULT 0,
  physicid                        INTEGER DEFAULT 0,
  exittype                        INTEGER DEFAULT 0,
  fk_iomodule_id                  INTEGER DEFAULT 0,
  isinverted                      INTEGER DEFAULT 0,
  analoginmode                    INTEGER DEFAULT 0,
  digitalinmode                   INTEGER DEFAULT 0
);

CREATE TABLE pipe (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  lastpenid                       INTEGER DEFAULT 0,
  signforcorrection               CHAR(1) DEFAULT '',
  correctiononfirstfeedvalvekg    NUMERIC(9,3) DEFAULT 0,
  feeddistributionrate            NUMERIC(9,3) DEFAULT 0,
  openingpercentage               INTEGER DEFAULT 0,
  waterperpen                     NUMERIC(9,3) DEFAULT 0,
  lighttime                       INTEGER DEFAULT 0,
  alarmlimit                      INTEGER DEFAULT 0,
  flowvolume                      NUMERIC(9,3) DEFAULT 0,
  fk_batchflow_id                 INTEGER DEFAULT 0,
  recirculationvolume             NUMERIC(9,3) DEFAULT 0,
  fk_batchrecirkulation_id        INTEGER DEFAULT 0,
  pipevolume                      NUMERIC(9,3) DEFAULT 0,
  fk_batchpipe_id                 INTEGER DEFAULT 0,
  prevpipeid                      INTEGER DEFAULT 0,
  nextpipeid                      INTEGER DEFAULT 0,
  isprimarysecondarypipe          INTEGER DEFAULT 0,
  secondarypipeid                 INTEGER DEFAULT 0,
  digitalfeedpumpspeed            INTEGER DEFAULT 0,
  analogfeedpumpspeed             INTEGER DEFAULT 0,
  pressuretesttimeinsec           INTEGER DEFAULT 0,
  maxlossbypressuretest           NUMERIC(9,3) DEFAULT 0,
  recirdigitalfeedpumpspeed       INTEGER DEFAULT 0,
  linkedpipe                      INTEGER DEFAULT 0,
  changefeedspeedatkgmissing      INTEGER DEFAULT 0,
  presafetymargin                 INTEGER DEFAULT 0,
  postsafetymargin                INTEGER DEFAULT 0,
  df_deliveryplantid              INTEGER DEFAULT 0,
  df_deliveryplantlevelid         INTEGER DEFAULT 0,
  df_powerlinelengthindiscs       INTEGER DEFAULT 0,
  df_returnentranceposition       INTEGER DEFAULT 0,
  df_firstvalveonlevel            INTEGER DEFAULT 0,
  df_lastvalveonlevel             INTEGER DEFAULT 0
);

CREATE TABLE pipecomponents (
  id                              INTEGER DEFAULT 0,
  description                     INTEGER DEFAULT 0,
  iotype                          INTEGER DEFAULT 0,
  logicio_id                      INTEGER DEFAULT 0,
  pipe_id                         INTEGER DEFAULT 0
);

CREATE TABLE plantdefinition (
  id                              INTEGER DEFAULT 0,
  scaleno                         INTEGER DEFAULT 0,
  componentname                   VARCHAR(50) DEFAULT '',
  visible                         INTEGER DEFAULT 0,
  plant_type                      INTEGER DEFAULT 0,
  comp_type                       INTEGER DEFAULT 0
);

CREATE TABLE plantdefinitionsettings (
  numberofscales                  INTEGER DEFAULT 0,
  backgroundcolor                 INTEGER DEFAULT 0
);

CREATE TABLE processcontroller (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  planttype                       INTEGER DEFAULT 0,
  fk_farm_id                      INTEGER DEFAULT 0
);

CREATE TABLE programline (
  isactive                        SMALLINT DEFAULT 0,
  id                              INTEGER DEFAULT 0,
  programlinetype                 SMALLINT DEFAULT 0,
  stepnumber                      SMALLINT DEFAULT 0,
  scaleid                         SMALLINT DEFAULT 0,
  digitalagitatorspeed            SMALLINT DEFAULT 0,
  analogagitatorspeed             SMALLINT DEFAULT 0,
  fk_programprocess_number        SMALLINT DEFAULT 0,
  smallint1                       INTEGER DEFAULT 0,
  smallint2                       INTEGER DEFAULT 0,
  smallint3                       INTEGER DEFAULT 0,
  smallint4                       INTEGER DEFAULT 0,
  smallint5                       INTEGER DEFAULT 0,
  smallint6                       INTEGER DEFAULT 0,
  smallint7                       INTEGER DEFAULT 0,
  smallint8                       INTEGER DEFAULT 0,
  decimal1                        NUMERIC(9,3) DEFAULT 0,
  smallint9                       INTEGER DEFAULT 0,
  smallint10                      INTEGER DEFAULT 0,
  smallint11                      INTEGER DEFAULT 0,
  smallint12                      INTEGER DEFAULT 0,
  smallint13                      INTEGER DEFAULT 0,
  smallint14                      INTEGER DEFAULT 0,
  smallint15                      INTEGER DEFAULT 0,
  smallint16                      INTEGER DEFAULT 0,
  smallint17                      INTEGER DEFAULT 0,
  smallint18                      INTEGER DEFAULT 0,
  decimal2                        NUMERIC(9,3) DEFAULT 0,
  doubleprecision                 DOUBLE PRECISION DEFAULT 0,
  smallint19                      INTEGER DEFAULT 0,
  smallint20                      INTEGER DEFAULT 0,
  smallint21                      INTEGER DEFAULT 0,
  smallint22                      INTEGER DEFAULT 0,
  smallint23                      INTEGER DEFAULT 0,
  smallint24                      INTEGER DEFAULT 0
);

CREATE TABLE programprocess (
  programprocessnumber            INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  starttime                       DOUBLE PRECISION DEFAULT 0,
  duration                        INTEGER DEFAULT 0,
  actualstarttime                 DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE pulsecounter (
  deliveryplantid                 INTEGER DEFAULT 0,
  pulsecount                      DOUBLE PRECISION DEFAULT 0,
  feedhopperid                    INTEGER DEFAULT 0
);

CREATE TABLE reference (
  referenceno                     INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  status                          INTEGER DEFAULT 0
);

CREATE TABLE remotescale (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  scaleid                         INTEGER DEFAULT 0,
  pcid                            INTEGER DEFAULT 0,
  hoseairtime                     INTEGER DEFAULT 0,
  hosewatertime                   INTEGER DEFAULT 0,
  drainvalveioid                  INTEGER DEFAULT 0,
  pipeid                          INTEGER DEFAULT 0,
  localscaleid                    INTEGER DEFAULT 0,
  afterflowinkg                   NUMERIC(9,3) DEFAULT 0
);

CREATE TABLE scale (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  maxintank                       INTEGER DEFAULT 0,
  minintank                       INTEGER DEFAULT 0,
  alarmmin                        INTEGER DEFAULT 0,
  stopagitator                    INTEGER DEFAULT 0,
  stopagitatorduringhardalarm     INTEGER DEFAULT 0,
  minweighingkg                   INTEGER DEFAULT 0,
  minweighingsec                  INTEGER DEFAULT 0,
  afterflowbalancing              INTEGER DEFAULT 0,
  alarmafterflow                  INTEGER DEFAULT 0,
  loglineper                      INTEGER DEFAULT 0,
  pumpstartdelay                  INTEGER DEFAULT 0,
  pumpstopdelay                   INTEGER DEFAULT 0,
  cloffvalbfst                    INTEGER DEFAULT 0,
  flowbalancing                   INTEGER DEFAULT 0,
  flowactive                      DOUBLE PRECISION DEFAULT 0,
  flowhysterese                   DOUBLE PRECISION DEFAULT 0,
  actualmaxkg                     INTEGER DEFAULT 0,
  actualmaxad                     INTEGER DEFAULT 0,
  actualnullad                    INTEGER DEFAULT 0,
  fk_logicio_id                   INTEGER DEFAULT 0,
  maxinscale                      INTEGER DEFAULT 0,
  maxintake                       INTEGER DEFAULT 0,
  leakingpipealarmlimit           DOUBLE PRECISION DEFAULT 0,
  maxindicationtime               INTEGER DEFAULT 0,
  scaleprerinsetime               INTEGER DEFAULT 0,
  scalepostrinsetime              INTEGER DEFAULT 0,
  tankprerinsetime                INTEGER DEFAULT 0,
  tankpostrinsetime               INTEGER DEFAULT 0,
  scaleposttransferpausetime      INTEGER DEFAULT 0,
  tankposttransferpausetime       INTEGER DEFAULT 0,
  scalerinseflowrategpersec       INTEGER DEFAULT 0,
  tankrinseflowrategpersec        INTEGER DEFAULT 0,
  scalewithloadcell               INTEGER DEFAULT 0,
  analogchangefactor              INTEGER DEFAULT 0,
  scalepostintakepausetime        INTEGER DEFAULT 0,
  secondaryscaleid                INTEGER DEFAULT 0,
  actualphmax                     DOUBLE PRECISION DEFAULT 0,
  actualphmaxad                   INTEGER DEFAULT 0,
  actualphnullad                  INTEGER DEFAULT 0,
  phbalancing                     INTEGER DEFAULT 0,
  millpowerconsumptionmaxadsignal INTEGER DEFAULT 0,
  millpowerconsumptionzeroadsig   INTEGER DEFAULT 0,
  millpowerconsumptionmaxvalue    DOUBLE PRECISION DEFAULT 0,
  optimummillpowerconsumption     DOUBLE PRECISION DEFAULT 0,
  millpowerconsumptionhysterese   DOUBLE PRECISION DEFAULT 0,
  intakeratechangefactor          INTEGER DEFAULT 0,
  maxmillpowerconsumption         DOUBLE PRECISION DEFAULT 0,
  outletid                        INTEGER DEFAULT 0,
  orderid                         INTEGER DEFAULT 0,
  orderiddponebuffercontainer     INTEGER DEFAULT 0,
  orderiddptwobuffercontainer     INTEGER DEFAULT 0,
  subcontaineronebatchid          INTEGER DEFAULT 0,
  subcontainertwobatchid          INTEGER DEFAULT 0
);

CREATE TABLE scalecomponents (
  id                              INTEGER DEFAULT 0,
  description                     INTEGER DEFAULT 0,
  iotype                          INTEGER DEFAULT 0,
  logicio_id                      INTEGER DEFAULT 0,
  scale_id                        INTEGER DEFAULT 0
);

CREATE TABLE scalesettings (
  scaleid                         INTEGER DEFAULT 0,
  timeconstant                    INTEGER DEFAULT 0,
  notchfilter                     INTEGER DEFAULT 0,
  nominalsensitivity              INTEGER DEFAULT 0,
  bridgevoltage                   INTEGER DEFAULT 0,
  inputoutputresistance           INTEGER DEFAULT 0,
  numberofloadcelles              INTEGER DEFAULT 0
);

CREATE TABLE scalevalues (
  scaleid                         INTEGER DEFAULT 0,
  measuretime                     DOUBLE PRECISION DEFAULT 0,
  phvalue                         NUMERIC(9,3) DEFAULT 0
);

CREATE TABLE section (
  tid                             INTEGER DEFAULT 0,
  recstatus                       INTEGER DEFAULT 0,
  prevtid                         INTEGER DEFAULT 0,
  nexttid                         INTEGER DEFAULT 0,
  opraf                           INTEGER DEFAULT 0,
  oprdatotid                      DOUBLE PRECISION DEFAULT 0,
  retaf                           INTEGER DEFAULT 0,
  retdatotid                      DOUBLE PRECISION DEFAULT 0,
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  sumamount                       DOUBLE PRECISION DEFAULT 0,
  sumdrymatter                    DOUBLE PRECISION DEFAULT 0,
  sumenergy1                      DOUBLE PRECISION DEFAULT 0,
  sumenergy2                      DOUBLE PRECISION DEFAULT 0,
  sumcost                         DOUBLE PRECISION DEFAULT 0,
  minkg                           NUMERIC(9,3) DEFAULT 0,
  maxkg                           NUMERIC(9,3) DEFAULT 0,
  summationunit                   INTEGER DEFAULT 0,
  pausetimebetweenpens            INTEGER DEFAULT 0,
  sumwater                        DOUBLE PRECISION DEFAULT 0,
  dailywater                      NUMERIC(9,3) DEFAULT 0,
  color                           INTEGER DEFAULT 0,
  sumrawprotein                   DOUBLE PRECISION DEFAULT 0,
  sumphosphorus                   DOUBLE PRECISION DEFAULT 0,
  actualtempmax                   NUMERIC(9,3) DEFAULT 0,
  actualtempmaxad                 INTEGER DEFAULT 0,
  actualtempnullad                INTEGER DEFAULT 0,
  tempbalancing                   INTEGER DEFAULT 0,
  waterpulseperliter              INTEGER DEFAULT 0,
  waterbalancing                  INTEGER DEFAULT 0,
  currentwaterusage               NUMERIC(9,3) DEFAULT 0,
  outletid                        INTEGER DEFAULT 0,
  sectionstatus                   INTEGER DEFAULT 0,
  mixturesiloid                   INTEGER DEFAULT 0,
  valvestatus                     INTEGER DEFAULT 0,
  small                           INTEGER DEFAULT 0,
  big                             INTEGER DEFAULT 0,
  fixamount                       DOUBLE PRECISION DEFAULT 0,
  days                            INTEGER DEFAULT 0,
  weight                          DOUBLE PRECISION DEFAULT 0,
  recipeid                        INTEGER DEFAULT 0,
  curveid                         INTEGER DEFAULT 0,
  lighttime                       INTEGER DEFAULT 0,
  distanceindiscstooverflowsensor INTEGER DEFAULT 0
);

CREATE TABLE sectionsilo (
  sectionsiloid                   INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  sectionplantid                  INTEGER DEFAULT 0,
  emptysensoramount               INTEGER DEFAULT 0,
  levelsensoramount               INTEGER DEFAULT 0,
  fullsensoramount                INTEGER DEFAULT 0,
  outletid                        INTEGER DEFAULT 0,
  feedhopperpositionindisc        INTEGER DEFAULT 0,
  returnoutletpositionindisc      INTEGER DEFAULT 0
);

CREATE TABLE sectionvalues (
  sectionid                       INTEGER DEFAULT 0,
  measuretime                     DOUBLE PRECISION DEFAULT 0,
  temperature                     NUMERIC(9,3) DEFAULT 0,
  waterusage                      NUMERIC(9,3) DEFAULT 0
);

CREATE TABLE silo (
  id                              INTEGER DEFAULT 0,
  name                            VARCHAR(50) DEFAULT '',
  alarmlimit                      NUMERIC(9,3) DEFAULT 0,
  maxlimit                        NUMERIC(9,3) DEFAULT 0,
  actualcontentkg                 DOUBLE PRECISION DEFAULT 0,
  totalconsumption                DOUBLE PRECISION DEFAULT 0,
  pcid                            INTEGER DEFAULT 0,
  scaleid                         INTEGER DEFAULT 0,
  dailyuseofcomponent             DOUBLE PRECISION DEFAULT 0,
  usesincelastmidnightcalculation DOUBLE PRECISION DEFAULT 0,
  intakeatpcid                    INTEGER DEFAULT 0,
  intakeatscaleid                 INTEGER DEFAULT 0,
  mixsiloid                       INTEGER DEFAULT 0
);

CREATE TABLE smsgateway (
  tid                             INTEGER DEFAULT 0,
  phonenum                        VARCHAR(30) DEFAULT ''
);

CREATE TABLE softalarm (
  id                              INTEGER DEFAULT 0,
  scaleid                         INTEGER DEFAULT 0,
  programprocessno                INTEGER DEFAULT 0,
  stepno                          INTEGER DEFAULT 0,
  programlinetype                 INTEGER DEFAULT 0,
  softalarmcode                   INTEGER DEFAULT 0,
  alarmstatus                     INTEGER DEFAULT 0,
  alarmtime                       DOUBLE PRECISION DEFAULT 0,
  alarmprogramtime                DOUBLE PRECISION DEFAULT 0,
  int1                            INTEGER DEFAULT 0,
  int2                            INTEGER DEFAULT 0,
  int3                            INTEGER DEFAULT 0,
  double1                         NUMERIC(9,3) DEFAULT 0,
  double2                         NUMERIC(9,3) DEFAULT 0,
  double3                         NUMERIC(9,3) DEFAULT 0,
  string1                         VARCHAR(255) DEFAULT '',
  string2                         VARCHAR(255) DEFAULT '',
  string3                         VARCHAR(255) DEFAULT ''
);

CREATE TABLE sow (
  tid                             INTEGER DEFAULT 0,
  recstatus                       INTEGER DEFAULT 0,
  prevtid                         INTEGER DEFAULT 0,
  nexttid                         INTEGER DEFAULT 0,
  opraf                           INTEGER DEFAULT 0,
  oprdatotid                      DOUBLE PRECISION DEFAULT 0,
  retaf                           INTEGER DEFAULT 0,
  retdatotid                      DOUBLE PRECISION DEFAULT 0,
  penid                           INTEGER DEFAULT 0,
  sowid                           VARCHAR(50) DEFAULT ''
);

CREATE TABLE systemsettings (
  id                              INTEGER DEFAULT 0,
  value1                          INTEGER DEFAULT 0,
  longvalue                       DOUBLE PRECISION DEFAULT 0,
  doublevalue                     DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE taskschedule (
  updateintervalph                INTEGER DEFAULT 0,
  updateintervaltemperature       INTEGER DEFAULT 0,
  updateintervalwaterusage        INTEGER DEFAULT 0,
  mixinginterval                  INTEGER DEFAULT 0,
  mixingtime                      INTEGER DEFAULT 0,
  mixingtanks                     INTEGER DEFAULT 0,
  mixingspeed                     INTEGER DEFAULT 0
);

CREATE TABLE tempbatchconsistof (
  id                              DOUBLE PRECISION DEFAULT 0,
  componentamount                 NUMERIC(9,3) DEFAULT 0,
  fk_component_id                 INTEGER DEFAULT 0,
  fk_batch_id                     INTEGER DEFAULT 0,
  fk_componentbatch_id            INTEGER DEFAULT 0,
  calculatedamount                NUMERIC(9,3) DEFAULT 0,
  remotepcid                      INTEGER DEFAULT 0,
  showongui                       INTEGER DEFAULT 0
);

CREATE TABLE throttlevalvetablepoint (
  id                              INTEGER DEFAULT 0,
  flowrate                        NUMERIC(9,3) DEFAULT 0,
  throttlevalve                   INTEGER DEFAULT 0
);

CREATE TABLE transferid (
  id                              DOUBLE PRECISION DEFAULT 0,
  time_stamp                      DOUBLE PRECISION DEFAULT 0
);

CREATE TABLE triconsys (
  guidebug                        INTEGER DEFAULT 0,
  dbbackuppathauto                VARCHAR(255) DEFAULT '',
  dbbackuppathmanual              VARCHAR(255) DEFAULT '',
  dbbackupatmidnight              INTEGER DEFAULT 0,
  dbnumberofdaytostorebackup      INTEGER DEFAULT 0,
  dbbackupmultifilesmanual        INTEGER DEFAULT 0,
  dbbackupmultifilesauto          INTEGER DEFAULT 0,
  dblastbackupauto                DOUBLE PRECISION DEFAULT 0,
  dblastbackupmanual              DOUBLE PRECISION DEFAULT 0,
  dbmajorversion                  INTEGER DEFAULT 0,
  dbminorversion                  INTEGER DEFAULT 0,
  dbbuildnumber                   INTEGER DEFAULT 0,
  dbrevision                      INTEGER DEFAULT 0
);

CREATE TABLE userdata (
  tid                             INTEGER DEFAULT 0,
  userid                          INTEGER DEFAULT 0,
  username                        VARCHAR(50) DEFAULT '',
  userpassword                    VARCHAR(100) DEFAULT '',
  profession                      VARCHAR(50) DEFAULT '',
  language                        VARCHAR(50) DEFAULT '',
  isactive                        INTEGER DEFAULT 0
);

CREATE TABLE usersettings (
  setting_type                    VARCHAR(60) DEFAULT '',
  data_type                       INTEGER DEFAULT 0,
  int_value                       INTEGER DEFAULT 0,
  double_value                    DOUBLE PRECISION DEFAULT 0,
  string_value                    VARCHAR(255) DEFAULT '',
  user_id                         INTEGER DEFAULT 0
);
