-- Local database of the manager client. Run when a program first opens it; makes only what is missing.
create table if not exists EmployeeEx (
    ID integer primary key autoincrement,
    EID integer not null,
    CreateTime datetime,
    UpdateTime datetime,
    HardDriveTag varchar(100),
    HardDriveDetail varchar(1000),
    DiskTag varchar(100),
    DiskDetail varchar(1000),
    NetCardTag varchar(100),
    NetCardDetail varchar(1000),
    MainBoardTag varchar(100),
    MainBoardDetail varchar(1000),
    SoundCardTag varchar(100),
    SoundCardDetail varchar(1000),
    VedioCardTag varchar(100),
    VedioCardDetail varchar(1000),
    DisplayCardTag varchar(100),
    DisplayCardDetail varchar(1000),
    SharedFolderTag varchar(100),
    SharedFolderDetail varchar(1000),
    PatchsTag varchar(100),
    PatchsDetail varchar(1000),
    ProcessBlackList varchar(500),
    Remark varchar(100)
);
create table if not exists OperateType (
    Code varchar(50) primary key,
    Name varchar(100)
);
create table if not exists EmployeeMonitor (
    EmployeeId integer primary key,
    ManagerId integer,
    GroupId integer,
    Position varchar(100),
    IP varchar(100),
    OS varchar(100),
    UserName varchar(100),
    MonitorWeekDays varchar(50),
    HasLoopVideo boolean,
    HasVideoAlways boolean,
    VideoInDiskDays integer,
    VideoHourFrom integer,
    VideoHourEnd integer,
    VideoMinuteFrom integer,
    VideoMinuteEnd integer,
    VideoMinute integer,
    VideoType integer,
    AudioType integer,
    HasLoopImg boolean,
    ImgInDiskDays integer,
    ImgSecond integer
);
create table if not exists EmployeeLogInfo (
    ID integer primary key autoincrement,
    MID integer,
    EID integer,
    IPAddress varchar(100),
    LoginTime datetime,
    LogOutTime datetime,
    IsGD varchar(1)
);
create table if not exists ManagerLogInfo (
    ID integer primary key autoincrement,
    LoginName varchar(50),
    IPAddress varchar(100),
    CreateTime datetime,
    Remark varchar(300),
    IsGD varchar(1),
    LoginTime datetime,
    LogOutTime datetime
);
create table if not exists OperateRecord (
    ID integer primary key autoincrement,
    EID integer,
    MID integer,
    OperateTypeCode varchar(50),
    Comment varchar(1000),
    OperateTime datetime,
    IsGD varchar(1)
);
