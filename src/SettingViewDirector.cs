/*
 * Drives the settings panel on the title screen. Opening it loads the saved volumes into two
 * sliders, and slider changes are written to PlayerPrefs. Closing slides the panel off and has
 * TitleManager reapply sound volume. Music volume takes effect at once on the MainSoundScript
 * source, while sound-effect volume reaches the button sources only through
 * TitleManager.AdjustSoundVolume.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Ricimi;
using UnityEngine.UI;
using UnityEngine.iOS;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Purchasing;
using UnityEngine.Store;

public class SettingViewDirector : MonoBehaviour {

	public Slider bgmVolumeSlider ;
	public Slider soundVolumeSlider ;
	public Text priceText ;
	public Text restoreText ;
	public Text priceTitle ;
	public Text restoreTitle ;
	public GameObject purchaseRemoveadsButton ;
	public GameObject restoreButton ;

	public bool setting = true;

	void Start() {

		// Titles keep their scene text on Japanese systems and switch to English otherwise.
		if (IsJapanese () == false) {
			priceTitle.text = "Remove Ads";
			restoreTitle.text = "Restore";
		}

		// Shrinks both purchase buttons to 80 percent on any iPad.
		if (isIPad) {
			float scale = 0.8f;
			purchaseRemoveadsButton.transform.localScale = new Vector3(scale,scale,scale);
			restoreButton.transform.localScale = new Vector3(scale,scale,scale);
		}
	
	}

	public static bool isIPad
	{
		get
		{
			return SystemInfo.deviceModel.Contains("iPad");
		}
	}
	
		

	public void SettingButtonPressed(){
		GameObject.Find("BubbleButtonSound").GetComponent<AudioSource>().Play();
		GameObject.Find("SettingPanel").GetComponent<DOTweenAnimation>().DORestart();

		// Reading and then writing back stores the default, 0.8 here and 1 for sound, on first
		// open, so later reads agree.
		float bgmvolume = PlayerPrefs.GetFloat("bgmvolume", 0.8f);
		PlayerPrefs.SetFloat("bgmvolume",bgmvolume) ;
		bgmVolumeSlider.value = bgmvolume ;


		float soundvolume = PlayerPrefs.GetFloat("soundvolume", 1f);
		PlayerPrefs.SetFloat("soundvolume",soundvolume) ;
		soundVolumeSlider.value = soundvolume ;

	}

	public void ReshowView(){
		// Grows CloseButton back to full size over 0.3 s, after a 0.8 s wait.
		GameObject.Find ("CloseButton").transform.DOScale (new Vector3 (1, 1, 1), 0.3f).SetDelay(0.8f);
	}

	public void CloseButtonPressed(){
		GameObject.Find ("TitleManager").GetComponent<TitleManager> ().AdjustSoundVolume ();
		GameObject.Find("BubbleButtonSound").GetComponent<AudioSource>().Play();
		GameObject.Find ("SettingPanel").transform.DOMoveY (-1427, 0.7f).SetDelay (0f).Play ();
		GameObject.Find ("TitleManager").GetComponent<TitleManager> ().AdjustSoundVolume ();
	}
	IEnumerator SetFirstPosition() {
		// The 0.7 s wait equals the close slide's duration, so the reset comes after the panel has
		// moved.
		yield return new WaitForSeconds(0.7f);
		GameObject.Find ("SettingPanel").transform.position = new Vector3 (0,0,0);
	}

	public void BGMSliderValueChanged(){
		
		GameObject.Find ("MainSoundScript").GetComponent<AudioSource>().volume = bgmVolumeSlider.value;
		PlayerPrefs.SetFloat ("bgmvolume", bgmVolumeSlider.value);
	}
	public void SoundSliderValueChanged(){
		// This only saves the value; it reaches the button sounds when CloseButtonPressed calls
		// AdjustSoundVolume.
		PlayerPrefs.SetFloat ("soundvolume", soundVolumeSlider.value);
	}

	public void OpenTwitter(){
		Application.OpenURL ("https://twitter.com/exampleapp");
	}
		
	private bool IsJapanese() {
		if (Application.systemLanguage.ToString() == "Japanese") {
			return true ;
		}

		return false ;
	}
}
