using NendUnityPlugin.AD;
using SimpleSQL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The scenes as the editor holds them, built from the fields the scripts read.</summary>
static partial class Scenes
{
	/// <summary>"StartLoad": the persistent "Manager" with the manager singletons, and the loading screen.</summary>
	public static void StartLoad()
	{
		Kit.BeginScene();
		CameraAndEventSystem();

		// Manager.Start keeps this object (and so every singleton on it) across scene loads.
		GameObject manager = Kit.Obj("Manager");
		manager.AddComponent<Manager>();
		manager.AddComponent<SaveDataManager>();
		manager.AddComponent<ParseManager>();
		manager.AddComponent<SimpleSQLManager>().databaseFile = "Data/CharacterDataSheet.sql";
		manager.AddComponent<DataBaseManager>().dbManager = manager.GetComponent<SimpleSQLManager>();
		manager.AddComponent<DataCreateManager>();
		manager.AddComponent<CharaWordsListManager>();
		manager.AddComponent<DateTimeManager>();
		manager.AddComponent<GrossPlayDataManager>();
		manager.AddComponent<DailyDataManager>();
		manager.AddComponent<NinmuDataManager>();
		manager.AddComponent<InteriorItemManager>();
		manager.AddComponent<RoomListManager>();
		manager.AddComponent<RoomTitleManager>();
		manager.AddComponent<CustomMethodManager>();
		var sound = manager.AddComponent<SoundManager>();
		sound.tapAudio = Kit.Clip("Tap");
		sound.normalBGM = Kit.Clip("Normal");
		sound.feverBGM = Kit.Clip("Fever");
		manager.AddComponent<TwitterManager>();
		manager.AddComponent<AdManager>().nendAdBanner = manager.AddComponent<NendAdBanner>();
		manager.AddComponent<SingleChartboost>();
		manager.AddComponent<FadeManager>();

		GameObject canvas = Kit.Obj("LoadCanvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasScaler>();
		Kit.Image("LoadBackground", canvas);
		var load = canvas.AddComponent<DataLoadControl>();
		load.nowLoading = Kit.Text("NowLoading", canvas, "Now Loading");
		load.loadDescription = Kit.Text("LoadDescription", canvas);
		load.onlineAlertPrefab = OnlineAlertPrefab("OnlineAlert", "通信に失敗しました。\n電波の良い所で再度お試しください。");
	}

	/// <summary>The main camera (orthographic size 5 over the 640x1136 screen) and the event system.</summary>
	static Camera CameraAndEventSystem()
	{
		var camera = Kit.Add<Camera>("Main Camera", null, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		Kit.Add<EventSystem>("EventSystem");
		return camera;
	}

	/// <summary>An alert with an OK button and two messages (OnlineCheckAlert), as a prefab.</summary>
	static GameObject OnlineAlertPrefab(string name, string error)
	{
		GameObject go = Kit.Prefab(name);
		Kit.Image("Frame", go);
		var alert = go.AddComponent<OnlineCheckAlert>();
		alert.errorOnlineText = Kit.Text("ErrorText", go, error);
		alert.newVersionText = Kit.Text("NewVersionText", go, "新しいバージョンがあります。\nストアから更新してください。");
		alert.okButton = LabelButton("OkButton", go, "OK");
		return go;
	}
}
