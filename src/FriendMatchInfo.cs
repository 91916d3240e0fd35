/*
 * Drives the friend-match screen. It shows the Japanese or English title texts depending on the
 * system language and fills up to three history buttons from saved room words.
 * PrepareHistoryButtons reads the three saved entries, hides each button whose entry is empty, and
 * labels the rest through text objects found by name. Each history button handler copies its saved
 * word into the room input field, which is also found by name, so those objects must be active in
 * the scene when these methods are called.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class FriendMatchInfo : MonoBehaviour
{
    public GameObject historyButton1;
    public GameObject historyButton2;
    public GameObject historyButton3;

    public GameObject friendTextJap1;
    public GameObject friendTextJap2;
    public GameObject friendTextJap3;

    public GameObject friendTextEn1;
    public GameObject friendTextEn2;


    // Use this for initialization
    void Start()
    {
        SetFriendBattleTitle();
        SetFriendBattleTitle();
    }

    //日本語なら英語消す、日本語じゃなかったら日本語消す
    //cptk使うと文字化けするので直接テキストを入れてます
    void SetFriendBattleTitle()
    {
      // Exactly one language's set stays active: either the three Japanese texts or the two
      // English texts.
      if (IsJapanese())
      {
        friendTextJap1.SetActive(true);
        friendTextJap2.SetActive(true);
        friendTextJap3.SetActive(true);
        friendTextEn1.SetActive(false);
        friendTextEn2.SetActive(false);
      }
      else
      {
        friendTextJap1.SetActive(false);
        friendTextJap2.SetActive(false);
        friendTextJap3.SetActive(false);
        friendTextEn1.SetActive(true);
        friendTextEn2.SetActive(true);
      }

    }


    public void HistoryButton1Pressed()
    {
        // The saved word is written as it is and replaces any text already typed in the field.
        string roomName = ObscuredPrefs.GetString("historyword1");
        GameObject.Find("RoomInputField").GetComponent<InputField>().text = roomName;
    }

    public void HistoryButton2Pressed()
    {
        string roomName = ObscuredPrefs.GetString("historyword2");
        GameObject.Find("RoomInputField").GetComponent<InputField>().text = roomName;
    }

    public void HistoryButton3Pressed()
    {
        string roomName = ObscuredPrefs.GetString("historyword3");
        GameObject.Find("RoomInputField").GetComponent<InputField>().text = roomName;
    }

    //入力された過去3件の言葉を取得
    //同時にボタンの表示非表示も設定
    public void PrepareHistoryButtons()
    {
        // A missing key returns the empty default, so slots that were never saved are treated as
        // empty and hidden.
        string history1 = ObscuredPrefs.GetString("historyword1", string.Empty);
        string history2 = ObscuredPrefs.GetString("historyword2", string.Empty);
        string history3 = ObscuredPrefs.GetString("historyword3", string.Empty);

        Debug.Log(history1);
        Debug.Log(history2);
        Debug.Log(history3);

        //空文字=empty
        if (history1 == string.Empty)
        {
            historyButton1.SetActive(false);
        }
        else
        {
            historyButton1.SetActive(true);
            // The label prefix follows the system language, which matches the title texts chosen
            // at start.
            if (IsJapanese())
              GameObject.Find("HistoryButtonText1").GetComponent<Text>().text = "履歴: " + history1;
            else
              GameObject.Find("HistoryButtonText1").GetComponent<Text>().text = "History: " + history1;
        }
        // Each slot is decided on its own, so slot 3 can show while slot 2 is hidden.
        if (history2 == string.Empty)
        {
            historyButton2.SetActive(false);
        }
        else
        {
            historyButton2.SetActive(true);
            if (IsJapanese())
              GameObject.Find("HistoryButtonText2").GetComponent<Text>().text = "履歴: " + history2;
            else
              GameObject.Find("HistoryButtonText2").GetComponent<Text>().text = "History: " + history2;
        }
        if (history3 == string.Empty)
        {
            historyButton3.SetActive(false);
        }
        else
        {
            historyButton3.SetActive(true);
            if (IsJapanese())
              GameObject.Find("HistoryButtonText3").GetComponent<Text>().text = "履歴: " + history3;
            else
              GameObject.Find("HistoryButtonText3").GetComponent<Text>().text = "History: " + history3;

        }
    }

    private bool IsJapanese()
    {
      // This compares the name of the system language enum, so every other language falls back to
      // English.
      if (Application.systemLanguage.ToString() == "Japanese")
      {
        return true;
      }
      else
      {
        return false;
      }
    }
}
