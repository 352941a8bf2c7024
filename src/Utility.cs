/*
 * Stores and retires notification records keyed by a business id and a notification type. Types
 * are found by integer code, and SaveWarnInfo adds a missing type on the fly. Each save reuses the
 * first record found for a project and type, and creates one only when none exists. Recipients
 * live in separate tables, as user ids for personal messages or company ids when the recipient
 * type is 1, and each update replaces them as a whole. The clear methods either mark a project's
 * message finished or remove one user from a message.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Notification.Model.Warning;
using TortaVia.NetTrmp.Notification.IDAL;
using TortaVia.NetTrmp.Notification.DALFactory;
using TortaVia.Logger;

namespace TortaVia.NetTrmp.Notification.BLL.Warning
{
    /// <summary>
    /// All members are static and work through the data-layer classes MessageType, MessageInfo,
    /// Recipients, RecipientCompany and MyselfDeleteInfo.
    /// </summary>
    public class Utility
    {
        #region 公用方法
        /// <summary>
        /// 根据通知类型代码获取通知类型GUID
        /// </summary>
        /// <param name="typeCode"></param>
        /// <returns></returns>
        public static Guid GetWarnTypeIDByTypeCode(int typeCode)
        {
            // The search filters by type code alone, with every other argument null and a trailing
            // 0. Only the first match is used.
            List<Model.Warning.MessageType> list = MessageType.Search<Model.Warning.MessageType>(null, typeCode, null, null, null, null, null, null, null, 0);

            // An unknown code returns Guid.Empty, and callers test for that value rather than
            // null.
            if (list.Count > 0)
            {
                return list[0].TypeId;
            }
            else
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// 更新固定类型的消息
        /// </summary>
        /// <param name="proj_id"></param>
        /// <param name="warn_type_code"></param>
        /// <param name="sUseridListOrCompanyidList"></param>
        /// <param name="recieve_type"></param>
        /// <returns></returns>
        public static bool UpdateWarnPersonInfo(Guid proj_id, int warn_type_code, string[] sUseridListOrCompanyidList, int recieve_type)
        {
            // Unlike SaveWarnInfo, this method does not create a type for an unknown code. It
            // returns false instead.
            Guid typeId = GetWarnTypeIDByTypeCode(warn_type_code);
            if (typeId.Equals(Guid.Empty))
            {
                return false;
            }
            //防重复
            List<Model.Warning.MessageInfo> list = MessageInfo.Search<Model.Warning.MessageInfo>(null, proj_id, typeId);
            // Only an existing message is changed. When none matches the project and type, nothing
            // is created and false is returned.
            if (list.Count > 0)
            {
                Model.Warning.MessageInfo model = list[0];
                // Only the handle status is reset, to started. Title, content, URL and times are
                // left as they were.
                model.HandleStatus = (int)WarnHandleStatusEnum.HandleStart;
                MessageInfo.Update(model);

                //清接收人
                Recipients.DeleteByMessageID(model.MessageId);

                //清接收单位
                RecipientCompany.DeleteByMessage(model.MessageId);

                //清自己删除
                MyselfDeleteInfo.DeleteByMessageID(model.MessageId);


                // User recipients, company recipients and self-delete entries were all removed
                // above, so afterwards the message holds exactly the ids passed in. A recipient
                // type other than personal or 1 leaves it with no recipients.
                if (recieve_type == (int)WarnRecipientTypeEnum.PersonalMessage)
                {
                    foreach (string id in sUseridListOrCompanyidList)
                    {
                        Model.Warning.Recipients ReceivePersonal = new Model.Warning.Recipients();
                        ReceivePersonal.MessageId = model.MessageId;
                        ReceivePersonal.UserId = id;
                        ReceivePersonal.AddTime = DateTime.Now;
                        Recipients.Add(ReceivePersonal);
                    }
                }
                else if (recieve_type == 1)
                {
                    foreach (string id in sUseridListOrCompanyidList)
                    {
                        Model.Warning.RecipientCompany ReceiveCompany = new Model.Warning.RecipientCompany();
                        ReceiveCompany.MessageId = model.MessageId;
                        ReceiveCompany.CompanyId = id;
                        ReceiveCompany.AddTime = DateTime.Now;
                        RecipientCompany.Add(ReceiveCompany);
                    }
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// 保存警示信息
        /// </summary>
        /// <param name="proj_id">业务ID</param>
        /// <param name="warn_type_code">警示信息类型</param>
        /// <param name="sMessageTitle">警示信息标题</param>
        /// <param name="sMessageContent">警示信息内容</param>
        /// <param name="sPageUrl">接收警示信息的URL页面</param>
        /// <param name="handle_status">处理状态</param>
        /// <param name="recieve_type">接收类型</param>
        /// <param name="sUseridListOrCompanyidList">接收列表</param>
        /// <param name="start_time">启动时间</param>
        /// <param name="end_time">结束时间</param>
        /// <param name="warn_endtime">限办结时间</param>
        /// <param name="sCreator"></param>
        /// <returns></returns>
        public static bool SaveWarnInfo(Guid proj_id, Enum warn_type_code, string sMessageTitle,
            string sMessageContent, string sPageUrl, int handle_status, int recieve_type,
            string[] sUseridListOrCompanyidList, DateTime? start_time, DateTime? end_time,
            DateTime? warn_endtime, string sCreator)
        {
            try
            {
                // Convert.ToInt32 on the enum gives its underlying number. That number is the type
                // code used both for the lookup and for a newly created type.
                int iCode = Convert.ToInt32(warn_type_code);
                Guid typeId = GetWarnTypeIDByTypeCode(iCode);
                // A code with no type registers a new one named by the enum's description, or by
                // the title when the description is blank. A later save with the same code then
                // finds this type.
                if (typeId.Equals(Guid.Empty))
                {
                    string description = warn_type_code.GetDescription();
                    if (string.IsNullOrWhiteSpace(description)) description = sMessageTitle;
                    typeId = Guid.NewGuid();
                    //添加通知类型
                    if (!MessageType.Add(new Model.Warning.MessageType()
                    {
                        TypeId = typeId,
                        TypeCode = iCode,
                        TypeName = description,
                        ShowName = description,
                        PostBackStatus = 0,
                        ShowType = 0,
                        Url = "",
                        DelSign = 0,
                        AddTime = DateTime.Now
                    })
                    )
                    {
                        // If the type cannot be added, no message is written and the caller gets
                        // false.
                        return false;
                    }
                }
                //防重复
                List<Model.Warning.MessageInfo> list = MessageInfo.Search<Model.Warning.MessageInfo>(null, proj_id, typeId);

                Model.Warning.MessageInfo model;
                // A project id and type id pair maps to one message. For example, saving twice for
                // the same project and type leaves one record holding the second call's values.
                if (list.Count > 0)
                {
                    model = list[0];
                    model.MessageTitle = sMessageTitle;
                    model.MessageContent = sMessageContent;
                    model.Url = sPageUrl;
                    model.HandleStatus = handle_status;
                    model.RecipientType = recieve_type;
                    // A missing start time falls back to now. End and finish-by times are stored
                    // as given, including null.
                    if (!start_time.HasValue)
                    {
                        model.StartTime = DateTime.Now;
                    }
                    else
                    {
                        model.StartTime = start_time;
                    }
                    model.EndTime = end_time;
                    model.FinishTime = warn_endtime;
                    model.Creator = sCreator;
                    MessageInfo.Update(model);

                    //清接收人
                    Recipients.DeleteByMessageID(model.MessageId);

                    //清接收单位
                    RecipientCompany.DeleteByMessage(model.MessageId);

                    //清自己删除
                    MyselfDeleteInfo.DeleteByMessageID(model.MessageId);

                    // The old recipient rows were deleted just before this, so saving with two
                    // users and then with one leaves only the one. Duplicate ids in the array each
                    // produce their own row.
                    if (recieve_type == (int)WarnRecipientTypeEnum.PersonalMessage)
                    {
                        foreach (string id in sUseridListOrCompanyidList)
                        {
                            Model.Warning.Recipients ReceivePersonal = new Model.Warning.Recipients();
                            ReceivePersonal.MessageId = model.MessageId;
                            ReceivePersonal.UserId = id;
                            ReceivePersonal.AddTime = DateTime.Now;
                            Recipients.Add(ReceivePersonal);
                        }
                    }
                    else if (recieve_type == 1)
                    {
                        foreach (string id in sUseridListOrCompanyidList)
                        {
                            Model.Warning.RecipientCompany ReceiveCompany = new Model.Warning.RecipientCompany();
                            ReceiveCompany.MessageId = model.MessageId;
                            ReceiveCompany.CompanyId = id;
                            ReceiveCompany.AddTime = DateTime.Now;
                            RecipientCompany.Add(ReceiveCompany);
                        }
                    }
                    return true;
                }
                else 
                {
                    // A new record gets a fresh Guid, so no recipient rows can exist for it and no
                    // delete step is needed.
                    model = new Model.Warning.MessageInfo();
                    //添加信息
                    model.MessageId = Guid.NewGuid();
                    model.ProjId = proj_id;
                    model.TypeId = typeId;
                    model.MessageTitle = sMessageTitle;
                    model.MessageContent = sMessageContent;
                    model.Url = sPageUrl;
                    model.HandleStatus = handle_status;
                    model.RecipientType = recieve_type;
                    if (!start_time.HasValue)
                    {
                        model.StartTime = DateTime.Now;
                    }
                    else
                    {
                        model.StartTime = start_time;
                    }
                    model.EndTime = end_time;
                    model.FinishTime = warn_endtime;
                    model.Creator = sCreator;
                    // AddTime is set only on creation. The update path keeps the record's original
                    // value.
                    model.AddTime = DateTime.Now;
                    MessageInfo.Add(model);

                    // Personal ids become user recipient rows and type 1 ids become company rows.
                    // Any other recipient type saves the message with no recipients.
                    if (recieve_type == (int)WarnRecipientTypeEnum.PersonalMessage)
                    {
                        foreach (string id in sUseridListOrCompanyidList)
                        {
                            Model.Warning.Recipients ReceivePersonal = new Model.Warning.Recipients();
                            ReceivePersonal.MessageId = model.MessageId;
                            ReceivePersonal.UserId = id;
                            ReceivePersonal.AddTime = DateTime.Now;
                            Recipients.Add(ReceivePersonal);
                        }
                    }
                    else if (recieve_type == 1)
                    {
                        foreach (string id in sUseridListOrCompanyidList)
                        {
                            Model.Warning.RecipientCompany ReceiveCompany = new Model.Warning.RecipientCompany();
                            ReceiveCompany.MessageId = model.MessageId;
                            ReceiveCompany.CompanyId = id;
                            ReceiveCompany.AddTime = DateTime.Now;
                            RecipientCompany.Add(ReceiveCompany);
                        }
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                //写日志
                NetTrmpEnvironment.Logger.Error(ex);
                // Any exception, including iterating a null recipient array, is logged and
                // reported as false instead of propagating to the caller.
                return false;
            }
        }

        /// <summary>
        /// 清通知
        /// </summary>
        /// <param name="proj_id">业务ID</param>
        /// <returns>false------失败
        ///          true-------成功
        /// </returns>
        public static bool ClearWarnInfo(Guid proj_id)
        {
            // The search uses the project id alone, so only the first message found is cleared,
            // whatever its type. Other messages for the same project stay as they are.
            List<Model.Warning.MessageInfo> list = MessageInfo.Search<Model.Warning.MessageInfo>(null, proj_id);
            if (list.Count > 0)
            {
                Model.Warning.MessageInfo model = list[0];
                // A personal message loses its user recipient rows and is marked finished with the
                // current time. The result of Update becomes the return value.
                if (model.RecipientType == (int)WarnRecipientTypeEnum.PersonalMessage)
                {
                    //清接收人
                    Recipients.DeleteByMessageID(model.MessageId);
                    model.HandleStatus = (int)WarnHandleStatusEnum.HandleFinish;
                    model.HandleTime = DateTime.Now;
                    return MessageInfo.Update(model);
                }
                else if (model.RecipientType == 1)//针对单位
                {
                    //清接收人
                    Recipients.DeleteByMessageID(model.MessageId);
                    // A company message goes through the same steps. User recipient rows are
                    // deleted, its company rows are left, and the record is marked finished now.
                    model.HandleStatus = (int)WarnHandleStatusEnum.HandleFinish;
                    model.HandleTime = DateTime.Now;
                    return MessageInfo.Update(model);
                }
                else return false;
            }
            // A project with no message counts as success. Only an unrecognised recipient type
            // returns false.
            return true;
            
        }
        /// <summary>
        /// 清站内信息
        /// </summary>
        /// <param name="gMessageID">业务ID</param>
        /// <param name="sCurUserID">当前用户登陆ID</param>
        /// <param name="sClear">如果为真则直接清消息（此时不用判断是否个人信息或公司消息）
        ///                      如果为假则直接判断是个人信息则只将个人信息清除</param>
        /// <returns></returns>
        public static bool ClearWarnIngoByMessageID(Guid gMessageID, string sCurUserID, bool sClear = false)
        {
            // An unknown message id returns false. Every message that is found returns true,
            // whichever branch runs.
            Model.Warning.MessageInfo model = MessageInfo.GetModel(gMessageID);
            if (model != null)
            {
                // When sClear is true, the recipient-type test is skipped and only the current
                // user's recipient row is removed.
                if (sClear)        
                {
                    //清接收人
                    Recipients.Delete(model.MessageId, sCurUserID);
                    
                }
                else if (model.RecipientType == (int)WarnRecipientTypeEnum.PersonalMessage)  //针对个人
                {
                    //清接收人
                    Recipients.Delete(model.MessageId, sCurUserID);
                }
                else if (model.RecipientType == 1)//针对单位
                {
                    //清接收单位
                    MyselfDeleteInfo.Add(model.MessageId, sCurUserID);
                }
                // For company messages no row is deleted. A self-delete entry records that this
                // user removed the message. Any other recipient type without sClear changes
                // nothing.
                return true;
            }
            else { return false; }
        }

        #endregion
    }
}
