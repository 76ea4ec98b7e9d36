/// <summary>
/// Moves a side-view character along x with a CharacterController, handling walking, held dashes,
/// jumps with eased gravity, death and respawn. Update calls HandleMoveInput each frame unless
/// isDead is set, then pins z to 0. Lava starts Die and Winbox starts Win as coroutines on this
/// component. Both set isDead, wait, and then call Respawn, which moves the player to
/// lastCheckpoint's spawn point and resets that checkpoint's sinking ground.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(PlayerAnimations))]
[UnityEngine.RequireComponent(typeof(UnityEngine.CharacterController))]
public class PlayerController : UnityEngine.MonoBehaviour
{
    public float fallSpeed;

    public float movementSpeed;

    public float dashMultiplier;

    public float rotationSpeed;

    public UnityEngine.Vector3 lookDir;

    public float jumpSpeed;

    public float dashDuration;

    public Checkpoint lastCheckpoint;

    public bool canDash;

    private UnityEngine.AudioSource audioSrc;

    private UnityEngine.CharacterController charController;

    private PlayerAnimations playerAnims;

    public UnityEngine.AudioClip dashSound;

    public UnityEngine.AudioClip jumpSound;

    public UnityEngine.AudioClip dieSound;

    public UnityEngine.AudioClip winSound;

    public UnityEngine.GameObject playerModel;

    public GroundDetector groundDetector;

    public UnityEngine.GameObject deathEffect;

    public UnityEngine.GameObject dashEffect;

    /// <summary>
    /// Vertical speed added to movement while airborne. A jump sets it to jumpSpeed, and each
    /// airborne frame eases it toward -fallSpeed.
    /// </summary>
    private float airYSpeed;

    private bool isDashing;

    private float lastDashStartTime;

    /// <summary>
    /// Dash direction. It is kept from the last frame with horizontal input and is frozen while
    /// dashing, so a dash with no input goes the way the player last walked.
    /// </summary>
    private UnityEngine.Vector3 lastMoveDir;

    private bool isDead;

    private Checkpoint firstCheckpoint;

    /// <summary>
    /// Time the jump sound last played; the sound plays at most once per 0.2 seconds.
    /// </summary>
    private float lastJumpPlay;

    public PlayerController()
    {
        this.fallSpeed = 5.0F;
        this.movementSpeed = 5;
        this.dashMultiplier = 10;
        this.rotationSpeed = 1;
        this.lookDir = new UnityEngine.Vector3(-1, -1, 0);
        this.jumpSpeed = 2;
        this.dashDuration = 0.5F;
        this.lastDashStartTime = -1000;
        this.lastMoveDir = new UnityEngine.Vector3(1, 0, 0);
        this.lastJumpPlay = -1000;
    }

    public virtual void Start()
    {
        this.charController = ((UnityEngine.CharacterController) this.GetComponent(typeof(UnityEngine.CharacterController)));
        this.playerAnims = ((PlayerAnimations) this.GetComponent(typeof(PlayerAnimations)));
        this.audioSrc = ((UnityEngine.AudioSource) this.GetComponent(typeof(UnityEngine.AudioSource)));
        this.deathEffect.renderer.enabled = false;
        ((UnityEngine.ParticleEmitter) this.deathEffect.GetComponent(typeof(UnityEngine.ParticleEmitter))).emit = false;
        ((UnityEngine.ParticleEmitter) this.dashEffect.GetComponent(typeof(UnityEngine.ParticleEmitter))).emit = false;

        this.firstCheckpoint = this.lastCheckpoint;
    }

    public virtual void Update()
    {
        if (UnityEngine.Input.GetButtonDown("Exit"))
        {
            UnityEngine.Application.Quit();
        }

        if (this.isDead)
        {
            return;
        }
        this.HandleMoveInput();

        UnityEngine.Vector3 pos = this.transform.position;
        // Keeps the character on the z = 0 plane after CharacterController moves.
        pos.z = 0;
        this.transform.position = pos;
    }

