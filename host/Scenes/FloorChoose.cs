// Scene "floorChoose": the elevator. FloorChoose with its seven floors, the Android pay and redeem
// dialogs, the free-download panel and the iOS purchase panel.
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
			fc._exchangePanel.SetActive(false);
			fc._dhUIDialog._DhPanel.SetActive(false);
			SceneData.Add<UIInput>(SceneData.NewObject("Control-Input-Field", fc._dhUIDialog._DhPanel.transform));
			fc._androidPayController.gameObject.SetActive(false);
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
