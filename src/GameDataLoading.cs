/*
 * At startup, loads four text files from the documents path into a JsonParser in a fixed order:
 * probability config, metadata, an inline level table, purchase records, then game state. Every
 * read goes through File.ReadAllText, so a missing file throws and stops the rest of the loading.
 */
using UnityEngine;
[System.Serializable]
public class GameDataLoading : MonoBehaviour
{
    private NetworkHandler networkHandlerScript;
    private JsonParser parser;
	
	public virtual void Start()
    {
		parser = new JsonParser();
		
        if(Constants.DEBUG)
        Debug.Log("WelcomeScreen- Game Launch In process");
		
        // An embedded table of four levels, with requiredXP 25, 65, 115 and 175. It is parsed
        // after the metadata.
        string levelsData = "{\"level\":[{ \"requiredXP\": 25,\"levelNo\": 1,	\"rewardType\": \"11,0\", 		 \"maxCoinsDrop\": 4,  		 \"regenLimit\": 35,  		 \"regenTime\": 543521 	 }, { 		 \"requiredXP\": 65, 		 \"levelNo\": 2, 		 \"rewardType\": \"10,0\", 		 \"maxCoinsDrop\": 4,  		 \"regenLimit\": 35,  		 \"regenTime\": 543521 	 }, { 		 \"requiredXP\": 115, 		 \"levelNo\": 3, 		 \"rewardType\": \"12,0\", 		 \"maxCoinsDrop\": 4,  		 \"regenLimit\": 35,  		 \"regenTime\": 543521 	 }, { 		 \"requiredXP\": 175, 		 \"levelNo\": 4, 		 \"rewardType\": \"2,0\", 		 \"maxCoinsDrop\": 4,  		 \"regenLimit\": 35,  		 \"regenTime\": 543521 	 }]}";

		string path = Utility.GetDocumentPath("config.txt");
		string dataAsJson = System.IO.File.ReadAllText(path);
		if(Constants.DEBUG)
			Debug.Log("config data read from file in Data LOading: "+dataAsJson);
		parser.ParseProbabilityTable(dataAsJson);
		
		path = Utility.GetDocumentPath("metadata.txt");
		dataAsJson = System.IO.File.ReadAllText(path);
		parser.ParseMetaData(dataAsJson);
		
		if(Constants.DEBUG)
			Debug.Log("metadata Parsed");
			
		parser.parseLevelJson(levelsData);
 	
		path = Utility.GetDocumentPath("inapp.txt");
		dataAsJson = System.IO.File.ReadAllText(path);
		// An empty inapp.txt skips transaction parsing, but the file must still exist.
		if(dataAsJson.Length>0)
		{
			parser.parseTransaction(dataAsJson);
		}
		path = Utility.GetDocumentPath("game.txt");
		dataAsJson = System.IO.File.ReadAllText(path);
		parser.ParseGameState(dataAsJson);
		if(Constants.DEBUG)
			Debug.Log("Game State Parsed");
	}
}
