/*
 * Registers the five scene builders and the prefab factories with Engine, and holds the helpers
 * those builders share. Each builder creates its objects through Go and the widget helpers, then
 * assigns references straight into the scripts' fields. Popup, Toggle, Buttons and PurchasePopups
 * give repeated structures one layout wherever they appear. The logo scene sets up SoundManager,
 * AdsManager, IAPManager, GameCenterManager and AndroidButton_Manager, while the title,
 * stage-select and mission-select scenes build their menus.
 */
using System;
using System.Collections.Generic;
using COMMON;
using UnityEngine;
using UnityEngine.Audio;

namespace Example
{
	/// <summary>
	/// The scenes that the editor would hold: the objects with the names, tags and fields that the scripts
	/// look up. Art is a blank placeholder.
	/// </summary>
	public static partial class Scenes
	{
		/// <summary>
		/// The time passed to AddEvent for each popup's Hide_Popup_End event.
		/// </summary>
		const float PopupHideTime = 0.3f;

		/// <summary>
		/// Runner's constructor calls this once, before Boot loads Scene_Logo, so scenes and
		/// prefabs are registered before any is built.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene("Scene_Logo", Logo);
			Engine.RegisterScene("Scene_Title", Title);
			Engine.RegisterScene("Scene_StageSelect", StageSelectScene);
			Engine.RegisterScene("Scene_MissionSelect", MissionSelectScene);
			Engine.RegisterScene("Scene_InGame", InGame);
			RegisterPrefabs();
		}

		#region Helpers
		/// <summary>
		/// The tag is set before parenting, and SetParent with worldPositionStays false keeps the
		/// local position at the origin, so a new child sits on its parent's origin. A child made
		/// with active false stays inactive when its parent activates. An active child of an
		/// inactive parent only becomes active in the hierarchy when the parent does.
		/// </summary>
		static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
		{
			GameObject go = new GameObject(name);
			go.tag = tag;
			if (parent != null) go.transform.SetParent(parent.transform, false);
			if (!active) go.SetActive(false);
			return go;
		}

