// Stand-in for the Everyplay recording plug-in. There is no recorder here, so nothing raises
// ReadyForRecording.
using System;

public static class Everyplay {
	public static event Action<bool> ReadyForRecording;
}
