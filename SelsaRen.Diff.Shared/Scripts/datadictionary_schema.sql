-- Tables that hold exported schema comparison results: one row per comparison job, one per
-- compared object, and the differences and warnings of each object.
IF OBJECT_ID(N'[dbo].[SchemaComparisonJob]', N'U') IS NULL
CREATE TABLE [dbo].[SchemaComparisonJob] (
    [ComparisonJobID] int IDENTITY(1, 1) NOT NULL CONSTRAINT [PK_SchemaComparisonJob] PRIMARY KEY,
    [SourceTypeDescription] nvarchar(50) NULL,
    [DestinationTypeDescription] nvarchar(50) NULL,
    [SourceServer] nvarchar(256) NULL,
    [SourceServerVersion] nvarchar(50) NULL,
    [SourceUsername] nvarchar(256) NULL,
    [SourceDatabase] nvarchar(256) NULL,
    [SourceScType] nvarchar(100) NULL,
    [SourceScRepo] nvarchar(1000) NULL,
    [SourceScUser] nvarchar(256) NULL,
    [SourceScRepoVersion] nvarchar(100) NULL,
    [SourceBackupPath] nvarchar(1000) NULL,
    [SourceScriptFolder] nvarchar(1000) NULL,
    [SourceSnapshot] nvarchar(1000) NULL,
    [DestinationServer] nvarchar(256) NULL,
    [DestinationServerVersion] nvarchar(50) NULL,
    [DestinationUsername] nvarchar(256) NULL,
    [DestinationDatabase] nvarchar(256) NULL,
    [DestinationScType] nvarchar(100) NULL,
    [DestinationScRepo] nvarchar(1000) NULL,
    [DestinationScUser] nvarchar(256) NULL,
    [DestinationScRepoVersion] nvarchar(100) NULL,
    [DestinationBackupPath] nvarchar(1000) NULL,
    [DestinationScriptFolder] nvarchar(1000) NULL,
    [DestinationSnapshot] nvarchar(1000) NULL,
    [Options] nvarchar(max) NULL,
    [ToolVersion] nvarchar(100) NULL,
    [SyncScript] nvarchar(max) NULL,
    [ModificationTime] datetime NOT NULL CONSTRAINT [DF_SchemaComparisonJob_ModificationTime] DEFAULT (GETDATE())
);
GO
IF OBJECT_ID(N'[dbo].[SchemaComparisonDetails]', N'U') IS NULL
CREATE TABLE [dbo].[SchemaComparisonDetails] (
    [ObjectID] int IDENTITY(1, 1) NOT NULL CONSTRAINT [PK_SchemaComparisonDetails] PRIMARY KEY,
    [ComparisonJobID] int NOT NULL CONSTRAINT [FK_SchemaComparisonDetails_Job] REFERENCES [dbo].[SchemaComparisonJob] ([ComparisonJobID]),
    [ObjectType] nvarchar(100) NULL,
    [ObjectName1] nvarchar(256) NULL,
    [ObjectName2] nvarchar(256) NULL,
    [ObjectOwner1] nvarchar(256) NULL,
    [ObjectOwner2] nvarchar(256) NULL,
    [ObjectID1] int NULL,
    [ObjectID2] int NULL,
    [DiffType] nvarchar(10) NULL,
    [SourceDDL] nvarchar(max) NULL,
    [DestinationDDL] nvarchar(max) NULL,
    [SyncScript] nvarchar(max) NULL,
    [ModificationTime] datetime NOT NULL CONSTRAINT [DF_SchemaComparisonDetails_ModificationTime] DEFAULT (GETDATE())
);
GO
IF OBJECT_ID(N'[dbo].[SchemaComparisonObjectDiffs]', N'U') IS NULL
CREATE TABLE [dbo].[SchemaComparisonObjectDiffs] (
    [ObjectDiffID] int IDENTITY(1, 1) NOT NULL CONSTRAINT [PK_SchemaComparisonObjectDiffs] PRIMARY KEY,
    [AffectedObjectID] int NULL CONSTRAINT [FK_SchemaComparisonObjectDiffs_Object] REFERENCES [dbo].[SchemaComparisonDetails] ([ObjectID]),
    [ObjectID1] int NULL,
    [ObjectID2] int NULL,
    [DiffDescription] nvarchar(1000) NULL,
    [ModificationTime] datetime NOT NULL CONSTRAINT [DF_SchemaComparisonObjectDiffs_ModificationTime] DEFAULT (GETDATE())
);
GO
IF OBJECT_ID(N'[dbo].[SchemaComparisonWarnings]', N'U') IS NULL
CREATE TABLE [dbo].[SchemaComparisonWarnings] (
    [WarningID] int IDENTITY(1, 1) NOT NULL CONSTRAINT [PK_SchemaComparisonWarnings] PRIMARY KEY,
    [AffectedObjectID] int NULL CONSTRAINT [FK_SchemaComparisonWarnings_Object] REFERENCES [dbo].[SchemaComparisonDetails] ([ObjectID]),
    [AffectedObjectName] nvarchar(512) NULL,
    [WarningLevelDescription] nvarchar(50) NULL,
    [WarningLevel] int NULL,
    [WarningCaption] nvarchar(1000) NULL,
    [WarningDescription] nvarchar(max) NULL,
    [ModificationTime] datetime NOT NULL CONSTRAINT [DF_SchemaComparisonWarnings_ModificationTime] DEFAULT (GETDATE())
);
GO
