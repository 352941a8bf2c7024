/*
 * Sets out the data operations for notice types, which DALFactory resolves to the one DAL class
 * implementing this interface.
 */
using System;
using System.Collections.Generic;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.IDAL.Warning
{
    /// <summary>
    ///预警类别
    /// </summary>
    public interface IMessageType
    {
        /// <summary>
        /// The DAL class gives a model whose TypeId is Guid.Empty a new Guid before inserting.
        /// </summary>
        bool Add(Model.Warning.MessageType model);

        bool Update(Model.Warning.MessageType model);

        /// <summary>
        /// Returns true only when a row with this key existed and was removed.
        /// </summary>
        bool Delete(Guid Type_ID);

        List<T> Search<T>(Guid? Type_ID, int? Type_Code, string Type_Name, string Show_Name, string Url,
            int? PostBack_Status, int? Show_Type, DateTime? Add_Time, DateTime? Update_Time, int? Del_Sign,
            string Creator, PageInfo pageInfo) where T : Model.Warning.MessageType, new();
    }
}
