/*
 * Runs a two-page book menu (options and game statistics). Awake finds the pages and tab buttons
 * by child path and keeps them in dictionaries keyed by page type. Messenger events switch pages
 * through CheckPrevMenu, which hides the old page, un-shifts its tab and sets the heading;
 * closeBookEvent exits.
 */
using UnityEngine;
using System.Collections.Generic;
public class MenuPedia:Menu_base {

    private enum PAGETYPE { options, game_statistics }
    [SerializeField]
    tk2dTextMesh tMesh_list;
    Dictionary<PAGETYPE, GameObject> pages = new Dictionary<PAGETYPE, GameObject>();
    Dictionary<PAGETYPE, Button_listener> buttons = new Dictionary<PAGETYPE, Button_listener>();
    /// <summary>
    /// Page shown first; it keeps its value across re-enables, so the menu reopens on the last
    /// viewed page.
    /// </summary>
    [SerializeField]
    PAGETYPE CurrentPage;

    protected override void OnEnable() {
        base.OnEnable();
        Messenger.AddListener("closeBookEvent", closeBookEvent);
        Messenger.AddListener("GameStatistics_event", handler_gst);
        Messenger.AddListener("options_event", handler_opt);
        // Runs on each enable to show CurrentPage and shift its tab; the dictionaries are already
        // filled because Awake runs before OnEnable.
        SetCurrentMenu();
    }
    protected override void OnDisable() {
        base.OnDisable();
        Messenger.RemoveListener("closeBookEvent", closeBookEvent);
        Messenger.RemoveListener("GameStatistics_event", handler_gst);
        Messenger.RemoveListener("options_event", handler_opt);
    }
    void handler_gst() {
        CheckPrevMenu(CurrentPage, PAGETYPE.game_statistics);
    }
    void handler_opt() {
        CheckPrevMenu(CurrentPage, PAGETYPE.options);
    }
    void SetCurrentMenu() {
        pages[CurrentPage].gameObject.SetActive(true);
        buttons[CurrentPage].btn_renderer.ShiftSprite();
        switch (CurrentPage) {
            case PAGETYPE.options:
                tMesh_list.text = I2.Loc.ScriptLocalization.Get("herobook/leib_options");
                break;
            case PAGETYPE.game_statistics:
                tMesh_list.text = I2.Loc.ScriptLocalization.Get("herobook/leib_progress");
                break;
        }
    }
    void CheckPrevMenu(PAGETYPE prevPage, PAGETYPE newPage) {
        // Choosing the page that is already open does nothing.
        if (prevPage == newPage) return;

        buttons[prevPage].btn_renderer.UnShiftSprite();
        pages[prevPage].gameObject.SetActive(false);
        CurrentPage = newPage;
        pages[CurrentPage].gameObject.SetActive(true);
        switch (CurrentPage) {
            case PAGETYPE.options:
                tMesh_list.text = I2.Loc.ScriptLocalization.Get("herobook/leib_options");
                break;
            case PAGETYPE.game_statistics:
                tMesh_list.text = I2.Loc.ScriptLocalization.Get("herobook/leib_progress");
                break;
        }
        
    }
    protected override void Awake() {
        // Lookups use fixed child names under 'menu'. If one is missing, FindChild returns null
        // and the .gameObject access throws.
        pages.Add(PAGETYPE.options, transform.FindChild("menu").FindChild("options").gameObject);
        pages.Add(PAGETYPE.game_statistics, transform.FindChild("menu").FindChild("statistics").gameObject);
        buttons.Add(PAGETYPE.options, transform.FindChild("menu").FindChild("button_options").gameObject.GetComponent<Button_listener>());
        buttons.Add(PAGETYPE.game_statistics, transform.FindChild("menu").FindChild("button_heroMenu").gameObject.GetComponent<Button_listener>());
        SetCurrentMenu();
    }
    void closeBookEvent() {
        Exit();
    }

    void RenderOptionButtons() {
    }
}
