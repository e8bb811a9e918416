/*
 * Talks to a Parse backend: it reads the start-up configuration row for the running version,
 * inserts or updates one statistics row per user keyed by UUID, reads per-character word lists,
 * and records tweet events. Each public call starts an async query or save and continues on the
 * caller's synchronization context. Results come back as public field writes, as the
 * onDidLoadAppStartData and onDidSaveUserData events, or as a caller-supplied callback. Every
 * continuation first goes through CheckTask, which logs the outcome and decides whether the
 * success path runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using System.Threading.Tasks;

public class ParseManager : SingletonMonoBehaviour <ParseManager>{

	// const
	private const string	PARSE_CLASS_STARTDATA					= "AppStartDataClassAndroid";
	/// <summary>
	/// Column names of the start-data class; ParseObject lookups below use these strings as keys,
	/// so they have to match the server columns.
	/// </summary>
	private const string	PARSE_COLUMN_STARTDATA_VERSION			= "Version";
	private const string	PARSE_COLUMN_STARTDATA_NEXTVERSION		= "NextVersion";
	private const string	PARSE_COLUMN_STARTDATA_PUBLISHTYPE		= "PublishType";
	private const string	PARSE_COLUMN_STARTDATA_CWLVERSION		= "CharacterWordsListVersion";
	private const string	PARSE_COLUMN_STARTDATA_CWLMAXCOUNT		= "CharacterWordsListMaxCount";
	private const string	PARSE_COLUMN_STARTDATA_CDATAURL			= "CDataURL";
	private const string	PARSE_COLUMN_STARTDATA_BANNERSSP		= "BannerSSP";
	private const string	PARSE_COLUMN_STARTDATA_MOVIESSP			= "MovieSSP";
	private const string	PARSE_COLUMN_STARTDATA_INTERSTITIALSSP	= "InterstitialSSP";
	private const string	PARSE_COLUMN_STARTDATA_ADFREQONCLEAN		= "AdFreqOnCleanAll";
	private const string	PARSE_COLUMN_STARTDATA_ADFREQAFTERKUJI	= "AdFreqAfterKuji";
	private const string	PARSE_COLUMN_STARTDATA_APPSTOREURL		= "AppStoreURL";
	private const string	PARSE_COLUMN_STARTDATA_ANDROIDSTOREURL	= "AndroidStoreURL";

	/// <summary>
	/// The UserData class holds one row per user, and SaveUserData finds that row by its UUID
	/// column.
	/// </summary>
	private const string	PARSE_CLASS_USERDATA					= "UserData";
	private const string	PARSE_COLUMN_USERDATA_UUID				= "UUID";
	private const string	PARSE_COLUMN_USERDATA_APPPLAYTIME		= "AppPlayTime";
	private const string	PARSE_COLUMN_USERDATA_LOGINDAYCOUNT		= "GrossLoginDayCount";
	private const string	PARSE_COLUMN_USERDATA_PONPONCOUNT		= "GrossPonponCount";
	private const string	PARSE_COLUMN_USERDATA_GETCOINCOUNT		= "GrossGetCoinCount";
	private const string	PARSE_COLUMN_USERDATA_CHARAKINDCOUNT	= "GrossCharacterKindCount";
	private const string	PARSE_COLUMN_USERDATA_INTERIORKINDCOUNT	= "GrossInteriorKindCount";
	private const string	PARSE_COLUMN_USERDATA_KUJICOUNT			= "GrossKujiCount";
	private const string	PARSE_COLUMN_USERDATA_TWEETCOUNT		= "GrossTweetCount";
	private const string	PARSE_COLUMN_USERDATA_REVIEWCOUNT		= "GrossReviewCount";

	/// <summary>
	/// DidTweetClass rows are only ever inserted, one per SaveTweetData call, and never read back
	/// here.
	/// </summary>
	private const string	PARSE_CLASS_DIDTWEET					= "DidTweetClass";
	private const string	PARSE_COLUMN_DIDTWEET_UUID				= "UUID";
	private const string	PARSE_COLUMN_DIDTWEET_TWEETCOUNT		= "GrossTweetCount";
	private const string	PARSE_COLUMN_DIDTWEET_CCHATTEXT			= "CharacterChatText";
	private const string	PARSE_COLUMN_DIDTWEET_CHARACTERNAME		= "CharacterName";

	// Delegate宣言のキーワードはdelegate
	public delegate void	DidLoadAppStartDataHandler( TypeOfOnlineCheckResult resultType );
	/// <summary>
	/// Receives Success or Error from SaveUserData; on Success, updateTime has already been set.
	/// </summary>
	public delegate void	DidSaveUserDataHandler( TypeOfOnlineCheckResult resultType );
	/// <summary>
	/// Receives the joined word strings, one per character, or null when the load fails or the row
	/// count is wrong.
	/// </summary>
	public delegate void	DidLoadCharacterWordsDataHandler( List <string> wordsList );

	// メンバデータ宣言
	[HideInInspector]
	public DateTime			updateTime;
	/// <summary>
	/// These config fields are written only by LoadAppStartData and keep their old values until a
	/// Success result arrives. On a NewVersion result, only the two store URLs are refreshed.
	/// </summary>
	[HideInInspector]
	public string			wordsListVersion;
	[HideInInspector]
	public int				wordsListMaxCount;
	[HideInInspector]
	public string			pAppStoreURL;
	[HideInInspector]
	public string			pAndoridStoreURL;
	[HideInInspector]
	public string			pBannerSSP;
	[HideInInspector]
	public string			pMovieSSP;
	[HideInInspector]
	public string			pInterstitialSSP;
	[HideInInspector]
	public string			pAdFreqOnCleanAll;
	[HideInInspector]
	public string			pAdFreqAfterKuji;

	// 購読メソッド
	public event DidLoadAppStartDataHandler		onDidLoadAppStartData;
	public event DidSaveUserDataHandler			onDidSaveUserData;

	//----------------------------

	// Use this for initialization
	void Start () {
	}

	//----------------------------
	//	PCへのデータロード
	//----------------------------
	public void	LoadAppStartData () {
		// The query has no filter and fetches every row of the class; version matching happens on
		// the client in the loop.
		ParseQuery<ParseObject> query = new ParseQuery<ParseObject>(PARSE_CLASS_STARTDATA);
		// The continuation runs on the main thread's context, so the event handlers and the fields
		// set here are invoked and written on Unity's main thread.
		query.FindAsync().ContinueWith(task => {
			if (CheckTask("LoadAppStartData", task)) {
				IEnumerable<ParseObject> objects = task.Result;
				bool	isFindVersion = false;
				foreach (ParseObject go in objects) {
					// Only the row whose Version column reads gameCurrentVersion ("1.0") is used; the first
					// match wins because of the break below, and any other rows are ignored.
					if (go[PARSE_COLUMN_STARTDATA_VERSION].ToString().Equals(ConstManager.gameCurrentVersion)) {
						isFindVersion = true;
						// PublishType is stored as integer text and cast to TypeOfPublish. It is
						// written to ConstManager before the branch, so it changes even on a
						// NewVersion result.
						TypeOfPublish	publishType = (TypeOfPublish)int.Parse(go[PARSE_COLUMN_STARTDATA_PUBLISHTYPE].ToString());
						ConstManager.typeOfPublish = publishType;
						if (publishType == TypeOfPublish.AppStore) {
							// For AppStore rows, a NextVersion different from Version (say "1.0"
							// against "1.1") reports NewVersion and sets only the store URLs.
							// Equal values load the full config.
							if (!go[PARSE_COLUMN_STARTDATA_VERSION].ToString().Equals(go[PARSE_COLUMN_STARTDATA_NEXTVERSION].ToString())) {
								pAppStoreURL			= go[PARSE_COLUMN_STARTDATA_APPSTOREURL].ToString();
								pAndoridStoreURL		= go[PARSE_COLUMN_STARTDATA_ANDROIDSTOREURL].ToString();
								if (onDidLoadAppStartData != null) onDidLoadAppStartData(TypeOfOnlineCheckResult.NewVersion);
							} else {
								wordsListVersion		= go[PARSE_COLUMN_STARTDATA_CWLVERSION].ToString();
								wordsListMaxCount		= int.Parse(go[PARSE_COLUMN_STARTDATA_CWLMAXCOUNT].ToString());
								pAppStoreURL			= go[PARSE_COLUMN_STARTDATA_APPSTOREURL].ToString();
								pAndoridStoreURL		= go[PARSE_COLUMN_STARTDATA_ANDROIDSTOREURL].ToString();
								pBannerSSP				= go[PARSE_COLUMN_STARTDATA_BANNERSSP].ToString();
								pMovieSSP				= go[PARSE_COLUMN_STARTDATA_MOVIESSP].ToString();
								pInterstitialSSP		= go[PARSE_COLUMN_STARTDATA_INTERSTITIALSSP].ToString();
								pAdFreqOnCleanAll		= go[PARSE_COLUMN_STARTDATA_ADFREQONCLEAN].ToString();
								pAdFreqAfterKuji		= go[PARSE_COLUMN_STARTDATA_ADFREQAFTERKUJI].ToString();
								if (onDidLoadAppStartData != null) onDidLoadAppStartData(TypeOfOnlineCheckResult.Success);
							}
						} else {
							// Non-AppStore publish types ignore NextVersion and always load the
							// full config.
							wordsListVersion		= go[PARSE_COLUMN_STARTDATA_CWLVERSION].ToString();
							wordsListMaxCount		= int.Parse(go[PARSE_COLUMN_STARTDATA_CWLMAXCOUNT].ToString());
							pAppStoreURL			= go[PARSE_COLUMN_STARTDATA_APPSTOREURL].ToString();
							pAndoridStoreURL		= go[PARSE_COLUMN_STARTDATA_ANDROIDSTOREURL].ToString();
							pBannerSSP				= go[PARSE_COLUMN_STARTDATA_BANNERSSP].ToString();
							pMovieSSP				= go[PARSE_COLUMN_STARTDATA_MOVIESSP].ToString();
							pInterstitialSSP		= go[PARSE_COLUMN_STARTDATA_INTERSTITIALSSP].ToString();
							pAdFreqOnCleanAll		= go[PARSE_COLUMN_STARTDATA_ADFREQONCLEAN].ToString();
							pAdFreqAfterKuji		= go[PARSE_COLUMN_STARTDATA_ADFREQAFTERKUJI].ToString();
							if (onDidLoadAppStartData != null) onDidLoadAppStartData(TypeOfOnlineCheckResult.Success);
						}
						break;
					}
				}
				// No matching row, including an empty class, is reported as Error, the same as a
				// failed query.
				if (!isFindVersion) {
					if (onDidLoadAppStartData != null) onDidLoadAppStartData(TypeOfOnlineCheckResult.Error);
				}
			} else {
				if (onDidLoadAppStartData != null) onDidLoadAppStartData(TypeOfOnlineCheckResult.Error);
			}
		}, TaskScheduler.FromCurrentSynchronizationContext());
	}

	//----------------------------
	//	Serverへのデータセーブ
	//----------------------------
	public void	SaveUserData () {
		// These values are read synchronously before the query starts, so the saved row reflects
		// the state at call time, not at save time.
		GrossPlayData		userData			= SingletonMonoBehaviour <GrossPlayDataManager>.Instance.CGrossPlayData;
		int					characterKindCount	= SingletonMonoBehaviour <DataCreateManager>.Instance.GetCharacterKindCount();
		int					interiorKindCount	= SingletonMonoBehaviour <DataCreateManager>.Instance.GetInteriorKindCount();
		int					loadPlayTime		= SingletonMonoBehaviour <SaveDataManager>.Instance.LoadPlayTimeData();
		// loadPlayTime is treated as seconds and turned into minutes rounded to two decimals; for
		// example, 125 s gives 2.0833 min, then 208.33, rounded to 208, giving 2.08.
		TimeSpan			span				= (new TimeSpan(0,0,0, Mathf.RoundToInt(loadPlayTime)));
		float				appPlayMinutes		= Mathf.Round((float)span.TotalMinutes*100.0f) / 100.0f;
		// The literal "UUID" has the same value as PARSE_COLUMN_USERDATA_UUID.
		ParseQuery<ParseObject> query			= ParseObject.GetQuery(PARSE_CLASS_USERDATA).WhereEqualTo("UUID", userData.gUserID);
		// saveObject is captured by both continuations. The first reassigns it to the object
		// actually saved, so the second can read that object's UpdatedAt.
		ParseObject			saveObject			= new ParseObject(PARSE_CLASS_USERDATA);
		
		// FirstAsync yields the first row matching the UUID. An existing row is updated in place;
		// otherwise a new row is built with the UUID set.
		query.FirstAsync().ContinueWith(task => {
			if (CheckTask("GetUserData", task)) {
				ParseObject		go			= task.Result;
				if (go != null) {
					go[PARSE_COLUMN_USERDATA_APPPLAYTIME]		= appPlayMinutes.ToString();
					go[PARSE_COLUMN_USERDATA_LOGINDAYCOUNT]		= userData.gLoginDayList.Count;
					go[PARSE_COLUMN_USERDATA_PONPONCOUNT]		= userData.gPonponCount;
					go[PARSE_COLUMN_USERDATA_GETCOINCOUNT]		= userData.gGetCoinCount;
					go[PARSE_COLUMN_USERDATA_CHARAKINDCOUNT]	= characterKindCount;
					go[PARSE_COLUMN_USERDATA_INTERIORKINDCOUNT]	= interiorKindCount;
					go[PARSE_COLUMN_USERDATA_KUJICOUNT]			= userData.gPlayKujiCount;
					go[PARSE_COLUMN_USERDATA_TWEETCOUNT]		= userData.gTweetCount;
					go[PARSE_COLUMN_USERDATA_REVIEWCOUNT]		= userData.gReviewCount;
					// saveObject must point at the fetched row so the later UpdatedAt read comes
					// from the server's answer for that row.
					saveObject = go;
					return go.SaveAsync();
				} else {
					saveObject = new ParseObject (PARSE_CLASS_USERDATA);
					saveObject	[PARSE_COLUMN_USERDATA_UUID]				= userData.gUserID;
					saveObject	[PARSE_COLUMN_USERDATA_APPPLAYTIME]			= appPlayMinutes.ToString();
					saveObject	[PARSE_COLUMN_USERDATA_LOGINDAYCOUNT]		= userData.gLoginDayList.Count;
					saveObject	[PARSE_COLUMN_USERDATA_PONPONCOUNT]			= userData.gPonponCount;
					saveObject	[PARSE_COLUMN_USERDATA_GETCOINCOUNT]		= userData.gGetCoinCount;
					saveObject	[PARSE_COLUMN_USERDATA_CHARAKINDCOUNT]		= characterKindCount;
					saveObject	[PARSE_COLUMN_USERDATA_INTERIORKINDCOUNT]	= interiorKindCount;
					saveObject	[PARSE_COLUMN_USERDATA_KUJICOUNT]			= userData.gPlayKujiCount;
					saveObject	[PARSE_COLUMN_USERDATA_TWEETCOUNT]			= userData.gTweetCount;
					saveObject	[PARSE_COLUMN_USERDATA_REVIEWCOUNT]			= userData.gReviewCount;
					return saveObject.SaveAsync();
				}
			} else {
				// The lookup failing or being canceled also falls through to inserting a new row
				// rather than reporting Error.
				saveObject = new ParseObject (PARSE_CLASS_USERDATA);
				saveObject	[PARSE_COLUMN_USERDATA_UUID]				= userData.gUserID;
				saveObject	[PARSE_COLUMN_USERDATA_APPPLAYTIME]			= appPlayMinutes.ToString();
				saveObject	[PARSE_COLUMN_USERDATA_LOGINDAYCOUNT]		= userData.gLoginDayList.Count;
				saveObject	[PARSE_COLUMN_USERDATA_PONPONCOUNT]			= userData.gPonponCount;
				saveObject	[PARSE_COLUMN_USERDATA_GETCOINCOUNT]		= userData.gGetCoinCount;
				saveObject	[PARSE_COLUMN_USERDATA_CHARAKINDCOUNT]		= characterKindCount;
				saveObject	[PARSE_COLUMN_USERDATA_INTERIORKINDCOUNT]	= interiorKindCount;
				saveObject	[PARSE_COLUMN_USERDATA_KUJICOUNT]			= userData.gPlayKujiCount;
				saveObject	[PARSE_COLUMN_USERDATA_TWEETCOUNT]			= userData.gTweetCount;
				saveObject	[PARSE_COLUMN_USERDATA_REVIEWCOUNT]			= userData.gReviewCount;
				return saveObject.SaveAsync();
			}
		}, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap().ContinueWith(task => {
			// Unwrap flattens the Task<Task> from the first continuation, so this step waits for
			// SaveAsync itself, not just the lookup.
			if (CheckTask("SaveUserData", task)) {
				// UpdatedAt is nullable and is read as UTC; it is converted to local time before
				// being stored in updateTime.
				DateTime		updateUtcTime	= (DateTime)saveObject.UpdatedAt;
				updateTime = updateUtcTime.ToLocalTime();
				if (onDidSaveUserData != null) onDidSaveUserData(TypeOfOnlineCheckResult.Success);
			} else {
				if (onDidSaveUserData != null) onDidSaveUserData(TypeOfOnlineCheckResult.Error);
			}
		}, TaskScheduler.FromCurrentSynchronizationContext());
	}

	//----------------------------
	//	CharacterWordsPCへのロード
	//----------------------------
	public void LoadCharacterWordsData ( string className, int maxTextCount, DidLoadCharacterWordsDataHandler handler ) {
		// With no handler, nothing is queried at all.
		if (handler == null) return;

		// Rows are ordered by CharacterID, so the index of each entry in wordsList follows that
		// ordering.
		ParseQuery<ParseObject>	query = ParseObject.GetQuery(className).OrderBy("CharacterID");
		query.FindAsync().ContinueWith(task => {
			if (CheckTask("LoadCharacterWordsData", task)) {
				IEnumerable<ParseObject> objects = task.Result;
				List <string>	wordsList		= new List<string>();
				foreach (ParseObject go in objects) {
					List <string>	oneWordsList = new List <string>();
					// Columns run from Text1 to TextmaxTextCount inclusive; a cell holding "0",
					// or a missing or null one, marks an unused slot and is skipped.
					for (int i = 1; i <= maxTextCount; i++) {
						string	key			= "Text" + i.ToString();
						string	wordsText	= (go.ContainsKey(key) && go[key] != null) ? go[key].ToString() : "0";
						if (!wordsText.Equals("0")) {
							oneWordsList.Add(wordsText);
						}
					}
					// Each row becomes one comma-joined string; for example, Text1 "Hi", Text2 "0"
					// and Text3 "Yo" with maxTextCount 3 give "Hi,Yo". A row with no usable text
					// gives an empty string.
					wordsList.Add(String.Join(",", oneWordsList.ToArray()));
				}
				// The list is passed on only if it has exactly one entry per character; any other
				// row count reports null, like a failed query.
				if (wordsList.Count == ConstManager.charaListCount) {
					handler(wordsList);
				} else {
					handler(null);
				}
			} else {
				handler(null);
			}
		}, TaskScheduler.FromCurrentSynchronizationContext());
	}

	//----------------------------
	//	SaveTweetData
	//----------------------------
	public void SaveTweetData ( string characterName, string characterChat ) {
		// Each call inserts a fresh row stamped with the user's UUID and the current gross tweet
		// count.
		ParseObject		saveObject					= new ParseObject (PARSE_CLASS_DIDTWEET);
		saveObject [PARSE_COLUMN_DIDTWEET_UUID]			= SingletonMonoBehaviour <GrossPlayDataManager>.Instance.CGrossPlayData.gUserID;
		saveObject [PARSE_COLUMN_DIDTWEET_TWEETCOUNT]	= SingletonMonoBehaviour <GrossPlayDataManager>.Instance.CGrossPlayData.gTweetCount;
		saveObject [PARSE_COLUMN_DIDTWEET_CHARACTERNAME]	= characterName;
		saveObject [PARSE_COLUMN_DIDTWEET_CCHATTEXT]	= characterChat;
		// The outcome is only logged; no event or callback tells the caller whether the save
		// worked.
		saveObject.SaveAsync().ContinueWith(task => {
			CheckTask("SaveTweetData", task);
		}, TaskScheduler.FromCurrentSynchronizationContext());
	}

	//----------------------------

	private bool CheckTask(string taskName, Task task) {
		// Returns true only when the task finished without being canceled or faulted. For a
		// faulted task, the message of the first inner exception is logged as well.
		if (task.IsCanceled) {
			UnityEngine.Debug.Log(taskName + "キャンセル");
		} else if (task.IsFaulted) {
			UnityEngine.Debug.Log(taskName + "失敗");
			using (IEnumerator<Exception> enumerator = task.Exception.InnerExceptions.GetEnumerator()) {
				if (enumerator.MoveNext()) {
					ParseException	e	= (ParseException)enumerator.Current;
					UnityEngine.Debug.Log(e.Message);
				}
			}
		} else {
			UnityEngine.Debug.Log(taskName + "成功");
			return true;
		}
		return false;
	}
}
