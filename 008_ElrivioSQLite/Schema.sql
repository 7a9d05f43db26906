-- 本地数据库表结构：数据库文件不存在时由 DapperContext 执行
-- 列取自 Elrivio.Entity 中的实体与服务中的SQL；主键由数据库生成的实体用 integer primary key autoincrement

create table if not exists "User"(
  UserId text, UserName text, AppFirstLogin text, AppFirstLoginRewardIntegral text, NickName text, Avatar text,
  Mobile text, Isbindmobile text, Isbindemail text, Email text, IsBindQQ text, Pwd text, LoginTime text,
  Auth text, AuthGuid text, AddDate datetime);

create table if not exists LoginAuto(
  UserId text, UserName text, UserPwd text, keepPassword text, AutoLogin text,
  AddDate datetime, UpdateDate datetime, LoginTime datetime);

create table if not exists BlackList(
  ID integer, ProcessName text, Describe text);

create table if not exists ViolationUser(
  ID integer primary key autoincrement, BlackId integer, ProcessName text, UserId text, IsUpload integer);

create table if not exists ClassList(
  Id integer primary key autoincrement, ClassId text, ClassName text, UserId text, AddDate datetime);

create table if not exists ClassInfo(
  Id integer primary key autoincrement, MyClassId text, MyClassName text, ClassId text, ZhuHeTf text, Coverpic text,
  EndDateTime text, BzcName text, XieyiId text, XieyiName text, NewMyClassId text, Relearn text, IsExpire integer,
  UserId text, courseNum text, tecaherName text, AddDate datetime);

create table if not exists ScomtentClassInfo(
  Id integer primary key autoincrement, MyClassId text, MyClassName text, ParentClassId text, UserId text,
  CourseNum text, StudyCount text, NewMyClassId text, TeacherName text, AddDate datetime);

create table if not exists ClassDetailList(
  Id text, MyClassId text, MyClassName text, ClassId text, IsDefault integer, UserId text, CourseId text,
  MultiVersion text, Explain text, StudyUrl text, Coverpic text, IsBuy text, YearTh text, TeacherId text,
  TeacherName text, IsDown integer, CourseNum text, AddDate datetime);

create table if not exists ClassChapter(
  ChapterID text, ID text, TeacherId text, MyClassId text, ChapterName text, "Order" integer, UserId text,
  AddDate datetime);

create table if not exists ClassDetail(
  ClassDetailId text, dCourseId text, name text, ChapterID text, myClassId text, teacherId text, orders text,
  freelistenTf text, isLast text, playTime text, freelistenUrl text, liuchangUrl text, chaoqingUrl text,
  schedule text, videoTime text, outerVideoId text, UserId text, AddDate datetime);

create table if not exists DownloadItem(
  Id integer primary key autoincrement, ParentClassid text, MyClassId text, MyClassName text, ChapterIndex integer,
  ChapterID text, ChapterName text, JointIndex integer, ClassDetailId text, dCourseId text, name text,
  TeacherId text, TeacherName text, YearTh text, Clear text, outerVideoId text, EndTime datetime,
  VideoFilePath text, VideoSize integer, ReceiveBytes integer, IsDownloadState integer, AddTime datetime,
  UserId text, Orders integer, UpdateTime datetime);

create table if not exists SetUpItem(
  UserID text, Definition text, VideoPath text, IsAutoDownLoad bit, CacheDay integer);

create table if not exists VideoPlayRecord(
  Id integer primary key autoincrement, ParentClassid text, MyClassId text, MyClassName text, OuterVideoId text,
  DCourseId text, DcourseName text, TeacherId text, TeacherName text, YearTh text, Position text, VideoTime text,
  BitRate text, EndTime datetime, JointIndex text, ChapterIndex text, PlayDate datetime, UserId text,
  UpdateTime datetime, StartPlayTime datetime, IsSynchro bit, IsDelete integer default 0);

create table if not exists Years(
  MyClassId text, Yearth text, AddDate datetime);

create table if not exists TeacherVersionMyClassInfo(
  MyClassId text, MyClassIds text, AddDate datetime);

create table if not exists TeacherVersion(
  MyClassId text, TeacherId text, VersionTitle text);

create table if not exists TeacherInfo(
  TeacherId text, TeacherName text);
