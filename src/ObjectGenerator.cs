/*
 * Decides which object symbol goes on each cell of a 5×5 floor grid before blocks are built. The
 * constructor first stores the monsters allowed for the world and monster level in
 * DungeonLevel.Instance.monstersToUseList. It then derives counts from how far the run has
 * progressed and places symbols in a fixed order through generateBySymbol. Each placement picks a
 * random free cell from mapFlatVals; when blocking symbols are given, CheckEmpty rejects cells
 * whose masked neighbours already hold one, so earlier placements constrain later ones. map and
 * mapFlatVals are written together so both stay in step, and ReturnID reads the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectGenerator{

	public int lowLevelMonsters = 4;
	/// <summary>
	/// Indexed [row, column] like the masks; cells never placed keep the default '\0', not '-'.
	/// </summary>
	private char[,] map = new char[5,5];
	/// <summary>
	/// One entry per cell in row-major order, so the entry for (x,y) sits at x*YSIZE + y; id stays
	/// '-' while the cell is free.
	/// </summary>
	private List<ObjectGeneratorData> mapFlatVals = new List<ObjectGeneratorData>();

	public ObjectGenerator (DungeonFloor floor) {
		DungeonLevel.Instance.monstersToUseList = MonsterSpec.monster_specsList.FindAll(delegate(MonsterSpec _mspec) {
			return _mspec.dungeons.Contains(DungeonLevel.Instance.worldType.ToString()) && _mspec.base_level <= DungeonLevel.Instance.monsterLevel; }
		);
		
		// In game mode 0 progress is currentFloor/floorAmount, otherwise currentFloor/60. Floor 9
		// of 10 gives 0.9, which is at least 0.8, so MonstersPerStages[1] is used (8 for undead).
		// In the other mode the top stage starts at 0.7 instead.
		float _currentFloorRate = (float)GameController.Instance.dungeonLevel.currentFloor / (float)GameController.Instance.dungeonLevel.floorAmount;
		float _stonesRate = 1f;
		int _randLowLevelMonstersAmount = 4;
		// Defaults apply where a branch below leaves a value alone; integer Random.Range(1, 3)
		// gives 1 or 2.
		int _monstersAmount = GameController.Instance.dungeonLevel.MonstersPerStages[0];
		int _maxFitnessRealAmount = UnityEngine.Random.Range(1, 3);
		int _treasureMinAmount = 4;
		if((int)GameController.Instance.GameModeType == 0){
			_currentFloorRate = (float)GameController.Instance.dungeonLevel.currentFloor / (float)GameController.Instance.dungeonLevel.floorAmount;
			if(_currentFloorRate >= 0.8f){
				_monstersAmount = GameController.Instance.dungeonLevel.MonstersPerStages[1];
				_maxFitnessRealAmount = 1;
				_stonesRate = 0.8f;
				_treasureMinAmount = 6;
				if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 1){
					_randLowLevelMonstersAmount = 4;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 2){
					_randLowLevelMonstersAmount = 4;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 3){
					_randLowLevelMonstersAmount = 5;
				}
			}else if(_currentFloorRate >= 0.5f){
				_monstersAmount = GameController.Instance.dungeonLevel.MonstersPerStages[2];
				_maxFitnessRealAmount = 1;
				_stonesRate = 0.9f;
				_treasureMinAmount = 5;
				if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 1){
					_randLowLevelMonstersAmount = 3;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 2){
					_randLowLevelMonstersAmount = 4;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 3){
					_randLowLevelMonstersAmount = 5;
				}
			}else if(_currentFloorRate >= 0.15f){
				_treasureMinAmount = 6;
				_monstersAmount = GameController.Instance.dungeonLevel.MonstersPerStages[3];
				_maxFitnessRealAmount = UnityEngine.Random.Range(1, 3);
				_stonesRate = 1f;
				if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 1){
					_randLowLevelMonstersAmount = 3;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 2){
					_randLowLevelMonstersAmount = 4;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 3){
					_randLowLevelMonstersAmount = 4;
				}
			}else{
				_monstersAmount = GameController.Instance.dungeonLevel.MonstersPerStages[0];
				// Earliest stage: 0 to 3 fitness objects, with stones rate and treasure bound left
				// at their defaults.
				_maxFitnessRealAmount = UnityEngine.Random.Range(0, 4);
				if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 1){
					_randLowLevelMonstersAmount = 3;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 2){
					_randLowLevelMonstersAmount = 4;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 3){
					_randLowLevelMonstersAmount = 5;
				}
			}
		}else{
			_currentFloorRate = (float)GameController.Instance.dungeonLevel.currentFloor / (float)60f;
			if(_currentFloorRate >= 0.7f){
				_monstersAmount = GameController.Instance.dungeonLevel.MonstersPerStages[1];
				_maxFitnessRealAmount = 1;
				_stonesRate = 0.8f;
				_treasureMinAmount = 6;
				if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 1){
					_randLowLevelMonstersAmount = 4;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 2){
					_randLowLevelMonstersAmount = 4;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 3){
					_randLowLevelMonstersAmount = 5;
				}
			}else if(_currentFloorRate >= 0.5f){
				_monstersAmount = GameController.Instance.dungeonLevel.MonstersPerStages[2];
				_maxFitnessRealAmount = 1;
				_stonesRate = 0.9f;
				_treasureMinAmount = 5;
				if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 1){
					_randLowLevelMonstersAmount = 3;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 2){
					_randLowLevelMonstersAmount = 4;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 3){
					_randLowLevelMonstersAmount = 5;
				}
			}else if(_currentFloorRate >= 0.15f){
				_treasureMinAmount = 6;
				_monstersAmount = GameController.Instance.dungeonLevel.MonstersPerStages[3];
				_maxFitnessRealAmount = UnityEngine.Random.Range(1, 3);
				_stonesRate = 1f;
				if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 1){
					_randLowLevelMonstersAmount = 3;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 2){
					_randLowLevelMonstersAmount = 3;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 3){
					_randLowLevelMonstersAmount = 4;
				}
			}else{
				_monstersAmount = GameController.Instance.dungeonLevel.MonstersPerStages[0];
				_maxFitnessRealAmount = UnityEngine.Random.Range(0, 4);
				if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 1){
					_randLowLevelMonstersAmount = 3;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 2){
					_randLowLevelMonstersAmount = 4;
				}else if(DataController.CurrentData.currentDungeonData.monsterVitalLevel == 3){
					_randLowLevelMonstersAmount = 5;
				}
			}
		}
		// The SummonBook effect adds one monster to the stage count.
		if(ObjectHero.Instance.ObjectData.EffectStatusList.Contains(MODIFIERTYPE.SummonBook)){
			_monstersAmount ++;
		}

		// Fills the flat list with 25 free cells; the outer index becomes ObjectGeneratorData.x,
		// matching map's first index.
		for(int y = 0; y < DungeonLevel.XSIZE; y++){
			for(int x = 0; x < DungeonLevel.YSIZE; x++){
				mapFlatVals.Add(new ObjectGeneratorData(y,x,'-'));
			}
		}
		
		// Order matters: later symbols are checked against those already on map.
		generateBySymbol('x', 1);
		// The first monster must sit at row and column 2 or 3, with no monster in the masked
		// neighbours.
		generateBySymbol('m', 1, new List<int[,]>(){bitMask, bitMask2}, new char[]{'m'}, 3, true);
		// 'k' avoids all eight neighbours of an 'x' or 'X'.
		generateBySymbol('k', 1, new List<int[,]>(){bitMask}, new char[]{'x','X'});
		// The remaining monsters come in two batches. With 8 monsters, ceil(4) = 4 avoid 'm' and
		// 'k' neighbours and ceil(3) = 3 avoid only 'k', giving 8 with the first; with 5 it is 3 +
		// 2 + 1 = 6.
		generateBySymbol('m', Mathf.CeilToInt(_monstersAmount * 0.5f), new List<int[,]>(){bitMask, bitMask2}, new char[]{'m', 'k'});
		generateBySymbol('m', Mathf.CeilToInt(_monstersAmount * 0.5f - 1f), new List<int[,]>(){bitMask, bitMask2}, new char[]{'k'});
		generateBySymbol('f', _maxFitnessRealAmount);
		// Integer Random.Range excludes its maximum, so a treasure bound of 6 yields 1 to 5 '$'
		// cells.
		generateBySymbol('$', UnityEngine.Random.Range(1, _treasureMinAmount));
		// With probability _stonesRate the count is 2 to _randLowLevelMonstersAmount-1, which is
		// only 2 when that amount is 3; otherwise it is 0 to 3.
		if(_stonesRate >= UnityEngine.Random.value){
			generateBySymbol('g', UnityEngine.Random.Range(2, _randLowLevelMonstersAmount));
		}else{
			generateBySymbol('g', UnityEngine.Random.Range(0, 4));
		}

		// Optional symbols, first from the level and then from the floor: each fires when chance
		// is at least Random.value, with a count from vals.x inclusive to vals.y exclusive.
		var _listRaw = DungeonLevel.Instance.rawSymbolDataList;
		for(int i = 0; i < _listRaw.Count; i++){
			var _symbolData = _listRaw[i];
			if(_symbolData.chance >= UnityEngine.Random.value){
				generateBySymbol(_symbolData.symbol, ReturnVal((int)_symbolData.vals.x, (int)_symbolData.vals.y), _symbolData.bitMasks, _symbolData.maskID);
			}
		}

		var _floorRaw = DungeonLevel.Instance.floor.symbolData;
		for(int i = 0; i < _floorRaw.Count; i++){
			var _symbolData = _floorRaw[i];
			if(_symbolData.chance >= UnityEngine.Random.value){
				generateBySymbol(_symbolData.symbol, ReturnVal((int)_symbolData.vals.x, (int)_symbolData.vals.y), _symbolData.bitMasks, _symbolData.maskID);
			}
		}

		var _heroSpec = DataController.CurrentData.current_hero;
		HEROCASTTYPE _heroCastType = _heroSpec.ReturnCastType();
		switch(_heroCastType){
			case HEROCASTTYPE.active:{
				// Random.Range(3, 4) with ints always returns 3.
				generateBySymbol('s', GlobalController.ReturnVal(0, UnityEngine.Random.Range(3,4)));
				break;
			}
		}
	}

	public static int[,] bitMask3 = new int[,] { { 0, 1, 1, 1, 0}, 
												 { 1, 1, 1, 1, 1},
												 { 1, 1, 0, 1, 1}, 
												 { 1, 1, 1, 1, 1}, 
												 { 0, 1, 1, 1, 0} };
	public static int[,] bitMask4 = new int[,] { { 1, 1, 1, 1, 1}, 
												 { 1, 0, 0, 1, 1},
												 { 1, 0, 0, 0, 1}, 
												 { 1, 1, 0, 0, 1}, 
												 { 1, 1, 1, 1, 1} };

	/// <summary>
	/// Neighbour masks for CheckEmpty, centred on the candidate, where a 1 marks a cell to test:
	/// bitMask tests all eight neighbours and bitMask2 only the four orthogonal ones.
	/// </summary>
	public static int[,] bitMask = new int[,] { { 1, 1, 1 }, 
												{ 1, 0, 1 }, 
												{ 1, 1, 1 } };
	public static int[,] bitMask2 = new int[,] { { 0, 1, 0 }, 
												 { 1, 0, 1 }, 
												 { 0, 1, 0 } };

	public static int[,] bitMask2Etended = new int[,] { { 0, 1, 0, 1}, 
														{ 1, 0, 1, 1}, 
														{ 0, 1, 0, 1}, 
													    { 1, 0, 1, 1}};

	//Random/////////////////////////////////////////////////////////////
	static System.Random _r = new System.Random();
	
	/// <summary>
	/// System.Random.Next excludes the maximum; Next(min, max) throws when min exceeds max.
	/// </summary>
	private static int ReturnVal(int val){
		return _r.Next(val);
	}
	
	private static int ReturnVal(int min, int max){
		return _r.Next(min, max);
	}

	public char ReturnID(int x, int y){
		return map [x, y];
	}

	/// <summary>
	/// Writes a symbol straight into both map and mapFlatVals without any mask check.
	/// </summary>
	private void GenerateFixed (char symbol, int x, int y) {
		var _flatList = mapFlatVals.FindAll(delegate(ObjectGeneratorData _mapItem) {
			return _mapItem.id == '-'; }
		);

		map [x, y] = symbol;
		mapFlatVals[x * DungeonLevel.YSIZE + y].id = symbol;
		_flatList.Clear();
	}

	/// <summary>
	/// Failures are counted across the whole call and never reset after a success, so after 11
	/// rejected picks it returns even if fewer than amount symbols were placed. It also stops when
	/// no free cell is left, and does nothing for an amount of 0 or less.
	/// </summary>
	private void generateBySymbol (char symbol, int amount, List<int[,]> bitMasks = null, char[] maskID = null, int size = 3, bool forceInsideCenter = false) {
		int _counter = 0;
		while(amount > 0){			
			var countList = mapFlatVals.FindAll(delegate(ObjectGeneratorData _mapItem) {
				return _mapItem.id == '-'; }
			);
			
			if(countList.Count == 0){
				break;
			}
			
			var _obj = countList[ReturnVal(countList.Count)];
			int[,] _bitMask = null;
			if(bitMasks != null){
				// A mask is drawn anew for each attempt, so a retry may use a different one.
				_bitMask = bitMasks[GlobalController.ReturnVal(bitMasks.Count)];
			}

			// forceInsideCenter allows only indices 2 and 3 on both axes.
			if(CheckEmpty(_bitMask, maskID, _obj.x, _obj.y, size) && (!forceInsideCenter || (_obj.x > 1 && _obj.x < 4 && _obj.y > 1 && _obj.y < 4))){				
				map [_obj.x, _obj.y] = symbol;
				mapFlatVals[_obj.x * DungeonLevel.YSIZE + _obj.y].id = symbol;
				amount--;
				countList.Clear();
			}else{
				_counter ++;
			}
			
			if(_counter > 10){
				break;
			}
		}
	}
	
	/// <summary>
	/// A null maskID accepts any cell without reading bitmask; otherwise bitmask must be non-null
	/// with at least size×size entries.
	/// </summary>
	public bool CheckEmpty (int[,] bitmask, char[] maskID, int X, int Y, int size = 3) {
		if(maskID == null){
			return true;
		}
		int _valX = 0;
		int _valY = 0;

		for (int x = 0; x < size; x++) {
			for (int y = 0; y < size; y++) {
				if (bitmask [x, y] == 1) {
					// The -1 offset centres a 3×3 mask on (X,Y). For (0,2) with bitMask2, cells
					// (0,1), (0,3) and (1,2) are tested and (-1,2) is skipped as off-grid.
					_valX = X + x -1;
					_valY = Y + y -1;
					if(_valX < DungeonLevel.XSIZE && _valX >= 0 && _valY < DungeonLevel.YSIZE && _valY >= 0){
						foreach(char mskChar in maskID){
							if(map [_valX, _valY] == mskChar)
								return false;
						}
					}
				}
			}
		}
		return true;
	}
}
