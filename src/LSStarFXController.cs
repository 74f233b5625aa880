/*
 * Drives one shooting star started through LSFXSetStart. Each frame it moves right along a jittery
 * vertical path and spins, and every third frame it leaves a fading copy built from the trail
 * prefab. It destroys itself at x=1000.
 */
using UnityEngine;
using UnityEngine.UI;

//Class: LSStarFXController(1:Single)

public class LSStarFXController : MonoBehaviour
{

    private float Tx;
    private float Ty;
    private float Ss;

	private Vector3   rotCur;
    private float     oldTy;

    private int FXiiCreateSpeed;
    private int FXiiID;
    private GameObject FXiiObj;
    //---------- 01:(開始或回復時) Invoke ----------------
    public void LSFXSetStart(float ty,float ss,GameObject fxii)
    {
        Tx = -1000;
        Ty = ty;
        Ss = ss;
        oldTy = Ty;

        // The trail prefab must be set here before the first Update, which clones it.
        FXiiObj=fxii;
        
        this.gameObject.transform.localPosition=new Vector3(Tx,Ty,0);

      }

    // Use this for initialization
    void Start()
    {
        FXiiCreateSpeed = 0;

        rotCur = new Vector3(0, 0, 500);
	}

    // Update is called once per frame
    void Update()
    {

        FXiiCreateSpeed++;

        //-----------------------------------------
        if(FXiiCreateSpeed%3==2)
        {
        FXiiID++;
        GameObject LSstar_ii = Instantiate(FXiiObj) as GameObject;
        LSstar_ii.SetActive(true);
        LSstar_ii.name = "LSStarFX" + FXiiID; 

        LSstar_ii.GetComponent<Image>().sprite=this.gameObject.GetComponent<Image>().sprite;

        LSstar_ii.transform.parent = this.gameObject.transform.parent;
        LSstar_ii.transform.localPosition = this.gameObject.transform.localPosition;
        LSstar_ii.transform.localScale = this.gameObject.transform.localScale;

             LSstar_ii.GetComponent<LSStarFXiiController>().LSFXiiSetStart();
        }



        if (this.gameObject.transform.localPosition.x < 1000)
        {
            // Ss, the star's scale, also sets its speed: at Ss 1.0 the star covers -1000 to 1000
            // in 2.5 seconds.
            float tx = this.gameObject.transform.localPosition.x + Time.deltaTime * Ss * 800;
            float ty = Random.Range(oldTy-10, oldTy + 10);

            // The first roll only picks a direction. The re-roll then favours that direction
            // (+10/-5 going up, -10/+5 going down), and past ±580 the value is pulled back 30
            // toward the centre.
            if(ty>=oldTy)
            {
                ty = Random.Range(oldTy-5, oldTy + 10);
            if(ty>580)
            {
            ty = ty-30;
            }
            }else
            {
            ty = Random.Range(oldTy-10, oldTy + 5);
            if(ty<-580)
            {
            ty = ty+30;
            }
            }

            this.gameObject.transform.localPosition = new Vector3(tx, ty, 0);//發光點移動

            oldTy = ty;

        }
        else //移動位置>=1000
        {
            this.Die();
        }

        Vector3 rotView=this.gameObject.transform.localRotation.eulerAngles;
        // The star spins 500 degrees per second.
        this.gameObject.transform.localRotation = Quaternion.Euler(rotView-rotCur*Time.deltaTime);//旋轉

    }




    void Die()
    {
        Destroy(this.gameObject);

    }




}
