-- Data\Concept.db: the content catalogue, the school and login records and MasterTable; the template
-- of every school workspace and of every MCQ export.
-- Concept.db is this file run into a new SQLite database opened with the program's SQLite password,
-- then given the default list columns (eDataGridColumns).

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

-- Subject
CREATE TABLE [Subject] (
    [SubjectId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [SubjectName] nvarchar,
    [StandardId] integer,
    [PWKey] varchar(250) COLLATE NOCASE,
    [OrderNo] integer
);

-- Chapter
CREATE TABLE [Chapter] (
    [ChapterId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ChapterName] nvarchar,
    [SubjectId] integer,
    [OrderNo] integer,
    [IsDemo] varchar(5) COLLATE NOCASE
);

-- Topic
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

-- SchoolMaster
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

-- ResourceMst
CREATE TABLE [ResourceMst] (
    [DBVersion] varchar(50) COLLATE NOCASE,
    [CompanyName] nvarchar,
    [Website] nvarchar,
    [Timing] integer DEFAULT 0,
    [LoginReq] bit
);

-- AppTeacherMaster
CREATE TABLE [AppTeacherMaster] (
    [TeacherId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [UserName] nvarchar,
    [Password] nvarchar,
    [MacAddress] varchar(250) COLLATE NOCASE
);

-- eDataGridColumns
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

-- MasterTable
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

-- StandardMaster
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

-- SubjectMaster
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

-- QuestionTypeMst
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'QTypeId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'QTypeName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionTypeMst', 'EnglishName', 'nvarchar', -1, NULL, NULL, 0, 0);

-- ChapterMaster
INSERT INTO MasterTable VALUES ('ChapterMaster', 'ChapterId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'ChapterName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'OrderNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('ChapterMaster', 'ChapterCode', 'nvarchar', -1, NULL, NULL, 0, 0);

-- TopicMaster
INSERT INTO MasterTable VALUES ('TopicMaster', 'TopicId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('TopicMaster', 'ChapterId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'TopicName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'OrderNo', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'IsDemo', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TopicMaster', 'VideoPath', 'varchar', -1, NULL, NULL, 0, 0);

-- Topic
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

-- AssessmentMaster
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'TopicId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'TopicName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'ChapterId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'VideoPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'TopicDetail', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'TopicVideoPath', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('AssessmentMaster', 'IsDemo', 'bit', NULL, NULL, NULL, 0, 0);

-- QuestionMaster
INSERT INTO MasterTable VALUES ('QuestionMaster', 'TopicId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'TopicName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'TopicDetail', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'ChapterId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('QuestionMaster', 'QTypeId', 'int', NULL, 10, 0, 0, 0);

-- ImportQuestionMaster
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

-- LoginMaster
INSERT INTO MasterTable VALUES ('LoginMaster', 'UID', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('LoginMaster', 'UserName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('LoginMaster', 'Password', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('LoginMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);

-- SchoolSetup
INSERT INTO MasterTable VALUES ('SchoolSetup', 'LanguageName', 'varchar', 50, NULL, NULL, 0, 0);

-- ReportSetup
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

-- eDataGridColumns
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

-- FormatMaster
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

-- DisplayFormat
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

-- TempFormatMaster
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

-- TempDisplayFormat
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

-- ResultMaster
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

-- DetailResultMaster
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

-- AnalysisMaster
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

-- PaperMaster
INSERT INTO MasterTable VALUES ('PaperMaster', 'PaperId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('PaperMaster', 'PaperDate', 'datetime', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'LanguageName', 'varchar', 50, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'ChapterId', 'varchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'QuestionPaper', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('PaperMaster', 'WithAnswer', 'bit', NULL, NULL, NULL, 0, 0);

-- TemplateMaster
INSERT INTO MasterTable VALUES ('TemplateMaster', 'TemplateId', 'int', NULL, 10, 0, 1, 1);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'TemplateName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'ETemplateName', 'nvarchar', -1, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'TotalMarks', 'float', NULL, 53, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'TotalQuestion', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'IsActive', 'bit', NULL, NULL, NULL, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'StandardId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'SubjectId', 'int', NULL, 10, 0, 0, 0);
INSERT INTO MasterTable VALUES ('TemplateMaster', 'ChapterId', 'varchar', -1, NULL, NULL, 0, 0);

-- TemplateITMMst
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

-- ResourceMst
INSERT INTO ResourceMst (DBVersion, CompanyName, Website, Timing) VALUES ('1', NULL, NULL, 0);
