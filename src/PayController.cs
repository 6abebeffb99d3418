/*
 * Payment confirmation menu: it checks whether the hero holds enough coins or LuckyCoins for each
 * configured cost, shows "has / need" per cost and enables the buy button only when every cost is
 * covered. The "event_pay" message then deducts all costs (when payAtOnce), runs the caller's
 * action after 0.2s and closes the menu. INI must run before event_pay, since it fills
 * payementList and act.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PayController : Menu_base {

	#region data
	[SerializeField]
	GameObject obj_buy;
	/// <summary>
	/// Each entry is "Type_amount", e.g. "Coin_150" means 150 coins; entry i writes its count to
	/// paymentsTextList[i].
	/// </summary>
	[SerializeField]
	List<string> paymentsIDs = new List<string>();
	[SerializeField]
	public List<tk2dTextMesh> tmesh_list;
	#endregion

	struct Payement{
		public string id;
		public int val_need;
		public Action<int> payementAction;

		public Payement(string id, int val_need, Action<int> payementAction){
			this.id = id;
			this.val_need = val_need;
			this.payementAction = payementAction;
		}
	}

	[SerializeField]
	public List<tk2dTextMesh> paymentsTextList;

	List<Payement> payementList = new List<Payement>();
	
	Action act;
	Action payMethod;
	bool payAtOnce = true;

	[SerializeField]
	HEXCOLORBASE colorBase;

	protected override void OnEnable ()
	{
		base.OnEnable ();
		Messenger.AddListener ("event_pay", event_pay);
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		Messenger.RemoveListener ("event_pay", event_pay);	
	}

	protected override void INI (Hashtable h)
	{
		base.INI (h);
		payementList.Clear ();
		// Callback run after paying; the hashtable must supply it under "action".
		act = (Action)h["action"];

		payAtOnce = true;
		if (h.ContainsKey ("payAtOnce")) {
			payAtOnce = (bool)h["payAtOnce"];
		}

		bool flagHasEnoughMoney = true;

		for (int i = 0; i < paymentsIDs.Count; i++) {

			string[] paymentData = paymentsIDs[i].Split('_');
			// For "Coin_150", paymentData is ["Coin", "150"] and valNeed becomes 150.
			int valNeed = Convert.ToInt32(paymentData[1]);
			int valHas = 0;

			// An unknown type adds no payment, but its text still shows 0 / need and blocks buying
			// when need is above 0.
			switch (paymentData[0]) {
				case "LuckyCoin":
					// A missing LuckyCoin button counts as holding none.
					ButtonGameItem btnLuckyCoin = ControllerItemsMenu.Instance.list_btnItems.Find(_btn => _btn.item != null && _btn.item.id == "LuckyCoin");
					if (btnLuckyCoin == null){
						valHas = 0;
					} else {
						valHas = btnLuckyCoin.amount;
					}
					payementList.Add(new Payement("LuckyCoin", valNeed, payLuckyCoins));
					break;
				case "Coin":
					valHas = ObjectHero.Instance.Gold_VALUE;
					payementList.Add(new Payement("Coin", valNeed, payCoins));
					break;
			}

			paymentsTextList[i].text = valHas + " / " + valNeed;

			if (valHas < valNeed){
				flagHasEnoughMoney = false;
			}

		}

		if (!flagHasEnoughMoney) {
			obj_buy.SetActive (false);
		} else {
			obj_buy.SetActive (true);		
		}

		ParseText (colorBase);

	}

	void event_pay(){

		// With payAtOnce false nothing is deducted here; only the action runs.
		if (payAtOnce) {
			for (int i = 0; i < payementList.Count; i++){
				payementList[i].payementAction.Invoke(payementList[i].val_need);
			}
		}

		Go.Wait (this, 0.2f, delegate (AbstractGoTween obj) {
			act.Invoke();
			});

		Exit ();
	}

	void payCoins(int val){
		ObjectHero.Instance.Gold_VALUE -= val;
		GameController.Instance.GetCoinsEvent.Invoke (- val);
	}

	void payLuckyCoins(int val){
		// Looked up again at pay time, so it reflects the current item list.
		ButtonGameItem btnLuckyCoin = ControllerItemsMenu.Instance.list_btnItems.Find(_btn => _btn.item != null && _btn.item.id == "LuckyCoin");
		btnLuckyCoin.MinusItem (val);
	}

	protected override void ParseText(HEXCOLORBASE hexColor){

		// Swaps each colour key found in the text meshes for the value from the dark or light
		// palette.
		Dictionary<string, string> hexColorDic = new Dictionary<string, string>();

		if (hexColor == HEXCOLORBASE.dark) {
			hexColorDic = GlobalController.HexColorsDark;
		} else if (hexColor == HEXCOLORBASE.light) {
			hexColorDic = GlobalController.HexColorsLight;
		}
		
		for (int i = 0; i < tmesh_list.Count; i++) {
			
			string text = tmesh_list [i].text;
			
			string bufstr = text;
			
			foreach (var item in GlobalController.HexColorsLight.Keys) {
				bufstr = bufstr.Replace (item, hexColorDic [item]);
			}

			tmesh_list [i].text = bufstr;

		}
	}

}
