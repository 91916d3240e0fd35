/*
 * Runs the title screen. On start it fixes the frame rate, drops any network session, logs into
 * rankings once per launch, settles a match left unfinished, caps the rating once, and fills the
 * rating text and name field. Most state lives in ObscuredPrefs keys shared with other scenes,
 * such as PlayerName, Rating, isFriendMatch, roomword and the three historyword slots. Buttons
 * open the name panel, start an ordinary or friend match through the visible play button's
 * SceneTransition, or open store and ranking pages. Both match paths are first gated on network
 * reachability and a ban check.
 */
using UnityEngine;
using System;
using DG.Tweening;
using Ricimi;
using UnityEngine.UI;
using UnityEngine.iOS;
using UnityEngine.SocialPlatforms;
using TMPro;
using UnityEngine.Networking;
using ZendaTra;
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine.Purchasing;
using UnityEngine.Store;

public class TitleManager : MonoBehaviour {
	public GameObject nameBackPanel;
	public GameObject namePanel;
	private Text playerButtonText ;
	/// <summary>
	/// Assigned in Start; EndInputName and setPlayerName dereference it, so both need Start to have
	/// run.
	/// </summary>
	private InputField nameInput ;
	/// <summary>
	/// Guards showNamePanel against reopening while the panel is up; closeNamePanel clears it.
	/// </summary>
	public bool showingPanelNow = false;
	public GameObject titleText1 ;
	public GameObject titleText2 ;

	public GameObject getHeartObject ;
	public GameObject RewardVideoButton ;
	public GameObject heartBagButton ;
	public GameObject rankingButton ;
	public GameObject reviewButton ;
	public GameObject settingButton ;
	public GameObject friendButton ;
	public GameObject playButton ;
	public GameObject playButtoniPad ;
	
    private string price1 = string.Empty ;
    private string price2 = string.Empty ;
    private string price3 = string.Empty ;

    void Reset_Rating() {


    }
	void Reset_Rating2() {

		// 最初の起動時だけレートをリセットする
		// rate1700、資格1なら１７００、なければそのまま
		// reset_rating2 : リセット設定をしたかどうかのフラグ。　
		bool reset_rating2 = ObscuredPrefs.GetBool("reset_rating2",false);

		// Example: Rating 1850 becomes 1700 and Rensyo 14 becomes 10, while 1600 and 7 stay as
		// they are; a missing Rating reads as 1500 and is left alone.
		if (reset_rating2 == false) {
			int rating = ObscuredPrefs.GetInt("Rating",1500);
			if (rating > 1700) {
				ObscuredPrefs.SetInt ("Rating", 1700);
			} 

			int winningStreak = ObscuredPrefs.GetInt ("Rensyo", 0);
			if (winningStreak > 10) {
				ObscuredPrefs.SetInt ("Rensyo", 10);
			}

			ObscuredPrefs.SetBool ("reset_rating2", true);
		}

	}

	void InputRateText() {

		Text text = GameObject.Find ("RateText").GetComponent<Text> ();

		int rating = ObscuredPrefs.GetInt ("Rating", 1500) ;
		// RatingMax falls back to the current rating when it was never saved, so a new player sees
		// the same number twice.
		int ratingMax = ObscuredPrefs.GetInt ("RatingMax", rating) ;

		if (IsJapanese() == true) {
		    text.text = "レート:" + rating.ToString() + " 記録:" + ratingMax.ToString();
		} else {
			text.text = "Rating:" + rating.ToString() + " Record:" + ratingMax.ToString();
		}
	}
   
	public void showGetHeartPopUp() {

	}

	public void ShowLeaderBoard() {

		RankingUtility.ShowLeaderboardUI ();
			
	}

	public void GetPriceStr() {
		
	}
   
	public void ShowRewardedAd() {
		
	}

