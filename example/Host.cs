using System;
using System.Collections.Generic;
using System.Linq;
using TortaVia.Init;
using TortaVia.MessageQueue;
using TortaVia.NetTrmp.Notification.BLL.Warning;

namespace TortaVia.NetTrmp.Notification.Example
{
    /// <summary>
    /// The platform host's part: at application start it hands the module its message queue and
    /// starts every initialiser of the module once on each platform.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Starts the module's initialisers on the Master platform, then on the Customer platform,
        /// and returns them, so that they can be ended.
        /// </summary>
        public static List<IAssemblyInit> Start(IMessageQueue messageQueue)
        {
            NetTrmpEnvironment.MessageQueue = messageQueue;
            var inits = new List<IAssemblyInit>();
            foreach (var platform in new[] { PlatformTypeEnum.Master, PlatformTypeEnum.Customer })
            {
                NetTrmpEnvironment.PlatformType = platform;
                foreach (var type in typeof(Utility).Assembly.GetTypes().Where(t => t.IsClass && typeof(IAssemblyInit).IsAssignableFrom(t)))
                {
                    var init = (IAssemblyInit)Activator.CreateInstance(type);
                    init.OnApplicationInit();
                    inits.Add(init);
                }
            }
            return inits;
        }
    }
}
