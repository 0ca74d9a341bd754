/*
 * Runs one round of a ball-shooting brick game as a Unity component. A press and drag aims from
 * the launch point, and a release fires every ball one after another with the same velocity. Balls
 * that reach the bottom trigger are gathered back into readyBalls. Once all of them are back,
 * delayAddBall turns collected pickups into new balls, then either adds a new box row and saves,
 * or starts the game-over sequence. The shotting flag and the two ball lists are shared state that
 * gate each step until the step before it finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
//游戏控制器
public class GameControl2 : MonoBehaviour
{
	/// <summary>
	/// ballContent is the parent of balls and pickup balls. boxContent is the parent of boxes and
	/// props, and it moves down 100 units for each row added.
	/// </summary>
	public RectTransform ballContent;
	public RectTransform boxContent;
	
	public ShotPointer shotPointer;
	
	public Text ballNumText;
	
	public Image flashImage;

	public List<Box2> boxes = new List<Box2>();
	
	public List<Prop> props = new List<Prop>();
	
	public List<Ball2>balls = new List<Ball2>();
	/// <summary>
	/// Holds the balls resting at the launch point. A shot is allowed only when its count equals
	/// balls.Count.
	/// </summary>
	private List<Ball2> readyBalls = new List<Ball2>();
	
	
	public static GameControl2 Instance = null;

	//-------Common - start ：游戏初始化相关设置与接口块----
	public Vector2 shotPosition = Vector2.down * 385f;//球发射平台的即时坐标
	#region Common-Private数据字段
	/// <summary>
	/// True from a shot until the first ball returns. That first ball sets the new launch point,
	/// and the balls after it slide to that point.
	/// </summary>
	bool shotted = false; //有发射（池内有球被发射出去）
	/// <summary>
	/// Blocks aiming and firing from doShot until delayAddBall finishes.
	/// </summary>
	bool shotting = false; //发射/等待小球落完
	public int ballThemeIndex = 0;
	//游戏难度
	int difficulty = 0;
	
	private GameObject pointerCenter;
	private Vector2 onTouchPosition;
	private bool onTouch;
	private float shotTime;
	private Vector3 shotPower;
	/// <summary>
	/// TempBall pickups that reached the bottom. delayAddBall waits until this list is as long as
	/// delayAddCount, which counts the Ball props hit.
	/// </summary>
	private List<TempBall> tempBallList = new List<TempBall>();
	private int delayAddCount;
	public bool revived = false;
	
	/// <summary>
	/// Scratch arrays for the row being built. tempRowBoxesPos is a shuffle of columns 0 to 6
	/// indexed by slot, and tempRowItems holds what occupies each slot.
	/// </summary>
	private Box2[] tempRowBoxes;
	private int[] tempRowBoxesPos;
	private RowItem[] tempRowItems;

	public int[] usedUpnums; 
	private int position; 
	private int uniqueNum; 

	public static int Score = 0;
	public static int Combo = 0;
	private static Color BallColor = Color.red;

	/// <summary>
	/// Counts the rows added. It also sets each new box's height index and the hit points of
	/// ordinary new boxes.
	/// </summary>
	public int passRow = 0;
	public int round;
	public int score;
	public static int Round = 0;
	private bool nextMu;
	/// <summary>
	/// Its parity picks the first filled slot of each new row.
	/// </summary>
	private int diffNum = 1;
	#endregion
	
	#region //Common-INIT()从游戏界面执行StartGame()&LOAD&SAVE

	void OnDestroy()
	{
		TJSDK.GAEvent("PTMS_JS");
//		可以使用对应API追踪玩家操作过程或者进度
		TJSDK.GAPageEnd("PTMS");
	}
	void Awake()
	{
		Instance = this;
		TJAP.ShowBanner(true);
		TJSDK.GAEvent("PTMS_KS");
//		追踪玩家操作过程或者进度
		TJSDK.GAPageBegin("PTMS");
	}
	//游戏初始化
	void Start()
	{
		difficulty = GameData.Difficulty;
		Debug.Log("difficulty = " + difficulty);
		// Takes the base-2 logarithm of SelectTheme: 8 gives 3, and the cast truncates, so 6
		// (2.58) gives 2.
		ballThemeIndex = (int)(Mathf.Log(GameData.SelectTheme, 2f));
		Box2.GetDefaultGradeColor();
		GameData.LoadGameProgress();
		// If progress is loaded with passRow above zero, the box layer is moved down 100 units per
		// row instead of spawning the first ball and row.
		if(passRow > 0)
		{
			boxContent.localPosition = Vector2.down * passRow * 100;
		}
		else
		{
			AddBall(shotPosition);
			AddLineBox();
		}
		if(passRow > 1) NewPlayControl.Close();
		else NewPlayControl.Open();


    }
    //-------Common - END ：游戏初始化相关设置与接口块----
    
	//射线级别定位、射线角度限制
	bool pointerRange
	{
		get
		{
			// Maps the mouse's y into the centred 1280-unit height and rejects the band above 530.
			// At 95% of the screen height the value is 0.45*1280 = 576, which is outside the
			// range.
			return (Input.mousePosition.y / Screen.height - 0.5f)*1280 < 530;
		}
	}
	void Update()
	{
		if(MyCanvas.Main.CurrentView is GameView2 == false)
			return;
		if(Input.GetMouseButtonDown(0) == true && pointerRange && shotting == false)
		{
			onTouch = true;
			// Each press takes the launch point from the first ready ball again.
			if(readyBalls.Count > 0)
			{
				shotPosition = readyBalls[0].transform.localPosition;
			}
            CheckPointerGO();
        }
        else if (Input.GetMouseButtonUp(0) == true)
		{
			// Fires only if no shot is running, every ball is ready, the touch began in range, and
			// the aim is still valid. CheckPointerGO refreshes shotPower as part of this test.
			if(shotting == false && readyBalls.Count == balls.Count && pointerRange && onTouch && CheckPointerGO())
		    {
		        StartCoroutine(doShot(shotPower));
            }
			Destroy(pointerCenter);
			onTouch = false;
		}

		if(shotting == false)
		{
			ShowBallNum();
		}
		
	}

	void FixedUpdate()
	{
		if(MyCanvas.Main.CurrentView is GameView2 == false)
			return;
		if(shotting == true)
		{
            shotTime += Time.fixedDeltaTime;
		    // After 13 seconds of one shot, flashImage turns fully opaque, and that is the
		    // condition FlashSpeed checks before speeding up time.
		    if(shotTime > 13)//红屏亮闪
		    {
		        flashImage.color = Color.white;
            }
        } 
		
		// While the button stays held, the aim pointer follows the mouse. Otherwise it is hidden.
		if(onTouch == true && Input.GetMouseButton(0) == true && pointerRange && shotting == false)
		{
			if(shotting == true)
			{
				return;
			}
			CheckPointerGO();
		}
		else
		{
			shotPointer.gameObject.SetActive(false);
		}
	}

	private bool CheckPointerGO()
	{
		// The screen centre maps to (0,0) and the bottom-left corner to (-360,-640).
		Vector2 touchPos = new Vector2((Input.mousePosition.x / Screen.width - 0.5f)*720, (Input.mousePosition.y / Screen.height - 0.5f)*1280);
		if(touchPos.y > 530f)
			return false;
		Vector3 dir = Vector2.up;
		// A touch below the launch point aims away from the touch, so dragging back works. A touch
		// above aims toward it, and equal heights keep straight up.
		if(shotPosition.y > touchPos.y)
		{
			dir = (shotPosition - touchPos);
		}
		else if(shotPosition.y < touchPos.y)
		{
			dir = (touchPos - shotPosition);
		}
		
		// The aim must be within 85 degrees of vertical and more than 30 units long. For example,
		// launch (0,-385) and touch (0,-200) give dir (0,185) at 0 degrees, so shotPower is (0,9).
		if(Vector3.Angle(Vector3.up, dir) < 85f && dir.magnitude > 30)
		{
			shotPower = dir.normalized * 9;
			shotPointer.gameObject.SetActive(true);
			shotPointer.transform.localPosition = shotPosition;
			// Subtracting 90 degrees turns the pointer's local up axis onto dir.
			shotPointer.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90);
			// shotPower is normalized to a length of 9, so this argument works out to (9-6)/3 = 1.
			shotPointer.Set((shotPower.magnitude - 6)/3);
			ShowBallNum();
			return true;
		}
		else
		{
			shotPointer.gameObject.SetActive(false);
			ballNumText.gameObject.SetActive(false);
		}
		return false;
	}
	private void ShowBallNum()
	{
		ballNumText.gameObject.SetActive(true);
		ballNumText.transform.localPosition = shotPosition + Vector2.up * 50;
		ballNumText.text = "x"+readyBalls.Count;
	}
	
	/// <summary>
	/// 发射出所有小球
	/// </summary>
	private IEnumerator doShot(Vector3 dir)
	{
	    // Gives each ball the shot velocity 0.1 seconds apart, taking it out of readyBalls and
	    // counting the label down. After the last ball, flashImage is shown for the 13-second
	    // check.
	    NewPlayControl.OnOneShotStart();
        shotted = true;
		shotting = true;
		shotTime = 0;
		int count = balls.Count;
		foreach(var ball in balls)
		{
			ball.rb2D.velocity = dir;
			readyBalls.Remove(ball);
			ballNumText.text = "x"+(--count);
			yield return new WaitForSeconds(0.1f);
		}
		ballNumText.gameObject.SetActive(false);
		flashImage.gameObject.SetActive(true);
	}
	
	public void FlashSpeed()
	{
		if(flashImage.color.a >= 1f)
		{
			Time.timeScale = 5;
		}
	}
	/// <summary>
	/// 碰撞检测事件
	/// </summary>
	public void OnBallBottomTrigger()
	{
		Ball2 ball = ColliderMessage.TriggerCollision2D.gameObject.GetComponent<Ball2>();
		if(ball != null)
		{
			// A ball already in readyBalls is ignored, so a repeated trigger does not count it
			// twice.
			if(readyBalls.IndexOf(ball) < 0)
			{
				if(shotted)
				{
					shotPosition = ball.transform.localPosition;
					shotted = false;
				}
				else
				{
					ball.transform.DOLocalMove(shotPosition, 0.4f);
				}
				ball.rb2D.velocity = Vector2.zero;
				readyBalls.Add(ball);
				// The last ball to return starts the pickup merge and resets the speed-up and the
				// flash.
				if(readyBalls.Count == balls.Count)
				{
					StartCoroutine(delayAddBall());
					Time.timeScale = 1;//为解决初始前飞行过快
					flashImage.color = Color.clear;
					flashImage.gameObject.SetActive(false);
				}
			} 
		}
		
		// Pickup balls are stopped and collected here. They stay where they are until delayAddBall
		// moves them.
		TempBall tempBall = ColliderMessage.TriggerCollision2D.gameObject.GetComponent<TempBall>();
		if(tempBall != null)
		{
			if(tempBallList.IndexOf(tempBall) < 0)
			{
				tempBall.rb2D.velocity = Vector2.zero;
				tempBallList.Add(tempBall);
			}
		}
	}
	
	/// <summary>
	/// 道具盒碰撞检测事件
	/// </summary>
	public void OnPropTrigger(Prop.PropType pt, Vector3 pos)
	{
		switch(pt)
		{
			case Prop.PropType.Ball:
				delayAddCount++;
                // Adds boxContent's offset to the prop position, because the pickup is parented to
                // ballContent.
                AddTempBall(boxContent.localPosition + pos);
				break;
			case Prop.PropType.Coin:
				GameData.Coin++;
				break;
		}
	}

	/// <summary>
	/// 慢动画添加小球
	/// </summary>
	private IEnumerator delayAddBall()
	{
		// Checks once per frame until every counted pickup has landed. For example, after two Ball
		// props are hit, it waits for two entries, tweens them to the launch point, and after 0.3
		// seconds swaps each one for a real ball and shows "+2".
		while(delayAddCount > 0)
		{
			yield return 1;
			if(delayAddCount == tempBallList.Count)
			{
				foreach(var tb in tempBallList)
				{
					tb.transform.DOLocalMove(shotPosition, 0.3f);
				}
				
				yield return new WaitForSeconds(0.3f);

                foreach (var tb in tempBallList)
                {
                    AddBall(shotPosition);
                    Destroy(tb.gameObject);
                }

                PrefabManager.New("AddBallTag").GetComponent<AddBallTag>().Set(transform, shotPosition + Vector2.up * 50, "+" + delayAddCount);
				tempBallList.Clear();
				delayAddCount = 0;
			}
		}
		shotting = false;
		shotTime = 0f;
		
		NewPlayControl.OnOneShotEnd();

		#region combo development
		// The best combo is kept in the static Combo, and the count for this shot starts again at
		// zero.
		if(combo > Combo)
		{
			Combo = combo;
		}
		combo = 0;
		#endregion

		#region game over
		// With passRow 12 and boxes[0].height 7, the delta is 5, so another row is added. A delta
		// of 6 or more ends the game.
		if(BoxHeightDelta < 6)
		{
			AddLineBox();
		}
		else
		{
			Debug.Log("game over!");
			this.enabled = false;
			Score = score;
            StartCoroutine(DoOverAnimation());
		}
		#endregion
	}
	public int combo = 0;
	
	public void DoOver()
	{
        // Disabling the component stops input. The layer then drops 50 units, every box bombs, and
        // the settlement view opens 0.5 seconds later.
        this.enabled = false;
        revived = true;
        boxContent.DOLocalMoveY(boxContent.localPosition.y - 50, 0.2f).OnComplete(() =>
        {
            foreach (Box2 box in boxes)
            {
                box.Bomb();
            }
            SoundManager.Play(SoundManager.SoundType.fall);
            Timer.DelayToDo(() =>
            {
                View<GameSettlementView2>.GetInstance();
            }, 0.5f);
        });
    }

    private IEnumerator DoOverAnimation()
    {
        // Boxes at the same height as boxes[0] are disabled and dropped 20 units after one last
        // row is added, with the sound played only once. revived is set when ads are closed, and
        // then the settlement view opens and saved progress is cleared.
        int height = boxes[0].height;
        List<Box2> ground = new List<Box2>();
        foreach (Box2 box in boxes)
        {
            if (box.height == height)
            {
                box.Enable = false;
                ground.Add(box);
            }
        }
        AddLineBox();
        yield return new WaitForSeconds(0.5f);
        foreach (Box2 box in ground)
        {
            box.transform.DOLocalMoveY(box.transform.localPosition.y - 20, 0.3f);
        }

        //播放碰1次撞音效，其它格子是不会播放音效的。
        Timer.DelayToDo(this, () =>
        {
            SoundManager.Play(SoundManager.SoundType.gameover2);
        }, 0.3f);
        yield return new WaitForSeconds(0.5f);

        if (!TJADSystem.ADOpen)
        { 
            revived = true; 
        }
        View<GameSettlementView2>.GetInstance();
        GameData.ClearGameProgress();
    }

    public void DoRevive()
    {
        this.enabled = true;
        revived = true;
        // Bombs the boxes whose height is less than boxes[0].height + 2, which is two rows, then
        // saves one frame later.
        int height = boxes[0].height;
        foreach (Box2 box in boxes)
        {
            if (box.height < (height + 2))
            {
                box.Bomb();
            }
        }
        StartCoroutine(delaySave());
    }
	public void AddCombo()
	{
		// bm and am are the combo per ball before and after the increment, using integer division,
		// so a tag shows when the ratio crosses 3, 6, 9, 12 or 15. With 4 balls, going from 11 to
		// 12 gives 2 and then 3, which shows GOOD.
		int bm = combo/balls.Count;
		combo++;
		int am=combo/balls.Count;
		if(bm < 3 && am >= 3)
		{
			SoundManager.Play(SoundManager.SoundType.good1);
			EvaluateTag.Create("GOOD!");
		}
		if(bm < 6 && am >= 6)
		{
			SoundManager.Play(SoundManager.SoundType.good2);
			EvaluateTag.Create("GREAT!");
		}
		if(bm < 9 && am >= 9)
		{
			SoundManager.Play(SoundManager.SoundType.good3);
			EvaluateTag.Create("EXCELLENT!");
		}
		if(bm < 12 && am >= 12)
		{
			SoundManager.Play(SoundManager.SoundType.good4);
			EvaluateTag.Create("AMAZING!");
		}
		if(bm < 15 && am >= 15)
		{
			SoundManager.Play(SoundManager.SoundType.good5);
			EvaluateTag.Create("UNBELIEVABLE!");
		}
		if(combo > 1)
		{
			// With a combo of 30 and 4 balls, the second argument is 30/15/4 = 0.5.
			ComboTag.Create(combo, combo/15f/balls.Count);
		}
	}
	public void AddTempBall(Vector3 pos)
	{
		var tempBall = PrefabManager.New("TempBall").GetComponent<TempBall>();
		tempBall.transform.SetParent(ballContent, false);
		tempBall.transform.localPosition = pos;
		tempBall.rb2D.velocity = Vector2.up*3;
	}

	public void AddBall(Vector3 pos)
	{
		var ball = Ball2.Create();
		balls.Add(ball);
		// The new ball is added to both lists, so it counts as ready at once.
		readyBalls.Add(ball);
		ball.transform.SetParent(ballContent, false);
		ball.transform.localPosition = pos;
	}
	
	/// <summary>
	/// 随机生成道具（球，硬币）
	/// </summary>
	public void SetItems(){
        // Props are placed only while passRow is greater than the ball count. Random.Range(0,10)
        // returns 0 to 9, so ">5" is a 40% chance to fill the first free slot from the front and
        // otherwise from the back. Slots follow the shuffled order, not the column order.
        if (passRow > balls.Count)
        {
            if (Random.Range(0, 10) > 5)
            {
                for (int i = 0; i < tempRowItems.Length; i++)
                {
                    if (tempRowItems[i] == null)
                    {
                        tempRowItems[i] = AddProp(tempRowBoxesPos[i], Prop.PropType.Ball);
                        break;
                    }
                }
            }
            else
            {
                for (int i = tempRowItems.Length - 1; i >= 0; i--)
                {
                    if (tempRowItems[i] == null)
                    {
                        tempRowItems[i] = AddProp(tempRowBoxesPos[i], Prop.PropType.Ball);
                        break;
                    }
                }
            }

            //金币
            if (Random.Range(0, 10) >= 5)
            {
                if (Random.Range(0, 10) >= 5)
                {
                    for (int i = 0; i < tempRowItems.Length; i++)
                    {
                        if (tempRowItems[i] == null)
                        {
                            tempRowItems[i] = AddProp(tempRowBoxesPos[i], Prop.PropType.Coin);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = tempRowItems.Length - 1; i >= 0; i--)
                    {
                        if (tempRowItems[i] == null)
                        {
                            tempRowItems[i] = AddProp(tempRowBoxesPos[i], Prop.PropType.Coin);
                            break;
                        }
                    }
                }
            }
        }

        // From row 3 on, there is a 60% chance that empty slots 0 to 2 get boxes with passRow hit
        // points. position is also reset here for ReturnUniqueNum.
        if (passRow > 2 && Random.Range(0, 10) >= 4)
        {
            position = 0;
            for (int i = 0; i < 3; i++)
            {
                if (tempRowItems[i] == null)
                {
                    tempRowItems[i] = AddBox(tempRowBoxesPos[i], passRow);
                }   
            }
        }
	}

    /// <summary>
    /// 基础难度生成控制器
    /// </summary>
    private void ManageDifficulty()
    {
        //随机生成需要去掉的个数
        int removeCount = 0;
        // A 60% chance removes 4 to 6 boxes, and otherwise 1 to 5 are removed. An attempt that
        // picks an empty slot tries once more, so fewer boxes may actually go. The cast holds
        // because only boxes fill slots before SetItems.
        if (Random.Range(0, 10) >= 4)
        {
            removeCount = Random.Range(4, 7);
        }
        else
        {
            removeCount = Random.Range(1, 6);
        }
        for (int j = 0; j < removeCount; j++)
        {
            int index = Random.Range(0, tempRowItems.Length);
            if (tempRowItems[index] != null)
            {
                ((Box2)tempRowItems[index]).Remove();
                tempRowItems[index] = null;
            }
            else
            {
                index = Random.Range(0, tempRowItems.Length);
                if (tempRowItems[index] != null)
                {
                    ((Box2)tempRowItems[index]).Remove();
                    tempRowItems[index] = null;
                }
            }
        }
        SetItems();
    }

    public int ReturnUniqueNum(int min, int max) {
        // Draws from [min,max) until the value differs from usedUpnums[0..2], then stores it at
        // position and advances. usedUpnums needs at least three entries, and position must stay
        // inside it.
        uniqueNum = Random.Range(min, max);
        while (uniqueNum == usedUpnums[0] || uniqueNum == usedUpnums[1] || uniqueNum == usedUpnums[2])
        {
            uniqueNum = Random.Range(min,max);
        }
        usedUpnums[position] = uniqueNum;
        ++position; 
        return uniqueNum;
    }


    /// <summary>
    /// 方块墙下移产生一行新方块
    /// </summary>
    public void AddLineBox()
	{
        tempRowItems = new RowItem[7];
        passRow++;
		Round = passRow;
		// Each slot swaps with a random slot, giving a random order of the seven columns.
		List<int> tempList = new List<int> { 0, 1, 2, 3, 4, 5, 6 };
		// 随机排序		
		for(int i=0;i<tempList.Count;i++)
		{
			int x = Random.Range(0, tempList.Count);
			int temp=tempList[i];
			tempList[i]=tempList[x];
			tempList[x]=temp;
		}
        tempRowBoxesPos = tempList.ToArray();

        //设置生成方块
        for (int i = diffNum++ % 2; i < tempRowItems.Length; i++)
        {
            // Values 8 and 9 give a 20% chance of double hit points.
            if (Random.Range(0, 10) > 7)
            {
                tempRowItems[i] = AddBox(tempRowBoxesPos[i], passRow*2);
            }
            else
            {
                tempRowItems[i] = AddBox(tempRowBoxesPos[i], passRow);
            }
        }

        //下移方块层
        boxContent.DOLocalMoveY(boxContent.localPosition.y - 100, 0.5f);
        //变色
        foreach (Box2 box in boxes)
        {
            box.ColorDown();
        }
        if (passRow > 1)
        {
            SoundManager.Play(SoundManager.SoundType.marimba);
        }

        ManageDifficulty();
        StartCoroutine(delaySave());

    }

    private IEnumerator delaySave()
    {
        yield return 1;//延时一帧保存
        GameData.SaveGameProgress();
    }
	
	/// <summary>
	/// 添加道具盒的设置与接口
	/// </summary>
	public Prop AddProp(int pos, Prop.PropType pt)
	{
		Prop prop = Prop.Create(pt);
		prop.transform.SetParent(boxContent, false);
		// Column pos maps to x = 100*(3-pos): pos 0 gives 300 and pos 6 gives -300. The y value
		// follows the row height.
		prop.transform.localPosition = (Vector3.up * 100) * (4 + passRow) + Vector3.right * 100 * (3 - pos);
		prop.height = passRow;
		prop.width = pos;
		return prop;
	}  
	
	/// <summary>
	/// 添加预制方块
	/// </summary>
	public Box2 AddBox(int pos, int hp)
	{
		var box = PrefabManager.New("Box2").GetComponent<Box2>();
		box.transform.SetParent(boxContent, false);
		box.transform.localPosition = (Vector3.up * 100) * (4 + passRow) + Vector3.right * 100 * (3 - pos);
		box.height = passRow;
		box.width = pos;
		box.SetHP(hp);
		return box;
	}
	
	/// <summary>
	/// 取方块墙高
	/// </summary>
	public int BoxHeightDelta
	{
		get
		{
		    if (boxes.Count > 0)
		    {
		        // Counts how many rows have been added since the row of boxes[0].
		        return passRow - boxes[0].height;
		    }
		    return 0;
        }
	}
	#endregion
	
}
