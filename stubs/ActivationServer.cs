// Stand-in for the remote licence (activation-code) server that PritaDex.ActivationController
// asks. It refuses every code, as the real server does for a code it does not know.
public static class ActivationServer
{
    public static bool Activate(string code, out string message)
    {
        message = "激活码无效";
        return false;
    }
}
