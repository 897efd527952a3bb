/*
 * Handles Google Play Games sign-in and links the signed-in account to the game server. Init must
 * run first: it configures the platform to request an ID token and activates it as Unity's social
 * platform. Authenticate signs the player in if needed. In silent mode it then only initialises
 * platform achievements; otherwise OnGooglePlayAuthenticate checks the player id, skips an account
 * already linked, fetches the token and sends the link request. An empty id or token leads to
 * sign-out and a single retry.
 */
using DynamicInfo;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Net.WWW;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Utility;

namespace Social
{
    public class Linker : SingletonMonoBehaviour<Linker>
    {
        public enum LinkType
        {
            GooglePlay,
            GameCenter
        }

        public enum LinkErrors
        {
            Success,
            Fail,
            IdIsEmpty,
            IdTokenIsEmpty,
            LinkedAlready
        }

        public override void Init()
        {
            Debug.Log("Initialize Social");

            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .RequestIdToken()
                .Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;

            PlayGamesPlatform.Activate();
        }

        public void SignOut()
        {
            PlayGamesPlatform.Instance.SignOut();
        }

        public void Authenticate(bool isRequestToServer, bool isRetry = false)
        {
            Debug.Log(string.Format("Social Authenticate: force={0}", isRequestToServer));

            string key = LinkType.GooglePlay.ToString();
            // Silent sign-in runs only when a GooglePlay entry was stored before, while a server
            // request always proceeds.
            if (isRequestToServer == false && SingletonMonoBehaviour<PlayerPrefsManager>.Instance.Contains(key) == false) return;

            if (PlayGamesPlatform.Instance.IsAuthenticated() == false)
            {
                Debug.Log("Social Authenticate: not authenticated");
                PlayGamesPlatform.Instance.Authenticate((bool success, string message) =>
                {
                    if (isRequestToServer)
                    {
                        LinkErrors errors = OnGooglePlayAuthenticate(success, message, isRequestToServer);
                        if (errors == LinkErrors.IdIsEmpty || errors == LinkErrors.IdTokenIsEmpty)
                        {
                            PlayGamesPlatform.Instance.SignOut();
                            // isRetry limits this to one retry; a second empty result stops after
                            // the sign-out.
                            if (isRetry == false)
                            {
                                Authenticate(isRequestToServer, true);
                            }
                        }
                    }
                    else
                    {
                        if (success)
                            Achievement.PlatformAchievementManager.Instance.Initialize();
                        else
                            return;
                    }
                });
            }
            else
            {
                Debug.Log("Social Authenticate: already authenticated");
                Achievement.PlatformAchievementManager.Instance.Initialize();

                // Without a server request this returns Success straight away, so no retry
                // happens.
                LinkErrors errors = OnGooglePlayAuthenticate(true, string.Empty, isRequestToServer);
                if (errors == LinkErrors.IdIsEmpty || errors == LinkErrors.IdTokenIsEmpty)
                {
                    if (isRequestToServer)
                    {
                        PlayGamesPlatform.Instance.SignOut();
                        if (isRetry == false)
                        {
                            Authenticate(isRequestToServer, true);
                        }
                    }
                }
            }
        }

        private LinkErrors OnGooglePlayAuthenticate(bool success, string message, bool isRequestToServer)
        {
            try
            {
                if (success == false)
                {
                    Debug.Log(string.Format("Authenticate: failed {0}", message));
                    return LinkErrors.Fail;
                }

                if (isRequestToServer == false)
                {
                    return LinkErrors.Success;
                }

                // This cast relies on Init having activated PlayGamesPlatform as the social
                // platform.
                string playerId = ((PlayGamesLocalUser)UnityEngine.Social.localUser).id;
                if (playerId.Length <= 0)
                {
                    Debug.Log("id is empty.");
                    return LinkErrors.IdIsEmpty;
                }

                Debug.Log(string.Format("id : {0}", playerId));

                string key = LinkType.GooglePlay.ToString();
                if (SingletonMonoBehaviour<PlayerPrefsManager>.Instance.Contains(key))
                {
                    string name = SingletonMonoBehaviour<PlayerPrefsManager>.Instance.Get<string>(key);
                    // A stored id equal to the current player means the account is already linked,
                    // so no request is sent.
                    if (name.Equals(playerId))
                    {
                        return LinkErrors.LinkedAlready;
                    }
                }

                string idToken = PlayGamesPlatform.Instance.GetIdToken();
                if (idToken == null || idToken.Length <= 0)
                {
                    Debug.Log("idToken is empty.");
                    return LinkErrors.IdTokenIsEmpty;
                }

                Debug.Log("idToken received.");

                // Success below means only that the request was issued; the server's reply is not
                // examined here.
                SingletonMonoBehaviour<WebClient>.Instance.Request("/player/{0}/link/google",
                    MessageData.Data(
                        "IdToken", idToken,
                        "playerId", playerId), MyInfo.Instance.Pid);

                return LinkErrors.Success;
            }
            catch (Exception e)
            {
                Debug.Log(string.Format("exception ocurred! {0} {1}", e.Message, e.StackTrace));
            }

            // Reached after an exception, which the caller then treats like a missing token: it
            // signs out and retries once when a server request was asked for.
            return LinkErrors.IdTokenIsEmpty;
        }
    }
}
