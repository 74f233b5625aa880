/*
 * Animates one element particle once FXPlay(ty) is called. Each frame it climbs 110 units per
 * second times a random factor from 0.7 to 1.3, spins 80 degrees per second and loses 0.5 scale
 * per second. It destroys itself 380 units above ty or when its scale drops below 0.1.
 */
using UnityEngine;

public class EPFXController : MonoBehaviour
{
    private bool isFXPlay;
    private float EndTy, Tx;
    private float speed;

    public void FXPlay(float ty)
    {
        // ty is the y of the row the particle spawned on, so a particle from the row at -20 stops
        // at 360.
        EndTy = ty + 380;
        Tx = this.gameObject.transform.localPosition.x;
        isFXPlay = true;
        speed = Random.Range(0.7f, 1.3f);
    }

    void Start()
    {

    }

    void Update()
    {
        if (isFXPlay)
        {
            if (this.gameObject.transform.localPosition.y < EndTy)
            {
                float ty = this.gameObject.transform.localPosition.y + Time.deltaTime * 110 * speed;
                this.gameObject.transform.localPosition = new Vector3(Tx, ty, 0);
            }
            else
            {
                Die();
            }
            Vector3 rot = this.gameObject.transform.localRotation.eulerAngles + new Vector3(0, 0, Time.deltaTime * 80) * speed;
            this.gameObject.transform.localRotation = Quaternion.Euler(rot);
            float scale = this.gameObject.transform.localScale.x - Time.deltaTime * 0.5f * speed;
            this.gameObject.transform.localScale = new Vector3(scale, scale, scale);
            if (scale < 0.1f)
            {
                Die();
            }
        }
    }
    void Die()
    {
        Destroy(this.gameObject);
    }
}
