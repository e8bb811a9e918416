/*
 * Keeps one line list per character for chat text. On Start it takes the list saved on the device;
 * if there is none, it builds each character's entry by joining that character's lines with commas
 * and saves it. LoadDataWithVersion swaps in a list fetched through ParseManager when the version
 * differs. It raises the load event on every path, even on error or an empty fetch.
 * CharacterChatText then picks one line at random.
 */
using UnityEngine;
using Parse;

//アニメーション台詞_一覧
public class CharaWordsDataClass {

	public string version;
	/// <summary>
	/// One comma-joined string per character, indexed by the character enum's integer value.
	/// </summary>
	public System.Collections.Generic.List<string> charaWordsList;

	public CharaWordsDataClass(string aVersion, System.Collections.Generic.List<string> aCharaWordsList){
		version = aVersion;
		charaWordsList = aCharaWordsList;
	}
}

public class CharaWordsListManager : SingletonMonoBehaviour<CharaWordsListManager> {

	public delegate void DidLoadCharacterWordsDataHandler();
	public event DidLoadCharacterWordsDataHandler onDidLoadCharacterWordsDataHandler;

	CharaWordsDataClass charaWordsData;

	[HideInInspector]
	public CharaWordsDataClass CharaWordsData{
		set{charaWordsData = value;}
		get{
			if(charaWordsData == null){

			}
			return charaWordsData;
		}
	}

	void Start () {

		LoadData ();
	}

	//保存
	public void SaveData()
	{
		if (charaWordsData != null) {
			SingletonMonoBehaviour<SaveDataManager>.Instance.SaveCharacterWordsListData (charaWordsData);
		}
	}

	//読み込み startで呼ばれる
	void LoadData()
	{
		//端末からロードする
		var saveData =  SingletonMonoBehaviour<SaveDataManager>.Instance.LoadCharacterWordsListData ();
		if (saveData != null) {
			Debug.Log ("LoadData Character Words | Exist SaveData | " + saveData.version);
			charaWordsData = saveData;
		}
		else{
			Debug.Log ("LoadData Character Words | InitialSetting");
			InitialSetting();
		}
	}
	public void LoadDataWithVersion(string version, int textMaxCount)
	{
		// Start must already have loaded or built the data, since the stored version is what gets
		// compared.
		if (version == null || charaWordsData == null) {
			Debug.LogError ("LoadDataWithVersion Error");
			if (onDidLoadCharacterWordsDataHandler != null) {
				onDidLoadCharacterWordsDataHandler ();
			}
			return;
		}

		if (charaWordsData.version.Equals (version) == false) {
			SingletonMonoBehaviour<ParseManager>.Instance.LoadCharacterWordsData (version, textMaxCount, (list)=>{
				if(list != null){
					Debug.Log ("LoadData Character Words | Exist New Version");
					// The fetched list is only held in memory here; it reaches the device only
					// when SaveData is called.
					charaWordsData = new CharaWordsDataClass (version, list);
				}
				if (onDidLoadCharacterWordsDataHandler != null) {
					onDidLoadCharacterWordsDataHandler ();
				}
			});
		} else {
			Debug.Log ("LoadData Character Words | Exist Equal Version");
			if (onDidLoadCharacterWordsDataHandler != null) {
				onDidLoadCharacterWordsDataHandler ();
			}
		}
	}

	//初期設定
	public void InitialSetting(){
		//現在の端末に入っているデータを用いて、一覧を作る
		var version = "InitialSetting";

		System.Collections.Generic.List<string> strings = new System.Collections.Generic.List<string>();
		for(int loop = 0;loop < ConstManager.charaListCount; loop++){
			//台詞を取得して作成していく
			var texts = string.Join (",", SingletonMonoBehaviour<DataCreateManager>.Instance.CharacterWords((TypeOfCharacter)loop));
			strings.Add (texts);
		}
			
		// The version string is a fixed marker, so a later LoadDataWithVersion fetches unless it
		// is given exactly this value.
		charaWordsData = new CharaWordsDataClass (version, strings);
		//初期設定完了したので、端末に保存
		SaveData ();
	}
		
	void Update () {

	}

	public string CharacterChatText(TypeOfCharacter characterType) {
		
		// Example: an entry "Hi|there,Yo" splits into two lines. Integer Random.Range excludes its
		// upper bound, so either line can be picked, and "Hi|there" comes back on two lines.
		string[] sentenceArray = charaWordsData.charaWordsList [(int)characterType].Split (',');
		var textTemp = sentenceArray [Random.Range (0, sentenceArray.Length)];
		//改行コードを変換して改行コードにする
		var textReplaced = textTemp.Replace('|', '\n');

		return textReplaced;
	}
}
