/// <summary>
/// Holds the game's user-facing text as public static string fields that other code reads by name.
/// Several messages are split into a _1 and a _2 half, or into fragments with a leading or trailing
/// space, so that a number can be concatenated between or beside them. The fields are static but
/// not readonly, so a value assigned at runtime changes the text for every later reader.
/// </summary>
public static class StringConstants
{
    /// <summary>
    /// The embedded newline makes the text render on two lines, with "Please wait..." on the
    /// second.
    /// </summary>
    public static string ITUNE_WAITING = "Waiting for response from server.\nPlease wait...";
    public static string PROCESSING_REQUEST = "Processing your request.\nPlease wait...";
    public static string NETWORK_ERROR = "Network Error! Please check your Internet connection and try again.";
    /// <summary>
    /// The trailing space lets a following fragment join directly: CONGRATULATIONS + AWARDED + 3 +
    /// SPIN_TOKENS gives "Congratulations! you have been awarded 3 Spin Tokens."
    /// </summary>
    public static string CONGRATULATIONS = "Congratulations! ";
    /// <summary>
    /// The leading space separates it from a preceding number, so 50 + XP yields "50 XP".
    /// </summary>
    public static string XP = " XP";
    public static string COINS_ADDITION = " coins have been added to your Coin Bank";
    public static string TRANSACTION_DELAY = "The transaction will be processed in the background.";
    /// <summary>
    /// Same text as COINS_ADDITION except for the closing full stop.
    /// </summary>
    public static string SPONSORED_VIDEO = " coins have been added to your Coin Bank.";
    public static string NO_VIDEO = "No video is currently available. Try again later.";
    public static string AWARDED = "you have been awarded ";
    public static string SPIN_TOKENS = " Spin Tokens.";
    public static string SIDE_WALL_DURATION_INCREASED = "the duration of side walls has been increased.";
    public static string SIDE_WALL_COUNT_INCREASED = "Side Wall count has been increased.";
    public static string COINS_ADDED_TO_COIN_SHOWER = " more coins have been added to Coin Shower.";
    public static string NEW_COIN_WILL_CHANGE_TO_SILVER = "new coins will sometimes change to Silver Coins.";
    /// <summary>
    /// The percentage is fixed in the text, and no number is inserted into it.
    /// </summary>
    public static string THIRTY_PERCENT_COIN_CHANGED_TO_SILVER = "30% coins have been changed to Silver Coins.";
    /// <summary>
    /// Ends with a space and no value, so a limit appended after it reads, for example, "...has
    /// been increased to 200".
    /// </summary>
    public static string COIN_BANK_LIMIT_HAVE_INCREASED_TO = "your Coin Bank limit has been increased to ";
    public static string OOPS_UNABLE_TO_LOAD_GAME = "Oops! Unable to load game.";
    public static string MAGIC_REFILL = "Your Coin Bank is full again by magic and more prizes are waiting for you!";
    public static string WELCOME_MESSAGE = "Welcome to Carnival Coin Dozer";
    public static string COIN_RECEIVED = "While you were away you received ";
    public static string BANK_FULL = "You already have more coins than your Coin Bank can hold.";
    public static string LEVEL_UP_MSG = "Congratulations, you have leveled up and earned +1 coin in your Coin Bank refill limit.";
    /// <summary>
    /// These level-up messages have no placeholder and are complete as written.
    /// </summary>
    public static string WALL_COIN_MSG = "Congratulations, you have level up and earned a Wall Coin";
    public static string COIN_SHOWER_MSG = "Congratulations, you have level up and earned a Coin Shower";
    public static string GIANT_COIN_MSG = "Congratulations, you have level up and earned a Giant Coin";
    public static string SILVER_COIN_MSG = "Congratulations, you have level up and earned Silver Coin";
    public static string LUCKY_COIN_MSG = "Congratulations, you have level up and earned Lucky Coin";
    public static string PRIZE_REDEEM_NOTIFY = "Your Prize Set is near to completion, come and play the game.";
    public static string GIANT_COIN_SHOWER = " coins will shower with giant coins";
    /// <summary>
    /// Combined with a number and COINS: WATCH_VUNGLE_VIDEO + 100 + COINS gives "watch video to get
    /// 100 Coins".
    /// </summary>
    public static string WATCH_VUNGLE_VIDEO = "watch video to get ";
    public static string COINS = " Coins";
    public static string NO_DAILY_CHALLENGE = "There is no challenge for today. Keep checking and you will find one soon!";
    public static string DAILY_CHALLENGE_CLAIMED = "You have already claimed the reward for today. Come back tomorrow for another challenge.";
    public static string DAILY_CHALLENGE_NOTIFY = "Your Daily Challenge is waiting for you. Come, play the game to complete this challenge.";
    public static string WAITING_SERVER = "Waiting for response from server";
    public static string ANDROID_IAP_CONSUME_FAILED = "Purchase failed. Please contact support@dozer-studio.example";
    public static string IN_APP_PURCHASE_FAILED_ON_SERVER = "We could not verify the transaction. Please contact support@dozer-studio.example";

