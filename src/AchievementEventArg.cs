/*
 * Achievements count game events toward a target. An Achievement is bound to one AchievementAction
 * subclass through SetAction, which gives the action a back-reference. The subclass's
 * RegisterAchievement subscribes a handler to a GameController, RatHandler, Block or ObjectCore
 * event, and that handler increments Data.currentValue when its filter matches. The currentValue
 * setter reports progress to GlobalController. Once the value reaches valueToUnlock, it
 * unregisters the action, reports completion, sets isFinished and raises FinishEvent. GoalData
 * carries these progress snapshots, MergeManual restores saved state without going through the
 * setter, and AchievementEventArg wraps an Achievement for EventArgs-style handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class AchievementEventArg : EventArgs
{
	public Achievement Data;

	public AchievementEventArg(Achievement e){
		Data = e;
	}
}
[Serializable]
public class AchievementAction{
	/// <summary>
	/// Back-reference to the owning achievement, set by SetData; every handler dereferences it, so
	/// it must be set before the action is registered.
	/// </summary>
	protected Achievement Data;
	public AchievementAction(){
	
	}
	public void SetData(Achievement Data){
		this.Data = Data;
	}
	/// <summary>
	/// Overrides subscribe a counting handler to a game event; each call adds one more
	/// subscription, so registering twice without unregistering counts every event twice.
	/// </summary>
	public virtual void RegisterAchievement(){
	}
	public virtual void UnregisterAchievement(){
	}
}
[SerializeField] 
public class AchievementExploringDungeon: AchievementAction {
	private int floorNumber;
	public AchievementExploringDungeon(int floorNumber){
		this.floorNumber = floorNumber;
	}
	public override void RegisterAchievement ()
	{
		GameController.Instance.EachFloorEvents += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		// Skips removal when no GameController instance exists, so unregistering does not
		// dereference a null instance.
		if (GameController.Instance != null)
			GameController.Instance.EachFloorEvents -= Increment;
	}
	void Increment(){
		// Only the floor given to the constructor counts: with floorNumber 3, the floor event
		// fires on every floor but increments only while currentFloor is 3.
		if (floorNumber != GameController.Instance.dungeonLevel.currentFloor)
			return;
		
		Data.currentValue++;
	}
}
[Serializable]
public class AchievementScrollUsing : AchievementAction {
	public AchievementScrollUsing(){
	}
	public override void RegisterAchievement ()
	{
		GameController.Instance.SkillUseEvents += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (GameController.Instance != null)
			GameController.Instance.SkillUseEvents -= Increment;
	}
	/// <summary>
	/// Every skill use counts; the skill passed in is not inspected.
	/// </summary>
	void Increment(Skill sk){
		Data.currentValue++;
	}
}
public class AchievementFinishSpecialDungeon : AchievementAction {
	string id;
	public AchievementFinishSpecialDungeon(string id){
		this.id = id;
	}
	public override void RegisterAchievement ()
	{
		GameController.Instance.GameEndWinEvent += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (GameController.Instance.GameEndWinEvent != null)
			GameController.Instance.GameEndWinEvent -= Increment;
	}
	void Increment(){
		// A win counts only when the finished dungeon's nameID equals the id given to the
		// constructor.
		if (GameController.Instance.dungeonLevel.nameID == id)
			Data.currentValue++;
	}
}
public class AchievementPlayHero : AchievementAction {
	HEROCLASS heroclass;
	public AchievementPlayHero(HEROCLASS heroclass){
		this.heroclass = heroclass;
	}
	public override void RegisterAchievement ()
	{
		GameController.Instance.StartGameEvents += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (GameController.Instance == null)
			return;
		if (GameController.Instance.StartGameEvents != null)
			GameController.Instance.StartGameEvents -= Increment;
	}
	void Increment(){
		// Compares against the current save's hero class when a game starts, so each run started
		// with that class adds one.
		if (heroclass == DataController.CurrentData.current_hero.heroclass)
			Data.currentValue++;
	}
}
public class AchivementFinishDungeon: AchievementAction {
	public AchivementFinishDungeon(){
	}
	public override void RegisterAchievement ()
	{
		GameController.Instance.KillBossEvent += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (GameController.Instance == null)
			return;
		if (GameController.Instance.KillBossEvent != null)
			GameController.Instance.KillBossEvent -= Increment;
	}
	void Increment(){
		Data.currentValue++;
	}
}
[Serializable]
public class AchivementTapingRat : AchievementAction {
	public AchivementTapingRat(){
	}
	public override void RegisterAchievement ()
	{
		RatHandler.Instance.clickAct += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (RatHandler.Instance != null && RatHandler.Instance.clickAct != null)
			RatHandler.Instance.clickAct -= Increment;
	}
	void Increment(){
		Data.currentValue++;
	}
}
[Serializable]
public class AchivementExploringBlocks: AchievementAction {
	public AchivementExploringBlocks(){
	}
	public override void RegisterAchievement ()
	{
		// GlobalBlockOpenEvent is static, so one subscription sees openings from every block.
		Block.GlobalBlockOpenEvent += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (Block.GlobalBlockOpenEvent != null)
			Block.GlobalBlockOpenEvent -= Increment;
	}
	void Increment(Block b){
		Data.currentValue++;
	}
}
[Serializable]
public class AchievementCraft : AchievementAction {

	public AchievementCraft(){
	}
	public override void RegisterAchievement ()
	{
		GameController.Instance.CraftItemEvent += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (GameController.Instance != null && GameController.Instance.CraftItemEvent != null)
			GameController.Instance.CraftItemEvent -= Increment;
	}
	void Increment(){
		Data.currentValue++;
	}
}
[Serializable]
public class AchivementKilling: AchievementAction {
	MONSTERNAME monsterID;

	public AchivementKilling(MONSTERNAME monsterID){
		this.monsterID = monsterID;
	}
	public override void RegisterAchievement ()
	{
		ObjectCore.GetDestroyedGlobal += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (ObjectCore.GetDestroyedGlobal != null)
			ObjectCore.GetDestroyedGlobal -= Increment;
	}
	void Increment(ObjectCore _args){
		// Destroyed objects that are not monsters are ignored.
		ObjectMonster monster = _args as ObjectMonster;
		if (monster == null)
			return;
		ObjectDataCreature monsterData = monster.ReturnObjectData() as ObjectDataCreature;
		// MONSTERNAME.none counts any destroyed monster; any other value counts only monsters
		// whose creature data carries that name.
		if(monsterID==MONSTERNAME.none){
			Data.currentValue+=1;
		}
		else if(monsterID == monsterData.creatureName){
			Data.currentValue+=1;
		}
	}
}

[Serializable]
public class AchievementCustomType : AchievementAction {
	public AchievementType achievementType;
	
	public AchievementCustomType(AchievementType achievementType){
		this.achievementType = achievementType;
	
	}
	public override void RegisterAchievement ()
	{
		GameController.Instance.GenericAchievementEvent += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (GameController.Instance != null)
			GameController.Instance.GenericAchievementEvent -= Increment;
	}
	/// <summary>
	/// All custom achievements share one generic event, so each instance filters by the type it was
	/// built with.
	/// </summary>
	void Increment(AchievementType achievementType){
		if (this.achievementType == achievementType)
			Data.currentValue++;
	}
}
[Serializable]
public class AchievementKillingType: AchievementAction {
	MONSTERTYPE type;

	/// <summary>
	/// MONSTERTYPE.none counts any monster whose type is not none, otherwise only the given type.
	/// </summary>
	public AchievementKillingType(MONSTERTYPE type){
		this.type = type;
	}
	public override void RegisterAchievement ()
	{
		ObjectCore.GetDestroyedGlobal += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		ObjectCore.GetDestroyedGlobal -= Increment;
	}
	void Increment(ObjectCore _args){
		ObjectMonster monster = _args as ObjectMonster;
		if (monster == null)
			return;
		if (monster.monsterType != MONSTERTYPE.none && (type == MONSTERTYPE.none || monster.monsterType == type)){
			Data.currentValue+=1;
		}
	}
}
/// <summary>
/// Snapshot of a goal's progress passed to GlobalController; when built by Achievement, nameID has
/// the "d_" prefix and progression is a percentage.
/// </summary>
public class GoalData{
	public string nameID;
	public int maxVal , curVal;
	public float progression;
	public bool isCompleteNotification;

	public GoalData(string nameID, float progression, bool isCompleteNotification = false){
		this.nameID = nameID;
		this.progression = progression;
		this.isCompleteNotification = isCompleteNotification;
	}
	/// <summary>
	/// Fills the raw counts and returns the same instance so it can be chained after the
	/// constructor.
	/// </summary>
	public GoalData AddValues(int curVal, int maxVal){
		this.curVal = curVal;
		this.maxVal = maxVal;
		return this;
	}
}
public class AchivementGathering : AchievementAction {
	private string itemID;
	private List<string> exception = new List<string>();
	public AchivementGathering(string itemID = ""){
		this.itemID = itemID;
	}
	/// <summary>
	/// Replaces the excluded item list and returns this for chaining; a null list is accepted
	/// because Increment checks for it.
	/// </summary>
	public AchivementGathering Except(List<string> exception){
		this.exception = exception;

		return this;
	}
	public override void RegisterAchievement ()
	{	
		GameController.Instance.GatherItemEvent += Increment;
	}
	
	public override void UnregisterAchievement ()
	{
		if (GameController.Instance != null)
			GameController.Instance.GatherItemEvent -= Increment;
	}
	void Increment(string itemID){

		// Excluded items never count, even when itemID is empty.
		if (exception != null && exception.Count > 0 && exception.Contains (itemID)) {
			return;
		}
		// An empty itemID counts every gathered item; otherwise only items whose id matches count.
		if(this.itemID == string.Empty){
			Data.currentValue+=1;
		}
		else if(this.itemID == itemID){
			Data.currentValue+=1;
		}
	}
}
public class Achievement:Imergebale
{
	private string _id;
	public WORLDTYPE worldType;
	public AchievementAction action;
	private int _valueToUnlock;
	public int rewardValue ;
	private int _currentValue = 0;
	public bool isFinished=false;
	public bool isActive=false;
	public bool isHidden;
	public TYPEREWARD typeCurrency;
	public int idIndex;
	/// <summary>
	/// Ignored by Newtonsoft.Json; both delegates start as empty lambdas, so they can be invoked
	/// without a null check.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public AchievementCallBack<Achievement> FinishEvent = delegate {};
	[Newtonsoft.Json.JsonIgnore]
	public System.Action<Achievement> RewardAction=delegate {};
	public Achievement(){}
	/// <summary>
	/// Appends the new achievement to parentList and records its position: adding to a list of 4
	/// gives idIndex 4.
	/// </summary>
	public Achievement(string id, int valueToUnlock,  TYPEREWARD typeCurrency,int rewardValue, WORLDTYPE worldType, ref List<Achievement> parentList){
		this.id = id;
		this.typeCurrency = typeCurrency;
		this.valueToUnlock = valueToUnlock;
		this.rewardValue = rewardValue;
		this.worldType = worldType;
		parentList.Add(this);
		idIndex = parentList.Count-1;
	}
	public string id{ get {return _id;} set{_id = value;} }
	/// <summary>
	/// Shares the backing field with id, so setting either changes both.
	/// </summary>
	public string ImergableID { get { return _id; } set { _id = value; } }
	public int valueToUnlock{ get {return _valueToUnlock;} set{_valueToUnlock = value;} }
	public int currentValue{ get {return _currentValue;} set{_currentValue = value;
			// Every assignment reports progress, even when the value is unchanged; with
			// currentValue 3 and valueToUnlock 10, the GoalData is "d_"+id at 30 percent, 3 of 10.
			GlobalController.OnGoalProgress(new GoalData("d_"+id, (float) _currentValue/(float) _valueToUnlock*100, false).AddValues(_currentValue, _valueToUnlock));
			CheckGoals();
		}
	}
	public Achievement SetHide(){
		isHidden = true;
		return this;
	}
	/// <summary>
	/// Links both directions: the achievement keeps the action and the action receives this
	/// achievement as its Data.
	/// </summary>
	public Achievement SetAction(AchievementAction action){
		this.action = action;
		this.action.SetData(this);
		return this;
	}
	public Achievement SetRewardAction(Action<Achievement> action){
		RewardAction+=(action);
		return this;
	}
	public AchievementAction GetAchievemntAction(){
		return action;
	}
	/// <summary>
	/// True for hidden achievements whose finished flag equals the argument, in the given world or
	/// in WORLDTYPE.all.
	/// </summary>
	public bool CheckHiddenAchievenetsRequirements(WORLDTYPE worldType, bool isFinished){
		if(this.worldType == worldType||this.worldType==WORLDTYPE.all){
			if(this.isFinished == isFinished && isHidden){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Uses the same world rule as the hidden check, but also requires matching finished and active
	/// flags and excludes hidden achievements.
	/// </summary>
	public bool CheckAchievementRequirements(WORLDTYPE worldType, bool isFinished,bool isActive){
		if(this.worldType == worldType||this.worldType==WORLDTYPE.all){
			if(this.isFinished == isFinished && this.isActive == isActive && !isHidden){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Use it for AchievementGenerator to check if it is proper world type
	/// </summary>
	public bool CheckAchievementRequirements(WORLDTYPE worldType){
		// Unlike the other overloads, an achievement of WORLDTYPE.all matches only when
		// WORLDTYPE.all is passed.
		if(this.worldType == worldType){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Reaching or passing the target finishes the achievement; action must be set, since it is
	/// unregistered first to stop further counting.
	/// </summary>
	void CheckGoals(){
		if(currentValue >= valueToUnlock){
			action.UnregisterAchievement();
			GlobalController.OnGoalComplete(new GoalData("d_"+id, (float) _currentValue/(float) _valueToUnlock*100, false).AddValues(_currentValue, _valueToUnlock));
			isFinished = true;
			FinishEvent (this);
		}
	}
	public bool CheckID(string id){
		if(this.id == id){
			return true;
		}
		return false;
	}

	public void MergeManual<T>(T _a)
	{
		Achievement a = _a as Achievement;
		// Copies saved progress into the backing field, bypassing the setter, so no progress or
		// completion callbacks fire; isActive is always cleared and _a is expected to be an
		// Achievement.
		isActive = false;
		isFinished = a.isFinished;
		_currentValue = a.currentValue;
		isHidden = a.isHidden;
	}
}
