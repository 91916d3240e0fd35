// Stand-in for Photon networking (PUN). The game's server is not rebuilt: there is no connection
// here to drop, so Disconnect only says that it was asked for.
using UnityEngine;

public static class PhotonNetwork {
	public static void Disconnect() { Debug.Log("PhotonNetwork: disconnected"); }
}

public class PhotonStream {}

public class PhotonMessageInfo {}
