using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.IDAL.Warning
{
    /// <summary>
    ///消息接收人
    /// </summary>
    public interface IRecipients
    {
        bool Add(Model.Warning.Recipients model);

        bool Update(Model.Warning.Recipients model);

        bool Delete(Guid RecipientsId);

        List<T> Search<T>(Guid? RecipientsId, Guid? Message_ID, string UserID, DateTime? Add_Time,
            int? Del_Sign, PageInfo pageInfo) where T : Model.Warning.Recipients, new();

        /// <summary>
        /// Removes the notice's person recipients: the user's rows, or every row when userId is null.
        /// </summary>
        bool DeleteByMessageID(Guid messageId, string userId);
    }
}
