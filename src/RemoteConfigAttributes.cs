
/// <summary>
/// The attribute sets sent with a remote config fetch; the game sends none.
/// </summary>
public static partial class RemoteConfigController
{
    public struct UserAttributes { }

    public struct AppAttributes { }
}
