using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.DAL.Warning
{
    /// <summary>
    ///消息单位
    /// </summary>
    public class RecipientCompany : IRecipientCompany
    {
        private static readonly SqliteTable<Model.Warning.RecipientCompany> table = new SqliteTable<Model.Warning.RecipientCompany>("RecipientCompany",
            "RecipientCompanyId", "Message_ID", "CompanyID", "Add_Time", "Del_Sign");

        public bool Add(Model.Warning.RecipientCompany model)
        {
            return table.Add(model);
        }

        public bool Update(Model.Warning.RecipientCompany model)
        {
            return table.Update(model);
        }

        public bool Delete(Guid RecipientCompanyId)
        {
            return table.Delete(RecipientCompanyId);
        }

        public List<T> Search<T>(Guid? RecipientCompanyId, Guid? Message_ID, string CompanyID, DateTime? Add_Time,
            int? Del_Sign, PageInfo pageInfo) where T : Model.Warning.RecipientCompany, new()
        {
            return table.Search<T>(pageInfo, RecipientCompanyId, Message_ID, CompanyID, Add_Time, Del_Sign);
        }

        public bool DeleteByMessage(Guid messageId)
        {
            return table.Delete(null, messageId);
        }
    }
}
