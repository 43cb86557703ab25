// one finished lap
public class Lap {
	public float laptime;

	/// <summary>
	/// Stores the lap's duration in whatever time unit the caller passes in.
	/// </summary>
	public Lap(float time) {
		laptime = time;
	}
}
