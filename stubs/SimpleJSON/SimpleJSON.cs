// Stand-in for the SimpleJSON library: DataStorgeAPI.cs names its namespace and uses nothing in
// it. A namespace reaches another assembly only with a type in it, so it holds one internal class.
namespace SimpleJSON
{
    internal static class Namespace
    {
    }
}