    public virtual void HandleMoveInput()
    {
        float dirX = UnityEngine.Input.GetAxisRaw("Horizontal");

        // TransformDirection maps the raw axis into world space using this object's rotation.
        // Normalizing makes any nonzero input full speed: an axis value of 0.3 becomes length 1,
        // while zero stays zero.
        UnityEngine.Vector3 moveDir = this.transform.TransformDirection(new UnityEngine.Vector3(dirX, 0, 0));
        moveDir = moveDir.normalized;
        

        if (moveDir.magnitude > 0 && !this.isDashing)
        {
            this.lastMoveDir = moveDir;
        }

        UnityEngine.Vector3 moveVect = new UnityEngine.Vector3();

        // The dash sound plays only on the frame the button is pressed, but the dash lasts as long
        // as the button is held.
        if (UnityEngine.Input.GetButtonDown("Dash"))
        {
            if(this.canDash)
            {
                this.audioSrc.clip = this.dashSound;
                this.audioSrc.Play();
            }
        }

        if (UnityEngine.Input.GetButton("Dash") && this.canDash)
        {
            this.isDashing = true;
            // With the defaults of 5 and 10, a dash moves at 50 units per second, against 5 for
            // walking.
            moveVect = this.lastMoveDir * this.movementSpeed * this.dashMultiplier;
            ((UnityEngine.ParticleEmitter) this.dashEffect.GetComponent(typeof(UnityEngine.ParticleEmitter))).emit = true;
        }
        else
        {
            this.isDashing = false;
            moveVect = moveDir * this.movementSpeed;
            ((UnityEngine.ParticleEmitter) this.dashEffect.GetComponent(typeof(UnityEngine.ParticleEmitter))).emit = false;
        }

        // The airYSpeed > 0 test lets a jump start rising even while the CharacterController still
        // reports being grounded from its last Move.
        if (!this.charController.isGrounded || this.airYSpeed > 0)
        {
            moveVect.y += this.airYSpeed;
            this.playerAnims.isJumping = true;
            // Eases toward -fallSpeed at a rate of 4 per second. With airYSpeed 2, fallSpeed 5 and
            // deltaTime 0.02, the new value is 2 + (-5 - 2) * 0.08 = 1.44.
            this.airYSpeed = UnityEngine.Mathf.Lerp(this.airYSpeed, -this.fallSpeed, UnityEngine.Time.deltaTime * 4);
        }
        else
        {
            this.playerAnims.isJumping = false;
        }

        // Jumps are gated by the GroundDetector, not by CharacterController.isGrounded. Pressing
        // up on the vertical axis jumps, just like the Jump button.
        if(this.groundDetector.onGround)
        {
            this.playerAnims.isJumping = false;
            if(UnityEngine.Input.GetButtonDown("Jump") || UnityEngine.Input.GetAxisRaw("Vertical") > 0)
            {
                if (UnityEngine.Time.time - this.lastJumpPlay > 0.2F)
                {
                    this.audioSrc.clip = this.jumpSound;
                    this.audioSrc.Play();
                    this.lastJumpPlay = UnityEngine.Time.time;
                }
                this.airYSpeed = this.jumpSpeed;
            }
        }

        moveVect *= UnityEngine.Time.deltaTime;

        this.charController.Move(moveVect);


        if(this.isDashing)
        {
            this.playerAnims.isJumping = true;
        }
        else if (UnityEngine.Mathf.Abs(dirX) > 0.01F)
        {
            // Rotates the model, not the controller. At a deltaTime of 0.01 this covers a tenth of
            // the remaining angle toward the move direction per frame.
            this.playerModel.transform.rotation = UnityEngine.Quaternion.Slerp(this.playerModel.transform.rotation, UnityEngine.Quaternion.LookRotation(moveDir, UnityEngine.Vector3.up), UnityEngine.Time.deltaTime*10);

            this.playerAnims.isRunning = true;
        }
        else
        {
            this.playerAnims.isRunning = false;
        }
    }

    public virtual System.Collections.IEnumerator Die()
    {
        this.audioSrc.clip = this.dieSound;
        this.audioSrc.Play();
        this.deathEffect.renderer.enabled = true;
        ((UnityEngine.ParticleEmitter) this.deathEffect.GetComponent(typeof(UnityEngine.ParticleEmitter))).emit = true;
        // While this flag is set, Update skips input until Respawn clears it two seconds later.
        this.isDead = true;
        yield return new UnityEngine.WaitForSeconds(2);

        this.Respawn();
    }

    public virtual void Respawn()
    {
        this.isDashing = false;
        this.airYSpeed = 0;
        this.isDead = false;
        this.deathEffect.renderer.enabled = false;
        ((UnityEngine.ParticleEmitter) this.deathEffect.GetComponent(typeof(UnityEngine.ParticleEmitter))).emit = false;
        // Cleared so no jump is possible until the detector's next physics step re-checks the
        // ground at the new position.
        this.groundDetector.onGround = false;
        this.transform.position = this.lastCheckpoint.spawnPoint.position;
        // Restores every sinking piece registered with the checkpoint the player respawns at.
        this.lastCheckpoint.Reset();
    }

    public virtual void SetCheckpoint(Checkpoint aCheckpoint)
    {
        this.lastCheckpoint = aCheckpoint;
    }

    public virtual bool IsGrounded()
    {
        return this.groundDetector.onGround;
    }

    public virtual System.Collections.IEnumerator Win()
    {
        this.audioSrc.clip = this.winSound;
        this.audioSrc.Play();
        // Pointing back to the first checkpoint makes the respawn after three seconds restart the
        // level.
        this.lastCheckpoint = this.firstCheckpoint;
        this.isDead = true;
        yield return new UnityEngine.WaitForSeconds(3);

        this.Respawn();
    }

    public virtual void Main()
    {
    }
}
