-- Data\Concept.db : content catalogue, template of every school workspace and of every MCQ export.
-- Concept.db is this file run into a new database opened with the program's SQLite password (the
-- Password= of its connection strings), then given the default list columns (eDataGridColumns, below).
-- Tables are written as valdaZa.CreateTableIndexing writes them (008_QuaveVo/src/valdaZa.cs:84-164):
-- 'int' -> integer, 'varchar' -> varchar(n) COLLATE NOCASE (-1 -> 8000), identity -> PRIMARY KEY AUTOINCREMENT NOT NULL.
-- Must NOT contain ImportQuestionMaster, SubjectMaster, ChapterMaster (valdaZa.SaveStandardDB, valdaZa.cs:231-237,
-- creates them in a copy of this file); LiteIndexing creates them, and the other MasterTable tables, in each school DB.

-- StandardMaster: valdaZa.cs:739-764 CheckAndInsert, :863-866 ExecuteGrid, :984 ExecuteRow, :1412 MyQuery, :623-633 DeleteMe; UserForm/frmStandard.xaml.cs:132 [table] save; Concept.db reads: Dashboard.cs:103-108, AssessmentPage.xaml.cs:137-140, FrmExamHome.cs:98-104
-- (also described in MasterTable below, with the same columns and types)
CREATE TABLE [StandardMaster] (
    [StandardId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [StandardName] nvarchar,
    [OrderNo] integer,
    [IsActive] bit,
    [IsEnglish] bit,
    [LanguageName] varchar(50) COLLATE NOCASE,
    [IsInAnimation] bit,
    [IsInAssessment] bit,
    [IsInExam] bit,
    [IsInPaperGeneration] bit,
    [StandardCode] varchar(50) COLLATE NOCASE,
    [DBPath] varchar(8000) COLLATE NOCASE,
    [DBVersion] varchar(50) COLLATE NOCASE
);

-- Subject: Dashboard.cs:103-105 (subquery on PWKey); AssessmentPage.xaml.cs:137,214-217,231,247
CREATE TABLE [Subject] (
    [SubjectId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [SubjectName] nvarchar,
    [StandardId] integer,
    [PWKey] varchar(250) COLLATE NOCASE,
    [OrderNo] integer
);

-- Chapter: AssessmentPage.xaml.cs:410-460
-- IsDemo holds the text 'True'/'False': AssessmentPage.xaml.cs:417 compares ISNULL(IsDemo,'False') = 'False'.
CREATE TABLE [Chapter] (
    [ChapterId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ChapterName] nvarchar,
    [SubjectId] integer,
    [OrderNo] integer,
    [IsDemo] varchar(5) COLLATE NOCASE
);

-- Topic: Concept.db catalogue: AssessmentPage.xaml.cs:287-293,583; Controls/frmPlayer.xaml.cs:73-82,168,192; also written on the ConnectionString DB by UserForm/frmImport.xaml.cs:190-198 [table] Topic
-- (also described in MasterTable below, with the same columns and types)
CREATE TABLE [Topic] (
    [TopicId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TopicName] nvarchar,
    [ChapterId] integer,
    [SubjectId] integer,
    [StandardId] integer,
    [OrderNo] integer,
    [VideoPath] varchar(8000) COLLATE NOCASE,
    [ThumbPath] varchar(8000) COLLATE NOCASE,
    [VSize] float,
    [TName] nvarchar,
    [StandardName] nvarchar,
    [SubjectName] nvarchar,
    [ChapterName] nvarchar,
    [TopicDetail] nvarchar
);

-- SchoolMaster: Modal/Home.xaml.cs:200-222 (delete + insert from W_GetSchool), :414-426 and :449-456 (read); UserForm/frmLicenceInfo.xaml.cs:100-135 (read through ConnectionString)
CREATE TABLE [SchoolMaster] (
    [SystemId] integer,
    [SchoolName] nvarchar,
    [ContactPerson] nvarchar,
    [MobileNo] varchar(50) COLLATE NOCASE,
    [EmailId] varchar(250) COLLATE NOCASE,
    [City] nvarchar,
    [EducationBoard] nvarchar,
    [Sitekey] varchar(250) COLLATE NOCASE,
    [SystemOS] nvarchar,
    [SystemUser] nvarchar,
    [Secondarykey] varchar(250) COLLATE NOCASE,
    [PostDate] datetime,
    [LogoPath] varchar(8000) COLLATE NOCASE,
    [ExpiryDate] datetime,
    [DealerId] integer
);

-- ResourceMst: Header.xaml.cs:89-92; Modal/Home.xaml.cs:372-388; ProductLic.xaml.cs:162-171,192-218; 001_ComUtility/src/Utility.cs:136 (online only)
-- DEFAULT 0 on Timing: ProductLic.xaml.cs:161-171 deletes the row and inserts (CompanyName, Website) only;
-- without a default the offline launch counter (:192-201) stays NULL and never counts.
CREATE TABLE [ResourceMst] (
    [DBVersion] varchar(50) COLLATE NOCASE,
    [CompanyName] nvarchar,
    [Website] nvarchar,
    [Timing] integer DEFAULT 0,
    [LoginReq] bit
);

-- AppTeacherMaster: ProductLic.xaml.cs:88-96,161,165,204
CREATE TABLE [AppTeacherMaster] (
    [TeacherId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [UserName] nvarchar,
    [Password] nvarchar,
    [MacAddress] varchar(250) COLLATE NOCASE
);

-- eDataGridColumns: the list screens' columns (eDataGrid.xaml.cs), read on the working database, which is this
-- file (Modal/Home.xaml.cs LoadSchoolData) or an MCQ copy of it (FrmExamHome.cs) in the learner's shell.
-- It holds the default columns: the eDataGrid lines of 001_ComUtility/src/Resource.resx, copied in as
-- Lite.UpdateEDataGrid copies them (001_ComUtility/src/Lite.cs:343-402).
CREATE TABLE [eDataGridColumns] (
    [ColumnId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [PageName] varchar(100) COLLATE NOCASE,
    [ColumnName] varchar(100) COLLATE NOCASE,
    [ColumnHeader] varchar(100) COLLATE NOCASE,
    [ColumnType] varchar(100) COLLATE NOCASE,
    [SeqNo] integer,
    [ColumnNameForTotal] varchar(50) COLLATE NOCASE,
    [ColumnWidth] float,
    [CompanyType] varchar(50) COLLATE NOCASE,
    [PageTitle] varchar(100) COLLATE NOCASE,
    [RemoveFromPrint] bit,
    [DataBaraMode] integer,
    [SortColumnName] varchar(50) COLLATE NOCASE,
    [ListButton] bit,
    [ReportFileName] varchar(100) COLLATE NOCASE,
    [TextAlign] varchar(50) COLLATE NOCASE
);

-- MasterTable: an INFORMATION_SCHEMA.COLUMNS-like list read by valdaZa.LiteIndexing (valdaZa.cs:41-82):
-- "select Distinct TABLE_NAME from MasterTable" then "Select * from MasterTable where TABLE_NAME=@TableName";
-- missing table -> CreateTableIndexing (columns in row order), existing table -> AlterTableIndexing (ALTER TABLE ADD).
-- Run on every school DB and on BackUp.db (masterwindow.xaml.cs:64-109, Modal/FamilyList.xaml.cs:72-126,175-190,
-- Modal/Home.xaml.cs:262-317). Dropped from MCQ exports by SaveStandardDB (valdaZa.cs:231).
CREATE TABLE [MasterTable] (
    [TABLE_NAME] varchar(128) COLLATE NOCASE,
    [COLUMN_NAME] varchar(128) COLLATE NOCASE,
    [DATA_TYPE] varchar(50) COLLATE NOCASE,
    [CHARACTER_MAXIMUM_LENGTH] integer,
    [NUMERIC_PRECISION] integer,
    [NUMERIC_SCALE] integer,
    [IsIdentity] bit,
    [IsPrimaryKey] bit
);

-- StandardMaster: valdaZa.cs:739-764 CheckAndInsert, :863-866 ExecuteGrid, :984 ExecuteRow, :1412 MyQuery, :623-633 DeleteMe; UserForm/frmStandard.xaml.cs:132 [table] save; Concept.db reads: Dashboard.cs:103-108, AssessmentPage.xaml.cs:137-140, FrmExamHome.cs:98-104
INSERT INTO MasterTable VALUES ('StandardMaster', 'StandardId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('StandardMaster', 'StandardName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'OrderNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'IsEnglish', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'LanguageName', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'IsInAnimation', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'IsInAssessment', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'IsInExam', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'IsInPaperGeneration', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'StandardCode', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'DBPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('StandardMaster', 'DBVersion', 'varchar', 50, NULL, NULL, 0, 0);

-- SubjectMaster: valdaZa.cs:235 SaveStandardDB DDL, :766-795 CheckAndInsert, :867-871 ExecuteGrid, :987 ExecuteRow, :1416 MyQuery, :635-643 DeleteMe; UserForm/frmSubject.xaml.cs:121 [table] save; FrmExamHome.cs:133-135; UserForm/frmResultScreen.xaml.cs:77
INSERT INTO MasterTable VALUES ('SubjectMaster', 'SubjectId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'SubjectName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'OrderNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'ImagePath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'TopicFolder', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'Detail', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'PWKey', 'varchar', 250, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'LanguageName', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'IsInAnimation', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'IsInAssessment', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'IsInExam', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'IsInPaperGeneration', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'SubjectCode', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('SubjectMaster', 'DBVersion', 'varchar', 50, NULL, NULL, 0, 0);

-- QuestionTypeMst: valdaZa.cs:719-737 CheckAndInsert, :872-878 ExecuteGrid QTypeMaster, :990 ExecuteRow, :1424-1446 MyQuery, :645-649 DeleteMe; UserForm/frmQuestionType.xaml.cs:127 [table] save
-- EnglishName: column name chosen from frmQuestionType.xaml:25 txtEnglishName; no code names it.
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'QTypeId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'QTypeName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'EnglishName', 'nvarchar', -1, NULL, NULL, 0, 0);

-- ChapterMaster: valdaZa.cs:237 SaveStandardDB DDL, :797-818 CheckAndInsert, :879-885 ExecuteGrid, :993 ExecuteRow, :1419 MyQuery, :651-655 DeleteMe; UserForm/frmChapter.xaml.cs:136-137 [table] save; frmImport.xaml.cs:180; frmImportAssessment.xaml.cs:217; frmMultiSelection.xaml.cs:210-211
INSERT INTO MasterTable VALUES ('ChapterMaster', 'ChapterId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'ChapterName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'OrderNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'ChapterCode', 'nvarchar', -1, NULL, NULL, 0, 0);

-- TopicMaster: valdaZa.cs:820-845 CheckAndInsert, :895-902 ExecuteGrid, :665-667 DeleteMe; UserForm/frmTopic.xaml.cs:105 [table] save; frmAnimation.xaml.cs:261
INSERT INTO MasterTable VALUES ('TopicMaster', 'TopicId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('TopicMaster', 'ChapterId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'TopicName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'OrderNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'IsDemo', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'VideoPath', 'varchar', -1, NULL, NULL, 0, 0);

-- Topic: Concept.db catalogue: AssessmentPage.xaml.cs:287-293,583; Controls/frmPlayer.xaml.cs:73-82,168,192; also written on the ConnectionString DB by UserForm/frmImport.xaml.cs:190-198 [table] Topic
-- Also in MasterTable because frmImport.xaml.cs:198 writes [table] Topic on the school DB (ConnectionString).
INSERT INTO MasterTable VALUES ('Topic', 'TopicId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('Topic', 'TopicName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'ChapterId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'OrderNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'VideoPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'ThumbPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'VSize', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'TName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'StandardName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'SubjectName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'ChapterName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('Topic', 'TopicDetail', 'nvarchar', -1, NULL, NULL, 0, 0);

-- AssessmentMaster: valdaZa.cs:903-913 ExecuteGrid, :947-962 AssessmentList join (BackUp.db), :669-671 DeleteMe; UserForm/frmAssessment.xaml.cs:117 [table] save; UserForm/frmImportAssessment.xaml.cs:228-235 [table] insert
-- VideoPath is written by frmImportAssessment.xaml.cs:232, TopicVideoPath is bound by frmAssessment.xaml:19.
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'TopicId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'TopicName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'ChapterId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'VideoPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'TopicDetail', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'TopicVideoPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'IsDemo', 'bit', NULL, NULL, NULL, 0, 0);

-- QuestionMaster: valdaZa.cs:497-527 GetSelectedQuestionList, :565-582 GetAutoGenratedPaper, :886-894 ExecuteGrid QuestionList, :657-659 DeleteMe, :1432-1435 MyQuery; UserForm/frmQuestion.xaml.cs:213 [table] save; UserForm/frmPaperTemplate.xaml.cs:429-441
INSERT INTO MasterTable VALUES ('QuestionMaster', 'TopicId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'TopicName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'TopicDetail', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'ChapterId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'QTypeId', 'int', NULL, 10, 0, 0, 0);

-- ImportQuestionMaster: valdaZa.cs:233 SaveStandardDB DDL, :239-262, :927-938 ExecuteGrid ImportQuestionList, :661-663 DeleteMe; UserForm/frmImportQuestions.xaml.cs:122-128,157-198; frmPractice.xaml.cs:90-114; frmTest.xaml.cs:98-103; frmExamScreen.xaml.cs:72; frmPracticeScreen.xaml.cs:53
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'QuestionId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'ChapterId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'Question', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'AnsA', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'AnsB', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'AnsC', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'AnsD', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'AnsE', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'QueNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'AnsF', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'AnsG', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'AnsH', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ImportQuestionMaster', 'PostDate', 'datetime', NULL, NULL, NULL, 0, 0);

-- LoginMaster: LoginPage.xaml.cs:63; ChangePassword.xaml.cs:58,71
INSERT INTO MasterTable VALUES ('LoginMaster', 'UID', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('LoginMaster', 'UserName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('LoginMaster', 'Password', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('LoginMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);

-- SchoolSetup: frmLangauge.xaml.cs:47-54; eResourceEntity.cs:83 (every column becomes an App resource)
INSERT INTO MasterTable VALUES ('SchoolSetup', 'LanguageName', 'varchar', 50, NULL, NULL, 0, 0);

-- ReportSetup: eResourceEntity.cs:76 (run at MasterWindow start, masterwindow.xaml.cs:47); UserForm/frmReportSetup.xaml.cs:43-50,95,99 [table] save; 011_MyControls/src/eFooter.xaml.cs:64-73,160-161; 012_ReportProcesser/src/ReportSetup.cs:24, Comman.cs:120-172, ReportProcess.cs:786-824
-- BID is read only by 012 SetupEntity (ReportSetup.cs:24), which no Concept job reaches.
INSERT INTO MasterTable VALUES ('ReportSetup', 'ReportId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('ReportSetup', 'CompanyName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'Line1', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'Line2', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'Line3', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'Line4', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'Line5', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'Line6', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'TextAlign', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'ImagePath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'ImageAlign', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'HeaderPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'FooterPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'SignPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'DefaultDrive', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'PrintPort', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'BID', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'Email', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ReportSetup', 'Website', 'nvarchar', -1, NULL, NULL, 0, 0);

-- eDataGridColumns: 001_ComUtility/src/Lite.cs:362 (TempeDataGridColumns DDL, same layout), :386 INSERT..SELECT; valdaZa.cs:1499,1540 SaveGridColumn; eDataGrid.xaml.cs:91; frmedgColumn.xaml.cs:358
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'ColumnId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'PageName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'ColumnName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'ColumnHeader', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'ColumnType', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'SeqNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'ColumnNameForTotal', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'ColumnWidth', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'CompanyType', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'PageTitle', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'RemoveFromPrint', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'DataBaraMode', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'SortColumnName', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'ListButton', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'ReportFileName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('eDataGridColumns', 'TextAlign', 'varchar', 50, NULL, NULL, 0, 0);

-- FormatMaster: 001_ComUtility/src/Lite.cs:431,444,447 (UpdateDisplayFormat, run by every Index and by FamilyList New)
INSERT INTO MasterTable VALUES ('FormatMaster', 'FormatId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('FormatMaster', 'FormatName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'IsDefault', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'Para', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'PageName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'IsSystem', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'PageTitle', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'GroupColumn', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'ViewMode', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'DetailDepth', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'HasZoom', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'ZoomToViewMode', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'ReportFileName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'ReportOption', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'NoCompanyType', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'TextFileName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('FormatMaster', 'FGUID', 'varchar', 50, NULL, NULL, 0, 0);

-- DisplayFormat: 001_ComUtility/src/Lite.cs:451 (UpdateDisplayFormat)
INSERT INTO MasterTable VALUES ('DisplayFormat', 'FormatId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'FieldId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'SeqNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'ExpId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'ColumnName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'ColumnWidth', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'Title', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'ColumnType', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'ColumnNameForTotal', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'RemoveFromPrint', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'SortColumnName', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DisplayFormat', 'TotalRequired', 'bit', NULL, NULL, NULL, 0, 0);

-- TempFormatMaster: 001_ComUtility/src/Lite.cs:431,444 (read by UpdateDisplayFormat; nothing else creates it)
-- Same columns as FormatMaster: Lite.cs:444 copies TempFormatMaster into FormatMaster column by column.
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'FormatId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'FormatName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'IsDefault', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'Para', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'PageName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'IsSystem', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'PageTitle', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'GroupColumn', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'ViewMode', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'DetailDepth', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'HasZoom', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'ZoomToViewMode', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'ReportFileName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'ReportOption', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'NoCompanyType', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'TextFileName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempFormatMaster', 'FGUID', 'varchar', 50, NULL, NULL, 0, 0);

-- TempDisplayFormat: 001_ComUtility/src/Lite.cs:451 (read by UpdateDisplayFormat; nothing else creates it)
-- Same columns as DisplayFormat: Lite.cs:451 copies TempDisplayFormat into DisplayFormat column by column.
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'FormatId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'FieldId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'SeqNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'ExpId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'ColumnName', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'ColumnWidth', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'Title', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'ColumnType', 'varchar', 100, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'ColumnNameForTotal', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'RemoveFromPrint', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'SortColumnName', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TempDisplayFormat', 'TotalRequired', 'bit', NULL, NULL, NULL, 0, 0);

-- ResultMaster: valdaZa.cs:486 SaveResult, :356 SaveData, :435 GetMaxResultId, :939-942 ExecuteGrid ResultList, :688,694 deleteall; UserForm/frmResultScreen.xaml.cs:153-177; Header.xaml.cs:352-383 (import)
INSERT INTO MasterTable VALUES ('ResultMaster', 'ResultId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('ResultMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'ChapterId', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'NRChapterId', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'TotalQue', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'AttemptedQue', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'SkippedQue', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'WrongAns', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'RightAns', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'TotalMarks', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'GainedMarks', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'PostDate', 'datetime', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'ExamName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'CorrectAnsMarks', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'InCorrectAnsMarks', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'Duration', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'ChapterName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'SubjectName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ResultMaster', 'StandardName', 'nvarchar', -1, NULL, NULL, 0, 0);

-- DetailResultMaster: valdaZa.cs:465 SaveDetailResult, :363 SaveData, :438 ExecuteData DetailResult, :696 deleteallmain; UserForm/frmResultScreen.xaml.cs:203-226; UserForm/frmDetailResultScreen.xaml.cs:116-144; Header.xaml.cs:384-414
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'Id', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'ResultId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'NChapterId', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'QueNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'Question', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'AnsA', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'AnsB', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'AnsC', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'AnsD', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'AnsPosition', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'AnsPosA', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'AnsPosB', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'AnsPosC', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'AnsPosD', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'GivenAns', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'Answer', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'PostDate', 'datetime', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'StandardName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'SubjectName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('DetailResultMaster', 'ChapterName', 'nvarchar', -1, NULL, NULL, 0, 0);

-- AnalysisMaster: valdaZa.cs:415 SaveAnalysisMaster, :349 SaveData, :943-946 AnimationList, :947-962 AssessmentList, :698 deleteallmain; Controls/frmPlayer.xaml.cs:131-148 (ConnectionString = BackUp.db); Header.xaml.cs:326-351
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'AnalysisId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'PageName', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'ChapterId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'TopicId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'PostDate', 'datetime', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'ExamName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'Duration', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'StandardName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'SubjectName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'ChapterName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AnalysisMaster', 'TopicName', 'nvarchar', -1, NULL, NULL, 0, 0);

-- PaperMaster: valdaZa.cs:389-393 SavePaperMaster, :328 SaveData, :920-926 ExecuteGrid PaperMaster, :673-675 DeleteMe; UserForm/frmPaperGenrate.xaml.cs:145-152; UserForm/frmPaperView.xaml.cs:49-54,178-186; Header.xaml.cs:244-272
INSERT INTO MasterTable VALUES ('PaperMaster', 'PaperId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('PaperMaster', 'PaperDate', 'datetime', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'LanguageName', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'ChapterId', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'QuestionPaper', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'WithAnswer', 'bit', NULL, NULL, NULL, 0, 0);

-- TemplateMaster: valdaZa.cs:1613-1664 SavePaperTemplate, :335 SaveData, :441,447 ExecuteData, :914-919 ExecuteGrid, :996-1003 ExecuteRow, :677-681 DeleteMe; UserForm/frmPaperTemplate.xaml.cs:108-122,519; frmSelection.xaml.cs:197-202,275-284; Header.xaml.cs:273-294
INSERT INTO MasterTable VALUES ('TemplateMaster', 'TemplateId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'TemplateName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'ETemplateName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'TotalMarks', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'TotalQuestion', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'ChapterId', 'varchar', -1, NULL, NULL, 0, 0);

-- TemplateITMMst: valdaZa.cs:1625-1657 SavePaperTemplate, :342 SaveData, :444,450 ExecuteData, :996-1003 ExecuteRow join, :1443-1446 MyQuery QTypeMasterManual, :678 DeleteMe; UserForm/frmPaperTemplate.xaml.cs:73-97,565-585; frmManualPaper.xaml.cs:170-176; Header.xaml.cs:295-325
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'Uniq_ID', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'TemplateId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'QuestionNo', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'SubQuestionNo', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'QTypeId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'Marks', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'QSrno', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'NoOfQuestion', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'AvailableQs', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'TotalQS', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'ITMTotalMarks', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateITMMst', 'OptinalQS', 'int', NULL, 10, 0, 0, 0);

-- One ResourceMst row: Header.xaml.cs:89-92 shows its DbVersion, Modal/Home.xaml.cs:383-392 compares its DBVersion
-- with the server's (no local row -> "" -> always "different"), and ProductLic.xaml.cs:192-201 counts offline
-- launches in its Timing with an UPDATE that does nothing on an empty table. DBVersion must equal the
-- server's ResourceMst.DBVersion for the published /Data/Concept.db; '1' is a placeholder.
INSERT INTO ResourceMst (DBVersion, CompanyName, Website, Timing) VALUES ('1', NULL, NULL, 0);
