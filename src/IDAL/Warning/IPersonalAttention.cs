/*
 * Sets out the data operations for each user's setting on one notice type.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.IDAL.Warning
{
    /// <summary>
    ///个人设置
    /// </summary>
    public interface IPersonalAttention
    {
        /// <summary>
        /// When PersonalAttentionId is Guid.Empty, the DAL class sets a new Guid on the model
        /// before inserting.
        /// </summary>
        bool Add(Model.Warning.PersonalAttention model);

        bool Update(Model.Warning.PersonalAttention model);

        bool Delete(Guid PersonalAttentionId);

        /// <summary>
        /// Null arguments do not filter, so passing all nulls and no pageInfo returns every row.
        /// </summary>
        List<T> Search<T>(Guid? PersonalAttentionId, Guid? Type_ID, string UserID, int? IsAttention,
            DateTime? Add_Time, PageInfo pageInfo) where T : Model.Warning.PersonalAttention, new();
    }
}
