/*
 * Exercises each warning BLL class against a new SQLite database per test, which the base class's
 * constructor points the DAL at. Most tests run one row type through add, plain and cached reads,
 * update, search and delete, and assert on the Boolean results and the rows read back. The last
 * two tests use Utility.SaveWarnInfo to write notices and then check the two queries behind a
 * user's notice list: the notices of one type, and the open count per type. The cache is
 * process-wide, so cached reads are checked again after every change.
 */
using System;
using System.Data;
using System.Linq;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.BLL.Warning;
using Xunit;

namespace TortaVia.NetTrmp.Notification.Tests
{
    /// <summary>
    /// The BLL classes through the SQLite DAL.
    /// </summary>
    public class BllTests : FreshDatabase
    {
        [Fact]
        public void MessageTypeIsAddedReadUpdatedSearchedAndDeleted()
        {
            // Only code 41 exists in this database, so the search by code 42 below must come back
            // empty.
            var type = new Model.Warning.MessageType { TypeId = Guid.NewGuid(), TypeCode = 41, TypeName = "培训", ShowName = "培训", AddTime = DateTime.Now };
            Assert.True(MessageType.Add(type));
            // The first cached read stores the row; the read after Update shows that the change is
            // visible through the cache too.
            Assert.Equal("培训", MessageType.GetModelByCache(type.TypeId).ShowName);

            type.ShowName = "培训提醒";
            Assert.True(MessageType.Update(type));
            Assert.Equal("培训提醒", MessageType.GetModelByCache(type.TypeId).ShowName);
            // Both filters match this one row, so Search combines filters and the result holds
            // exactly one row.
            Assert.Equal(type.TypeId, Assert.Single(MessageType.Search<Model.Warning.MessageType>(Type_Code: 41, Show_Name: "培训提醒")).TypeId);
            Assert.Empty(MessageType.Search<Model.Warning.MessageType>(Type_Code: 42));

            Assert.True(MessageType.Delete(type.TypeId));
            // Read without the cache, so a null here shows the row itself is gone.
            Assert.Null(MessageType.GetModel(type.TypeId));
        }

        [Fact]
        public void MessageInfoIsAddedUpdatedSearchedByPageAndDeleted()
        {
            var project = Guid.NewGuid();
            // Three notices share one project, titled 通知1 to 通知3. HandleStatus is left at its
            // default of 0.
            var notices = Enumerable.Range(1, 3).Select(i => new Model.Warning.MessageInfo
            {
                MessageId = Guid.NewGuid(), ProjId = project, TypeId = Guid.NewGuid(), MessageTitle = "通知" + i, StartTime = DateTime.Now, AddTime = DateTime.Now
            }).ToList();
            notices.ForEach(n => Assert.True(MessageInfo.Add(n)));

            notices[2].MessageTitle = "已改";
            // Sets 1, the HandleFinish value, so only the first two notices stay at 0 for the
            // status search below.
            notices[2].HandleStatus = 1;
            Assert.True(MessageInfo.Update(notices[2]));
            var read = MessageInfo.GetModel(notices[2].MessageId);
            Assert.Equal(("已改", 1, project), (read.MessageTitle, read.HandleStatus, read.ProjId));
            // EndTime is never set, so it comes back null rather than a default date.
            Assert.Null(read.EndTime);

            // Three rows at two per page leave one row on page 2. The test expects the last-added
            // notice there, so the search order must put notices[2] third.
            var secondPage = MessageInfo.Search<Model.Warning.MessageInfo>(Proj_ID: project, pageInfo: new PageInfo { PageIndex = 2, PageSize = 2 });
            Assert.Equal(notices[2].MessageId, Assert.Single(secondPage).MessageId);
            Assert.Equal(2, MessageInfo.Search<Model.Warning.MessageInfo>(Proj_ID: project, Handle_Status: 0).Count);

            Assert.True(MessageInfo.Delete(notices[0].MessageId));
            Assert.Null(MessageInfo.GetModel(notices[0].MessageId));
        }

