using System;
using UnityEngine;

using ValrorioSocial;

public class GUI_MainScene : MonoBehaviour
{
    private const float fadeTime = 1.0f;

    private const string missionDialogPath = "GUI/Dialogs/Menu_Mission_New";
    private const string missionDialogIntroPath = "GUI/Dialogs/Menu_Mission_Video";
    private const string optionsDialogPath = "GUI/Dialogs/Menu_Pause(MainMenu)";

    private static GUI_MainScene instance_;
    public static GUI_MainScene instance
    {
        get
        {
            if (!instance_)
                instance_ = GameObject.Find("Common").gameObject.GetComponent<GUI_MainScene>();
            return instance_;
        }
    }

    public GameObject mapObjs;
    public GameObject libObjs;
    public GameObject statObjs;
    public GameObject creditsObjs;
    public GameObject mapShopObjs;
    public GameObject defaultObj;

    public GUI_TowerHintParser hint;
    public Window_Profiles profilesWin;

    private GameObject socBtnGC;
    private GameObject socBtnGPGS;
    private GameObject socBtnGPGSAchieve;

    private GameObject currentActivateObject;
    private GameObject currentObject;

    private Window_Mission missionDialog_;
    public Window_Mission missionDialog
    {
        get
        {
            if (missionDialog_ == null)
            {
                GameObject obj = Instantiate(Resources.Load(missionDialogPath)) as GameObject;
                obj.transform.parent = mapObjs.transform;
                missionDialog_ = obj.GetComponent<Window_Mission>();
            }
            return missionDialog_;
        }
    }

    private Window_Mission_Intro missionDialogIntro_;
    public Window_Mission_Intro missionDialogIntro
    {
        get
        {
            if (missionDialogIntro_ == null)
            {
                GameObject obj = Instantiate(Resources.Load(missionDialogIntroPath)) as GameObject;
                obj.transform.parent = mapObjs.transform;
                missionDialogIntro_ = obj.GetComponent<Window_Mission_Intro>();
            }
            return missionDialogIntro_;
        }
    }

    private Menu_Pause optionsDialog_;
    private Menu_Pause optionsDialog
    {
        get
        {
            if (optionsDialog_ == null)
            {
                GameObject obj = Instantiate(Resources.Load(optionsDialogPath)) as GameObject;
                optionsDialog_ = obj.GetComponent<Menu_Pause>();
            }
            return optionsDialog_;
        }
    }

    private Dialog_Message exitMessage = null;
    private string leadersForLevel = string.Empty;

    private void Start()
    {
        Fader.instance.FadeIn(0.0f, fadeTime);

        TheGame.instance.objectsLibrary.Create();
        GUI_SKTDialog.instance.CreateDialog();
        GUI_LeaderboardDialog.instance.CreateDialog();
       
        changeExitForSkilltree();
        changeExitForLeaderboard();
        
        missionDialog.onOpen += onDialogOpen;
        missionDialog.onClose += onDialogClose;

        optionsDialog.onOpen += onDialogOpen;
        optionsDialog.onClose += onDialogClose;

        profilesWin = Window_Profiles.Create();

        socBtnGC = GameObject.Find("SocialGC");
        socBtnGPGS = GameObject.Find("SociaGPGS");
        socBtnGPGSAchieve = GameObject.Find("SociaGPGSAchieve");

        bool isConnect = initGameCenter();
        SyncAchievements();

        socBtnGC.SetActive(false);
        ChangeGPGSButton(isConnect);

        onActivateObject(defaultObj);

        ProfileWatcher.addProfileWatcher();
    }

    private void OnDestroy()
    {
        profilesWin = null;
        missionDialog_ = null;
        TheGame.gameService.onAuthenticate -= SyncAchievements;

        instance_ = null;
    }

    private void changeExitForSkilltree()
    {
        GUI_SKTDialog.instance.gameObject.transform.Find("GUI").Find("ExitSceneButton").GetComponent<UIButton>().scriptWithMethodToInvoke = this;
        GUI_SKTDialog.instance.gameObject.transform.Find("GUI").Find("ExitSceneButton").GetComponent<UIButton>().methodToInvoke = "Play";
    }


    private void changeExitForLeaderboard()
    {
        GUI_LeaderboardDialog.instance.gameObject.transform.Find("ExitSceneButton").GetComponent<UIButton>().scriptWithMethodToInvoke = this;
        GUI_LeaderboardDialog.instance.gameObject.transform.Find("ExitSceneButton").GetComponent<UIButton>().methodToInvoke = "Play";
    }

    private void openMissionDialog(string missionName)
    {
        missionDialog.Open(missionName);
    }

    private void activateObject(GameObject obj)
    {
        Fader.instance.FadeIn(fadeTime, fadeTime);
        Fader.instance.onComplete += onActivateObject;
        Fader.instance.onCompleteParameter = obj;
    }

