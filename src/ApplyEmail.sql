-- The tables of the ApplyEmail database that SQL_Class uses. On SQL Server, run this file in an empty
-- ApplyEmail database; the SQL Server stand-in (stubs/SqlServer) applies it to a new database file.
CREATE TABLE InfoTable (
    ID int identity(1,1) primary key,
    University nvarchar(200),
    Email_address nvarchar(200),
    Professor nvarchar(200),
    RI nvarchar(200),
    RegDate date,
    MoreDesc nvarchar(4000)
);
CREATE TABLE DeadDateTable (ID int, DeadDate date);
CREATE TABLE DueDateTable (ID int, DueDate date);
CREATE TABLE SentDateTable (ID int, SentDate date);
CREATE TABLE ReceiveDateTable (ID int, ReceiveDate date);
CREATE TABLE EmailStatusTable (ID int, StatusID int);
CREATE TABLE StatusTable (StatusID int primary key, Status nvarchar(50));
-- StatusID 0 is "no status": sql_ChangeStatus deletes the status row for it.
INSERT INTO StatusTable (StatusID, Status) VALUES
    (0, N'No status'), (1, N'Waiting'), (2, N'Replied'), (3, N'Accepted'), (4, N'Rejected');
