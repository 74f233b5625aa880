/// <summary>
/// Holds the bundle version and build number, both fixed at "32".
/// </summary>
public static class CurrentBundleVersion {
    public static readonly string version = "32";
    public static readonly string build = "32";
}
