/*
 * Quest dialogue nodes with requirements that gate them and rewards that run on them, plus the
 * event-argument classes that carry the parameters for each requirement and reward. A QuestNode is
 * built by chaining its Add methods, each of which returns the node itself. RequirementsCheck asks
 * the single attached requirement whether the current hero, gold or inventory allows the node.
 * INIPLOT and CheckReward first point each reward's ParentNode at the node and then run it. The
 * rewards change hero stats or inventory and write placeholder texts such as @item, @AmountV, @val
 * and @extra into the node's localizeValDict. ReturnRenderedValue later substitutes these
 * placeholders into the localized text, so rewards must run before rendering if the text uses
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Globalization;

#region REQUIREMENT EVENT ARGS
/// <summary>
/// Hero class that QRequirementsHero compares with the class of the current hero.
/// </summary>
public class QuestNodeHeroRequirements : EventArgs
{
    public HEROCLASS heroClass;
    public QuestNodeHeroRequirements(HEROCLASS heroClass)
    {
        this.heroClass = heroClass;
    }
}

/// <summary>
/// Minimum gold; QRequirementsCoins fails only when the hero's gold is below this amount.
/// </summary>
public class QuestNodeCoinsRequirements : EventArgs
{
    public int amount;
    public QuestNodeCoinsRequirements( int amount)
    {
        this.amount = amount;
    }
}

/// <summary>
/// Item id and minimum count that QRequirementsItem looks for in a single inventory button.
/// </summary>
public class QuestNodeItemRequirements : EventArgs
{
    public string itemID;
    public int amount;
    public QuestNodeItemRequirements(string itemID, int amount)
    {
        this.itemID = itemID;
        this.amount = amount;
    }
}

/// <summary>
/// Despite its name, itemID holds an ITEMQUESTTYPE, which is matched against the quest type of
/// inventory items.
/// </summary>
public class QuestNodeItemTypeRequirements : EventArgs
{
    public ITEMQUESTTYPE itemID;
    public int amount;
    public QuestNodeItemTypeRequirements(ITEMQUESTTYPE itemID, int amount)
    {
        this.itemID = itemID;
        this.amount = amount;
    }
}
#endregion

#region REWARD EVENT ARGS
/// <summary>
/// Candidate reward items; QRewardItem picks one entry, and both its min and max amounts are
/// inclusive.
/// </summary>
public class QuestNodeRewardItemArgs : EventArgs
{
    // string = item id
    // string = chance_amountmin_amountmax
    public Dictionary<string, string> items;
    public QuestNodeRewardItemArgs(Dictionary<string, string> items)
    {
        this.items = items;
    }
}
#endregion
#region CLASSES
public class QuestNode
{
    /// <summary>
    /// Colour that ReturnRenderedValue applies after the placeholders are substituted.
    /// </summary>
    public HEXCOLORBASE hexColor;
    public string localizationID;
    public int nodeBranch { get; set; }
    /// <summary>
    /// Category prefix of the localization key; the full key is this value, a slash and
    /// localizationID.
    /// </summary>
    public string localizationID_Parent { get; set; }

    /// <summary>
    /// An empty value means CheckReward plays no sound.
    /// </summary>
    public string soundFXEND = string.Empty;

    /// <summary>
    /// Only one requirement is kept; null means the node is always allowed.
    /// </summary>
    public QuestNode.QRequirements RequirementType;
    /// <summary>
    /// Holds only the most recently added reward; QRewards holds every reward added.
    /// </summary>
    public QuestNode.QReward QRewardType;
    
    /// <summary>
    /// Multicast delegate run by OnClicked. Because Invoke is called directly, at least one
    /// AddAction call must come before a click.
    /// </summary>
    public System.Action QuestNode_Action;
    public List<QReward> QRewards = new List<QReward>();
    /// <summary>
    /// Maps placeholder ids to the text that replaces them; filled by SendLocValue, by
    /// AddLocalizationValues and by the rewards.
    /// </summary>
    public Dictionary<string, string> localizeValDict = new Dictionary<string, string>();
    public int ShowOrder;
    /// <summary>
    /// The node adds itself to the list as soon as it is constructed, so Add calls chained after it
    /// configure the node that is already registered.
    /// </summary>
    public QuestNode(ref List<QuestNode> list)
    {
        list.Add(this);
    }
    public QuestNode()
    {
    }

    /// <summary>
    /// Like the other Add methods, it returns this so that calls can be chained.
    /// </summary>
    public QuestNode AddColor(HEXCOLORBASE hexColor)
    {
        this.hexColor = hexColor;
        return this;
    }

    public QuestNode AddLocalization(string locType, string locID)
    {
        this.localizationID_Parent = locType;
        this.localizationID = locID;
        return this;
    }

    /// <summary>
    /// Uses += so that every added action runs on click, in the order they were added.
    /// </summary>
    public QuestNode AddAction(System.Action act)
    {
        this.QuestNode_Action += act;
        return this;
    }

    public QuestNode AddLayer(int nodeNum, int order)
    {
        this.nodeBranch = nodeNum;
        this.ShowOrder = order;
        return this;
    }

    /// <summary>
    /// Inserts the value or overwrites it, so calling it again with the same id keeps only the
    /// latest value.
    /// </summary>
    public void SendLocValue(string id, string val)
    {
        if (this.localizeValDict.ContainsKey(id))
            this.localizeValDict[id] = val;
        else
            this.localizeValDict.Add(id, val);
    }

    public QuestNode AddLocalizationValues(Dictionary<string, string> localizeValDict)
    {
        // Replaces the dictionary reference instead of copying it, so later SendLocValue calls,
        // reward writes and ClearLocalizeVals change the caller's dictionary.
        this.localizeValDict = localizeValDict;
        return this;
    }

    /// <summary>
    /// Adds a requirements, like heroclass or items or coins etc in order to receive reward
    /// </summary>
    public QuestNode AddRequirement(QRequirements requirement)
    {
        // Replaces any earlier requirement.
        this.RequirementType = requirement;
        return this;
    }

    public QuestNode AddSoundEnd(string soundFX)
    {
        this.soundFXEND = soundFX;
        return this;
    }

    public QuestNode AddReward(QReward reward)
    {
        this.QRewardType = reward;
        // Rewards run in the order they are added.
        this.QRewards.Add(reward);
        return this;
    }

    public void ClearLocalizeVals()
    {
        this.localizeValDict.Clear();
    }

    /// <summary>
    /// returns the translated, processed text
    /// </summary>
    public string ReturnRenderedValue()
    {
        // The key is localizationID_Parent + "/" + localizationID; with "dungeonQuests" and
        // "QuestNotEnoughRoom" it becomes "dungeonQuests/QuestNotEnoughRoom".
        string _txt = I2.Loc.ScriptLocalization.Get(this.localizationID_Parent + "/" + this.localizationID);
        // so replace the id's with val
        string _tempTxt = _txt.ReturnStringIds(this.localizeValDict);
        // Colouring comes after the placeholders are substituted, so substituted values are
        // coloured too.
        _tempTxt = _tempTxt.ReturnStringColored(this.hexColor);
        return _tempTxt;
    }

    public bool RequirementsCheck()
    {
        if (this.RequirementType == null)
            return true;
        return this.RequirementType.ReturnAllowence();
    }

    public void OnClicked()
    {
        this.QuestNode_Action.Invoke();
    }

    /// <summary>
    /// Runs the rewards in the same way as CheckReward but plays no end sound.
    /// </summary>
    public void INIPLOT()
    {
        if (this.QRewards != null && this.QRewards.Count > 0)
        {
            for (int i = 0; i < this.QRewards.Count; i++)
            {
                // ParentNode must be set before GetReward, because the rewards write their
                // placeholder texts into this node's dictionary.
                this.QRewards[i].ParentNode = this;
                this.QRewards[i].GetReward();
            }
        }
    }

    public void CheckReward()
    {
        if (this.QRewards != null && this.QRewards.Count > 0)
        {
            for (int i = 0; i < this.QRewards.Count; i++)
            {
                this.QRewards[i].ParentNode = this;
                this.QRewards[i].GetReward();
            }
        }

        // Compared with string.Empty, the field's default, so a node without AddSoundEnd stays
        // silent.
        if (this.soundFXEND != string.Empty)
        {
            SoundManager.PlaySFX(this.soundFXEND, false, 0f, 1f, 1f, default(UnityEngine.Vector3), null, SoundDuckingSetting.OnlyDuckMusic, 0.7f, 1f); 
        }
    }

    #region REQUIREMENTS
    /// <summary>
    /// Base for every requirement; RequirementsCheck returns whatever ReturnAllowence returns.
    /// </summary>
    public abstract class QRequirements
    {
        public abstract bool ReturnAllowence();
    }

    public class QRequirementsHero : QRequirements
    {
        QuestNodeHeroRequirements e;

        public QRequirementsHero(QuestNodeHeroRequirements e)
        {
            this.e = e;
        }

        public override bool ReturnAllowence()
        {
            // Compares the stored class with the class of the hero in the current save data.
            if (DataController.CurrentData.current_hero.heroclass == this.e.heroClass)
                return true;
            else
                return false;
        }
    }

    public class QRequirementsItemType : QRequirements
    {
        QuestNodeItemTypeRequirements e;

        public QRequirementsItemType(QuestNodeItemTypeRequirements e)
        {
            this.e = e;
        }

        public override bool ReturnAllowence()
        {
            // Needs one button that holds the amount on its own; stacks are not added up, so
            // needing 5 with two buttons of 3 each gives false.
            ButtonGameItem _btn = ControllerItemsMenu.Instance.list_btnItems.Find(_btnitem => _btnitem.item != null && _btnitem.item.itemQuestType == this.e.itemID && _btnitem.amount >= this.e.amount);
            if (_btn == null)
                return false;

            return true;
        }
    }
    public class QRequirementsCoins : QRequirements
    {
        QuestNodeCoinsRequirements e;

        public QRequirementsCoins(QuestNodeCoinsRequirements e)
        {
            this.e = e;
        }

        public override bool ReturnAllowence()
        {
            // Equal gold passes: with 10 gold and a required amount of 10 the node is allowed.
            if (ObjectHero.Instance.Gold_VALUE < this.e.amount)
                return false;

            return true;
        }
    }

    public class QRequirementsItem : QRequirements
    {
        QuestNodeItemRequirements e;

        public QRequirementsItem(QuestNodeItemRequirements e)
        {
            this.e = e;
        }

        public override bool ReturnAllowence()
        {
            // Same single-button rule as the item-type check, but matched on the item id.
            ButtonGameItem _btn = ControllerItemsMenu.Instance.list_btnItems.Find(_btnitem => _btnitem.item != null && _btnitem.item.id == this.e.itemID && _btnitem.amount >= this.e.amount);
            if ( _btn == null)
                return false;

            return true;
        }
    }
    #endregion

    #region REWARDS
    public abstract class QReward
    {
        /// <summary>
        /// Must be set before GetReward; INIPLOT and CheckReward do this.
        /// </summary>
        public QuestNode ParentNode;
        public abstract void GetReward();
    }

    public class QRewardItem : QReward
    {
        public QuestNodeRewardItemArgs RewardArgs;
        public QRewardItem(QuestNodeRewardItemArgs RewardArgs)
        {
            this.RewardArgs = RewardArgs;
        }

        public override void GetReward()
        {
            // Dictionary Keys and Values enumerate in the same order, so index i in itemids and in
            // ints refers to the same entry.
            List<string> itemids = this.RewardArgs.items.Keys.ToList<string>();

            List<float> chance = new List<float>();
            List<string> ints = this.RewardArgs.items.Values.ToList<string>();
            string[] splitteds = new string[0];
            int det = 1;

            for (int i = 0; i < ints.Count; i++)
            {
                // Only the chance part is read here; the amounts are parsed later, and only for
                // the chosen entry.
                splitteds = ints[i].Split('_');
                // Every value must be in "chance_min_max" form; the parsing uses the invariant
                // culture, so the decimal separator is a dot.
                chance.Add(Convert.ToSingle(splitteds[0], CultureInfo.InvariantCulture));     
            }
            // Index of the chosen entry, returned by ExtensionMethods.ReturnRandom over the chance
            // values.
            int ID = ExtensionMethods.ReturnRandom(chance);

            splitteds = ints[ID].Split('_');
            int amountMin = Convert.ToInt32(splitteds[1]);
            // The +1 is needed because UnityEngine.Random.Range with ints excludes its max:
            // "0.5_1_3" becomes Range(1, 4), which gives 1, 2 or 3.
            int amountMax = Convert.ToInt32(splitteds[2]) + 1;
            det = UnityEngine.Random.Range(amountMin, amountMax);

            ItemData _item = GlobalController.Instance.ReturnNewItem(itemids[ID]);
            // A null result means no inventory slot can take the item, so the first branch sends
            // it to the belt.
            ButtonGameItem _btn = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(_item);
            
            if(_btn == null )
            {
                // send item localizeID_item to localization of node id
                if (this.ParentNode.localizeValDict.ContainsKey("@item"))
                    this.ParentNode.localizeValDict["@item"] = I2.Loc.ScriptLocalization.Get("items/" + _item.id).Split('#')[0];
                else
                    this.ParentNode.localizeValDict.Add("@item", I2.Loc.ScriptLocalization.Get("items/" + _item.id).Split('#')[0]);

                if (this.ParentNode.localizeValDict.ContainsKey("@AmountV"))
                    this.ParentNode.localizeValDict["@AmountV"] = det.ToString();
                else
                    this.ParentNode.localizeValDict.Add("@AmountV", det.ToString());
                if (this.ParentNode.localizeValDict.ContainsKey("@extra"))
                    this.ParentNode.localizeValDict["@extra"] = I2.Loc.ScriptLocalization.Get("dungeonQuests/QuestNotEnoughRoom");
                else
                    this.ParentNode.localizeValDict.Add("@extra", I2.Loc.ScriptLocalization.Get("dungeonQuests/QuestNotEnoughRoom"));

                // The item goes to the belt, and @extra carries the not-enough-room text.
                HeroGuiBelt.Instance.AddItem(_item.id, det);
            }
            else
            {
                if(_btn != null)
                    _btn.AddItem(_item, det);
            
                // send item localizeID_item to localization of node id
                if (this.ParentNode.localizeValDict.ContainsKey("@item"))
                    this.ParentNode.localizeValDict["@item"] = I2.Loc.ScriptLocalization.Get("items/" + _item.id).Split('#')[0];
                else
                    this.ParentNode.localizeValDict.Add("@item", I2.Loc.ScriptLocalization.Get("items/" + _item.id).Split('#')[0]);

                if (this.ParentNode.localizeValDict.ContainsKey("@AmountV"))
                    this.ParentNode.localizeValDict["@AmountV"] = det.ToString();
                else
                    this.ParentNode.localizeValDict.Add("@AmountV", det.ToString());
                // @extra is reset to empty so that a not-enough-room text from an earlier run of
                // this node does not stay.
                if (this.ParentNode.localizeValDict.ContainsKey("@extra"))
                    this.ParentNode.localizeValDict["@extra"] = string.Empty;
                else
                    this.ParentNode.localizeValDict.Add("@extra", string.Empty);
            }
        }
    }

    public class QRewardMeat : QReward
    {
        public float amount;
        private ADDTYPE rewardType;
        public QRewardMeat(ADDTYPE rewardType, float amount)
        {
            this.rewardType = rewardType;
            this.amount = amount;
        }

        public override void GetReward()
        {

            int val = 0;
            switch (this.rewardType)
            {
                case ADDTYPE.divide:
                    // The result is the negative of the rounded-up product with the current meat:
                    // 25 meat with amount 0.5 gives ceil(12.5) = 13, so val is -13.
                    val = -UnityEngine.Mathf.CeilToInt(Convert.ToSingle(ObjectHero.Instance.Meat_VALUE) * this.amount);
                    this.ParentNode.SendLocValue("@val", "^4" + val.ToString());
                    this.ParentNode.SendLocValue("@item", I2.Loc.ScriptLocalization.Get("words/food"));
                    break;

                case ADDTYPE.substract:
                    // Convert.ToInt32 rounds the float to the nearest integer, with ties going to
                    // the even number: amount 2.5 gives -2.
                    val =  - Convert.ToInt32(this.amount);
                    this.ParentNode.SendLocValue("@val", "^4" + val.ToString());
                    this.ParentNode.SendLocValue("@item", I2.Loc.ScriptLocalization.Get("words/food"));
                    break;

                case ADDTYPE.add:
                    val += Convert.ToInt32(this.amount);
                    this.ParentNode.SendLocValue("@val", "^7" + val.ToString());
                    this.ParentNode.SendLocValue("@item", I2.Loc.ScriptLocalization.Get("words/food"));
                    break;
            }
            // The signed change is applied once after the switch; any other ADDTYPE leaves val at
            // 0.
            ObjectHero.Instance.Meat_VALUE += val;
            Messenger.Broadcast("event_sparkMeat");
        }
    }

    public class QRewardHP : QReward
    {
        public float amount;
        private ADDTYPE rewardType;
        public QRewardHP(ADDTYPE rewardType, float amount)
        {
            this.rewardType = rewardType;
            this.amount = amount;
        }

        public override void GetReward()
        {

            int val = 0;
            int r = 0;
            switch (this.rewardType)
            {
                case ADDTYPE.divide:
                    // The loss is the rounded-up product of current HP and amount, for example 40
                    // HP with 0.25 gives -10.
                    val = -UnityEngine.Mathf.CeilToInt(Convert.ToSingle(ObjectHero.Instance.HP_VAL) * this.amount);
                    this.AddLocalization("@val", "^4" + val.ToString());
                    break;

                case ADDTYPE.substract:
                    // The loss grows with dungeon progress and difficulty: floor 2 of 4,
                    // difficulty 3 and amount 2 give ceil(0.5 * 6) = 3, so val is -3; floor 1 of 3
                    // with 1 and 1 gives ceil(0.333) = 1.
                    r = UnityEngine.Mathf.CeilToInt((Convert.ToSingle(GameController.Instance.dungeonLevel.currentFloor) / Convert.ToSingle(GameController.Instance.dungeonLevel.floorAmount))*(Convert.ToSingle(Convert.ToSingle(GameController.Instance.dungeonLevel.abstractDifficultyLevel) * this.amount)));
                    val = -Convert.ToInt32(r);
                    this.AddLocalization("@val", "^4" + val.ToString());

                    break;

                case ADDTYPE.add:
                    val += Convert.ToInt32(this.amount);
                    AddLocalization("@val", "^7" + val.ToString());
                    break;
            }
            
            ObjectHero.Instance.HP_VAL += val;
        }

        /// <summary>
        /// Inserts or overwrites in the parent's dictionary, which is why ParentNode has to be set
        /// first.
        /// </summary>
        public void AddLocalization(string id, string val)
        {
            if (!this.ParentNode.localizeValDict.ContainsKey(id))
                this.ParentNode.localizeValDict.Add(id, val);
            else
                this.ParentNode.localizeValDict[id] = val;
        }
    }

    public class QRewardMORALE : QReward
    {
        public int amount;
        public QRewardMORALE(int amount)
        {
            this.amount = amount;
        }

        public void AddLocalization(string id, string val)
        {
            if (!this.ParentNode.localizeValDict.ContainsKey(id))
                this.ParentNode.localizeValDict.Add(id, val);
            else
                this.ParentNode.localizeValDict[id] = val;
        }

        public override void GetReward()
        {
            // Only the hero's morale changes; this reward writes no placeholder values into the
            // node.
            ObjectHero.Instance.ChangeMorale(this.amount);
        }
    }
    #endregion


}
#endregion