        [Fact]
        public void RecipientsAreAddedUpdatedSearchedAndDeletedByUserOrNotice()
        {
            var message = Guid.NewGuid();
            // RecipientsId is left empty so that Add has to fill it in.
            var row = new Model.Warning.Recipients { MessageId = message, UserId = "zhang", AddTime = DateTime.Now };
            Assert.True(Recipients.Add(row));
            Assert.NotEqual(Guid.Empty, row.RecipientsId);
            Assert.True(Recipients.Add(new Model.Warning.Recipients { MessageId = message, UserId = "li", AddTime = DateTime.Now }));
            // The lookup needs both the id and the user: the right id with another user's name
            // finds nothing.
            Assert.Null(Recipients.GetModel(row.RecipientsId, "li"));
            // The cached lookup is also per user, so an entry cached for zhang must not answer for
            // li.
            Assert.Null(Recipients.GetModelByCache(row.RecipientsId, "li"));
            Assert.Equal("zhang", Recipients.GetModelByCache(row.RecipientsId, "zhang").UserId);

            row.DelSign = 1;
            Assert.True(Recipients.Update(row));
            Assert.Equal(1, Recipients.GetModel(row.RecipientsId, "zhang").DelSign);

            // A user name that is only whitespace is rejected with ArgumentNullException before
            // anything is deleted.
            Assert.Throws<ArgumentNullException>(() => Recipients.Delete(message, " "));
            // Deletes only zhang's row of the notice, which leaves li's row for the search below.
            Assert.True(Recipients.Delete(message, "zhang"));
            Assert.Equal("li", Assert.Single(Recipients.Search<Model.Warning.Recipients>(Message_ID: message)).UserId);
            Assert.True(Recipients.DeleteByMessageID(message));
            Assert.Empty(Recipients.Search<Model.Warning.Recipients>(Message_ID: message));
        }

        [Fact]
        public void RecipientCompaniesAreAddedUpdatedSearchedAndDeletedByNotice()
        {
            var message = Guid.NewGuid();
            var row = new Model.Warning.RecipientCompany { MessageId = message, CompanyId = "C1", AddTime = DateTime.Now };
            Assert.True(RecipientCompany.Add(row));
            Assert.True(RecipientCompany.Add(new Model.Warning.RecipientCompany { MessageId = message, CompanyId = "C2", AddTime = DateTime.Now }));

            // Update takes the row by its id and rewrites CompanyId from C1 to C3.
            row.CompanyId = "C3";
            Assert.True(RecipientCompany.Update(row));
            Assert.Equal("C3", RecipientCompany.GetModel(row.RecipientCompanyId).CompanyId);
            Assert.Single(RecipientCompany.Search<Model.Warning.RecipientCompany>(Message_ID: message, CompanyID: "C2"));

            Assert.True(RecipientCompany.Delete(row.RecipientCompanyId));
            // Clears every remaining row of the notice; only the C2 row is left at this point.
            Assert.True(RecipientCompany.DeleteByMessage(message));
            Assert.Empty(RecipientCompany.Search<Model.Warning.RecipientCompany>(Message_ID: message));
        }

        [Fact]
        public void DismissalIsRecordedOncePerUserAndClearedByNotice()
        {
            var message = Guid.NewGuid();
            Assert.True(MyselfDeleteInfo.Add(message, "zhang"));
            // A second dismissal by the same user still returns true but adds no row, as the
            // Single below asserts.
            Assert.True(MyselfDeleteInfo.Add(message, "zhang"));
            var row = Assert.Single(MyselfDeleteInfo.Search<Model.Warning.MyselfDeleteInfo>(Message_ID: message));
            Assert.Null(MyselfDeleteInfo.GetModel(row.DeleteId, "li"));
            Assert.Null(MyselfDeleteInfo.GetModelByCache(row.DeleteId, "li"));
            Assert.Equal("zhang", MyselfDeleteInfo.GetModelByCache(row.DeleteId, "zhang").UserId);

            // Update can move a dismissal to another user; afterwards the row is found under li.
            row.UserId = "li";
            Assert.True(MyselfDeleteInfo.Update(row));
            Assert.NotNull(MyselfDeleteInfo.GetModel(row.DeleteId, "li"));
            Assert.True(MyselfDeleteInfo.Delete(row.DeleteId));

            Assert.True(MyselfDeleteInfo.Add(message, "wang"));
            Assert.True(MyselfDeleteInfo.DeleteByMessageID(message));
            Assert.Empty(MyselfDeleteInfo.Search<Model.Warning.MyselfDeleteInfo>(Message_ID: message));
        }

