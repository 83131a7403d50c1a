// Stand-in for the Facebook plug-in: no network here, so every login fails.
using System;
using UnityEngine;

namespace ValrorioSocial;

public static class VALRORIOSocial
{
    public static event Action onLogin, onLoginError;

    public static bool isLoggedIn => false;

    public static void login(bool withPublishPermissions, bool allowLoginUI) => onLoginError?.Invoke();
    public static void openFacebookGroup() => Application.OpenURL("https://www.facebook.com/groups/example_group");

    // Host.Reset forgets the handlers.
    internal static void reset() => onLogin = onLoginError = null;
}
