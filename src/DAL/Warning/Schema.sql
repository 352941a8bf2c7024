-- The notice module's tables, applied by the DAL the first time it opens a database.
-- Guids are kept as text, times as text in ISO form.
CREATE TABLE IF NOT EXISTS MessageType (Type_ID TEXT PRIMARY KEY, Type_Code INTEGER, Type_Name TEXT, Show_Name TEXT,
    Url TEXT, PostBack_Status INTEGER, Show_Type INTEGER, Add_Time TEXT, Update_Time TEXT, Del_Sign INTEGER, Creator TEXT);
CREATE TABLE IF NOT EXISTS MessageInfo (Message_ID TEXT PRIMARY KEY, Proj_ID TEXT, Type_ID TEXT, Message_Title TEXT,
    Message_Content TEXT, Url TEXT, Handle_Status INTEGER, Recipient_Type INTEGER, Start_Time TEXT, End_Time TEXT,
    Finish_Time TEXT, Creator TEXT, Add_Time TEXT, Handle_Time TEXT, Cancel_Time TEXT);
CREATE TABLE IF NOT EXISTS Recipients (RecipientsId TEXT PRIMARY KEY, Message_ID TEXT, UserID TEXT, Add_Time TEXT, Del_Sign INTEGER);
CREATE TABLE IF NOT EXISTS RecipientCompany (RecipientCompanyId TEXT PRIMARY KEY, Message_ID TEXT, CompanyID TEXT, Add_Time TEXT, Del_Sign INTEGER);
CREATE TABLE IF NOT EXISTS MyselfDeleteInfo (DeleteId TEXT PRIMARY KEY, Message_ID TEXT, UserID TEXT, Add_Time TEXT);
CREATE TABLE IF NOT EXISTS PersonalAttention (PersonalAttentionId TEXT PRIMARY KEY, Type_ID TEXT, UserID TEXT, IsAttention INTEGER, Add_Time TEXT);