    private void onActivateObject(object obj)
    {
        Fader.instance.onComplete -= onActivateObject;

        GameObject prevActivateObject = currentActivateObject;
        
        currentActivateObject = (GameObject)obj;

        //------Skilltree open-----
        if (currentActivateObject == GUI_SKTDialog.instance.gameObject)
        {
           GUI_SKTDialog.instance.OpenDialog();
        }
		
		 //------Leaderboard open-----
        if (currentActivateObject == GUI_LeaderboardDialog.instance.gameObject)
        {
           GUI_LeaderboardDialog.instance.OpenDialog(leadersForLevel);
        }

        //------MainMap open-----
        if (currentActivateObject == mapObjs)
        {
            if (prevActivateObject == null ||
               currentActivateObject != prevActivateObject)
               {
                  GUI_MainMapController.instance.OpenDialog(prevActivateObject);
               }


#if UNITY_ANDROID && !UNITY_EDITOR
            Debug.Log("review!");
            EtceteraAndroid.askForReview(4, 24, 24, TheGame.localization.getLocalizedString("[Dialog/RateThisAppTitle]"), TheGame.localization.getLocalizedString("[Dialog/RateThisApp]"), false);
#endif
        }

        //------Library open-----
        if (currentActivateObject == libObjs)
        {
            currentActivateObject.GetComponent<LibraryController>().OpenDialog();
        }

        //------Statistic open-----
        if (currentActivateObject == statObjs)
        {
           currentActivateObject.GetComponent<GUI_StatAchievController>().OpenDialog();
        }

        //------In-game shop on map open-----
        if (currentActivateObject == mapShopObjs)
        {
           currentActivateObject.GetComponent<GUI_InGameShop>().OpenDialog(string.Empty);
        }

        if (currentActivateObject == creditsObjs)
        {
            GUI_MainScene.instance.ChangeDialog();
            creditsObjs.SetActive(true);
        }
    }

    public void ChangeDialog()
    {
        //------Skilltree closed-----
        if (currentObject == GUI_SKTDialog.instance.gameObject)
        {
           GUI_SKTDialog.instance.CloseDialog();
        }
		//------Leaderboard closed-----
        if (currentObject == GUI_LeaderboardDialog.instance.gameObject)
        {
           GUI_LeaderboardDialog.instance.CloseDialog();
        }
        //------MainMap closed-----
        if (currentObject == mapObjs)
        {
            GUI_MainMapController.instance.CloseDialog();
        }

        //------Library closed-----
        if (currentObject == libObjs)
        {
            currentObject.GetComponent<LibraryController>().CloseDialog();
        }

        //------Statistic closed-----
        if (currentObject == statObjs)
        {
            currentObject.GetComponent<GUI_StatAchievController>().CloseDialog();
        }

        //------In-game shop on map closed-----
        if (currentObject == mapShopObjs)
        {
            currentObject.GetComponent<GUI_InGameShop>().CloseDialog();
        }

        if (currentObject == creditsObjs)
        {
            creditsObjs.SetActive(false);
        }

        currentObject = currentActivateObject;

        Fader.instance.FadeOut(fadeTime);
    }

    private void onDialogOpen()
    {
        Camera.main.GetComponent<InputController>().isInput = false;
    }

    private void onDialogClose()
    {
        Camera.main.GetComponent<InputController>().isInput = true;
    }

    public void Options()
    {
        optionsDialog.Open();
        GUI_MapIcon.HideHint();
    }

    public void OpenBriefing(object button)
    {
        openMissionDialog((button as UIButton).transform.parent.name);
        GUI_MapIcon.HideHint();
    }

    public void OpenLevelHint(object button)
    {
        GUI_MapIcon.ShowHint(hint);
    }

    public void VideoIntro()
    {
        missionDialogIntro.Open();
        GUI_MapIcon.HideHint();
    }

    public void HideHintClick()
    {
        GUI_MapIcon.HideHint();
    }

    private void startLevel(string levelName)
    {
        TheGame.LoadLevel(levelName);
        GUI_MapIcon.HideHint();
    }

    public void ShowAchievements()
    {
        activateObject(statObjs);
        GUI_MapIcon.HideHint();
    }

    public void Skilltree()
    {
        activateObject(GUI_SKTDialog.instance.gameObject);
        GUI_MapIcon.HideHint();
    }

    public void Leaderboard()
    {
        leadersForLevel = string.Empty;
        activateObject(GUI_LeaderboardDialog.instance.gameObject);
        GUI_MapIcon.HideHint();
    }
    public void LeaderboardForLevel(string levelName)
    {
        leadersForLevel = levelName;
        activateObject(GUI_LeaderboardDialog.instance.gameObject);
        GUI_MapIcon.HideHint();
    }

    public void Library()
    {
        activateObject(libObjs);
        GUI_MapIcon.HideHint();
    }

    public void ShopOnLevel(string levelName)
    {
        if (TheGame.store.storeIsAvailable())
        {
            BackButton.instance.isEnable = false;
            activateObject(mapShopObjs);
            GUI_MainMapController.instance.HideMapGUI(1f);
            GUI_MapIcon.HideHint();
        }
        else
        {
            Dialog_Message msg = Dialog_Message.OpenNewDialog("[Message/Android/Title]", "[Message/Android/PlayMarketError]", Dialog_Message.ButtonMode.Close);
            GUI_MainMapController.instance.ShopMessageOpened();
            msg.onClose += GUI_MainMapController.instance.ShopMessageClosed;
        }
    }

