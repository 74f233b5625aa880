/*
 * Swaps a UI Image between two sprites on each call, using a counter whose parity picks the
 * sprite.
 */
using UnityEngine;
//按钮切换图片

public class ButtonChangeSprite : MonoBehaviour {


    //所有要切换的图片
    public Sprite[] spriteGrp;
    //当前图号
    private int spriteNum = 0;

    private static ButtonChangeSprite instance;

    /// <summary>
    /// Finds the first active instance on first use and caches it; if none exists, it logs an error
    /// and returns null.
    /// </summary>
    public static ButtonChangeSprite GetInstance()
    {
        if (!instance)
        {
            instance = (ButtonChangeSprite)FindObjectOfType(typeof(ButtonChangeSprite));
            if (!instance)
            {
                Debug.LogError("Need one active Class script on a GameObject", instance);
            }
        }
        return instance;
    }

    /// <summary>
    /// Zeroing the counter before ChangeSprite makes the image show spriteGrp[1] and leaves the
    /// counter at 1, so the next call shows spriteGrp[0].
    /// </summary>
    public void ReSetSprite()
    {
        spriteNum = 0;
        ChangeSprite();
    }
    //切换图片
    public void ChangeSprite()
    {
        //切换到对号图片
        if (spriteNum % 2 == 0)
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = spriteGrp[1];
        }
        else
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = spriteGrp[0];
        }
        //图片自增1
        spriteNum++;
    }


}
