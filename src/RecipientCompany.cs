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
    ///消息单位
    /// </summary>
    public static class RecipientCompany
    {
        #region 构造方法

        /// <summary>
        ///用DAL层具体实例化IRecipientCompany
        /// </summary>
        private static readonly IRecipientCompany dal = DataAccess.CreatDalInstace<IRecipientCompany>();

        #endregion


        #region 增、删、改

        /// <summary>
        ///增加
        /// </summary>
        public static bool Add(TortaVia.NetTrmp.Notification.Model.Warning.RecipientCompany model)
        {
            // An insert leaves the cache as it is.
            return dal.Add(model);
        }

        /// <summary>
        ///更新
        /// </summary>
        public static bool Update(TortaVia.NetTrmp.Notification.Model.Warning.RecipientCompany model)
        {
            // The cached model is removed after the write, so a read during the write cannot put
            // the old row back in the cache.
            var result = dal.Update(model);
            DeleteCache(model.RecipientCompanyId);
            return result;
        }

        /// <summary>
        ///按项目主键删除一条数据
        /// </summary>
        public static bool Delete(Guid RecipientCompanyId)
        {
            // The cache is cleared after the row is deleted; the key must match GetModelByCache.
            var result = dal.Delete(RecipientCompanyId);
            DeleteCache(RecipientCompanyId);
            return result;
        }

        #endregion

        #region 查询相关

        /// <summary>
        ///得到一个对象实体
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.RecipientCompany GetModel(Guid RecipientCompanyId)
        {
            var lstResult = Search<TortaVia.NetTrmp.Notification.Model.Warning.RecipientCompany>(RecipientCompanyId: RecipientCompanyId);
            // Takes the first matching row, or null when there is none.
            return lstResult?.FirstOrDefault();
        }

        /// <summary>
        ///删除缓存
        /// </summary>
        public static void DeleteCache(Guid RecipientCompanyId)
        {
            var sCacheKey = "RecipientCompanyModel-" + RecipientCompanyId;
            // This prefix must stay in step with GetModelByCache.
            NetTrmpEnvironment.InProcessCache.Remove(sCacheKey);
        }

        /// <summary>
        /// 缓存数据读取封装
        /// </summary>
        public static TortaVia.NetTrmp.Notification.Model.Warning.RecipientCompany GetModelByCache(Guid RecipientCompanyId)
        {
            var sCacheKey = "RecipientCompanyModel-" + RecipientCompanyId;
            // A miss loads through GetModel and is kept until DeleteCache removes the key.
            return NetTrmpEnvironment.InProcessCache.GetOrAddCache(sCacheKey, key => GetModel(RecipientCompanyId));
        }

        #endregion

        /// <summary>
        ///查询列表
        /// </summary>
        public static List<T> Search<T>(Guid? RecipientCompanyId = null,
            Guid? Message_ID = null,
            string CompanyID = null,
            DateTime? Add_Time = null,
            int? Del_Sign = null,
            PageInfo pageInfo = null) where T : TortaVia.NetTrmp.Notification.Model.Warning.RecipientCompany, new()
        {
            // Arguments are positional, so their order must follow the DAL signature.
            return dal.Search<T>(RecipientCompanyId, Message_ID, CompanyID, Add_Time, Del_Sign, pageInfo);
        }

        /// <summary>
        /// 根据MessageID删除消息单位信息
        /// </summary>
        /// <param name="gMessageID">消息主键</param>
        public static bool DeleteByMessage(Guid gMessageID)
        {
            // Deletes every company row for the message, then removes their cached models.
            var rows = Search<TortaVia.NetTrmp.Notification.Model.Warning.RecipientCompany>(Message_ID: gMessageID);
            var result = dal.DeleteByMessage(gMessageID);
            rows.ForEach(row => DeleteCache(row.RecipientCompanyId));
            return result;
        }
    }
}
