/// <summary>
/// The application's build information.
/// </summary>
public static class App {
	static readonly Status _status = new Status();

	public static Status status { get { return _status; } }

	public class Status {
		public readonly string bundleVersion = "1.0.0";
		public readonly int bundleVersionCode = 1;
	}
}
