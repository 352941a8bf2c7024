namespace TortaVia.NetTrmp.Notification.Model.Warning
{
    /// <summary>
    /// 通知类型: the number is the type code stored in MessageType
    /// </summary>
    public enum WarningTypeEnum
    {
        Audit_唯一参数 = 1,
        Audit_否决 = 2,
        Audit_通过 = 3,
        师带徒_参加师带徒培训提醒 = 4,
        师带徒_参加师带徒评价 = 5,
        月度计划汇总 = 6,
        外出培训开始 = 7,
        外出培训结束 = 8
    }
}
