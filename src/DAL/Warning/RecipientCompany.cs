/*
 * Reads and writes the RecipientCompany table, whose rows let a company notice reach the users of
 * that company.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///消息单位
    /// </summary>
    public class RecipientCompany : SqliteTable<Model.Warning.RecipientCompany>, IRecipientCompany
    {
        /// <summary>
        /// Message_ID must stay second, because DeleteByMessage filters by that position.
        /// </summary>
        public RecipientCompany()
            : base("RecipientCompany", "RecipientCompanyId", "Message_ID", "CompanyID", "Add_Time", "Del_Sign")
        {
        }

        public List<T> Search<T>(Guid? RecipientCompanyId, Guid? Message_ID, string CompanyID, DateTime? Add_Time,
            int? Del_Sign, PageInfo pageInfo) where T : Model.Warning.RecipientCompany, new()
        {
            return SearchWhere<T>(pageInfo, RecipientCompanyId, Message_ID, CompanyID, Add_Time, Del_Sign);
        }

        /// <summary>
        /// Returns false when the notice has no company rows.
        /// </summary>
        public bool DeleteByMessage(Guid messageId)
        {
            // The null key filter drops out, giving WHERE Message_ID = @p1, so every company row
            // of the notice is removed.
            return DeleteWhere(null, messageId);
        }
    }
}
