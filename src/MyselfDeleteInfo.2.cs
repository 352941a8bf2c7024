using System;
using TortaVia.NetTrmp.Notification.Model.Warning;
using TortaVia.NetTrmp.Notification.IDAL;
using TortaVia.NetTrmp.Notification.DALFactory;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.BLL.Warning
{
	public partial class MyselfDeleteInfo
	{   
             /// <summary>
             /// Removes all per-user dismissals of the message, so it shows again for those users.
             /// </summary>
             public static bool DeleteByMessageID(Guid id)
	        {
		        return dal.DeleteByMessageID(id);
	        }
	}
}
