using System;
using System.Linq;

namespace TortaVia.NetTrmp.Notification.DALFactory
{
    /// <summary>
    ///数据访问工厂
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// Creates the DAL class of this module that implements the interface T; no database is
        /// opened until the DAL is used.
        /// </summary>
        public static T CreatDalInstace<T>()
        {
            var dalType = typeof(DataAccess).Assembly.GetTypes().Single(t => t.IsClass && typeof(T).IsAssignableFrom(t));
            return (T)Activator.CreateInstance(dalType);
        }
    }
}
