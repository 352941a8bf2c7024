/*
 * Holds one row of MessageType. Its properties match the columns once the underscores are removed.
 */
using System;

namespace TortaVia.NetTrmp.Notification.Model.Warning
{
    /// <summary>
    ///预警类别
    /// </summary>
    public class MessageType
    {
        /// <summary>
        /// This is the key that MessageInfo.TypeId refers to.
        /// </summary>
        public Guid TypeId { get; set; }
        /// <summary>
        /// The number of the WarningTypeEnum member
        /// </summary>
        public int TypeCode { get; set; }
        public string TypeName { get; set; }
        /// <summary>
        /// This is the name that GetMessageInfoWithNum returns for each type.
        /// </summary>
        public string ShowName { get; set; }
        public string Url { get; set; }
        public int PostBackStatus { get; set; }
        public int ShowType { get; set; }
        public DateTime AddTime { get; set; }
        /// <summary>
        /// This is the only nullable date of the type; NULL is read back as null.
        /// </summary>
        public DateTime? UpdateTime { get; set; }
        public int DelSign { get; set; }
        public string Creator { get; set; }
    }
}
