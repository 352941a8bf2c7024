/*
 * Runs the notice module end to end in one process. It points the notice database at a new
 * temporary SQLite file and starts the module's initialisers through Host.Start on an
 * InProcessMessageQueue. It then fills the other modules' static collections with one customer
 * token, one company and the projects, contract, plans and participants that link to them. Next it
 * publishes eleven messages, and for each of eight users it prints the notice counts per type and
 * every notice. The database setting comes first, and the initialisers are ended last.
 */
using System;
using System.Data;
using System.IO;
using TortaVia.MessageQueue;
using TortaVia.NetTrmp.Audit.Model;
using TortaVia.NetTrmp.Common.BLL;
using TortaVia.NetTrmp.Notification.BLL.Warning;
using TortaVia.NetTrmp.TrainPlan.BLL.TrainImplement;
using TrainPlanBLL = TortaVia.NetTrmp.TrainPlan.BLL;
using TrainPlanModel = TortaVia.NetTrmp.TrainPlan.Model;

namespace TortaVia.NetTrmp.Notification.Example
{
    /// <summary>
    /// Plays the platform's host for the notice module: starts its listeners on the stand-in queue,
    /// publishes one message of each kind they take, and prints the notices they made.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The "N" format writes the Guid as 32 hex digits without hyphens, so each run gets
            // its own file name and starts from an empty database.
            var database = Path.Combine(Path.GetTempPath(), $"notification-example-{Guid.NewGuid():N}.db");
            // This must be set before Host.Start and before any notice DAL use, because
            // DbHelperSQLite reads the variable on every open. Since this connection string is
            // new, its first open applies Schema.sql to the file.
            Environment.SetEnvironmentVariable(DAL.Warning.DbHelperSQLite.ConnectionSetting, "Data Source=" + database);
            Console.WriteLine($"database: {database}");

            var queue = new InProcessMessageQueue();
            // Host.Start stores the queue in NetTrmpEnvironment and creates each IAssemblyInit
            // class twice, once under Master and once under Customer, so inits holds two instances
            // per class.
            var inits = Host.Start(queue);

            // The other modules' data that the listeners look up.
            const string token = "tk-east", company = "C001";
            // These eight usernames are the same eight read back at the end. The token ties this
            // customer to company C001.
            Customer.Customers.Add(new Customer { CustomerToken = token, CompanyId = company, Usernames = new[] { "zhang", "li", "qian", "wang", "zhao", "sun", "zhou", "wu" } });
            Company.Names[company] = "华东培训公司";
            Guid projAgreed = Guid.NewGuid(), projRejected = Guid.NewGuid(), projAuditing = Guid.NewGuid();
            // Both auditors go under the one token for projAuditing, whose message below carries
            // AuditingWithShow. The agreed and rejected projects get no auditors.
            Audit.BLL.AuditProj.NextAuditors.Add(token, (projAuditing, "li"));
            Audit.BLL.AuditProj.NextAuditors.Add(token, (projAuditing, "qian"));
            var contract = Guid.NewGuid();
            // The master, the apprentice and both plan rows share ApplicationID contract, which is
            // also the id that the ApplicationInfo message carries.
            TrainPlanBLL.Apprentice.Master.Data.Add(token, new TrainPlanModel.Apprentice.Master { ApplicationID = contract, Name = "wang" });
            TrainPlanBLL.Apprentice.Apprentice.Data.Add(token, new TrainPlanModel.Apprentice.Apprentice { ApplicationID = contract, Name = "zhao" });
            // Numbers 1 and 2 give plans added on 10 January and 10 February 2027, each ending on
            // the 20th of its month.
            for (var number = 1; number <= 2; number++)
                TrainPlanBLL.Apprentice.PlanInfo.Data.Add(token, new TrainPlanModel.Apprentice.PlanInfo { ApplicationID = contract, Number = number, Content = $"钳工基础{number}", AddTime = new DateTime(2027, number, 10), TimeEnd = new DateTime(2027, number, 20), Creator = "zhang" });
            Guid levelFlow = Guid.NewGuid(), levelPlan = Guid.NewGuid();
            // The same levelFlow, levelPlan and company ids are repeated in the PlanMonth and
            // PlanYear messages.
            TrainPlanBLL.Summary.SummaryManager.Staff.Add(token, (levelFlow, levelPlan, company, "sun"));
            // This one TrainOut object is the parent of the two participant rows, through
            // TrainOutId, and is also the last message published.
            var trainOut = new TrainPlanModel.TrainOut.TrainOut { TrainOutId = Guid.NewGuid(), CompanyId = company, ProjName = "安全生产研修班", BeginTime = new DateTime(2027, 3, 1), EndTime = new DateTime(2027, 3, 5), Creator = "zhang" };
            foreach (var participant in new[] { "zhou", "wu" })
                TrainPlanBLL.TrainOut.TrainOutEmpInfo.Data.Add(token, new TrainPlanModel.TrainOut.TrainOutEmpInfo { TrainOutId = trainOut.TrainOutId, Username = participant });

