/*
 * On the master platform, subscribes to special-requirement application messages whose route key
 * ends in the Agree result name. For a non-null message, the handler resolves a customer token
 * from the message's company. Every message, null included, returns true to the queue.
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
    /// 工种资格考试增加监听程序
    /// </summary>
    public sealed class RequestSpecialListener : IAssemblyInit
    {
        public string InitId { get; } = typeof(RequestSpecialListener).FullName;
        public string[] DenpendInitId { get; }

        public void OnApplicationEnd()
        {
        }

        public void OnApplicationInit()
        {
            // Subscription happens only on the master platform, so other platforms never call
            // Handler.
            if (NetTrmpEnvironment.PlatformType != PlatformTypeEnum.Master) return;
            IMessageQueue messageQueue = NetTrmpEnvironment.MessageQueue;
            messageQueue.SetCustomer<RequireSpecialApplication>(new CustomerSetting<RequireSpecialApplication>
            {
                Action = Handler,
                ExchangeType = ExchangeTypeEnum.RouteKey,
                CustomerQueueId = typeof(RequestSpecialListener).FullName,
                MessageTypeId = RequireSpecialApplication.MessageTypeId,
                RouteKey = $"*.{Constants.StepResult.Agree.ToString()}"
            });
        }
        private bool Handler(string arg1, RequireSpecialApplication requireSpecialApplication)
        {
            // A null message is answered with true, the same as any other message.
            if (requireSpecialApplication == null) return true;
            // With no related customer for the company, the null-conditional operator gives a null
            // token instead of throwing.
            var customerToken = Common.BLL.Customer.GetRelatedCustomer(requireSpecialApplication.Company)?.CustomerToken;

            return true;
        }
    }
}
