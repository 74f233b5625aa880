/*
 * Fades and spins one trail copy left behind by a moving star. It destroys the copy once faded, or
 * at once if its X scale is 0.1 or below.
 */
using UnityEngine;
using UnityEngine.UI;

//Class: LSStarFXiiController(1:Single)

public class LSStarFXiiController : MonoBehaviour
{


	private Vector3   rotCur;
    private float    alpha;
  

  
    //---------- 01:(開始或回復時) Invoke ----------------
    public void LSFXiiSetStart()
    {


      }

    // Use this for initialization
    void Start()
    {
        alpha = 1f;

        rotCur = new Vector3(0, 0, 500);
	}

    // Update is called once per frame
    void Update()
    {



        if (this.gameObject.transform.localScale.x > 0.1f)
        {
        if (alpha > 0.1f) 
        {
            // Alpha drops by 3 per second from 1, so a copy lasts about 0.3 seconds before it
            // reaches 0.1. RGB is reset to white each frame.
            alpha=alpha - Time.deltaTime*3;

        this.gameObject.GetComponent<Image>().color=new Color(1.0f, 1.0f, 1.0f, alpha);//變更透明度

        }else
        {
        this.Die();
        }

        }else
        {
        this.Die();
        }
        Vector3 rotView=this.gameObject.transform.localRotation.eulerAngles;
        this.gameObject.transform.localRotation = Quaternion.Euler(rotView-rotCur*Time.deltaTime);//旋轉


    }




    void Die()
    {
        Destroy(this.gameObject);
   
    }




}
