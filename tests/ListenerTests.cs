/*
 * Drives the listeners from message to notice. Each test instance starts the example Host on its
 * own in-process queue and registers a customer, company and applicant with unique names. Tests
 * then publish typed messages with route keys such as "Audit.Agree" and check the Publish result.
 * They also check the resulting open notices per user through Titles, the stored content, or the
 * credit-point savings that are recorded. Customer lists and lookup rows are static and shared by
 * all tests, so every registered row is keyed by this instance's unique token or company.
 */
using System;
using System.Linq;
using TortaVia.MessageQueue;
using TortaVia.NetTrmp.Audit.Model;
using TortaVia.NetTrmp.Common.BLL;
using TortaVia.NetTrmp.Notification.BLL.Warning.Listener;
using TortaVia.NetTrmp.Notification.Example;
using TortaVia.NetTrmp.TrainPlan.BLL.TrainImplement;
using Xunit;
using TrainPlanBLL = TortaVia.NetTrmp.TrainPlan.BLL;
using TrainPlanModel = TortaVia.NetTrmp.TrainPlan.Model;

namespace TortaVia.NetTrmp.Notification.Tests
{
    /// <summary>
    /// The listeners, started as the example host starts them, turning messages on
    /// the stand-in queue into notices.
    /// </summary>
    public class ListenerTests : FreshDatabase
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a queue of its own and only
        /// its own subscriptions.
        /// </summary>
        private readonly InProcessMessageQueue queue = new InProcessMessageQueue();

        /// <summary>
        /// This test's own customer, company and users, so that no other test's data reaches it.
        /// </summary>
        private readonly string token = "tk-" + Guid.NewGuid(), company = "C-" + Guid.NewGuid(), applicant = "zhang-" + Guid.NewGuid();

        public ListenerTests()
        {
            Host.Start(queue);
            // Customer.Customers is static and keeps growing. The unique token and names keep the
            // first-match lookups on this test's customer.
            Customer.Customers.Add(new Customer { CustomerToken = token, CompanyId = company, Usernames = new[] { applicant } });
            // This name is written into notice content, as in 华东公司 in the monthly-plan test.
            Company.Names[company] = "华东公司";
        }

        private bool PublishAudit(Guid project, Constants.StepResult result)
        {
            // The route key is "Audit." plus the step's name, for example
            // "Audit.AuditingWithShow". The result is true only if some subscriber took the
            // message and every one that took it acknowledged it.
            return queue.Publish(AuditProj.MessageTypeId, "Audit." + result, new AuditProj { ProjId = project, ProjName = "焊工申请", AddEmpId = applicant, AuditValue = (int)result, UrlPreview = "/p" });
        }

        [Fact]
        public void AuditingNotifiesTheNextAuditorsAndApprovalTheApplicant()
        {
            var project = Guid.NewGuid();
            // The next auditor is stored under this test's token. The only link to that token is
            // the applicant's username through Customer.
            Audit.BLL.AuditProj.NextAuditors.Add(token, (project, "li-" + token));

            Assert.True(PublishAudit(project, Constants.StepResult.AuditingWithShow));
            // An audit still in progress gives each next auditor one open notice.
            Assert.Equal(new[] { "待审核的申请" }, Titles("li-" + token));
            Assert.True(PublishAudit(project, Constants.StepResult.Agree));
            // Once the step is approved, the auditor no longer has any open notice for the
            // project.
            Assert.Empty(Titles("li-" + token));
            Assert.Equal(new[] { "申请通过" }, Titles(applicant));
        }

        [Fact]
        public void RejectingOrSendingBackNotifiesTheApplicant()
        {
            // Reject and Repulse both give the applicant the same rejection title; the Publish
            // results are not checked here.
            PublishAudit(Guid.NewGuid(), Constants.StepResult.Reject);
            PublishAudit(Guid.NewGuid(), Constants.StepResult.Repulse);
            Assert.Equal(new[] { "申请被否决", "申请被否决" }, Titles(applicant));
        }

