// Stand-in for the Sign in with Apple Unity plugin (AppleAuth: AppleAuthManager, PayloadDeserializer, login args,
// enums, credential interfaces, ToLocalizedString). A plain stand-in: calls are logged through UnityEngine.Debug.Log,
// it is supported only on iOS (Application.platform) unless a test's own call sets
// IsCurrentPlatformSupported, and no sign-in succeeds by itself. A test's own call plays the native side:
// AppleAuthManager.Last is the manager built last; its Send* methods queue an answer to the pending request (or a
// revocation) and Update delivers it, as the native plugin's messages are delivered.
using System;
using System.Collections.Generic;
using UnityEngine;
using AppleAuth.Enums;
using AppleAuth.Interfaces;

namespace AppleAuth.Enums
{
    [Flags]
    public enum LoginOptions { None = 0, IncludeFullName = 1, IncludeEmail = 2 }
    public enum CredentialState { Revoked = 0, Authorized = 1, NotFound = 2 }
    public enum RealUserStatus { Unsupported = 0, Unknown = 1, LikelyReal = 2 }
    public enum PersonNameFormatterStyle { Default, Short, Medium, Long, Abbreviated }
}

namespace AppleAuth.Interfaces
{
    public interface ICredential { string User { get; } }

    public interface IPersonName
    {
        string GivenName { get; }
        string MiddleName { get; }
        string FamilyName { get; }
        string Nickname { get; }
        IPersonName PhoneticRepresentation { get; }
    }

    public interface IAppleIDCredential : ICredential
    {
        byte[] IdentityToken { get; }
        byte[] AuthorizationCode { get; }
        string State { get; }
        string[] AuthorizedScopes { get; }
        IPersonName FullName { get; }
        string Email { get; }
        RealUserStatus RealUserStatus { get; }
    }

    public interface IPasswordCredential : ICredential { string Password { get; } }

    public interface IAppleError { }

    public interface IAppleAuthManager
    {
        void Update();
        void SetCredentialsRevokedCallback(Action<string> callback);
        void GetCredentialState(string userId, Action<CredentialState> successCallback, Action<IAppleError> errorCallback);
        void QuickLogin(AppleAuthQuickLoginArgs quickLoginArgs, Action<ICredential> successCallback, Action<IAppleError> errorCallback);
        void LoginWithAppleId(AppleAuthLoginArgs loginArgs, Action<ICredential> successCallback, Action<IAppleError> errorCallback);
    }
}

// What the native side's messages carry; tests build these to answer a request.
namespace AppleAuth.IOS.NativeMessages
{
    public class PersonName : IPersonName
    {
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string FamilyName { get; set; }
        public string Nickname { get; set; }
        public IPersonName PhoneticRepresentation { get; set; }
    }

    public class AppleIDCredential : IAppleIDCredential
    {
        public string User { get; set; }
        public byte[] IdentityToken { get; set; }
        public byte[] AuthorizationCode { get; set; }
        public string State { get; set; }
        public string[] AuthorizedScopes { get; set; }
        public IPersonName FullName { get; set; }
        public string Email { get; set; }
        public RealUserStatus RealUserStatus { get; set; }
    }

    public class PasswordCredential : IPasswordCredential
    {
        public string User { get; set; }
        public string Password { get; set; }
    }

    public class AppleError : IAppleError { }
}

namespace AppleAuth.Extensions
{
    public static class PersonNameExtensions
    {
        public static string ToLocalizedString(this IPersonName name, PersonNameFormatterStyle style = PersonNameFormatterStyle.Default)
        {
            switch (style)
            {
                case PersonNameFormatterStyle.Short:
                    return Join(string.IsNullOrEmpty(name.Nickname) ? name.GivenName : name.Nickname);
                case PersonNameFormatterStyle.Long:
                    return Join(name.GivenName, name.MiddleName, name.FamilyName);
                case PersonNameFormatterStyle.Abbreviated:
                    return Initial(name.GivenName) + Initial(name.FamilyName);
                default:
                    return Join(name.GivenName, name.FamilyName);
            }
        }

