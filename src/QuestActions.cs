/*
 * Holds the steps that quest nodes call: changing gold, taking items out of the item menu,
 * stepping to another plot node, leaving the quest, and the scarecrow quest's outcome and question
 * handlers. MOVE and MOVERANDOM fetch a plot node from the attached QuestParent, run its action,
 * apply its reward, then hand it to the QuestRenderer. The scarecrow handlers defer finishing the
 * map block to Menu_base.OnComplete, and ScarecrowFindCompromise counts down attempt counters the
 * caller passes by ref.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using I2.Loc;

public class QuestActions : ComponentBasedBehaviour
{
    public QuestActions()
    {
        
    }

    /*
     * CHANGE COINS
     */
    public void CHANGECOINS(int amount)
    {
        int _amount = amount;
        // A negative amount lowers gold, and the same signed amount is passed to GetCoinsEvent.
        ObjectHero.Instance.Gold_VALUE = ObjectHero.Instance.Gold_VALUE + _amount;
        GameController.Instance.GetCoinsEvent(_amount);
        GameController.Instance.GatherItemEvent("GoldCoin");
    }

    /*
     * REMOVE ITEM
     */
    public void REMOVEITEM(string itemIndex, int amount)
    {
        // Only the first slot whose item id matches is reduced; slots with no item are skipped,
        // and if nothing matches the call does nothing.
        var el = ControllerItemsMenu.Instance.list_btnItems.Find(_btn => _btn.item != null && _btn.item.id == itemIndex);

        if (el != null)
        {
            el.MinusItem(amount);
        }
    }

    /*
     * REMOVE ITEM
     */
    public void REMOVEITEMTYPE(ITEMQUESTTYPE type, int amount)
    {
        // Same as REMOVEITEM but matches on the item's quest type.
        var el = ControllerItemsMenu.Instance.list_btnItems.Find(_btn => _btn.item != null && _btn.item.itemQuestType == type);

        if (el != null)
        {
            el.MinusItem(amount);
        }
    }

    /*
     * MOVE
     */
    public void MOVE(int layer, int branch)
    {
        // The order is action, reward, render, so an action that itself calls MOVE completes its
        // nested move before this node's reward and render happen.
        QuestNode _questNode = Handler.GetCachedComponent<QuestParent>().ReturnPlotNodes(layer, branch);

        // ACTION
        if (_questNode.QuestNode_Action != null)
        {
            _questNode.QuestNode_Action.Invoke();
        }

        // REWARD
        _questNode.CheckReward();

        // NEXT ROOM
        Handler.GetCachedComponent<QuestRenderer>().PerformRender(layer, branch, _questNode);
    }

    /*
     * MOVE RANDOM BETWEEN WEIGHTED OUTCOMES
     */
    public void MOVERANDOM(int layer, List<float> possibleBranch)
    {
        // The list index ReturnRandom returns is used as the branch, so weights are listed in
        // branch order; QuestCave passes {70, 50, 10} for branches 0, 1 and 2.
        int _branch = possibleBranch.ReturnRandom();
        QuestNode _questNode = Handler.GetCachedComponent<QuestParent>().ReturnPlotNodes(layer, _branch);

        // ACTION
        if (_questNode.QuestNode_Action != null)
        {
            _questNode.QuestNode_Action.Invoke();
        }

        // REWARD
        _questNode.CheckReward();

        // NEXT ROOM
        Handler.GetCachedComponent<QuestRenderer>().PerformRender(layer, _branch, _questNode);
    }

    /*
     * EXIT QUEST
     */
    public void ExitQuest()
    {
        Handler.GetCachedComponent<Menu_base>().Exit();
    }

    /*
     * ACTIONS SCARECROW 
     */
    public void ScarecrowBurnReward()
    {
        // The cast fails if the questBlockID entry is not a MapBlockQuest. The 200 map coins and
        // finish_quest wait for OnComplete, while the ScareCrowsWrath buff is added at once; each
        // call subscribes another pair of handlers.
        MapBlockQuest questBlock = (MapBlockQuest)Handler.GetCachedComponent<Menu_base>().ReturnHash()["questBlockID"];

        Handler.GetCachedComponent<Menu_base>().OnComplete += (_obj) =>
        {
            ControllerGlobalMap.Instance.AddCoins(200);
        };

        Handler.GetCachedComponent<Menu_base>().OnComplete += (_obj) =>
        {
            questBlock.finish_quest();
        };

        DataController.CurrentData.gameStatistics.data.ActiveGlobalBuffs.Add("ScareCrowsWrath");
    }
    /* ACTIONS SCARECROW */
    public void ScarecrowNoReward()
    {
        MapBlockQuest questBlock = (MapBlockQuest)Handler.GetCachedComponent<Menu_base>().ReturnHash()["questBlockID"];

        Handler.GetCachedComponent<Menu_base>().OnComplete += (_obj) =>
        {
            questBlock.finish_quest();
        };
    }
    /* ACTIONS SCARECROW */
    public void ScarecrowCompromiseReward()
    {
        MapBlockQuest questBlock = (MapBlockQuest)Handler.GetCachedComponent<Menu_base>().ReturnHash()["questBlockID"];

        Handler.GetCachedComponent<Menu_base>().OnComplete += (_obj) =>
        {
            questBlock.finish_quest();
        };

        // The buff and 25000 score are granted immediately; only finish_quest waits for the menu
        // to complete.
        DataController.CurrentData.gameStatistics.data.ActiveGlobalBuffs.Add("ScareCrowsFoodSupply");
        DataController.CurrentData.gameStatistics.data.currentScore += 25000;
    }

    public void ScarecrowFindCompromise(int id, int questNodeNumber, int questNodeBranch, ref int ATTEMPTS, ref int ATTEMPTS_SUCCESS)
    {

        QuestNode questNode = Handler.GetCachedComponent<QuestParent>().ReturnPlotNodes(questNodeNumber, questNodeBranch);

        // Decremented before the copy, so [val] shows the attempts left after this question; the
        // caller's counter changes too through ref.
        ATTEMPTS--;
        int _attempts = ATTEMPTS;
        string _question = string.Empty;
        string _answer = string.Empty;

        // Cleared first so the three placeholder keys can be added again on every question.
        questNode.localizeValDict.Clear();

        // Ids 1 and 3 get the No answer; every other id counts as a success.
        if (id == 1 || id == 3)
        {
            _answer = "^4" + ScriptLocalization.Get("quest_ScarecrowsUnion/No");
        }
        else
        {
            _answer = "^7" + ScriptLocalization.Get("quest_ScarecrowsUnion/Yes");
            ATTEMPTS_SUCCESS++;
        }

        _question = ScriptLocalization.Get("quest_ScarecrowsUnion/ask_" + id);

        questNode.localizeValDict.Add("[val]", _attempts.ToString());
        questNode.localizeValDict.Add("[val2]", _question);
        questNode.localizeValDict.Add("[val3]", _answer);

        // Only an exact zero ends the questioning. Example: entering with ATTEMPTS 1,
        // ATTEMPTS_SUCCESS 2 and id 2 gives 0 and 3, so MOVE(4, 2) runs after 0.1 seconds; with id
        // 1 successes stay 2 and MOVE(4, 1) runs.
        if (ATTEMPTS == 0)
        {
            if (ATTEMPTS_SUCCESS == 3)
            {
                Go.Wait(this, 0.1f, _obj =>
                    {
                        MOVE(4, 2);
                    });
            }
            else
            {
                Go.Wait(this, 0.1f, _obj =>
                    {
                        MOVE(4, 1);
                    });
            }
        }
        else
        {
            // Otherwise the plot is redrawn with the new values and the button for this id is
            // removed 0.3 seconds later.
            Handler.GetCachedComponent<QuestRenderer>().PerformPlotRender(questNode);

            Go.Wait(this, 0.3f, _obj =>
                    {
                        Handler.GetCachedComponent<QuestRenderer>().RemoveButton(id);
                    });

        }
    }

    public void ScarecrowFindCompromiseIniRender(int id, int questNodeNumber, int questNodeBranch, ref int ATTEMPTS)
    {

        QuestNode questNode = Handler.GetCachedComponent<QuestParent>().ReturnPlotNodes(questNodeNumber, questNodeBranch);

        // Shows the starting count without decrementing it; [val2] and [val3] get empty text until
        // a question is asked.
        int _attempts = ATTEMPTS;
        string _question = string.Empty;
        string _answer = string.Empty;

        questNode.localizeValDict.Clear();

        questNode.localizeValDict.Add("[val]", _attempts.ToString());
        questNode.localizeValDict.Add("[val2]", _question);
        questNode.localizeValDict.Add("[val3]", _answer);

        Handler.GetCachedComponent<QuestRenderer>().PerformPlotRender(questNode);
    }

    /*
     * CHECK ITEM REQ
     */
    public bool CheckItemsReq(EventArgs e)
    {
        return false;
    }

    /*
     * CHECK REQ
     */
    public bool CheckReq<T>() where T : EventArgs
    {

        return false;
    }
}