	/// <summary>
	/// Unity calls this once per app load, so clearing the flag makes Start attempt the ranking
	/// login once per launch rather than every time the title scene loads.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	private static void RankingLogin() {
		ObscuredPrefs.SetBool ("GameCenterLoginChecked",false);
	}
   
	void Start()
	{
		QualitySettings.vSyncCount = 0;  // VSyncをOffにする
		Application.targetFrameRate = 60; // ターゲットフレームレートを60に設定
		// Leaves any network session from a previous match before the title screen is used.
		PhotonNetwork.Disconnect();

		// ゲームセンターにログインしていない場合はログインする
		bool loginChecked =  ObscuredPrefs.GetBool("GameCenterLoginChecked",false);
		if (loginChecked == false) {

			RankingUtility.Auth (null);

		}
		// Set after the call whether or not login succeeds, so Auth is tried only once per launch.
		ObscuredPrefs.SetBool("GameCenterLoginChecked",true);


		// overLogin flagで通信切れを検知
		int playingNow = ObscuredPrefs.GetInt("PlayingNow",0);
		// PlayingNow still being 1 at the title screen marks a match that was left unfinished; it
		// is settled through GameDirector with false and 0, using the friend variant when
		// isFriendMatch is set.
		if (playingNow == 1) {
			bool isFriend = ObscuredPrefs.GetBool ("isFriendMatch", false);
			if (isFriend == true) {
				GameObject.Find("GameDirector").GetComponent<GameDirector>().recordResultFriend(false, 0);
			} else {
				GameObject.Find("GameDirector").GetComponent<GameDirector>().recordResult(false, 0);
			}
		}

		// Capping runs before InputRateText, so the rating shown is already capped.
		Reset_Rating2();
		InputRateText();
		
		//名前入力フィールドを探す
		nameInput = GameObject.Find("NameInputField").GetComponent<InputField>();	
		setPlayerName();
		


		if (IsJapanese() == true) {

		}else {
			titleText1.GetComponent<TextMeshProUGUI>().text = "AnimalTower";
			titleText2.GetComponent<TextMeshProUGUI>().text = "Wars";
		}

		// On iPad the separate iPad play button replaces the normal one; the methods below pick
		// between the two by the same isIPad test.
		if (isIPad) {
			float scale = 0.8f;
			rankingButton.transform.localScale = new Vector3(scale,scale,scale);
			reviewButton.transform.localScale = new Vector3(scale,scale,scale);
			playButton.SetActive(false);
			playButtoniPad.SetActive(true);
		}

		AdjustSoundVolume ();

		// Unsubscribed in OnDestroy so the static event does not call into a destroyed title
		// manager.
		Everyplay.ReadyForRecording += OnReadyForRecording;


	}

	void OnDestroy () {
		Everyplay.ReadyForRecording -= OnReadyForRecording;
	}
		
	public void OnReadyForRecording (bool enabled) {

	
		if (enabled == true) {
			ObscuredPrefs.SetBool ("isUseEveryplay",true);
		} else {
			ObscuredPrefs.SetBool ("isUseEveryplay",false);
		}
	}

	/// <summary>
	/// Sets the play, ranking and the two shared button sounds to the saved sound volume, so
	/// calling it again leaves them the same.
	/// </summary>
	public void AdjustSoundVolume(){
		// Writing the value back stores the default of 1 on first run, so the settings slider
		// reads the same value.
		float soundvolume = PlayerPrefs.GetFloat("soundvolume", 1f);
		PlayerPrefs.SetFloat("soundvolume",soundvolume) ;
		Debug.Log(soundvolume);
		// Only one play button is active, chosen by the same iPad test as in Start.
		if(isIPad) {
			playButtoniPad.GetComponent<AudioSource> ().volume = soundvolume;
		}else {
			playButton.GetComponent<AudioSource> ().volume = soundvolume;
		}
		rankingButton.GetComponent<AudioSource> ().volume = soundvolume;
		GameObject.Find("BubbleButtonSound").GetComponent<AudioSource> ().volume = soundvolume;
	
		GameObject.Find("ButtonSound").GetComponent<AudioSource> ().volume = soundvolume;
	}


	public static bool isIPad
	{
		get
		{
			return SystemInfo.deviceModel.Contains("iPad");
		}
	}

    public void EndInputName ()
	{
		//nameInputのテキストが空の時
		if ( nameInput.text == string.Empty ) {
			ObscuredPrefs.SetString("PlayerName","No Name");
		}
		else {
			//ファイルに値を保存（中身がPlayerのデータに入力したテキストを入れる文言）
			ObscuredPrefs.SetString("PlayerName", nameInput.text);
		}

	}



	//名前入力欄を初期化
	private void setPlayerName () {
		//ファイルから値を取り出す
		string playerName = ObscuredPrefs.GetString("PlayerName");
		
		if(playerName != string.Empty) {
			nameInput.text = playerName;		
		}
		else {
			nameInput.text = "No name";		
		}
	}


	public void ToGameScene() {
		//モバイルデータ通信か、Wifi通信に繋がっていない場合、ネットワークエラーの表紙を出す。
		if (Application.internetReachability == NetworkReachability.NotReachable || ObscuredPrefs.GetBool ("checked") == false) {
			string title = string.Empty ;
			string message = string.Empty ;
			if (IsJapanese () == true) {
				title = "ネットワークエラー" ;
				message = "通信状況を確認してください。" ;
			} else {
				title = "Network Error" ;
				message = "Please check your network connection, and try again." ;
			}
			new Alert (title, message)
				.SetPositiveButton ("OK", () => {
				return;
			})
				.Show ();
		} else {
			if (GameObject.Find("GameId").GetComponent<GameId> ().isBanned() == true) {
				string title = string.Empty ;
				string message = string.Empty ;
				if (IsJapanese () == true) {
					title = "BAN" ;
					message = "利用を禁止されました。" ;
				}else {
					title = "Ban" ;
					message = "Sorry, You are banned.";
				}

				new Alert (title, message)
					.SetPositiveButton ("OK", () => {
					return;
				})
					.Show ();
			} else {

				// Cleared because JoinFriendRoomWithWord sets it to true and the value stays saved
				// across scenes.
				ObscuredPrefs.SetBool ("isFriendMatch", false);


				if (isIPad) {
					playButtoniPad.GetComponent<SceneTransition> ().PerformTransition ();
				}else {
					playButton.GetComponent<SceneTransition> ().PerformTransition ();
				}
			}
		}
	}

	public void JoinFriendRoomWithWord() {

		//モバイルデータ通信か、Wifi通信に繋がっていない場合、ネットワークエラーの表紙を出す。
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			string title = string.Empty ;
			string message = string.Empty ;
			if (IsJapanese () == true) {
				title = "ネットワークエラー" ;
				message = "通信状況を確認してください。" ;
			} else {
				title = "Network Error" ;
				message = "Please check your network connection, and try again." ;
			}
			new Alert (title, message)
				.SetPositiveButton ("OK", () => {
				return;
			})
				.Show ();
		} else {
			//BAN判定

			if (GameObject.Find("GameId").GetComponent<GameId> ().isBanned() == true) {
				string title = string.Empty ;
				string message = string.Empty ;
				if (IsJapanese () == true) {
					title = "BAN" ;
					message = "利用を禁止されました。" ;
				}else {
					title = "Ban" ;
					message = "Sorry, You are banned.";
				}

				new Alert (title, message)
					.SetPositiveButton ("OK", () => {
					return;
				})
					.Show ();
			} else {
				string text = GameObject.Find("RoomInputField").GetComponent<InputField> ().text.Replace (" ", "").Replace ("　", "");

				// The cleaned word is saved as both roomword and roomname; isFriendMatch marks the
				// match type, and Start also reads it in its unfinished-match check.
				ObscuredPrefs.SetString ("roomword", text);
				ObscuredPrefs.SetString ("roomname", text);
				ObscuredPrefs.SetBool ("isFriendMatch", true);

				SaveHistoryWord (text);

				if (isIPad) {
					playButtoniPad.GetComponent<SceneTransition> ().PerformTransition ();
				}else {
					playButton.GetComponent<SceneTransition> ().PerformTransition ();
				}
			}
		}
	}
	/// <summary>
	/// Keeps up to three room words, most recent first, in historyword1 to historyword3. Example:
	/// with slots a, b, c, saving c gives c, a, b; saving b gives b, a, c; saving a new word d
	/// gives d, a, b and drops c; saving a changes nothing. Empty words are skipped, so an empty
	/// slot only means fewer words have been saved.
	/// </summary>
	private void SaveHistoryWord(string word) {

		if (word == string.Empty) {
			return;
		}
		
		string value1 = ObscuredPrefs.GetString ("historyword1", string.Empty);
		string value2 = ObscuredPrefs.GetString ("historyword2", string.Empty);
		string value3 = ObscuredPrefs.GetString ("historyword3", string.Empty);

		if (word == value1) {
			return ;
		} else if (word != value1 && word != value2 && word != value3) {
			Debug.Log("if 1");
			value3 = value2 ;
			value2 = value1 ;
			value1 = word ;
		} else if (word == value2) {
			Debug.Log("if 2");
			value2 = value1 ;
			value1 = word ;
		} else if (word == value3) {
			Debug.Log("if 3");
			value3 = value2 ;
			value2 = value1 ;
			value1 = word ;
		}

		ObscuredPrefs.SetString ("historyword1", value1);
		ObscuredPrefs.SetString ("historyword2", value2);
		ObscuredPrefs.SetString ("historyword3", value3);

	}
	   

	public void PlayButtonDisenabled() {
	}
	   
    public void showNamePanel() {
		// Ignored while the panel is already showing, so repeated taps do not restart its
		// animation.
		if (showingPanelNow == false) {
			showingPanelNow = true;

			// Starts from zero scale so the iTween grow to 0.65 by 0.2 animates from nothing.
			namePanel.transform.localScale = new Vector3 (0f,0f,1);
			nameBackPanel.SetActive(true);


			InputField nameInput = GameObject.Find("NameInputField").GetComponent<InputField>();
			if (ObscuredPrefs.GetString ("PlayerName") != string.Empty) {
				nameInput.text = ObscuredPrefs.GetString ("PlayerName");
			}

			iTween.ScaleTo(namePanel, iTween.Hash("x",0.65, "y", 0.2,  "delay", 0, "time", 0.4f));
		}
    }
    
	public void closeNamePanel() {
		// iTween calls CompleteHandler by name on this object once the 0.3 s shrink ends, which
		// hides the back panel; renaming that method breaks the callback.
		iTween.ScaleTo(namePanel, iTween.Hash("x",0, "y", 0,  "delay", 0, "time", 0.3f, "oncomplete", "CompleteHandler", "oncompletetarget", gameObject));

		// Reads the NameText label, not the field, and trims it, so a spaces-only name becomes No
		// Name.
		Text nameText = GameObject.Find("NameText").GetComponent<Text>();
		Debug.Log(nameText.text);

		//空白だった場合
		if(nameText.text.Trim() == string.Empty) {
			ObscuredPrefs.SetString("PlayerName","No Name");
		}
		else {
			//ファイルに値を保存（中身がPlayerのデータに入力したテキストを入れる文言）
			ObscuredPrefs.SetString("PlayerName",nameText.text.Trim());
		}
		
		//playerを初期化
		setPlayerName();
		//名前入力欄を初期化した時（終了した時）　
		//ファイルに値を保存（ 中身が 最初の名前入力　データに 1を保存　）
		ObscuredPrefs.SetInt("FirstInputName",1);

		// Cleared last so showNamePanel can open the panel again.
		showingPanelNow = false;

	}

    
    private void CompleteHandler() {		
		nameBackPanel.SetActive(false);
    }


    //  端末のバックキーを使えるように
	void Update() {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.Quit ();
			}
		}
    }
   
	public void WriteReview() {
		// The review flag is set before the platform check, so it is saved even where no page
		// opens.
		ObscuredPrefs.SetInt ("review", 1);
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("https://itunes.apple.com/us/app/animaltower-wars-real-time/idYOUR_APP_STORE_ID?l=ja&ls=1&mt=8");
		}else if(Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("market://details?id=com.example.animaltowerbattle");
			
		}else {

		}
	}
    
    private bool IsJapanese() {
		if (Application.systemLanguage.ToString() == "Japanese") {
			return true ;
        }

        return false ;
    }
}
