// Scene "game3": the vending machine. VendingMachine with its nine slots, the goods and price lists that
// slide in, the wallet with its coin and notes, the hand that takes the change and the goods, the end panel.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game3()
		{
			Rig();
			VendingMachine vm = Script<VendingMachine>();
			vm.uiRoot = Swap(vm.uiRoot, uiRoot.GetComponent<UIRoot>());

			// The list cells: a goods icon and a price tag to drag, their colliders off until the list has scrolled.
			GameObject itemCell = (GameObject)Resources.Load("Prefabs/game3/itemCell");
			DragItem dragItem = Part<DragItem>(itemCell.transform.FindChild("dragItem").gameObject);
			Part<BoxCollider>(dragItem.gameObject).enabled = false;
			GameObject multi = (GameObject)Resources.Load("Prefabs/game3/multiItem");
			if (multi.GetComponents<MultiItem>().Length == 0)
			{
				MultiItem m = multi.AddComponent<MultiItem>();
				m.ani = Part<Animation>(multi);
				SceneData.Fill(m);
			}
			dragItem.prefab = Swap(dragItem.prefab, multi);
			vm.prefab_DragItem = Swap(vm.prefab_DragItem, itemCell);
			GameObject moneyCell = (GameObject)Resources.Load("Prefabs/game3/moneyCell");
			DragMoney dragMoney = Part<DragMoney>(moneyCell.transform.FindChild("dragMoney").gameObject);
			Part<BoxCollider>(dragMoney.gameObject).enabled = false;
			dragMoney.prefab = Swap(dragMoney.prefab, (GameObject)Resources.Load("Prefabs/game3/priceTag"));
			vm.prefab_MoneyItem = Swap(vm.prefab_MoneyItem, moneyCell);

			// Each list waits below the screen, hidden, its grid in its scroll view; the list's collider opens after the scroll.
			List(vm.go_DragItemList, vm.scrollViewItem, vm.ItemListGrid);
			List(vm.go_MoneyList, vm.scrollViewMoney, vm.moneyListGrid);

			// The slots: goods drop on "ItemPos", the price tag pulses, a slot takes clicks once the machine opens.
			foreach (MachineSurface ms in vm.machineSurfaceS)
			{
				ms.itemPos.name = "ItemPos";
				ms.pricePosTS = Swap(ms.pricePosTS, SceneData.Add<TweenScale>(ms.pricePos.gameObject));
				ms.pricePosTS.style = UITweener.Style.PingPong;
				ms.pricePosTS.to = new Vector3(1.1f, 1.1f, 1);
				SceneData.Add<BoxCollider>(ms.gameObject).enabled = false;
			}
			vm.priceInTV.gameObject.SetActive(false);
			vm.trans_MoneyIn1.FindChild("half").gameObject.SetActive(false);
			vm.trans_MoneyIn2.FindChild("half").gameObject.SetActive(false);

			// The wallet: its clip "walletAni" plays forward to open and backward to close; halfway the purse turns
			// (OpenBag), back at its start it is shut (CloseBag), at its end AniOver. In it the coin 1 and the notes 5 and 10.
			WalletAnimatorEvent wallet = vm.wallet;
			wallet.ani = Swap(wallet.ani, SceneData.Add<Animation>(wallet.gameObject));
			wallet.ani.AddClip(Clip("walletAni", 1f, false, 0f, "CloseBag", 0.5f, "OpenBag", 1f, "AniOver"), "walletAni");
			wallet.bagIcon.spriteName = "h9_purse1";
			int[] values = { 1, 5, 10 };
			for (int i = 0; i < values.Length; i++)
			{
				CashItem cash = wallet.cashItemS[i];
				vm.cashItemS[i] = Swap(vm.cashItemS[i], cash);
				cash.moneyValue = values[i];
				cash.Icon.spriteName = UIMgr.GetMoneyItemSpriteNameWithType((MONEY_ITEM_TYPE)values[i]);
				cash.ts = Swap(cash.ts, SceneData.Add<TweenScale>(cash.gameObject));
			}

			// The player's hand takes the goods and the change; the change goes to the purse.
			GetItemAniEvent get = vm.getItemAni;
			get.hand = Swap(get.hand, vm.playerHand);
			vm.playerHand.transform.SetParent(get.transform, false);
			vm.playerHand.transform.localPosition = new Vector3(90, 5, 0);
			get.items.transform.localPosition = new Vector3(90, 800, 0);
			get.trans_Bag = Swap(get.trans_Bag, wallet.bagIcon.transform);
			EndPanel(vm.btnPanel);

			// The component of the object, added the first time (prefab assets outlive scenes).
			T Part<T>(GameObject go) where T : Component
			{
				T[] have = go.GetComponents<T>();
				return have.Length > 0 ? have[0] : SceneData.Add<T>(go);
			}

			// A reference set to another part of the scene: the placeholder made for it goes.
			T Swap<T>(T placeholder, T part) where T : Object
			{
				if (placeholder != part) Object.DestroyImmediate(placeholder is Component ? ((Component)(Object)placeholder).gameObject : placeholder);
				return part;
			}

			void List(GameObject list, UIScrollView view, UIGrid grid)
			{
				view.transform.SetParent(list.transform, false);
				grid.transform.SetParent(view.transform, false);
				SceneData.Add<BoxCollider>(list).enabled = false;
				list.transform.localPosition = new Vector3(0, -1400, 0);
				list.SetActive(false);
			}
		}
	}
}
