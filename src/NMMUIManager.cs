/*
 * Drives a four-book carousel menu. Swipes or arrow buttons set a target x for bookCtrlObj, and
 * Update slides it there, rescaling neighbouring books along the way. On arrival, CycleNum
 * advances to the new centre book, which alone is drawn at full colour. Before each move, the book
 * opposite the centre is placed on the side the row slides in from, so the four books wrap without
 * end. OnButtonClick also routes menu buttons to other scenes, to the quit panel and to book
 * opening.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;

public class NMMUIManager : MonoBehaviour {

	public GameObject bookCtrlObj;
	public GameObject[] allBooks;
	public GameObject[] bookObjGrp;
	public GameObject QuitAppPanel;

	public GameObject LGPanel;
	
	Vector3 fingerCurPos;

	/// <summary>
	/// Target x of bookCtrlObj; each move shifts it by one apartDist, negative for left.
	/// </summary>
	float bookAimTx;
	float bookCurTx;
	/// <summary>
	/// Spacing between books and their base scale; the centre book is drawn at baseScale + 0.3.
	/// </summary>
	private float apartDist = 600.0f;
	private float baseScale = 0.7f;
	/// <summary>
	/// Index of the centred book, kept in 0 to bookMaxNum - 1 after each move; it starts at 0.
	/// </summary>
	int CycleNum = 0;
	private int bookMaxNum = 4;
	/// <summary>
	/// isBookMove blocks new moves until the current slide ends, so at most one direction flag is
	/// set at a time.
	/// </summary>
	bool isBookMove=false;
	bool isLeftMove=false;
	bool isRightMove=false;
	private static NMMUIManager instance;
	
	/// <summary>
	/// Finds the scene's NMMUIManager on the first call and caches it; with none active, it logs an
	/// error and returns null.
	/// </summary>
	public static NMMUIManager GetInstance()
	{
		if ( !instance )
		{
			instance = (NMMUIManager ) FindObjectOfType( typeof(NMMUIManager ) );
			if ( !instance )
				Debug.LogError( "Need one active Class script on a GameObject", instance );
		}
		return instance;
	}

	/// <summary>
	/// Starts with book 0 at full colour and the rest greyed, matching CycleNum 0.
	/// </summary>
	void Awake(){

		bookObjGrp[0].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		bookObjGrp[1].GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
		bookObjGrp[2].GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
		bookObjGrp[3].GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
	}

	/// <summary>
	/// Resets spacing and scale. Book 0 goes to the centre enlarged by 0.3, book 1 one spacing
	/// right and book 3 one spacing left, coloured as for CycleNum 0.
	/// </summary>
	public void BookUIInitialize(float ad, float scal)
	{
		apartDist = ad;
		baseScale = scal;

		bookObjGrp[0].transform.localPosition = Vector3.zero;
		bookObjGrp [0].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		bookObjGrp[0].transform.localScale = new Vector3 ( baseScale + 0.3f, baseScale + 0.3f, baseScale + 0.3f);

		bookObjGrp[1].transform.localPosition = new Vector3(apartDist, 0.0f, 0.0f);
		bookObjGrp [1].GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
		bookObjGrp[1].transform.localScale = new Vector3 ( baseScale, baseScale, baseScale);

		bookObjGrp[3].transform.localPosition= new Vector3 ( -1.0f * apartDist, 0.0f, 0.0f );

		bookObjGrp [2].GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
		bookObjGrp[2].transform.localScale = new Vector3 ( baseScale, baseScale, baseScale);

		bookObjGrp[3].transform.localPosition= new Vector3 ( -1.0f * apartDist, 0.0f, 0.0f );
		bookObjGrp [3].GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
		bookObjGrp[3].transform.localScale = new Vector3 ( baseScale, baseScale, baseScale);
	}

	// Use this for initialization
	void Start () {
		LGSelectionFrame (false);
	}
	
	// Update is called once per frame
	void Update () {

		if (isBookMove)
		{
			if(isLeftMove)
			{
				// Slides left at 2000 units per second until passing bookAimTx, then snaps there;
				// y stays at -50.
				bookCurTx=bookCtrlObj.transform.localPosition.x;
				if(bookCtrlObj.transform.localPosition.x > bookAimTx)
				{
					float tx = bookCurTx-Time.deltaTime*2000.0f;
					bookCtrlObj.transform.localPosition=new Vector3(tx, -50.0f, 0.0f);
				}
				else
				{
					bookCtrlObj.transform.localPosition=new Vector3(bookAimTx, -50.0f, 0.0f);
					// On arrival, CycleNum moves one book forward, wrapping 3 to 0, and only the
					// book at that index gets full colour.
					CycleNum++;
					CycleNum = CycleNum % bookMaxNum;
					for(int i=0;i<bookObjGrp.Length;i++)
					{
						int j= CycleNum;
						if(j<0)
						{
							j+=bookMaxNum;
						}
						if(i==j)
						{
							bookObjGrp[i].GetComponent<Image>().color=new Color(1,1,1,1);
						}
						else
						{
							bookObjGrp[i].GetComponent<Image>().color=new Color(0.5f,0.5f,0.5f,1);
						}
					}
					if (CycleNum<0)
					{
						CycleNum+=bookMaxNum;
					}
					isBookMove=false;
					isLeftMove=false;
				}
				// Maps the offset into (-4*apartDist, 0] before BookBtnScale, because C# % keeps
				// the dividend's sign. With apartDist 600, x 300 gives 300 - 2400 = -2100, while
				// -300 stays -300.
				bookCurTx=bookCtrlObj.transform.localPosition.x;
				if(bookCurTx % (apartDist*bookMaxNum) <=0.0f)
				{
					BookBtnScale(bookCurTx % (apartDist*bookMaxNum));
				}
				else
				{
					BookBtnScale((bookCurTx % (apartDist*bookMaxNum)) - apartDist*bookMaxNum);
				}
				
				
			}
			
			if(isRightMove)
			{
				bookCurTx=bookCtrlObj.transform.localPosition.x;
				if(bookCtrlObj.transform.localPosition.x < bookAimTx)
				{
					float tx = bookCurTx+Time.deltaTime*2000.0f;
					bookCtrlObj.transform.localPosition=new Vector3(tx, -50.0f, 0.0f);
				}
				else
				{
					bookCtrlObj.transform.localPosition=new Vector3(bookAimTx, -50.0f, 0.0f);
					// CycleNum steps back, and C# % leaves -1 as -1, so j adds bookMaxNum to reach
					// book 3; CycleNum gets the same fix after the loop.
					CycleNum--;
					CycleNum = CycleNum % bookMaxNum;
					for(int i=0;i<bookObjGrp.Length;i++)
					{
						int j= CycleNum;
						if(j<0)
						{
							j+=bookMaxNum;
						}
						if(i==j)
						{
							bookObjGrp[i].GetComponent<Image>().color=new Color(1,1,1,1);
						}
						else
						{
							bookObjGrp[i].GetComponent<Image>().color=new Color(0.5f,0.5f,0.5f,1);
						}
					
						// Puts the book before the new centre one apartDist to its left, ready for
						// the row to keep wrapping.
						bookObjGrp[((j+3)%bookMaxNum)].transform.localPosition = new Vector3(bookObjGrp[j].transform.localPosition.x-1.0f*apartDist, 0.0f, 0.0f);

					}
					if (CycleNum<0)
					{
						CycleNum+=bookMaxNum;
					}
					isBookMove=false;
					isRightMove=false;
				}
				bookCurTx=bookCtrlObj.transform.localPosition.x;
				if(bookCurTx % (apartDist*bookMaxNum) <=0.0f)
				{
					BookBtnScale(bookCurTx % (apartDist*bookMaxNum));
				}
				else
				{
					BookBtnScale((bookCurTx % (apartDist*bookMaxNum)) - apartDist*bookMaxNum);
				}
				
				
			}
			
		}

		// Escape, which Unity also reports for the Android back key, opens the quit panel.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			QuitPanelState(true);

		}

		
	}

	void QuitPanelState(bool boo){
		QuitAppPanel.SetActive (boo);
	}
	
	/// <summary>
	/// Scales the two books straddling the centre while sliding, splitting tx in (-4*apartDist, 0]
	/// into four one-spacing bands. The leaving book shrinks as the arriving one grows, and their
	/// scales always sum to 2*baseScale + 0.3. With apartDist 600 and baseScale 0.7, tx -150 gives
	/// book 0 a scale of 0.925 and book 1 a scale of 0.775. Exact multiples of apartDist match no
	/// band and leave scales unchanged.
	/// </summary>
	void BookBtnScale(float tx)
	{
		if(tx <0.0f*apartDist && tx >-1.0f*apartDist)
		{
			float scale0=baseScale+0.3f*(0.0f*apartDist-1.0f*tx)/apartDist;
			float scale1=baseScale+0.3f*(1.0f*apartDist+1.0f*tx)/apartDist;
			bookObjGrp[0].transform.localScale = new Vector3 ( scale1, scale1, scale1);
			bookObjGrp[1].transform.localScale = new Vector3 ( scale0, scale0, scale0);
		}
		else if(tx <-1.0f*apartDist && tx >-2.0f*apartDist)
		{
			float scale1=baseScale+0.3f*(-1.0f*apartDist-1.0f*tx)/apartDist;
			float scale2=baseScale+0.3f*(2.0f*apartDist+1.0f*tx)/apartDist;
			bookObjGrp[1].transform.localScale = new Vector3 ( scale2, scale2, scale2);
			bookObjGrp[2].transform.localScale = new Vector3 ( scale1, scale1, scale1);
		}
		else if(tx <-2.0f*apartDist && tx >-3.0f*apartDist)
		{
			float scale2=baseScale+0.3f*(-2.0f*apartDist-1.0f*tx)/apartDist;
			float scale3=baseScale+0.3f*(3.0f*apartDist+1.0f*tx)/apartDist;
			bookObjGrp[2].transform.localScale = new Vector3 ( scale3, scale3, scale3);
			bookObjGrp[3].transform.localScale = new Vector3 ( scale2, scale2, scale2);
		}
		else if(tx <-3.0f*apartDist && tx >-4.0f*apartDist)
		{
			float scale3=baseScale+0.3f*(-3.0f*apartDist-1.0f*tx)/apartDist;
			float scale0=baseScale+0.3f*(4.0f*apartDist+1.0f*tx)/apartDist;
			bookObjGrp[3].transform.localScale = new Vector3 ( scale0, scale0, scale0);
			bookObjGrp[0].transform.localScale = new Vector3 ( scale3, scale3, scale3);
		}
	}
	
	/// <summary>
	/// Starts a left slide only when none is running. The target x drops by one spacing, and the
	/// book opposite the centre (CycleNum+2) is placed one spacing right of the next book
	/// (CycleNum+1), so it can slide in.
	/// </summary>
	void BookCtrlLeftMove()
	{
		if(isBookMove==false)
		{
			bookAimTx -=  apartDist;
			isLeftMove = true;
			isBookMove = true;
			float apartX = (bookObjGrp[((CycleNum+1)%bookMaxNum)].transform.localPosition.x);
			bookObjGrp[((CycleNum+2)%bookMaxNum)].transform.localPosition = new Vector3(apartX + apartDist, 0.0f, 0.0f);
			SoundManager.GetInstance().Play("choosebook");
		}

	}
	
	/// <summary>
	/// Mirror of the left move: the target x rises, and the opposite book is placed one spacing
	/// left of CycleNum+3, the book left of the centre.
	/// </summary>
	void BookCtrlRightMove()
	{
		if(isBookMove==false)
		{
			bookAimTx += apartDist;
			isRightMove = true;
			isBookMove = true;
			float apartX = (bookObjGrp[((CycleNum+3)%bookMaxNum)].transform.localPosition.x);
			bookObjGrp[((CycleNum+2)%bookMaxNum)].transform.localPosition = new Vector3(apartX - apartDist, 0.0f, 0.0f);
			SoundManager.GetInstance().Play("choosebook");
		}
	}


	/// <summary>
	/// Records where the finger went down, so OnFingerUp can measure the swipe.
	/// </summary>
	void OnFingerDown (FingerDownEvent e)
	{
		fingerCurPos= e.Finger.Position;
		if (e.Selection != null)
		{

		}
	}
	
	void OnFingerUp (FingerUpEvent e)
	{
		if (e.Selection != null)
		{
			
		}

		// A horizontal swipe longer than 60 Finger.Position units moves the row: a drop of 100
		// goes left, and anything within ±60 does nothing.
		if(e.Finger.Position.x - fingerCurPos.x < -60.0f)
		{

			BookCtrlLeftMove();
		}
		else if(e.Finger.Position.x - fingerCurPos.x > 60.0f)
		{
			BookCtrlRightMove();
		}
	}

	/// <summary>
	/// index is the book chosen in BookStore. Its content scene opens only when slot equals the
	/// centred index plus one, so tapping a book that is not in the centre only plays the sound.
	/// </summary>
	void InsideBook(int index, int slot){
		
		SoundManager.GetInstance().Play("choose");
		BookStore.Instance.currentBookIndex = index;
		// For CycleNum 2, only slot 3 (the btnAC button) opens the content scene; currentBookIndex
		// is set before that check either way.
		int centreIndex = CycleNum;

		if(centreIndex<0){
			
			centreIndex+=bookMaxNum;
		}
		if ( slot==(centreIndex+1))
		{
			MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_BookContent");
		}

	}

	public void LGSelectionFrame(bool isShow){

		LGPanel.SetActive(isShow);
	}

	public void OnButtonClick(string ButtonName){
		
		// Each of the four book buttons passes its book index and a slot of index + 1, which
		// InsideBook compares with the centred book.
		switch (ButtonName) {
			
		case "btnSW":
			
			InsideBook(0, 1);
			break;
		case "btnLA":
			
			InsideBook(1, 2);
			break;
		case "btnAC":
			
			InsideBook(2, 3);
			break;
		case "btnTT":
			
			InsideBook(3, 4);
			break;
		case "btnLeft":
			BookCtrlLeftMove();
			break;
		case "btnRight":			
			BookCtrlRightMove();
			break;
		case "btnHelp":
			SoundManager.GetInstance().Play("button");
			MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_Help_v001");
			break;
		case "btnPC":
			SoundManager.GetInstance().Play("button");
			MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_ParentsCenter_v001");
			break;
		case "btnRW":
			SoundManager.GetInstance().Play("button");
			MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_RewardWall_v002");
			break;
		case "QuitYes":
			
			MainAppManager.GetInstanse().CloseARScene();
			break;
		case "btnBack":
			// Returns to portrait before loading the CleanPause level.
			Screen.orientation = ScreenOrientation.Portrait;
			Application.LoadLevel("CleanPause");
			break;
		case "QuitNo":
			
			QuitPanelState(false);
			break;

		default: 
			break;
			
		}
		
		
	}
}