    public void Shop()
    {
        ShopOnLevel(string.Empty);
        GUI_MapIcon.HideHint();
    }

    public void Play()
    {
        activateObject(mapObjs);
        GUI_MapIcon.HideHint();
    }

    public void Map()
    {
        activateObject(mapObjs);
        GUI_MapIcon.HideHint();
    }

    public void Credits()
    {
        BackButton.instance.isEnable = false;
        activateObject(creditsObjs);
        GUI_MapIcon.HideHint();
    }

    public void StartClick()
    {
        ValrorioProfile CurrentProfile = null;
        string profileName = StatisticsController.instance.sharedData.lastProfileName;

        if (!String.IsNullOrEmpty(profileName))
        {
            CurrentProfile = StatisticsController.instance.selectProfile(profileName);
        }

        if (CurrentProfile == null || !CurrentProfile.downloaded)
        {
            ShowProfiles();
        }
        else
        {
            ActivateMapScreen();
        }

        BackButton.instance.isEnable = false;
    }

    public void ShowProfiles()
    {
        profilesWin.Show(true);
        GUI_MainMapController.instance.ChangeSocialGUIPosition(true, true);
    }

    public void OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/example_account");
    }

    public void ActivateMapScreen()
    {
        BackButton.instance.Unsubscribe();
        GUI_MainMapController.instance.ActivateMapScreen(true);
    }
    public void ActivateMainScreen()
    {
        StatisticsController.instance.saveStorage();
        GUI_MainMapController.instance.ActivateMainScreen(true);
        GUI_PopupParser popupParser = FindObjectOfType<GUI_PopupParser>();
        
        if (popupParser != null && popupParser.transform.parent != null &&  popupParser.transform.parent.parent != null &&
            popupParser.transform.parent.parent.name == "Level_1_2")
          popupParser.Hide();
        
        GUI_MapIcon.HideHint();

       
    }



    public void onGameCenter()
    {
        TheGame.gameService.ShowAchievements();
    }

    public void onGooglePlay()
    {
        TheGame.gameService.onAuthenticateFailed -= GooglePlayServiceAuthenticatedFailed;
        TheGame.gameService.onAuthenticateFailed += GooglePlayServiceAuthenticatedFailed;
        TheGame.gameService.Authenticate();
        ChangeGPGSButton(true);
    }

    private void GooglePlayServiceAuthenticatedFailed()
    {
        TheGame.gameService.onAuthenticateFailed -= GooglePlayServiceAuthenticatedFailed;
        Dialog_Message msg = Dialog_Message.OpenNewDialog("[Message/Android/Title]", "[Message/Android/PlayGameError]", Dialog_Message.ButtonMode.Close);
    }

    public void onGooglePlayAchievements()
    {
        Achievements.instance.synthAchievesWithGC();
        TheGame.gameService.ShowAchievements();
    }

    public void onFacebookGroup()
    {
        if (GUI_MainMapController.instance != null)
        {
            VALRORIOSocial.onLogin += onTryFBLogin;
            VALRORIOSocial.onLoginError += onTryFBLogin;
        }
        
        VALRORIOSocial.login(true, true);
    }

    private void onTryFBLogin()
    {
        VALRORIOSocial.onLogin  -= onTryFBLogin;
        VALRORIOSocial.onLoginError -= onTryFBLogin;
        GUI_MainMapController.instance.onFBLogin();
    }

    public void onFacebookLike()
    {
        VALRORIOSocial.openFacebookGroup();
    }



    private bool initGameCenter(bool necessaryAuthenticate = false)
    {
        bool needAuthenticate =  StatisticsController.instance.isGameCenterConnected || necessaryAuthenticate;

        if (needAuthenticate)
        {
            TheGame.gameService.Init();
        }
        return needAuthenticate;
    }

    private void SyncAchievements()
    {
        TheGame.gameService.onAuthenticate -= SyncAchievements;
        if (!TheGame.gameService.IsAvaliable)
        {
            TheGame.gameService.onAuthenticate += SyncAchievements;
            return;
        }

        Achievements.instance.synthAchievesWithGC();
    }

    private void ChangeGPGSButton(bool isAuthenticate)
    {
        socBtnGPGS.SetActive(!isAuthenticate);
        socBtnGPGSAchieve.SetActive(isAuthenticate);
    }

    public void Exit()
    {
        exitMessage = Dialog_Message.OpenNewDialog(string.Empty, "[GUI/QuitMessage]", Dialog_Message.ButtonMode.YesCancel);
        exitMessage.onYes += ExitMessageQuit;
    }

    void ExitMessageQuit()
    {
        Debug.Log("Exit!");
        StatisticsController.instance.saveStorage();
        UnityEngine.Application.Quit();
    }
   
   
}
