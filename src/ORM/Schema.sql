CREATE TABLE [dbo].[COUNTStackerReport] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NOT NULL,
    [status] INT NOT NULL,
    [createtime] DATETIME NULL,
    [finishtime] DATETIME NULL,
    [isfinished] INT NOT NULL
)
CREATE TABLE [dbo].[DEVAlert] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NULL,
    [type] INT NOT NULL,
    [equipid] NVARCHAR(50) NULL,
    [alertcode] NVARCHAR(50) NULL,
    [alertname] NVARCHAR(100) NULL,
    [isfinished] INT NOT NULL,
    [eventcode] INT NOT NULL,
    [createtime] DATETIME NULL,
    [finishtime] DATETIME NULL
)
CREATE TABLE [dbo].[InOutStorageDetail] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [formplaceid] INT NOT NULL,
    [fromplacecode] NVARCHAR(20) NOT NULL,
    [toplaceid] INT NULL,
    [toplacecode] NVARCHAR(20) NULL,
    [createtime] DATETIME NOT NULL,
    [updatetime] DATETIME NULL,
    [type] INT NOT NULL,
    [equipid] INT NULL,
    [equipname] NVARCHAR(50) NULL,
    [materialid] INT NULL,
    [materialcode] NVARCHAR(50) NULL
)
CREATE TABLE [dbo].[LOGERRORFailSentMessage] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [url] NVARCHAR(200) NOT NULL,
    [requeststr] NVARCHAR(MAX) NULL,
    [retrytimes] INT NOT NULL,
    [isok] INT NOT NULL,
    [ismailed] INT NOT NULL,
    [createtime] DATETIME NOT NULL,
    [updatetime] DATETIME NOT NULL,
    [resmsg] NVARCHAR(200) NULL
)
CREATE TABLE [dbo].[LOGOperation] (
    [wbdatalogid] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [wblogtype] INT NULL,
    [wblogdate] DATETIME NULL,
    [wblogaccount] NVARCHAR(50) NULL,
    [wbusername] NVARCHAR(50) NULL,
    [wbuseripaddress] NVARCHAR(50) NULL,
    [wblogtxt] NVARCHAR(255) NULL,
    [log_backup1] NVARCHAR(50) NULL,
    [log_backup2] NVARCHAR(50) NULL,
    [log_backup3] NVARCHAR(50) NULL
)
CREATE TABLE [dbo].[LOGReceiveMsgLog] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [type] INT NOT NULL,
    [interfacename] NVARCHAR(100) NOT NULL,
    [requeststr] NVARCHAR(MAX) NULL,
    [responsestr] NVARCHAR(MAX) NULL,
    [receivetime] DATETIME NOT NULL,
    [remark] NVARCHAR(200) NULL
)
CREATE TABLE [dbo].[LOGSendMsgLog] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [interfacename] NVARCHAR(100) NOT NULL,
    [requeststr] NVARCHAR(MAX) NULL,
    [responsestr] NVARCHAR(MAX) NULL,
    [sendtime] DATETIME NOT NULL,
    [remark] NVARCHAR(200) NULL,
    [type] INT NOT NULL
)
