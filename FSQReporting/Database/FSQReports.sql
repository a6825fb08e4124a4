-- FSQ Reports database: settings and saved reports.
CREATE TABLE [dbo].[Configuration] (
	[config_name] nvarchar(255) NOT NULL,
	[config_type] nvarchar(255) NOT NULL,
	[config_value] ntext NULL
)
GO

CREATE TABLE [dbo].[SavedReports] (
	[report_id] int IDENTITY(1,1) NOT NULL,
	[report_type] nvarchar(255) NOT NULL,
	[report_creationdate] datetime NOT NULL,
	[report_sourcevolume] nvarchar(50) NULL,
	[report_filesystemreader] nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[SavedReportBuckets] (
	[bucket_id] int IDENTITY(1,1) NOT NULL,
	[report_id] int NOT NULL,
	[bucket_displayname] nvarchar(255) NULL,
	[bucket_cookie] int NULL,
	[bucket_datasize] nvarchar(255) NULL,
	[bucket_objectcount] nvarchar(255) NULL,
	[bucket_aggregateddatasize] nvarchar(255) NULL,
	[bucket_aggregatedobjectcount] nvarchar(255) NULL
)
GO
