/*
 * Handling state of a notice; the tests store 1 once it is handled.
 */
namespace TortaVia.NetTrmp.Notification.Model.Warning
{
    /// <summary>
    /// 处理状态
    /// </summary>
    public enum WarnHandleStatusEnum
    {
        HandleStart = 0,
        HandleFinish = 1
    }
}
