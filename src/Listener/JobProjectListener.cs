/*
 * On the master platform, subscribes to job application messages whose route key ends in the Agree
 * result name. For a non-null message, the handler resolves a customer token from the
 * application's company. It returns true for every message, null included.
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
    /// 职业（岗位）增加监听程序
    /// </summary>
    public sealed class JobProjectListener : IAssemblyInit
    {
        public string InitId { get; } = typeof(JobProjectListener).FullName;
        public string[] DenpendInitId { get; }

        public void OnApplicationEnd()
        {
        }

        public void OnApplicationInit()
        {
            // Subscription happens only on the master platform. Elsewhere the handler is never
            // registered.
            if (NetTrmpEnvironment.PlatformType != PlatformTypeEnum.Master) return;
            IMessageQueue messageQueue = NetTrmpEnvironment.MessageQueue;
            messageQueue.SetCustomer<JobApplication>(new CustomerSetting<JobApplication>
            {
                Action = Handler,
                ExchangeType = ExchangeTypeEnum.RouteKey,
                CustomerQueueId = typeof(JobProjectListener).FullName,
                MessageTypeId = JobApplication.MessageTypeId,
                RouteKey = $"*.{Constants.StepResult.Agree.ToString()}"
            });
        }
        private bool Handler(string arg1, JobApplication jobApplication)
        {
            // A null message returns true, the same answer as a handled one.
            if (jobApplication == null) return true;
            // The null-conditional operator means a company with no related customer yields a null
            // token instead of throwing at this point.
            var customerToken = Common.BLL.Customer.GetRelatedCustomer(jobApplication.Company)?.CustomerToken;

            return true;
        }

    }
}