        static string Initial(string part) { return string.IsNullOrEmpty(part) ? "" : part.Substring(0, 1); }

        static string Join(params string[] parts)
        {
            List<string> kept = new List<string>();
            foreach (string p in parts) if (!string.IsNullOrEmpty(p)) kept.Add(p);
            return string.Join(" ", kept);
        }
    }
}

namespace AppleAuth
{
    public class PayloadDeserializer { }

    public class AppleAuthLoginArgs
    {
        public readonly LoginOptions Options;
        public AppleAuthLoginArgs(LoginOptions options) { Options = options; }
    }

    public class AppleAuthQuickLoginArgs { }

    public class AppleAuthManager : IAppleAuthManager
    {
        static bool? supported;
        public static AppleAuthManager Last;

        // True only on iOS (Application.platform) unless a test's own call sets it; ResetStandIn forgets the setting.
        public static bool IsCurrentPlatformSupported
        {
            get
            {
                return supported.HasValue ? supported.Value : Application.platform == RuntimePlatform.IPhonePlayer;
            }
            set { supported = value; }
        }

        readonly Queue<Action> answers = new Queue<Action>();
        Action<string> revokedCallback;
        Action<ICredential> pendingCredential;
        Action<IAppleError> pendingError;

        // Test hook: the name of the request waiting for an answer, or null.
        public string Pending { get; private set; }

        /// <summary>
        /// This stub ignores the deserializer. The plugin's manager uses it to read the payloads of
        /// native messages.
        /// </summary>
        public AppleAuthManager(PayloadDeserializer deserializer)
        {
            Last = this;
            Log("AppleAuthManager created");
        }

        static void Log(string what) { Debug.Log("[AppleAuth stand-in] " + what); }

        public void Update()
        {
            while (answers.Count > 0) answers.Dequeue()();
        }

        public void SetCredentialsRevokedCallback(Action<string> callback)
        {
            Log("SetCredentialsRevokedCallback");
            revokedCallback = callback;
        }

        public void GetCredentialState(string userId, Action<CredentialState> successCallback, Action<IAppleError> errorCallback)
        {
            Log("GetCredentialState(" + userId + ")");
            // This stub drops successCallback, so a credential state is never delivered here and
            // only SendError can answer. The plugin calls successCallback with the user's state.
            Wait("GetCredentialState", null, errorCallback);
        }

        public void QuickLogin(AppleAuthQuickLoginArgs quickLoginArgs, Action<ICredential> successCallback, Action<IAppleError> errorCallback)
        {
            Log("QuickLogin");
            Wait("QuickLogin", successCallback, errorCallback);
        }

        public void LoginWithAppleId(AppleAuthLoginArgs loginArgs, Action<ICredential> successCallback, Action<IAppleError> errorCallback)
        {
            Log("LoginWithAppleId(" + loginArgs.Options + ")");
            Wait("LoginWithAppleId", successCallback, errorCallback);
        }

        void Wait(string request, Action<ICredential> credential, Action<IAppleError> error)
        {
            // A new request overwrites the waiting callbacks in this stub, so an earlier
            // unanswered request is never answered. The plugin keeps a callback for each request
            // it sends.
            Pending = request;
            pendingCredential = credential;
            pendingError = error;
        }

        void Answer(Action deliver)
        {
            Pending = null;
            pendingCredential = null;
            pendingError = null;
            answers.Enqueue(deliver);
        }

        // Test hooks: the native side answering the pending request; delivered at the next Update.
        public void SendCredential(ICredential credential)
        {
            Action<ICredential> cb = pendingCredential;
            if (cb == null) throw new InvalidOperationException("no login is waiting for a credential");
            Answer(() => cb(credential));
        }

        public void SendError(IAppleError error)
        {
            Action<IAppleError> cb = pendingError;
            if (cb == null) throw new InvalidOperationException("no request is waiting");
            Answer(() => cb(error));
        }

        public void SendCredentialsRevoked(string result)
        {
            Action<string> cb = revokedCallback;
            if (cb != null) answers.Enqueue(() => cb(result));
        }

        public static void ResetStandIn() { supported = null; Last = null; }
    }
}
