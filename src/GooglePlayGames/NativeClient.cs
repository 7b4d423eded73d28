namespace GooglePlayGames
{
#if !UNITY_IPHONE && !UNITY_ANDROID
#endif // !defined(UNITY_IPHONE) && ! defined(UNITY_ANDROID)
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;
    using UnityEngine;
}
