namespace TortaVia.NetTrmp.Notification.Model.Warning
{
    /// <summary>
    /// 接收类型: a company notice is 1
    /// </summary>
    public enum WarnRecipientTypeEnum
    {
        PersonalMessage = 0
    }
}
