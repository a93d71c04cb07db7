// Scene "game7": fireworks. The box (BoxScript) throws its faces out along named paths, four rounds; each
// face is dragged with the mouse onto its own place on the board; then the match box (huochai) gives
// matches to light the fuse, and the fireworks end the game. A sprite world seen by the Main Camera.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Game7()
		{
			Rig();
			// The code places things up to 11 units from the middle (match box, hands, hint hand).
			Camera.main.orthographicSize = 12;
			BoxScript box = Script<BoxScript>();
			// The faces follow the mouse through the Main Camera: the box is not under NGUI's root.
			box.transform.parent = null;
			// The box's entry animation: its event at the clip's end sends the first faces out.
			SceneData.Add<Animator>(box.gameObject).AddState("s209_act_box_in", Clip("s209_act_box_in", 1f, false, 1f, "ChangeFisrstLauch"), null);

			// The faces (each drags by its AboutCollider's mytuozhuai and settles by BiaoqingItem) and their
			// backgrounds; each face's place on the board bears the name its copy gets.
			box.biaoqing = new List<GameObject>();
			box.beijing = new List<GameObject>();
			for (int k = 1; k <= 7; k++)
			{
				string path = "AniPrefabs/fireWorks/biaoqing" + k;
				GameObject face = Prefab<AboutCollider>(path).gameObject;
				Prefab<BiaoqingItem>(path);
				Prefab<BoxCollider>(path);
				box.biaoqing.Add(face);
				box.beijing.Add((GameObject)Resources.Load("AniPrefabs/fireWorks/beijing" + k));
				SceneData.NewObject(face.name + "(Clone)", box.s209_fab_scene.transform).transform.position = new Vector3(3 * k - 12, 7, 0);
			}
			Path("BoxPath1", 0, 0, 0, -3.5f, 0, -7);
			Path("BoxPath2", 0, 0, -3, -3, -5, -7);
			Path("BoxPath3", 0, 0, 3, -3, 5, -7);
			Path("BoxPath4", 0, 0, -2, -3, -2.5f, -7);
			box._s209_hand_helper.SetActive(false);
			EndPanel(box.btnPanel);
			box._s209_lizi_newLevel.SetActive(false);
			box._boxObject.SetActive(false);

			// The fuse: its first segment shows, the others come one a round; the fire waits at s209_huo.
			for (int k = 0; k < 4; k++)
			{
				box._fireLineList.Add(SceneData.NewObject("_fireLineList" + k, box.s209_fab_scene.transform));
				box._fireLineList[k].SetActive(k == 0);
			}
			box.Safety_Fuse_Line.SetActive(false);
			box.fireGameObject.SetActive(false);
			SceneData.NewObject("s209_huo", box.s209_fab_scene.transform).transform.position = new Vector3(8, -9, 0);
			Path("line_path", 8, -9, 6, -6, 4, -4);
			Path("line_path2", 4, -4, 2, -2, 0, 0);

			// The match box (its height is set by BoxScript) gives a match whose first child is the spark.
			huochai matches = SceneData.Add<huochai>(box.Huochai);
			Object.DestroyImmediate(matches.myhuochai);
			matches.myhuochai = Prefab<tuzhuai>("AniPrefabs/fireWorks/myhuochai").gameObject;
			Prefab<BoxCollider>("AniPrefabs/fireWorks/myhuochai");
			matches.myhuochai.transform.Find("xinghuo").localPosition = new Vector3(0, 1, 0);
			box.Huochai.transform.localPosition = new Vector3(12, 0, 0);
			matches.position.localPosition = new Vector3(0, -2, 0);

			// The animals' hands (and the fifth) rest where DoFireHandExit sends them back.
			box._handList = new List<GameObject>();
			for (int k = 0; k < 5; k++)
			{
				GameObject hand = SceneData.NewObject("_handList" + k, box.transform);
				hand.transform.localPosition = SceneData.Add<TweenPosition>(hand).from =
					k < 4 ? new Vector3(2.857466f, -11.30436f, -1.37f) : new Vector3(2.3f, -8.5f, 1);
				box._handList.Add(hand);
			}
			// The fireworks; the first three, started once, remove themselves after their time.
			for (int k = 0; k < 9; k++)
			{
				GameObject fx = SceneData.NewObject("_particalList" + k, box.transform);
				if (k < 3) SceneData.Add<particleSysDestroy>(fx);
				fx.SetActive(false);
				box._particalList.Add(fx);
			}

			void Path(string name, params float[] xy)
			{
				iTweenPath path = SceneData.Add<iTweenPath>(SceneData.NewObject(name, null));
				path.pathName = name;
				for (int k = 0; k + 1 < xy.Length; k += 2) path.nodes.Add(new Vector3(xy[k], xy[k + 1], 0));
			}
		}
	}
}
