/*
 * Runs the player during gameplay. It follows horizontal drag inside a fixed band, lifts while the
 * pointer is held, swaps character animation frames, spawns pooled obstacles on a timer and fires
 * bullets while ammo is held. Every few spawns the obstacles get a new rotation pattern and
 * difficulty mode. Trigger callbacks handle the rest: an obstacle kills the player unless a shield
 * absorbs it, stars, ammo and shields are collected, and leaving a score collider raises the
 * score. Timers advance by a fixed 0.016 per frame, not by real elapsed time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// angle grows by speed every frame, and speed, radius and origin are copied onto each spawned
    /// obstacle.
    /// </summary>
    public float angle = 90, diffAngle = 30, moveSpeed = 0.1f, speed = 0.5f, radius = 10;
    public DifficultyMode mode;
    public GameObject pSprite;
    float spawnAngle = 90;
    /// <summary>
    /// Assigned in Awake so other code and this class's own handlers can reach the current player;
    /// a later instance overwrites it.
    /// </summary>
    public static PlayerMovement Instance;
    Vector3 mousePosition;
    public Text scoreText;
    public float velocity;
    List<GameObject> obsList = new List<GameObject>();
    public GameObject obs;
    /// <summary>
    /// Spawns left before the next pattern change. Starting at 3, the first change comes on the
    /// fifth spawn tick (3, 2, 1, 0, then -1 triggers it), after which it is refilled to 5–9.
    /// </summary>
    int nextCounter = 3;
    float moveDelay = 20;
    public float spawnDelay = 1f, bulletCooldown = 2f;
    public GameObject bullet;
    public Vector3 origin;
    public ParticleSystem ps;
    int ONO_right, ONO_left, TG_right, TG_left;
    public int dir = 1;
    bool hasChange;
    Rigidbody2D rb2d;
    int index;
    int lastType;
    float spawnTimer = 0;
    public Image bgSprite;
    Vector3 oldMousePosition = Vector3.zero;
    private void Awake()
    {
        Instance = this;
    }
    public static int lastPos = -1;
    public static int[] lastRange = new[] { -1, -1 };
    /// <summary>
    /// Returns the sprite's own texture when the sprite spans its texture's full width. Otherwise
    /// it copies the pixels under textureRect into a new texture sized to the sprite's rect.
    /// </summary>
    public static Texture2D textureFromSprite(Sprite sprite)
    {
        if (sprite.rect.width != sprite.texture.width)
        {
            Texture2D newText = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
                                                         (int)sprite.textureRect.y,
                                                         (int)sprite.textureRect.width,
                                                         (int)sprite.textureRect.height);
            newText.SetPixels(newColors);
            // Apply uploads the copied pixels; without it the new texture would not show them when
            // rendered.
            newText.Apply();
            return newText;
        }
        else
            return sprite.texture;
    }
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        spawnAngle = angle;
        // Rest height that the lift tween on press rises from and the release tween returns to.
        initPosY = transform.position.y;

        // Tints children 0, 1, 2 and 4 of the obstacle template with the current obstacle colour,
        // leaving child 3 as it is, before the pool is preloaded from that template.
        for (var i = 0; i < 5; i++)
        {
            if (i == 3) continue;
            obs.transform.GetChild(i).GetComponent<SpriteRenderer>().color = StoreSprites.Instance.GetObsColor();
        }

        int rand = Random.Range(0, 12);

        // Preloads 20 objects from the obstacle template into obsList, the same list Update passes
        // to ObjectPool.Get.Object for each spawn.
        ObjectPool.PreloadObjects(20, obs, obs.transform.parent, obsList);
        ReadyPlayer();        
        // ReadyPlayer has just switched both sprite children on, so these lines hide them again
        // once their sprites are set. A later ReadyPlayer call shows them.
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        StartCoroutine(init());
    }

    bool hasAnim;

    /// <summary>
    /// Shows both sprite children, gives both the stored character's sprite and checks whether that
    /// character has an animation entry. The first matching entry's index and frame duration then
    /// drive frame swapping in Update. A missing CURRENT_CHAR key reads as 0.
    /// </summary>
    public void ReadyPlayer()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);

        if (GlobalData.isInGamePlay)
            playerParticle.gameObject.SetActive(true);

        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = StoreSprites.Instance.charSprites[PlayerPrefs.GetInt("CURRENT_CHAR")];
        transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = StoreSprites.Instance.charSprites[PlayerPrefs.GetInt("CURRENT_CHAR")];

        // Cleared first so that switching to a character with no animation stops Update from
        // advancing the previous one's frames.
        hasAnim = false;
        for (var i = 0; i < StoreSprites.Instance.animations.Length; i++)
        {
            if (PlayerPrefs.GetInt("CURRENT_CHAR") == StoreSprites.Instance.animations[i].index)
            {
                hasAnim = true;
                animIndex = i;
                animDuration = StoreSprites.Instance.animations[i].duration;
                break;
            }
        }
    }

    IEnumerator init()
    {
        yield return new WaitForEndOfFrame();
    }

    public int bulletNo;
    public bool fireBullet;

    int nextMode = 0;
    int animIndex = 0;
    float animDuration = 0;
    float animTimer;
    int spriteIndex = 0;
    int veryFirstTouch;
    float initPosY;
    void Update()
    {
        // Outside gameplay or while paused nothing moves, spawns or fires, and every frame-counted
        // timer below is frozen too.
        if (!GlobalData.isInGamePlay || GlobalData.isInPause) return;

        // veryFirstTouch goes from 0 to 1 on press and from 1 to 2 here on the following frame, so
        // the lift tween starts once per press. Release sets it back to 0.
        if (veryFirstTouch == 1)
        {
            veryFirstTouch = 2;
            // Cancelling the running tween stops the raise and lower moves from fighting each other.
            LeanTween.cancel(this.gameObject);
            LeanTween.moveLocalY(this.gameObject, initPosY + 0.6f, 0.3f);
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (veryFirstTouch == 0) veryFirstTouch = 1;
            if (Tutorial.Instance)
            {
                LeanTween.pause(Tutorial.Instance.hand);
                LeanTween.pause(Tutorial.Instance.ring);
            }
            // Anchors the drag to the press point so the first held frame doesn't measure from
            // where the last press ended.
            oldMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            veryFirstTouch = 0;
            LeanTween.cancel(this.gameObject);
            LeanTween.moveLocalY(this.gameObject, initPosY, 0.3f);
        }

        if (hasAnim)
            animTimer += 0.016f;

        // Example: with a duration of 0.1, a new frame shows on every seventh animated Update,
        // since 7 × 0.016 = 0.112 is the first sum above 0.1. The current frame is applied before
        // PlayNextFrame advances it.
        if (animTimer > animDuration)
        {
            animTimer = 0;
            int totalSprites = StoreSprites.Instance.animations[animIndex].sprites.Length;
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = StoreSprites.Instance.animations[animIndex].GetCurrentFrame();
            transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = StoreSprites.Instance.animations[animIndex].GetCurrentFrame();
            StoreSprites.Instance.animations[animIndex].PlayNextFrame();
            spriteIndex++;
        }

        // Past a score of 40, speed climbs 0.00016 per frame up to a cap of 0.9; from 0.5 that
        // takes 2500 frames.
        angle += speed;
        if (ScoreManager.score > 40)
            speed += 0.00016f;
        if (speed > 0.9f)
            speed = 0.9f;
        if (spawnDelay < 0.4f)
            spawnDelay = 0.4f;

        if (ScoreManager.score > moveDelay)
        {
            if (ScoreManager.score > moveDelay + 12)
                moveDelay = ScoreManager.score + 12;
        }

        Obstacle obsScript = null;

        spawnTimer += 0.016f;
        if (spawnTimer > spawnDelay)
        {
            spawnTimer = 0;

            // When the counter runs out, a new rotation type is drawn unless the last cycle
            // changed it. A changed type takes effect at once, but this tick spawns nothing and
            // skips the mode step; the timer restarts at a quarter of spawnDelay, so the next
            // spawn comes 0.75 × spawnDelay later. lastChange then stays set until the next cycle,
            // which keeps the type, clears the flag and advances the mode.
            if (nextCounter < 0)
            {
                nextCounter = Random.Range(5, 10);
                if (!lastChange)
                    ran = Random.Range(0, 3);

                if (lastType != ran || lastChange)
                {
                    if (!lastChange)
                    {
                        lastType = ran;
                        lastChange = true;
                        spawnTimer = spawnDelay * 0.25f;
                        return;
                    }
                    else
                    {
                        lastChange = false;
                        lastType = ran;
                    }
                }

                int doRandomize = Random.Range(0, 30);

                // nextMode starts at 0, so the modes cycle through DifficultyMode values 1, 2, 0,
                // 1 and so on. Entering BULLET resets bulletNo.
                mode = (DifficultyMode)((nextMode += 1) % 3);
                if (mode == DifficultyMode.BULLET)
                    Instance.bulletNo = 0;
            }

            var go = ObjectPool.Get.Object(obs, obs.transform.parent, obsList);
            obsScript = go.GetComponent<Obstacle>();

            obsScript.gameObject.SetActive(true);
            if (!Manager.Instance.wasInTutorial)
                obsScript.angle = 140f;
            else
                obsScript.angle = 90;
            // speed is a float copied at spawn, so later speed increases only reach obstacles
            // spawned afterwards.
            obsScript.speed = speed;
            obsScript.origin = origin;
            obsScript.radius = radius;

            // Type 2 picks by nextCounter's parity before the decrement, so consecutive obstacles
            // alternate between CW and ACW.
            if (lastType == 0) obsScript.rot = OBS_ROT.CW;
            else if (lastType == 1) obsScript.rot = OBS_ROT.ACW;
            else if (lastType == 2) obsScript.rot = nextCounter % 2 == 0 ? OBS_ROT.CW : OBS_ROT.ACW;

            nextCounter -= 1;

            obsScript.RandomObs(obsScript.transform);
            spawnAngle += diffAngle;
        }

        // bulletTimer keeps running even without ammo, so the first shot after an ammo pickup can
        // fire on the very next frame.
        bulletTimer += 0.016f;
        if (bulletTimer > bulletCooldown && gotBullet)
        {
            bulletTimer = 0;

            // Each bullet is a new instance launched straight up at 14 units per second and
            // destroyed after 0.7 seconds.
            var bulletRef = Instantiate(bullet, bullet.transform.parent);
            bulletRef.SetActive(true);
            bulletRef.transform.position = transform.position;
            bulletRef.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 14);
            Destroy(bulletRef, 0.7f);

            // The sound isn't restarted while it's still playing, so rapid shots don't cut it off.
            if (!SoundManager.Instance.bullet.isPlaying)
                SoundManager.Instance.PlaySound(SoundManager.Instance.bullet);
        }

        // The player moves by 1.1 times the pointer's world-space X change since last frame;
        // pointer 0.5 to 1.0 gives +0.55. The move is lerped 88% toward the target only when that
        // target is strictly inside -3 to 3. Otherwise the frame's movement is dropped, not
        // clamped, while oldMousePosition still advances.
        if (Input.GetMouseButton(0))
        {
            Vector3 updatedPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 tempPos = transform.localPosition;

            tempPos.x -= (oldMousePosition.x - updatedPosition.x) * 1.1f;
            Vector3 clampedPosition = tempPos;
            if (Tutorial.Instance)
            {
                // The tutorial ring follows the drag at 100.1 times the world delta, clamped to
                // ±225 in its local X.
                Tutorial.Instance.ring.transform.localPosition = new Vector3(Mathf.Clamp(Tutorial.Instance.ring.transform.localPosition.x - (oldMousePosition.x - updatedPosition.x) * 100.1f, -225, 225), Tutorial.Instance.ring.transform.localPosition.y, Tutorial.Instance.ring.transform.localPosition.z);
            }

            oldMousePosition = updatedPosition;
            if (clampedPosition.x > -3 && clampedPosition.x < 3)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, clampedPosition, 0.88f);
            }
        }
    }
    /// <summary>
    /// Spawns an untagged copy with its collider off, so it can't trigger another pickup, at the
    /// collected object's pose. It shrinks toward half scale over 0.5 seconds and is destroyed when
    /// its 0.3-second fade ends, cutting the shrink short.
    /// </summary>
    void CollectAnimation(GameObject go)
    {
        GameObject temp = Instantiate(go);
        temp.tag = "Untagged";
        temp.SetActive(true);
        temp.transform.localScale = go.transform.localScale;
        temp.transform.position = go.transform.position;
        temp.transform.rotation = go.transform.rotation;

        temp.GetComponent<BoxCollider2D>().enabled = false;
        LeanTween.scale(temp, new Vector3(0.5f, 0.5f, 1), 0.5f);
        LeanTween.alpha(temp, 0, 0.3f).setOnComplete((object success) =>
        {
            Destroy(temp);
        });
    }
    [HideInInspector]
    public int lastScoreForShield;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Obstacle") || col.CompareTag("BrokenObstacle"))
        {
            // Without a shield, a hit tints the sprite green, hides the player, plays the
            // explosion in the obstacle colour and schedules Restart one second later.
            if (!gotShield)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(0, 1, 0, 1);
                SoundManager.Instance.PlayExplodeSound();
                Camera.main.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f, 0.002f);
                this.gameObject.SetActive(false);
                rb2d.velocity = Vector2.zero;
                deadExplosion.transform.position = this.transform.position;
                deadExplosion.startColor = StoreSprites.Instance.GetObsColor();
                // Switched off and back on so the explosion replays even if it was still active
                // from before.
                deadExplosion.gameObject.SetActive(false);
                deadExplosion.gameObject.SetActive(true);

                Invoke("Restart", 1);
            }
            else if (gotShield)
            {
                // With a shield, the piece that was hit is hidden instead. A piece named "1" or
                // "2" also hides sibling 3 or 4 of its parent. The shield is used up, its pulse
                // tween cancelled and the break effect placed 2.5 units to one side of the piece,
                // chosen by whether its sprite is named "6", and rotated 180° from it.
                Instance.lastScoreForShield = ScoreManager.score;
                SoundManager.Instance.PlaySound(SoundManager.Instance.shieldBreak);
                col.gameObject.SetActive(false);
                if (col.gameObject.name == "1")
                    col.transform.parent.GetChild(3).gameObject.SetActive(false);
                else if (col.gameObject.name == "2")
                    col.transform.parent.GetChild(4).gameObject.SetActive(false);
                shield.SetActive(false);
                LeanTween.cancel(shield.transform.GetChild(0).gameObject);
                gotShield = false;

                brokenParticle.gameObject.SetActive(false);
                brokenParticle.gameObject.SetActive(true);
                brokenParticle.startColor = StoreSprites.Instance.GetObsColor();

                if (col.GetComponent<SpriteRenderer>().sprite.name == "6")
                    brokenParticle.transform.parent.position = col.transform.position - new Vector3(2.5f, 0, 0);
                else
                    brokenParticle.transform.parent.position = col.transform.position + new Vector3(2.5f, 0, 0);

                brokenParticle.transform.parent.eulerAngles = new Vector3(0, 0, col.transform.eulerAngles.z + 180);
            }
        }

        if (col.CompareTag("Star"))
        {
            starCollectParticle.transform.position = col.transform.position;

            // The star is swapped for an untagged, collider-less copy that flies to starUI on
            // eased X and Y tweens, shrinking after a 0.15-second delay. On arrival the copy is
            // destroyed and starUI pops from 1.2 back to 1.
            GameObject temp = Instantiate(col.gameObject);
            temp.tag = "Untagged";
            temp.SetActive(true);
            col.gameObject.SetActive(false);
            temp.transform.localScale = col.transform.localScale;
            temp.transform.position = col.transform.position;
            temp.transform.rotation = col.transform.rotation;

            temp.GetComponent<BoxCollider2D>().enabled = false;
            LeanTween.scale(temp, new Vector3(0.01f, 0.01f, 1), 0.5f).setDelay(0.15f);
            LeanTween.moveX(temp, starUI.transform.position.x, 0.5f).setEase(LeanTweenType.easeInOutQuad);
            LeanTween.moveY(temp, starUI.transform.position.y, 0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete((object success) =>
            {
                Destroy(temp);
                starUI.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                LeanTween.scale(starUI, new Vector3(1, 1, 1), 0.15f).setEase(LeanTweenType.easeInOutBounce);
            });
            // Raised on contact, before the fly-in animation finishes.
            Manager.RubyScoreIncreaseEvent();
        }

        if (col.CompareTag("Ammo"))
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.ammoCollect);
            // Stays true until the player passes a score collider whose mode is NORMAL or
            // HORIZONTAL.
            gotBullet = true;
                CollectAnimation(col.gameObject);
            col.gameObject.SetActive(false);
        }
        if (col.CompareTag("Shield"))
        {
            col.gameObject.SetActive(false);
            shield.SetActive(true);
            SoundManager.Instance.PlaySound(SoundManager.Instance.shield);
            // Looping grow-and-fade pulse, cancelled when the shield breaks.
            LeanTween.scale(shield.transform.GetChild(0).gameObject, new Vector3(1.6f, 1.6f, 1), 0.5f).setLoopClamp();
            LeanTween.alpha(shield.transform.GetChild(0).gameObject, 0f, 0.5f).setLoopClamp();
            gotShield = true;
        }
    }

    private void Restart()
    {
        Manager.GameOverEvent();
    }

    public float counter;
    /// <summary>
    /// Leaving an obstacle resets the sprite tint to white. Leaving a score collider raises the
    /// score, and its Obstacle mode decides whether held ammo is dropped.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Obstacle"))
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }

        if (col.CompareTag("ScoreCollider"))
        {
            if (col.GetComponent<Obstacle>().mode == DifficultyMode.NORMAL || col.GetComponent<Obstacle>().mode == DifficultyMode.HORIZONTAL)
                gotBullet = false;

            Manager.ScoreIncreaseEvent();
        }
    }

    public bool gotBullet;
    public ParticleSystem deadExplosion;
    public ParticleSystem starCollectParticle;
    public ParticleSystem brokenParticle, miniBrokeParticle;
    //Star Shield
    public GameObject shield, starUI;
    float bulletTimer;

    /// <summary>
    /// Set on shield pickup and cleared when a hit uses it up. OnTriggerEnter2D checks it to decide
    /// whether an obstacle kills the player.
    /// </summary>
    [HideInInspector]
    public bool gotShield;

    public PlayerParticle playerParticle;
    int ran;
    /// <summary>
    /// Set when a cycle picks a new rotation type and cleared by the following cycle; ran keeps the
    /// drawn type (0–2) between them.
    /// </summary>
    bool lastChange;
}
