#if UNITY_ANDROID
using Native = GooglePlayGames.Native;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress,
        System.Action<bool> callback);

    internal interface TokenClient
    {
        string GetEmail();

        string GetAccessToken();

        void GetIdToken(string serverClientId, System.Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }

    internal interface IClientImpl
    {
        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }
}

#endif
