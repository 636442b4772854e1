/*
 * Talks to the game server over JSON POST requests and applies the replies to PlayerPrefs and to a
 * local game.txt file. Each public Request method builds a request body and starts a coroutine
 * that waits for the reply and acts only on a status of 2000. Startup runs as a chain: the config
 * reply either starts a metadata fetch or uses cached metadata, and a metadata reply starts the
 * game-state fetch. The deviceId field resolved in Start goes into most requests.
 * serverMetaDataVersion carries the server's metadata version from the config reply to the
 * metadata reply. Start must run before any request, because it sets deviceId and the LoadingScene
 * reference that the config reply needs.
 */
using System;
using UnityEngine;
using SimpleJSON;
using System.Collections;
using System.Text;
using System.IO;
using UnityScript.Lang;

[Serializable]
public class NetworkHandler : MonoBehaviour
{
    /// <summary>
    /// Resolved in Start, where an id already stored under "dId" wins over the current device id.
    /// It is sent as deviceId in the state, save, metadata, stats and purchase requests.
    /// </summary>
    public string deviceId;
    public string serverDeviceId;
    public string gameId;
    public System.Single osV;
    /// <summary>
    /// Set in Start to the trimmed system version and only logged here; SaveGameStateRequest reads
    /// the version again itself.
    /// </summary>
    public string osVs;
    /// <summary>
    /// Taken from the same GameObject in Start. FetchGetConfigRoutine calls SetMetaData or
    /// LoadGameNetworkNotResponding on it, so that routine must not run before Start.
    /// </summary>
    private LoadingScene loadingSceneScript;
    private UpdateLoading updateLoadingScript;
    /// <summary>
    /// Written from the config reply and stored as "metaDataVersionNo" only after a metadata reply
    /// succeeds. A failed metadata fetch therefore leaves the local version behind, and the next
    /// config check asks again.
    /// </summary>
    private int serverMetaDataVersion;
    /// <summary>
    /// Starts the string fields as empty strings so they are never null before Start fills them.
    /// </summary>
    public NetworkHandler() 
    {
        deviceId = string.Empty;
        serverDeviceId = string.Empty;
        gameId = string.Empty;
        osVs = string.Empty;
    }
    public virtual void Start()
    {
        osVs = iPhoneSettings.systemVersion.Trim();
        Debug.Log("osVs : " + osVs);
        deviceId = Utility.GetDeviceId();
        Debug.Log("Device Id : " + deviceId);
        // "dId" holds the id the player was last saved under. Example: stored "A", device now "B":
        // deviceId stays "A". SaveGameStateRequest then sends A as deviceId and B as newDeviceId,
        // and a successful save rewrites dId to B.
        System.String exists = PlayerPrefs.GetString("dId");
        Debug.Log("Existing Id : " + exists);
        // An empty or matching stored id means there is nothing to carry over, so the current id
        // is recorded. Otherwise the stored id is kept in the field and in prefs.
        if (string.IsNullOrEmpty(exists) || exists.Equals(deviceId))
        {
            PlayerPrefs.SetString("dId", deviceId);
            PlayerPrefs.Save();
        }
        else
        {
            deviceId = exists;
        }
        Debug.Log("udid is: " + deviceId);
        // GameObject.Find returns null when no object named "Anchor" exists, and GetComponent on
        // that null throws. The scene must therefore contain it.
        loadingSceneScript = (LoadingScene)gameObject.GetComponent("LoadingScene");
        updateLoadingScript = (UpdateLoading)GameObject.Find("Anchor").GetComponent("UpdateLoading");
    }
    /// <summary>
    /// Fetches the server's game state. It reuses the ids from the local save file only when that
    /// file's SHA-1 matches the hash kept in prefs.
    /// </summary>
    public virtual void GetGameStateRequest()
    {
        if (Constants.DEBUG)
            Debug.Log("Network- getGameStateRequest");
        System.String url = Constants.BASE_URL + "/state";
        // These locals hide the fields of the same name, which is why the fallback below must
        // write this.deviceId explicitly.
        string deviceId = string.Empty;
        string gameId = string.Empty;
        string adId = string.Empty;
        var path = Utility.GetDocumentPath("game.txt");
        FileInfo aFile = new FileInfo(path);
        // Creating an empty file lets ReadAllText below succeed on first launch instead of
        // throwing; an empty file skips the parsing block.
        if (aFile == null || !aFile.Exists)
        {
            File.WriteAllText(path, string.Empty);
        }
        System.String jsonParam = File.ReadAllText(path);
        if (jsonParam.Length > 0)
        {
            System.String sha1Hash = Utility.SHA1_Sum(jsonParam);
            // Content that does not match the hash in "GameSHA-1Hash" is ignored completely. In
            // that case deviceId, gameId and adId all stay empty.
            if (PlayerPrefs.GetString("GameSHA-1Hash").Equals(sha1Hash))
            {
                JSONNode rootData = JSON.Parse(jsonParam);
                JSONNode playerState = rootData["player"].AsObject;
                JSONNode post = null;
                if (String.Empty.Equals(playerState.ToString()) || "{}".Equals(playerState.ToString()))
                {
                    post = rootData["player"].AsObject;
                }
                else
                {
                    post = playerState["player"].AsObject;
                }
                deviceId = post["deviceId"].Value;
                Debug.Log("Parser Device ID " + deviceId);
                gameId = post["gameId"].Value;
                Debug.Log("Parser Device lgid " + gameId);
                adId = post["adId"].Value;
                Debug.Log("Parser Device ladid " + adId);
            }
        }
        // Covers a missing, empty or untrusted save file, or one with no deviceId. The id resolved
        // in Start is used instead.
        if (String.Empty.Equals(deviceId))
        {
            deviceId = this.deviceId;
        }
        // Values are spliced into the JSON text without escaping, so they must not contain quote
        // characters. adId and gameId go out as empty strings when the file was not used.
        System.String posts = "{\"method\":\"getGameStats\",\"deviceId\":\"" + deviceId + "\",\"socialId\":\"\",\"skin\":1,\"label\":1,\"gameType\":\"" + Utility.GetGameType() + "\",\"versionNumber\":2,\"adId\":\"" + adId + "\",\"gameId\":\"" + gameId + "\"}";
        Debug.Log("GET_PARAMS: " + posts);
        // The reply is handled later by the coroutine, so this method returns before any state is
        // fetched or saved.
        StartCoroutine(FetchGetGameRoutine(url, posts));
    }
    /// <summary>
    /// Posts param and, on status 2000, stores data.serverTime under SERVER_TIME and sets
    /// IS_SERVER_TIME to 1. A transport error or any other status changes nothing.
    /// </summary>
    public virtual IEnumerator GetServerTime(System.String url, System.String param)
    {
        if (Constants.DEBUG)
            Debug.Log("Inside ServerTime...");
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/json");
        WWW www = new WWW(url, encoding.GetBytes(param), postHeader);
        yield return www;
        System.String responseData = string.Empty;
        System.Int32 responseCode = 0;
        if (www.error != null)
        {
            Debug.Log("Error Server Time data: " + www.error);
        }
        else
        {
            responseData = www.text;
            JSONNode parsedObj = JSON.Parse(responseData);
            responseCode = parsedObj["status"].AsInt;
            if (responseCode == 2000)
            {
                if (Constants.DEBUG)
                    Debug.Log("GET-responseData:" + responseData);
                JSONNode dataJson = parsedObj["data"].AsObject;
                if (dataJson.Value != "undefined")
                {
                    var dateString = dataJson["serverTime"].Value;
                    if (dateString != "undefined")
                    {
                        PlayerPrefs.SetString(Constants.SERVER_TIME, dateString);
                        PlayerPrefs.SetInt(Constants.IS_SERVER_TIME, 1);
                        PlayerPrefs.Save();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Grants coins from a reward callback: it adds them to the "UserCoins" pref and to the game
    /// state controller, then posts notifications. Example: 200 stored and 50 granted leaves 250 in
    /// prefs.
    /// </summary>
    public virtual void OnAppEngageRewardCallBack(System.Int32 coins)
    {
        var existingCoins = PlayerPrefs.GetInt("UserCoins");
        PlayerPrefs.SetInt("UserCoins", existingCoins + coins);
        GameStateController.GetGameStateController().IncrementCoins(coins);
        NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
        // The message is the congratulation text, the count and the coin text, with ";1" appended.
        // The same format is used for purchases and stats.
        System.String msg = StringConstants.CONGRATULATIONS + coins + StringConstants.COINS_ADDITION + ";1";
        NotificationCenter.DefaultCenter().PostNotification(this, "ShowStatusDialog", msg);
        NotificationCenter.DefaultCenter().PostNotification(this, "FreeCoinsEvent", "AppEngage+" + coins);
        NotificationCenter.DefaultCenter().PostNotification(this, "UnScheduleTimerForAppEngageReward");
    }
    /// <summary>
    /// Handles the game-state reply and decides whether it overwrites the local save by comparing
    /// XP values.
    /// </summary>
    public virtual IEnumerator FetchGetGameRoutine(System.String url, System.String param)
    {
        JsonParser parser = new JsonParser();
        // -1 marks "no usable value". When the local file is empty or untrusted, localGameXP stays
        // -1, so any server XP of zero or more wins.
        var serverGameXP = -1;
        var localGameXP = -1;
        if (Constants.DEBUG)
            Debug.Log("Inside FetchRoutine...");
        // Advances the shared loading progress as soon as the request starts, whatever the
        // outcome.
        UpdateLoading.workDone += 3;
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/json");
        WWW www = new WWW(url, encoding.GetBytes(param), postHeader);
        yield return www;
        System.String responseData = string.Empty;
        int responseCode = 0;
        if (www.error != null)
        {
            Debug.Log("Error fetching data: " + www.error);
        }
        else
        {
            responseData = www.text;
            JSONNode parsedObj = JSON.Parse(responseData);
            responseCode = parsedObj["status"].AsInt;
            if (responseCode == 2000)
            {
                if (Constants.DEBUG)
                    Debug.Log("GET-responseData:" + responseData);
                int fetchServerState = parser.GetResteState(responseData);
                Debug.Log("Reset state: " + fetchServerState);
                serverGameXP = parser.GetGameXP(responseData);
                var path = Utility.GetDocumentPath("game.txt");
                FileInfo aFile = new FileInfo(path);
                if (aFile == null || !aFile.Exists)
                {
                    File.WriteAllText(path, string.Empty);
                }
                System.String gameData = File.ReadAllText(path);
                // An empty file skips the local XP read and leaves localGameXP at -1.
                if (gameData.Length > 0)
                {
                    System.String gameHash = Utility.SHA1_Sum(gameData);
                    if (PlayerPrefs.GetString("GameSHA-1Hash").Equals(gameHash))
                    {
                        localGameXP = parser.GetGameXP(gameData);
                    }
                    else
                    {
                        localGameXP = -1;
                    }
                }
                // The server copy replaces the local one when its reset flag is nonzero or its XP
                // is at least the local XP, so ties go to the server. Example: reset 0, server
                // 120, local 150 keeps the local save; with reset 1 the server copy is saved
                // anyway.
                if (fetchServerState != 0 || serverGameXP >= localGameXP)
                {
                    Debug.Log("serverGame is Newer then local version");
                    Utility.SaveGameLocally(responseData);
                }
                // The second progress step is counted only while the loading screen flag is set.
                if (PlayerPrefs.GetInt("isLoadingActive") == 1)
                {
                    UpdateLoading.workDone += 3;
                }
            }
            else
            {
                if (Constants.DEBUG)
                    Debug.Log("Invalid Game JSON Sent by SERVER!");
            }
        }
    }
    /// <summary>
    /// Uploads gameState with device, game and platform fields plus a time-stamped SHA-1 request
    /// hash. The reply is handled by FetchPostRoutine.
    /// </summary>
    public virtual void SaveGameStateRequest(json gameState)
    {
        if (Constants.DEBUG)
            Debug.Log("Network- SaveGameStateRequest");
        System.String url = Constants.BASE_URL + "/state";
        json paramJson = json._object();
        paramJson._set("method", json._string("saveGameStats"));
        // deviceId may be the id carried over from "dId", while newDeviceId is always the current
        // device id. After a successful save, the two match on the next launch.
        paramJson._set("deviceId", json._string(deviceId));
        paramJson._set("newDeviceId", json._string(Utility.GetDeviceId()));
        // The game id comes from the "gid" pref, not from the gameId field.
        paramJson._set("gameId", json._string(PlayerPrefs.GetString("gid")));
        paramJson._set("socialId", json._string(String.Empty));
        paramJson._set("skin", json._number(1));
        paramJson._set("gameType", Utility.GetGameType());
        paramJson._set("label", json._number(1));
        paramJson._set("versionNumber", json._number(2));
        paramJson._set("facebookId", json._string("FACEBOOK_APP_ID"));
        var gameCenterId = String.Empty;
        paramJson._set("gameCenterId", json._string(gameCenterId));
        paramJson._set("deviceType", json._string(SystemInfo.deviceModel));
        var os = iPhoneSettings.systemVersion.Trim();
        paramJson._set("osVersion", String.Empty);
        // The empty default is replaced with the trimmed system version only on the iPhone player.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            paramJson._set("osVersion", json._string(os));
        }
        json jsonBp = json._object();
        // The hash is taken over the unescaped body with the time appended. Example: body B and
        // time T hash the string "B" followed by "T". The escaped copy is what goes into
        // bodyParams.gameState.
        var jsonBodyString = gameState.stringify();
        var txt = jsonBodyString.Replace("\"", "\\\"");
        jsonBp._set("gameState", json._string(txt));
        var time = Utility.GetTime().ToString();
        var hashInput = jsonBodyString + time;
        var requestHash = Utility.SHA1_Sum(hashInput);
        paramJson._set("requestTime", time);
        paramJson._set("requestHash", requestHash);
        paramJson._set("bodyParams", jsonBp);
        System.String posts = paramJson.stringify();
        StartCoroutine(FetchPostRoutine(url, posts));
    }
    /// <summary>
    /// Handles the save reply. On status 2000 it records the current device id as "dId" and stores
    /// any server time under SAVE_STATE_TIME.
    /// </summary>
    public virtual IEnumerator FetchPostRoutine(System.String url, System.String postData)
    {
        if (Constants.DEBUG)
            Debug.Log("Inside FetchRoutine...");
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/json");
        WWW www = new WWW(url, encoding.GetBytes(postData), postHeader);
        yield return www;
        System.String responseData = string.Empty;
        System.Int32 responseCode = 0;
        if (www.error != null)
        {
            if (Constants.DEBUG)
                Debug.Log("Error uploading data: " + www.error);
        }
        else
        {
            responseData = www.text;
            Debug.Log("save Game response: " + responseData);
            JSONNode parsedObj = JSON.Parse(responseData);
            responseCode = parsedObj["status"].AsInt;
            if (responseCode == 2000)
            {
                // From now on Start sees a stored id equal to the device id, which ends the
                // carry-over of an older id.
                PlayerPrefs.SetString("dId", Utility.GetDeviceId());
                PlayerPrefs.Save();
                JSONNode dataJson = parsedObj["data"].AsObject;
                // A serverTime is stored only when both the data object and the value are neither
                // empty nor "{}".
                if (!String.Empty.Equals(dataJson.ToString()) && !"{}".Equals(dataJson.ToString()))
                {
                    var dateString = dataJson["serverTime"].Value;
                    if (!String.Empty.Equals(dateString) && !"{}".Equals(dateString))
                    {
                        PlayerPrefs.SetString(Constants.SAVE_STATE_TIME, dateString);
                        PlayerPrefs.Save();
                    }
                }
                if (Constants.DEBUG)
                    Debug.Log("POST-responseData:" + responseData);
            }
            else
            {
                if (Constants.DEBUG)
                    Debug.Log("Error while uploading Game State on SERVER!");
            }
        }
    }
    /// <summary>
    /// Asks for the game config with an empty gameId and skin 3. Its reply starts the metadata and
    /// game-state chain.
    /// </summary>
    public virtual void GetGameConfigRequest()
    {
        if (Constants.DEBUG)
            Debug.Log("Network- GetGameConfigRequest");
        System.String url = Constants.BASE_URL + "/state";
        System.String postData = "{\"method\":\"getConfigs\",\"gameId\":\"\",\"gameType\":\"" + Utility.GetGameType() + "\",\"skin\":3}";
        StartCoroutine(FetchGetConfigRoutine(url, postData));
    }
    /// <summary>
    /// Applies the config reply: it checks for an update, computes the server clock offset, and
    /// then either fetches metadata or uses the cached copy.
    /// </summary>
    public virtual IEnumerator FetchGetConfigRoutine(System.String url, System.String param)
    {
        // Starts as an empty object, so when rateApp is missing, the link lookups below produce
        // empty values instead of failing.
        JSONNode rateAppJson = JSON.Parse("{}");
        if (Constants.DEBUG)
            Debug.Log("Inside FetchRoutine...");
        UpdateLoading.workDone += 3;
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/json");
        WWW www = new WWW(url, encoding.GetBytes(param), postHeader);
        yield return www;
        System.String responseData = string.Empty;
        System.Int32 responseCode = 0;
        if (www.error != null)
        {
            if (Constants.DEBUG)
                Debug.Log("Error fetching data: " + www.error);
        }
        else
        {
            responseData = www.text;
            JSONNode parsedObj = JSON.Parse(responseData);
            responseCode = parsedObj["status"].AsInt;
            if (responseCode == 2000)
            {
                UpdateLoading.workDone += 3;
                // Any exception while reading the config falls through to the catch block. That
                // block still moves loading forward by fetching metadata when online, or by
                // reporting no network.
                try
                {
                    JSONNode dataJson = parsedObj["data"].AsObject;
                    var updateParamsString = dataJson["UpdateParams"].Value;
                    JSONNode updateJson = JSON.Parse(updateParamsString);
                    var buildVersion = updateJson["buildVersion"].Value;
                    var forceUpdate = updateJson["forceUpdate"].AsInt;
                    var showDialog = updateJson["showUpdateDialog"].AsInt;
                    var rateAppParamsString = dataJson["rateApp"].Value;
                    System.String URL = String.Empty;
                    if (!String.Empty.Equals(rateAppParamsString) && !"{}".Equals(rateAppParamsString))
                        rateAppJson = JSON.Parse(rateAppParamsString);
                    // Picks the store link key by device type and game type. A game type with no
                    // match on iPhone or iPad leaves URL empty; on Android any type other than
                    // "coindozer" uses appLinkHD.
                    if (Utility.GetDeviceType() == Constants.IPHONE)
                    {
                        if ("coindozer".Equals(Utility.GetGameType()))
                            URL = Utility.VerifyJSONValue(rateAppJson["appLink"].Value, 1);
                        else if ("coindozer2".Equals(Utility.GetGameType()))
                            URL = Utility.VerifyJSONValue(rateAppJson["appLink2"].Value, 1);
                    }
                    else if (Utility.GetDeviceType() == Constants.IPAD)
                    {
                        if ("coindozerhd".Equals(Utility.GetGameType()))
                            URL = Utility.VerifyJSONValue(rateAppJson["appLinkHD"].Value, 1);
                        else if ("coindozerhd2".Equals(Utility.GetGameType()))
                            URL = Utility.VerifyJSONValue(rateAppJson["appLinkHD2"].Value, 1);
                    }
                    else if (Utility.GetDeviceType() == Constants.ANDROID)
                        if (Utility.GetGameType() == "coindozer") URL = Utility.VerifyJSONValue(rateAppJson["appLink"].Value, 1);
                        else URL = Utility.VerifyJSONValue(rateAppJson["appLinkHD"].Value, 1);
                    // The update check runs only when showUpdateDialog is exactly 1.
                    if (showDialog == 1)
                        Utility.CheckForUpdate(buildVersion, forceUpdate, URL);
                    serverMetaDataVersion = dataJson["metaDataVersionNo"].AsInt;
                    // A missing or non-positive serverTime is replaced by local time, which makes
                    // the offset 0. Example: server 1000 and local 990 give a deltaServerTime of
                    // 10.
                    long serverTime = dataJson["serverTime"].AsInt;
                    DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                    long epochSeconds = (long)(DateTime.UtcNow - epochStart).TotalSeconds;
                    if (serverTime <= 0)
                        serverTime = epochSeconds;
                    long deltaTime = serverTime - epochSeconds;
                    GameStateController.deltaServerTime = (int)deltaTime;
                    // Metadata is fetched only when the local version is lower than the server's.
                    // Otherwise SetMetaData uses what is already saved.
                    if (PlayerPrefs.HasKey("metaDataVersionNo"))
                    {
                        var localMetaDataVersion = PlayerPrefs.GetInt("metaDataVersionNo");
                        if (localMetaDataVersion < serverMetaDataVersion)
                            GetGameMetaDataRequest();
                        else
                            loadingSceneScript.SetMetaData();
                    }
                    else
                    {
                        // With no stored version there is no cached metadata to fall back on, so
                        // the routine either fetches it or reports that the network is not
                        // responding.
                        if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
                            GetGameMetaDataRequest();
                        else
                            loadingSceneScript.LoadGameNetworkNotResponding();
                    }
                }
                catch (Exception)
                {
                    if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
                        GetGameMetaDataRequest();
                    else
                        loadingSceneScript.LoadGameNetworkNotResponding();
                }
                if (Constants.DEBUG)
                    Debug.Log("GET-responseData:" + responseData);
                // The raw config is saved whenever the status was 2000, even if reading it threw
                // above.
                Utility.SaveConfigLocally(responseData);
            }
            else
            {
                if (Constants.DEBUG)
                    Debug.Log("Invalid Config JSON Sent by SERVER!");
            }
        }
    }
    /// <summary>
    /// Requests metadata for the current deviceId. It is reached from the config reply, either on a
    /// version mismatch or when parsing failed.
    /// </summary>
    public virtual void GetGameMetaDataRequest()
    {
        if (Constants.DEBUG)
            Debug.Log("Network- GetGameMetaDataRequest");
        System.String url = Constants.BASE_URL + "/meta";
        System.String postData = "{\"method\":\"getMetadata\",\"gameId\":\"\",\"deviceId\":\"" + deviceId + "\",\"socialId\":\"\",\"gameType\":\"" + Utility.GetGameType() + "\",\"skin\":1,\"level\":1, \"userType\":1}";
        StartCoroutine(FetchGetMetaDataRoutine(url, postData));
    }
    /// <summary>
    /// On success, saves the metadata, then records the server version, then starts the game-state
    /// request. Recording the version only after saving means a failure causes a refetch later.
    /// </summary>
    public virtual IEnumerator FetchGetMetaDataRoutine(System.String url, System.String param)
    {
        if (Constants.DEBUG)
            Debug.Log("Inside FetchRoutine...");
        UpdateLoading.workDone += 3;
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/json");
        WWW www = new WWW(url, encoding.GetBytes(param), postHeader);
        yield return www;
        System.String responseData = string.Empty;
        System.Int32 responseCode = 0;
        if (www.error != null)
        {
            if (Constants.DEBUG)
                Debug.Log("Error fetching data: " + www.error);
        }
        else
        {
            responseData = www.text;
            JSONNode parsedObj = JSON.Parse(responseData);
            responseCode = parsedObj["status"].AsInt;
            if (responseCode == 2000)
            {
                if (PlayerPrefs.GetInt("isLoadingActive") == 1)
                {
                    UpdateLoading.workDone += 3;
                }
                if (Constants.DEBUG)
                    Debug.Log("GET-responseData:" + responseData);
                Utility.SaveMetaDataLocally(responseData);
                PlayerPrefs.SetInt("metaDataVersionNo", serverMetaDataVersion);
                // Continues the startup chain. Any failure before this point leaves the game state
                // unfetched.
                GetGameStateRequest();
            }
            else
            {
                if (Constants.DEBUG)
                    Debug.Log("Invalid Config JSON Sent by SERVER!");
            }
        }
    }
    public virtual void VerifyInAppPurchaseRequest(System.Int32 transaction)
    {
    }
    /// <summary>
    /// Expects at least three string elements: the in-app identifier at 0, the transaction id at 1
    /// and the receipt at 2. A non-string element makes its cast throw.
    /// </summary>
    public virtual void VerifyInAppPurchaseRequest(UnityScript.Lang.Array transaction)
    {
        if (Constants.DEBUG)
            Debug.Log("Network- VerifyInAppPurchaseRequest");
        System.String url = Constants.BASE_URL + "/state";
        json paramJson = json._object();
        paramJson._set("method", json._string("verifyInAppPurchase"));
        paramJson._set("deviceId", json._string(deviceId));
        paramJson._set("gameType", Utility.GetGameType());
        paramJson._set("inAppIdentifier", json._string((System.String)transaction[0]));
        paramJson._set("transactionId", json._string((System.String)transaction[1]));
        paramJson._set("receipt", json._string((System.String)transaction[2]));
        StartCoroutine(FetchVerifyInAppRoutine(url, paramJson.stringify()));
    }
    /// <summary>
    /// Handles the purchase verification reply. It credits coins for the product, saves the game,
    /// updates pending transactions and then asks for the receipt to be consumed.
    /// </summary>
    public virtual IEnumerator FetchVerifyInAppRoutine(System.String url, System.String param)
    {
        if (Constants.DEBUG)
            Debug.Log("Inside FetchRoutine...");
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/json");
        WWW www = new WWW(url, encoding.GetBytes(param), postHeader);
        yield return www;
        System.String responseData = string.Empty;
        System.Int32 responseCode = 0;
        if (www.error != null)
        {
            if (Constants.DEBUG)
                Debug.Log("Error fetching data: " + www.error);
        }
        else
        {
            responseData = www.text;
            if (Constants.DEBUG)
                Debug.Log("GET-responseData: " + responseData);
            JSONNode parsedObj = JSON.Parse(responseData);
            responseCode = parsedObj["status"].AsInt;
            if (responseCode == 2000)
            {
                string transactionId = string.Empty;
                string productIdentifier = string.Empty;
                try
                {
                    JSONNode dataobj = parsedObj["data"].AsObject;
                    transactionId = dataobj["transactionId"].Value;
                    productIdentifier = dataobj["inAppIdentifier"].Value;
                    if (Constants.DEBUG)
                        Debug.Log("GET-responseData:" + responseData);
                    // Coins are credited only when the reply names a product. The coin count comes
                    // from metadata for that identifier.
                    if (productIdentifier != null && productIdentifier.Length > 0)
                    {
                        System.Int32 coins = MetaDataController.GetMetaDataController().GetCoins(productIdentifier);
                        GameStateController.GetGameStateController().IncrementCoins(coins);
                        NotificationCenter.DefaultCenter().PostNotification(this, "ShowDialog");
                        System.String msg = StringConstants.CONGRATULATIONS + coins + StringConstants.COINS_ADDITION + ";1";
                        NotificationCenter.DefaultCenter().PostNotification(this, "ShowStatusDialog", msg);
                        NotificationCenter.DefaultCenter().PostNotification(this, "PlayInAppSound");
                        NotificationCenter.DefaultCenter().PostNotification(this, "InAppEvent", coins);
                        // Saves the game locally right after crediting, so the new coin total
                        // survives a restart.
                        System.String gameState = Utility.PrepareGameState().stringify();
                        Utility.SaveGameLocally(gameState);
                        Hashtable transactionHash = MetaDataController.transactionHash;
                        // The product is removed from the pending table. The saved transaction
                        // list is rewritten only when entries remain after the removal.
                        if (transactionHash.Count > 0)
                        {
                            transactionHash.Remove(productIdentifier);
                            if (transactionHash.Count > 0)
                            {
                                var data = Utility.PrepareTransactionJson();
                                Utility.SaveTransactionsLocally(data);
                            }
                        }
                        AppEngagePlugin.completeAction("buy");
                    }
                    // Consumption is requested whenever a transaction id came back, even if no
                    // product identifier did.
                    if (transactionId != null && transactionId.Length > 0)
                        ReceiptConsumedRequest(transactionId);
                }
                catch (Exception)
                {
                    // Any failure while crediting schedules a retry of pending transactions
                    // instead of dropping the purchase.
                    NotificationCenter.DefaultCenter().PostNotification(this, "ScheduleTimerForPendingTransactions");
                }
            }
            else
            {
                if (Constants.DEBUG)
                    Debug.Log("In app verification failded on server");
            }
        }
    }
    /// <summary>
    /// Tells the server a transaction's receipt is used, with an empty gameId and skin 2. The reply
    /// is only logged.
    /// </summary>
    public virtual void ReceiptConsumedRequest(System.String transactionId)
    {
        if (Constants.DEBUG)
            Debug.Log("Network- ReceiptConsumed");
        System.String url = Constants.BASE_URL + "/state";
        System.String postData = "{\"method\":\"receiptConsumed\",\"gameId\":\"\", \"transactionId\":\"" + transactionId + "\",\"gameType\":\"" + Utility.GetGameType() + "\",\"skin\":2}";
        StartCoroutine(FetchReceiptRoutine(url, postData));
    }
    public virtual IEnumerator FetchReceiptRoutine(System.String url, System.String param)
    {
        if (Constants.DEBUG)
            Debug.Log("Inside FetchRoutine...");
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/json");
        WWW www = new WWW(url, encoding.GetBytes(param), postHeader);
        yield return www;
        System.String responseData = string.Empty;
        System.Int32 responseCode = 0;
        if (www.error != null)
        {
            if (Constants.DEBUG)
                Debug.Log("Error fetching data: " + www.error);
        }
        else
        {
            responseData = www.text;
            JSONNode parsedObj = JSON.Parse(responseData);
            responseCode = parsedObj["status"].AsInt;
            if (responseCode == 2000)
            {
                if (Constants.DEBUG)
                    Debug.Log("GET-responseData:" + responseData);
            }
            else
            {
                if (Constants.DEBUG)
                    Debug.Log("Receipt consumed not done by SERVER!");
            }
        }
    }
    /// <summary>
    /// Requests the user's stats for the current deviceId. FetchStatsRoutine uses the reply to
    /// credit coins granted on the server.
    /// </summary>
    public virtual void GetStatsRequest()
    {
        if (Constants.DEBUG)
            Debug.Log("Network- Stats Request");
        System.String url = Constants.BASE_URL + "/state";
        System.String postData = "{\"method\":\"getUserStats\",\"gameId\":\"\",\"deviceId\":\"" + deviceId + "\",\"gameType\":\"" + Utility.GetGameType() + "\",\"socialId\":\"\",\"skin\":1}";
        StartCoroutine(FetchStatsRoutine(url, postData));
    }
    /// <summary>
    /// Credits only an increase in server coins over the saved "UserCoins" total; an equal or lower
    /// server value changes nothing.
    /// </summary>
    public virtual IEnumerator FetchStatsRoutine(System.String url, System.String param)
    {
        if (Constants.DEBUG)
            Debug.Log("Inside FetchRoutine...");
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/json");
        WWW www = new WWW(url, encoding.GetBytes(param), postHeader);
        yield return www;
        System.String responseData = string.Empty;
        System.Int32 responseCode = 0;
        if (www.error != null)
        {
            if (Constants.DEBUG)
                Debug.Log("Error fetching data: " + www.error);
        }
        else
        {
            responseData = www.text;
            if (Constants.DEBUG)
                Debug.Log("get UserStats response: " + responseData);
            JSONNode parsedObj = JSON.Parse(responseData);
            responseCode = parsedObj["status"].AsInt;
            if (responseCode == 2000)
            {
                if (Constants.DEBUG)
                    Debug.Log("GET-responseData:" + responseData);
                try
                {
                    JSONNode dataobj = parsedObj["data"].AsObject;
                    int serverCoins = dataobj["coins"].AsInt;
                    int savedCoins = PlayerPrefs.GetInt("UserCoins");
                    // Example: server 300 and saved 250 give a diff of 50. "UserCoins" is set to
                    // 300, the controller is incremented by 50, and the dialog shows 50.
                    int diff = serverCoins - savedCoins;
                    if (diff > 0)
                    {
                        PlayerPrefs.SetInt("UserCoins", serverCoins);
                        GameStateController.GetGameStateController().IncrementCoins(diff);
                        NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
                        System.String msg = StringConstants.CONGRATULATIONS + diff + StringConstants.COINS_ADDITION + ";1";
                        NotificationCenter.DefaultCenter().PostNotification(this, "ShowStatusDialog", msg);
                        NotificationCenter.DefaultCenter().PostNotification(this, "FreeCoinsEvent", "Aarki+" + diff);
                    }
                }
                catch (Exception)
                {
                    if (Constants.DEBUG)
                        Debug.Log("Exception at Aarki Get Stats Response.");
                }
            }
            else
            {
                if (Constants.DEBUG)
                    Debug.Log("Receipt consumed not done by SERVER!");
            }
        }
    }
}
