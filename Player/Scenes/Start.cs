// The start's scenes: the loading scene (Splash), the middle loading scene, the managers, the log-in and the lobby.
using UnityEngine;

public static partial class SceneMap
{
    // The first scene; the Player takes it as Splash.
    static readonly SceneContent LoadingScene = new SceneContent("LoadingScene", "Splash")
        .Add("Splash", typeof(Splash))
        .Add("BtnHelpDesk", typeof(HelpDesk))              // AndroidManager.Awake: GameObject.Find("BtnHelpDesk").GetComponent<HelpDesk>()
        .Add("LoadingBF", typeof(ButtonFunction))          // ClientInfo.preLogin, SceneManager: GameObject.Find("LoadingBF")
        .Set<ButtonFunction>(b => b.isLoadingSceneBF = true); // the loading scene's one: kept over the loads, pumps the packets (ButtonFunction.Awake, Update)

    // CAssetBundleManager.LoadLevelAddScene sets CMiddleSceneLoader.nextSceneName and loads it.
    static readonly SceneContent MiddleLoadingScene = new SceneContent("middleLoadingScene")
        .Add("middleLoadingScene", typeof(CMiddleSceneLoader));

    static readonly SceneContent ManagerScene = new SceneContent("ManagerScene")
        .Add("ManagerScene", typeof(GameManager), typeof(LobbyManager), typeof(AssignManager), typeof(PopupManager), typeof(CPopupManager));

    static readonly SceneContent LoginScene = new SceneContent("LoginScene")
        .Add("LoginScene", typeof(LoginScene))             // ButtonFunction.Awake: GameObject.Find("LoginScene")
        .Add("ButtonFunction", typeof(ButtonFunction));    // its buttons' target; CPopDeviceSwitchingInputCode: GameObject.Find("ButtonFunction")

    static readonly SceneContent LobbyScene = new SceneContent("LobbyScene")
        .Add("CasinoLobby", typeof(CasinoLobby))           // GameObject.Find("CasinoLobby"), FindObjectOfType<CasinoLobby>()
        .Add("tkLobbyManager", typeof(N_LobbyManager));    // GameObject.Find("tkLobbyManager")
}
