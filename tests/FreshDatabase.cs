using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Xunit;

// The environment, the stand-ins' data and the database setting are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TortaVia.NetTrmp.Notification.Tests
{
    /// <summary>
    /// Points the DAL at a fresh database for each test.
    /// </summary>
    public abstract class FreshDatabase : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), $"notification-test-{Guid.NewGuid():N}.db");

        protected FreshDatabase()
        {
            Environment.SetEnvironmentVariable(DAL.Warning.DbHelperSQLite.ConnectionSetting, "Data Source=" + file);
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(file);
        }

        /// <summary>
        /// The titles of the user's open notices, as the user's notice list shows them: every type
        /// of GetMessageInfoWithNum, then the notices of that type.
        /// </summary>
        protected static List<string> Titles(string user, string company = null)
        {
            return BLL.Warning.MessageInfo.GetMessageInfoWithNum(user, company).Rows.Cast<DataRow>()
                .SelectMany(type => BLL.Warning.MessageInfo.GetMessageInfoByTypeID(user, company, type["Type_ID"].ToString()).Rows.Cast<DataRow>())
                .Select(notice => (string)notice["Message_Title"]).OrderBy(t => t).ToList();
        }
    }
}
