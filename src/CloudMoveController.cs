/*
 * Moves one cloud leftward at a fixed height once SetInitialize has run, and destroys it after it
 * passes x=-1200.
 */
using UnityEngine;
using UnityEngine.UI;


// Class: CloudMoveController

public class CloudMoveController : MonoBehaviour
{

    public bool isInitializeLoad;

    private bool isMove;
    private float s_rate;
    private float Ty;



    //---------- 01:(Invoke) ----------------
    public void SetInitialize()
    {
        // Speed factor: at 80*s_rate units per second, a cloud with s_rate 1.0 takes 30 seconds to
        // cross from 1200 to -1200.
        s_rate= UnityEngine.Random.Range(0.6f, 1.1f);
        isMove = true;
           Ty=this.gameObject.transform.localPosition.y;
    }



    void Update()
    {

        // Lets a cloud with this flag set in the Inspector initialize itself once on its first
        // frame, without an outside SetInitialize call.
        if(isInitializeLoad==true)
        {
        isInitializeLoad=false;
        SetInitialize();
        }


      //Cloud move
      if (isMove == true)
      {

        if (this.gameObject.transform.localPosition.x > -1200)//移動格位
        {
             float Tx = this.gameObject.transform.localPosition.x-Time.deltaTime*80*s_rate;
             this.gameObject.transform.localPosition = new Vector3(Tx, Ty, 0);//移動

        }else
        {
        die();
        }



      }//End ----if (isMove == true)...........
    }  //End---void Update------




    void die()
    {
        Destroy(this.gameObject);//Destroy Self
    }

}//End Class......
