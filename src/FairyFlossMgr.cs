/*
 * Holds the shared state of the fairy floss activity: the chosen bottle and stick colours, two
 * completion flags, and a table of decoration sprite names. Each setter stores the choice first
 * and then raises the matching event through EventMgr, so listeners can read the new value from
 * this instance. The two completion methods also stop a looping effects sound through AudioMgr.
 * ResetDefault clears the choices and flags for a new round; the decoration table is built once on
 * first access and kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class FairyFlossMgr {

	private Dictionary<int,List<string>> dict_Snow ;

	public BottleColor currentColor;

	public StickColor currentStickColor;

	public bool makeOk;

	public bool gameOVer;

	private static FairyFlossMgr m_Instance = null;

	public static FairyFlossMgr Instance(){
		if(m_Instance == null){
			m_Instance = new FairyFlossMgr();
			m_Instance.InitSnowData();
		}
		return m_Instance;
	}

	/// <summary>
	/// Keys 1 to 10 map to name lists. For example, key 1 holds s204_decorate1_1 to
	/// s204_decorate1_4 (the loop bound 5 is exclusive), key 10 holds six names, and keys 2, 5, 7,
	/// 8 and 9 hold one name each.
	/// </summary>
	private void InitSnowData(){
		dict_Snow = new Dictionary<int, List<string>>();

		dict_Snow.Clear();

		List<string> snow1 = new List<string>();
		for(int i =1;i<5;i++){
			snow1.Add("s204_decorate1_"+i);
		}
		dict_Snow.Add(1,snow1);

		List<string> snow2 = new List<string>();
		snow2.Add("s204_decorate2_1");
		dict_Snow.Add(2,snow2);

		List<string> snow3 = new List<string>();
		for(int i =1;i<5;i++){
			snow3.Add("s204_decorate3_"+i);
		}
		dict_Snow.Add(3,snow3);

		List<string> snow4 = new List<string>();
		for(int i =1;i<4;i++){
			snow4.Add("s204_decorate4_"+i);
		}
		dict_Snow.Add(4,snow4);

		List<string> snow5 = new List<string>();
		snow5.Add("s204_decorate5");
		dict_Snow.Add(5,snow5);

		List<string> snow6 = new List<string>();
		for(int i =1;i<4;i++){
			snow6.Add("s204_decorate6_"+i);
		}
		dict_Snow.Add(6,snow6);


		List<string> snow7 = new List<string>();
		snow7.Add("s204_decorate7");
		dict_Snow.Add(7,snow7);

		List<string> snow8 = new List<string>();
		snow8.Add("s204_decorate8");
		dict_Snow.Add(8,snow8);

		List<string> snow9 = new List<string>();
		snow9.Add("s204_decorate9");
		dict_Snow.Add(9,snow9);

		List<string> snow10 = new List<string>();
		for(int i =1;i<7;i++){
			snow10.Add("s204_decorate10_"+i);
		}
		dict_Snow.Add(10,snow10);
	}


	public void ChooseBottleColor(BottleColor aType){
		currentColor = aType;
		EventMgr.Instance().Raise(ChooseBottleEvent.CreatNewObject());
	}

	public void ChooseStickColor(StickColor aType){
		currentStickColor = aType;
		EventMgr.Instance().Raise(ChooseStaickEvent.CreatNewObject());
	}

	public void OnPowder(bool isPowder){
		EventMgr.Instance().Raise(PowderEvent.CreatNewObject(isPowder));
	}

	public void OnAcceleration(bool aBool){
		EventMgr.Instance().Raise(AccelerationEvent.CreatNewObject(aBool));
	}

	public void ChooseLight(bool isChoose){
		EventMgr.Instance().Raise(ChooseLightEvent.CreatNewObject(isChoose));
	}

	/// <summary>
	/// The flag is set before raising, so handlers already see makeOk as true; the Stop call ends
	/// only the first looping effects source.
	/// </summary>
	public void MakeFairFlossOK(){
		makeOk = true;
		AudioMgr.Instance().Stop(AudioMgr.SOUND_TYPE.OtherSound);
		EventMgr.Instance().Raise(MakeFairyFlossOKEvent.CreatNewObject());
	}

	public void FairFlossGameOVer(){
		gameOVer = true;
		AudioMgr.Instance().Stop(AudioMgr.SOUND_TYPE.OtherSound);
		EventMgr.Instance().Raise(FairyFlossGameOverEvent.CreatNewObject());
	}

	public Color GetBottleColorValue(BottleColor aType){
		
		Color aBottleColor = Color.white;
		switch(aType){
		case BottleColor.Blue:
			aBottleColor = new Color32(15,173,240,255);
			break;
		case BottleColor.Green:
			aBottleColor = new Color32(22,199,146,255);
			break;
		case BottleColor.Red:
			aBottleColor = new Color32(245,35,35, 255);
			break;
		case BottleColor.Pink:
			aBottleColor = new Color32(241,90,151, 255);
			break;
		case BottleColor.Yellow:
			aBottleColor = new Color32(241,241,39, 255);
			break;
		// Random.Range with ints excludes the upper bound, so this picks 1 to 6 and recurses with
		// that value cast to BottleColor.
		case BottleColor.Mutli:
			int random = Random.Range(1,7);
			aBottleColor = GetBottleColorValue((BottleColor)random);
			break;
		// Values without a case, such as Null, return white.
		default:
			break;
		}
		return aBottleColor;
	}

	public Color GetCurrentBottleColorValue(){
		return GetBottleColorValue(currentColor);
	}
	/// <summary>
	/// 获取玻璃瓶中花朵图片
	/// </summary>
	/// <returns>The sprite name with int.</returns>
	/// <param name="aType">图片类型.</param>>
	public string GetSpriteNameWithInt(int aType,bool isMultiColor){

		string aStr = string.Empty;
		if(isMultiColor){
			aStr = "s204_manhuatang4_"+aType;
		}else{
			aStr = "s204_manhuatang"+aType;
		}
		return aStr;
	}

	/// <summary>
	/// Returns the stored list itself, so changes made by the caller alter the table; keys outside
	/// 1 to 10 return null.
	/// </summary>
	public List<string> GetSnowNames(int aType){
		List<string> snows = null;
		dict_Snow.TryGetValue(aType,out snows);
		return snows;
	}


	public void ResetDefault(){

		currentColor = BottleColor.Null;
		currentStickColor = StickColor.Null;
		makeOk = false;
		gameOVer = false;
	}
}
