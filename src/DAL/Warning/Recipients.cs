using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///消息接收人
    /// </summary>
    public class Recipients : IRecipients
    {
        private static readonly SqliteTable<Model.Warning.Recipients> table = new SqliteTable<Model.Warning.Recipients>("Recipients",
            "RecipientsId", "Message_ID", "UserID", "Add_Time", "Del_Sign");

        public bool Add(Model.Warning.Recipients model)
        {
            return table.Add(model);
        }

        public bool Update(Model.Warning.Recipients model)
        {
            return table.Update(model);
        }

        public bool Delete(Guid RecipientsId)
        {
            return table.Delete(RecipientsId);
        }

        public List<T> Search<T>(Guid? RecipientsId, Guid? Message_ID, string UserID, DateTime? Add_Time,
            int? Del_Sign, PageInfo pageInfo) where T : Model.Warning.Recipients, new()
        {
            return table.Search<T>(pageInfo, RecipientsId, Message_ID, UserID, Add_Time, Del_Sign);
        }

        public bool DeleteByMessageID(Guid messageId, string userId)
        {
            return table.Delete(null, messageId, userId);
        }
    }
}
