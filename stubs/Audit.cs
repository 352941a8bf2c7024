// Stand-in for the platform's Audit module, which this module only calls: the audit result that
// its listener takes, the step results, and the next auditors of a project, over in-memory data
// that the caller registers.
using System;
using System.Linq;
using TortaVia.NetTrmp.Common.BLL;

namespace TortaVia.NetTrmp.Audit.Model
{
    /// <summary>
    /// An audit step's result on a project, published on the queue.
    /// </summary>
    public class AuditProj
    {
        public const string MessageTypeId = "Audit.AuditProj";

        public Guid ProjId { get; set; }
        public string ProjName { get; set; }
        public string AddEmpId { get; set; }
        public int AuditValue { get; set; }
        public string UrlPreview { get; set; }
    }

    public static class Constants
    {
        public enum StepResult
        {
            Agree,
            Reject,
            Repulse,
            AuditingWithShow,
            AuditingWithoutShow
        }
    }
}

namespace TortaVia.NetTrmp.Audit.BLL
{
    public static class AuditProj
    {
        /// <summary>
        /// Each customer's next auditors of a project.
        /// </summary>
        public static readonly CustomerData<(Guid ProjId, string Username)> NextAuditors = new();

        public static string[] GetNextAuditPeopleList(string customerToken, Guid projId)
        {
            return NextAuditors.Of(customerToken).Where(a => a.ProjId == projId).Select(a => a.Username).ToArray();
        }
    }
}
