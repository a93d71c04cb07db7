/*
 * Shows two random single-digit factors and asks for their product, typed on ten digit buttons. A
 * right answer runs the onFinished callbacks and hides the gate. Call Init before ShowUI(true),
 * because Init wires the buttons. Init also clears onFinished, so callbacks added before it are
 * lost.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentGate : MonoBehaviour
{
	int answer;
	bool inputOK;

	int tem1;
	int tem2;

	public Transform trans_Btns;
	public GameObject closeBtn;
	public UISprite[] numberS = new UISprite[2];
	public UISprite[] answerS = new UISprite[2];
	UISprite[] btnS = new UISprite[10];

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	//准备工作
	public void Init()
	{
		answer = 0;
		InitBtns();
		onFinished.Clear();
	}

	//初始化按钮
	void InitBtns()
	{
		for (int i = 0; i < btnS.Length; i++)
		{
			// Buttons are found by child names "0" to "9"; BtnClicked parses that name back into
			// the tapped digit.
			btnS[i] = trans_Btns.FindChild(i.ToString()).GetComponent<UISprite>();
			btnS[i].spriteName = "h54_num_000" + i;
			UIEventListener.Get(btnS[i].gameObject).onClick = BtnClicked;
		}

		UIEventListener.Get(closeBtn).onClick = CloseBtnClicked;
	}

	//开始出题
	void StartAsk()
	{
		inputOK = false;

		// The upper bound is exclusive, so each factor is 1 to 9 and the answer is 1 to 81.
		int i = Random.Range(1, 10);
		int j = Random.Range(1, 10);

		answer = (i * j);

		numberS[0].spriteName = "h54_num_000" + i;
		numberS[1].spriteName = "h54_num_000" + j;

		numberS[0].gameObject.SetActive(true);
		numberS[1].gameObject.SetActive(true);
    }

	//点击响应
	void BtnClicked(GameObject go)
	{
		if (inputOK) return;

		int temNum = int.Parse(go.name);

        string path = string.Empty;

        if (temNum < 10) path = "h54_num_000" + temNum;
        else path = "h54_num_00" + temNum;

        //自检设置
        if (!answerS[0].gameObject.activeSelf)
        {
            // A one-digit answer completes on the first tap; e.g. 2×3 finishes as soon as 6 is
            // tapped.
            tem1 = temNum;
            answerS[0].spriteName = path;
            answerS[0].gameObject.SetActive(true);

            if (answer == tem1 )
            {
                Compelete();
            }
        }
        else
        {
            // The second tap locks input, so taps are ignored until ResetDefault runs; e.g. 7×8
            // needs 5 then 6, because 5*10+6 = 56.
            inputOK = true;
            tem2 = temNum;
            answerS[1].spriteName = path;
            answerS[1].gameObject.SetActive(true);

			if (answer == tem1* 10 + tem2) 
			{
				Compelete();
			}
			else
			{
				//一秒后恢复
				Invoke("ResetDefault",1.0f);
			}		
		}
	}

	void ResetDefault()
	{
		inputOK = false;
		tem1 = 0;
		tem2 = 0;
		answerS[0].gameObject.SetActive(false);
		answerS[1].gameObject.SetActive(false);
	}

	void Compelete()
	{
		// Callbacks run in the order they were added, and only then is the gate hidden and its
		// entries cleared.
		for(int i = 0;i<onFinished.Count;i++)
		{
			onFinished[i].Execute();
        }
        ShowUI(false);
    }

	public void ShowUI(bool isShow)
	{
		if(isShow)
		{ 
			// Clears entries left from an earlier attempt before a new question is drawn.
			ResetDefault();
			StartAsk();
			this.gameObject.SetActive(true);
		}
		else
		{
			ResetDefault();
			this.gameObject.SetActive(false);
		}
	}

	void CloseBtnClicked(GameObject go)
	{
		ShowUI(false);
	}
}
