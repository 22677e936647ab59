using System.Text;
using UnityEngine;
using UnityEngine.UI;

using AppleAuth;
using AppleAuth.Enums;
using AppleAuth.IOS.NativeMessages;
using AppleAuth.Extensions;
using AppleAuth.Interfaces;
using LuaFramework;

/// <summary>
/// Drives the Sign in with Apple button under this object. Where the plugin is unsupported, it
/// hides the button and removes itself. On success it hands the Apple user ID and identity token to
/// Lua.
/// </summary>
public class SignWithApple : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key for the last Apple user ID. It is deleted whenever the credential is
    /// revoked, not found or logged out.
    /// </summary>
    private const string AppleUserIdKey = "AppleUserId";

    private IAppleAuthManager _appleAuthManager;

    public void SignInWithAppleButtonPressed()
    {
        // The button is made unclickable before the request starts so it cannot be pressed twice.
        // The error callbacks make it clickable again.
        SetupLoginMenuForAppleSignIn();
        // Needs _appleAuthManager, which Start creates only on supported platforms.
        SignInWithApple();
    }

    /// <summary>
    /// Clears the stored user ID and puts the button back into its clickable state.
    /// </summary>
    private void LogOutSign()
    {
        SetupLoginMenuForSignInWithApple();
        PlayerPrefs.DeleteKey(AppleUserIdKey);
    }

    private  Button LoginBtn;
    void Start()
    {
        // This path must exist under this object; otherwise Find returns null and GetComponent
        // throws.
        LoginBtn = transform.Find("LoadingPanel/LoginObj/GuestBtn/SignApple").GetComponent<Button>();
        LoginBtn.onClick.AddListener(SignInWithAppleButtonPressed);

        if (AppleAuthManager.IsCurrentPlatformSupported)
        {
            var deserializer = new PayloadDeserializer();
            _appleAuthManager = new AppleAuthManager(deserializer);
            InitializeLoginMenu();
        }
        else
        {
            LoginBtn.gameObject.SetActive(false);
            // Removing the component stops Update and leaves _appleAuthManager null for good.
            Destroy(GetComponent<SignWithApple>());
        }
    }

    void Update()
    {
        if (_appleAuthManager != null)
        {
            // The plugin delivers its pending callbacks from this call, so it has to run every
            // frame while the manager exists.
            _appleAuthManager.Update();
        }
    }

    private void InitializeLoginMenu()
    {
        if (_appleAuthManager == null)
        {
            SetupLoginMenuForUnsupportedPlatform();
            return;
        }

        // If at any point we receive a credentials revoked notification, we delete the stored User ID, and go back to login
        _appleAuthManager.SetCredentialsRevokedCallback(result =>
        {
            // This can fire at any time after registration, including after a successful login.
            SetupLoginMenuForSignInWithApple();
            PlayerPrefs.DeleteKey(AppleUserIdKey);
        });

            SetupLoginMenuForSignInWithApple();   
    }

    // This codepath would be used for supporting SignIn With Apple for Android, Windows, etc
    private void SetupLoginMenuForUnsupportedPlatform()
    {
        LoginBtn.gameObject.SetActive(true);
        // Visible but not clickable, since Button.enabled false stops it taking clicks.
        LoginBtn.enabled = false;
    }

    // Setup the login menu to show a sign in with apple button. If the quick login fails, we should show the normal sign with apple menu, to allow for a normal Sign In with Apple (first time Sign In)
    private void SetupLoginMenuForSignInWithApple()
    {
        LoginBtn.gameObject.SetActive(true);
        LoginBtn.enabled = true;
    }

    /// <summary>
    /// Visible but not clickable.
    /// </summary>
    private void SetupLoginMenuForCheckingCredentials()
    {
        LoginBtn.gameObject.SetActive(true);
        LoginBtn.enabled = false;
    }

    /// <summary>
    /// Visible but not clickable.
    /// </summary>
    private void SetupLoginMenuForQuickLoginAttempt()
    {
        LoginBtn.gameObject.SetActive(true);
        LoginBtn.enabled = false;
    }

    /// <summary>
    /// Visible but not clickable while a sign-in request is pending.
    /// </summary>
    private void SetupLoginMenuForAppleSignIn()
    {
        LoginBtn.gameObject.SetActive(true);
        LoginBtn.enabled = false;
    }

    // Once we have logged in, setup the game menu
    private void SetupGameMenu(string appleUserId, ICredential credential)
    {
        // The button is hidden before the credential is processed. SetupAppleData may make it
        // visible again if the credential is not usable.
        LoginBtn.gameObject.SetActive(false);
        SetupAppleData(appleUserId, credential);
    }

    // Before doing a Quick Login, we should check if we have an existing account already setup in this device
    private void CheckCredentialStatusForUserId(string appleUserId)
    {
        // If there is an apple ID available, we should check the credential state
        _appleAuthManager.GetCredentialState(
            appleUserId,
            state =>
            {
                switch (state)
                {
                    // If it's authorized, login with that user id
                    case CredentialState.Authorized:
                        // A null credential makes SetupAppleData return at once, so this path only
                        // hides the button and never calls into Lua.
                        SetupGameMenu(appleUserId, null);
                        return;

                    // If it was revoked, or not found, we need a new sign in with apple attempt
                    // Discard previous apple user id
                    case CredentialState.Revoked:
                    case CredentialState.NotFound:
                        SetupLoginMenuForSignInWithApple();
                        PlayerPrefs.DeleteKey(AppleUserIdKey);
                        return;
                }
            },
            error =>
            {
                // On error the stored user ID is kept, so a later check can use it again.
                SetupLoginMenuForSignInWithApple();
            });
    }

    // AttemptQuickLogin
    private void AttemptQuickLogin()
    {
        var quickLoginArgs = new AppleAuthQuickLoginArgs();

        // Quick login should succeed if the credential was authorized before and not revoked
        _appleAuthManager.QuickLogin(
            quickLoginArgs,
            credential =>
            {
                // If it's an Apple credential, save the user ID, for later logins
                var appleIdCredential = credential as IAppleIDCredential;
                // Only Apple ID credentials have their user saved. Password credentials still go
                // on to SetupGameMenu.
                if (appleIdCredential != null)
                {
                    PlayerPrefs.SetString(AppleUserIdKey, credential.User);
                }
                SetupGameMenu(credential.User, credential);
            },
            error =>
            {
                // If Quick Login fails, we should show the normal sign in with apple menu, to allow for a normal Sign In with Apple
                SetupLoginMenuForSignInWithApple();
            });
    }

    // Sign In With Apple
    private void SignInWithApple()
    {
        // Requests full name and email as well as the user ID.
        var loginArgs = new AppleAuthLoginArgs(LoginOptions.IncludeFullName | LoginOptions.IncludeEmail);
        _appleAuthManager.LoginWithAppleId(
            loginArgs,
            credential =>
            {
                // Stored before SetupGameMenu, so the ID is kept even if the later Lua handoff
                // does not happen.
                PlayerPrefs.SetString(AppleUserIdKey, credential.User);

                // Setup Menu to go to after sign in
                SetupGameMenu(credential.User, credential);
            },
            error =>
            {
                // Falls back to the game's own login flow first, then makes the Apple button
                // clickable again.
                LuaFramework.GameStartUp.Instance.StartLogin();
                SetupLoginMenuForSignInWithApple();
            });
    }

    // Display User ID, Display User information (Name, Full Name, Email)
    public  void SetupAppleData(string appleUserId, ICredential receivedCredential)
    {
        // Returns without touching the button, which SetupGameMenu has already hidden.
        if (receivedCredential == null)
        { 
            return;        
        }
        // If not using a PasswordCredential, since it's not supported
        var appleIdCredential = receivedCredential as IAppleIDCredential;
        var passwordCredential = receivedCredential as IPasswordCredential;
        
        if (appleIdCredential != null)
        {
            var builder = new StringBuilder();
            builder.AppendLine("RECEIVED APPLE ID CREDENTIAL.\nYOU CAN LOGIN/CREATE A USER WITH THIS");
            builder.AppendLine("<b>Username:</b> " + appleIdCredential.User);
            builder.AppendLine("<b>Real user status:</b> " + appleIdCredential.RealUserStatus.ToString());
            if (appleIdCredential.State != null)
            {
                builder.AppendLine("<b>State:</b> " + appleIdCredential.State);
            }
            if (appleIdCredential.IdentityToken != null)
            {
                builder.AppendLine("<b>Identity token:</b> " + appleIdCredential.IdentityToken.Length + " bytes");
            }
            if (appleIdCredential.AuthorizationCode != null)
            {
                builder.AppendLine("<b>Authorization Code:</b> " + appleIdCredential.AuthorizationCode.Length + " bytes");
            }
            if (appleIdCredential.AuthorizedScopes != null)
            {
                builder.AppendLine("<b>Authorized Scopes:</b> " + string.Join(", ", appleIdCredential.AuthorizedScopes));
            }
            if (appleIdCredential.Email != null)
            {
                builder.AppendLine();
                builder.AppendLine("<b>EMAIL RECEIVED: YOU WILL ONLY SEE THIS ONCE PER SIGN UP. SEND THIS INFORMATION TO YOUR BACKEND!</b>");
                builder.AppendLine("<b>You can test this again by revoking credentials in Settings</b>");
                builder.AppendLine("<b>Email:</b> " + appleIdCredential.Email);
            }
            if (appleIdCredential.FullName != null)
            {
                var fullName = appleIdCredential.FullName;
                builder.AppendLine();
                builder.AppendLine("<b>NAME RECEIVED: YOU WILL ONLY SEE THIS ONCE PER SIGN UP. SEND THIS INFORMATION TO YOUR BACKEND!</b>");
                builder.AppendLine("<b>You can test this again by revoking credentials in Settings</b>");
                builder.AppendLine("<b>Name:</b> " + fullName.ToLocalizedString());
                builder.AppendLine("<b>Name (Short):</b> " + fullName.ToLocalizedString(PersonNameFormatterStyle.Short));
                builder.AppendLine("<b>Name (Medium):</b> " + fullName.ToLocalizedString(PersonNameFormatterStyle.Medium));
                builder.AppendLine("<b>Name (Long):</b> " + fullName.ToLocalizedString(PersonNameFormatterStyle.Long));
                builder.AppendLine("<b>Name (Abbreviated):</b> " + fullName.ToLocalizedString(PersonNameFormatterStyle.Abbreviated));
                if (appleIdCredential.FullName.PhoneticRepresentation != null)
                {
                    var phoneticRepresentation = appleIdCredential.FullName.PhoneticRepresentation;
                    builder.AppendLine("<b>Phonetic name:</b> " + phoneticRepresentation.ToLocalizedString());
                    builder.AppendLine("<b>Phonetic name (Short):</b> " + phoneticRepresentation.ToLocalizedString(PersonNameFormatterStyle.Short));
                    builder.AppendLine("<b>Phonetic name (Medium):</b> " + phoneticRepresentation.ToLocalizedString(PersonNameFormatterStyle.Medium));
                    builder.AppendLine("<b>Phonetic name (Long):</b> " + phoneticRepresentation.ToLocalizedString(PersonNameFormatterStyle.Long));
                    builder.AppendLine("<b>Phonetic name (Abbreviated):</b> " + phoneticRepresentation.ToLocalizedString(PersonNameFormatterStyle.Abbreviated));
                }
            }         
            // You can now use this information to sign in the user. We recommend your own server communicates with Apple's servers, to validate the authorization.
            // You may capture it like this. Read: https://developer.apple.com/videos/play/wwdc2019/706 for information on how to set that up properly
            if ((appleUserId != null) && (appleIdCredential.AuthorizationCode != null)
	            && (appleIdCredential.IdentityToken != null))
            {
                // The identity token is a JWT, made only of ASCII characters, so ASCII decoding
                // gives the token string. The Lua function SignWithApple in module Game receives
                // it together with the user ID.
                Util.CallMethod("Game", "SignWithApple", appleUserId, Encoding.ASCII.GetString(appleIdCredential.IdentityToken));
            }
            else
            {
                SetupLoginMenuForSignInWithApple();
            }
        }
        else if (passwordCredential != null)
        {
            // Sign in using an existing iCloud Keychain credential.
            var builder = new StringBuilder();
            builder.AppendLine("USERNAME/PASSWORD RECEIVED (iCloud?)");
            builder.AppendLine("<b>Username:</b> " + passwordCredential.User);
            builder.AppendLine("<b>Password:</b> " + passwordCredential.Password);
            // You can now use this information to sign in the user. We recommend your own server communicates with Apple's servers, to validate the authorization
            SetupLoginMenuForSignInWithApple();
        }
        else
        {
            SetupLoginMenuForSignInWithApple();
        }
    }
}
