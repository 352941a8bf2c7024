/*
 * On the master platform, subscribes to integral messages whose route key is built from a "*."
 * prefix and the Agree member's name. The handler saves the integral for the implementation and
 * program that the message names, using the token carried in the message, and always returns true.
 */
using TortaVia.Init;
using TortaVia.NetTrmp.TrainPlan.Model.Integral;
using TortaVia.NetTrmp.TrainPlan.BLL.TrainImplement;
using TortaVia.MessageQueue;
using TortaVia.NetTrmp.Audit.Model;
using System;

namespace TortaVia.NetTrmp.Notification.BLL.Warning.Listener
{
    /// <summary>
    /// 积分增加监听程序
    /// </summary>
   public sealed class IntegralListener : IAssemblyInit
    {
        public string InitId { get; } = typeof(SkillLevelListener).FullName;
        public string[] DenpendInitId { get; }

        public void OnApplicationEnd()
        {
        }

        public void OnApplicationInit()
        {
            if (NetTrmpEnvironment.PlatformType != PlatformTypeEnum.Master) return;
            IMessageQueue messageQueue = NetTrmpEnvironment.MessageQueue;
            messageQueue.SetCustomer<IntegralPeopleMQ>(new CustomerSetting<IntegralPeopleMQ>
            {
                Action = Handler,
                ExchangeType = ExchangeTypeEnum.RouteKey,
                CustomerQueueId = typeof(IntegralPeopleMQ).FullName,
                MessageTypeId = IntegralPeopleMQ.MessageTypeId,
                RouteKey = $"*.{Constants.StepResult.Agree.ToString()}"
            });
        }
        private bool Handler(string arg1, IntegralPeopleMQ integralPeopleMQ)
        {

            // The token comes from the message itself and is not looked up from a user or company.
            TrainIntegral_DRANODEX.SvaeIntegral(integralPeopleMQ.Token, integralPeopleMQ.ImpId, integralPeopleMQ.ProgramId);
            return true;
        }
    }
}
