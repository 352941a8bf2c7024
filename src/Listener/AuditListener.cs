/*
 * Subscribes, on the master platform only, to audit-result messages and turns each one into a
 * personal notification. OnApplicationInit registers Handler with the shared message queue.
 * Handler first finishes the project's open notification through Utility.ClearWarnInfo and then
 * picks a branch from the audit value. Agreed results notify the submitter with the preview URL,
 * and rejected or repulsed ones notify the submitter with an empty URL. Results still under audit
 * notify the next auditors, looked up with the submitter's customer token. Every branch returns
 * true to the queue, including audit values that are not listed.
 */
using TortaVia.Init;
using System;
using TortaVia.NetTrmp.Common.BLL;
using TortaVia.NetTrmp.Notification.Model.Warning;
using TortaVia.NetTrmp.Audit.Model;
using TortaVia.NetTrmp.Notification.BLL.Warning;
using TortaVia.MessageQueue;

namespace TortaVia.NetTrmp.Notification.BLL.Warning.Listener
{
    /// <summary>
    /// 审批流监听程序，主要监听流程中发生的相应的审批消息，并发送通知
    /// </summary>
    public sealed class AuditListener : IAssemblyInit
    {
        public string InitId { get; } = typeof(AuditListener).FullName;

        public string[] DenpendInitId { get; } = null;

        public void OnApplicationEnd()
        {
        }

        public void OnApplicationInit()
        {
            // Non-master platforms return before subscribing, so on those platforms this listener
            // never receives a message.
            if (NetTrmpEnvironment.PlatformType != PlatformTypeEnum.Master) return;
            IMessageQueue messageQueue = NetTrmpEnvironment.MessageQueue;
            messageQueue.SetCustomer<AuditProj>(new CustomerSetting<AuditProj>
            {
                Action = Handler,
                CustomerQueueId = typeof(AuditListener).FullName,
                MessageTypeId = AuditProj.MessageTypeId,
            });
        }

        private bool Handler(string arg1, AuditProj proj)
        {
            // The token is resolved for every message before the switch, although only the
            // auditing branch passes it on.
            var customerToken = Common.BLL.Customer.GetUserCustomer(proj.AddEmpId).CustomerToken;
            // Clearing comes first so the project's earlier notification is marked finished.
            // SaveWarnInfo then updates the record for the new type in place if one exists, or
            // adds one.
            Warning.Utility.ClearWarnInfo(proj.ProjId);
            // AuditValue is cast to StepResult. Reject and Repulse share one branch, and the two
            // auditing states share another.
            switch ((Constants.StepResult)proj.AuditValue)
            {
                case Constants.StepResult.Agree:
                    return HandlerAgree(proj);
                case Constants.StepResult.Reject:
                case Constants.StepResult.Repulse:
                    return HandlerDisagree(proj);
                case Constants.StepResult.AuditingWithShow:
                case Constants.StepResult.AuditingWithoutShow:
                    return HandlerAuditing(customerToken, proj);
                default:
                    return true;
            }
        }



        private bool HandlerAuditing(string customerToken, AuditProj proj)
        {
            // Recipients here are the next auditors of the project, not its submitter.
            var people = Audit.BLL.AuditProj.GetNextAuditPeopleList(customerToken, proj.ProjId);
            Warning.Utility.SaveWarnInfo(
                proj.ProjId,
                WarningTypeEnum.Audit_唯一参数,
                "待审核的申请",
                proj.ProjName,
                string.Empty,
                (int)WarnHandleStatusEnum.HandleStart,
                (int)WarnRecipientTypeEnum.PersonalMessage,
                people,
                DateTime.Now,
                null,
                null,
                "SYSTEM");
            return true;
        }

        private bool HandlerDisagree(AuditProj proj)
        {
            Warning.Utility.SaveWarnInfo(
                proj.ProjId,
                WarningTypeEnum.Audit_否决,
                "申请被否决",
                proj.ProjName,
                string.Empty,
                (int)WarnHandleStatusEnum.HandleStart,
                (int)WarnRecipientTypeEnum.PersonalMessage,
                new string[] { proj.AddEmpId },
                DateTime.Now,
                null,
                null,
                "SYSTEM");
            return true;
        }

        private bool HandlerAgree(AuditProj proj)
        {
            Warning.Utility.SaveWarnInfo(
                proj.ProjId,
                WarningTypeEnum.Audit_通过,
                "申请通过",
                proj.ProjName,
                proj.UrlPreview,
                (int)WarnHandleStatusEnum.HandleStart,
                (int)WarnRecipientTypeEnum.PersonalMessage,
                new string[] { proj.AddEmpId },
                DateTime.Now,
                null,
                null,
                "SYSTEM");
            return true;
        }
    }
}
