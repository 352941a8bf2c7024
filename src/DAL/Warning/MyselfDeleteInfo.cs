/*
 * Reads and writes the MyselfDeleteInfo table, which holds one row per notice a user has
 * dismissed.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///消息删除记录
    /// </summary>
    public class MyselfDeleteInfo : SqliteTable<Model.Warning.MyselfDeleteInfo>, IMyselfDeleteInfo
    {
        /// <summary>
        /// DeleteId is the key. Message_ID is second, and the delete below depends on that
        /// position.
        /// </summary>
        public MyselfDeleteInfo()
            : base("MyselfDeleteInfo", "DeleteId", "Message_ID", "UserID", "Add_Time")
        {
        }

        public List<T> Search<T>(Guid? DeleteId, Guid? Message_ID, string UserID, DateTime? Add_Time,
            PageInfo pageInfo) where T : Model.Warning.MyselfDeleteInfo, new()
        {
            return SearchWhere<T>(pageInfo, DeleteId, Message_ID, UserID, Add_Time);
        }

        /// <summary>
        /// Returns true when at least one row was removed.
        /// </summary>
        public bool DeleteByMessageID(Guid messageId)
        {
            // The null first filter skips the key, so this runs DELETE ... WHERE Message_ID = @p1
            // and clears the rows of every user.
            return DeleteWhere(null, messageId);
        }
    }
}
