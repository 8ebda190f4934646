/*
 * Holds static, process-wide game state that outlives scene changes. This covers popup and pause
 * flags, the current index for each game type, account and purchase values, and text helpers.
 * LevelBehaviors reads and writes gameType together with curReadingIndex, curPracticeIndex and
 * curLevel to carry the chosen level into the next scene. Player and User are fetched lazily on
 * first access. The helpers turn digits into Myanmar digits, build image IDs from the current game
 * type, and return the current index for an event category.
 */
using UnityEngine;
using System.Collections;
using AldaRex;

public class GlobalVariables : MonoBehaviour
{
	//GLOBALS
	public static bool bShowingChallengeBox = false;
	public static bool bShowingMoreGamesBox = false;
	public static bool bShowingPopupBox = false;
	public static bool bShowingSecondaryPopupBox = false;
	public static bool bUseWinMyanmarFont = false;
	public static bool bShowingFullVersionBox = false;
	
	public static ScreenAspectRatio aspectRatio = ScreenAspectRatio.WideScreen_16x9;
	
	//GAME VARIABLES
	public static int touchIndex = -1;
	public static float ScreenWidth = 1920;
	public static float ScreenHeight = 1080;
	public static float transitionTime = 0.5f;
	public static int curLevel = 0;
	public static MenuType lastMenu = MenuType.MainMenu;
	public static MinigameType minigameType = MinigameType.Minigame_001;
		
	public static bool bGameStarted = false;
	public static bool bGamePaused = false;
	public static bool bPlayerDead = false;
	public static bool bFruitsDestroying = false;
	public static int touchedRow = 0;
	public static int touchedCol = 0;
	public static int livesLeft = 0;

	public static PR_Telecom telecom = null;
	public static PR_IAP curIAP = null;
	public static int purchaseAmount = 1500;
	public static int curAds = 0;
	public static int curPromotions = 0;
	public static int paymentAmount;
	
	public static bool canButtonClick = true;
	public static bool bSubscribingMonthly = false;
	public static string verifyingPhoneNum = "";
	public static string curOoredooNum = "";
	public static string curBelverexNum = "";
	public static string curMPTNum = "";
	public static string temp_code = "";
	public static bool bSkipFullVersion = true;
	public static bool bActivating = false;
	public static bool bAuthorised = false;
	public static bool bUpdatedChecked = false;
	public static string dailyLoginBonusTime = "retrieving from the server";
	
	public static PR_Player _player = null;
	public static PR_User _user = null;
	public static bool bSoundMute = false;
	
	//GAME TYPES
	public static bool showRewards = false;
	public static int curReadingIndex = 0;
	public static int curPracticeIndex = 0;
	public static GameType gameType = GameType.Reading;
	
	public static Hashtable custom_data;
	public static bool bDontRefresh;
	public static string type;
	public static string[] numbersMyanmar = { "၀", "၁", "၂", "၃", "၄", "၅", "၆", "၇", "၈", "၉", "၁၀", "၁၁", "၁၂", "၁၃", "၁၄", "၁၅", "၁၆", "၁၇", "၁၈", "၁၉", "၂၀" };
	public static string myanAlphabets = "က ခ ဂ ဃ င စ ဆ ဇ စ် ည ဋ ဌ ဍ ဎ ဏ တ ထ ဒ ဓ န ပ ဖ ဗ ဘ မ ယ ရ လ ဝ သ ဟ ဠ အ";
	public static string myanUnicodeAlphabets = "က ခ ဂ ဃ င စ ဆ ဇ စျ ည ဋ ဌ ဍ ဎ ဏ တ ထ ဒ ဓ န ပ ဖ ဗ ဘ မ ယ ရ လ ဝ သ ဟ ဠ အ";
	public static Hashtable keyvalue_data;

	/// <summary>
	/// The cached value is used once set. While it is null, every access asks PR_Player.Player
	/// again.
	/// </summary>
	public static PR_Player Player {
		get {
			if (_player == null)
				_player = PR_Player.Player;
			return _player;
		}
		set { _player = value;}
	}

	/// <summary>
	/// This works like Player: while _user is null, every access asks PR_User.User again.
	/// </summary>
	public static PR_User User {
		get {
			if (_user == null)
				_user = PR_User.User;
			return _user;
		}
		set { _user = value;}
	}


	/// <summary>
	/// The parameter hides the static field of the same name. An unknown category returns an empty
	/// string. Example: with curLevel 4, "minigames" returns "4".
	/// </summary>
	public static string GetEventType(string type)
	{
		string typeName = "";
		switch(type)
		{
		case "readings":
			typeName = curReadingIndex.ToString();
			break;
		case "poems":
			typeName = curPracticeIndex.ToString();
			break;
		case "minigames":
			typeName = curLevel.ToString();
			break;
		}
		
		return typeName;
	}
	/// <summary>
	/// Each ASCII digit is swapped one character at a time, so numbers with several digits work and
	/// other characters stay unchanged. Example: index 12 becomes the Myanmar digits for 1 and 2.
	/// </summary>
	public static string ConvertToZawgyi(string strText)
	{
		
		return strText
			.Replace('0', '၀')
				.Replace('1', '၁')
				.Replace('2', '၂')
				.Replace('3', '၃')
				.Replace('4', '၄')
				.Replace('5', '၅')
				.Replace('6', '၆')
				.Replace('7', '၇')
				.Replace('8', '၈')
				.Replace('9', '၉');
	}

	/// <summary>
	/// The prefix depends on gameType, and any other type gets no prefix. Example: with Practice
	/// and arguments 3 and 7, the result is "ABCD_Small_3_7".
	/// </summary>
	public static string GetImageID(int alphabetIndex, int index)
	{
		string strID = "";

		switch (gameType) {
		case GameType.Reading:
			strID = "ABCD_Capital_";
			break;
		case GameType.Practice:
			strID = "ABCD_Small_";
			break;
		case GameType.Minigames:
			strID = "123_";
			break;
		}

		return strID + alphabetIndex.ToString () + "_" + index.ToString ();
	}

	public static int GetIndex (GameType type)
	{
		return 0;
	}
}
