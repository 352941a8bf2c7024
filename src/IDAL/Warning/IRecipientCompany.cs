/*
 * Sets out the data operations for the companies that a company notice is sent to.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.IDAL.Warning
{
    /// <summary>
    ///消息单位
    /// </summary>
    public interface IRecipientCompany
    {
        /// <summary>
        /// When RecipientCompanyId is Guid.Empty, the DAL class writes a new Guid into the model
        /// before inserting.
        /// </summary>
        bool Add(Model.Warning.RecipientCompany model);

        /// <summary>
        /// Rewrites every column of the row that has the model's RecipientCompanyId.
        /// </summary>
        bool Update(Model.Warning.RecipientCompany model);

        bool Delete(Guid RecipientCompanyId);

        /// <summary>
        /// Each non-null argument must equal its column, and the page, when given, is taken in
        /// insertion order.
        /// </summary>
        List<T> Search<T>(Guid? RecipientCompanyId, Guid? Message_ID, string CompanyID, DateTime? Add_Time,
            int? Del_Sign, PageInfo pageInfo) where T : Model.Warning.RecipientCompany, new();

        /// <summary>
        /// Removes every company recipient of the notice.
        /// </summary>
        bool DeleteByMessage(Guid messageId);
    }
}
