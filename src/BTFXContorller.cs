/*
 * Animates one spawned button particle once BTFXPlay is called. Each frame it rises at 60 units
 * per second times a random speed factor, spins and shrinks, and it destroys its GameObject when
 * it reaches local y 70 or its scale drops below 0.1.
 */
using UnityEngine;

public class BTFXContorller : MonoBehaviour
{
    private bool isFXPlay;
    private float EndTy, Tx;
    private float speed;
    public void BTFXPlay()
    {
        EndTy = 70;
        // X is captured once, so the particle moves straight up from where it was placed.
        Tx = this.gameObject.transform.localPosition.x;
        isFXPlay = true;
        // One factor from 0.7 to 1.3 scales rise, spin and shrink together; at 1.0, a particle
        // starting at scale 1 loses 0.6 per second and reaches 0.1 after 1.5 seconds.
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
                float ty = this.gameObject.transform.localPosition.y + Time.deltaTime * 60 * speed;
                this.gameObject.transform.localPosition = new Vector3(Tx, ty, 0);
            }
            else
            {
                Die();
            }
            Vector3 rot = this.gameObject.transform.localRotation.eulerAngles + new Vector3(0, 0, Time.deltaTime * 60) * speed;
            this.gameObject.transform.localRotation = Quaternion.Euler(rot);
            float scale = this.gameObject.transform.localScale.x - Time.deltaTime * 0.6f * speed;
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
