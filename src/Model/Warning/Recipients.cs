/*
 * Holds one row linking a person notice to one user.
 */
using System;

namespace TortaVia.NetTrmp.Notification.Model.Warning
{
    /// <summary>
    ///消息接收人
    /// </summary>
    public class Recipients
    {
        public Guid RecipientsId { get; set; }
        public Guid MessageId { get; set; }
        /// <summary>
        /// This is matched against the current user when a person notice is listed.
        /// </summary>
        public string UserId { get; set; }
        public DateTime AddTime { get; set; }
        public int DelSign { get; set; }
    }
}
