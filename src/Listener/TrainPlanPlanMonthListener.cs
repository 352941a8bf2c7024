/*
 * Three listeners that turn message-queue events about train plans into personal warning messages.
 * Each one registers a typed consumer at application init, but only on the Customer platform. Its
 * handler looks up the recipients and stores the warnings through Utility.SaveWarnInfo. The
 * monthly and yearly handlers notify the employees who must summarise a newly added plan. The
 * training handler warns participants once an outside-training record reaches the Agree result.
 */
using System;
using System.Data;
using System.Linq;
using TortaVia.Init;
using TortaVia.MessageQueue;
using TortaVia.NetTrmp.Common.BLL;
using TortaVia.NetTrmp.Notification.Model;
using TortaVia.NetTrmp.Notification.Model.Warning;
using TortaVia.NetTrmp.Notification.BLL.Warning;
using TortaVia.NetTrmp.TrainPlan.BLL;
using TortaVia.NetTrmp.TrainPlan.BLL.Summary;
using Newtonsoft.Json;

namespace TortaVia.NetTrmp.Notification.BLL.Warning.Listener
{
    /// <summary>
    /// 月度计划
    /// </summary>
    public sealed class TrainPlanPlanMonthListener : IAssemblyInit
    {
        /// <summary>
        /// Identifies this initializer by its full type name, so each listener class gets a
        /// distinct id.
        /// </summary>
        public string InitId { get; } = typeof(TrainPlanPlanMonthListener).FullName;
        /// <summary>
        /// Nothing assigns this, so it stays null.
        /// </summary>
        public string[] DenpendInitId { get; }

		public void OnApplicationEnd()
		{
		}

		public void OnApplicationInit()
		{
			// On any other platform no consumer is registered, so the handler never runs there.
			if (NetTrmpEnvironment.PlatformType != PlatformTypeEnum.Customer)
				return;

			var msgQueue = NetTrmpEnvironment.MessageQueue;
			// The generic argument is the type the queue payload is handed to Handler as. The
			// queue id, message type, route key and exchange type together decide which published
			// messages reach it.
			var customerSetting = new CustomerSetting<TrainPlan.Model.PlanMonth.Info>();
			customerSetting.Action = Handler;
			customerSetting.CustomerQueueId = typeof(TrainPlanPlanMonthListener).FullName;
			customerSetting.MessageTypeId = TrainPlan.Model.PlanMonth.Info.MessageTypeId;
			// The enum member's name fills the middle segment. With topic matching, the trailing *
			// stands for exactly one more dot-separated word, such as Add.<state>.X.
			customerSetting.RouteKey = $"Add.{TrainPlan.Model.Enums.SumPublishState.未提交汇总}.*";
			customerSetting.ExchangeType = ExchangeTypeEnum.Topic;
			msgQueue.SetCustomer(customerSetting);
		}

		/// <summary>
		/// Returns true on every path, including a null payload and an empty recipient list. It
		/// makes at most one SaveWarnInfo call per message.
		/// </summary>
		private bool Handler(string arg1, TrainPlan.Model.PlanMonth.Info modelPMInfo)
		{
            if (modelPMInfo == null)
				return true;

            // The company's customer token scopes the employee lookup to that company's data.
            var customerToken = Customer.GetUserCustomerTokenByCompany(modelPMInfo.CompanyID);

            var dt = SummaryManager.GetEmpIDs(customerToken, modelPMInfo.LevelFlowID, modelPMInfo.LevelPlanID, modelPMInfo.CompanyID);
            // With no one in the summarising post, no warning is saved.
            if (dt.Rows.Count == 0)
				return true;/*如果当前汇总岗位无人员*/
            // Copies the Username column row by row into the recipient array that SaveWarnInfo
            // takes.
            var userIDs = new string[dt.Rows.Count];
            for (var i = 0; i < dt.Rows.Count; i++)
                userIDs[i] = dt.Rows[i]["Username"].ToString();

            // The page URL field holds JSON such as {"KeyValue":<PlanMonthID>} rather than a path.
            // int.Parse throws on a non-numeric MoudleCode, so such a message fails here before
            // anything is saved. A code of "3" becomes (MoudleId)3 for the type-name lookup. No
            // end time is set, so only start_time bounds the warning.
            Utility.SaveWarnInfo(proj_id: modelPMInfo.PlanMonthID,
                warn_type_code: WarningTypeEnum.月度计划汇总,
                sMessageTitle: "月度计划汇总",
                sMessageContent: $"{Company.GetCompanyNameByID(modelPMInfo.CompanyID)} 【{modelPMInfo.YearInfo}年{modelPMInfo.MonthInfo}月度计划[{TrainPlan.BLL.Utility.FormatMoudleType_ToCompanyTypeName((TrainPlan.Model.Enums.MoudleId)int.Parse(modelPMInfo.MoudleCode))}{modelPMInfo.LevelPlan}级]】需要您汇总！",
                sPageUrl: JsonConvert.SerializeObject(new { KeyValue = modelPMInfo.PlanMonthID }),
                handle_status: (int)WarnHandleStatusEnum.HandleStart,
                recieve_type: (int)WarnRecipientTypeEnum.PersonalMessage,
                sUseridListOrCompanyidList: userIDs,
                start_time: DateTime.Now,
                end_time: default(DateTime?),
                warn_endtime: default(DateTime?),
                sCreator: modelPMInfo.Creator
            );
			return true;
		}
	}





