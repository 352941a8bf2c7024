/*
 * On the master platform, subscribes to skill-level requirement messages whose route key ends in
 * the Agree result name. For a non-null message, the handler resolves a customer token from the
 * model's company. It returns true for every message, including a null one.
 */
using TortaVia.Init;
using System;
using TortaVia.NetTrmp.Audit.BLL;
using TortaVia.NetTrmp.Common.BLL;
using TortaVia.NetTrmp.Notification.Model.Warning;
using TortaVia.NetTrmp.Audit.Model;
using TortaVia.NetTrmp.Notification.BLL.Warning;
using TortaVia.MessageQueue;
using TortaVia.NetTrmp.TrainPlan.Model.Requirement;
namespace TortaVia.NetTrmp.Notification.BLL.Warning.Listener
{
    /// <summary>
    /// 技能等级增加监听程序
    /// </summary>
    public sealed class SkillLevelListener : IAssemblyInit
    {
        public string InitId { get; } = typeof(SkillLevelListener).FullName;
        public string[] DenpendInitId { get; }

        public void OnApplicationEnd()
        {
        }

        public void OnApplicationInit()
        {
            // Only the master platform registers this consumer. Other platforms skip the
            // subscription entirely.
            if (NetTrmpEnvironment.PlatformType != PlatformTypeEnum.Master) return;
            IMessageQueue messageQueue = NetTrmpEnvironment.MessageQueue;
            messageQueue.SetCustomer<RequireSkillLevel>(new CustomerSetting<RequireSkillLevel>
            {
                Action = Handler,
                ExchangeType = ExchangeTypeEnum.RouteKey,
                CustomerQueueId = typeof(SkillLevelListener).FullName,
                MessageTypeId = RequireSkillLevel.MessageTypeId,
                RouteKey = $"*.{Constants.StepResult.Agree.ToString()}"
            });
        }
        private bool Handler(string arg1, RequireSkillLevel skillLevel_model)
        {
            // A null model returns true, just as a processed message does.
            if (skillLevel_model == null) return true;
            // If the company has no related customer, the null-conditional operator yields a null
            // token rather than an exception.
            var customerToken = Common.BLL.Customer.GetRelatedCustomer(skillLevel_model.Company)?.CustomerToken;

            return true;
        }
    }
}
