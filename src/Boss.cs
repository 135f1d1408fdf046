/*
 * Drives the final boss, which walks left or right. Each time it enters a layer 11 trigger it
 * reverses, pauses, speeds up by one, drops two spikes through BossSpikes and shakes the camera.
 * Collisions with layer 12 objects cost one health and flash the attac colour for 0.2 s. When
 * health reaches zero, FixedUpdate saves progress, plays effects, triggers a Steam achievement and
 * asks BossSpikes to load the ending scene after a delay.
 */
using UnityEngine;
using Facepunch.Steamworks;
using UnityEngine.SceneManagement;
# pragma warning disable 0618

public class Boss : MonoBehaviour
{
    [SerializeField] public float moveSpeed = 5f;
    public bool moveRight;
    
    [SerializeField] public int health = 5;
    [SerializeField] public float timeAttac = 0.2f;
    public float pivotTime;
    public float moveTime = 1f;

    private Rigidbody2D bossRigidbody;
    private CameraShaker cameraShaker;
    private PlayerController player;

    public bool death;

    [SerializeField] public BossSpikes bossSpikes;

    public Color32 attac;
    public Color32 normal;

    private SpriteRenderer spr;
    private Animator anim;

    public GameObject deathParticle;

    void Start(){
        bossRigidbody = GetComponent<Rigidbody2D>();
        player = FindObjectOfType<PlayerController>();
        cameraShaker = FindObjectOfType<CameraShaker>();
        spr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (moveRight)
        {
            // A negative x scale mirrors the sprite while it moves right.
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // After a reversal moveTime is 0.5, and velocity is left as it was until the timer runs
        // out, which gives a short pause before walking the new way.
        if(moveTime <= 0){
            if (moveRight)
            {
                bossRigidbody.velocity = new Vector2(moveSpeed, bossRigidbody.velocity.y);
            }
            else
            {
                bossRigidbody.velocity = new Vector2(-moveSpeed, bossRigidbody.velocity.y);
            }
        } else {
            
        }

        if(health <= 0)
        {
            // Raises the unlocked level to at least 51 without lowering a higher saved value, then
            // writes the save file.
            if (SaveLoadManager.Instance.openLevel < 51){
                SaveLoadManager.Instance.openLevel = 51;
            }
            SaveLoadManager.Instance.SaveFile();
            Instantiate(deathParticle, gameObject.transform.position, gameObject.transform.rotation);
            if (AudioManager.Instance != null){
                AudioManager.Instance.PlaySound("RedEnemyDeath");
            }
            // Destroy takes effect at the end of the frame, so the calls that follow still run on
            // this object.
            Destroy(gameObject);
            TriggerAchievement();

            bossSpikes.RunWait();
            // Cancels all Invoke calls on the first ProjectileShooting found.
            FindObjectOfType<ProjectileShooting>().CancelInvoke();
            
        }

        if(timeAttac <= 0){
            spr.color = normal;
        }

        // Inside FixedUpdate, Time.deltaTime equals the fixed step, so both timers count down in
        // physics time.
        timeAttac -= Time.deltaTime;
        moveTime -= Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.gameObject.layer == 11){
            // Shakes only while this component is enabled.
            cameraShaker.shouldShake = this.enabled;
            player.VibrationHight();
            bossSpikes.FallSpike();
            moveRight =! moveRight;
            anim.Play("Confuse");
            moveTime = 0.5f;
            moveSpeed++;
        }
    }

    void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.layer == 12){
            health--;
            Destroy(other.gameObject);
            spr.color = attac;
            timeAttac = 0.2f;
        }

        if (other.gameObject.tag == "Player"){
            // Any contact with the player resets health to 100.
            health = 100;
        }
    }

    public void TriggerAchievement(){
        // Does nothing when no Steam client instance exists.
        if (Facepunch.Steamworks.Client.Instance != null)
            {
                Facepunch.Steamworks.Client.Instance.Achievements.Trigger("HERO", true);
                Facepunch.Steamworks.Client.Instance.Stats.StoreStats();
            }
    }
}
