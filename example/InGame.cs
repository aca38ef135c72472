/*
 * Builds the in-game scene as a tree of named GameObjects, most of them under "UI Root", and hands
 * each script the references it reads from its fields. InGame creates the cameras, the selection
 * panel, the touch controller, the play controls, the popups and the item buttons itself. It
 * leaves the shop, the result screen and the tutorial to Shop, Result and Tutorial. One set of
 * purchase popups is shared by the shop and the item box, and one shop by the hint, magnet and
 * shop buttons. InGame_Manager is added last, once every object it is given exists.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The in-game scene and the prefabs that the scripts load from Resources: one generic level and palette
	/// for every stage and mission, the missions' hints and the magnet effect.
	/// </summary>
	public static partial class Scenes
	{
		static void InGame()
		{
			SceneChange();
			Camera camera = MainCamera();
			// An orthographic size is half the view's height, so the main camera sees 4.8 world
			// units from top to bottom; the UI camera copies the value so both cameras share one
			// scale.
			camera.orthographicSize = 2.4f;
			SpriteRenderer bgLine = Go("BG_Line").AddComponent<SpriteRenderer>();
			GameObject ui = Go("UI Root");
			Camera uiCamera = Go("UI Camera", ui).AddComponent<Camera>();
			uiCamera.orthographicSize = camera.orthographicSize;

			GameObject listRoot = Go("UI_ObjectList", ui);
			GameObject useRoot = Go("Use_BlockList");
			useRoot.AddComponent<Use_ObjectList_Manager>();

			// The selection panel sits at (-10000, -10000) under UI Root, far outside that view,
			// yet stays active; its circle, arrows and close button are its children and move with
			// it.
			GameObject select = Go("Select_UI", ui, -10000f, -10000f);
			Select_Interface selectInterface = select.AddComponent<Select_Interface>();
			select.AddComponent<Animator>();
			selectInterface.m_PanelObject = select;
			selectInterface.m_GridLine = Go("GridLine", ui);
			selectInterface.m_Circle = Go("Select_Circle", select).transform;
			selectInterface.m_Arrow_1 = Go("Select_Arrow_1", select).transform;
			selectInterface.m_Arrow_2 = Go("Select_Arrow_2", select).transform;
			selectInterface.m_Close = Go("Select_Close", select).transform;

			// The camera-move holder starts inactive, with its left and right buttons 4 units
			// either side of its origin. The same two objects go to Select_Interface as transforms
			// and to the TouchController below as objects.
			GameObject moveUI = Go("CameraMove_UI", ui, false);
			GameObject left = Go("Button_CameraLeft", moveUI, -4f, 0f);
			GameObject right = Go("Button_CameraRight", moveUI, 4f, 0f);
			selectInterface.m_ScreenArrowLeft = left.transform;
			selectInterface.m_ScreenArrowRight = right.transform;
			GameObject cameraPlayer = Go("CameraPlayer", ui, false);
			Go("Button_CameraPlayer", cameraPlayer).AddComponent<UI_Button_CameraPlayer>();

			// TouchController receives the very objects built above (the select panel, the
			// camera-move buttons and the camera-player holder), so it and Select_Interface act on
			// shared instances.
			TouchController touch = Go("TouchController").AddComponent<TouchController>();
			touch.m_MainCamera = camera.transform;
			touch.m_UICamera = uiCamera;
			touch.m_SelectUI = select.transform;
			touch.m_CameraMoveUI = moveUI;
			touch.m_CameraMoveLeft = left;
			touch.m_CameraMoveRight = right;
			touch.m_BUtton_CameraPlayer = cameraPlayer;

			// PlayIcon starts active and RePlayIcon inactive; the Button_Play object itself is
			// also passed to Result as the result screen's play button.
			GameObject playButton = Go("Button_Play", ui);
			UI2DSprite play = Sprite2D("Play", playButton);
			UI2DSprite playShadow = Sprite2D("Play_Shadow", playButton);
			GameObject playIcon = Go("PlayIcon", playButton);
			GameObject replayIcon = Go("RePlayIcon", playButton, false);
			UI_Pause pause = Go("Panel_Pause", ui, false).AddComponent<UI_Pause>();
			GameObject notReady = Go("NotReadyBox", ui, false);
			UI_MissionFont missionFont = Go("Mission_Font", ui).AddComponent<UI_MissionFont>();
			// The label starts white with alpha 0, so it is fully transparent until its color
			// changes; the result screen's mission font gets no such color.
			missionFont.m_Font = missionFont.gameObject.AddComponent<UILabel>();
			missionFont.m_Font.color = new Color(1f, 1f, 1f, 0f);

			UI_Popup_NewObject newObject = Popup<UI_Popup_NewObject>("Popup_NewObject", ui);
			newObject.m_Title = Label("NewObject_Title", newObject.gameObject);
			newObject.m_Text = Label("NewObject_Text", newObject.gameObject);
			// Eighteen inactive children, NewObject_0 to NewObject_17, are appended in order, so
			// list index i holds NewObject_i.
			for (int i = 0; i < 18; i++) newObject.m_NewObjectList.Add(Go("NewObject_" + i, newObject.gameObject, false));

			UI_Popup_BuyLoding loading;
			UI_Popup_BuyFailed failed;
			UI_Popup_BuyInapp inapp;
			// The three purchase popups are built once here; the shop gets all three and the item
			// box gets the in-app one.
			PurchasePopups(ui, out loading, out failed, out inapp);
			UI_Popup_Shop shop = Shop(ui, loading, failed, inapp);

			UI_Button_Hint hint = Go("Button_Hint", ui).AddComponent<UI_Button_Hint>();
			hint.m_Count = Label("Hint_Count", Go("HintCount", hint.gameObject));
			hint.m_UI_Popup_Shop = shop;
			UI_Button_Magnetic magnet = Go("Button_Magnet", ui).AddComponent<UI_Button_Magnetic>();
			magnet.m_Count = Label("Magnet_Count", Go("MagnetCount", magnet.gameObject));
			magnet.m_UI_Popup_Shop = shop;
			Go("Button_Shop", ui).AddComponent<UI_Button_Shop>().m_UI_Popup_Shop = shop;

			GameObject itemBoxObject = Go("Button_ItemBox", ui);
			UI_Button_ItemBox itemBox = itemBoxObject.AddComponent<UI_Button_ItemBox>();
			itemBoxObject.AddComponent<Animator>();
			itemBoxObject.AddComponent<ItemBox>();
			itemBox.m_TimeLabel = Label("ItemBox_Time", itemBoxObject);
			itemBox.m_TimeLabelShadow = Label("ItemBox_TimeShadow", itemBoxObject);
			itemBox.m_CountObject = Go("ItemBox_CountObject", itemBoxObject, false);
			itemBox.m_CountLabel = Label("ItemBox_Count", itemBox.m_CountObject);
			itemBox.m_CountLabelShadow = Label("ItemBox_CountShadow", itemBox.m_CountObject);
			itemBox.m_UI_Popup_BuyInapp = inapp;

			UI_InGame_CandyList candyList = Go("UI_InGame_CandyList", ui).AddComponent<UI_InGame_CandyList>();
			// Candy_Icon_1 to Candy_Icon_3 start inactive and land at indices 0 to 2, each with
			// its own Animator.
			for (int i = 1; i <= 3; i++) candyList.m_CandyList.Add(Go("Candy_Icon_" + i, candyList.gameObject, false).AddComponent<Animator>());

			// Result needs the object list root, the play button and the camera-player holder, so
			// it runs after all three exist.
			Result(ui, listRoot, playButton, cameraPlayer);
			Transform tutorial = Tutorial(ui);

			InGame_Manager manager = Go("InGame_Manager").AddComponent<InGame_Manager>();
			manager.m_MainCamera = camera;
			manager.m_UICamera = uiCamera;
			manager.m_BG_Line = bgLine;
			manager.m_UI_ObjectListRoot = listRoot.transform;
			// BlockPrefabs builds a new list on each call; the placeable block kinds reach the
			// manager here.
			manager.m_ObjectPrefabList = BlockPrefabs();
			manager.m_Use_BlockListRoot = useRoot.transform;
			manager.m_SelectUI = select.transform;
			manager.m_GridUI = Go("Grid_UI", ui);
			manager.m_Button_Play = play;
			manager.m_Button_Play_Shadow = playShadow;
			manager.m_PlayIcon = playIcon;
			manager.m_RePlayIcon = replayIcon;
			manager.m_Button_CameraPlayer = cameraPlayer;
			manager.m_UI_Pause = pause;
			manager.m_TutorialPanel = tutorial;
			manager.m_NewObjectPopup = newObject.gameObject;
			manager.m_NotReadyBox = notReady;
		}

		/// <summary>
		/// Builds the shop popup with its two tabs: Shop_Hint starts active and Shop_Magnetic
		/// inactive, and each has an inactive Infinite icon. The current hint and magnet counts are
		/// labels nested in their own holders. The purchase popups come from the caller, so they
		/// are the shared ones, not new ones.
		/// </summary>
		static UI_Popup_Shop Shop(GameObject ui, UI_Popup_BuyLoding loading, UI_Popup_BuyFailed failed, UI_Popup_BuyInapp inapp)
		{
			UI_Popup_Shop shop = Popup<UI_Popup_Shop>("Popup_Shop", ui);
			GameObject go = shop.gameObject;
			shop.m_Hint = Sprite2D("Tab_Hint", go);
			shop.m_Magnetic = Sprite2D("Tab_Magnetic", go);
			UI_Shop_Hint shopHint = Go("Shop_Hint", go).AddComponent<UI_Shop_Hint>();
			shopHint.m_Title = Label("Shop_Hint_Title", shopHint.gameObject);
			shopHint.m_Text = Label("Shop_Hint_Text", shopHint.gameObject);
			shopHint.m_Buttons = Go("Shop_Hint_Buttons", shopHint.gameObject);
			shopHint.m_IconInfinite = Go("Shop_Hint_Infinite", shopHint.gameObject, false);
			UI_Shop_Magnetic shopMagnetic = Go("Shop_Magnetic", go, false).AddComponent<UI_Shop_Magnetic>();
			shopMagnetic.m_Buttons = Go("Shop_Magnetic_Buttons", shopMagnetic.gameObject);
			shopMagnetic.m_IconInfinite = Go("Shop_Magnetic_Infinite", shopMagnetic.gameObject, false);
			shop.m_Shop_Hint = shopHint.gameObject;
			shop.m_Shop_Magnetic = shopMagnetic.gameObject;
			shop.m_HintCurCount = Label("Shop_Hint_Count", Go("Shop_HintCount", go));
			shop.m_MagneticCurCount = Label("Shop_Magnetic_Count", Go("Shop_MagneticCount", go));
			shop.m_UI_Popup_BuyLoding = loading;
			shop.m_UI_Popup_BuyFailed = failed;
			shop.m_UI_Popup_BuyInapp = inapp;
			return shop;
		}

		/// <summary>
		/// Builds the result screen and the review popup; Result and its Result_Buttons child both
		/// start inactive. The loop fills the animator and particle lists in step, so index 0 of
		/// each belongs to candy 1. The mission font here has m_isResult set and no color assigned.
		/// The review button and the result controller hold the same review popup.
		/// </summary>
		static void Result(GameObject ui, GameObject objectBar, GameObject playButton, GameObject cameraPlayer)
		{
			UI_Result_Controller result = Go("UI_Result_Controller", ui).AddComponent<UI_Result_Controller>();
			result.m_Result = Go("Result", ui, false);
			result.m_ButtonList = Go("Result_Buttons", result.m_Result, false);
			result.m_ObjectBar = objectBar;
			result.m_PlayButton = playButton;
			result.m_CameraPlayerButton = cameraPlayer;
			for (int i = 1; i <= 3; i++)
			{
				result.m_CandyIcon_AnimatorList.Add(Go("Result_Candy_" + i, result.m_Result).AddComponent<Animator>());
				result.m_CandyIcon_ParticleList.Add(Go("Result_Candy_Particle_" + i, result.m_Result, false));
			}
			result.m_Particle = Go("Result_Particle", result.m_Result, false);
			result.m_BonusText = Label("Result_BonusText", result.m_Result);
			result.m_BonusText_Score = Label("Result_BonusScore", result.m_Result);
			result.m_ScoreText = Label("Result_Score", result.m_Result);
			result.m_VideoBackButton = Sprite2D("Result_VideoBack", result.m_ButtonList);
			result.m_VideoBack_ShadowButton = Sprite2D("Result_VideoBackShadow", result.m_ButtonList);
			UI_MissionFont font = Go("Result_MissionFont", result.m_Result).AddComponent<UI_MissionFont>();
			font.m_Font = font.gameObject.AddComponent<UILabel>();
			font.m_isResult = true;

			UI_Popup_Review review = Popup<UI_Popup_Review>("Popup_Review", ui);
			review.m_Label = Label("Review_Label", review.gameObject);
			UI_Button_Review reviewButton = Go("Button_Review", review.gameObject).AddComponent<UI_Button_Review>();
			reviewButton.m_Label = Label("ReviewButton_Label", reviewButton.gameObject);
			reviewButton.m_UI_Popup_Review = review;
			result.m_ReivewPopup = review;
		}

		/// <summary>
		/// Builds the tutorial panel, which is active, while everything in it hangs under
		/// Tutorial_Panel_GameObject, which starts inactive. The hand and black-circle anchors both
		/// start 300 units below the inner object's origin, each with a UIAnchor. Arts gives four
		/// mask sprites, Tuto_Mask_1 to Tuto_Mask_4, and two hand sprites. The panel's transform is
		/// returned for InGame_Manager's m_TutorialPanel.
		/// </summary>
		static Transform Tutorial(GameObject ui)
		{
			GameObject panel = Go("Tutorial_Panel", ui);
			Tuto_Controller tuto = panel.AddComponent<Tuto_Controller>();
			GameObject inner = Go("Tutorial_Panel_GameObject", panel, false);
			tuto.m_TutoMaskPanel = Go("Tuto_Mask", inner).AddComponent<UIPanel>();
			GameObject handAnchor = Go("Hand_Anchor", inner, 0f, -300f);
			handAnchor.AddComponent<UIAnchor>();
			tuto.m_HandAnchor = handAnchor.transform;
			tuto.m_Hand = Sprite2D("Hand", handAnchor).transform;
			tuto.m_HandText = Label("Hand_Text", handAnchor);
			GameObject circleAnchor = Go("BlackCircle_Anchor", inner, 0f, -300f);
			circleAnchor.AddComponent<UIAnchor>();
			tuto.m_BlackCircleAnchor = circleAnchor.transform;
			tuto.m_MaskSpriteList = Arts("Tuto_Mask", 4);
			tuto.m_HandSpriteList = Arts("Tuto_Hand", 2);
			tuto.m_Hint_BlockList.Add(Engine.MakeAsset(() => Go("Tuto_HintBlock")));
			GameObject talk = Go("Tuto_TalkBox", inner, false);
			talk.AddComponent<UI_PlayTalkText>().m_Text = Label("Tuto_TalkText", talk);
			tuto.m_TutoTalkBox = talk;
			return panel.transform;
		}
	}
}
