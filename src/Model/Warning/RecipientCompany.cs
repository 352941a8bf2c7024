/*
 * Holds one row linking a company notice to a company.
 */
using System;

namespace TortaVia.NetTrmp.Notification.Model.Warning
{
    /// <summary>
    ///消息单位
    /// </summary>
    public class RecipientCompany
    {
        public Guid RecipientCompanyId { get; set; }
        public Guid MessageId { get; set; }
        /// <summary>
        /// This is compared with the current company when a company notice is listed.
        /// </summary>
        public string CompanyId { get; set; }
        public DateTime AddTime { get; set; }
        public int DelSign { get; set; }
    }
}