        [Fact]
        public void ApprovedCreditPointsAreSavedAndOthersNotTaken()
        {
            var points = new TrainPlanModel.Integral.IntegralPeopleMQ { Token = token, ImpId = Guid.NewGuid(), ProgramId = Guid.NewGuid() };
            // Publish returns false: no subscriber takes and acknowledges a rejected credit-points
            // message.
            Assert.False(queue.Publish(TrainPlanModel.Integral.IntegralPeopleMQ.MessageTypeId, "Integral.Reject", points));
            Assert.True(queue.Publish(TrainPlanModel.Integral.IntegralPeopleMQ.MessageTypeId, "Integral.Agree", points));
            // Saved is shared by all tests. Exactly one entry carries these values, so the
            // rejected message saved nothing.
            Assert.Single(TrainIntegral_DRANODEX.Saved, (token, points.ImpId, points.ProgramId));
        }

        [Fact]
        public void MasterListenerSubscribesNothingOnTheCustomerPlatform()
        {
            var customerQueue = new InProcessMessageQueue();
            // Sets the shared environment directly, without the Host, to run one listener on the
            // customer platform.
            NetTrmpEnvironment.MessageQueue = customerQueue;
            NetTrmpEnvironment.PlatformType = PlatformTypeEnum.Customer;
            new IntegralListener().OnApplicationInit();
            // Returns false because nothing subscribed, so the message had no taker.
            Assert.False(customerQueue.Publish(TrainPlanModel.Integral.IntegralPeopleMQ.MessageTypeId, "Integral.Agree", new TrainPlanModel.Integral.IntegralPeopleMQ { Token = token }));
        }

        [Fact]
        public void ApprovedApplicationsAreTakenAndAcknowledged()
        {
            // Each of the three application kinds is acknowledged on approval.
            Assert.True(queue.Publish(TrainPlanModel.Requirement.JobApplication.MessageTypeId, "Job.Agree", new TrainPlanModel.Requirement.JobApplication { Company = company }));
            Assert.True(queue.Publish(TrainPlanModel.Requirement.RequireSpecialApplication.MessageTypeId, "Special.Agree", new TrainPlanModel.Requirement.RequireSpecialApplication { Company = company }));
            Assert.True(queue.Publish(TrainPlanModel.Requirement.RequireSkillLevel.MessageTypeId, "SkillLevel.Agree", new TrainPlanModel.Requirement.RequireSkillLevel { Company = company }));
            // No notice at all is written for these approvals.
            Assert.Empty(BLL.Warning.MessageInfo.Search<Model.Warning.MessageInfo>());
        }

        [Fact]
        public void ApprovedApprenticeshipRemindsMasterAndApprentice()
        {
            var contract = Guid.NewGuid();
            TrainPlanBLL.Apprentice.Master.Data.Add(token, new TrainPlanModel.Apprentice.Master { ApplicationID = contract, Name = "wang" });
            TrainPlanBLL.Apprentice.Apprentice.Data.Add(token, new TrainPlanModel.Apprentice.Apprentice { ApplicationID = contract, Name = "zhao" });
            // Period 1 of the contract, with content and an end date, for the training reminder.
            TrainPlanBLL.Apprentice.PlanInfo.Data.Add(token, new TrainPlanModel.Apprentice.PlanInfo { ApplicationID = contract, Number = 1, Content = "钳工", TimeEnd = DateTime.Today });

            Assert.True(queue.Publish(TrainPlanModel.Apprentice.ApplicationInfo.MessageTypeId, "Plan.Agree", new TrainPlanModel.Apprentice.ApplicationInfo { ApplicationID = contract, Creator = applicant, TimeEnd = DateTime.Today }));
            // Sorted titles: master and apprentice each get a training reminder and an evaluation
            // notice.
            Assert.Equal(new[] { "参加师带徒培训", "师带徒评价" }, Titles("wang"));
            Assert.Equal(new[] { "参加师带徒培训", "师带徒评价" }, Titles("zhao"));

            var noMaster = Guid.NewGuid();
            // This contract has an apprentice but no master and no training period.
            TrainPlanBLL.Apprentice.Apprentice.Data.Add(token, new TrainPlanModel.Apprentice.Apprentice { ApplicationID = noMaster, Name = "sun" });
            Assert.True(queue.Publish(TrainPlanModel.Apprentice.ApplicationInfo.MessageTypeId, "Plan.Agree", new TrainPlanModel.Apprentice.ApplicationInfo { ApplicationID = noMaster, Creator = applicant, TimeEnd = DateTime.Today }));
            // Without a master or a period, the apprentice gets only the evaluation notice.
            Assert.Equal(new[] { "师带徒评价" }, Titles("sun"));
        }

