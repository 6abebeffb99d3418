/*
 * Looks up monster and dungeon object prefabs by id, falling back to Resources. Awake fills two
 * dictionaries from the inspector lists, keyed by each prefab's name. The getters return the
 * cached prefab or load it by id, and Instance points at this component while it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

using PathologicalGames;





public class DungeonObjectManager : MonoBehaviour
{
    public static DungeonObjectManager Instance;

    [SerializeField]
    private List<GameObject>                monsterList = new List<GameObject>();

    [SerializeField]
    private List<GameObject>                dungeonObjectList= new List<GameObject>();

    Dictionary<string, GameObject> monsterDict = new Dictionary<string, GameObject>();
    Dictionary<string, GameObject> objDict = new Dictionary<string, GameObject>();

    public void AddMonster(string id)
    {
        // As in Awake, Dictionary.Add throws on a key that is already present; a Resources asset
        // that is not a GameObject is stored as null.
        monsterDict.Add( id, Resources.Load(id) as GameObject );
    }

    public GameObject GetMonsterRef(string id)
    {
        GameObject perfab = null;
        monsterDict.TryGetValue( id, out perfab);
        return perfab ?? Resources.Load(id) as GameObject;
    }

    public GameObject GetObjRef(string id)
    {
        GameObject perfab = null;
        objDict.TryGetValue( id, out perfab );
        return perfab ?? Resources.Load(id) as GameObject;
    }

    void Awake()
    {
        for (var i = 0; i < monsterList.Count; i++) monsterDict.Add( monsterList[i].name, monsterList[i] );
        for (var i = 0; i < dungeonObjectList.Count; i++) objDict.Add( dungeonObjectList[i].name, dungeonObjectList[i] );
    }

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }
}
