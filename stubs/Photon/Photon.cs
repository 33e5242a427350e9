// Stand-in for the Photon networking library (PUN), which no registry serves: the types that src/
// names, empty since nothing calls a member of them, and the AlmostEquals extensions it calls.
using UnityEngine;

public class PhotonStream {
}

public class PhotonMessageInfo {
}

namespace ExitGames.Client.Photon {
	public class Hashtable {
	}
}

public static class Extensions {
	public static bool AlmostEquals (this float target, float second, float floatDiff) {
		return System.Math.Abs (target - second) < floatDiff;
	}

	public static bool AlmostEquals (this Vector3 target, Vector3 second, float precision) {
		return (target - second).magnitude < precision;
	}
}
