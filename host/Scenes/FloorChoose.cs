// Scene "floorChoose": the elevator. FloorChoose with its seven floors, the Android pay panel with the
// free-download panel and the redeem dialog, and the iOS purchase panel.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void FloorChoose()
		{
			Rig();
			global::FloorChoose fc = Script<global::FloorChoose>();
			for (int i = 0; i < fc.floorS.Length; i++)
			{
				fc.floorS[i].transform.localPosition = new Vector3(i * 720, 0, 0);
				fc.floorS[i].lockImage.gameObject.SetActive(false);
			}
			fc._freePanel.SetActive(false);
			fc._progress_bar.transform.parent = fc._freePanel.transform;
			fc._free_btn.transform.parent = fc._freePanel.transform;

			// The pay panel's buttons are the ones FloorChoose greys out; AndroidPayController tells them
			// apart by their tags, "1".."4".
			AndroidPayController pay = fc._androidPayController;
			pay._PayPanel.SetActive(false);
			GameObject[] singles = { fc._SingleBtn1, fc._SingleBtn2, fc._SingleBtn3, fc._SingleBtn4 };
			GameObject[] disabled = { fc._SingleBtn1_disable, fc._SingleBtn2_disable, fc._SingleBtn3_disable, fc._SingleBtn4_disable, fc._BuyAllBtn_disable };
			for (int i = 0; i < singles.Length; i++) singles[i].tag = (i + 1).ToString();
			pay._SingleBtn1 = Same(pay._SingleBtn1, fc._SingleBtn1);
			pay._SingleBtn2 = Same(pay._SingleBtn2, fc._SingleBtn2);
			pay._SingleBtn3 = Same(pay._SingleBtn3, fc._SingleBtn3);
			pay._SingleBtn4 = Same(pay._SingleBtn4, fc._SingleBtn4);
			pay._BuyAllBtn = Same(pay._BuyAllBtn, fc._BuyAllBtn);
			foreach (GameObject b in singles) b.transform.parent = pay._PayPanel.transform;
			fc._BuyAllBtn.transform.parent = pay._PayPanel.transform;
			pay._GobackBtn.transform.parent = pay._PayPanel.transform;
			pay._GoDuihuanBtn.transform.parent = pay._PayPanel.transform;
			foreach (GameObject b in disabled)
			{
				b.transform.parent = pay._PayPanel.transform;
				b.SetActive(false);
			}

			// The redeem dialog is the exchange panel the pay panel switches to.
			AndroidDhController dh = fc._dhUIDialog;
			dh._DhPanel.SetActive(false);
			dh._closeDhBtn.transform.parent = dh._DhPanel.transform;
			dh._dhBtn.transform.parent = dh._DhPanel.transform;
			SceneData.Add<UIInput>(SceneData.NewObject("Control-Input-Field", dh._DhPanel.transform));
			pay._DuihuanPanel = Same(pay._DuihuanPanel, dh._DhPanel);
			fc._exchangePanel = Same(fc._exchangePanel, dh._DhPanel);

			IAPController iap = fc.iapController;
			iap.gameObject.SetActive(false);
			iap.gate.gameObject.SetActive(false);
			// The native store calls back on this object: FunName + "Success", "Fail" or "Restore".
			iap.ObjName = iap.name;
			iap.FunName = "GoOn";
			iap.ValName = "";
			// IAPController tells its buttons apart by these names.
			iap._buy_floos_btn.name = "buy_floos_btn";
			iap._restore_buy_floos_btn.name = "restore_buy_floos_btn";
			iap._close_btn.name = "close_btn";
		}
	}
}
