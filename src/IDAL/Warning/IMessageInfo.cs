using System;
using System.Collections.Generic;
using System.Data;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.IDAL.Warning
{
    /// <summary>
    ///消息详细信息
    /// </summary>
    public interface IMessageInfo
    {
        bool Add(Model.Warning.MessageInfo model);

        bool Update(Model.Warning.MessageInfo model);

        bool Delete(Guid Message_ID);

        /// <summary>
        /// The rows equal to every filter that is not null, one page of them when pageInfo is given.
        /// </summary>
        List<T> Search<T>(Guid? Message_ID, Guid? Proj_ID, Guid? Type_ID, string Message_Title, string Message_Content,
            string Url, int? Handle_Status, int? Recipient_Type, DateTime? Start_Time, DateTime? End_Time,
            DateTime? Finish_Time, string Creator, DateTime? Add_Time, DateTime? Handle_Time, DateTime? Cancel_Time,
            PageInfo pageInfo) where T : Model.Warning.MessageInfo, new();

        /// <summary>
        /// The open notices of a type that reach the user, in person or through the company.
        /// </summary>
        DataTable GetMessageInfo(string sCurUserID, string sCurCompanyID, string sMessageType_ID);

        /// <summary>
        /// The user's open notices counted per type, larger counts first.
        /// </summary>
        DataTable GetMessageInfoWithNum(string sCurUserID, string sCurCompanyID);
    }
}
