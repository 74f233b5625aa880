/*
 * Shows an item's name in one of four languages in a UI Text. UpdateSignText reads the current
 * scene number and fills four dictionaries, one per language, from that scene's key group and the
 * name arrays at the same index. SetSignText then takes a key with a two-character language suffix
 * and looks it up. Start clears the text, and GetInstance finds the component in the scene on
 * first use.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SignTextManager : MonoBehaviour {

	public GameObject SignTextObj;

	private int sceneNum;
	/// <summary>
	/// Stays -1 until UpdateSignText reads the language number from PlayerPrefs.
	/// </summary>
	private int languageNum = -1;

	/// <summary>
	/// Keys are the lowercase names from the current scene's group only.
	/// </summary>
	Dictionary<string, string> ChineseTextDic = new Dictionary<string, string>();
	Dictionary<string, string> EnglishTextDic = new Dictionary<string, string>();
	Dictionary<string, string> FrenchTextDic = new Dictionary<string, string>();
	Dictionary<string, string> GermanTextDic = new Dictionary<string, string>();

	private Text signText;

	/// <summary>
	/// The key groups and the name arrays below are index-aligned: entry i of SignGrpN pairs with
	/// entry i of each NameN array, and each array holds eight entries.
	/// </summary>
	string[] SignGrp1 = {"shark", "clownfish", "dolphin", "hippocampus", "mantarays", "octopus", "seaturtle", "whale"};

	string[] SignGrp2 = {"camel", "cat", "cow", "dog", "elephant", "lion", "rooster", "tiger"};

	string[] SignGrp3 = {"ankylosaur", "brontosaurus", "hadrosaurs", "pterosaur", "spinosaurus", "stegosaurus", "triceratops", "tyrannosaurus"};

	string[] SignGrp4 = {"airplane", "ambulance", "firetruck", "hotairballoon", "policecar", "ship", "tank", "train"};

	string[] ChineseName1 = {"鲨鱼", "小丑鱼", "海豚", "海马", "魔鬼鱼", "章鱼", "海龟", "鲸鱼"};

	string[] ChineseName2 = {"骆驼", "猫", "奶牛", "狗", "大象", "狮子", "公鸡", "老虎"};

	string[] ChineseName3 = {"甲龙", "雷龙", "鸭嘴龙", "翼龙", "棘背龙", "剑龙", "三角龙", "霸王龙"};

	string[] ChineseName4 = {"飞机", "救护车", "消防车", "热气球", "警车", "轮船", "坦克", "火车"};

	string[] EnglishName1 = {"Shark", "Clownfish", "Dolphin", "Sea Horse", "Manta Ray", "Octopus", "Turtle", "Whale"};

	string[] EnglishName2 = {"Camel", "Cat", "Cow", "Dog", "Elephant", "Lion", "Rooster", "Tiger"};

	string[] EnglishName3 = {"Ankylosaur", "Brontosaurus", "Hadrosaurs", "Pterosaur", "Spinosaurus", "Stegosaurus", "Triceratops", "Tyrannosaurus"};

	string[] EnglishName4 = {"Airplane", "Ambulance", "Fire Truck", "Hot Air Balloon", "Police Car", "Ship", "Tank", "Train"};

	string[] FrenchName1 = {"un requin", "un poisson clown", "un dauphin", "un hippocampe", "une raie manta", "Poulpe", "une tortue", "une baleine"};

	string[] FrenchName2 = {"un chameau", "un chat ", "une vache ", "un chien ", "un éléphant", "un lion", "un coq", "un tigre"};

	string[] FrenchName3 = {"Ankylosaure", "Brontosaure", "Hadrosaures", "Ptérosaure", "Spinosaure", "Stégosaure", "Tricératops", "Tyrannosaure"};

	string[] FrenchName4 = {"Avion", "Ambulance", "Camion de pompier", "Montgolfière", "Voiture de police", "Navire", "Réservoir", "Entrainer"};

	string[] GermanName1 = {"Hai", "Clownfisch", "Delfin", "Seepferdchen", "Mantarochen", "Tintenfisch", "Schildkröte", "Wal"};

	string[] GermanName2 = {"Kamel", "Katze", "Kuh", "Hund", "Elefant", "Löwe", "Hahn", "Tiger"};

	string[] GermanName3 = {"Ankylosaurus", "Brontosaurus", "Hadrosaurs", "Flugsaurier", "Spinosaurus", "Stegosaurus", 
		"Triceratops", "Tyrannosaurus"};

	string[] GermanName4 = {"Flugzeug", "Krankenwagen", "Feuerwehrauto", "Heißluftballon", "Polizeiauto", "Schiff", "Panzer", "Zug"};

	private bool isIntl;

	private static SignTextManager instance;

	/// <summary>
	/// Finds the instance in the loaded scene the first time and caches it; returns null when none
	/// exists.
	/// </summary>
	public static SignTextManager GetInstance() {
		
		if(!instance) {
			instance = (SignTextManager) FindObjectOfType(typeof(SignTextManager));
			
			if(!instance) {

			}
		}

		return instance;
	}


	// Use this for initialization
	void Start () {
	
		// SignTextObj must carry a Text component.
		signText = SignTextObj.GetComponent<Text>();

		InitializeSignText();
	}

	/// <summary>
	/// For example, "shark_e" splits into "shark" and "_e" and shows "Shark". The key must be in
	/// the current scene's group, loaded by UpdateSignText, and a suffix other than _c, _e, _f or
	/// _g leaves the text unchanged. Input shorter than two characters throws in Substring.
	/// </summary>
	public void SetSignText(string str) {

		string nameStr = str.Substring(0, str.Length - 2);

		string languageStr = str.Substring(str.Length - 2);

		if(languageStr == "_c") {

			signText.text = ChineseTextDic[nameStr];
		}
		else if(languageStr == "_e") {

			signText.text = EnglishTextDic[nameStr];
		}
		else if(languageStr == "_f") {

			signText.text = FrenchTextDic[nameStr];
		}
		else if(languageStr == "_g") {

			signText.text = GermanTextDic[nameStr];
		}
	}

	public void InitializeSignText() {

		signText.text = string.Empty;
	}

	/// <summary>
	/// Rebuilds all four dictionaries for scenes 1 to 4. Clearing first matters because Add throws
	/// on a key that is already present. Any other scene number leaves the dictionaries empty.
	/// </summary>
	public void UpdateSignText() {

		sceneNum = PSceneManager.GetInstance().sceneNum;

		languageNum = PlayerPrefs.GetInt("LG_Num");

		ChineseTextDic.Clear();
		EnglishTextDic.Clear();
		FrenchTextDic.Clear();
		GermanTextDic.Clear();

		if(sceneNum == 1) {

			for(int i = 0; i < 8; i++) {

				ChineseTextDic.Add(SignGrp1[i], ChineseName1[i]);
				EnglishTextDic.Add(SignGrp1[i], EnglishName1[i]);
				FrenchTextDic.Add(SignGrp1[i], FrenchName1[i]);
				GermanTextDic.Add(SignGrp1[i], GermanName1[i]);
			}
		}
		else if(sceneNum == 2) {

			for(int i = 0; i < 8; i++) {
				
				ChineseTextDic.Add(SignGrp2[i], ChineseName2[i]);
				EnglishTextDic.Add(SignGrp2[i], EnglishName2[i]);
				FrenchTextDic.Add(SignGrp2[i], FrenchName2[i]);
				GermanTextDic.Add(SignGrp2[i], GermanName2[i]);
			}

		}
		else if(sceneNum == 3) {
			
			for(int i = 0; i < 8; i++) {
				
				ChineseTextDic.Add(SignGrp3[i], ChineseName3[i]);
				EnglishTextDic.Add(SignGrp3[i], EnglishName3[i]);
				FrenchTextDic.Add(SignGrp3[i], FrenchName3[i]);
				GermanTextDic.Add(SignGrp3[i], GermanName3[i]);
			}
		}
		else if(sceneNum == 4) {
			
			for(int i = 0; i < 8; i++) {
				
				ChineseTextDic.Add(SignGrp4[i], ChineseName4[i]);
				EnglishTextDic.Add(SignGrp4[i], EnglishName4[i]);
				FrenchTextDic.Add(SignGrp4[i], FrenchName4[i]);
				GermanTextDic.Add(SignGrp4[i], GermanName4[i]);
			}
		}
	}

	public void IsIntl(bool boo) {

		isIntl = boo;
	}

}
