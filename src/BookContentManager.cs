using UnityEngine;

/// <summary>
/// The book page (scene "tuse_BookContent"): shows the page of the book chosen on the menu,
/// BookStore's current book. Play opens that book's colouring scene through the loader scene;
/// back (or Escape) returns to the menu.
/// </summary>
public class BookContentManager : MonoBehaviour {

	/// <summary>
	/// The scene holding LoadPSSceneManager, which loads GlobleMessage's SceneNam.
	/// </summary>
	const string kLoaderSceneName = "tuse_LoadPScene";

	/// <summary>
	/// One PSceneManager scene per book, in BookStore.bookIds order, so a book's scene has
	/// sceneNum = book index + 1.
	/// </summary>
	static readonly string[] kPlaySceneNames = { "tuse_PScene_SW", "tuse_PScene_LA", "tuse_PScene_AC", "tuse_PScene_TT" };

	/// <summary>
	/// One page per book, in BookStore.bookIds order.
	/// </summary>
	public GameObject[] bookPages;

	int bookIndex;

	void Start () {
		// Opened without a chosen book (index -1), the page of the first book is shown.
		bookIndex = Mathf.Clamp(BookStore.Instance.currentBookIndex, 0, kPlaySceneNames.Length - 1);
		for (int i = 0; i < bookPages.Length; i++)
		{
			bookPages[i].SetActive(i == bookIndex);
		}
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnButtonClick("btnBack");
		}
	}

	public void OnButtonClick(string ButtonName){

		switch (ButtonName) {

		case "btnPlay":
			SoundManager.GetInstance().Play("button");
			GlobleMessage.GetInstance().SceneNam = kPlaySceneNames[bookIndex];
			MainAppManager.GetInstanse().LoadSceneAssetBundle(kLoaderSceneName);
			break;
		case "btnBack":
			SoundManager.GetInstance().Play("button");
			MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_MainMenuScene_v002");
			break;

		default:
			break;
		}
	}
}