    /// <summary>
    /// 年度计划
    /// </summary>
    public sealed class TrainPlanPlanYearListener : IAssemblyInit
    {
        /// <summary>
        /// Built the same way as the monthly listener but keyed to this type, so it gets its own
        /// consumer queue id.
        /// </summary>
        public string InitId { get; } = typeof(TrainPlanPlanYearListener).FullName;
        public string[] DenpendInitId { get; }

		public void OnApplicationEnd()
		{
		}

		public void OnApplicationInit()
		{
			// Registers nothing outside the Customer platform.
			if (NetTrmpEnvironment.PlatformType != PlatformTypeEnum.Customer)
				return;

			var msgQueue = NetTrmpEnvironment.MessageQueue;
			var customerSetting = new CustomerSetting<TrainPlan.Model.PlanYear.PlanYear>();
			customerSetting.Action = Handler;
			customerSetting.CustomerQueueId = typeof(TrainPlanPlanYearListener).FullName;
			customerSetting.MessageTypeId = TrainPlan.Model.PlanYear.PlanYear.MessageTypeId;
			customerSetting.ExchangeType = ExchangeTypeEnum.Topic;
			// Uses the same Add.<state>.* pattern as the monthly listener, filtered here by the
			// yearly plan's message type.
			customerSetting.RouteKey = $"Add.{TrainPlan.Model.Enums.SumPublishState.未提交汇总}.*";
			msgQueue.SetCustomer(customerSetting);
		}

		/// <summary>
		/// Mirrors the monthly handler, but passes the yearly plan's ids and returns true on every
		/// path.
		/// </summary>
		private bool Handler(string arg1, TrainPlan.Model.PlanYear.PlanYear modelPY)
		{
			if (modelPY == null)
				return true;
            var customerToken = Customer.GetUserCustomerTokenByCompany(modelPY.CompanyID);

            // Looks up recipients from the plan's flow level and plan level within the company.
            var dt = SummaryManager.GetEmpIDs(customerToken, modelPY.LevelFlowId, modelPY.LevelPlanId, modelPY.CompanyID);
            if (dt.Rows.Count == 0)
                return true;/*如果当前汇总岗位无人员*/
            var userIDs = new string[dt.Rows.Count];
            for (var i = 0; i < dt.Rows.Count; i++)
                userIDs[i] = dt.Rows[i]["Username"].ToString();
            

            // Passes the same warning type code as the monthly handler, so only the title, content
            // and ids tell the two apart. MoudleCode goes through the same int.Parse step.
            Utility.SaveWarnInfo(proj_id:modelPY.PlanYearId,
                warn_type_code:WarningTypeEnum.月度计划汇总,
                sMessageTitle:"年度计划汇总",
                sMessageContent: $"{Company.GetCompanyNameByID(modelPY.CompanyID)} 【{modelPY.YearInfo}年度计划[{ TrainPlan.BLL.Utility.FormatMoudleType_ToCompanyTypeName((TrainPlan.Model.Enums.MoudleId)int.Parse(modelPY.MoudleCode))}{modelPY.LevelPlan}级]】需要您汇总！",
                sPageUrl: JsonConvert.SerializeObject(new { KeyValue = modelPY.PlanYearId }),
                handle_status: (int)WarnHandleStatusEnum.HandleStart,
                recieve_type: (int)WarnRecipientTypeEnum.PersonalMessage,
                sUseridListOrCompanyidList: userIDs,
                start_time:DateTime.Now,
                end_time: default(DateTime?),
                warn_endtime: default(DateTime?),
                sCreator: modelPY.Creator
            );
			return true;
		}
	}





