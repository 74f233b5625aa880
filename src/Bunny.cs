/*
 * Drives the player runner. Each frame it eases the body toward the x of the chosen lane, moves it
 * forward while running, applies gravity for jumps, and pulls the main camera along behind with an
 * optional decaying shake. Swipes from the mouse or the first touch pick a lane or a jump, once
 * per press. An animal trigger either plays the animal's name clips, or, when close and in the
 * same lane, ends the run by flattening the model, shaking the camera and calling the scene's
 * GameOver.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class Bunny : MonoBehaviour
{
    public Transform childModel;

    public Transform shadow;
    public TrailRenderer trail;
    public ParticleSystem hitEffect;
    public AudioClip hitSound;

    internal Transform trans;
    internal Transform _camera;

    internal float runSpeed = 5;
    private float g = 15;

    internal bool canRun;
    internal bool canChangeRoad;
    private Vector3 previousPos;

    private Vector3 camPos;

    internal CreateAnimals createAnimals;
    internal Animator animator;

    private Vector3 cameraShake;
    private float shakeOffset;

    /// <summary>
    /// The exact comparison works because Update clamps y to exactly 0 whenever it would drop below
    /// ground.
    /// </summary>
    private bool IsGrounded
    {
        get
        {
            return trans.position.y == 0;
        }
    }

    private float verticalSpeed;
    private int currRoadIndex = 1;

    private float dragDelta;

    private AudioSource audioSource;
    private bool audioPlayerIsFree = true;

    private void Awake()
    {
        trans = transform;
        _camera = Camera.main.transform;

        camPos = trans.position;

        createAnimals = GetComponent<CreateAnimals>();

        animator = GetComponentInChildren<Animator>();

        audioSource = GetComponent<AudioSource>();

        // Captured here so Init can restore the model's authored scale and BunnyDie can flatten
        // from it.
        defaultScale = childModel.localScale;

        trail.enabled = false;

        if (Application.platform == RuntimePlatform.Android)
        {
            // For example, a 1920-pixel-high screen gives a 19.2-pixel threshold on Android and
            // 15.36 elsewhere.
            dragDelta = Screen.height * 0.01f;
        }
        else
        {
            dragDelta = Screen.height * 0.008f;
        }
    }
    private Vector3 defaultScale;
    internal void Init()
    {
        animator.enabled = true;
        animator.SetBool("idle", true);
        childModel.localEulerAngles = Vector3.zero;
        childModel.localScale = defaultScale;

        shadow.localPosition = new Vector3(0, 0.01f, 0);
    }

    internal void StartRun()
    {
        animator.SetBool("idle", false);
        animator.speed = 2;
        canRun = true;
    }

    private void Update()
    {
        Vector3 pos = trans.position;

        // Closes 20 percent of the remaining gap each frame, so moving from x 0 toward 2 goes to
        // 0.4, then 0.72, and so on; the rate follows frame count rather than time.
        pos.x += (SceneRunningBunny.instance.roads[currRoadIndex] - pos.x) * 0.2f;

        if (canRun)
        {
            pos.z += runSpeed * Time.deltaTime;
        }

        // Gravity runs every frame even on the ground; the clamp below keeps y at 0, and a jump
        // overwrites verticalSpeed with its launch speed.
        verticalSpeed -= g * Time.deltaTime;
        pos.y += verticalSpeed * Time.deltaTime;

        if (pos.y < 0)
        {
            pos.y = 0;
        }

        trans.position = pos;

        // Landing restores the shadow and hides the trail that the jump turned on.
        if (!shadow.gameObject.activeInHierarchy && pos.y == 0)
        {
            shadow.gameObject.SetActive(true);
            trail.enabled = false;
        }

        CameraUpdate();

        // The editor reads the mouse, while builds read only the first touch.
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Down(Input.mousePosition);
            }
            if (Input.GetMouseButton(0))
            {
                Move(Input.mousePosition);
            }
        }
        else if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                Down(touch.position);
            }
            if (touch.phase == TouchPhase.Moved)
            {
                Move(touch.position);
            }
        }
    }

    private void CameraUpdate()
    {
        camPos.x += (trans.position.x - camPos.x) * 0.1f;
        camPos.y += (trans.position.y + 1 - camPos.y) * 0.2f;
        // Camera z stays locked 1.5 units behind, while x and y ease at 10 and 20 percent per
        // frame, with y aimed one unit above the body.
        camPos.z = trans.position.z - 1.5f;
        _camera.position = camPos + cameraShake;

        if (shakeOffset > 0)
        {
            // Eases toward -0.01 rather than 0 so the value actually crosses zero and the shake
            // ends; from 0.2 it drops to 0.179 on the next frame.
            shakeOffset += (-0.01f - shakeOffset) * 0.1f;
            if (shakeOffset <= 0)
            {
                shakeOffset = 0;
                cameraShake = Vector3.zero;
            }
            else
            {
                cameraShake = new Vector3(Random.Range(-shakeOffset, shakeOffset), Random.Range(-shakeOffset, shakeOffset), Random.Range(-shakeOffset, shakeOffset));
            }
        }
    }
    private void Down(Vector3 pos)
    {
        // A press made while a UI element is selected or the option panel is open never arms a
        // gesture.
        if (EventSystem.current.currentSelectedGameObject)
        {
            return;
        }

        if (SceneRunningBunny.instance.panelOption.gameObject.activeInHierarchy)
        {
            return;
        }

        canChangeRoad = true;
        // previousPos is not updated while moving, so every swipe is measured from where the press
        // began.
        previousPos = pos;
    }

    private void Move(Vector3 pos)
    {
        if (SceneRunningBunny.instance.panelOption.gameObject.activeInHierarchy)
        {
            return;
        }

        // BunnyDie disables the animator, so this gate blocks all steering after a crash.
        if (animator.enabled)
        {
            if (canChangeRoad)
            {
                // A left swipe must be longer than dragDelta and longer horizontally than
                // vertically; the right-swipe branch mirrors this.
                if (previousPos.x - pos.x > dragDelta && previousPos.x - pos.x > Mathf.Abs(pos.y - previousPos.y))
                {
                    // The sound plays only if a lane change will actually happen; the index is
                    // then clamped to lanes 0 to 2.
                    if (currRoadIndex > 0)
                    {
                        SoundPlayer.Play(Resources.Load<AudioClip>("changeRoad"));
                    }
                    currRoadIndex--;
                    if (currRoadIndex < 0)
                    {
                        currRoadIndex = 0;
                    }
                    canChangeRoad = false;
                }
                else if (pos.x - previousPos.x > dragDelta && pos.x - previousPos.x > Mathf.Abs(pos.y - previousPos.y))
                {
                    if (currRoadIndex < 2)
                    {
                        SoundPlayer.Play(Resources.Load<AudioClip>("changeRoad"));
                    }
                    currRoadIndex++;
                    if (currRoadIndex > 2)
                    {
                        currRoadIndex = 2;
                    }
                    canChangeRoad = false;
                }
                else if (pos.y - previousPos.y > dragDelta && IsGrounded)
                {
                    // With g at 15, a launch speed of 8 rises about 2.1 units (8 squared over 30)
                    // and peaks after about 0.53 seconds.
                    verticalSpeed = 8;
                    shadow.gameObject.SetActive(false);

                    SoundPlayer.Play(Resources.Load<AudioClip>("jump"));
                    if (Random.Range(0, 100) < 50)
                    {
                        SoundPlayer.Play(Resources.Load<AudioClip>("jump_huanhu"));
                    }

                    // Clearing the flag limits each press to one lane change or one jump.
                    canChangeRoad = false;

                    trail.enabled = true;
                }
            }
        }
    }
    private void BunnyDie()
    {
        Vector3 localPos = shadow.localPosition;
        localPos.z = -0.42f;
        shadow.localPosition = localPos;

        animator.SetBool("idle", true);

        animator.enabled = false;

        BTool.Rotate(childModel, new Vector3(-85, 0, 0), 0.3f, false);
        childModel.localScale = new Vector3(defaultScale.x, defaultScale.y, 0.1f);
        // Snaps the body to the ground, since the crash can happen mid-jump.
        trans.localPosition = new Vector3(trans.localPosition.x, 0, trans.localPosition.z);

        hitEffect.Play();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (canRun)
        {
            Animal animal = other.collider.GetComponent<Animal>();

            if (animal)
            {
                // Contacts farther than 2.5 units on the ground plane only announce the animal.
                // Closer ones in the same lane end the run, and closer ones in another lane are
                // ignored.
                float distance = BMath.GetDistanceXZ(trans, other.collider.transform);

                if (distance > 2.5f)
                {
                    // audioPlayerIsFree stops announcements from overlapping, and the animal's own
                    // flags let it opt out.
                    if (animal.canPlaySound && animal.canBroadcast && audioPlayerIsFree)
                    {
                        StartCoroutine(PlayNameAudio(animal));
                    }
                }
                else if (animal.currRoadIndex == currRoadIndex)
                {
                    // The hit animal is frozen and silenced before the game-over sequence starts.
                    animal.canPlaySound = false;
                    animal.enabled = false;
                    animal.animator.enabled = false;

                    canRun = false;

                    BunnyDie();

                    shakeOffset = 0.2f;

                    SceneRunningBunny.instance.GameOver();

                    if (hitSound)
                    {
                        audioSource.clip = hitSound;
                        audioSource.Play();
                    }
                }
            }
        }
    }

    IEnumerator PlayNameAudio(Animal animal)
    {
        if (animal.chineseNameAudio)
        {
            // The busy flag is cleared only after both clips have played; without a Chinese clip,
            // the flag is never touched.
            audioPlayerIsFree = false;

            animal.OutlineFlash();

            animal.ShowName();

            audioSource.Stop();
            audioSource.clip = animal.chineseNameAudio;
            audioSource.Play();

            yield return new WaitForSeconds(animal.chineseNameAudio.length);

            if (animal.englishNameAudio)
            {
                audioSource.Stop();
                audioSource.clip = animal.englishNameAudio;
                audioSource.Play();

                yield return new WaitForSeconds(animal.englishNameAudio.length);

                audioPlayerIsFree = true;
            }
            else
            {
                audioPlayerIsFree = true;
            }
        }
    }
}
