// Stand-in for Game Center / Google Play Games: no account here, so authentication fails unless a test signs in.
using System;
using UnityEngine;

public class GameService
{
    bool signedIn;

    public bool IsAvaliable { get; private set; }
    public event Action onAuthenticate, onAuthenticateFailed;

    public void Init() => Authenticate();

    public void Authenticate()
    {
        IsAvaliable = signedIn;
        if (signedIn) onAuthenticate?.Invoke();
        else onAuthenticateFailed?.Invoke();
    }

    public void ShowAchievements() => Debug.Log("ShowAchievements");
    public void ReportAchievement(string ident) => Debug.Log("ReportAchievement: " + ident);

    // Test-only: the next Authenticate succeeds.
    public void signIn() => signedIn = true;
}
