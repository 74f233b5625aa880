/*
 * Maps a numeric book index to the Book component on the matching object in NMMUIManager's
 * allBooks list, keeping the chosen index and its Book together. Setting currentBookIndex checks
 * the index, stores it and at once resolves currentBook through GetBookAtIndex, so an accepted
 * index and its Book change in the same step.
 */
using UnityEngine;

public class BookStore:MonoBehaviour
{

    private Book _newCurrentBook;

    public string[] bookIds = { "FP001", "FP002", "FP003", "FP004" };

    public string[] Book1Sounds = { "shark", "clownfish", "dolphin", "hippocampus", "mantarays", "octopus", "seaturtle",  "whale" };
    public string[] Book2Sounds = { "camel", "cat", "cow", "dog", "elephant", "lion", "rooster", "tiger" };
    public string[] Book3Sounds = { "ankylosaur", "brontosaurus", "hadrosaurs", "pterosaur", "spinosaurus", "stegosaurus", "triceratops", "tyrannosaurus"};
    public string[] Book4Sounds = { "airplane", "ambulance", "firetruck", "hotairballoon", "policecar", "ship", "tank", "train" };

    /// <summary>
    /// -1 means no book is chosen, and currentBook stays null until the setter runs.
    /// </summary>
    private int _currentBookIndex = -1;

    private static BookStore _instance = new BookStore ();

    public static BookStore Instance { get { return _instance; } }

    public int currentBookIndex {

        get{
            return _currentBookIndex;
        }
        set {

            print(" BookStore.Instance" + (Instance == null));

            // Only the upper bound is checked here; a negative value is stored, and GetBookAtIndex
            // then yields a null currentBook.
            if(value >= Instance.bookIds.Length)
            {
                Debug.LogError("Book index invalid.");
                return;
            }

            _currentBookIndex = value;

            _newCurrentBook = GetBookAtIndex(currentBookIndex);             

            print(currentBook+"cccccccccc");
        }
    }
    public Book currentBook {

        get{
            return _newCurrentBook;
        }
    }

    Book GetBookAtIndex(int index){
        if(index>=bookIds.Length){
            Debug.LogError("book does not exist.");
            return null;
        }
        // Example: with four bookIds but only three allBooks entries, index 3 passes the first
        // check and returns null here.
        if(index<0||index>NMMUIManager.GetInstance().allBooks.Length-1) 
        {
            return null;
        }
         GameObject obj=NMMUIManager.GetInstance().allBooks[index];

        Book book = obj.GetComponent<Book>();
        return book;
    }

}
