/*
 * Downloads a remote ban list and marks this device's player as banned when the list contains its
 * user id. It also downloads and stores a second list of banned names, which nothing here
 * evaluates. Start decides when the lists are fetched: the title scene fetches both lists, and
 * other scenes fetch the ban list only when the saved play count modulo 20 equals 2. Each
 * successful download is cached in obscured prefs under its own key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using CodeStage.AntiCheat.ObscuredTypes;

public class BanCheck : MonoBehaviour
{
    public GameObject gameId;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(GetBanUserId());

        if (Application.loadedLevelName == "TitleScene")
        {
            StartCoroutine(GetBanUserId());

            StartCoroutine(GetNameBanUserId());
        }
        else
        {
          //if battlecount is %20=2
          int battleCount = ObscuredPrefs.GetInt("PlayCount", 0);
          // Counts such as 2, 22 and 42 trigger a fetch, while 0 or 21 do not, so scenes other
          // than the title recheck about once every 20 plays.
          if(battleCount%20 == 2)
          {
            StartCoroutine(GetBanUserId());
          }

        }


    }

    IEnumerator GetBanUserId()
    {
        using (UnityWebRequest request = UnityWebRequest.Get("https://config.example/ban.txt"))
        {
            yield return request.Send();
            // Network failures are only logged, so nothing is cached and no ban check runs on this
            // attempt.
            if (request.isError)
            {
                Debug.Log(request.error);
            }
            else
            {
                // Show results as text
                if (request.responseCode == 200)
                {
                  string text = request.downloadHandler.text;
                  Debug.Log(text);
                  ObscuredPrefs.SetString("ban_user", text);
                  checkBan(text);
                  // This flag is set only after a 200 response has been cached and checked; any
                  // other status leaves both the flag and the stored list unchanged.
                  ObscuredPrefs.SetBool("checked", true);
                }
            }
        }
    }

    IEnumerator GetNameBanUserId()
    {
        using (UnityWebRequest request = UnityWebRequest.Get("https://config.example/nameban.txt"))
        {
            yield return request.Send();
            if (request.isError)
            {
                Debug.Log(request.error);
            }
            else
            {
                // Show results as text
                if (request.responseCode == 200)
                {
                  string text = request.downloadHandler.text;
                  Debug.Log(text);
                  ObscuredPrefs.SetString("nameban_user", text);
                }
            }
        }
    }

    private void checkBan(string text)
    {
        string _playerId = gameId.GetComponent<GameId>().GetAndGenerateUserId();
        // This is a plain substring test, so the id matches anywhere in the downloaded text,
        // including inside a longer token.
        if (text.Contains(_playerId))
        {
            Debug.Log("you are banned");
            gameId.GetComponent<GameId>().ChangeToBanned();
        }
    }
}