            // One message of each kind, with route keys such as their publishers use.
            Publish(queue, AuditProj.MessageTypeId, "Audit.Agree", new AuditProj { ProjId = projAgreed, ProjName = "焊工取证申请", AddEmpId = "zhang", AuditValue = (int)Constants.StepResult.Agree, UrlPreview = "/Audit/Preview" });
            Publish(queue, AuditProj.MessageTypeId, "Audit.Reject", new AuditProj { ProjId = projRejected, ProjName = "电工复训申请", AddEmpId = "zhang", AuditValue = (int)Constants.StepResult.Reject });
            Publish(queue, AuditProj.MessageTypeId, "Audit.AuditingWithShow", new AuditProj { ProjId = projAuditing, ProjName = "叉车培训申请", AddEmpId = "zhang", AuditValue = (int)Constants.StepResult.AuditingWithShow });
            Publish(queue, TrainPlanModel.Integral.IntegralPeopleMQ.MessageTypeId, "Integral.Agree", new TrainPlanModel.Integral.IntegralPeopleMQ { Token = token, ImpId = Guid.NewGuid(), ProgramId = Guid.NewGuid() });
            Publish(queue, TrainPlanModel.Requirement.JobApplication.MessageTypeId, "Job.Agree", new TrainPlanModel.Requirement.JobApplication { Company = company });
            Publish(queue, TrainPlanModel.Requirement.RequireSpecialApplication.MessageTypeId, "Special.Agree", new TrainPlanModel.Requirement.RequireSpecialApplication { Company = company });
            Publish(queue, TrainPlanModel.Requirement.RequireSkillLevel.MessageTypeId, "SkillLevel.Agree", new TrainPlanModel.Requirement.RequireSkillLevel { Company = company });
            Publish(queue, TrainPlanModel.Apprentice.ApplicationInfo.MessageTypeId, "Plan.Agree", new TrainPlanModel.Apprentice.ApplicationInfo { ApplicationID = contract, Purpose = "钳工师带徒", TimeEnd = new DateTime(2027, 6, 30), Creator = "zhang" });
            // The PlanMonth and PlanYear messages share this route key; only their message type
            // ids differ.
            Publish(queue, TrainPlanModel.PlanMonth.Info.MessageTypeId, "Add.未提交汇总.1", new TrainPlanModel.PlanMonth.Info { PlanMonthID = Guid.NewGuid(), CompanyID = company, LevelFlowID = levelFlow, LevelPlanID = levelPlan, YearInfo = 2027, MonthInfo = 1, MoudleCode = "2", LevelPlan = 1, Creator = "zhang" });
            Publish(queue, TrainPlanModel.PlanYear.PlanYear.MessageTypeId, "Add.未提交汇总.1", new TrainPlanModel.PlanYear.PlanYear { PlanYearId = Guid.NewGuid(), CompanyID = company, LevelFlowId = levelFlow, LevelPlanId = levelPlan, YearInfo = 2027, MoudleCode = "2", LevelPlan = 1, Creator = "zhang" });
            Publish(queue, TrainPlanModel.TrainOut.TrainOut.MessageTypeId, "TrainOut.Agree", trainOut);

            foreach (var user in new[] { "zhang", "li", "qian", "wang", "zhao", "sun", "zhou", "wu" })
            {
                Console.WriteLine($"{user}:");
                // Each row is one notice type for the user within company C001, with its Type_ID,
                // Type_Code, Show_Name and count Num. Its Type_ID is passed on as a string to list
                // that type's notices.
                foreach (DataRow type in MessageInfo.GetMessageInfoWithNum(user, company).Rows)
                {
                    Console.WriteLine($"  [{type["Type_Code"]}] {type["Show_Name"]}: {type["Num"]}");
                    foreach (DataRow notice in MessageInfo.GetMessageInfoByTypeID(user, company, type["Type_ID"].ToString()).Rows)
                        Console.WriteLine($"    {notice["Message_Title"]} | {notice["Message_Content"]} | {notice["Url"]}");
                }
            }
            // Prints every entry collected in TrainIntegral_DRANODEX.Saved with its token,
            // implementation id and program id.
            foreach (var saved in TrainIntegral_DRANODEX.Saved)
                Console.WriteLine($"SvaeIntegral: token {saved.Token}, implementation {saved.ImpId}, program {saved.ProgramId}");

            // Ends every initialiser that Host.Start returned, in the order in which they were
            // started.
            foreach (var init in inits)
                init.OnApplicationEnd();
        }

        private static void Publish<T>(InProcessMessageQueue queue, string messageTypeId, string routeKey, T message)
        {
            // Prints the message's type name, its route key and the value that queue.Publish
            // returns for it.
            Console.WriteLine($"published {typeof(T).Name} \"{routeKey}\": acknowledged {queue.Publish(messageTypeId, routeKey, message)}");
        }
    }
}
