/*
 * Business-layer access to message types, in the same shape as the other Warning classes: one DAL
 * instance created at type initialization, a Search that forwards its filters, and a cached
 * single-row read keyed by type id. Update and Delete write first and then drop the entry built
 * from the "TypeModel-" prefix, which GetModelByCache and DeleteCache share.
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
    ///预警类别
    /// </summary>
    public static class MessageType
    {
        #region 构造方法

        /// <summary>
        ///用DAL层具体实例化IMessageType
        /// </summary>
        private static readonly IMessageType dal = DataAccess.CreatDalInstace<IMessageType>();

        #endregion


        #region 增、删、改

        /// <summary>
        ///增加
        /// </summary>
        public static bool Add(TortaVia.NetTrmp.Notification.Model.Warning.MessageType model)
        {
            return dal.Add(model);
        }

        /// <summary>
        ///更新
        /// </summary>
        public static bool Update(TortaVia.NetTrmp.Notification.Model.Warning.MessageType model)
        {
            // Removes the cached model after the write, so a read during the write cannot cache
            // the old row again.
            var result = dal.Update(model);
            // The key comes from model.TypeId, and the entry is removed whatever the DAL result
            // was.
            DeleteCache(model.TypeId);
            return result;
        }

        /// <summary>
        ///按项目主键删除一条数据
        /// </summary>
        public static bool Delete(Guid Type_ID)
        {
            // The cache is cleared after the row is removed, even when dal.Delete reports false.
            var result = dal.Delete(Type_ID);
            DeleteCache(Type_ID);
            return result;
        }

        #endregion

        #region 查询相关

        /// <summary>
        ///得到一个对象实体
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.MessageType GetModel(Guid Type_ID)
        {
            var lstResult = Search<TortaVia.NetTrmp.Notification.Model.Warning.MessageType>(Type_ID: Type_ID);
            // Null when the id search finds no row.
            return lstResult?.FirstOrDefault();
        }

        /// <summary>
        ///删除缓存
        /// </summary>
        public static void DeleteCache(Guid Type_ID)
        {
            // Must match the key in GetModelByCache, for example "TypeModel-" plus the Guid's
            // hyphenated text.
            var sCacheKey = "TypeModel-" + Type_ID;
            NetTrmpEnvironment.InProcessCache.Remove(sCacheKey);
        }

        /// <summary>
        /// 缓存数据读取封装
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.MessageType GetModelByCache(Guid Type_ID)
        {
            var sCacheKey = "TypeModel-" + Type_ID;
            // A miss is loaded with GetModel, so the cached value is the result of the id-only
            // search.
            return NetTrmpEnvironment.InProcessCache.GetOrAddCache(sCacheKey, key => GetModel(Type_ID));
        }

        #endregion

        /// <summary>
        ///查询列表
        /// </summary>
        public static List<T> Search<T>(Guid? Type_ID = null,
            int? Type_Code = null,
            string Type_Name = null,
            string Show_Name = null,
            string Url = null,
            int? PostBack_Status = null,
            int? Show_Type = null,
            DateTime? Add_Time = null,
            DateTime? Update_Time = null,
            int? Del_Sign = null,
            string Creator = null,
            PageInfo pageInfo = null) where T : TortaVia.NetTrmp.Notification.Model.Warning.MessageType, new()
        {
            // Twelve arguments are forwarded by position, so their order must match
            // IMessageType.Search.
            return dal.Search<T>(Type_ID, Type_Code, Type_Name, Show_Name, Url, PostBack_Status, Show_Type, Add_Time, Update_Time, Del_Sign, Creator, pageInfo);
        }
    }
}
