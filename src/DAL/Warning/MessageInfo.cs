/*
 * Reads and writes the MessageInfo table through SqliteTable. Search maps its typed filters onto
 * the columns by position. The two listing queries share the OpenForUser predicate, which binds
 * the user to @p0 and the company to @p1, so any further value starts at @p2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///消息详细信息
    /// </summary>
    public class MessageInfo : SqliteTable<Model.Warning.MessageInfo>, IMessageInfo
    {
        /// <summary>
        /// The column order must match Search's parameter order, because SearchWhere pairs filter i
        /// with column i. Each column maps to the property with its underscores removed, for
        /// example Message_ID to MessageId.
        /// </summary>
        public MessageInfo()
            : base("MessageInfo", "Message_ID", "Proj_ID", "Type_ID", "Message_Title", "Message_Content", "Url", "Handle_Status", "Recipient_Type",
                "Start_Time", "End_Time", "Finish_Time", "Creator", "Add_Time", "Handle_Time", "Cancel_Time")
        {
        }

        /// <summary>
        /// A notice m that is open (HandleStart) and reaches the user @p0: a person notice through
        /// the user's Recipients row, a company notice through a RecipientCompany row of the company
        /// @p1 that the user has not dismissed.
        /// </summary>
        private const string OpenForUser = @"m.Handle_Status = 0 AND (
            (m.Recipient_Type = 0 AND EXISTS (SELECT 1 FROM Recipients r WHERE r.Message_ID = m.Message_ID AND r.UserID = @p0))
            OR (m.Recipient_Type = 1 AND EXISTS (SELECT 1 FROM RecipientCompany c WHERE c.Message_ID = m.Message_ID AND c.CompanyID = @p1)
                AND NOT EXISTS (SELECT 1 FROM MyselfDeleteInfo d WHERE d.Message_ID = m.Message_ID AND d.UserID = @p0)))";

        public List<T> Search<T>(Guid? Message_ID, Guid? Proj_ID, Guid? Type_ID, string Message_Title, string Message_Content,
            string Url, int? Handle_Status, int? Recipient_Type, DateTime? Start_Time, DateTime? End_Time,
            DateTime? Finish_Time, string Creator, DateTime? Add_Time, DateTime? Handle_Time, DateTime? Cancel_Time,
            PageInfo pageInfo) where T : Model.Warning.MessageInfo, new()
        {
            // Null filters drop out. For example, setting only Type_ID and Handle_Status 0 gives
            // WHERE Type_ID = @p2 AND Handle_Status = @p6.
            return SearchWhere<T>(pageInfo, Message_ID, Proj_ID, Type_ID, Message_Title, Message_Content, Url, Handle_Status,
                Recipient_Type, Start_Time, End_Time, Finish_Time, Creator, Add_Time, Handle_Time, Cancel_Time);
        }

        public DataTable GetMessageInfo(string sCurUserID, string sCurCompanyID, string sMessageType_ID)
        {
            // Guid.Parse throws a FormatException for a type id that is not a Guid. The id is
            // passed third so that it binds to @p2. Rows come newest first.
            return DbHelperSQLite.Query($"SELECT m.* FROM MessageInfo m WHERE m.Type_ID = @p2 AND {OpenForUser} ORDER BY m.Add_Time DESC",
                sCurUserID, sCurCompanyID, Guid.Parse(sMessageType_ID));
        }

        public DataTable GetMessageInfoWithNum(string sCurUserID, string sCurCompanyID)
        {
            // A company notice counts only while the user has no MyselfDeleteInfo row for it.
            // Types with no open notice are left out, and equal counts are ordered by Type_Code.
            return DbHelperSQLite.Query($@"SELECT t.Type_ID, t.Type_Code, t.Show_Name, t.Url, COUNT(*) AS Num
                FROM MessageInfo m JOIN MessageType t ON t.Type_ID = m.Type_ID WHERE {OpenForUser}
                GROUP BY t.Type_ID, t.Type_Code, t.Show_Name, t.Url ORDER BY Num DESC, t.Type_Code",
                sCurUserID, sCurCompanyID);
        }
    }
}
