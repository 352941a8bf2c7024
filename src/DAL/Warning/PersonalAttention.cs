using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///个人设置
    /// </summary>
    public class PersonalAttention : IPersonalAttention
    {
        private static readonly SqliteTable<Model.Warning.PersonalAttention> table = new SqliteTable<Model.Warning.PersonalAttention>("PersonalAttention",
            "PersonalAttentionId", "Type_ID", "UserID", "IsAttention", "Add_Time");

        public bool Add(Model.Warning.PersonalAttention model)
        {
            return table.Add(model);
        }

        public bool Update(Model.Warning.PersonalAttention model)
        {
            return table.Update(model);
        }

        public bool Delete(Guid PersonalAttentionId)
        {
            return table.Delete(PersonalAttentionId);
        }

        public List<T> Search<T>(Guid? PersonalAttentionId, Guid? Type_ID, string UserID, int? IsAttention,
            DateTime? Add_Time, PageInfo pageInfo) where T : Model.Warning.PersonalAttention, new()
        {
            return table.Search<T>(pageInfo, PersonalAttentionId, Type_ID, UserID, IsAttention, Add_Time);
        }
    }
}
