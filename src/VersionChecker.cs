/*
 * Checks once per launch whether a newer build is published. Launched clears ShowedAlert at app
 * load, and Start runs CheckVersion, which sets the flag before sending. The response text and
 * Application.version are both parsed as floats, and a higher server value shows an update prompt
 * after a short delay; its confirm button opens the store page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using Ricimi;
using TMPro;
using UnityEngine.iOS;
using ZendaTra;
using CodeStage.AntiCheat.ObscuredTypes;



public class VersionChecker : MonoBehaviour {
	void Start () {
		StartCoroutine (CheckVersion ());
	}

	[RuntimeInitializeOnLoadMethod]
	private static void Launched()
	{
		Debug.Log ("Launched");
		ObscuredPrefs.SetBool ("ShowedAlert",false);
	}

	IEnumerator CheckVersion(){

		if (ObscuredPrefs.GetBool ("ShowedAlert")) {
			yield break;
		}


		using (UnityWebRequest request = Application.platform == RuntimePlatform.IPhonePlayer ? UnityWebRequest.Get ("https://config.example/animaltowerbattle.config/DTB_AndroidVersion_Now.txt") : 
			Application.platform == RuntimePlatform.Android ? UnityWebRequest.Get ("https://config.example/animaltowerbattle.config/DTB_AndroidVersion_Now.txt") : 
			UnityWebRequest.Get ("https://config.example/animaltowerbattle.config/DTB_AndroidVersion_Now.txt")
		) {

			// Set before the request, so even a failed or non-200 response is not retried until
			// Launched clears it on the next launch.
			ObscuredPrefs.SetBool ("ShowedAlert",true);
			yield return request.Send ();

			// Network errors are only logged; any status other than 200 is ignored.
			if (request.isError) {
				Debug.Log (request.error);
			} else if (request.responseCode == 200) {

				string serverVersion = request.downloadHandler.text;
				// An empty body stops the check without a prompt.
				if (serverVersion == string.Empty) {
					yield break;
				}
				Debug.Log ("version=" + Application.version);
				Debug.Log (serverVersion);


				float version = float.Parse (serverVersion);
				Debug.Log (version);

				float codeVersion = float.Parse (Application.version);
				Debug.Log (codeVersion);

				// Example: server text 1.3 against app version 1.2 gives 1.3 > 1.2 and a prompt;
				// equal values give none.
				if (version > codeVersion) {
					Debug.Log ("show update alert");
					StartCoroutine(ShowAlertMae()) ;
				}


			}
		}
	}

	IEnumerator ShowAlertMae() {
		yield return new WaitForSeconds (0.4f);
		ShowAlert ();

	}
	private void ShowAlert ()
	{
		string title = string.Empty ;
		string message = string.Empty ;
		// Japanese labels are the defaults; the English branch overwrites the message and both
		// buttons, and the title stays empty either way.
		string okbtn = "更新する";
		string laterbtn = "あとで" ;

		if (IsJapanese () == true) {
			title = string.Empty ;
			message = "ストアに新しいアップデートがあります。お手数おかけしますが最新版をお使いください。\n旧バージョンの場合マッチングされない場合があります。" ;
		}else {
			title = string.Empty ;
			message = "Please update to the latest version.";
			okbtn = "OK";
			laterbtn = "Later";
		}

		new Alert (title, message)
			.SetPositiveButton (okbtn, () => {
				// Confirm opens the store page; Later only dismisses the alert.
				WriteReview();
		})
			.SetNegativeButton (laterbtn, () => {
		})
			.Show ();
	}

	public void WriteReview() {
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


	void Update () {
		
	}


}
