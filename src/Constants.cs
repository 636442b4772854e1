/*
 * Holds game-wide settings as public static fields: a debug flag, build numbers, server and
 * Facebook page URLs, string identifiers, and numeric codes for coin, prize, task, reward, device
 * and dialog types. The fields are static but neither const nor readonly, so any code can reassign
 * them at run time and every reader then sees the new value. The two package names are read from
 * ConstantsHelper once, when Constants is first initialized, and do not follow later changes
 * there.
 */
using System;

public static class Constants
{
	public static int REVISION_NO = 0;

	/// <summary>
	/// NO_ITEM_TYPE and REWARD_COIN have no initializer, so both hold 0 until some code assigns
	/// them.
	/// </summary>
	public static int NO_ITEM_TYPE;

	public static int REWARD_COIN;

	/// <summary>
	/// DEBUG only gates the Debug.Log calls in ApsalarEvents; those handlers still send their
	/// events when it is false.
	/// </summary>
	public static bool DEBUG = true;

	// BUild Version
	public static int BUILD_VERSION = 1;

	// Release version 
	public static int RELEASE_VERSION = 4;

	// PROD SETTINGS
	public static bool LoadLevel = true; // in prod code use this true
    /// <summary>
    /// The level-up, coin and prize redeem URLs below repeat this host as literal text instead of
    /// being built from BASE_URL, so changing BASE_URL alone does not move them.
    /// </summary>
    public static string BASE_URL = "http://backend-live.example";

	// Market place constants
	public static string ANDROID_PACKAGE_NAME = ConstantsHelper.ANDROID_PACKAGE_NAME;
	/// <summary>
	/// When this equals ANDROID_PACKAGE_NAME, CoinShopEvents.PurchaseCoins takes the branch that
	/// skips the store-ready check.
	/// </summary>
	public static string AMAZON_PACKAGE_NAME = ConstantsHelper.AMAZON_PACKAGE_NAME;

	/// <summary>
	/// Each page URL carries its request as percent-encoded JSON in the param value (%22 is a
	/// double quote), naming a type, a method and an opaque resource id.
	/// </summary>
	public static string FACEBOOK_LEVEL_UP_URL =
		"http://backend-live.example/ac?param={%22type%22:%22SGSResourceStore%22,%22method%22:%22viewResource%22,%22resource%22:%22ahFzfmNvaW4tZG96ZXItcHJvZHIVCxINUmVzb3VyY2VTdG9yZRjemAoM%22}";
	public static string FACEBOOK_KIIP_COIN_URL = 
		 "http://backend-live.example/ac?param={%22type%22:%22SGSResourceStore%22,%22method%22:%22viewResource%22,%22resource%22:%22ahFzfmNvaW4tZG96ZXItcHJvZHIVCxINUmVzb3VyY2VTdG9yZRjt5goM%22}";
	public static string FACEBOOK_PRIZE_REDEEM_URL =
		 "http://backend-live.example/ac?param={%22type%22:%22SGSResourceStore%22,%22method%22:%22viewResource%22,%22resource%22:%22ahFzfmNvaW4tZG96ZXItcHJvZHIVCxINUmVzb3VyY2VTdG9yZRiH3woM%22}";

	// DAILY REWARDS
	public static string FACEBOOK_PRIZE_DAILY_REWARD_URL = 
		"http://backend-test.example/ac?param={%22type%22:%22SGSResourceStore%22,%22method%22:%22viewResource%22,%22resource%22:%22ag9zfmNvaW4tZG96ZXItcWFyFQsSDVJlc291cmNlU3RvcmUYrcMwDA%22,%22skin%22:%221%22}";
	/// <summary>
	/// The daily reward URLs add a skin field to the same JSON request.
	/// </summary>
	public static string FACEBOOK_COIN_DAILY_REWAD_URL = 
		"http://backend-test.example/ac?param={%22type%22:%22SGSResourceStore%22,%22method%22:%22viewResource%22,%22resource%22:%22ag9zfmNvaW4tZG96ZXItcWFyFQsSDVJlc291cmNlU3RvcmUY6aswDA%22,%22skin%22:%221%22}";
	public static string FACEBOOK_XP_DAILY_REWAD_URL = 
		"http://backend-test.example/ac?param={%22type%22:%22SGSResourceStore%22,%22method%22:%22viewResource%22,%22resource%22:%22ag9zfmNvaW4tZG96ZXItcWFyFQsSDVJlc291cmNlU3RvcmUYroEsDA%22,%22skin%22:%221%22}";
	public static string FACEBOOK_COIN_XP_DAILY_REWAD_URL = 
		"http://backend-test.example/ac?param={%22type%22:%22SGSResourceStore%22,%22method%22:%22viewResource%22,%22resource%22:%22ag9zfmNvaW4tZG96ZXItcWFyFQsSDVJlc291cmNlU3RvcmUY-qswDA%22,%22skin%22:%221%22}";
		
	/// <summary>
	/// These identifiers are matched as exact text, so editing one changes it for every reader of
	/// the field at once.
	/// </summary>
	public static string SOUND = "coindozer.menu.sound";
	public static string MUSIC = "coindozer.menu.bgmusic";
	public static string PUSH_NOTIFICATION = "coindozer.menu.pushnotification";
	public static string FB_SHARE = "coindozer.menu.fbshare";
	public static string CHANGE_SETTINGS = "coindozer.menu.changesettings";
	public static string SHOW_LEVEL_UP = "coindozer.dialog.levelup";

