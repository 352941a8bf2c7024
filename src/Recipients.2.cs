using System;
using TortaVia.NetTrmp.Notification.Model.Warning;
using TortaVia.NetTrmp.Notification.IDAL;
using TortaVia.NetTrmp.Notification.DALFactory;
using TortaVia.NetTrmp.Common.Model;

namespace TortaVia.NetTrmp.Notification.BLL.Warning
{
	public partial class Recipients
	{
             /// <summary>
             /// Removes every person recipient of the message and returns the data layer's result.
             /// </summary>
             public static bool DeleteByMessageID(Guid id)
	        {
		        return dal.DeleteByMessageID(id);
	        }
	}
}
