// Stand-in for the platform's TrainPlan module, which this module only calls: the messages that its
// listeners take from the queue, each with its MessageTypeId, the rows that they look up, and the
// enums that they name.
using System;

namespace TortaVia.NetTrmp.TrainPlan.Model.Integral
{
    /// <summary>
    /// Credit points earned in a training implementation.
    /// </summary>
    public class IntegralPeopleMQ
    {
        public const string MessageTypeId = "TrainPlan.Integral.IntegralPeopleMQ";

        public string Token { get; set; }
        public Guid ImpId { get; set; }
        public Guid ProgramId { get; set; }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.Model.Requirement
{
    public class JobApplication
    {
        public const string MessageTypeId = "TrainPlan.Requirement.JobApplication";

        public string Company { get; set; }
    }

    public class RequireSpecialApplication
    {
        public const string MessageTypeId = "TrainPlan.Requirement.RequireSpecialApplication";

        public string Company { get; set; }
    }

    public class RequireSkillLevel
    {
        public const string MessageTypeId = "TrainPlan.Requirement.RequireSkillLevel";

        public string Company { get; set; }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.Model.Apprentice
{
    /// <summary>
    /// An apprenticeship contract.
    /// </summary>
    public class ApplicationInfo
    {
        public const string MessageTypeId = "TrainPlan.Apprentice.ApplicationInfo";

        public Guid ApplicationID { get; set; }
        public string Purpose { get; set; }
        public DateTime TimeEnd { get; set; }
        public string Creator { get; set; }
    }

    public class Apprentice
    {
        public Guid ApplicationID { get; set; }
        public string Name { get; set; }
        public int Status { get; set; }
    }

    public class Master
    {
        public Guid ApplicationID { get; set; }
        public string Name { get; set; }
        public int Status { get; set; }
    }

    /// <summary>
    /// One training period of a contract.
    /// </summary>
    public class PlanInfo
    {
        public Guid ApplicationID { get; set; }
        public int Status { get; set; }
        public int Number { get; set; }
        public string Content { get; set; }
        public DateTime AddTime { get; set; }
        public DateTime TimeEnd { get; set; }
        public string Creator { get; set; }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.Model.PlanMonth
{
    /// <summary>
    /// A monthly training plan.
    /// </summary>
    public class Info
    {
        public const string MessageTypeId = "TrainPlan.PlanMonth.Info";

        public Guid PlanMonthID { get; set; }
        public string CompanyID { get; set; }
        public Guid LevelFlowID { get; set; }
        public Guid LevelPlanID { get; set; }
        public int YearInfo { get; set; }
        public int MonthInfo { get; set; }
        public string MoudleCode { get; set; }
        public int LevelPlan { get; set; }
        public string Creator { get; set; }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.Model.PlanYear
{
    /// <summary>
    /// A yearly training plan.
    /// </summary>
    public class PlanYear
    {
        public const string MessageTypeId = "TrainPlan.PlanYear.PlanYear";

        public Guid PlanYearId { get; set; }
        public string CompanyID { get; set; }
        public Guid LevelFlowId { get; set; }
        public Guid LevelPlanId { get; set; }
        public int YearInfo { get; set; }
        public string MoudleCode { get; set; }
        public int LevelPlan { get; set; }
        public string Creator { get; set; }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.Model.TrainOut
{
    /// <summary>
    /// An external training.
    /// </summary>
    public class TrainOut
    {
        public const string MessageTypeId = "TrainPlan.TrainOut.TrainOut";

        public Guid TrainOutId { get; set; }
        public string CompanyId { get; set; }
        public string ProjName { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Creator { get; set; }
    }

    /// <summary>
    /// A participant of an external training.
    /// </summary>
    public class TrainOutEmpInfo
    {
        public Guid TrainOutId { get; set; }
        public string Username { get; set; }
        public int DelSign { get; set; }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.Model.Enums
{
    public enum SumPublishState
    {
        未提交汇总
    }

    /// <summary>
    /// The kinds of company a plan belongs to.
    /// </summary>
    public enum MoudleId
    {
        集团 = 1,
        公司 = 2,
        车间 = 3
    }
}