        private (Guid Flow, Guid Level) SummaryStaff(string username)
        {
            // Fresh flow and level ids under this test's company, so only this staff row matches
            // the plan built from them.
            var staff = (Flow: Guid.NewGuid(), Level: Guid.NewGuid());
            TrainPlanBLL.Summary.SummaryManager.Staff.Add(token, (staff.Flow, staff.Level, company, username));
            return staff;
        }

        [Fact]
        public void NewMonthlyPlanNotifiesTheSummaryStaff()
        {
            var staff = SummaryStaff("sun");
            // MoudleCode "2" is MoudleId 公司. Level 1 in January 2027 makes the plan text
            // 2027年1月度计划[公司1级].
            var plan = new TrainPlanModel.PlanMonth.Info { PlanMonthID = Guid.NewGuid(), CompanyID = company, LevelFlowID = staff.Flow, LevelPlanID = staff.Level, YearInfo = 2027, MonthInfo = 1, MoudleCode = "2", LevelPlan = 1 };
            // The route key has three parts: action, publish state and a final segment.
            Assert.True(queue.Publish(TrainPlanModel.PlanMonth.Info.MessageTypeId, "Add.未提交汇总.1", plan));
            Assert.Equal(new[] { "月度计划汇总" }, Titles("sun"));
            // The content is the company name from Company.Names, a space, then the bracketed plan
            // text and 需要您汇总！
            Assert.Equal("华东公司 【2027年1月度计划[公司1级]】需要您汇总！", BLL.Warning.MessageInfo.Search<Model.Warning.MessageInfo>(Proj_ID: plan.PlanMonthID).Single().MessageContent);
        }

        [Fact]
        public void NewYearlyPlanNotifiesTheSummaryStaff()
        {
            var staff = SummaryStaff("zhou");
            // MoudleCode "1" is 集团, and this plan is level 2.
            var plan = new TrainPlanModel.PlanYear.PlanYear { PlanYearId = Guid.NewGuid(), CompanyID = company, LevelFlowId = staff.Flow, LevelPlanId = staff.Level, YearInfo = 2027, MoudleCode = "1", LevelPlan = 2 };
            Assert.True(queue.Publish(TrainPlanModel.PlanYear.PlanYear.MessageTypeId, "Add.未提交汇总.1", plan));
            Assert.Equal(new[] { "年度计划汇总" }, Titles("zhou"));
        }

        [Fact]
        public void ApprovedExternalTrainingNotifiesEveryParticipant()
        {
            var training = new TrainPlanModel.TrainOut.TrainOut { TrainOutId = Guid.NewGuid(), CompanyId = company, ProjName = "研修班", BeginTime = DateTime.Today, EndTime = DateTime.Today };
            // Both participants keep DelSign 0.
            foreach (var participant in new[] { "wu", "zheng" })
                TrainPlanBLL.TrainOut.TrainOutEmpInfo.Data.Add(token, new TrainPlanModel.TrainOut.TrainOutEmpInfo { TrainOutId = training.TrainOutId, Username = participant });

            Assert.True(queue.Publish(TrainPlanModel.TrainOut.TrainOut.MessageTypeId, "TrainOut.Agree", training));
            // Each participant gets a notice to attend and a notice for the closing report.
            Assert.Equal(new[] { "参加外出培训", "外出培训结业报告" }, Titles("wu"));
            Assert.Equal(new[] { "参加外出培训", "外出培训结业报告" }, Titles("zheng"));
        }
    }
}
