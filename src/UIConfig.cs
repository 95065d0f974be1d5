/*
 * Names of the game's scenes, plus a map from each listed SceneID to the name of its UI prefab.
 */
using System.Collections.Generic;

public class UIConfig
{
		public const string Sence_MainMenu = "StartSence";
		public const string Sence_AR = "ARGame";
		public const string Sence_Loading = "Loading";
		public const string Sence_Setting = "Setting";
		/// <summary>
		/// Only MainMenu, AR and Setting are mapped; Loading has a scene name but no prefab entry.
		/// </summary>
		public static Dictionary<SceneID,string>  ScenePrefab = new Dictionary<SceneID, string>() {
		{ SceneID.MainMenu, "MainMenuUI"},
		{ SceneID.AR, "ARUI_Panel" },
		{ SceneID.Setting, "SettingUI" },
	};

}
