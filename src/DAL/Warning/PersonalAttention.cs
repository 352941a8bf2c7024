/*
 * Reads and writes the PersonalAttention table through SqliteTable, with Search filtering by
 * column position.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///个人设置
    /// </summary>
    public class PersonalAttention : SqliteTable<Model.Warning.PersonalAttention>, IPersonalAttention
    {
        /// <summary>
        /// PersonalAttentionId is the key that Add fills when it is Guid.Empty. The other columns
        /// follow Search's parameter order.
        /// </summary>
        public PersonalAttention()
            : base("PersonalAttention", "PersonalAttentionId", "Type_ID", "UserID", "IsAttention", "Add_Time")
        {
        }

        public List<T> Search<T>(Guid? PersonalAttentionId, Guid? Type_ID, string UserID, int? IsAttention,
            DateTime? Add_Time, PageInfo pageInfo) where T : Model.Warning.PersonalAttention, new()
        {
            // Null arguments are left out of the WHERE clause. A pageInfo adds LIMIT PageSize
            // OFFSET (PageIndex - 1) * PageSize.
            return SearchWhere<T>(pageInfo, PersonalAttentionId, Type_ID, UserID, IsAttention, Add_Time);
        }
    }
}
