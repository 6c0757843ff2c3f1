// Stand-in for the game portal's sign-in component, which the game finds by name (the object and
// component LocalSettings.FindKongSettings looks up) when it is started from the portal's page (a
// page address the code takes for the portal, see LocalSettings.Start). On the portal it reported
// the page's signed-in user; this plain stand-in always reports a guest: connected, a guest, named
// "Guest". LocalSettings reads enabled, isConnected, isGuest and username, sets bDontDestroy, and
// invokes iUpdateHighscore to submit a score: nothing is sent and nothing is granted.
using UnityEngine;

public class Kongregate : MonoBehaviour
{
    public bool isConnected = true;
    public bool isGuest = true;
    public string username = "Guest";
    public bool bDontDestroy;

    void iUpdateHighscore() { }
}
