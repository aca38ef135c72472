using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI words in English, Korean and Japanese, the three languages the toggles offer. A plain class
/// rather than a MonoBehaviour: it is created on the first GetInstance and kept from then on. The
/// start language is the saved one, else English; any language other than Korean or Japanese shows
/// the English words.
/// </summary>
public class LanguageManager
{
	private static LanguageManager m_Instance = null;

	private SystemLanguage m_Language = SystemLanguage.English;

	/// <summary>
	/// key -> { English, Korean, Japanese }
	/// </summary>
	private static readonly Dictionary<string, string[]> m_WordTable = new Dictionary<string, string[]>()
	{
		// 공통
		{ "#Yes_Text",						new string[] { "Yes", "예", "はい" } },
		{ "#Exit_Text",						new string[] { "Do you want to quit the game?", "게임을 종료하시겠습니까?", "ゲームを終了しますか？" } },
		{ "#Language",						new string[] { "Language", "언어", "言語" } },

		// 튜토리얼
		{ "#Touch",							new string[] { "Touch", "터치", "タッチ" } },
		{ "#Drag",							new string[] { "Drag", "드래그", "ドラッグ" } },

		// 스테이지
		{ "#Title_StageUnlock",				new string[] { "Collect stars to unlock!", "별을 모아 잠금을 해제하세요!", "星を集めてロックを解除しよう！" } },

		// 새 블록
		{ "#NewObject_Title",				new string[] { "New Block!", "새로운 블록!", "新しいブロック！" } },
		{ "#NewObject_Normal_BLock",		new string[] { "A basic block. Place it to guide the marble to the goal.", "기본 블록입니다. 배치해서 구슬을 골인 지점으로 이끌어 주세요.", "基本のブロックです。置いてビー玉をゴールへ導きましょう。" } },
		{ "#NewObject_Cross_BLock",			new string[] { "A cross that keeps spinning while the marble rolls.", "구슬이 굴러가는 동안 계속 회전하는 십자 블록입니다.", "ビー玉が転がる間、回り続ける十字ブロックです。" } },
		{ "#NewObject_Curve_BLock",			new string[] { "A curved block that smoothly bends the marble's path.", "구슬의 방향을 부드럽게 바꿔 주는 곡선 블록입니다.", "ビー玉の向きをなめらかに変えるカーブブロックです。" } },
		{ "#NewObject_Spring_BLock",		new string[] { "A spring that launches the marble when it lands on it.", "구슬이 닿으면 힘차게 튕겨 내는 스프링입니다.", "ビー玉が触れると勢いよく跳ね飛ばすバネです。" } },
		{ "#NewObject_L_90_BLock",			new string[] { "An L-shaped block that turns the marble by 90 degrees.", "구슬의 방향을 90도로 꺾어 주는 L자 블록입니다.", "ビー玉の向きを90度変えるL字ブロックです。" } },
		{ "#NewObject_4_BLock",				new string[] { "A four-sided block. Turn it to find the best angle.", "네 방향 블록입니다. 돌려서 알맞은 각도를 찾아보세요.", "四方向のブロックです。回して一番いい角度を見つけましょう。" } },
		{ "#NewObject_Switch_BLock",		new string[] { "A switch. When the marble presses it, something in the stage moves.", "스위치입니다. 구슬이 누르면 스테이지의 장치가 움직입니다.", "スイッチです。ビー玉が押すとステージの仕掛けが動きます。" } },
		{ "#NewObject_C_BLock",				new string[] { "A C-shaped block that catches the marble and sends it back.", "구슬을 받아서 되돌려 보내는 C자 블록입니다.", "ビー玉を受け止めて折り返すC字ブロックです。" } },
		{ "#NewObject_SpeedArea_BLock",		new string[] { "A speed zone that makes the marble roll faster.", "구슬을 더 빠르게 굴러가게 하는 가속 구역입니다.", "ビー玉を加速させるスピードエリアです。" } },
		{ "#NewObject_L_Curve_BLock",		new string[] { "A curved L block that carries the marble around the corner.", "구슬을 모서리 너머로 이끄는 곡선 L자 블록입니다.", "ビー玉を角の向こうへ運ぶカーブL字ブロックです。" } },
		{ "#NewObject_Domino_BLock",		new string[] { "Dominoes! Knock one over and the whole row falls.", "도미노입니다! 하나를 쓰러뜨리면 줄줄이 넘어갑니다.", "ドミノです！一つ倒すと次々に倒れます。" } },
		{ "#NewObject_Marble_BLock",		new string[] { "Another marble. Hit it to send it rolling.", "또 하나의 구슬입니다. 부딪혀서 굴려 보세요.", "もう一つのビー玉です。ぶつけて転がしましょう。" } },
		{ "#NewObject_L_BLock",				new string[] { "An L-shaped block that swings when the marble hits it.", "구슬이 부딪히면 흔들리는 L자 블록입니다.", "ビー玉が当たると揺れるL字ブロックです。" } },
		{ "#NewObject_Out_Circle_BLock",	new string[] { "A circle. The marble rolls around its outside.", "원형 블록입니다. 구슬이 바깥쪽을 따라 굴러갑니다.", "円形ブロックです。ビー玉が外側に沿って転がります。" } },
		{ "#NewObject_In_Circle_BLock",		new string[] { "A circle. The marble rolls around its inside.", "원형 블록입니다. 구슬이 안쪽을 따라 돌아갑니다.", "円形ブロックです。ビー玉が内側に沿って回ります。" } },
		{ "#NewObject_Piano_BLock",			new string[] { "Piano keys that play a note as the marble rolls over them.", "구슬이 지나가면 소리를 내는 피아노 건반입니다.", "ビー玉が通ると音が鳴るピアノの鍵盤です。" } },
		{ "#NewObject_Teleport_BLock",		new string[] { "A teleporter. The marble goes in one pad and comes out of the other.", "순간이동 장치입니다. 구슬이 한쪽으로 들어가면 다른 쪽으로 나옵니다.", "テレポーターです。ビー玉が片方に入ると、もう片方から出てきます。" } },
		{ "#NewObject_Gravity_BLock",		new string[] { "A gravity switch. Touch it and gravity turns upside down.", "중력 스위치입니다. 닿으면 중력이 거꾸로 바뀝니다.", "重力スイッチです。触れると重力が逆さまになります。" } },

		// 결과
		{ "#Result_CandBonus",				new string[] { "Candy Bonus", "사탕 보너스", "キャンディボーナス" } },
		{ "#Result_Retry",					new string[] { "Retry Bonus", "재시도 보너스", "リトライボーナス" } },
		{ "#Result_BestScore",				new string[] { "Best Score!", "최고 점수!", "ベストスコア！" } },

		// 리뷰
		{ "#Review_Text",					new string[] { "Enjoying the game? Please leave us a review!", "게임이 재미있으신가요? 리뷰를 남겨 주세요!", "ゲームを楽しんでいますか？ぜひレビューをお願いします！" } },
		{ "#ReviewButton_Text",				new string[] { "Review", "리뷰 쓰기", "レビューする" } },

		// 상점
		{ "#Title_Hint",					new string[] { "Hint", "힌트", "ヒント" } },
		{ "#Text_Hint",						new string[] { "A hint shows where to place the blocks.", "힌트를 사용하면 블록을 놓을 자리를 알려 줍니다.", "ヒントを使うとブロックを置く場所がわかります。" } },
		{ "#Title_BuyComplete",				new string[] { "Purchase Complete!", "구매 완료!", "購入完了！" } },
		{ "#Title_ItemBoxComplete",			new string[] { "You got items!", "아이템 획득!", "アイテムゲット！" } },
		{ "#ShopLoding_Text",				new string[] { "Processing your purchase...", "구매를 진행하는 중입니다...", "購入処理中です..." } },
		{ "#BuyFailed_Text",				new string[] { "The purchase failed. Please try again.", "구매에 실패했습니다. 다시 시도해 주세요.", "購入に失敗しました。もう一度お試しください。" } },
		{ "#Restore",						new string[] { "Restore", "구매 복원", "購入復元" } },
		{ "#RestoreLoding_Text",			new string[] { "Restoring purchases...", "구매 내역을 복원하는 중입니다...", "購入を復元しています..." } },
		{ "#RestoreComplete_Text",			new string[] { "Your purchases have been restored.", "구매 내역이 복원되었습니다.", "購入が復元されました。" } },
	};

