#if UNITY_ANDROID || UNITY_IOS || (UNITY_WP8 && !UNITY_EDITOR) || UNITY_WINRT || UNITY_WP8_1
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation,
        bool shouldAutoAccept);

}
#endif