        [Fact]
        public void PersonalAttentionIsAddedUpdatedSearchedAndDeleted()
        {
            var type = Guid.NewGuid();
            var row = new Model.Warning.PersonalAttention { PersonalAttentionId = Guid.NewGuid(), TypeId = type, UserId = "zhang", IsAttention = 1, AddTime = DateTime.Now };
            Assert.True(PersonalAttention.Add(row));
            // The two-argument GetModel takes the id and a type id; a random type id finds
            // nothing.
            Assert.Null(PersonalAttention.GetModel(row.PersonalAttentionId, Guid.NewGuid()));
            Assert.Null(PersonalAttention.GetModelByCache(row.PersonalAttentionId, type, "li"));
            Assert.Equal("zhang", PersonalAttention.GetModelByCache(row.PersonalAttentionId, type, "zhang").UserId);

            row.IsAttention = 0;
            Assert.True(PersonalAttention.Update(row));
            // The three-argument overload reads the row by id, type and user.
            Assert.Equal(0, PersonalAttention.GetModel(row.PersonalAttentionId, type, "zhang").IsAttention);
            Assert.Single(PersonalAttention.Search<Model.Warning.PersonalAttention>(UserID: "zhang", IsAttention: 0));

            Assert.True(PersonalAttention.Delete(row.PersonalAttentionId));
            Assert.Empty(PersonalAttention.Search<Model.Warning.PersonalAttention>(UserID: "zhang"));
        }

        [Fact]
        public void NoticesOfATypeReachTheUserInPersonOrThroughTheCompany()
        {
            var project = Guid.NewGuid();
            Utility.SaveWarnInfo(project, Model.Warning.WarningTypeEnum.外出培训开始, "本人", "", "", 0, 0, new[] { "zhang" }, null, null, null, "SYSTEM");
            Utility.SaveWarnInfo(Guid.NewGuid(), Model.Warning.WarningTypeEnum.外出培训开始, "本单位", "", "", 0, 1, new[] { "C1" }, null, null, null, "SYSTEM");
            Utility.SaveWarnInfo(Guid.NewGuid(), Model.Warning.WarningTypeEnum.外出培训开始, "他人", "", "", 0, 0, new[] { "li" }, null, null, null, "SYSTEM");
            // The test adds no MessageType row, so this id comes from what SaveWarnInfo stored for
            // code 7.
            var typeId = Utility.GetWarnTypeIDByTypeCode((int)Model.Warning.WarningTypeEnum.外出培训开始);

            // The type id is passed as an upper-case braced Guid here and in plain form on the
            // last line; both must find the same notices.
            var notices = MessageInfo.GetMessageInfoByTypeID("zhang", "C1", typeId.ToString("B").ToUpperInvariant());
            // zhang gets his own notice and the notice for his company C1, but not li's. The
            // query's order is not asserted, so the personal title is sorted first.
            Assert.Equal(new[] { "本人", "本单位" }, notices.Rows.Cast<DataRow>().Select(r => (string)r["Message_Title"]).OrderByDescending(t => t == "本人"));
            // With company C2 only the personal notice is left. Proj_ID is compared with the
            // Guid's default lower-case text.
            Assert.Equal(project.ToString(), Assert.Single(MessageInfo.GetMessageInfoByTypeID("zhang", "C2", typeId.ToString()).Rows.Cast<DataRow>())["Proj_ID"]);
        }

        [Fact]
        public void OpenNoticesAreCountedPerTypeLargerCountsFirst()
        {
            // One open approval and two open rejections for zhang.
            Utility.SaveWarnInfo(Guid.NewGuid(), Model.Warning.WarningTypeEnum.Audit_通过, "申请通过", "", "/p", 0, 0, new[] { "zhang" }, null, null, null, "SYSTEM");
            foreach (var i in Enumerable.Range(0, 2))
                Utility.SaveWarnInfo(Guid.NewGuid(), Model.Warning.WarningTypeEnum.Audit_否决, "申请被否决", "", "", 0, 0, new[] { "zhang" }, null, null, null, "SYSTEM");
            // The fifth argument is 1 here, so this notice counts as handled and is left out of
            // the open counts.
            Utility.SaveWarnInfo(Guid.NewGuid(), Model.Warning.WarningTypeEnum.Audit_通过, "已办", "", "", 1, 0, new[] { "zhang" }, null, null, null, "SYSTEM");

            // A null company limits the counts to notices addressed to the user by name.
            var rows = MessageInfo.GetMessageInfoWithNum("zhang", null).Rows.Cast<DataRow>().ToList();
            // Counts and codes come back as 64-bit integers. The rejection type, with 2, comes
            // before the approval type, with 1; the handled notice adds nothing.
            Assert.Equal(new[] { ("申请被否决", 2L), ("申请通过", 1L) }, rows.Select(r => ((string)r["Show_Name"], (long)r["Num"])));
            Assert.Equal(((long)(int)Model.Warning.WarningTypeEnum.Audit_否决), rows[0]["Type_Code"]);
        }
    }
}