    /// <summary>
    /// Reacts to training records whose audit step resolves to Agree. It saves a start reminder and
    /// a closing-report reminder for every enrolled participant.
    /// </summary>
    public sealed class TrainPlanTrainOutListener : IAssemblyInit
    {
        public string InitId { get; } = typeof(TrainPlanTrainOutListener).FullName;
        public string[] DenpendInitId { get; }

		public void OnApplicationEnd()
		{
		}

		public void OnApplicationInit()
		{
			if (NetTrmpEnvironment.PlatformType != PlatformTypeEnum.Customer)
				return;

			var msgQueue = NetTrmpEnvironment.MessageQueue;
			var customerSetting = new CustomerSetting<TrainPlan.Model.TrainOut.TrainOut>();
			// Unlike the plan listeners, this one uses a direct exchange.
			customerSetting.ExchangeType = ExchangeTypeEnum.Direct;
			customerSetting.Action = Handler;
			// The queue id is taken from AuditListener's type name, not this class's.
			customerSetting.CustomerQueueId = typeof(AuditListener).FullName;
			customerSetting.MessageTypeId = TrainPlan.Model.TrainOut.TrainOut.MessageTypeId;
			// The route key is "*." followed by the string form of Agree.
			customerSetting.RouteKey = $"*.{Audit.Model.Constants.StepResult.Agree.ToString()}";
			msgQueue.SetCustomer(customerSetting);
		}

		private bool Handler(string arg1, TrainPlan.Model.TrainOut.TrainOut trainout_model)
		{
			if (trainout_model == null)
				return true;

			// The ?. operator gives a null token when no related customer is found, and that null
			// is still passed to the search.
			var customerToken = Customer.GetRelatedCustomer(trainout_model.CompanyId)?.CustomerToken;
            //发送通知
            //参加开班仪式 -> 培训开始前
            //撰写培训总结 -> 培训结束后
            var participants = TrainPlan.BLL.TrainOut.TrainOutEmpInfo.Search<TrainPlan.Model.TrainOut.TrainOutEmpInfo>(customerToken, null, trainout_model.TrainOutId, null, null,null,null,null,null,null,null,0,null,null,null,null);
            // No participants means no warnings, yet the method still returns true.
            if(participants.Count > 0)
            {
                // Participants are addressed by username, matching the plan handlers' recipient
                // arrays.
                var pNames = participants.Select(e => e.Username).ToArray();

                // The start reminder stays active until the training's EndTime.
                Utility.SaveWarnInfo(proj_id: trainout_model.TrainOutId,
                    warn_type_code: WarningTypeEnum.外出培训开始,
                    sMessageTitle: "参加外出培训",
                    sMessageContent:$"外出培训【{trainout_model.ProjName}】于{trainout_model.BeginTime:yyyy-MM-dd}开始，请务必准时参加！",
                    sPageUrl: JsonConvert.SerializeObject(new { KeyValue = trainout_model.TrainOutId }),
                    handle_status: (int)WarnHandleStatusEnum.HandleStart,
                    recieve_type: (int)WarnRecipientTypeEnum.PersonalMessage,
                    sUseridListOrCompanyidList: pNames,
                    start_time: DateTime.Now,
                    end_time: trainout_model.EndTime,
                    warn_endtime: trainout_model.EndTime,
                    sCreator: trainout_model.Creator
                );
                // The closing-report reminder runs 14 days past EndTime, so an end on day 1 keeps
                // it active until day 15.
                Utility.SaveWarnInfo(proj_id: trainout_model.TrainOutId,
                    warn_type_code: WarningTypeEnum.外出培训结束,
                    sMessageTitle: "外出培训结业报告",
                    sMessageContent: $"外出培训【{trainout_model.ProjName}】将于{trainout_model.EndTime:yyyy-MM-dd}结束，请及时填写结业报告！",
                    sPageUrl: JsonConvert.SerializeObject(new { KeyValue = trainout_model.TrainOutId }),
                    handle_status: (int)WarnHandleStatusEnum.HandleStart,
                    recieve_type: (int)WarnRecipientTypeEnum.PersonalMessage,
                    sUseridListOrCompanyidList: pNames,
                    start_time: DateTime.Now,
                    end_time: trainout_model.EndTime.AddDays(14),
                    warn_endtime: trainout_model.EndTime.AddDays(14),
                    sCreator: trainout_model.Creator
                );
            }
			// Returns true whether or not any warning was saved.
			return true;
		}
	}
}
