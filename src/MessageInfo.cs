/*
 * Business-layer access to message rows: each call forwards to one DAL instance created at type
 * initialization, and single-row reads can go through an in-process cache keyed by message id.
 * GetModel finds a row through Search with only the id filter, and GetModelByCache wraps that
 * lookup in the cache. Update and Delete write through the DAL first and then drop the cached
 * entry, so GetModelByCache and DeleteCache must build the same key. The two DataTable queries
 * skip the cache and pass the user and company ids straight to the DAL.
 */
using TortaVia.Cache;
using TortaVia.NetTrmp.Common.Model;
using TortaVia.NetTrmp.Notification.DALFactory;
using TortaVia.NetTrmp.Notification.IDAL.Warning;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaVia.NetTrmp.Notification.BLL.Warning
{
    /// <summary>
    ///消息详细信息
    /// </summary>
    public static class MessageInfo
    {
        #region 构造方法

        /// <summary>
        ///用DAL层具体实例化IMessageInfo
        /// </summary>
        private static readonly IMessageInfo dal = DataAccess.CreatDalInstace<IMessageInfo>();

        #endregion

        #region 增、删、改

        /// <summary>
        ///增加
        /// </summary>
        public static bool Add(TortaVia.NetTrmp.Notification.Model.Warning.MessageInfo model)
        {
            // Adding does not touch the cache; the key is filled only later, by GetModelByCache.
            return dal.Add(model);
        }

        /// <summary>
        ///更新
        /// </summary>
        public static bool Update(TortaVia.NetTrmp.Notification.Model.Warning.MessageInfo model)
        {
            // The cache entry is cleared after the write, so a read during the write cannot
            // cache the old row again.
            var result = dal.Update(model);
            // The entry is removed whatever dal.Update returned, and that result is passed back
            // unchanged.
            DeleteCache(model.MessageId);
            return result;
        }

        /// <summary>
        ///按项目主键删除一条数据
        /// </summary>
        public static bool Delete(Guid Message_ID)
        {
            // Deletes the row, then clears the cache entry; the key must match the one built in
            // GetModelByCache.
            var result = dal.Delete(Message_ID);
            DeleteCache(Message_ID);
            return result;
        }

        #endregion

        #region 查询相关

        /// <summary>
        ///得到一个对象实体
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.MessageInfo GetModel(Guid Message_ID)
        {
            var lstResult = Search<TortaVia.NetTrmp.Notification.Model.Warning.MessageInfo>(Message_ID: Message_ID);
            // Returns null when the search yields null or an empty list; otherwise returns the
            // first row of the id search.
            return lstResult?.FirstOrDefault();
        }

        /// <summary>
        ///删除缓存
        /// </summary>
        public static void DeleteCache(Guid Message_ID)
        {
            // The key is the prefix plus the Guid's default text, for example "MessageInfoModel-"
            // followed by the 36-character hyphenated id.
            var sCacheKey = "MessageInfoModel-" + Message_ID;
            NetTrmpEnvironment.InProcessCache.Remove(sCacheKey);
        }

        /// <summary>
        /// 缓存数据读取封装
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.MessageInfo GetModelByCache(Guid Message_ID)
        {
            var sCacheKey = "MessageInfoModel-" + Message_ID;
            // On a miss the factory loads through GetModel, so the cached rows are those found by
            // the id-only search.
            return NetTrmpEnvironment.InProcessCache.GetOrAddCache(sCacheKey, key => GetModel(Message_ID));
        }

        #endregion

        /// <summary>
        ///查询列表
        /// </summary>
        public static List<T> Search<T>(Guid? Message_ID = null,
            Guid? Proj_ID = null,
            Guid? Type_ID = null,
            string Message_Title = null,
            string Message_Content = null,
            string Url = null,
            int? Handle_Status = null,
            int? Recipient_Type = null,
            DateTime? Start_Time = null,
            DateTime? End_Time = null,
            DateTime? Finish_Time = null,
            string Creator = null,
            DateTime? Add_Time = null,
            DateTime? Handle_Time = null,
            DateTime? Cancel_Time = null,
            PageInfo pageInfo = null) where T : TortaVia.NetTrmp.Notification.Model.Warning.MessageInfo, new()
        {
            // Arguments go to the DAL by position, so the parameter order here must stay in step
            // with IMessageInfo.Search.
            return dal.Search<T>(Message_ID, Proj_ID, Type_ID, Message_Title, Message_Content, Url, Handle_Status, Recipient_Type, Start_Time, End_Time, Finish_Time, Creator, Add_Time, Handle_Time, Cancel_Time, pageInfo);
        }

        /// <summary>
        /// 获取消息列表(根据消息类型)
        /// </summary>
        /// <param name="sMessageType_ID">消息类型主键</param>
        /// <returns>数据列表</returns>
        public static System.Data.DataTable GetMessageInfoByTypeID(string sCurUserID, string sCurCompanyID, string sMessageType_ID)
        {
            // Not cached; each call goes to the DAL.
            return dal.GetMessageInfo(sCurUserID, sCurCompanyID, sMessageType_ID);
        }

        /// <summary>
        /// 获取消息列表(筛选角色ID所拥有的消息类型类别，Model进行赋值组列表返回,数字较大的消息优先显示)
        /// </summary>
        /// <returns>数据列表</returns>
        public static System.Data.DataTable GetMessageInfoWithNum(string sCurUserID, string sCurCompanyID)
        {
            return dal.GetMessageInfoWithNum(sCurUserID, sCurCompanyID);
        }
    }
}
