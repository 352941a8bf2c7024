/*
 * Sets out the data operations for users' dismissal records of company notices.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.IDAL.Warning
{
    /// <summary>
    ///消息删除记录
    /// </summary>
    public interface IMyselfDeleteInfo
    {
        /// <summary>
        /// When DeleteId is Guid.Empty, the DAL class assigns a new Guid to the model before
        /// inserting.
        /// </summary>
        bool Add(Model.Warning.MyselfDeleteInfo model);

        /// <summary>
        /// Overwrites every column of the row whose DeleteId matches, and returns false when no row
        /// has it.
        /// </summary>
        bool Update(Model.Warning.MyselfDeleteInfo model);

        bool Delete(Guid DeleteId);

        List<T> Search<T>(Guid? DeleteId, Guid? Message_ID, string UserID, DateTime? Add_Time,
            PageInfo pageInfo) where T : Model.Warning.MyselfDeleteInfo, new();

        /// <summary>
        /// Removes every user's record of the notice.
        /// </summary>
        bool DeleteByMessageID(Guid messageId);
    }
}