	/// <summary>
	/// get LanguageManager instance
	/// </summary>
	public static LanguageManager GetInstance()
	{
		if(m_Instance == null)
		{
			// Created lazily the first time it is asked for.
			m_Instance = new LanguageManager();
		}

		return m_Instance;
	}

	/// <summary>
	/// The saved language is its SystemLanguage name; a missing or unknown value leaves English.
	/// </summary>
	private LanguageManager()
	{
		string _language = DataManager.Shard.Load_Data("Language");
		SystemLanguage _saved;
		if(_language != null && System.Enum.TryParse<SystemLanguage>(_language, out _saved))
		{
			m_Language = _saved;
		}
	}

	public SystemLanguage GetLanguage()
	{
		return m_Language;
	}

	/// <summary>
	/// Changes the language and saves it. Labels already on screen keep their text; the caller
	/// reloads the scene to fetch them again.
	/// </summary>
	public void SetLanguage(SystemLanguage lang)
	{
		m_Language = lang;
		DataManager.Shard.Save_Data("Language", lang.ToString());
	}

	/// <summary>
	/// The word for key in the current language; an unknown key comes back as the key itself.
	/// </summary>
	public string GetWord(string key)
	{
		string[] _words;
		if(key == null || !m_WordTable.TryGetValue(key, out _words))
		{
			return key;
		}

		int _column = 0;
		if(m_Language == SystemLanguage.Korean)
		{
			_column = 1;
		}
		else if(m_Language == SystemLanguage.Japanese)
		{
			_column = 2;
		}

		return _words[_column];
	}
}
