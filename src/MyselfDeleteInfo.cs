/*
 * Keeps per-user records of message deletions, following the same DAL-plus-cache pattern as the
 * other Warning classes. Add(Guid, string) first searches by message and user, and it inserts a
 * new record only when none is found, so repeated calls for one pair do not add a second row.
 * Cached reads are keyed by DeleteId alone. DeleteByMessageID collects the matching rows before
 * deleting, so it can clear each of their cache entries afterwards.
 */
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
    ///消息删除记录
    /// </summary>
    public static class MyselfDeleteInfo
    {
        #region 构造方法

        /// <summary>
        ///用DAL层具体实例化IMyselfDeleteInfo
        /// </summary>
        private static readonly IMyselfDeleteInfo dal = DataAccess.CreatDalInstace<IMyselfDeleteInfo>();

        #endregion


        #region 增、删、改

        /// <summary>
        ///增加
        /// </summary>
        public static bool Add(TortaVia.NetTrmp.Notification.Model.Warning.MyselfDeleteInfo model)
        {
            return dal.Add(model);
        }

        /// <summary>
        ///更新
        /// </summary>
        public static bool Update(TortaVia.NetTrmp.Notification.Model.Warning.MyselfDeleteInfo model)
        {
            // Clears the entry keyed by model.DeleteId after the write, whether or not the DAL
            // reports success.
            var result = dal.Update(model);
            DeleteCache(model.DeleteId);
            return result;
        }

        /// <summary>
        ///按项目主键删除一条数据
        /// </summary>
        public static bool Delete(Guid DeleteId)
        {
            var result = dal.Delete(DeleteId);
            DeleteCache(DeleteId);
            return result;
        }

        #endregion

        #region 查询相关

        /// <summary>
        ///得到一个对象实体
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.MyselfDeleteInfo GetModel(Guid DeleteId, string UserID = null)
        {
            var lstResult = Search<TortaVia.NetTrmp.Notification.Model.Warning.MyselfDeleteInfo>(DeleteId: DeleteId, UserID: UserID);
            // Null when nothing matches the DeleteId and UserID filters.
            return lstResult?.FirstOrDefault();
        }

        /// <summary>
        ///删除缓存
        /// </summary>
        public static void DeleteCache(Guid DeleteId)
        {
            // The prefix must stay identical to the one in GetModelByCache.
            var sCacheKey = "Myself_DeleteinfoModel-" + DeleteId;
            NetTrmpEnvironment.InProcessCache.Remove(sCacheKey);
        }

        /// <summary>
        /// 缓存数据读取封装
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.MyselfDeleteInfo GetModelByCache(Guid DeleteId, string UserID = null)
        {
            var sCacheKey = "Myself_DeleteinfoModel-" + DeleteId;
            // The key holds only DeleteId, so the model is cached without the UserID filter and
            // each caller's UserID is applied to it here.
            var model = NetTrmpEnvironment.InProcessCache.GetOrAddCache(sCacheKey, key => GetModel(DeleteId));
            // Example: a null UserID returns the cached model as it is; UserID "a" with a cached
            // UserId of "b" returns null; a missing model gives null?.UserId, which never equals a
            // non-null UserID, so the result is null. The string comparison is ordinal and
            // case-sensitive.
            return UserID == null || model?.UserId == UserID ? model : null;
        }

        #endregion

        /// <summary>
        ///查询列表
        /// </summary>
        public static List<T> Search<T>(Guid? DeleteId = null,
            Guid? Message_ID = null,
            string UserID = null,
            DateTime? Add_Time = null,
            PageInfo pageInfo = null) where T : TortaVia.NetTrmp.Notification.Model.Warning.MyselfDeleteInfo, new()
        {
            // This is a positional call, so the order must match IMyselfDeleteInfo.Search.
            return dal.Search<T>(DeleteId, Message_ID, UserID, Add_Time, pageInfo);
        }

        /// <summary>
        /// 确认消息前记录删除人，消息ID
        /// </summary>
        /// <param name="sCurUserID"></param>
        /// <returns></returns>
        public static bool Add(Guid messageId, string sCurUserID)
        {
            var model = Search<TortaVia.NetTrmp.Notification.Model.Warning.MyselfDeleteInfo>(Message_ID: messageId, UserID: sCurUserID);
            // An existing record for this message and user counts as success, so repeated calls
            // succeed without adding rows.
            if (model.Count > 0) return true;
            // The new record gets a fresh DeleteId and the local time, and this call binds to the
            // model overload of Add.
            return Add(new TortaVia.NetTrmp.Notification.Model.Warning.MyselfDeleteInfo()
            {
                AddTime = System.DateTime.Now,
                DeleteId = System.Guid.NewGuid(),
                MessageId = messageId,
                UserId = sCurUserID
            });

        }

        public static bool DeleteByMessageID(Guid messageId)
        {
            // Removes every deletion record for the message, across all users, and their cached
            // models.
            var rows = Search<TortaVia.NetTrmp.Notification.Model.Warning.MyselfDeleteInfo>(Message_ID: messageId);
            // The rows are collected first, so their DeleteIds are still known for clearing the
            // cache once the rows are gone.
            var result = dal.DeleteByMessageID(messageId);
            // Cache entries are cleared for every collected row, whatever the DAL result was.
            rows.ForEach(row => DeleteCache(row.DeleteId));
            return result;
        }
    }
}
