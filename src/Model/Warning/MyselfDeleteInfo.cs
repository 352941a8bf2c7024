/*
 * Holds one row recording that a user dismissed a company notice.
 */
using System;

namespace TortaVia.NetTrmp.Notification.Model.Warning
{
    /// <summary>
    ///消息删除记录
    /// </summary>
    public class MyselfDeleteInfo
    {
        /// <summary>
        /// This is the key. Add assigns a new Guid when it is empty.
        /// </summary>
        public Guid DeleteId { get; set; }
        public Guid MessageId { get; set; }
        public string UserId { get; set; }
        public DateTime AddTime { get; set; }
    }
}
