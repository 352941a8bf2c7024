using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///消息删除记录
    /// </summary>
    public class MyselfDeleteInfo : IMyselfDeleteInfo
    {
        private static readonly SqliteTable<Model.Warning.MyselfDeleteInfo> table = new SqliteTable<Model.Warning.MyselfDeleteInfo>("MyselfDeleteInfo",
            "DeleteId", "Message_ID", "UserID", "Add_Time");

        public bool Add(Model.Warning.MyselfDeleteInfo model)
        {
            return table.Add(model);
        }

        public bool Update(Model.Warning.MyselfDeleteInfo model)
        {
            return table.Update(model);
        }

        public bool Delete(Guid DeleteId)
        {
            return table.Delete(DeleteId);
        }

        public List<T> Search<T>(Guid? DeleteId, Guid? Message_ID, string UserID, DateTime? Add_Time,
            PageInfo pageInfo) where T : Model.Warning.MyselfDeleteInfo, new()
        {
            return table.Search<T>(pageInfo, DeleteId, Message_ID, UserID, Add_Time);
        }

        public bool DeleteByMessageID(Guid messageId)
        {
            return table.Delete(null, messageId);
        }
    }
}
