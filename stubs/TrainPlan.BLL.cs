// Stand-in for the platform's TrainPlan module, which this module only calls: the look-ups of its
// listeners over each customer's rows, which the caller registers, and the credit points that it is
// asked to save, which it records.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TortaVia.NetTrmp.Common.BLL;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.TrainPlan.BLL
{
    public static class Utility
    {
        /// <summary>
        /// The name of the kind of company a module id stands for.
        /// </summary>
        public static string FormatMoudleType_ToCompanyTypeName(Model.Enums.MoudleId moudleId)
        {
            return moudleId.ToString();
        }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.BLL.TrainImplement
{
    public static class TrainIntegral_DRANODEX
    {
        /// <summary>
        /// Every saving asked for, in order.
        /// </summary>
        public static readonly List<(string Token, Guid ImpId, Guid ProgramId)> Saved = new();

        public static void SvaeIntegral(string token, Guid impId, Guid programId)
        {
            Saved.Add((token, impId, programId));
        }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.BLL.Summary
{
    public static class SummaryManager
    {
        /// <summary>
        /// Each customer's summary staff of a level flow, level plan and company.
        /// </summary>
        public static readonly CustomerData<(Guid LevelFlowId, Guid LevelPlanId, string CompanyId, string Username)> Staff = new();

        /// <summary>
        /// The summary staff, one row each with their Username.
        /// </summary>
        public static DataTable GetEmpIDs(string customerToken, Guid levelFlowId, Guid levelPlanId, string companyId)
        {
            var table = new DataTable();
            table.Columns.Add("Username");
            foreach (var staff in Staff.Of(customerToken).Where(s => s.LevelFlowId == levelFlowId && s.LevelPlanId == levelPlanId && s.CompanyId == companyId))
                table.Rows.Add(staff.Username);
            return table;
        }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.BLL.TrainOut
{
    public static class TrainOutEmpInfo
    {
        public static readonly CustomerData<Model.TrainOut.TrainOutEmpInfo> Data = new();

        /// <summary>
        /// The participants that match every given filter; this stand-in holds only the training,
        /// the username and the delete sign, so the other filters are not applied.
        /// </summary>
        public static List<T> Search<T>(string customerToken, Guid? empInfoId, Guid? trainOutId, string username,
            string name, string companyId, string deptName, string postName, string phone, string report,
            string result, int? delSign, string creator, DateTime? addTime, DateTime? updateTime,
            PageInfo pageInfo) where T : Model.TrainOut.TrainOutEmpInfo
        {
            return Data.Of(customerToken)
                .Where(e => (trainOutId == null || e.TrainOutId == trainOutId) && (username == null || e.Username == username) && (delSign == null || e.DelSign == delSign))
                .OfType<T>().ToList();
        }
    }
}

namespace TortaVia.NetTrmp.TrainPlan.BLL.Apprentice
{
    public static class Apprentice
    {
        public static readonly CustomerData<Model.Apprentice.Apprentice> Data = new();

        public static List<T> Search<T>(string customerToken, int? status = null, Guid? applicationid = null) where T : Model.Apprentice.Apprentice
        {
            return Data.Of(customerToken).Where(a => (status == null || a.Status == status) && (applicationid == null || a.ApplicationID == applicationid)).OfType<T>().ToList();
        }
    }

    public static class Master
    {
        public static readonly CustomerData<Model.Apprentice.Master> Data = new();

        public static List<T> Search<T>(string customerToken, int? status = null, Guid? applicationid = null) where T : Model.Apprentice.Master
        {
            return Data.Of(customerToken).Where(m => (status == null || m.Status == status) && (applicationid == null || m.ApplicationID == applicationid)).OfType<T>().ToList();
        }
    }

    public static class PlanInfo
    {
        public static readonly CustomerData<Model.Apprentice.PlanInfo> Data = new();

        public static List<T> Search<T>(string customerToken, int? status = null, Guid? applicationID = null) where T : Model.Apprentice.PlanInfo
        {
            return Data.Of(customerToken).Where(p => (status == null || p.Status == status) && (applicationID == null || p.ApplicationID == applicationID)).OfType<T>().ToList();
        }
    }
}
