/*
 * Base for quests: subclasses fill two tables keyed by node index, and the two lookups pick nodes
 * from them by branch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestParent : ComponentBasedBehaviour
{
    public Hashtable hash;
    protected Dictionary<int, List<QuestNode>> NodeDialogs = new Dictionary<int, List<QuestNode>>();
    protected Dictionary<int, List<QuestNode>> NodePlots = new Dictionary<int, List<QuestNode>>();


    public List<QuestNode> ReturnDialogNodes(int nodeIndex, int nodeBranch)
    {
        // Keeps nodes whose nodeBranch and ShowOrder both equal the branch and whose requirements
        // pass. An unknown index throws KeyNotFoundException, and no match gives an empty list.
        List<QuestNode> findList= NodeDialogs[nodeIndex].FindAll(_node=> _node.nodeBranch==nodeBranch && _node.ShowOrder==nodeBranch && _node.RequirementsCheck());
        return findList;
    }
    public QuestNode ReturnPlotNodes(int nodeIndex, int nodeBranch)
    {
        // Uses the same branch filter without a requirement check; Find returns null when nothing
        // matches.
        QuestNode findList = NodePlots[nodeIndex].Find(_node => _node.nodeBranch == nodeBranch && _node.ShowOrder == nodeBranch);
        return findList;
    }


    protected virtual void Awake()
    {
        
    }

    protected virtual void Start()
    {

    }
    protected virtual void StartQuest()
    {
        Handler.GetCachedComponent<QuestActions>().MOVE(0, 0);
    }

    protected virtual void INIDIALOGS()
    {

    }

    protected virtual void INIPLOTS()
    {

    }
}
