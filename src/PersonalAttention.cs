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
    ///个人设置
    /// </summary>
    public static class PersonalAttention
    {
        #region 构造方法

        /// <summary>
        ///用DAL层具体实例化IPersonalAttention
        /// </summary>
        private static readonly IPersonalAttention dal = DataAccess.CreatDalInstace<IPersonalAttention>();

        #endregion


        #region 增、删、改

        /// <summary>
        ///增加
        /// </summary>
        public static bool Add(TortaVia.NetTrmp.Notification.Model.Warning.PersonalAttention model)
        {
            return dal.Add(model);
        }

        /// <summary>
        ///更新
        /// </summary>
        public static bool Update(TortaVia.NetTrmp.Notification.Model.Warning.PersonalAttention model)
        {
            // Clears the cached model after the write, so a read during the write cannot cache
            // the old row again.
            var result = dal.Update(model);
            DeleteCache(model.PersonalAttentionId);
            return result;
        }

        /// <summary>
        ///按项目主键删除一条数据
        /// </summary>
        public static bool Delete(Guid PersonalAttentionId)
        {
            // The row is deleted by its key, then the cache entry is removed.
            var result = dal.Delete(PersonalAttentionId);
            DeleteCache(PersonalAttentionId);
            return result;
        }

        #endregion

        #region 查询相关

        /// <summary>
        ///得到一个对象实体
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.PersonalAttention GetModel(Guid PersonalAttentionId, Guid? Type_ID = null, string UserID = null)
        {
            // Type_ID and UserID narrow the match, so an Id that doesn't fit them returns null.
            var lstResult = Search<TortaVia.NetTrmp.Notification.Model.Warning.PersonalAttention>(PersonalAttentionId: PersonalAttentionId, Type_ID: Type_ID, UserID: UserID);
            return lstResult?.FirstOrDefault();
        }

        /// <summary>
        ///删除缓存
        /// </summary>
        public static void DeleteCache(Guid PersonalAttentionId)
        {
            // The key holds only the Id and must match the prefix used in GetModelByCache.
            var sCacheKey = "PersonalAttentionModel-" + PersonalAttentionId;
            NetTrmpEnvironment.InProcessCache.Remove(sCacheKey);
        }

        /// <summary>
        /// 缓存数据读取封装
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.PersonalAttention GetModelByCache(Guid PersonalAttentionId, Guid? Type_ID = null, string UserID = null)
        {
            var sCacheKey = "PersonalAttentionModel-" + PersonalAttentionId;
            // The extra filters are not part of the key, so the model is cached without them and
            // each caller's Type_ID and UserID are applied to it here.
            var model = NetTrmpEnvironment.InProcessCache.GetOrAddCache(sCacheKey, key => GetModel(PersonalAttentionId));
            return (Type_ID == null || model?.TypeId == Type_ID) && (UserID == null || model?.UserId == UserID) ? model : null;
        }

        #endregion

        /// <summary>
        ///查询列表
        /// </summary>
        public static List<T> Search<T>(Guid? PersonalAttentionId = null,
            Guid? Type_ID = null,
            string UserID = null,
            int? IsAttention = null,
            DateTime? Add_Time = null,
            PageInfo pageInfo = null) where T : TortaVia.NetTrmp.Notification.Model.Warning.PersonalAttention, new()
        {
            // Arguments are positional, so their order must follow the DAL signature.
            return dal.Search<T>(PersonalAttentionId, Type_ID, UserID, IsAttention, Add_Time, pageInfo);
        }
    }
}
