/*
 * Shows a popup bubble whose text moves through a list of pages, with a frame and a pointer sized
 * per page. A caller runs INI with the page strings, the per-page frame sizes and a position. INI
 * scales the bubble in from zero, and the caller then picks how it closes: after a delay, after
 * clicking past the last page, or at once. CloseBlob fades every listed sprite and text, runs the
 * end action, and destroys the object 0.7 s later. phrasedIDList and dimenstions are read in
 * parallel at index currentID - 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BlobController : MonoBehaviour
{
    #region Properties

    /// <summary>
    /// One-based page counter; the page on screen is index currentID - 1, so 1 means the first
    /// entry.
    /// </summary>
    private int currentID = 1;

    [SerializeField] private Transform t_pointer;

    [SerializeField] private List<tk2dBaseSprite> baseSprites = new List<tk2dBaseSprite>();

    [SerializeField] private tk2dSlicedSprite spr_base;

    [SerializeField] private List<tk2dTextMesh> baseTexts = new List<tk2dTextMesh>();

    private string[] phrasedIDList;

    /// <summary>
    /// Frame size for each page. coUpdate reads index currentID - 1 up to maxID - 1, so it needs at
    /// least as many entries as phrasedIDList.
    /// </summary>
    private Vector2[] dimenstions;

    [SerializeField]
    private Action EndAction;

    private int maxID;

    private BLOBPOINTER pointer;

    #endregion


    #region Unity Functions

    private void Awake()
    {
        // Starting at zero scale keeps the bubble hidden until OpenBlobAnimation grows it to full
        // size.
        transform.localScale = new Vector3(0f, 0f, 0f);        
    }


    void Start()
    {

    }


    #endregion


    #region Public Functions

    public void AddEndAction(Action act)
    {
        // Assigning replaces any earlier action, so only the last one passed in runs.
        EndAction = act;
    }


    /// <summary>
    /// Reads the first entry of phrasedIDList, dimenstions and baseTexts, so none of them can be
    /// empty.
    /// </summary>
    public void INI(
        string[] phrasedIDList, 
        Vector2[] dimenstions, 
        Vector3 pos, 
        BLOBPOINTER pointer, 
        int orderID = 0, 
        string layerID = "gui")
    {
        this.pointer = pointer;
        this.phrasedIDList = phrasedIDList;
        this.dimenstions = dimenstions;

        spr_base.dimensions = dimenstions[0];
        spr_base.Build();

        maxID = phrasedIDList.Length;
        
        // On screens 750 px wide or less, a position far to one side turns the pointer sideways
        // and shifts the bubble inward. For example, pos.x = -300 sets the pointer to left and
        // moves pos to (-90, y - 110).
        if (Screen.width <= 750 && pos.x <= -220f)
        {
            pointer = BLOBPOINTER.left;
            pos += new Vector3(210f, -110f, 0f);
        }
        else if (Screen.width <= 750 && pos.x >= 220f)
        {
            pointer = BLOBPOINTER.right;
            pos -= new Vector3(219f, 110f, 0f);
        }

        // Stored again because the narrow-screen branch may have changed the parameter after the
        // first assignment.
        this.pointer = pointer;
        transform.localPosition = pos;

        // The frame must be built before this switch, because the pointer is placed at a fraction
        // of its current dimensions. coUpdate repeats this with its own factors and angles.
        switch (pointer)
        {
            case BLOBPOINTER.up:
                t_pointer.localPosition = new Vector3(0, spr_base.dimensions.y * 0.495f, 0.1f);
                t_pointer.localEulerAngles = new Vector3(0f, 0f, 45f);
                break;
            case BLOBPOINTER.down:
                t_pointer.localPosition = new Vector3(0f, -spr_base.dimensions.y * 0.495f, 0.1f);
                t_pointer.localEulerAngles = new Vector3(0f, 0f, 0f);
                break;
            case BLOBPOINTER.left:
                t_pointer.localPosition = new Vector3(-spr_base.dimensions.x * 0.54f, 0f, 0.1f);
                t_pointer.localEulerAngles = new Vector3(0f, 0f, 30f);
                break;
            case BLOBPOINTER.right:
                t_pointer.localPosition = new Vector3(spr_base.dimensions.x * 0.52f, 0f, 0.1f);
                t_pointer.localEulerAngles = new Vector3(0f, 0f, -30f);
                break;
        }

        baseTexts[0].text = phrasedIDList[0];
        // maxChars is set to the text length so the whole first page fits in the mesh.
        baseTexts[0].maxChars = baseTexts[0].text.Length;
        baseTexts[0].Commit();

        // Every text and sprite gets the same order and layer, so the bubble draws as one unit.
        for (int i = 0; i < baseTexts.Count; i++)
        {
            baseTexts[i].SortingOrder = orderID;
            baseTexts[i].renderer.sortingLayerName = layerID;
        }

        for (int i = 0; i < baseSprites.Count; i++)
        {
            baseSprites[i].SortingOrder = orderID;
            baseSprites[i].renderer.sortingLayerName = layerID;
        }

        OpenBlobAnimation();
    }


    public void EndByTime(float time)
    {
        // Calls CloseBlob by name after the given number of seconds.
        Invoke("CloseBlob", time);
    }


    public void EndByClick()
    {
        StartCoroutine(coUpdate());
    }


    public void EndEvent()
    {
        CloseBlob();
    }


    #endregion


    #region Private Functions

    private void IterationEnded(AbstractGoTween t)
    {
        // Runs at the end of each of the two ping-pong halves; the first end falls while the text
        // is faded out, so the swap is hidden. The clamp keeps the index inside the list.
        int id = Mathf.Clamp(currentID - 1, 0, maxID - 1);
        baseTexts[0].text = phrasedIDList[id];
        baseTexts[0].maxChars = phrasedIDList[id].Length;
    }


    IEnumerator coUpdate()
    {
        // GetMouseButtonDown is true only on the frame of the press, so this skips the frame of
        // any click that started the coroutine.
        while (Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                currentID++;
          
                // With maxID = 3, clicks move currentID to 2, then 3, and the third click makes 4,
                // which closes the bubble.
                if (currentID > maxID)
                {
                    CloseBlob();
                    break;
                }
                
                // Ends any running fade on the text first, so quick clicks don't stack tweens.
                List<GoTween> _t = Go.tweensWithTarget(baseTexts[0], false);
                
                for (int i = 0; i < _t.Count; i++)
                {
                    _t[i].complete();
                }

                // Relative alpha change of -1, run twice as a ping-pong: the text fades out over
                // 0.12 s and then back in.
                Go.to(
                    baseTexts[0],
                    0.12f, 
                    new GoTweenConfig().colorProp(
                        "color", 
                        new Color(0f, 0f, 0f, -1f), 
                        true)
                        .setEaseType(GoEaseType.SineOut)
                        .setIterations(2, GoLoopType.PingPong)
                        .onIterationEnd(IterationEnded),
                    true
                );

                // Resizes the frame for the new page before the pointer is placed from its
                // dimensions.
                spr_base.dimensions = dimenstions[currentID - 1];
                spr_base.Build();

                switch (pointer)
                {
                    case BLOBPOINTER.up:
                        t_pointer.localPosition = new Vector3(0, spr_base.dimensions.y * 0.495f, 0.1f);
                        t_pointer.localEulerAngles = new Vector3(0f, 0f, 45f);
                        break;
                    case BLOBPOINTER.down:
                        t_pointer.localPosition = new Vector3(0f, -spr_base.dimensions.y * 0.495f, 0.1f);
                        t_pointer.localEulerAngles = new Vector3(0f, 0f, 0f);
                        break;
                    case BLOBPOINTER.left:
                        t_pointer.localPosition = new Vector3(-spr_base.dimensions.x * 0.495f, 0f, 0.1f);
                        t_pointer.localEulerAngles = new Vector3(0f, 0f, 20f);
                        break;
                    case BLOBPOINTER.right:
                        t_pointer.localPosition = new Vector3(spr_base.dimensions.x * 0.495f, 0f, 0.1f);
                        t_pointer.localEulerAngles = new Vector3(0f, 0f, -20f);
                        break;
                }
            }

            // Waits one frame per loop so the click is checked once per frame.
            yield return 0;
        }
    }


    private void OpenBlobAnimation()
    {
        var _gotween = new GoTweenConfig()
                            .setEaseType(GoEaseType.ElasticOut)
                            .scale(new Vector3(1f, 1f, 1f), false)
                            .setIsTo();
        // Scales from zero to one over 1 s with an elastic ease.
        var _t = new GoTween(transform, 1f, _gotween, null);
        _t.autoRemoveOnComplete = true;
        Go.addTween(_t);
    }


    private void CloseBlob()
    {
        // One relative config is shared by every fade: alpha drops by 1 over 0.6 s.
        var _gotween = new GoTweenConfig().setEaseType(GoEaseType.ExpoOut)
                        .colorProp("color", new Color(0f, 0f, 0f, -1f), true).setIsTo();

        for (int i = 0; i < baseSprites.Count; i++)
        {
            GoTween _t = new GoTween(baseSprites[i], 0.6f, _gotween, null);
            _t.autoRemoveOnComplete = true;
            Go.addTween(_t);
        }

        for (int i = 0; i < baseTexts.Count; i++)
        {
            GoTween _t = new GoTween(baseTexts[i], 0.6f, _gotween, null);
            _t.autoRemoveOnComplete = true;
            Go.addTween(_t);
        }

        // The end action runs as the fade starts, not after it ends.
        if (EndAction != null)
            EndAction();

        // 0.7 s is longer than the 0.6 s fade, so the object is destroyed only after the fade
        // finishes.
        Invoke("DestroyBlob", 0.7f);
    }


    private void DestroyBlob()
    {
        DestroyObject(gameObject);   
    }

    #endregion

}
