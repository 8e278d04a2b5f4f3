-- Data\BackUp.db : results, usage log, papers, paper templates, and the mirror tables its queries join.
-- BackUp.db is this file run into a new database opened with the program's SQLite password.
-- Opened by valdaZa with a hard-coded path (valdaZa.cs:317,382,410,428,460,481,615,715,850,978,1452,1604) and by
-- Controls/frmPlayer.xaml.cs:131 through ConnectionString. Every table is written exactly as LiteIndexing
-- creates it from its MasterTable rows in Concept.sql (indexing BackUp.db, Modal/Home.xaml.cs:290-297, would
-- add the remaining MasterTable tables too; nothing queries them here).

-- ResultMaster: valdaZa.cs:486 SaveResult, :356 SaveData, :435 GetMaxResultId, :939-942 ExecuteGrid ResultList, :688,694 deleteall; UserForm/frmResultScreen.xaml.cs:153-177; Header.xaml.cs:352-383 (import)
CREATE TABLE [ResultMaster] (
    [ResultId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [SubjectId] integer,
    [ChapterId] varchar(8000) COLLATE NOCASE,
    [NRChapterId] varchar(8000) COLLATE NOCASE,
    [TotalQue] integer,
    [AttemptedQue] integer,
    [SkippedQue] integer,
    [WrongAns] integer,
    [RightAns] integer,
    [TotalMarks] float,
    [GainedMarks] float,
    [PostDate] datetime,
    [ExamName] nvarchar,
    [CorrectAnsMarks] float,
    [InCorrectAnsMarks] float,
    [Duration] varchar(50) COLLATE NOCASE,
    [StandardId] integer,
    [ChapterName] nvarchar,
    [SubjectName] nvarchar,
    [StandardName] nvarchar
);

-- DetailResultMaster: valdaZa.cs:465 SaveDetailResult, :363 SaveData, :438 ExecuteData DetailResult, :696 deleteallmain; UserForm/frmResultScreen.xaml.cs:203-226; UserForm/frmDetailResultScreen.xaml.cs:116-144; Header.xaml.cs:384-414
CREATE TABLE [DetailResultMaster] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ResultId] integer,
    [StandardId] integer,
    [SubjectId] integer,
    [NChapterId] varchar(8000) COLLATE NOCASE,
    [QueNo] integer,
    [Question] nvarchar,
    [AnsA] nvarchar,
    [AnsB] nvarchar,
    [AnsC] nvarchar,
    [AnsD] nvarchar,
    [AnsPosition] integer,
    [AnsPosA] integer,
    [AnsPosB] integer,
    [AnsPosC] integer,
    [AnsPosD] integer,
    [GivenAns] integer,
    [Answer] nvarchar,
    [PostDate] datetime,
    [StandardName] nvarchar,
    [SubjectName] nvarchar,
    [ChapterName] nvarchar
);

