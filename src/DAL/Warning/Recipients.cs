/*
 * Reads and writes the Recipients table, whose rows let a person notice reach one user.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///消息接收人
    /// </summary>
    public class Recipients : SqliteTable<Model.Warning.Recipients>, IRecipients
    {
        /// <summary>
        /// The positions matter: Message_ID is second and UserID third, as DeleteByMessageID relies
        /// on.
        /// </summary>
        public Recipients()
            : base("Recipients", "RecipientsId", "Message_ID", "UserID", "Add_Time", "Del_Sign")
        {
        }

        public List<T> Search<T>(Guid? RecipientsId, Guid? Message_ID, string UserID, DateTime? Add_Time,
            int? Del_Sign, PageInfo pageInfo) where T : Model.Warning.Recipients, new()
        {
            return SearchWhere<T>(pageInfo, RecipientsId, Message_ID, UserID, Add_Time, Del_Sign);
        }

        public bool DeleteByMessageID(Guid messageId, string userId)
        {
            // The key filter is null and drops out. With a userId the clause is Message_ID = @p1
            // AND UserID = @p2; with a null userId only the Message_ID test remains.
            return DeleteWhere(null, messageId, userId);
        }
    }
}
