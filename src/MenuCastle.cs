/*
 * Registers handlers for the hero-setup and open-dungeon-choice broadcasts while the component is
 * enabled. OnDisable removes each one by the same name and signature, so no subscription outlives
 * the enabled state.
 */
using UnityEngine;
using I2.Loc;

public class MenuCastle : MonoBehaviour
{
    [SerializeField] private Transform obj_dungeonRoom;
    [SerializeField] private Transform transform_heroPlace;

    private void OnEnable ()
    {
        Messenger.AddListener<HeroSpec>("CastleEvent_iniHero", IniHero);
        Messenger.AddListener("MenuEvent_OpenChooseDungeon", MenuEvent_OpenChooseDungeon);
    }

    private void OnDisable ()
    {
        Messenger.RemoveListener<HeroSpec> ("CastleEvent_iniHero", IniHero);
        Messenger.RemoveListener("MenuEvent_OpenChooseDungeon", MenuEvent_OpenChooseDungeon);
    }

    private void IniHero(HeroSpec hero)
    {
        
    }

    private void MenuEvent_OpenChooseDungeon()
    {

    }
}
