/*
 * Drives the player avatar. `FixedUpdate` turns touch-control input into one-cell steps. `Update`
 * reads shared state on `GameManager.instance` each frame to show the shield, apply revives, death
 * and level-ups, and refresh the level text. Health, shields, speed, level and the alive flag all
 * live on `GameManager`, so Player mostly changes that shared state and plays matching audio and
 * animation. Other components call the public methods to deal damage, freeze or teleport. Each
 * timed effect is a coroutine that swaps a material, toggles an effect object and later restores
 * defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Player : Movement
{
    public GameObject touchControls;
    private Text playerLevelText;

    public GameObject effectShield, effectSleep;
    public GameObject effectSpeed, effectRevive, effectLevelUp;
    public GameObject effectHeal, effectTeleport, effectFrozen;

    private SpriteRenderer playerSpriteRenderer;
    private Animator playerAnimator;

    public Material materialDefault;
    public Material materialShaderHit;
    public Material materialShaderRevive;
    public Material materialShaderLevelUp;
    public Material materialShaderHeal;
    public Material materialShaderFrozen;

    public AudioClip[] hankSoundHappy, hankSoundHurt, hankSoundDeath;
    public AudioClip hankSoundSnore;
    public AudioClip hankSoundLevelUp;
    public AudioClip effectSoundFrozen;
    public AudioClip itemSoundShieldDown;
    public AudioClip itemSoundRevive;
    public AudioClip soundPSwitch;

    /// <summary>
    /// Scales damage when `PlayerTakeDamage` is called with `useMultiplier`: `damageDelt` 2 removes
    /// 20 health. Traps pass false and remove exactly their damage.
    /// </summary>
    private int enemyDamageMultiplier = 10;

    /// <summary>
    /// Gate on choosing new steps, separate from the inherited `canMove`. It is cleared while
    /// asleep, dying or entering the exit portal.
    /// </summary>
    private bool playerCanMove = true;
    public bool mobileNavPressed;
    /// <summary>
    /// Read in `Walk` as 0 up, 1 right, 2 down, 3 left; any other value adds no step.
    /// </summary>
    public int mobileNavDirection;

    /// <summary>
    /// Latches once the death sequence starts. `Update` keeps seeing health at or below zero every
    /// frame and would otherwise start the coroutine again.
    /// </summary>
    private bool playDeathAnim;


    void Awake() {
        playerLevelText = GameObject.Find("PlayerLevel").GetComponent<Text>();

        playerSpriteRenderer = transform.FindChild("PlayerAvatar").GetComponent<SpriteRenderer>();
        playerAnimator = transform.FindChild("PlayerAvatar").GetComponent<Animator>();
    }

    void Update() {
        // Pause the game when transition menu is on
        if (GameManager.instance.showTransitionMenu)
            canMove = false;
        else
            canMove = true;

        // Update the Player HUD level UI
        playerLevelText.text = GameManager.instance.playerLevel.ToString();

        if (GameManager.instance.playerShields > 0)
            effectShield.SetActive(true);
        else
            effectShield.SetActive(false);

        // Revives are spent before death is considered. One revive restores full base health, so
        // the death branch runs only when no revives are left.
        if (GameManager.instance.playerHealth <= 0) {
            if (GameManager.instance.playerRevives > 0) {
                AudioManager.instance.PlaySingle(true, itemSoundRevive, 4);
                TriggerReviveEffect();
                GameManager.instance.playerRevives -= 1;
                GameManager.instance.playerHealth = GameManager.instance.playerHealthBase;
            }
            else if (!playDeathAnim) {
                playDeathAnim = true;
                StartCoroutine(PlayerDeadAnimation());
            }
        }

        // Levels up at most once per frame. 130 minirls against a threshold of 100 leaves 30; a
        // surplus still at or above the threshold levels up again next frame.
        if (GameManager.instance.playerMinirls >= GameManager.instance.playerLevelUpAmount) {
            // Level up the player.
            TriggerLevelUpEffect();
            GameManager.instance.playerLevel += 1;
            GameManager.instance.playerMinirls -= GameManager.instance.playerLevelUpAmount;
            // Passes false so the heal shader does not replace the level-up shader that
            // `TriggerLevelUpEffect` just set.
            TriggerHealEffect(false);
            GameManager.instance.playerHealth = GameManager.instance.playerHealthBase;
        }
    }

    void FixedUpdate() {
        Walk();
    }

    public void Walk() {
        touchControls.SetActive(true);  // Enable touch controls

        // A new direction is taken only once the previous target cell is reached, so steps are
        // whole cells. A glide already in progress still finishes when `playerCanMove` is false.
        if (transform.position == pos && playerCanMove) {
            #region Using Mobile Controls
            if (mobileNavPressed) {
                if (mobileNavDirection == 0) {
                    pos += Vector3.up;
                }
                else if (mobileNavDirection == 1) {
                    pos += Vector3.right;
                }
                else if (mobileNavDirection == 2) {
                    pos += Vector3.down;
                }
                else if (mobileNavDirection == 3) {
                    pos += Vector3.left;
                }
            }
            #endregion
        }

        // Performs the movement. Time.deltaTime helps normalize the speed
        if (CheckIfWalkable(pos.x, pos.y)) {
            // Uses the shared `GameManager` `playerSpeed` instead of the inherited `speed`, so
            // speed buffs and freezes take effect here.
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * GameManager.instance.playerSpeed);
        } else {
            // if not walkable, set move position to current position.
            pos = transform.position;
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        // If player collides with exit button, spawn the exit portal
        if (other.gameObject.CompareTag("ExitButton")) {
            StartCoroutine(CollideExitButton(other, 0f));
        }

        // If player collides with exit portal - progress to finish world level
        if (other.gameObject.CompareTag("Exit")) {
            StartCoroutine(CollideExitPortal(0.5f));
        }
    }

    IEnumerator CollideExitButton(Collider2D other, float delay) {

        AudioManager.instance.PlaySingle(true, soundPSwitch, 3);        // Play puzzle switch sound

        Animator buttonAnim = other.gameObject.GetComponent<Animator>();
        CircleCollider2D buttonCollider = other.gameObject.GetComponent<CircleCollider2D>();
        // Disabling the button's collider first keeps a second trigger from spawning another
        // portal.
        buttonCollider.enabled = false;

        GameManager.instance.SpawnExitPortal();

        yield return new WaitForSeconds(delay);
        buttonAnim.SetBool("ifPortalButtonActivated", true);
    }

    IEnumerator CollideExitPortal(float delay) {
        // Input is frozen and speed reset to base so an active buff does not carry over. After the
        // delay the world advances and input is enabled again.
        playerCanMove = false;
        GameManager.instance.playerSpeed = GameManager.instance.playerSpeedBase;

        yield return new WaitForSeconds(delay);
        GameManager.instance.ProgressWorldSubworld();
        playerCanMove = true;
    }

    public void PlayerHappy() {
        if (GameManager.instance.playerHealth > 0)
            AudioManager.instance.RandomizeSfx(true, hankSoundHappy);                  // Player is happy, play sound
    }

    /// <summary>
    /// A shield absorbs a whole hit of any size, and only the flash and cheeky animation play.
    /// Without one, damage is applied, the hit animation triggers and `statTotalHits` is counted.
    /// The hurt sound checks health before this hit lands.
    /// </summary>
    public void PlayerTakeDamage(bool useMultiplier, int damageDelt) {

        if (GameManager.instance.playerHealth > 0)  // Don't play the sound when the player is dead
            AudioManager.instance.RandomizeSfx(true, hankSoundHurt);                    // Player gets hurt sound
        StartCoroutine(TriggerShader(materialShaderHit, 0.2f));     // Trigger the Gameboy Flash Shader

        if (GameManager.instance.playerShields > 0) {
            // If a shield is active, play the shield down sound and lose a shield
            AudioManager.instance.PlaySingle(true, itemSoundShieldDown, 4);
            GameManager.instance.playerShields -= 1;

            playerAnimator.SetTrigger("ifPlayerCheeky");
        }
        else {
            // If no shield is active, take damage and play hit animation
            if (useMultiplier)
                GameManager.instance.playerHealth -= (damageDelt * enemyDamageMultiplier);
            else
                GameManager.instance.playerHealth -= (damageDelt);

            playerAnimator.SetTrigger("ifPlayerHit");

            if (GameManager.instance.playerAlive)
                Handheld.Vibrate();                                         // Vibrate the device

            GameManager.instance.statTotalHits++;                           // Total Hits stat
        }
    }

    /// <summary>
    /// Sound, animation and the input block start at once, but `playerAlive` turns false only 2
    /// seconds later.
    /// </summary>
    public IEnumerator PlayerDeadAnimation() {
        AudioManager.instance.RandomizeSfx(true, hankSoundDeath);

        playerAnimator.SetTrigger("ifPlayerDead");
        playerCanMove = false;
        yield return new WaitForSeconds(2f);
        GameManager.instance.playerAlive = false;
    }

    /// <summary>
    /// Swaps the avatar material for `delay` seconds, then restores `materialDefault` rather than
    /// whatever material was set before.
    /// </summary>
    public IEnumerator TriggerShader(Material mat, float delay) {
        playerSpriteRenderer.material = mat;
        yield return new WaitForSeconds(delay);
        playerSpriteRenderer.material = materialDefault;
    }

    /// <summary>
    /// Ends by restoring `playerSpeedBase` rather than subtracting `amount`, so any other speed
    /// change still running ends too. A base of 3 with `amount` 2 runs at 5 for `time` seconds,
    /// then returns to 3.
    /// </summary>
    public IEnumerator SpeedBuff(float amount, float time) {
        // Start the Hit shader, increase the efffect, wait x seconds, disable effect, reset speed
        StartCoroutine(TriggerShader(materialShaderHit, 0.5f));
        GameManager.instance.playerSpeed += amount;
        effectSpeed.SetActive(true);

        yield return new WaitForSeconds(time);

        effectSpeed.SetActive(false);
        GameManager.instance.playerSpeed = GameManager.instance.playerSpeedBase;
    }

    public void TriggerSpeedBuff(float amount, float time) {
        StartCoroutine(SpeedBuff(amount, time));
    }

    /// <summary>
    /// Sleep blocks new steps for `time` seconds through `playerCanMove`.
    /// </summary>
    public IEnumerator MusicWave(float time) {

        AudioManager.instance.PlaySingle(true, hankSoundSnore, 3);  //Snore sfx

        // Disable Player movement
        playerAnimator.SetTrigger("ifPlayerSleep");
        effectSleep.SetActive(true);
        playerCanMove = false;

        // Enable Player movement
        yield return new WaitForSeconds(time);

        effectSleep.SetActive(false);
        playerCanMove = true;
    }

    public void TriggerMusicWave(float time) {
        StartCoroutine(MusicWave(time));
    }

    /// <summary>
    /// Both `transform` and `pos` are set, so `Walk` does not glide back toward the old target.
    /// </summary>
    public void TriggerBlackHole() {
        // Teleport effect at Origin
        Instantiate(effectTeleport, transform.position, effectTeleport.transform.rotation);

        Vector3 newPosition = ReturnRandomPosition();

        transform.position = newPosition;
        pos = newPosition;

        // Teleport effect at new position
        Instantiate(effectTeleport, transform.position, effectTeleport.transform.rotation);
    }

    public IEnumerator ReviveEffect() {
        StartCoroutine(TriggerShader(materialShaderRevive, 1f));        // Trigger shader
        effectRevive.SetActive(true);                                   // Enable effect
        yield return new WaitForSeconds(2f);                            // Wait
        effectRevive.SetActive(false);                                  // Disable effect
    }

    public void TriggerReviveEffect() {
        StartCoroutine(ReviveEffect());
    }

    public IEnumerator LevelUpEffect() {
        AudioManager.instance.PlaySingle(true, hankSoundLevelUp, 0);    // Audio effect

        StartCoroutine(TriggerShader(materialShaderLevelUp, 1f));       // Trigger shader
        effectLevelUp.SetActive(true);                                  // Enable effect
        yield return new WaitForSeconds(2f);                            // Wait
        effectLevelUp.SetActive(false);                                 // Disable effect
    }

    public void TriggerLevelUpEffect() {
        StartCoroutine(LevelUpEffect());
    }

    /// <summary>
    /// With `enableShader` false, only the heal effect object is shown.
    /// </summary>
    public IEnumerator HealEffect(bool enableShader) {
        if (enableShader)
            StartCoroutine(TriggerShader(materialShaderHeal, 0.5f));    // Trigger Gameboy Flash Shader

        effectHeal.SetActive(true);                                     // Enable effect
        yield return new WaitForSeconds(1f);                            // Wait
        effectHeal.SetActive(false);                                    // Disable effect
    }

    public void TriggerHealEffect(bool enabledShader) {
        StartCoroutine(HealEffect(enabledShader));
    }

    /// <summary>
    /// Mirrors `SpeedBuff` with a reduction. The shader lasts the whole `time`, and speed is reset
    /// to base at the end; `TrapFrozen`'s 2 for 5 s takes a base of 3 down to 1.
    /// </summary>
    public IEnumerator FrozenEffect(float amount, float time) {
        AudioManager.instance.PlaySingle(true, effectSoundFrozen, 4);   // Play audio effect

        StartCoroutine(TriggerShader(materialShaderFrozen, time));      // Trigger Shader
        effectFrozen.SetActive(true);                                   // Enable effect
        GameManager.instance.playerSpeed -= amount;                     // Lower player speed

        yield return new WaitForSeconds(time);                          // Wait

        effectFrozen.SetActive(false);                                  // Disable effect
        GameManager.instance.playerSpeed = GameManager.instance.playerSpeedBase;            // Reset player speed
    }

    public void TriggerFrozenEffect(float amount, float time) {
        StartCoroutine(FrozenEffect(amount, time));
    }
}