		/// <summary>
		/// Objects made through this overload are always active, and z is always 0.
		/// </summary>
		static GameObject Go(string name, GameObject parent, float x, float y, string tag = "Untagged")
		{
			GameObject go = Go(name, parent, true, tag);
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		static UILabel Label(string name, GameObject parent, string text = "")
		{
			// Runner's labels command prints this text while the label's object is active in the
			// hierarchy.
			UILabel label = Go(name, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		static UI2DSprite Sprite2D(string name, GameObject parent)
		{
			UI2DSprite sprite = Go(name, parent).AddComponent<UI2DSprite>();
			// Each widget's sprite is named after its object.
			sprite.sprite2D = Art(name);
			return sprite;
		}

		static Sprite Art(string name)
		{
			// Every sprite is a 100 by 100 rectangle on a new blank texture; only its name
			// differs.
			Sprite sprite = new Sprite(new Texture2D(), new Rect(0f, 0f, 100f, 100f));
			sprite.name = name;
			return sprite;
		}

		static List<Sprite> Arts(string name, int count)
		{
			var list = new List<Sprite>();
			// Names run from _1 to _count, so Arts("Stage", 6) gives Stage_1 to Stage_6.
			for (int i = 1; i <= count; i++) list.Add(Art(name + "_" + i));
			return list;
		}

		/// <summary>A popup: an inactive holder, and the popup object whose hide clip ends in Hide_Popup_End.</summary>
		static T Popup<T>(string name, GameObject parent) where T : UI_Popup_Base
		{
			// The holder starts inactive and the _Object child active, so the popup stays hidden
			// until the holder is activated. The component, and so popup.gameObject, is on the
			// child, which is where callers hang the popup's contents.
			GameObject holder = Go(name, parent, false);
			GameObject obj = Go(name + "_Object", holder);
			T popup = obj.AddComponent<T>();
			popup.m_PopupAni = obj.AddComponent<Animator>();
			popup.m_PopupAni.AddEvent("_isHide", "Hide_Popup_End", PopupHideTime);
			return popup;
		}

		static void SceneChange()
		{
			// The scene-change panel is a root object with UIPanel and UI_SceneChange; the logo
			// scene builds none.
			GameObject go = Go("UI_SceneChange");
			go.AddComponent<UIPanel>();
			go.AddComponent<UI_SceneChange>();
		}

		static Camera MainCamera()
		{
			// The MainCamera tag is what Camera.main finds, which Runner uses to turn touch
			// coordinates into screen points; z -10 keeps the camera in front of objects at z 0.
			GameObject go = Go("Main Camera", null, true, "MainCamera");
			go.transform.position = new Vector3(0f, 0f, -10f);
			return go.AddComponent<Camera>();
		}

		static T Toggle<T>(string name, GameObject parent, bool isOn) where T : UI_Button_Toggle_Base
		{
			GameObject go = Go(name, parent);
			T toggle = go.AddComponent<T>();
			// The Button child sits 5 units above the Shadow child; m_isOn sets the toggle's
			// starting state.
			toggle.m_Button = Go("Button", go, 0f, 5f).transform;
			toggle.m_Shadow = Go("Shadow", go).transform;
			toggle.m_isOn = isOn;
			return toggle;
		}

		static void Buttons(UI_Button_Base button)
		{
			// Plain buttons get the same Button-over-Shadow layout as toggles.
			button.m_Button = Go("Button", button.gameObject, 0f, 5f).transform;
			button.m_Shadow = Go("Shadow", button.gameObject).transform;
		}

		/// <summary>The purchase popups: loading, failed, and the bought or received items.</summary>
		static void PurchasePopups(GameObject parent, out UI_Popup_BuyLoding loading, out UI_Popup_BuyFailed failed, out UI_Popup_BuyInapp inapp)
		{
			// Each call builds a new set under the given parent, so the title and in-game scenes
			// each get their own.
			loading = Popup<UI_Popup_BuyLoding>("Popup_InAppBuyLoding", parent);
			loading.m_Text = Label("Loding_Text", loading.gameObject);
			loading.m_LodingIcon = Go("Loding_Icon", loading.gameObject).transform;
			loading.m_LodingShadow = Go("Loding_Shadow", loading.gameObject).transform;

			failed = Popup<UI_Popup_BuyFailed>("Popup_BuyFailed", parent);
			failed.m_Text = Label("BuyFailed_Text", failed.gameObject);

			inapp = Popup<UI_Popup_BuyInapp>("Popup_BuyInapp", parent);
			inapp.m_Title = Label("BuyInapp_Title", inapp.gameObject);
			// One inactive child per eInappState value, named Item_ plus the value's name, in the
			// order Enum.GetValues returns.
			foreach (eInappState state in Enum.GetValues(typeof(eInappState))) inapp.m_InappList.Add(Go("Item_" + state, inapp.gameObject, false));
		}
		#endregion

		#region Scenes
		static void Logo()
		{
			Go("Logo").AddComponent<Logo>();

			GameObject sound = Go("SoundManager");
			SoundManager sm = sound.AddComponent<SoundManager>();
			sm.m_Mixer = new AudioMixer();
			sm.m_BGMGroup = new AudioMixerGroup();
			sm.m_EffectGroup = new AudioMixerGroup();
			sm.m_MainMenuBGM = new AudioClip("MainMenu_BGM", 90f);
			sm.m_InGameBGM = new AudioClip("InGame_BGM", 90f);
			sm.m_BGM_AudioSource = sound.AddComponent<AudioSource>();
			sm.m_BGM_AudioSource.loop = true;
			// One half-second clip per eSE value, named after it, and five effect sources; the BGM
			// source loops.
			foreach (eSE se in Enum.GetValues(typeof(eSE))) sm.m_SE_AudioClipList.Add(new AudioClip(se.ToString(), 0.5f));
			for (int i = 0; i < 5; i++) sm.m_SE_AudioSourceList.Add(sound.AddComponent<AudioSource>());

			Go("AdsManager").AddComponent<AdsManager>();
			Go("IAPManager").AddComponent<IAPManager>();
			Go("GameCenterManager").AddComponent<GameCenterManager>();
			Go("AndroidButton_Manager").AddComponent<AndroidButton_Manager>();
		}

		static void Title()
		{
			SceneChange();
			GameObject ui = Go("UI Root");

			MainMenu_Manager menu = Go("MainMenu_Manager", ui).AddComponent<MainMenu_Manager>();
			UI_Popup_Exit exit = Popup<UI_Popup_Exit>("Popup_Exit", ui);
			exit.m_Label = Label("Exit_Label", exit.gameObject);
			UI_Button_Exit yes = Go("Button_Yes", exit.gameObject).AddComponent<UI_Button_Exit>();
			yes.m_Label = Label("Yes_Label", yes.gameObject);
			menu.m_Popup_Exit = exit;
			Label("Touch_Label", ui).gameObject.AddComponent<UI_Language_Text>().m_LanguageTag = "#Touch";

			// These purchase popups are shared by the restore button and the no-ads shop.
			UI_Popup_BuyLoding loading;
			UI_Popup_BuyFailed failed;
			UI_Popup_BuyInapp inapp;
			PurchasePopups(ui, out loading, out failed, out inapp);

			UI_Popup_Base option = Popup<UI_Popup_Base>("Popup_Option", ui);
			Go("Button_Option", ui).AddComponent<UI_Button_Option>().m_UI_Popup_Base = option;
			Toggle<UI_Button_Toggle_BGM>("Toggle_BGM", option.gameObject, true);
			Toggle<UI_Button_Toggle_SoundEffect>("Toggle_Effect", option.gameObject, true);
			// The three language toggles start off, while the BGM and effect toggles start on.
			foreach (SystemLanguage language in new[] { SystemLanguage.English, SystemLanguage.Korean, SystemLanguage.Japanese })
			{
				Toggle<UI_Button_Toggle_Language>("Toggle_" + language, option.gameObject, false).m_Language = language;
			}
			Go("Language", option.gameObject).AddComponent<UI_Language>().m_Label = Label("Language_Label", option.gameObject);
			UI_Button_Restore restore = Go("Button_Restore", Go("Restore", option.gameObject)).AddComponent<UI_Button_Restore>();
			restore.m_Label = Label("Restore_Label", restore.gameObject);
			restore.m_UI_Popup_BuyLoding = loading;
			restore.m_UI_Popup_BuyFailed = failed;

			Go("Button_Ranking", ui).AddComponent<UI_Button_Ranking>();
			Go("Button_Achivements", ui).AddComponent<UI_Button_Achivements>();

			GameObject noAdsButton = Go("Button_NoAds", ui);
			noAdsButton.AddComponent<UI_Button_NoAds>();
			UI_Popup_NoAdsShop noAds = Popup<UI_Popup_NoAdsShop>("Popup_NoAdsShop", ui);
			noAds.m_ButtonNoAds = noAdsButton;
			noAds.m_UI_Popup_BuyLoding = loading;
			noAds.m_UI_Popup_BuyFailed = failed;
		}

		static StageSelect StageButton(string name, GameObject parent, int stage, UI_Popup_StageUnlock unlock)
		{
			GameObject go = Go(name, parent);
			// The gold variant starts inactive while the normal one is active; every button gets
			// six stage and six gold sprites.
			StageSelect button = go.AddComponent<StageSelect>();
			button.m_Stage = stage;
			button.m_Stage_Obj = Go("Normal", go);
			button.m_Button = Sprite2D(name + "_Image", button.m_Stage_Obj).transform;
			button.m_Shadow = Sprite2D(name + "_Shadow", button.m_Stage_Obj).transform;
			button.m_Stage_Gold_Obj = Go("Gold", go, false);
			button.m_Stage_Gold_Image = Sprite2D(name + "_GoldImage", button.m_Stage_Gold_Obj).transform;
			button.m_Count = Label(name + "_Count", go);
			button.m_ShadowCount = Label(name + "_CountShadow", go);
			button.m_UI_Popup_StageUnlock = unlock;
			button.m_StageImageList = Arts("Stage", 6);
			button.m_StageGoldImageList = Arts("Stage_Gold", 6);
			return button;
		}

		static void StageSelectScene()
		{
			SceneChange();
			GameObject ui = Go("UI Root");
			Go("StageSelect_Manager", ui).AddComponent<StageSelect_Manager>();
			UI_Popup_StageUnlock unlock = Popup<UI_Popup_StageUnlock>("Popup_StageUnlock", ui);
			unlock.m_Title = Label("Unlock_Title", unlock.gameObject);
			unlock.m_Count = Label("Unlock_Count", unlock.gameObject);
			unlock.m_CountShadow = Label("Unlock_CountShadow", unlock.gameObject);
			// Six stage buttons share one unlock popup.
			for (int stage = 1; stage <= 6; stage++) StageButton("Stage_" + stage, ui, stage, unlock);
			Go("Button_Back", ui).AddComponent<UI_Button_Back>();
		}

		static void MissionSelectScene()
		{
			SceneChange();
			Camera camera = MainCamera();
			GameObject ui = Go("UI Root");
			MissionSelect_Manager manager = Go("MissionSelect_Manager", ui).AddComponent<MissionSelect_Manager>();
			manager.m_MainCamera = camera;
			manager.m_BG_Line = Sprite2D("BG_Line", ui);
			// The mission-select scene reuses the stage button with stage 0 and no unlock popup.
			StageButton("Stage", ui, 0, null);

			for (int mission = 1; mission <= 24; mission++)
			{
				// Each of the 24 missions gets Normal and Gold holders, both active, with three
				// stars and three star shadows on Normal.
				GameObject go = Go("Mission_" + mission, ui);
				MissionSelect button = go.AddComponent<MissionSelect>();
				button.m_Misson = mission;
				button.m_OBJ_Mission = Go("Normal", go);
				button.m_OBJ_Mission_Gold = Go("Gold", go);
				button.m_MissionBG = Sprite2D("Mission_" + mission + "_BG", button.m_OBJ_Mission);
				button.m_MissionBG_Shadow = Sprite2D("Mission_" + mission + "_BGShadow", button.m_OBJ_Mission);
				button.m_Label_MissionIndex_List = new List<UILabel> { Label("Mission_" + mission + "_Index", go) };
				button.m_Label_MissionIndexShadow_List = new List<UILabel> { Label("Mission_" + mission + "_IndexShadow", go) };
				button.m_Star_List = new List<UI2DSprite>();
				button.m_StarShadow_List = new List<UI2DSprite>();
				for (int i = 1; i <= 3; i++)
				{
					button.m_Star_List.Add(Sprite2D("Mission_" + mission + "_Star_" + i, button.m_OBJ_Mission));
					button.m_StarShadow_List.Add(Sprite2D("Mission_" + mission + "_StarShadow_" + i, button.m_OBJ_Mission));
				}
			}
		}
		#endregion
	}
}