	// local clock
	public static string SAVE_STATE_TIME = "coindozer.date.savestatetime";
	public static string SERVER_TIME = "coindozer.date.servertime";
	public static string IS_SERVER_TIME = "coindozer.date.isservertime";
	public static string LAST_PLAY_TIME_STR = "last_play_time";
	public static string RATE_APP_DONE = "rate_app_done";

	public static string KIIP_COIN_TIME = "kiip_coin_time";
	public static string IS_KIIP_ON_TABLE = "is_kiip_on_table";
	public static string IS_KIIP_FIRST_TIME = "is_kiip_first_time";

	public static string LAUNCH_TIME = "launch_time";

	/// <summary>
	/// These three codes are 1 to 3, so they never collide with the prize codes 101 to 110 below.
	/// </summary>
	public static int COIN_TYPE = 1; // DOESNT REPRESNET THE SPECIAL COINS
	public static int PRIZE_TYPE = 2;
	public static int SPECIAL_COIN_TYPE = 3; // MEANS JUST FOR THE COLORS SPECIAL COINS WITH HEADS

	public static string RESOURCE_PATH = "Prefabs/ObjectPrefabs/";

	// Default prize types
	public static int PRIZE_TYPE_1 = 101;
	/// <summary>
	/// Default prize codes run one after another, with PRIZE_TYPE_n equal to 100 + n.
	/// </summary>
	public static int PRIZE_TYPE_2 = 102;
	public static int PRIZE_TYPE_3 = 103;
	public static int PRIZE_TYPE_4 = 104;
	public static int PRIZE_TYPE_5 = 105;
	public static int PRIZE_TYPE_6 = 106;
	public static int PRIZE_TYPE_7 = 107;
	public static int PRIZE_TYPE_8 = 108;
	public static int PRIZE_TYPE_9 = 109;
	public static int PRIZE_TYPE_10 = 110;
	// Default coin types
	public static string BASIC_COIN = "1,0";
	/// <summary>
	/// Default coin ids are text pairs of two comma-separated numbers; the first runs from 1 to 13
	/// across these fields, and the second is 0 in all of them.
	/// </summary>
	public static string SILVER_COIN = "2,0";
	public static string GIANT_COIN = "3,0";
	public static string XP15_COIN = "4,0";
	public static string XP30_COIN = "5,0";
	public static string XP45_COIN = "6,0";
	public static string BUCKET_COIN = "7,0";
	public static string LUCKY_COIN = "8,0";
	public static string SLOTS_COIN = "9,0";
	public static string SHOWER_COIN = "10,0";
	public static string WALL_COIN = "11,0";
	public static string RED_COIN = "12,0";
	public static string KIIP_COIN = "13,0";
	/// <summary>
	/// REGEN_LIMIT is text holding a single number, not a pair like the coin ids above.
	/// </summary>
	public static string REGEN_LIMIT = "1";

	/// <summary>
	/// Task types, challenge reward types and the type codes above all reuse small numbers from 1
	/// up, so a value only has meaning when it is known which group it came from.
	/// </summary>
	public static int TASK_TYPE_COIN = 1;
	public static int TASK_TYPE_SPECIAL_COIN = 2;
	public static int TASK_TYPE_PRIZE = 3;
	public static int TASK_TYPE_SHAKE_METER = 4;

	public static int CHALLENGE_REWARD_TYPE_COIN = 1;
	public static int CHALLENGE_REWARD_TYPE_XP = 2;
	public static int CHALLENGE_REWARD_TYPE_PRIZE = 3;
	public static int CHALLENGE_REWARD_TYPE_KIIP_MOMENT = 4;

	public static string WALL_ANIM = "coindozer.anim.show"; // To Animate the last coin wall
	public static string CAN_MOVE_UP = "coindozer.hud.moveup";
	public static string CAN_MOVE_down = "coindozer.hud.movedown";

	// Game limit constants
	public static int REWARD_BTCD_DOLLAR = 1; // Btc$
	/// <summary>
	/// Reward limit codes run from 1 to 9, one for each field in this group.
	/// </summary>
	public static int REWARD_SLOT_CARD = 2; // Bequest Of Slot Card
	public static int REWARD_SIDE_WALL_TIME = 3; // Bequest Of Side Wall Time
	public static int REWARD_COINS_FOR_GIANT = 4; // Bequest Of Giant Coin 
	public static int REWARD_COINS_FOR_SHOWER = 5;
	public static int REWARD_SILVER_RATE = 6;
	public static int REWARD_COIN_BANK_LIMIT = 7;
	public static int REWARD_SIDE_WALL_ACITVATE = 8;
	public static int REWARD_REGULAR_TO_SILVER_30 = 9;
	// COIN CONFIG TYPES
	public static int IPAD = 100;
	/// <summary>
	/// Device config codes are spaced by 100: IPAD 100, IPHONE 200, ANDROID 300.
	/// </summary>
	public static int IPHONE = 200;
	public static int ANDROID = 300;
	// LEVEL CONSTANTS
	public static int DEFAULT_SILVER_RATE = 16;
	/// <summary>
	/// Held as a fraction (0.3f) rather than as a whole number.
	/// </summary>
	public static float BASIC_TO_SILVER_PERCENTAGE = 0.3f;

    //Dialog Flags
    public static int WINDOW_PRIZE_CABINET = 1;
    /// <summary>
    /// Dialog flags run from 1 to 5, one for each window.
    /// </summary>
    public static int WINDOW_MENU = 2;
    public static int WINDOW_COIN_SHOP = 3;
    public static int WINDOW_FREE_COINS = 4;
    public static int WINDOW_SPECIAL_COIN = 5;
}
