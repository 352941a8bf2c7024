using TortaVia.Cache;
using TortaVia.Logger;
using TortaVia.MessageQueue;

namespace TortaVia.NetTrmp
{
    /// <summary>
    /// 平台运行环境: the host sets PlatformType and MessageQueue at start; the cache and the logger
    /// are ready by default.
    /// </summary>
    public static class NetTrmpEnvironment
    {
        public static PlatformTypeEnum PlatformType { get; set; }

        public static IMessageQueue MessageQueue { get; set; }

        public static InProcessCache InProcessCache { get; } = new InProcessCache();

        public static ConsoleLogger Logger { get; } = new ConsoleLogger();
    }

    /// <summary>
    /// 平台类型
    /// </summary>
    public enum PlatformTypeEnum
    {
        Master,
        Customer
    }
}
