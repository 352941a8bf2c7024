using System;
using TortaVia.NetTrmp.Notification.Model.Warning;
using TortaVia.NetTrmp.Notification.IDAL;
using TortaVia.NetTrmp.Notification.DALFactory;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.BLL.Warning
{
	public partial class RecipientCompany
	{   
               
          /// <summary>
          /// Removes every company recipient of the message.
          /// </summary>
          public static bool DeleteByMessage(Guid messageId)
	 {
		return dal.DeleteByMessage(messageId);
	 }
	}
}
