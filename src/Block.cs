/*
 * Runs one cell of a grid dungeon board as a Unity component. It builds the cell from a level code
 * string, tracks whether it is undiscovered, discovered, blocked or opened, and turns taps into
 * hit-point loss. On opening it reveals neighbours and wakes the content spawned inside it. All
 * cells share the static fieldBlocks grid, indexed [y, x], and the allBlocks list, and most
 * neighbour checks walk a 3x3 mask centred on the cell against that grid. INI must run first,
 * because it subscribes the neighbour reveal, registers the cell and spawns its content;
 * OnDespawned undoes this so the instance can be reused.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// Класс блока игрового поля
/// </summary>
public class Block : MonoBehaviour {

    public delegate void BlockHandleCallBack();
    /// <summary>
    /// Starts as an empty lambda so OpenBlock and TriggerOpenEvent can invoke it without a null
    /// check. INI adds the neighbour reveal, monster spawns add their OpenEvent, indicators add
    /// KillDefSymbol and MakeSpike adds spike damage. OnDespawned replaces it with a fresh empty
    /// lambda, which drops every subscriber at once.
    /// </summary>
    public event BlockHandleCallBack BlockOpenEvent = () => { };
    /// <summary>
    /// Raised by Click only while the block is already opened; taps on a discovered block go to hp
    /// instead.
    /// </summary>
    public event BlockHandleCallBack BlockClickEvent = () => { };

    public delegate void BlockHandleCallBackWithArg(Block arg1);
    /// <summary>
    /// This is a static delegate field rather than an event, so any code can replace it outright as
    /// well as add to it. OpenBlock calls it with the opening block right after BlockOpenEvent,
    /// while BLOCKSTATE still holds the pre-open value.
    /// </summary>
    public static BlockHandleCallBackWithArg GlobalBlockOpenEvent = (arg1) => { };

    #region old
    /// <summary>
    /// Предыдущий статус блока
    /// </summary>
    public DUNGEONBLOCKSTATE PREV_BLOCKSTATE;

    /// <summary>
    /// Статус блока
    /// </summary>
    public DUNGEONBLOCKSTATE BLOCKSTATE;

    /// <summary>
    /// Тип блока
    /// </summary>
    public DUNGEONBLOCKTYPE BLOCKTYPE;

    /// <summary>
    /// Координата игрового блока на поле по Х
    /// </summary>
    public int x;

    /// <summary>
    /// Координата игрового блока на поле по Y
    /// </summary>
    public int y;

    /// <summary>
    /// Скрипт битого креста блока
    /// </summary>
    public CrossScript cross;

    /// <summary>
    /// поиск открытых блоков вокруг
    /// </summary>
    public bool listeningforOpening;

    /// <summary>
    /// Массив характеристик блоков, который создается из уровня
    /// </summary>
    public static Block[,] fieldBlocks = new Block[DungeonLevel.YSIZE, DungeonLevel.XSIZE];

    /// <summary>
    /// Все игровые блоки
    /// </summary>
    public static List<Block> allBlocks = new List<Block>();

    /// <summary>
    /// Спрайт рендерер блока
    /// </summary>
    [SerializeField]
    tk2dSprite sprite_block;

    /// <summary>
    /// Спрайт тени блока
    /// </summary>
    [SerializeField]
    tk2dSprite sprite_shadow;

    /// <summary>
    /// Массив игровых блоков
    /// </summary>
    [SerializeField]
    List<tk2dBaseSprite> blockSprites;

    /// <summary>
    /// Уникальный ID блока
    /// </summary>
    public int id;

    /// <summary>
    /// Уникальный ID типа блока
    /// </summary>
    public char spriteNumID = '0';

    /// <summary>
    /// Добавляем к сортировочному заднему фону объекта цифровой идентификатор, независимо от прочих установок
    /// </summary>
    public int currentLayerOrder;

    /// <summary>
    /// Количество хитов
    /// </summary>
    int _hp = 1;

    /// <summary>
    /// ХП блока
    /// </summary>
    public int hp {
        get
        {
            return _hp;
        }
        set
        {
            // Writes are ignored once the block is opened, so extra taps on an open cell change
            // nothing. Otherwise the value is stored and a tap is reported to GameController. The
            // block then opens at exactly zero or plays a hit reaction, and both turn events fire
            // afterwards in either case. Example: after ChangeBlockToProtected(3), three Click
            // calls give 2 and then 1, each with a shake, and the third reaches 0 and opens the
            // block.
            if (BLOCKSTATE != DUNGEONBLOCKSTATE.opened)
            {
                _hp = value;

                //тап симулируем, чтобы все сработало
                GameController.Instance.BlockTap();

                if (_hp == 0)
                {
                    OpenBlock();
                }
                else {
                    // One of three hit sounds is picked 0.2 s after the hit; Random.Range with int
                    // bounds excludes the upper bound, so indices 0 to 2 are drawn.
                    string[] fx = { "armor_hit _1", "armor_hit _2", "armor_hit _3" };
                    Go.Wait(this.transform, 0.2f, (obj) => {
                        SoundManager.PlaySFX(fx[UnityEngine.Random.Range(0, 3)]);
                    });
                    // A positional shake of 10 units on x and y starts after a 0.3 s delay, just
                    // after the sound is scheduled.
                    Go.to(this.transform,0.2f,new GoTweenConfig().shake(new Vector3(10,10,0),GoShakeType.Position,1).setDelay(0.3f));
                }

                //эвест для срабатывания разных обработчиков
                GameController.Instance.TurnEventNotAeffectedByBattle();

                // Runs after the open-or-hit branch, so when the hit reaches zero the turn
                // handlers already see the block as opened.
                GameController.Instance.TurnEvent();
            }
        }
    }

    /// <summary>
    /// Скрытый ли блок
    /// </summary>
    public bool isHidden;

    /// <summary>
    /// Был ли уже заспавнен босс
    /// </summary>
    bool bossSpawned;

    /// <summary>
    /// Список эффектов, наложенных на блок
    /// </summary>
    public List<TYPEBLOCKEFFECT> typeBlockEffectList = new List<TYPEBLOCKEFFECT>();

    /// <summary>
    /// Fires the open subscribers without touching BLOCKSTATE, sprites or list_actionOpen.
    /// Neighbours are revealed (if isDiscoverable) and spawned monsters get OpenEvent while the
    /// cell itself stays closed.
    /// </summary>
    public void TriggerOpenEvent(){
        BlockOpenEvent();
    }

    /// <summary>
    /// Переводит блок в состояние защиты
    /// </summary>
    /// <param name="val">Val.</param>
    public void ChangeBlockToProtected(int val){
        // Sets the backing field directly and bypasses the hp setter, so no tap, turn event or
        // opening is triggered here; each later Click then removes one point.
        _hp = val;
        // Swaps to the protected sprite by name within the sprite's current collection.
        sprite_block.SetSprite("cell_protected");
    }

    /// <summary>
    /// Отрисовывет свет
    /// </summary>
    public void RenderLights()
    {
        // Only opened cells are shaded; closed cells keep whatever colour INI, Discover or a blink
        // gave them.
        if (BLOCKSTATE != DUNGEONBLOCKSTATE.opened) return;
        int x_new = 0;
        int y_new = 0;
        int amount = 0;
        float _camount = 255;

        // Counts the closed cells in the full 3x3 square around the cell. The centre never counts
        // because this cell is opened, so amount ranges from 0 to 8.
        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                x_new = x + k - 1;
                y_new = y + m - 1;

                // The bounds check skips cells outside the board, and null grid entries are
                // skipped too.
                if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                {
                    if ((fieldBlocks[y_new, x_new] != null) && (fieldBlocks[y_new, x_new].BLOCKSTATE != DUNGEONBLOCKSTATE.opened))
                    {
                        amount++;
                    }
                }
            }
        }

        // Each closed neighbour darkens the cell by 20 out of 255. Three closed neighbours give
        // 195, a grey of about 0.76, and eight give 95, about 0.37; alpha is forced to 1.
        _camount = _camount - amount * 20;
        sprite_block.color = new Color(_camount / 255, _camount / 255, _camount / 255, 1);
    }

    /// <summary>
    /// Инициализация нового игрового блока
    /// </summary>
    /// <param name="pos">дву-мерная экранная позиция</param>
    /// <param name="_val">значение ячейки</param>
    public void INI(Vector2 pos, string _val)
    {
        // Subscribes the instance DiscoverBlocks, which honours isDiscoverable, so opening this
        // cell reveals its neighbours. OnDespawned clears the event, so this must happen again on
        // every reuse.
        this.BlockOpenEvent += this.DiscoverBlocks;
        // After a despawn, blockSprites holds only the shadow, so this restores the pair that
        // ShowUpAnimation fades in.
        blockSprites.Add(sprite_block);
        // allBlocks is the list that AddSpikes, CheckSpikes, RenderOpenedBlock and the static
        // checks scan.
        allBlocks.Add(this);

        // The code string carries the sprite code in its first character, content in the second
        // and an optional variant in the third; an empty string fails at vals[0].
        char[] vals = _val.ToCharArray();

        x = (int)pos.x;
        y = (int)pos.y;
        // Example: x=2, y=3 gives id 13, which is odd, so RenderSprites and RenderOpenedBlock pick
        // the second floor variant. Only the parity of id is read in this file.
        id = x * 5 + y;

        spriteNumID = vals[0];

        // 'O' is a visible opened cell with no open effect. 'x' is an opened cell that stays
        // hidden, and 'X' is a hidden closed cell that plays the open effect when opened. Any
        // other code is a visible closed cell shaded grey at 110/255 until Discover brightens it.
        if (spriteNumID == 'O')
        {
            SetBlockAsOpened();
            sprite_block.color = new Color(1, 1, 1, sprite_block.color.a);
            RenderSprites();
        }
        else  if (spriteNumID == 'x')
        {
            RenderSprites();
            SetBlockAsOpened();
            isHidden = true;
            sprite_block.color = new Color(1, 1, 1, sprite_block.color.a);
            gameObject.SetActive(false);
        }
        else if (spriteNumID == 'X')
        {
            RenderSprites();
            isHidden = true;
            sprite_block.color = new Color(1, 1, 1, sprite_block.color.a);
            list_actionOpen.Add(ActionOpenEfx);
            gameObject.SetActive(false);
        }
        else
        {
            // ActionOpenEfx removes itself after it runs, so the open effect plays once even if
            // list_actionOpen is run again.
            list_actionOpen.Add(ActionOpenEfx);
            sprite_block.color = new Color(0.43137255f, 0.43137255f, 0.43137255f, sprite_block.color.a);
            RenderSprites();
        }



        // Level content is spawned first and generator content on random floors afterwards. If
        // both spawn something, childObject points at whichever spawn ran last, while both stay in
        // blockObjectsList.
        DefineObjects(vals);

        if (GameController.Instance.dungeonLevel.floor.floorType == DUNGEONFLOORTYPE.random)
        {
            DefineObjectsRandomDungeon(DungeonLevel._objectGenerator.ReturnID(x, y));
        }

        // The cell is always left inactive here; INIOPEN or unHide shows it later with the fly-in
        // animation.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Отображение блока в начале игры
    /// </summary>
    public void INIOPEN(){
        // Hidden cells stay inactive until unHide. ShowUpAnimation is called in both branches,
        // with its sound off.
        if (isHidden)
        {
            gameObject.SetActive(false);
        }
        else {
            gameObject.SetActive(true);
        }
        ShowUpAnimation(false);
    }

    /// <summary>
    /// Раскрытие скрытого блока
    /// </summary>
    public void unHide(bool allowChild = true)
    {
        // Activates the cell, clears isHidden and flies it in with sound.
        gameObject.SetActive(true);
        isHidden = false;
        ShowUpAnimation(true);

        // For a cell that is already opened, the child content is shown 0.2 s later through
        // unHideChild; passing allowChild=false keeps it hidden.
        if (BLOCKSTATE == DUNGEONBLOCKSTATE.opened && allowChild){
            Invoke("unHideChild", 0.2f);
        }

        // A closed undiscovered cell goes back to the grey shade so that Discover can brighten it
        // later.
        if (BLOCKSTATE == DUNGEONBLOCKSTATE.undiscovered)
        {
            sprite_block.color = new Color(0.43137255f, 0.43137255f, 0.43137255f, sprite_block.color.a);
        }
    }

    /// <summary>
    /// Раскрытие скрытого дочернего объекта
    /// </summary>
    void unHideChild(){
        // Does nothing when no content was spawned in this cell.
        if (childObject != null)
        {
            childObject.gameObject.SetActive(true);
            childObject.OpenAction();
        }
    }

    /// <summary>
    /// Spawns the pooled open effect at the block with a 90-degree x rotation and then removes
    /// itself from list_actionOpen. OpenBlock iterates a copy of that list, so this removal during
    /// the loop is allowed.
    /// </summary>
    void ActionOpenEfx(Block b)
    {
        PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn(GameController.Instance.dungeonLevel.blockOpenEffect, b.transform.position, Quaternion.Euler(new Vector3(90, 0, 0)));
        list_actionOpen.Remove(ActionOpenEfx);
    }

    /// <summary>
    /// Определяем объект, который будет генерироваться из блока при его открытии, рандомным сгененированным полем
    /// </summary>
    /// <param name="objID">значение объекта</param>
    void DefineObjectsRandomDungeon(char objID)
    {
        // A space means the generator placed nothing, and blockTypeChar keeps its default.
        if (objID == ' ') return;

        // Stores the generator's code for this cell in a public field.
        blockTypeChar = objID;

        // Most cases spawn inactive content raised by extraY; for example, 'f' puts meat 65 units
        // above the cell centre. Every SpawnObject call also sets BLOCKTYPE, to misc unless
        // another type is passed, so among the object cases only 'o' leaves the cell as a chasm.
        switch (objID)
        {
            case 'x'://старт забег
                SpawnObject("block_start",-20);
                break;
            case 'f'://мясо
                SpawnObject("block_meat", -65);
                break;
            case '$'://монета
                SpawnObject("block_coin", -65);
                break;
            case 'k'://ключ
                SpawnObject("block_key", -90);
                break;
            case 'm'://монстер
                SpawnMonsterRandom(null, -100);
                break;
            case 's'://заклятие
                // Candidate spells are the hero's unlocked, non-passive skills, weighted by each
                // skill's drop chance. The drawn index becomes the prefab name suffix, so index 2
                // spawns block_spell2.
                List<SkillData> listSkills = DataController.CurrentData.current_hero.ReturnSkills().FindAll(delegate (SkillData _skill)
                {
                    return (!_skill.isLocked && !(_skill.skillType == SKILLTYPE.passive));
                });
                List<float> chances = new List<float>();
                for (int i = 0; i < listSkills.Count; i++)
                {
                    chances.Add(listSkills[i].ReturnChanceDrop());
                }
                int ran = returnRandom(chances);
                SpawnObject("block_spell" + ran);
                break;
            case 'o'://яма
                // Set before the spawn and also passed in, because SpawnObject overwrites
                // BLOCKTYPE with its blocktype argument.
                BLOCKTYPE = DUNGEONBLOCKTYPE.chasm;
                SpawnObject("block_chasm",0,false, string.Empty, BLOCKTYPE);
                break;
            case 'p'://ловушка
                SpawnObject("block_chopper");
                break;
            case 'g'://сумка
                SpawnObject("block_bag");
                break;
            case 'r'://заточки
                SpawnObject("mortar");
                break;
            case 'l'://рычаг
                SpawnObject("hex_button",-20);
                break;
            case 'c'://кристалл
                SpawnObject("obj_crystall",-60);
                break;
            case 'E'://элита
                SpawnMonsterRandom(null,-100, false, false, MONSTERTYPE.elite);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Определяем объект, который будет генерироваться из блока при его открытии, по данным уровня
    /// </summary>
    /// <param name="objID">значение объекта</param>
    void DefineObjects(char[] objID)
    {
        // A one-character code holds only the sprite, so there is no content to spawn.
        if (objID.Length == 1) return;

        // act is true only when the first character is 'O', that is, when the cell starts opened,
        // and content on such a cell is created active. Example: 'Ob' gives an active hex_button,
        // while '0b' gives an inactive one that is revealed on opening.
        bool act = false;

        switch (objID[1])
        {
            case 'u':
                // The weapon stand is spawned only when the saved statistics enable the militia.
                if (DataController.CurrentData.gameStatistics.data.isMilitiaEnabled) {
                    SpawnObject("block_weaponStand", 0, true);
                }
                break;
            case 'h':
                SpawnObject("hex_bombIce", -70);
                break;
            case 'b':
                act = (objID[0] == 'O') ? true : false;
                SpawnObject("hex_button",-20,act);
                break;
            case 'B'://босс
                SpawnMonster("BrandTheTraveller", null, -100, false, MONSTERTYPE.boss);
                break;
            case 'F'://финальный элитный монстер
                act = (objID[0] == 'O') ? true : false;
                // On an opened cell the elite is spawned active after 1 s; on a closed cell it is
                // spawned inactive after 0.1 s and revealed when the cell opens.
                if (act)
                {
                    Go.Wait(this, 1, (obj) =>
                    {
                        SpawnMonsterRandom(null, -100, true, false, MONSTERTYPE.elite);
                    });
                }
                else
                {
                    Go.Wait(this, 0.1f, (obj) =>
                    {
                        SpawnMonsterRandom(null, -100, false, false, MONSTERTYPE.elite);
                    });
                }
                break;
            case 'K'://финальный ключик
                // Applies only on boss floors. It is skipped when the saved level is finished or a
                // boss was already spawned from this cell, and bossSpawned is cleared in
                // OnDespawned. The boss uses the same delayed active and inactive pattern as 'F'.
                if (GameController.Instance.dungeonLevel.floor.floorType == DUNGEONFLOORTYPE.boss)
                {
                    if (AdvanceSingleton<GlobalController>.Instance.LevelSaveController.data.levelFinished)
                    {
                        return;
                    }
                    if (bossSpawned)
                    {
                        return;
                    }
                    bossSpawned = true;

                    act = (objID[0] == 'O') ? true : false;
                    if (act)
                    {
                        Go.Wait(this, 1, (obj) =>
                        {
                            SpawnMonsterRandom(null, -100, true, false, MONSTERTYPE.boss);
                        });
                    }
                    else
                    {
                        Go.Wait(this, 0.1f, (obj) =>
                        {
                            SpawnMonsterRandom(null, -100, false, false, MONSTERTYPE.boss);
                        });
                    }
                }
                break;
            case 'P'://портал
                act = (objID[0] == 'O') ? true : false;
                SpawnObject("hex_dPortal", -20, act);
                break;
            case '0'://хлам
                act = (objID[0] == 'O') ? true : false;
                SpawnObject("block_mug", -65, act);
                break;
            case 'C'://монета
                SpawnObject("block_coin", -65);
                break;
            case '$'://мешочек
                act = (objID[0] == 'O') ? true : false;
                SpawnObject("block_bigGold", -65, act);
                break;
            case '@'://гоблин
                act = (objID[0] == 'O') ? true : false;
                SpawnObject("Trader_goblin", -65, act);
                break;
            case 'X'://старт
                SpawnObject("block_start", -20, true);
                break;
            case 'M'://мясо
                SpawnObject("block_meat", -65);
                break;
            case 'e'://мобы для обучения
                SpawnMonster("DummyTraining", string.Empty, -100);
                break;
            case 's'://заклятие
                // Cases with a variant read objID[2], so their codes must be three characters
                // long, and an unlisted variant spawns nothing. Example: '0t1' spawns the anvil.
                switch (objID[2])
                {
                    case '0':
                        SpawnObject("block_spell0");
                        break;
                }
                break;
            case 'k'://ключ
                SpawnObject("block_key", -100);
                break;
            case 'v'://манекен
                SpawnMonster("Dummy", string.Empty, -100);
                break;
            case 'R'://сундук
                SpawnObject("chestBlue",0,true, "d/", DUNGEONBLOCKTYPE.misc);
                break;
            case 'T'://кровать
                SpawnObject("obj_bed",-40,true, "d/", DUNGEONBLOCKTYPE.misc);
                break;
            case 'g'://сумка
                act = (objID[0] == 'O') ? true : false;
                SpawnObject("block_bag", 0, act);
                break;
            case 'm'://монстр
                act = (objID[0] == 'O') ? true : false;
                SpawnMonsterRandom(null, -100, act);
                break;
            case 'l'://алхимик
                SpawnObject("Alchimist", -20, true);
                break;
            case 'i'://выбор рандомного эффекта
                // The variant character is appended to the prefab name, so 'i3' yields blockItem3.
                SpawnObject("blockItem" + objID[2], -15, true);
                break;
            case 'r'://кузнец
                switch (objID[2])
                {
                    case '0':
                        SpawnObject("Sharper", -20, true);
                        break;
                }
                break;
            case 't'://кузнец
                switch (objID[2])
                {
                    case '0':
                        SpawnObject("Blacksmith", -20, true);
                        break;
                    case '1':
                        SpawnObject("BlackSmithAnvil",-20, true);
                        break;
                    case '2':
                        SpawnObject("blockItem1",-15, true);
                        break;
                    case '3':
                        SpawnObject("blockItem2",-15, true);
                        break;
                    case '4':
                        SpawnObject("tablet",-15, true);
                        break;
                    case '5'://гонн
                        SpawnObject("Gorn",-15, true);
                        break;
                    case '6'://оружейная стойка с оружием
                        SpawnObject("block_weaponStand", 0, true);
                        break;
                }
                break;
            case 'E':
                switch (objID[2])
                {
                    case '1':
                        SpawnMonster("MushroomEvil", string.Empty, -100);
                        break;
                    case '2':
                        SpawnObject("block_weaponStand",0,true);
                        break;
                    case '3':
                        SpawnObject("block_grave",-20,true);
                        break;
                }
                break;
            case 'G':
                switch (objID[2])
                {
                    case '1':
                        SpawnObject("SingingStone",-50,true);
                        break;
                }
                break;
        }
    }


    /// <summary>
    /// Назначение новой маски слоя для проверки клика по блоку
    /// </summary>
    /// <param name="_layermask">Layer mask.</param>
    public void ChangeLayerMask(LayerMask _layermask)
    {
        // Update uses this mask for the click raycast.
        this._layermask = _layermask;
    }

    /// <summary>
    /// The layermask.
    /// </summary>
    [SerializeField]
    LayerMask _layermask;

    /// <summary>
    /// Обычный апдейт
    /// </summary>
    void Update()
    {
        // Every active block runs this on each mouse press, so one press casts one ray per block.
        // Only the block whose own collider is the first hit within _layermask calls Click, and
        // nothing happens while the game is paused or paused on an event.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, _layermask.value))
            {
                if (!GameController.Instance.isGamePaused && !GameController.Instance.isGamePausedOnEvent)
                {
                    if (hit.collider.gameObject == gameObject)
                    {
                        Click();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Проверка на четность
    /// </summary>
    /// <returns><c>true</c>, if even was ised, <c>false</c> otherwise.</returns>
    /// <param name="value">Value.</param>
    public bool IsEven(int value)
    {
        // Used to alternate the two floor sprites by id parity. A negative odd value gives -1
        // here, not 0, so it still counts as odd.
        return value % 2 == 0;
    }

    /// <summary>
    /// Мигание цветом
    /// </summary>
    /// <param name="col">проигрывание цветом</param>
    public void BlinkColor(Color col)
    {
        // The colour before the blink is captured here and restored after 0.1 s.
        Color _col = sprite_block.color;
        sprite_block.color = col;

        Go.Wait(this, 0.1f, (obj) => {
            sprite_block.color = _col;
        });
    }

    /// <summary>
    /// The string id for type.
    /// </summary>
    public string id_objectType;

    /// <summary>
    /// Определение отображения блоков
    /// </summary>
    public void RenderSprites()
    {
        // Picks the block's sprite from the current world's tile spec according to spriteNumID.
        // For opened codes, k is 0 or 1 by id parity and is added to the opened sprite id, so
        // tiles alternate between two floor variants. Codes that are not listed, such as '8',
        // leave the sprite unchanged.
        int k = 0;

        switch (spriteNumID)
        {
            case 'O':
                k = (IsEven(id)) ? 0 : 1;

                sprite_block.SetSprite(DungeonLevel.sprCollectionData,DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.opened) + k);
                // Open tiles have their z reset to 0 and their shadow hidden.
                sprite_block.transform.localPosition = new Vector3(sprite_block.transform.localPosition.x, sprite_block.transform.localPosition.y, 0);
                sprite_shadow.gameObject.SetActive(false);

                break;
            case 'x':
                k = (IsEven(id)) ? 0 : 1;
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.opened) + k);
                sprite_block.transform.localPosition = new Vector3(sprite_block.transform.localPosition.x, sprite_block.transform.localPosition.y, 0);
                sprite_shadow.gameObject.SetActive(false);
                break;
            case 'X':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.mid));
                break;

            case '0':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.mid));
                break;
            case '1':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.cdLeft));
                break;
            case '2':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.down));
                break;
            case '3':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.cdRight));
                break;
            case '4':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.left));
                break;
            case '6':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.righ));
                break;
            case '7':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.ctLeft));
                break;
            case '5':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.top));
                break;
            case '9':
                sprite_block.SetSprite(DungeonLevel.sprCollectionData, DungeonTileSpec.DungeonTileSpecDictionary[DataController.CurrentData.currentWorldType].GetBlockID(DungeonTileSpec.SIDE.ctRight));
                break;
        }
    }

    /// <summary>
    /// Рендерниг открытых блоков
    /// </summary>
    void RenderOpenedBlock()
    {
        // Unlike RenderSprites, this uses the fixed names cell_floor_0 and cell_floor_1 whatever
        // the world type.
        string[] blocks = { "cell_floor_0", "cell_floor_1" };
        int i = IsEven(id) ? 0 : 1;

        sprite_block.SetSprite(DungeonLevel.sprCollectionData, blocks[i]);
        sprite_block.transform.localPosition = new Vector3(sprite_block.transform.localPosition.x, sprite_block.transform.localPosition.y, 0);
        sprite_shadow.gameObject.SetActive(false);

        // Opening changes the closed-neighbour count of nearby opened cells, so every block in
        // allBlocks recomputes its shading.
        foreach (Block bl in Block.allBlocks) bl.RenderLights();
    }

    /// <summary>
    /// Действия при открывании блока
    /// </summary>
    public void SetStartBlock()
    {
        // The start cell is forced to misc and gets an extra neighbour reveal that ignores
        // isDiscoverable. It then spawns the prefab named by id_objectType as active and opens at
        // once.
        BLOCKTYPE = DUNGEONBLOCKTYPE.misc;
        list_actionOpen.Add(Block.DiscoverBlocks);
        SpawnObject(true);
        OpenBlock();
    }

    /// <summary>
    /// Делает блоки вокруг обнаруженными
    /// </summary>
    /// <param name="b">блок игры.</param>
    public static void DiscoverBlocks(Block b)
    {
        // discoverMask[k, m] marks which of the 3x3 neighbours to reveal, with k being the x
        // offset plus 1 and m the y offset plus 1; fieldBlocks itself is indexed [y, x]. Example:
        // a block at (4, 2) with a 1 at mask [2,1] reveals the cell at (5, 2).
        int[,] x = DungeonLevel.Instance.discoverMask;
        int k_new = 0;
        int m_new = 0;

        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (x[k, m] == 1)
                {
                    k_new = b.x + k - 1;
                    m_new = b.y + m - 1;

                    // Cells outside the board or without a block are skipped, and Discover itself
                    // ignores cells that are neither undiscovered nor blocked.
                    if (k_new < DungeonLevel.XSIZE && k_new >= 0 && m_new < DungeonLevel.YSIZE && m_new >= 0)
                    {
                        if (fieldBlocks[m_new, k_new] != null)
                        {
                            fieldBlocks[m_new, k_new].Discover();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Has the Action&lt;Block&gt; shape used by list_actionOpen entries, but its body is empty.
    /// </summary>
    public static void action_deadEnd(Block b)
    {
    }

    /// <summary>
    /// Возвращает список закрытых блоков определенной маски
    /// </summary>
    /// <returns>The closed blocks by mask.</returns>
    /// <param name="bitmask">Bitmask.</param>
    public List<Block> ReturnClosedBlocksByMask(int[,] bitmask)
    {
        // Collects the non-opened cells under the mask, including this cell when the mask centre
        // is 1 and the cell is closed. The result is ordered with the x offset in the outer loop
        // and the y offset in the inner loop.
        List<Block> listBlocks = new List<Block>();

        int x_new = 0;
        int y_new = 0;

        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (bitmask[k, m] == 1)
                {
                    x_new = this.x + k - 1;
                    y_new = this.y + m - 1;

                    if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                    {
                        if ((fieldBlocks[y_new, x_new] != null) && (fieldBlocks[y_new, x_new].BLOCKSTATE != DUNGEONBLOCKSTATE.opened))
                        {
                            listBlocks.Add(fieldBlocks[y_new, x_new]);
                        }
                    }
                }
            }
        }

        return listBlocks;
    }

    /// <summary>
    /// Проверяет, нет ли монстров в блоках определенной маски
    /// </summary>
    /// <returns><c>true</c>, if no monster was found, <c>false</c> otherwise.</returns>
    /// <param name="bitmask">Bitmask.</param>
    public bool CheckMonsterMask(int[,] bitmask)
    {
        // In 40% of calls (Random.value at or below 0.4) this returns true without looking at the
        // board.
        if(UnityEngine.Random.value <= 0.4f){
            return true;
        }
        int x_new = 0;
        int y_new = 0;

        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (bitmask[k, m] == 1)
                {
                    x_new = this.x + k - 1;
                    y_new = this.y + m - 1;

                    if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                    {
                        // Any masked in-board neighbour whose type is monster makes the result
                        // false.
                        if (fieldBlocks[y_new, x_new].BLOCKTYPE == DUNGEONBLOCKTYPE.monster)
                        {
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Проверяет по маске
    /// </summary>
    /// <returns><c>true</c>, if by mask was checked, <c>false</c> otherwise.</returns>
    /// <param name="bitmask">Bitmask.</param>
    /// <param name="maskID">Mask I.</param>
    public bool CheckByMask(int[,] bitmask,string[] maskID)
    {
        int x_new = 0;
        int y_new = 0;

        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (bitmask[k, m] == 1)
                {
                    x_new = this.x + k - 1;
                    y_new = this.y + m - 1;

                    if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                    {
                        // Returns true as soon as any masked neighbour's id_objectType equals any
                        // entry in maskID; an empty maskID always yields false.
                        foreach (string obj in maskID)
                        {
                            if (fieldBlocks[y_new, x_new].id_objectType == obj)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Обнаружение блока
    /// </summary>
    public void Discover()
    {
        // A blocked cell is brightened but keeps its blocked state, and only PREV_BLOCKSTATE
        // records discovered.
        if (BLOCKSTATE == DUNGEONBLOCKSTATE.blocked)
        {
            sprite_block.color = new Color(1, 1, 1, 1);
            Go.to(sprite_block, 0.1f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 1), false).setEaseType(GoEaseType.SineOut));
            PREV_BLOCKSTATE = DUNGEONBLOCKSTATE.discovered;
            return;
        }

        // Only undiscovered cells continue past this point; discovered and opened cells are left
        // alone, so repeated reveals have no further effect.
        if (BLOCKSTATE != DUNGEONBLOCKSTATE.undiscovered)
        {
            return;
        }

        // Tweens from the current colour to white over 0.1 s while the state switches at once, so
        // Click accepts taps before the fade ends.
        Go.to(sprite_block, 0.1f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 1), false).setEaseType(GoEaseType.SineOut));
        BLOCKSTATE = DUNGEONBLOCKSTATE.discovered;
    }

    /// <summary>
    /// Обработка клика по блоку
    /// </summary>
    public void Click()
    {
        // A tap on a discovered cell costs one hp through the setter, and a tap on an opened cell
        // raises BlockClickEvent; undiscovered and blocked cells ignore taps.
        if (BLOCKSTATE == DUNGEONBLOCKSTATE.discovered)
        {
            hp--;
        }
        else if(BLOCKSTATE == DUNGEONBLOCKSTATE.opened) {
            BlockClickEvent();
        }
    }

    /// <summary>
    /// Лист действий при открытии блока
    /// </summary>
    public List<System.Action<Block>> list_actionOpen = new List<System.Action<Block>>();

    /// <summary>
    /// список собранных дочерних объектов
    /// </summary>
    [SerializeField]
    public List<GameObject> blockObjectsList = new List<GameObject>();

    /// <summary>
    /// Открытие блока
    /// </summary>
    public void OpenBlock()
    {
        string[] rockBang = { "Blok1", "Blok2", "stone_break_01", "stone_break_02", "stone_break_03" };
        SoundManager.PlaySFX(rockBang[UnityEngine.Random.Range(0, rockBang.Length)]);

        // Subscribers run before BLOCKSTATE becomes opened, so they see the previous state. This
        // is where the neighbour reveal, monster OpenEvent, indicator removal and spike damage
        // happen.
        BlockOpenEvent();
        GlobalBlockOpenEvent(this);
        BLOCKSTATE = DUNGEONBLOCKSTATE.opened;
        // Child content is activated before the floor sprite and relighting, and before
        // list_actionOpen runs.
        Generate_Block();
        RenderOpenedBlock();

        // Iterates a copy because actions such as ActionOpenEfx remove themselves, and changing
        // the live list inside foreach would throw.
        foreach (System.Action<Block> action in list_actionOpen.ToArray())
        {
            action.Invoke(this);
        }

        // GameController is notified last, after all local effects have run.
        GameController.Instance.OpenBlockEvents(this);
    }

    /// <summary>
    /// In case we need to check if the block has to be opened
    /// </summary>
    public void CheckForOpening()
    {
        // Each call waits 0.2 s before checking; ShowBlocks is where this gets subscribed to
        // TurnEvent.
        Go.Wait(this, 0.2f, (obj) =>
        {
            CheckForOpeningHandler();
        });
    }

    void CheckForOpeningHandler()
    {
        // Keeps listening until a non-chasm opened cell lies under monsterBlockMask2. It then
        // unsubscribes from TurnEvent, clears the flag and reveals the neighbours once.
        bool result = CheckOpenedBlocks();
        if (!result) return;

        GameController.Instance.TurnEvent -= CheckForOpening;
        listeningforOpening = false;
        DiscoverBlocks();
    }

    /// <summary>
    /// Discovers the blocks.
    /// </summary>
    public void DiscoverBlocks()
    {
        // isDiscoverable gates only this instance path; the static DiscoverBlocks(Block) reveals
        // neighbours regardless of it.
        if (isDiscoverable) {
            DiscoverBlocks(this);
        }
    }

    /// <summary>
    /// Переводит блок в открытое состояние
    /// </summary>
    void SetBlockAsOpened(){
        // Only the state changes here; unlike OpenBlock, no events, sprites or actions run.
        BLOCKSTATE = DUNGEONBLOCKSTATE.opened;
    }

    /// <summary>
    /// Проверить все открытые блоки и сделать их обнаруженными
    /// </summary>
    public static void CheckForOpenedBlocks()
    {
        // Re-runs the neighbour reveal and every open action for each opened cell, iterating
        // list_actionOpen directly. Cells set opened by INI never went through OpenBlock, so
        // calling this reveals their neighbours.
        for (int i = 0; i < Block.allBlocks.Count; i++)
        {
            if (Block.allBlocks[i].BLOCKSTATE == DUNGEONBLOCKSTATE.opened)
            {
                Block.DiscoverBlocks(Block.allBlocks[i]);

                foreach (System.Action<Block> action in Block.allBlocks[i].list_actionOpen)
                {
                    action.Invoke(Block.allBlocks[i]);
                }
            }
        }
    }

    /// <summary>
    /// Проверка раскрытых блоков
    /// </summary>
    public static void CheckForDiscoveredBlocks()
    {
        // Does the same reveal as CheckForOpenedBlocks but without running open actions.
        for (int i = 0; i < Block.allBlocks.Count; i++)
        {
            if (Block.allBlocks[i].BLOCKSTATE == DUNGEONBLOCKSTATE.opened)
            {
                Block.DiscoverBlocks(Block.allBlocks[i]);
            }
        }
    }

    /// <summary>
    /// Flags let one block be both spiked and miasma. Tests use bitwise and: spiked|miasma is 3,
    /// and 3 &amp; spiked is spiked.
    /// </summary>
    [Flags]
    public enum BLOCKSTATUS
    {
        none = 0,
        spiked = 1,
        miasma = 2
    }

    /// <summary>
    /// Checks if no more spiked blocks left
    /// </summary>
    /// <returns><c>true</c>, if all opened blocks by effect was checked, <c>false</c> otherwise.</returns>
    /// <param name="stats">Stats.</param>
    public bool CheckAllOpenedBlocksByEffect(BLOCKSTATUS stats)
    {
        // Returns false as soon as a monsterBlockMask1 neighbour is neither spiked nor opened, so
        // true means every closed neighbour is spiked. AddSpikes spikes a cell only when this is
        // false, and CheckSpikes clears spikes when it becomes true.
        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (GlobalController.monsterBlockMask1[k, m] == 1)
                {
                    int x_new = x + k - 1;
                    int y_new = y + m - 1;

                    if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                    {
                        Block bl = fieldBlocks[y_new, x_new];

                        if (bl != null)
                        {
                            if (
                                ((bl.BlockStatus & BLOCKSTATUS.spiked) != BLOCKSTATUS.spiked) &&
                                bl.BLOCKSTATE != DUNGEONBLOCKSTATE.opened
                            )
                            {
                                return false;
                            }
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Проверяет вокруг все открытые блоки, при этом учитывает облаковые блоки, дабы не было срабатываний
    /// </summary>
    /// <returns><c>true</c>, if all opened blocks from gas was checked, <c>false</c> otherwise.</returns>
    public bool CheckAllOpenedBlocksFromGas()
    {
        // Closed neighbours carrying the poisoned effect are skipped, so only other closed cells
        // make the result false.
        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (GlobalController.monsterBlockMask1[k, m] == 1)
                {
                    int x_new = x + k - 1;
                    int y_new = y + m - 1;

                    if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                    {
                        Block bl = fieldBlocks[y_new, x_new];

                        if (bl != null)
                        {
                            if (
                                bl.BLOCKSTATE != DUNGEONBLOCKSTATE.opened &&
                                bl.typeBlockEffectList.Contains(TYPEBLOCKEFFECT.poisoned)
                            )
                            {
                                continue;
                            }

                            if (bl.BLOCKSTATE != DUNGEONBLOCKSTATE.opened)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Возвращает, найден ли был открытый блок
    /// </summary>
    /// <returns><c>true</c>, if opened blocks was checked, <c>false</c> otherwise.</returns>
    public bool CheckOpenedBlocks()
    {
        // Returns true when any monsterBlockMask2 neighbour is opened and is not a chasm.
        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (GlobalController.monsterBlockMask2[k, m] == 1)
                {
                    int x_new = x + k - 1;
                    int y_new = y + m - 1;

                    if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                    {
                        Block bl = fieldBlocks[y_new, x_new];

                        if (bl != null)
                        {
                            if (bl.BLOCKSTATE == DUNGEONBLOCKSTATE.opened && bl.BLOCKTYPE != DUNGEONBLOCKTYPE.chasm)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks the opened blocks archer.
    /// </summary>
    /// <returns><c>true</c>, if opened blocks archer was checked, <c>false</c> otherwise.</returns>
    public bool CheckOpenedBlocksArcher()
    {
        // Works like CheckOpenedBlocks, except that an opened neighbour whose child has an Archer
        // component does not count; an opened neighbour with no child does count.
        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (GlobalController.monsterBlockMask2[k, m] == 1)
                {
                    int x_new = x + k - 1;
                    int y_new = y + m - 1;

                    if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                    {
                        Block bl = fieldBlocks[y_new, x_new];

                        if (bl != null)
                        {
                            if (bl.BLOCKSTATE == DUNGEONBLOCKSTATE.opened && bl.BLOCKTYPE != DUNGEONBLOCKTYPE.chasm)
                            {
                                if (bl.childObject != null)
                                {
                                    if (bl.childObject.GetComponent<Archer>() == null)
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Возвращает, найден ли были закрытые блок
    /// </summary>
    /// <returns><c>true</c>, if opened blocks was checked, <c>false</c> otherwise.</returns>
    public bool CheckAllOpenedBlocks(){
        // Returns false when any monsterBlockMask1 neighbour is closed and not a chasm, so closed
        // chasm cells never prevent a true result.
        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (GlobalController.monsterBlockMask1[k, m] == 1)
                {
                    int x_new = x + k - 1;
                    int y_new = y + m - 1;

                    if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                    {
                        Block bl = fieldBlocks[y_new,x_new];

                        if (bl != null)
                        {
                            if (bl.BLOCKSTATE != DUNGEONBLOCKSTATE.opened && bl.BLOCKTYPE != DUNGEONBLOCKTYPE.chasm)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Проверяет, есть ли вокруг закрытые блоки
    /// </summary>
    /// <returns><c>true</c>, if closed blocks was checked, <c>false</c> otherwise.</returns>
    public bool CheckClosedBlocks()
    {
        // Unlike CheckAllOpenedBlocks, closed chasm cells count here.
        for (int k = 0; k < 3; k++)
        {
            for (int m = 0; m < 3; m++)
            {
                if (GlobalController.monsterBlockMask2[k, m] == 1)
                {
                    int x_new = x + k - 1;
                    int y_new = y + m - 1;

                    if (x_new < DungeonLevel.XSIZE && x_new >= 0 && y_new < DungeonLevel.YSIZE && y_new >= 0)
                    {
                        Block bl = fieldBlocks[y_new, x_new];

                        if (bl != null)
                        {
                            if (bl.BLOCKSTATE != DUNGEONBLOCKSTATE.opened)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Спавн дочерних объектов блока
    /// </summary>
    public void Generate_Block()
    {
        // There is nothing to reveal when no content was spawned.
        if (childObject == null)
        {
            return;
        }

        childObject.gameObject.SetActive(true);
        childObject.OpenAction();
    }

    /// <summary>
    /// Добавление дочернего объекта
    /// </summary>
    /// <param name="obj">дочерний игровой объект</param>
    public void AddTempObject(GameObject obj)
    {
        // Listing the object makes OnDespawned destroy it, and parenting makes it move with the
        // block.
        blockObjectsList.Add(obj);
        obj.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// The child object.
    /// </summary>
    public ParentObject childObject;

    /// <summary>
    /// The child object.
    /// </summary>
    public GameObject _childObject;

    /// <summary>
    /// Определеяет контент блока
    /// По стандарту, блоку дается возможность заспавнить монстра
    /// </summary>
    /// <param name="SetActive">Set active.</param>
    public void SpawnObject(bool SetActive = false)
    {
        // id_objectType names a Resources path, and null or empty means no content. The prefab
        // must carry a ParentObject.
        if (id_objectType == string.Empty || id_objectType == null)
        {
            return;
        }

        // The object is placed 0.3 units lower on z than the block, with no y offset.
        GameObject pow = Instantiate(Resources.Load(id_objectType), gameObject.transform.position - new Vector3(0, 0, 0.3f), Quaternion.identity) as GameObject;
        pow.transform.parent = transform;

        childObject = pow.GetComponent<ParentObject>();
        childObject.parent = this;
        childObject.InitialAction(string.Empty);

        childObject.gameObject.SetActive(SetActive);

        _childObject = childObject.gameObject;

        blockObjectsList.Add(pow);

        LayerOrderManager layerManager = pow.GetComponent<LayerOrderManager>();
        if (layerManager != null)
        {
            // Sorting order falls by 4 per row: y=0 gives 31 and y=5 gives 11. Content in rows
            // with larger y therefore gets a lower order and draws beneath rows with smaller y.
            layerManager.ChangeLayer(0, -y * 4 + 31);
        }
    }

    /// <summary>
    /// Спавним объект когда раскрыли
    /// </summary>
    /// <param name="id_objectType">ID object type.</param>
    /// <param name="extraY">Extra y.</param>
    /// <param name="SetActive">If set to <c>true</c> set active.</param>
    public void SpawnObject(string id_objectType,float extraY = 0,bool SetActive = false, string extraPath = "", DUNGEONBLOCKTYPE blocktype = DUNGEONBLOCKTYPE.misc)
    {
        // The prefab comes from DungeonObjectManager. extraY is subtracted, so a negative value
        // raises the object (extraY -65 gives +65 on y), and z sits 0.3 lower.
        GameObject pow = Instantiate(DungeonObjectManager.Instance.GetObjRef(id_objectType), gameObject.transform.position - new Vector3(0, 0 + extraY, 0.3f), Quaternion.identity) as GameObject;
        pow.transform.parent = transform;

        childObject = pow.GetComponent<ParentObject>();
        // BLOCKTYPE is overwritten on every call, to misc by default.
        BLOCKTYPE = blocktype;

        // Prefabs without a ParentObject are still kept and toggled, but childObject becomes null,
        // so Generate_Block and unHideChild skip them.
        if (childObject != null)
        {
            childObject.parent = this;
            childObject.InitialAction(string.Empty);
            childObject.gameObject.SetActive(SetActive);
            blockObjectsList.Add(pow);
        }
        else
        {
            pow.SetActive(SetActive);
            blockObjectsList.Add(pow);
        }

        LayerOrderManager layerManager = pow.GetComponent<LayerOrderManager>();
        if (layerManager != null)
        {
            layerManager.ChangeLayer(0, -y * 4 + 31);
        }
    }

    /// <summary>
    /// Спавн монстра
    /// </summary>
    /// <param name="id_objectType">монстр</param>
    /// <param name="extraY">доп отступ по Y</param>
    /// <param name="SetActive">активность</param>
    public ObjectMonster SpawnMonster(string id_objectType,string itemLoot = "",float extraY = 0, bool SetActive = false, MONSTERTYPE mtype = MONSTERTYPE.normal)
    {
        GameObject pow = Instantiate(DungeonObjectManager.Instance.GetMonsterRef(id_objectType), gameObject.transform.position - new Vector3(0, 0 + extraY, 0.3f), Quaternion.identity) as GameObject;
        pow.transform.parent = transform;

        // A fresh ParentObject is added to tie the monster to this block; ObjectMonster and
        // LayerBehaviour must already be on the prefab.
        childObject = pow.AddComponent<ParentObject>();
        childObject.objType = OBJECTTYPE.monster;
        childObject.parent = this;
        ObjectMonster om = pow.GetComponent<ObjectMonster>();
        om.monsterType = mtype;
        om.Initialize(true);

        // Opening the block calls om.OpenEvent. When SetActive is true it is also called right
        // away below, so it runs again when the block opens.
        BlockOpenEvent += om.OpenEvent;
        blockObjectsList.Add(pow.gameObject);
        LayerBehaviour lm = om.GetComponent<LayerBehaviour>();
        lm.BaseLayer = 0;
        lm.BaseOrder = -y * 4 + 31;
        // The shadow draws one order below the monster.
        lm.BaseShadowLayer = lm.BaseOrder - 1;

        childObject.gameObject.SetActive(SetActive);

        if (SetActive == true)
        {
            om.OpenEvent(); 
        }

        // Elites are retagged and get their indicator 1.5 s later through ManualDefineSymbol,
        // which skips opened cells.
        if (om.monsterType == MONSTERTYPE.elite)
        {
            childObject.objType = OBJECTTYPE.elite;
            Go.Wait(this, 1.5f, (obj) => ManualDefineSymbol());
        }

        return om;
    }


    /// <summary>
    /// Обнаруживаем блоки после смерти
    /// </summary>
    /// <param name="c"></param>
    public void ShowBlocks(ObjectCore c)
    {
        // b is read from the destroyed object's ParentObject parent. If an open non-chasm cell
        // lies near b, its neighbours are revealed now; otherwise b checks again on every turn
        // until one appears.
        Block b = c.GetComponent<ParentObject>().parent as Block;
        bool cachedResult = b.CheckOpenedBlocks();
        if (cachedResult)
        {
            b.DiscoverBlocks();
        }
        else
        {
            GameController.Instance.TurnEvent += b.CheckForOpening;
            // The flag lets OnDespawned unsubscribe from TurnEvent.
            b.listeningforOpening = true;
        }
    }

    /// <summary>
    /// SpawnSheep
    /// </summary>
    /// <returns>The sheep.</returns>
    /// <param name="id_objectType">Id object type.</param>
    /// <param name="extraY">Extra y.</param>
    /// <param name="SetActive">If set to <c>true</c> set active.</param>
    /// <param name="mtype">Mtype.</param>
    public ObjectMonster SpawnSheep(string id_objectType, bool isArcher, string itemLoot = "", float extraY = 0, bool SetActive = false, MONSTERTYPE mtype = MONSTERTYPE.normal)
    {
        GameObject pow = Instantiate(DungeonObjectManager.Instance.GetMonsterRef(id_objectType), gameObject.transform.position - new Vector3(0, 0 + extraY, 0.3f), Quaternion.identity) as GameObject;
        pow.transform.parent = transform;

        childObject = pow.AddComponent<ParentObject>();
        childObject.objType = OBJECTTYPE.monster;
        childObject.parent = this;
        ObjectMonster om = pow.GetComponent<ObjectMonster>();
        om.monsterType = mtype;
        // Initialize receives false for archers and true otherwise, and only archers reveal
        // neighbours on destruction through ShowBlocks.
        bool _isArcher = true;
        if (isArcher)
        {
            _isArcher = false;
        }
        om.Initialize(_isArcher);

        if (isArcher)
        {
            om.GetDestroyed += ShowBlocks;
        }

        BlockOpenEvent += om.OpenEvent;
        blockObjectsList.Add(pow.gameObject);
        LayerBehaviour lm = om.GetComponent<LayerBehaviour>();
        lm.BaseLayer = 0;
        lm.BaseOrder = -y * 4 + 31;
        lm.BaseShadowLayer = lm.BaseOrder - 1;

        childObject.gameObject.SetActive(SetActive);

        if (SetActive == true)
        {
            om.OpenEvent();
        }

        if (om.monsterType == MONSTERTYPE.elite)
        {
            childObject.objType = OBJECTTYPE.elite;
            Go.Wait(this, 1.5f, (obj) => ManualDefineSymbol());
        }

        return om;
    }

    /// <summary>
    /// Спавн элитного монстра
    /// </summary>
    public void SpawnElite()
    {
        List<float> chances = new List<float>();

        // Picks are weighted by each spec's appear_time for the current world. Specs with 0 are
        // dropped, and an empty pool spawns nothing.
        List<MonsterSpec> _monList = DungeonLevel.Instance.monstersToUseList.FindAll(delegate (MonsterSpec _m)
        {
            return _m.appear_time[(int)DungeonLevel.Instance.worldType] > 0;
        });

        if (_monList == null || _monList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < _monList.Count; i++)
        {
            chances.Add(_monList[i].appear_time[(int)DungeonLevel.Instance.worldType]);
        }

        int ran = returnRandom(chances);

        MonsterSpec _m_spec = _monList[ran];
        string monID = _m_spec.id;

        // Subtracting (0, -105, -10) places the elite 105 units above the block and 10 higher on
        // z. It is activated and opened at once.
        GameObject pow = Instantiate(DungeonObjectManager.Instance.GetMonsterRef(monID), gameObject.transform.position - new Vector3(0, -105, -10), Quaternion.identity) as GameObject;
        pow.transform.parent = transform;

        childObject = pow.GetComponent<ParentObject>();
        childObject.parent = this;

        childObject.gameObject.SetActive(true);
        pow.gameObject.SetActive(true);

        //добавляю бар. врагу
        Monster mon = pow.GetComponent<Monster>();
        // The health bar order follows the same -y*4+31 row rule as other content.
        mon.defaultBarOrderLayer = -y*4+31;

        childObject.InitialAction(string.Empty);
        childObject.OpenAction();

        blockObjectsList.Add(pow.gameObject);
    }

    /// <summary>
    /// Спавн босса
    /// </summary>
    public void SpawnBoss()
    {
        DungeonLevel level = DungeonLevel.Instance;

        // Uses the level's boss prefab, which is shown and opened at once.
        GameObject pow = Instantiate(level.prefab_boss, gameObject.transform.position - new Vector3(0, -105, -10), Quaternion.identity) as GameObject;
        pow.transform.parent = transform;

        childObject = pow.GetComponent<ParentObject>();
        childObject.parent = this;

        childObject.gameObject.SetActive(true);
        pow.gameObject.SetActive(true);

        //добавляю бар. боссу
        Monster mon = pow.GetComponent<Monster>();
        mon.defaultBarOrderLayer = -y * 4 + 31;

        childObject.InitialAction(string.Empty);
        childObject.OpenAction();
    }

    /// <summary>
    /// Получить рандомное значение вероятность
    /// </summary>
    /// <returns>The random.</returns>
    /// <param name="probs">Probs.</param>
    int returnRandom(List<float> probs)
    {
        // Uses roulette selection: it sums the weights, takes a point from GlobalController._r
        // scaled by the total and walks the list subtracting weights until the point falls inside
        // one. Example: with [1, 3] and point 2.5, index 0 is skipped (2.5 ≥ 1, leaving 1.5) and
        // index 1 is returned. An empty list returns -1, and a point left past the end returns the
        // last index.
        float total = 0;

        for (int i = 0; i < probs.Count; i++)
        {
            total += probs[i];
        }

        float randomPoint = (float)GlobalController._r.NextDouble() * total;

        for (int i = 0; i < probs.Count; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }

        return probs.Count - 1;
    }

    /// <summary>
    /// Рандомное получение монстра из списка доступных
    /// </summary>
    /// <param name="itemLoot"></param>
    /// <param name="extraY"></param>
    /// <param name="SetActive"></param>
    /// <param name="mType"></param>
    void SpawnMonsterRandom(string itemLoot = "", float extraY = 0, bool SetActive = false, bool hasKey = false, MONSTERTYPE mType = MONSTERTYPE.normal)
    {
        List<float> chances = new List<float>();

        // Endless mode rebuilds the shared monstersToUseList on each call and caps base_level by
        // floor. Floors up to 25 use ceil(30%) of monsterLevel, floors up to 50 use ceil(60%), and
        // later floors use all of it. Example: monsterLevel 10 on floor 30 allows base_level up to
        // 6 among specs whose dungeons include this world.
        if (GameController.Instance.GameModeType == GameController.GAMEMODETYPE.endless)
        {
            int modification = DungeonLevel.Instance.monsterLevel;
            if (DungeonLevel.Instance.currentFloor <= 25)
            {
                modification = Mathf.CeilToInt(modification * 0.3f);
            }
            else if (DungeonLevel.Instance.currentFloor <= 50)
            {
                modification = Mathf.CeilToInt(modification * 0.6f);
            }
            else {
                modification = DungeonLevel.Instance.monsterLevel;
            }

            DungeonLevel.Instance.monstersToUseList = MonsterSpec.monster_specsList.FindAll(delegate (MonsterSpec _mspec) {
                return _mspec.dungeons.Contains(DungeonLevel.Instance.worldType.ToString()) && !(_mspec.base_level > modification);
            });
        }

        List<MonsterSpec> _monList = DungeonLevel.Instance.monstersToUseList.FindAll(delegate (MonsterSpec _m)
        {
            return _m.appear_time[(int)DungeonLevel.Instance.worldType] > 0;
        });

        if (_monList == null || _monList.Count == 0) {
            return;
        }

        for (int i = 0; i < _monList.Count; i++)
        {
            chances.Add(_monList[i].appear_time[(int)DungeonLevel.Instance.worldType]);
        }

        int ran = returnRandom(chances);

        MonsterSpec _m_spec = _monList[ran];

        //арчер в диапазоне от 1 до 3
        //количество арчеров не должно быть больше трех на уровне
        if (_m_spec.isArcher)
        {
            // Each drawn archer raises the level-wide count. From 3 upward the method calls itself
            // with the same arguments and returns, which draws again; the count stays raised for
            // the archer that was not placed.
            GameController.Instance.archersAmount++;

            if (GameController.Instance.archersAmount >= 3){
                SpawnMonsterRandom(itemLoot,extraY,SetActive,hasKey,mType);
                return;
            }
        }

        string monID = _m_spec.id;

        DungeonLevel level = DungeonLevel.Instance;
        int monLevel = 0;

        //определение уровня сложности генерируемого монстра
        float percent = (float)level.currentFloor / (float)level.floorAmount;

        // Floor progress selects the level. Below 20% it takes the minimum, below 50% a value from
        // GlobalController.ReturnVal over min and max, and otherwise the maximum. Example: floor 3
        // of 10 is 0.3, so the middle branch is taken.
        if (percent < 0.2f){
            monLevel = level.minLevel;
        }
        else if(percent < 0.5f) {
            monLevel = GlobalController.ReturnVal(level.minLevel, level.maxLevel);
        }
        else {
            monLevel = level.maxLevel;
        }

        // Consumes one from the generator's lowLevelMonsters counter and lowers the level by one,
        // but not below minLevel.
        if (DungeonLevel._objectGenerator.lowLevelMonsters > 0){
            DungeonLevel._objectGenerator.lowLevelMonsters--;
            monLevel--;
            monLevel = Mathf.Clamp(monLevel,level.minLevel,999);
        }

        GameObject pow = Instantiate(DungeonObjectManager.Instance.GetMonsterRef(monID), gameObject.transform.position - new Vector3(0, 0 + extraY, 0.3f), Quaternion.identity) as GameObject;
        pow.transform.parent = transform;

        childObject = pow.AddComponent<ParentObject>();
        childObject.objType = OBJECTTYPE.monster;
        childObject.parent = this;
        ObjectMonster om = pow.GetComponent<ObjectMonster>();
        om.monsterType = mType;
        om.Initialize(true);
        // Opening the block wakes the monster.
        BlockOpenEvent += om.OpenEvent;
        blockObjectsList.Add(pow.gameObject);

        LayerBehaviour lm = om.GetComponent<LayerBehaviour>();
        lm.BaseLayer = 0;
        lm.BaseOrder = -y * 4 + 31;

        childObject.gameObject.SetActive(false);

        // Elite and boss both get the elite tag, so ManualDefineSymbol would show the elite icon
        // for either.
        if (mType == MONSTERTYPE.elite)
        {
            childObject.objType = OBJECTTYPE.elite;
        }else if (mType == MONSTERTYPE.boss)
        {
            childObject.objType = OBJECTTYPE.elite;
        }

        if (SetActive == true)
        {
            // For an active spawn, showing the content and calling OpenEvent both happen 0.8 s
            // later, in two separate waits.
            Go.Wait(this, 0.8f, (obj) =>
            {
                childObject.gameObject.SetActive(true);
                childObject.OpenAction();
            });
            Go.Wait(this, 0.8f, (obj) =>
            {
                om.OpenEvent();
            });
        }
    }

    /// <summary>
    /// Unlike SpawnMonsterRandom, this uses thresholds of 30% and 60%, clamps to 1 instead of
    /// minLevel, and shows and opens the minion at once. The prefab must already carry ParentObject
    /// and Monster.
    /// </summary>
    public void SpawnMinion(string id_objectType, float extraY = 0)
    {
        DungeonLevel level = DungeonLevel.Instance;
        int monLevel = 0;

        //определение уровня сложности генерируемого монстра
        float percent = (float)level.currentFloor / (float)level.floorAmount;

        if (percent < 0.3f)
        {
            monLevel = level.minLevel;
        }
        else if (percent < 0.6f)
        {
            monLevel = GlobalController.ReturnVal(level.minLevel, level.maxLevel);
        }
        else
        {
            monLevel = level.maxLevel;
        }

        if (DungeonLevel._objectGenerator.lowLevelMonsters > 0)
        {
            DungeonLevel._objectGenerator.lowLevelMonsters--;
            monLevel--;
            monLevel = Mathf.Clamp(monLevel, 1, 999);
        }


        GameObject pow = Instantiate(DungeonObjectManager.Instance.GetMonsterRef(id_objectType), gameObject.transform.position - new Vector3(0, 0 + extraY, 0.3f), Quaternion.identity) as GameObject;
        pow.transform.parent = transform;

        childObject = pow.GetComponent<ParentObject>();
        childObject.parent = this;

        //добавляю бар. миньону
        Monster mon = pow.GetComponent<Monster>();
        mon.defaultBarOrderLayer = -y*4 + 31;

        childObject.InitialAction(string.Empty);
        childObject.OpenAction();

        blockObjectsList.Add(pow);
    }

    /// <summary>
    /// Показывает блок
    /// </summary>
    /// <param name="playsound"></param>
    public void ShowUpAnimation(bool playsound = false)
    {
        if (playsound)
        {
            string[] flySound = { "block_fly_01", "block_fly_02", "block_fly_03", "block_fly_04", "block_fly_05" };
            SoundManager.PlaySFX(flySound[UnityEngine.Random.Range(0, flySound.Length)]);
        }

        // Drops the block by 200 units and makes every sprite transparent, then tweens back
        // relatively: alpha rises by 1 over 0.4 s and y by 200 over 0.6 s with overshoot. The
        // block ends where it started.
        transform.localPosition -= new Vector3(0, 200, 0);

        for (int i = 0; i < blockSprites.Count; i++)
        {
            blockSprites[i].color = new Color(blockSprites[i].color.r, blockSprites[i].color.g, blockSprites[i].color.b, 0);
        }

        GoTweenConfig fadeConfig = new GoTweenConfig()
               .setEaseType(GoEaseType.SineOut)
               .colorProp("color", new Color(0, 0, 0, 1), true);

        GoTweenConfig flyUpConfig = new GoTweenConfig()
              .setEaseType(GoEaseType.BackOut)
              .vector3Prop("localPosition", new Vector3(0, 200, 0), true);

        for (int i = 0; i < blockSprites.Count; i++)
        {
            Go.to(blockSprites[i], 0.4f, fadeConfig);
        }

        Go.to(transform, 0.6f, flyUpConfig);
    }

    /// <summary>
    /// Ручное определение символов поверх блоков
    /// </summary>
    public void ManualDefineSymbol()
    {
        // Makes no indicator for empty content, for a cell that already has one, for chasms or for
        // opened cells.
        if (childObject.objType == OBJECTTYPE.none)
        {
            return;
        }

        if (def_symbol != null)
        {
            return;
        }

        if (childObject.objType == OBJECTTYPE.chasm)
        {
            return;
        }

        if (BLOCKSTATE == DUNGEONBLOCKSTATE.opened)
        {
            return;
        }

        // The indicator is placed 40 units above the block and sorted one above currentLayerOrder.
        // Listing it in blockObjectsList lets OnDespawned destroy it.
        GameObject pow = Instantiate(Resources.Load("block_indicator"), gameObject.transform.position + new Vector3(0, 40, 0), Quaternion.identity) as GameObject;
        def_symbol = pow.transform;
        def_symbol.gameObject.SetActive(true);

        tk2dSprite def_sprite = def_symbol.gameObject.GetComponent<tk2dSprite>();
        def_sprite.renderer.sortingOrder = currentLayerOrder + 1;

        def_symbol.parent = transform;
        blockObjectsList.Add(pow);

        // Starts as fully transparent black and fades relatively to alpha 0.75 over 0.2 s. Types
        // that are not listed keep the prefab's own sprite.
        def_sprite.color = new Color(0, 0, 0, 0);

        switch (childObject.objType)
        {
            case OBJECTTYPE.coin:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "ico_gold");
                break;
            case OBJECTTYPE.bag:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "Bag");
                break;
            case OBJECTTYPE.meat:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "meat");
                break;
            case OBJECTTYPE.monster:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "ico_monster");
                break;
            case OBJECTTYPE.chest:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "ico_chest");
                break;
            case OBJECTTYPE.scroll:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "ico_scroll");
                break;
            case OBJECTTYPE.crystall:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "item_redCrystal");
                break;
            case OBJECTTYPE.chopTrap:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "skull_obj");
                break;
            case OBJECTTYPE.elite:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "Elite");
                break;
            case OBJECTTYPE.masterkey:
                def_sprite.SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonIcons"], "hex_key");
                break;
        }

        Go.to(def_sprite, 0.2f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0.75f),true).setEaseType(GoEaseType.QuadOut));

        // KillDefSymbol removes the indicator when the block opens.
        BlockOpenEvent += KillDefSymbol;
    }


    /// <summary>
    /// Определение символов для обучения
    /// </summary>
    /// <param name="types"></param>
    public void DefineSymbols(List<OBJECTTYPE> types)
    {
        // This tutorial variant has the same guards except that it also runs on opened cells, and
        // only types listed in types get an indicator. Sprites are set by name within the
        // indicator's own collection, and there is no elite case.
        if (childObject.objType == OBJECTTYPE.none){
            return;
        }

        if (def_symbol != null){
            return;
        }

        if (childObject.objType == OBJECTTYPE.chasm){
            return;
        }

        for (int i = 0; i < types.Count; i++){

            OBJECTTYPE _t = types[i];

            if (childObject.objType == _t)
            {
                GameObject pow = Instantiate(Resources.Load("block_indicator"), gameObject.transform.position + new Vector3(0, 40, 0), Quaternion.identity) as GameObject;
                def_symbol = pow.transform;
                def_symbol.gameObject.SetActive(true);
                tk2dSprite def_sprite = def_symbol.gameObject.GetComponent<tk2dSprite>();
                def_sprite.renderer.sortingOrder = currentLayerOrder + 1;
                def_symbol.parent = transform;
                blockObjectsList.Add(pow);

                def_sprite.color = new Color(0,0,0,0);

                switch (childObject.objType)
                {
                    case OBJECTTYPE.coin:
                        def_sprite.SetSprite("ico_gold");
                        break;
                    case OBJECTTYPE.bag:
                        def_sprite.SetSprite("Bag");
                        break;
                    case OBJECTTYPE.meat:
                        def_sprite.SetSprite("meat");
                        break;
                    case OBJECTTYPE.monster:
                        def_sprite.SetSprite("ico_monster");
                        break;
                    case OBJECTTYPE.chest:
                        def_sprite.SetSprite("ico_chest");
                        break;
                    case OBJECTTYPE.scroll:
                        def_sprite.SetSprite("ico_scroll");
                        break;
                    case OBJECTTYPE.crystall:
                        def_sprite.SetSprite("item_redCrystal");
                        break;
                    case OBJECTTYPE.chopTrap:
                        def_sprite.SetSprite("skull_obj");
                        break;
                    case OBJECTTYPE.masterkey:
                        def_sprite.SetSprite("hex_key");
                        break;
                }

                Go.to(def_sprite, 0.2f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0.75f), true).setEaseType(GoEaseType.QuadOut));

                BlockOpenEvent += KillDefSymbol;
            }
        }
    }

    void KillDefSymbol()
    {
        // Unsubscribes itself first so it runs once per indicator. Detaching before Destroy takes
        // the indicator out of the hierarchy at once, since Unity destroys objects at the end of
        // the frame. Clearing def_symbol lets a new indicator be made.
        BlockOpenEvent -= KillDefSymbol;
        def_symbol.parent = null;
        Destroy(def_symbol.gameObject);
        def_symbol = null;
    }

    /// <summary>
    /// Holds the current indicator transform or null, and both indicator methods create one only
    /// while this is null.
    /// </summary>
    Transform def_symbol;

    /// <summary>
    /// Make the block a chasm.
    /// </summary>
    public void MakeChasm()
    {
        // Only the visuals are hidden; state and BLOCKTYPE are left untouched.
        sprite_block.gameObject.SetActive(false);
        sprite_shadow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds the spikes.
    /// </summary>
    /// <param name="val">Value.</param>
    public static void AddSpikes(int val)
    {
        // Candidates are closed cells that are not yet spiked. Each of val rounds removes one
        // candidate at random and spikes it only when it still has a closed unspiked neighbour, so
        // val is an upper bound. For example, val 3 over 10 candidates gives at most 3 spikes.
        List<Block> cachedList = Block.allBlocks.FindAll(delegate (Block b)
        {
                return (
                    b.BLOCKSTATE != DUNGEONBLOCKSTATE.opened &&
                    !((b.BlockStatus & BLOCKSTATUS.spiked) == BLOCKSTATUS.spiked)
                );
        });

        for (int i = 0; i < val; i++)
        {
            if (cachedList.Count == 0)
            {
                break;
            }

            int index = UnityEngine.Random.Range(0, cachedList.Count);
            Block cachedBlock = cachedList[index];
            cachedList.RemoveAt(index);

            bool result = cachedBlock.CheckAllOpenedBlocksByEffect(BLOCKSTATUS.spiked);
            if (!result)
            {
                cachedBlock.MakeSpike();
            }

            if (cachedList.Count == 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Holds BLOCKSTATUS bit flags; MakeSpike sets the spiked bit and KillSpikes clears it.
    /// </summary>
    public BLOCKSTATUS BlockStatus;
    /// <summary>
    /// Holds the sprite id saved by MakeSpike.
    /// </summary>
    int previousSpriteID;
    /// <summary>
    /// Kills the spikes.
    /// </summary>
    public void KillSpikes()
    {
        // An opened cell gets its floor sprite back. A closed cell returns to discovered with the
        // sprite that MakeSpike saved.
        if (BLOCKSTATE == DUNGEONBLOCKSTATE.opened)
        {
            RenderOpenedBlock();
        }
        else {
            BLOCKSTATE = DUNGEONBLOCKSTATE.discovered;
            // previousSpriteID is restored only on a block that is still closed.
            sprite_block.SetSprite(previousSpriteID);
        }

        // Stops spike damage on opening, clears only the spiked bit and plays a rock burst 30
        // units below the block, tilted 75 degrees on x.
        BlockOpenEvent -= AddDamageFromSpikes;
        BlockStatus = BlockStatus & ~BLOCKSTATUS.spiked;
        Quaternion _q = new Quaternion();
        _q.eulerAngles = new Vector3(75, 0, 0);
        Instantiate(Resources.Load("CFX2_GroundRockHit Gray2"), transform.position - new Vector3(0,30,0), _q);
    }

    /// <summary>
    /// Check the spikes
    /// </summary>
    /// <param name="_b">B.</param>
    public static void CheckSpikes(Block _b)
    {
        // Clears spikes on every spiked cell whose monsterBlockMask1 neighbours are all opened or
        // spiked.
        List<Block> cachedList = Block.allBlocks.FindAll(delegate (Block b)
        {
            return ((b.BlockStatus & BLOCKSTATUS.spiked) == BLOCKSTATUS.spiked);
        });

        if (cachedList.Count == 0) {
            return;
        }

        for (int i = 0; i < cachedList.Count; i++)
        {
            Block cachedBlock = cachedList[i];
            bool result = cachedBlock.CheckAllOpenedBlocksByEffect(BLOCKSTATUS.spiked);
            if (result)
            {
                cachedBlock.KillSpikes();
            }
        }
    }

    /// <summary>
    /// Known as spike trap
    /// </summary>
    public void MakeSpike()
    {
        // Saves the current sprite id so that KillSpikes can restore it.
        previousSpriteID = sprite_block.spriteId;
        sprite_block.SetSprite("Spike");
        BlockOpenEvent += AddDamageFromSpikes;
        BlockStatus |= BLOCKSTATUS.spiked;

        // A relative scale of +0.2 ping-pongs over two iterations and ends at the original scale.
        Go.to(sprite_block.transform, 0.2f, new GoTweenConfig().scale(0.2f, true).setEaseType(GoEaseType.SineInOut).setIterations(2, GoLoopType.PingPong));
    }

    /// <summary>
    /// Adds the damage from spikes.
    /// </summary>
    public void AddDamageFromSpikes()
    {
        // Opening a spiked cell deals 2 physical damage to the hero.
        ObjectHero.Instance.RecieveDamageAction(new AttackData(2, ELEMENT.phys, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.none }, null));
    }

    /// <summary>
    /// ONLY FOR TUTORIAL COMPATIBILITY
    /// </summary>
    public void PrepareToSelect()
    {
        // Moves the block sprite to sorting layer ID 6; RevertPosition puts it back on layer 0.
        sprite_block.renderer.sortingLayerID = 6;
    }

    /// <summary>
    /// ONLY FOR TUTORIAL COMPATIBILITY
    /// </summary>
    public void RevertPosition()
    {
        sprite_block.renderer.sortingLayerID = 0;
    }

    /// <summary>
    /// Called when [spawned].
    /// </summary>
    void OnSpawned() { }

    /// <summary>
    /// Called when [despawned].
    /// </summary>
    void OnDespawned() {
        // Resets each per-cell field to its pre-INI value so the instance can be set up again by
        // INI.
        _hp = 1;
        PREV_BLOCKSTATE = DUNGEONBLOCKSTATE.undiscovered;
        BLOCKSTATE = DUNGEONBLOCKSTATE.undiscovered;
        BLOCKTYPE = DUNGEONBLOCKTYPE.empty;
        typeBlockEffectList.Clear();
        BlockStatus = BLOCKSTATUS.none;
        // TurnEvent is unsubscribed only when ShowBlocks left a subscription.
        if (listeningforOpening)
        {
            GameController.Instance.TurnEvent -= CheckForOpening;
        }
        listeningforOpening = false;
        x = 0;
        y = 0;
        if (cross != null) cross.DestroyCross();
        bossSpawned = false;
        cross = null;
        isHidden = false;
        isDiscoverable = true;
        if (sprite_block != null) {
            sprite_block.gameObject.SetActive(true);
            // The block sprite returns to z 1, and the shadow is hidden.
            sprite_block.transform.localPosition = new Vector3(0, 0, 1);
        }
        if (sprite_shadow != null)
        {
            sprite_shadow.gameObject.SetActive(false);
        }
        childObject = null;
        id_objectType = string.Empty;
        id = 0;
        // blockSprites keeps only the shadow, and INI adds the block sprite back.
        blockSprites.Clear();
        blockSprites.Add(sprite_shadow);

        // Fresh empty lambdas drop every subscriber, including monster OpenEvent, indicators and
        // spike damage; INI subscribes the neighbour reveal again.
        BlockOpenEvent = () => { };
        BlockClickEvent = () => { };

        list_actionOpen.Clear();
        // Destroys all spawned content, indicators and added objects, skipping null entries.
        for (int i = 0; i < blockObjectsList.Count; i++)
        {
            var _bj = blockObjectsList[i];
            if (_bj != null)
            {
                Destroy(_bj);
            }
        }
        blockObjectsList.Clear();
        spriteNumID = '0';
        if (miscFolder != null)
        {
            // Children are destroyed by index without being detached. Destroy takes effect at the
            // end of the frame, so childCount and the indices stay valid during the loop.
            int misCount = miscFolder.childCount;
            for (int i = 0; i < misCount; i++)
            {
                GameObject g = miscFolder.GetChild(i).gameObject;
                Destroy(g);
            }
        }
    }

    /// <summary>
    /// char for level generation
    /// </summary>
    public char blockTypeChar = ' ';

    /// <summary>
    /// папка для дизайнерских объектов, которая не будет удалена из-за отсутствия в пуле
    /// </summary>
    public Transform miscFolder;

    /// <summary>
    /// Only the instance DiscoverBlocks reads this, and OnDespawned sets it back to true.
    /// </summary>
    public bool isDiscoverable = true;
    #endregion
}
