/*
 * Tests how Utility saves, re-saves, re-addresses and clears notices, checking the stored
 * MessageInfo and MessageType rows and the titles that named recipients can see. Every test makes
 * its own project ids, and Save fixes every argument except project, title, receive type and
 * recipients, so all saved notices share one type code.
 */
using System;
using System.Linq;
using TortaVia.NetTrmp.Notification.BLL.Warning;
using TortaVia.NetTrmp.Notification.Model.Warning;
using Xunit;

namespace TortaVia.NetTrmp.Notification.Tests
{
    /// <summary>
    /// Utility's saving and clearing of notices.
    /// </summary>
    public class UtilityTests : FreshDatabase
    {
        /// <summary>
        /// Saves a notice in HandleStart status with fixed content, created by "SYSTEM". The tests
        /// pair recieveType 0 with person names and 1 with "C1".
        /// </summary>
        private static bool Save(Guid project, string title, int recieveType, params string[] recipients)
        {
            return Utility.SaveWarnInfo(project, WarningTypeEnum.Audit_唯一参数, title, "内容", "", (int)WarnHandleStatusEnum.HandleStart,
                recieveType, recipients, null, null, null, "SYSTEM");
        }

        /// <summary>
        /// Single throws unless the project has exactly one notice, so every use also asserts that
        /// one project keeps one notice.
        /// </summary>
        private static Model.Warning.MessageInfo NoticeOf(Guid project)
        {
            return BLL.Warning.MessageInfo.Search<Model.Warning.MessageInfo>(Proj_ID: project).Single();
        }

        [Fact]
        public void TypeIdIsFoundByTypeCode()
        {
            // Before any save this type code is not registered, so the lookup gives Guid.Empty.
            Assert.Equal(Guid.Empty, Utility.GetWarnTypeIDByTypeCode((int)WarningTypeEnum.Audit_唯一参数));
            var project = Guid.NewGuid();
            Save(project, "待审核", 0, "zhang");
            // After the first save, the lookup returns the type id that the saved notice points
            // to.
            Assert.Equal(NoticeOf(project).TypeId, Utility.GetWarnTypeIDByTypeCode((int)WarningTypeEnum.Audit_唯一参数));
        }

        [Fact]
        public void SavingRegistersAnUnknownTypeOnceAndReachesThePersons()
        {
            Assert.True(Save(Guid.NewGuid(), "待审核", 0, "zhang", "li"));
            Assert.True(Save(Guid.NewGuid(), "再审核", 0, "zhang"));

            // Two saves with the same type code create only one MessageType row, and it keeps the
            // first title, "待审核", as its name.
            var type = Assert.Single(BLL.Warning.MessageType.Search<Model.Warning.MessageType>());
            Assert.Equal(((int)WarningTypeEnum.Audit_唯一参数, "待审核"), (type.TypeCode, type.ShowName));
            // The later notice is expected first.
            Assert.Equal(new[] { "再审核", "待审核" }, Titles("zhang"));
            Assert.Equal(new[] { "待审核" }, Titles("li"));
        }

        [Fact]
        public void SavingAgainOverwritesTheNoticeReplacingRecipientsAndClearingDismissals()
        {
            var project = Guid.NewGuid();
            Save(project, "旧", 1, "C1");
            // Once zhang dismisses the notice, it disappears from the titles queried for zhang
            // together with C1.
            Utility.ClearWarnIngoByMessageID(NoticeOf(project).MessageId, "zhang");
            Assert.Empty(Titles("zhang", "C1"));

            // Saving the same project again updates the existing notice, and zhang's earlier
            // dismissal no longer hides it.
            Assert.True(Save(project, "新", 1, "C1"));
            Assert.Equal(new[] { "新" }, Titles("zhang", "C1"));
            // Changing to recieveType 0 swaps the recipient C1 for li, and the project still has a
            // single notice row.
            Assert.True(Save(project, "改为个人", 0, "li"));
            Assert.Equal(new[] { "改为个人" }, Titles("li"));
            Assert.Empty(Titles("zhang", "C1"));
            Assert.Single(BLL.Warning.MessageInfo.Search<Model.Warning.MessageInfo>());
        }

        [Fact]
        public void UpdatingRecipientsReopensTheNoticeForTheNewOnes()
        {
            var project = Guid.NewGuid();
            Save(project, "待审核", 0, "zhang");
            Utility.ClearWarnInfo(project);

            // After the notice is cleared, this update shows it again, but only to the new
            // recipient li.
            Assert.True(Utility.UpdateWarnPersonInfo(project, (int)WarningTypeEnum.Audit_唯一参数, new[] { "li" }, 0));
            Assert.Equal(new[] { "待审核" }, Titles("li"));
            Assert.Empty(Titles("zhang"));
            // Returns false because this project has no notice with this type code.
            Assert.False(Utility.UpdateWarnPersonInfo(project, (int)WarningTypeEnum.Audit_通过, new[] { "li" }, 0));
        }

        [Fact]
        public void ClearingABusinessHidesItsNotice()
        {
            // Clearing a project that has no notice still reports success.
            Assert.True(Utility.ClearWarnInfo(Guid.NewGuid()));
            Guid person = Guid.NewGuid(), company = Guid.NewGuid();
            Save(person, "个人", 0, "zhang");
            Save(company, "单位", 1, "C1");

            Assert.True(Utility.ClearWarnInfo(person));
            Assert.True(Utility.ClearWarnInfo(company));
            Assert.Empty(Titles("zhang", "C1"));
            // Clearing keeps the row, marks it HandleFinish and sets HandleTime.
            Assert.Equal((int)WarnHandleStatusEnum.HandleFinish, NoticeOf(company).HandleStatus);
            Assert.NotNull(NoticeOf(company).HandleTime);
        }

        [Fact]
        public void ClearingANoticeForOneUserLeavesTheOthers()
        {
            Guid person = Guid.NewGuid(), company = Guid.NewGuid();
            Save(person, "个人", 0, "zhang", "li");
            Save(company, "单位", 1, "C1");

            Assert.True(Utility.ClearWarnIngoByMessageID(NoticeOf(person).MessageId, "zhang"));
            Assert.True(Utility.ClearWarnIngoByMessageID(NoticeOf(company).MessageId, "zhang"));
            Assert.Empty(Titles("zhang", "C1"));
            Assert.Equal(new[] { "个人", "单位" }, Titles("li", "C1"));
            // An unknown message id returns false.
            Assert.False(Utility.ClearWarnIngoByMessageID(Guid.NewGuid(), "zhang"));
        }
    }
}
