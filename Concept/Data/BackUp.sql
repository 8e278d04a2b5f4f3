-- Data\BackUp.db: results, usage log, saved papers and paper templates, and the tables their queries join.
-- BackUp.db is this file run into a new SQLite database opened with the program's SQLite password.

-- ResultMaster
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

-- DetailResultMaster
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

-- AnalysisMaster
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

-- PaperMaster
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

-- TemplateMaster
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

-- TemplateITMMst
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

-- StandardMaster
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

-- SubjectMaster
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

-- ChapterMaster
CREATE TABLE [ChapterMaster] (
    [ChapterId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ChapterName] nvarchar,
    [SubjectId] integer,
    [StandardId] integer,
    [OrderNo] integer,
    [IsActive] bit,
    [ChapterCode] nvarchar
);

-- QuestionTypeMst
CREATE TABLE [QuestionTypeMst] (
    [QTypeId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [QTypeName] nvarchar,
    [SubjectId] integer,
    [StandardId] integer,
    [EnglishName] nvarchar
);

-- TopicMaster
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

-- AssessmentMaster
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
