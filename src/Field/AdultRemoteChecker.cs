/// <summary>
/// The remote switch for adult content: Status is true when the endpoint allows it.
/// </summary>
public class AdultRemoteChecker : RemoteAdVisibleChecker {
}
