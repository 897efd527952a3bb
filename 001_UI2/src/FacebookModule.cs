/*
 * Wraps the Facebook Unity SDK as a singleton component that initializes the SDK and runs a
 * read-permission login, and does nothing unless UseModule is set. Init either activates the app
 * at once or starts FB.Init, which later activates the app from InitCallback. Login passes its
 * result to AuthCallback, which only logs it.
 */
using System.Collections.Generic;
using Facebook.Unity;
using Utility;

public class FacebookModule : SingletonMonoBehaviour<FacebookModule>
{
    /// <summary>
    /// Defaults to false, so Init and Login return immediately unless it is switched on.
    /// </summary>
    public bool UseModule = false;

    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Facebook init
    /// </summary>
    public override void Init()
    {
        if (!UseModule) 
        {
            return;
        }

        // When the SDK is already initialized, FB.Init is skipped and the app is activated
        // directly.
        if (FB.IsInitialized) {
            FB.ActivateApp();
        } else {
            UnityEngine.Debug.Log("Init Facebook SDK");
            //Handle FB.Init
            FB.Init( InitCallback, null );
        }
    }
	
    /// <summary>
    /// Facebook Login
    /// </summary>
    public void Login()
    {
        if (!UseModule) 
        {
            return;
        }

        UnityEngine.Debug.Log("[Login] FB.LogInWithReadPermissions");
        List<string> permissions = new List<string>() { "public_profile" , "email" , "user_friends" };
        FB.LogInWithReadPermissions( permissions, AuthCallback );
    }

    /// <summary>
    /// Facebook init callback
    /// </summary>
    private void InitCallback() {
        if (FB.IsInitialized) {
            UnityEngine.Debug.Log("Activate Facebook App");
            FB.ActivateApp();
        } else {
            UnityEngine.Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Facebook Login callback
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        // Checks the SDK's global login state rather than fields of result; on success it logs the
        // user id and each granted permission.
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
            UnityEngine.Debug.Log("[FaceBook][AuthCallback] Id : " + aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
                UnityEngine.Debug.Log("[FaceBook][AuthCallback] Permission : " + perm);
            }
        }
        else
        {
            UnityEngine.Debug.Log("User cancelled login");
        }
    }
}
