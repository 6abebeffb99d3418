/*
 * Shows the online high-score list. Start fades the camera in and runs coLoadTexts, which
 * downloads and parses the rows, shows the row count through a localized string, and lists the
 * first ten names plus the player's own row. It uses a fixed list when nothing was written, then
 * slides the bottom menu in. A "CloseMenu_HighScore" message sets a return flag and loads the main
 * menu after a black fade.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// This script loads high scores from a PHP script and updates the high score page.
public class HighScoreTabletController : MonoBehaviour
{
    #region VARIABLES

    [SerializeField]
    private Transform bottomMenuTransform;

    string addScoreurl = "http://scores.example/SendScore.php?"; //be sure to add a ? to your url
    string getScoreurl = "http://scores.example/GetScore.php";
    string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server

    [SerializeField]
    private TMPro.TextMeshPro tmesh_loadScoreText,
        tmesh_timesText;

    private List<DBScoreData> datas = new List<DBScoreData>();
    public static HighScoreTabletController Instance;

    #endregion VARIABLES
    /// <summary>
    /// The static Instance and the message listener exist only while the component is enabled;
    /// OnDisable undoes both.
    /// </summary>
    private void OnEnable()
    {
        Instance = this;
        Messenger.AddListener("CloseMenu_HighScore", CloseMenu_HighScore);
    }

    private void OnDisable()
    {
        Instance = null;
        Messenger.RemoveListener("CloseMenu_HighScore", CloseMenu_HighScore);
    }
    #region INI
    private void CloseMenu_HighScore()
    {
        AdvanceSingleton<GlobalController>.Instance.fromHighScores = true;
        Messenger.Broadcast<System.Action>("CameraBlackFade", () =>
        {
            UnityEngine.Application.LoadLevel("mainMenu");
        });
    }

    // Use this for initialization
    void Start()
    {
        Messenger.Broadcast<System.Action>("CameraBlackUnFade", null);
        StartCoroutine(coLoadTexts());
    }

    IEnumerator coLoadTexts()
    {
        tmesh_loadScoreText.text = "Loading scores...";
        Debug.Log("Loading score");
        WWW hs_get = new WWW(getScoreurl);
        yield return hs_get;
        if (hs_get.error != null)
        {
            tmesh_loadScoreText.text = "Error While loading scores";
            Debug.Log("There was an error getting the score: " + hs_get.error);
        }
        else
        {
            
            string[] rawt = hs_get.text.Split(new string[]{"\n"}, StringSplitOptions.None);
            tmesh_loadScoreText.text = string.Empty;
            // The last piece after the final newline is skipped, so "a|rw_s|5\nb|rw_s|3\n" splits
            // into three pieces and gives two rows. Each row needs the "|rw_s|" separator followed
            // by an integer, or the indexing or Convert.ToInt32 throws. rowID is the row's 1-based
            // position in the download.
            for (int i = 0; i < rawt.Length - 1; i++)
            {
                var raws = rawt[i].Split(new string[] { "|rw_s|" }, StringSplitOptions.None);
                datas.Add(new DBScoreData(raws[0], datas.Count + 1, Convert.ToInt32(raws[1])));
            }
            tmesh_timesText.text = ScriptLocalization.Get("words/words_endlessTimesFinished").ReturnStringValues(new Dictionary<string, float>
                 {
                     {"@val0", datas.Count},
                 });
            for (int i = 0; i < datas.Count; i++)
            {
                // Rows 1 to 10 are listed. At the eleventh row, the player's row is looked up by
                // RandomIDSeed and added under a divider if found, and the loop stops.
                if (i >= 10)
                {
                    var data = datas.Find(_d=>_d.randomIDSeed == GlobalData.Instance.RandomIDSeed);
                    if (data != null)
                    {
                        tmesh_loadScoreText.text += "------------------------\n";
                        tmesh_loadScoreText.text += data.rowID+".  "+ data.name +"\n";
                    }
                    break;
                }
                    tmesh_loadScoreText.text += datas[i].rowID + ".  " + datas[i].name + "\n";
            }
           
        }
        // Only a successful download with no rows leaves the text empty; the error path has
        // already written its message, so it never gets the fixed list.
        if(tmesh_loadScoreText.text == string.Empty)
        {
            tmesh_loadScoreText.text = "1. ZombieCow\n";
            tmesh_loadScoreText.text += "2. Lich\n";
            tmesh_loadScoreText.text += "3. Ghoul\n";
            tmesh_loadScoreText.text += "4. Ghost\n";
            tmesh_loadScoreText.text += "5. Zombie\n";
            tmesh_loadScoreText.text += "6. Dummie\n";
        }
        // Waits one frame, then moves the bottom menu to (0, 165, 0) over 0.5 s with a BackOut
        // ease.
        yield return 0;

        Go.to(bottomMenuTransform, 0.5f, new GoTweenConfig().position(new Vector3(0f, 165f, 0f), true).setEaseType(GoEaseType.BackOut));
    }

    #endregion INI
}
