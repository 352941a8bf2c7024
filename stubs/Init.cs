// Stand-in for the maker's framework TortaVia.Init: the contract of the initialisers that the
// platform's host creates and starts at application start and ends at application end.
namespace TortaVia.Init
{
    /// <summary>
    /// An initialiser that the host starts once the application is up.
    /// </summary>
    public interface IAssemblyInit
    {
        string InitId { get; }

        string[] DenpendInitId { get; }

        void OnApplicationInit();

        void OnApplicationEnd();
    }
}
