/*
 * Holds one user's setting for one notice type.
 */
using System;

namespace TortaVia.NetTrmp.Notification.Model.Warning
{
    /// <summary>
    ///个人设置
    /// </summary>
    public class PersonalAttention
    {
        /// <summary>
        /// This is the key. A Guid.Empty value is replaced with a new Guid on Add.
        /// </summary>
        public Guid PersonalAttentionId { get; set; }
        public Guid TypeId { get; set; }
        public string UserId { get; set; }
        public int IsAttention { get; set; }
        public DateTime AddTime { get; set; }
    }
}
