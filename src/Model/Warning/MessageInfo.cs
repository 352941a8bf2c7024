/*
 * Holds one row of MessageInfo. Each property name is its column name without underscores, which
 * is how SqliteTable finds it.
 */
using System;

namespace TortaVia.NetTrmp.Notification.Model.Warning
{
    /// <summary>
    ///消息详细信息
    /// </summary>
    public class MessageInfo
    {
        /// <summary>
        /// This is the key. SqliteTable.Add replaces Guid.Empty with a new Guid.
        /// </summary>
        public Guid MessageId { get; set; }
        public Guid ProjId { get; set; }
        /// <summary>
        /// This is the MessageType row that GetMessageInfoWithNum joins on.
        /// </summary>
        public Guid TypeId { get; set; }
        public string MessageTitle { get; set; }
        public string MessageContent { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// WarnHandleStatusEnum
        /// </summary>
        public int HandleStatus { get; set; }
        /// <summary>
        /// 0 for a person notice, 1 for a company notice
        /// </summary>
        public int RecipientType { get; set; }
        /// <summary>
        /// A null is written as a database NULL and read back as null.
        /// </summary>
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? FinishTime { get; set; }
        public string Creator { get; set; }
        /// <summary>
        /// This is the column GetMessageInfo sorts on, newest first.
        /// </summary>
        public DateTime AddTime { get; set; }
        public DateTime? HandleTime { get; set; }
        public DateTime? CancelTime { get; set; }
    }
}
