// Stand-in for SteamAvatar from Steam's Unity samples: it remembers whose avatar it was asked to show;
// there are no images.
using UnityEngine;

public class SteamAvatar : MonoBehaviour
{
    public ulong SteamId;

    public void Fetch(ulong steamId)
    {
        SteamId = steamId;
    }
}
