/*
 * Rebuilds the notifications for an apprenticeship application when a message with the Agree
 * result reaches the master platform. The handler gets a token from the creator's username and
 * loads the status-0 apprentices, masters and plan entries for the application id. It picks
 * recipient names and finishes the application's existing notification. It then saves one training
 * reminder per plan entry and an evaluation reminder that is due fourteen days after the contract
 * ends.
 */
using TortaVia.Init;
using TortaVia.NetTrmp.Audit.Model;
using TortaVia.MessageQueue;
using TortaVia.NetTrmp.TrainPlan.Model.Apprentice;
using System;
using System.Collections.Generic;
using System.Linq;
using TortaVia.NetTrmp.Common.BLL;
using Newtonsoft.Json;
using TortaVia.NetTrmp.Notification.BLL.Warning;
using TortaVia.NetTrmp.Notification.Model.Warning;

namespace TortaVia.NetTrmp.Notification.BLL.Warning.Listener
{
    /// <summary>
    /// 师带徒增加监听程序
    /// </summary>
    public sealed class TrainPlanAppernticeListener : IAssemblyInit
    {
        public string InitId { get; } = typeof(TrainPlanAppernticeListener).FullName;
        public string[] DenpendInitId { get; }

        public void OnApplicationEnd()
        {
        }

        public void OnApplicationInit()
        {
            if (NetTrmpEnvironment.PlatformType != PlatformTypeEnum.Master) return;
            var messageQueue = NetTrmpEnvironment.MessageQueue;
            messageQueue.SetCustomer<ApplicationInfo>(new CustomerSetting<ApplicationInfo>
            {
                Action = Handler,
                CustomerQueueId = typeof(TrainPlanPlanMonthListener).FullName,
                MessageTypeId = ApplicationInfo.MessageTypeId,
                ExchangeType = ExchangeTypeEnum.RouteKey,
                RouteKey = $"*.{Constants.StepResult.Agree}"
            });
        }

        private bool Handler(
            string arg1,
            ApplicationInfo applicationInfo)
        {
            if (applicationInfo == null) return true;
            // The token comes from the creator's username, and all three searches below run under
            // it.
            var customerToken = Customer.GetUserCustomerTokenByUsername(applicationInfo.Creator);
            var projId = applicationInfo.ApplicationID;
            List<Apprentice> apprenticeList = TrainPlan.BLL.Apprentice.Apprentice.Search<Apprentice>(customerToken, status: 0, applicationid: projId);
            List<Master> masterList = TrainPlan.BLL.Apprentice.Master.Search<Master>(customerToken, status: 0, applicationid: projId);
            List<PlanInfo> planInfoList = TrainPlan.BLL.Apprentice.PlanInfo.Search<PlanInfo>(customerToken, status: 0, applicationID: projId);
            // Only the first master and the first apprentice with status 0 are notified; one that
            // the contract lacks is left out.
            string[] people = masterList.Take(1).Select(m => m.Name).Concat(apprenticeList.Take(1).Select(a => a.Name)).ToArray();
            // The application's first existing notification is marked finished before the
            // reminders below are saved.
            Warning.Utility.ClearWarnInfo(projId);
            if (planInfoList.Count > 0)
            {
                // SaveWarnInfo keeps one record per project and type, so every pass updates the
                // same record. With three plan entries, the first call creates the record and the
                // next two overwrite it, leaving the third entry's text and times.
                foreach (var item in planInfoList)
                {
                    // Start time is now, and both the end and finish-by times are the plan entry's
                    // TimeEnd. The creator is the entry's creator, not the application's.
                    Utility.SaveWarnInfo(
                        projId,
                        WarningTypeEnum.师带徒_参加师带徒培训提醒,
                        "参加师带徒培训",
                        $"师带徒第{item.Number}期培训【{item.Content}】于{item.AddTime:yyyy-MM-dd}开始，请务必准时参加！",
                        JsonConvert.SerializeObject(new { ProjId = projId }),
                        (int)WarnHandleStatusEnum.HandleStart,
                        (int)WarnRecipientTypeEnum.PersonalMessage,
                        people,
                        DateTime.Now,
                        item.TimeEnd,
                        item.TimeEnd,
                        item.Creator);
                }
            }
            // Both the end and finish-by times are TimeEnd plus 14 days, keeping the same time of
            // day. The content shows TimeEnd itself in yyyy-MM-dd form.
            Utility.SaveWarnInfo(
                projId,
                WarningTypeEnum.师带徒_参加师带徒评价,
                "师带徒评价",
                $"师带徒合同【{applicationInfo.Purpose }】将于{applicationInfo.TimeEnd:yyyy-MM-dd}结束，请及时填写评价！",
                JsonConvert.SerializeObject(new { ProjId = projId }),
                (int)WarnHandleStatusEnum.HandleStart,
                (int)WarnRecipientTypeEnum.PersonalMessage,
                people,
                DateTime.Now,
                applicationInfo.TimeEnd.AddDays(14),
                applicationInfo.TimeEnd.AddDays(14),
                applicationInfo.Creator);
            return true;
        }
    }
}