-- AnalysisMaster: valdaZa.cs:415 SaveAnalysisMaster, :349 SaveData, :943-946 AnimationList, :947-962 AssessmentList, :698 deleteallmain; Controls/frmPlayer.xaml.cs:131-148 (ConnectionString = BackUp.db); Header.xaml.cs:326-351
CREATE TABLE [AnalysisMaster] (
    [AnalysisId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [PageName] varchar(50) COLLATE NOCASE,
    [StandardId] integer,
    [SubjectId] integer,
    [ChapterId] integer,
    [TopicId] integer,
    [PostDate] datetime,
    [ExamName] nvarchar,
    [Duration] varchar(50) COLLATE NOCASE,
    [StandardName] nvarchar,
    [SubjectName] nvarchar,
    [ChapterName] nvarchar,
    [TopicName] nvarchar
);

-- PaperMaster: valdaZa.cs:389-393 SavePaperMaster, :328 SaveData, :920-926 ExecuteGrid PaperMaster, :673-675 DeleteMe; UserForm/frmPaperGenrate.xaml.cs:145-152; UserForm/frmPaperView.xaml.cs:49-54,178-186; Header.xaml.cs:244-272
CREATE TABLE [PaperMaster] (
    [PaperId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [PaperDate] datetime,
    [LanguageName] varchar(50) COLLATE NOCASE,
    [StandardId] integer,
    [SubjectId] integer,
    [ChapterId] varchar(8000) COLLATE NOCASE,
    [QuestionPaper] nvarchar,
    [WithAnswer] bit
);

-- TemplateMaster: valdaZa.cs:1613-1664 SavePaperTemplate, :335 SaveData, :441,447 ExecuteData, :914-919 ExecuteGrid, :996-1003 ExecuteRow, :677-681 DeleteMe; UserForm/frmPaperTemplate.xaml.cs:108-122,519; frmSelection.xaml.cs:197-202,275-284; Header.xaml.cs:273-294
CREATE TABLE [TemplateMaster] (
    [TemplateId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TemplateName] nvarchar,
    [ETemplateName] nvarchar,
    [TotalMarks] float,
    [TotalQuestion] integer,
    [IsActive] bit,
    [StandardId] integer,
    [SubjectId] integer,
    [ChapterId] varchar(8000) COLLATE NOCASE
);

-- TemplateITMMst: valdaZa.cs:1625-1657 SavePaperTemplate, :342 SaveData, :444,450 ExecuteData, :996-1003 ExecuteRow join, :1443-1446 MyQuery QTypeMasterManual, :678 DeleteMe; UserForm/frmPaperTemplate.xaml.cs:73-97,565-585; frmManualPaper.xaml.cs:170-176; Header.xaml.cs:295-325
CREATE TABLE [TemplateITMMst] (
    [Uniq_ID] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TemplateId] integer,
    [QuestionNo] nvarchar,
    [SubQuestionNo] nvarchar,
    [SubjectId] integer,
    [StandardId] integer,
    [QTypeId] integer,
    [Marks] float,
    [QSrno] integer,
    [NoOfQuestion] integer,
    [AvailableQs] integer,
    [TotalQS] integer,
    [ITMTotalMarks] float,
    [OptinalQS] integer
);

-- StandardMaster: mirror: joined by ExecuteGrid PaperMaster (valdaZa.cs:921) / AssessmentList (:952), ExecuteRow TemplateMaster (:999); filled by CheckAndInsert (:739-764)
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

-- SubjectMaster: mirror: joined by ExecuteGrid PaperMaster (valdaZa.cs:922) / AssessmentList (:953), ExecuteRow TemplateMaster (:1000); filled by CheckAndInsert (:766-795)
CREATE TABLE [SubjectMaster] (
    [SubjectId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [SubjectName] nvarchar,
    [StandardId] integer,
    [OrderNo] integer,
    [IsActive] bit,
    [ImagePath] varchar(8000) COLLATE NOCASE,
    [TopicFolder] nvarchar,
    [Detail] nvarchar,
    [PWKey] varchar(250) COLLATE NOCASE,
    [LanguageName] varchar(50) COLLATE NOCASE,
    [IsInAnimation] bit,
    [IsInAssessment] bit,
    [IsInExam] bit,
    [IsInPaperGeneration] bit,
    [SubjectCode] varchar(50) COLLATE NOCASE,
    [DBVersion] varchar(50) COLLATE NOCASE
);

-- ChapterMaster: mirror: joined by ExecuteGrid AssessmentList (valdaZa.cs:954); filled by CheckAndInsert (:797-818)
CREATE TABLE [ChapterMaster] (
    [ChapterId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ChapterName] nvarchar,
    [SubjectId] integer,
    [StandardId] integer,
    [OrderNo] integer,
    [IsActive] bit,
    [ChapterCode] nvarchar
);

-- QuestionTypeMst: mirror: joined by ExecuteRow TemplateMaster (valdaZa.cs:1001), read by MyQuery QTypeMasterManual (:1443-1453); filled by CheckAndInsert (:719-737)
CREATE TABLE [QuestionTypeMst] (
    [QTypeId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [QTypeName] nvarchar,
    [SubjectId] integer,
    [StandardId] integer,
    [EnglishName] nvarchar
);

-- TopicMaster: mirror: written by CheckAndInsertIfDataNotExistInBackUp (valdaZa.cs:820-845); no BackUp.db query reads it
CREATE TABLE [TopicMaster] (
    [TopicId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ChapterId] integer,
    [TopicName] nvarchar,
    [StandardId] integer,
    [SubjectId] integer,
    [OrderNo] integer,
    [IsActive] bit,
    [IsDemo] bit,
    [VideoPath] varchar(8000) COLLATE NOCASE
);

-- AssessmentMaster: mirror: joined by ExecuteGrid AssessmentList (valdaZa.cs:950-951); nothing copies rows into it
CREATE TABLE [AssessmentMaster] (
    [TopicId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TopicName] nvarchar,
    [StandardId] integer,
    [SubjectId] integer,
    [ChapterId] integer,
    [VideoPath] varchar(8000) COLLATE NOCASE,
    [TopicDetail] nvarchar,
    [TopicVideoPath] varchar(8000) COLLATE NOCASE,
    [IsDemo] bit
);
