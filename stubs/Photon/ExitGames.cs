// Stand-in for Photon's ExitGames.Client.Photon namespace, which Player1.cs imports.
namespace ExitGames.Client.Photon
{
    public class Hashtable : System.Collections.Generic.Dictionary<object, object> { }
}
