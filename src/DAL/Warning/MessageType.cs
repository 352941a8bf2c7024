/*
 * Reads and writes the MessageType table through SqliteTable, and Search filters its columns by
 * position.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///预警类别
    /// </summary>
    public class MessageType : SqliteTable<Model.Warning.MessageType>, IMessageType
    {
        /// <summary>
        /// Type_ID must stay first as the key. The other columns follow Search's parameter order.
        /// </summary>
        public MessageType()
            : base("MessageType", "Type_ID", "Type_Code", "Type_Name", "Show_Name", "Url", "PostBack_Status", "Show_Type", "Add_Time", "Update_Time",
                "Del_Sign", "Creator")
        {
        }

        public List<T> Search<T>(Guid? Type_ID, int? Type_Code, string Type_Name, string Show_Name, string Url,
            int? PostBack_Status, int? Show_Type, DateTime? Add_Time, DateTime? Update_Time, int? Del_Sign,
            string Creator, PageInfo pageInfo) where T : Model.Warning.MessageType, new()
        {
            // Each non-null argument becomes an equality test on the column at the same position,
            // and all the tests are joined with AND.
            return SearchWhere<T>(pageInfo, Type_ID, Type_Code, Type_Name, Show_Name, Url, PostBack_Status, Show_Type, Add_Time,
                Update_Time, Del_Sign, Creator);
        }
    }
}
