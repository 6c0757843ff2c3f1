// Map part: the game portal's sign-in object, found by name by LocalSettings (FindKongSettings)
// and switched on only when the game was started from the portal's page. Its component is the
// plain stand-in in stubs/Portal.cs, which reports a guest.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void Web(GameObject mainCamera)
        {
            var portal = Obj("Kongregate", null, typeof(Kongregate));
            portal.GetComponent<Kongregate>().enabled = false;
        }
    }
}