    public static string LEVEL_UP_MSG_1 = "Hurrah! I’ve moved up to level ";
    public static string LEVEL_UP_MSG_2 = " in Carnival Coin Dozer.\nIt’s a whole lot fun! Come, play this game and experience the thrill.";
    /// <summary>
    /// The trailing space leaves room for a level number appended after it, as in "Achieved Level
    /// 7".
    /// </summary>
    public static string LEVEL_UP_CAPTION = "Achieved Level ";

    /// <summary>
    /// Pairs with REWARD_COIN_MSG_2, and the coin count goes between the two halves.
    /// </summary>
    public static string REWARD_COIN_MSG_1 = "I just received ";
    public static string REWARD_COIN_MSG_2 = " coins in Carnival Coin Dozer.\nNow that’s a great start for the day. Check it out for yourself and well, you won’t be short of coins if you play smartly.";

    public static string REWARD_SLOT_CARD_MSG_1 = "I just got ";
    public static string REWARD_SLOT_CARD_MSG_2 = " Slot Machine Token in Carnival Coin Dozer.";
    
    public static string REWARD_SIDE_WALL_MSG = "Wall activation time in Carnival Coin Dozer has been increased for me. That’s fantastic!\nThose walls will stay up longer and give me more chances to grab all of those coins.";
    
    /// <summary>
    /// Pairs with REWARD_COINS_FOR_GIANT_MSG_2 around the extra coin amount, and the second half
    /// starts with a space so the number stays separated.
    /// </summary>
    public static string REWARD_COINS_FOR_GIANT_MSG_1 = "Cheers! I will now get ";
    public static string REWARD_COINS_FOR_GIANT_MSG_2 = " extra coins on banking Giant Coin in Carnival Coin Dozer.\nCoins in affluence! You know, you must play Carnival Coin Dozer with me for a coin daze.";
    
    public static string REWARD_COINS_FOR_SHOWER_MSG_1 = "Cheers! I now have ";
    public static string REWARD_COINS_FOR_SHOWER_MSG_2 = " more coins in coin shower in Carnival Coin Dozer.\nCoin showers sound delightful, don’t they? Join me in this game for a treat.";
    
    public static string REWARD_SILVER_RATE_MSG = "Woah! Now some of my coins will turn into silver coins automatically in Carnival Coin Dozer.\nI bet you want the same, don’t you?";
    
    /// <summary>
    /// Pairs with REWARD_COIN_BANK_LIMIT_MSG_2 around the new limit value.
    /// </summary>
    public static string REWARD_COIN_BANK_LIMIT_MSG_1 = "I’ve finally touched the ";
    public static string REWARD_COIN_BANK_LIMIT_MSG_2 = " coin limit for the Coin Bank in Carnival Coin Dozer.\nJump in now to catch up with me!";
    
    public static string REWARD_SIDE_WALL_ACITVATE_MSG = "I managed to get side walls activated in Carnival Coin Dozer. Cool, isn’t it!\nThis one spurs me to play like crazy. Don’t believe me? Play this game and I bet you won’t waste a single second of Side Walls.";
    
    public static string REWARD_REGULAR_TO_SILVER_30_MSG = "Whew! I have converted 30% coins to silver coins in Carnival Coin Dozer.\nYou’ve got to give it a shot to savvy the conversion of bronze to silver.";
    
    public static string PRIZE_REDEEM_CAPTION = "Prize Redeem";

    public static string DAILY_CHALLENGE_CAPTION = "Challenge Clamor";
    /// <summary>
    /// Ends with a space so the reward text can follow directly. DAILY_CHALLENGE_CTA begins with a
    /// newline, so appending it afterwards starts the invitation on a new line.
    /// </summary>
    public static string DAILY_CHALLENGE_MSG = "Ho-ho! I completed today’s challenge in Carnival Coin Dozer and bagged ";
    public static string DAILY_CHALLENGE_CTA = "\nCome, take a shot at these challenges and enjoy the rewards.";
}
