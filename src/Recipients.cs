using System;
using System.Collections.Generic;
using System.Linq;
using TortaVia.Cache;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.DALFactory;
using TortaVia.NetTrmp.Notification.IDAL.Warning;

namespace TortaVia.NetTrmp.Notification.BLL.Warning
{
    /// <summary>
    ///消息接收人
    /// </summary>
    public static class Recipients
    {
        #region 构造方法

        /// <summary>
        ///用DAL层具体实例化IRecipients
        /// </summary>
        private static readonly IRecipients dal = DataAccess.CreatDalInstace<IRecipients>();

        #endregion


        #region 增、删、改

        /// <summary>
        ///增加
        /// </summary>
        public static bool Add(TortaVia.NetTrmp.Notification.Model.Warning.Recipients model)
        {
            return dal.Add(model);
        }

        /// <summary>
        ///更新
        /// </summary>
        public static bool Update(TortaVia.NetTrmp.Notification.Model.Warning.Recipients model)
        {
            // Clears the cache entry after writing, so the next read reloads the row.
            var result = dal.Update(model);
            DeleteCache(model.RecipientsId);
            return result;
        }

        /// <summary>
        ///按项目主键删除一条数据
        /// </summary>
        public static bool Delete(Guid RecipientsId)
        {
            // The cache entry is removed after the row is deleted.
            var result = dal.Delete(RecipientsId);
            DeleteCache(RecipientsId);
            return result;
        }

        #endregion

        #region 查询相关

        /// <summary>
        ///得到一个对象实体
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.Recipients GetModel(Guid RecipientsId, string UserID = null)
        {
            // UserID narrows the match, so a RecipientsId held by another user gives null.
            var lstResult = Search<TortaVia.NetTrmp.Notification.Model.Warning.Recipients>(RecipientsId: RecipientsId, UserID: UserID);
            return lstResult?.FirstOrDefault();
        }

        /// <summary>
        ///删除缓存
        /// </summary>
        public static void DeleteCache(Guid RecipientsId)
        {
            var sCacheKey = "RecipientsModel-" + RecipientsId;
            // The key is the Id alone and must match GetModelByCache.
            NetTrmpEnvironment.InProcessCache.Remove(sCacheKey);
        }

        /// <summary>
        /// 缓存数据读取封装
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.Recipients GetModelByCache(Guid RecipientsId, string UserID = null)
        {
            var sCacheKey = "RecipientsModel-" + RecipientsId;
            // UserID is not part of the key, so the model is cached without it and each caller's
            // UserID is applied to it here.
            var model = NetTrmpEnvironment.InProcessCache.GetOrAddCache(sCacheKey, key => GetModel(RecipientsId));
            return UserID == null || model?.UserId == UserID ? model : null;
        }

        #endregion

        /// <summary>
        ///查询列表
        /// </summary>
        public static List<T> Search<T>(Guid? RecipientsId = null,
            Guid? Message_ID = null,
            string UserID = null,
            DateTime? Add_Time = null,
            int? Del_Sign = null,
            PageInfo pageInfo = null) where T : TortaVia.NetTrmp.Notification.Model.Warning.Recipients, new()
        {
            return dal.Search<T>(RecipientsId, Message_ID, UserID, Add_Time, Del_Sign, pageInfo);
        }

        /// <summary>
        /// Passes a null user, which the DAL call receives as the user filter, and clears the
        /// deleted rows' cached models.
        /// </summary>
        public static bool DeleteByMessageID(Guid gMessageID)
        {
            var rows = Search<TortaVia.NetTrmp.Notification.Model.Warning.Recipients>(Message_ID: gMessageID);
            var result = dal.DeleteByMessageID(gMessageID, null);
            rows.ForEach(row => DeleteCache(row.RecipientsId));
            return result;
        }

        public static bool Delete(Guid messageId, string sCurUserID)
        {
            // A blank user is rejected here so the call cannot fall through to the null-user path
            // of DeleteByMessageID.
            if (string.IsNullOrWhiteSpace(sCurUserID))
                throw new ArgumentNullException(nameof(sCurUserID));

            // Removes this user's recipient rows for the message and their cached models.
            var rows = Search<TortaVia.NetTrmp.Notification.Model.Warning.Recipients>(Message_ID: messageId, UserID: sCurUserID);
            var result = dal.DeleteByMessageID(messageId, sCurUserID);
            rows.ForEach(row => DeleteCache(row.RecipientsId));
            return result;
        }
    }
}
