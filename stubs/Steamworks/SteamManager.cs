// Stand-in for the platform client's start-up helper: the client always counts as running here,
// so the stats and achievements code takes its normal path.

public static class SteamManager
{
	/// <summary>True in this stand-in: the in-memory client below is always available.</summary>
	public static bool Initialized {
		get { return true; }
	}
}
