/// <summary>
/// Picks which of the clips named run, idle and jump plays on the player model, based on the
/// isRunning and isJumping flags that PlayerController sets each frame.
/// </summary>
[System.Serializable]
public class PlayerAnimations : UnityEngine.MonoBehaviour
{
    public bool isRunning;

    public bool isJumping;

    public UnityEngine.GameObject playerModel;

    public float runAnimSpeed;

    private UnityEngine.Animation anims;

    public PlayerAnimations()
    {
        this.runAnimSpeed = 0.1F;
    }

    public virtual void Start()
    {
        this.anims = ((UnityEngine.Animation) this.playerModel.GetComponent(typeof(UnityEngine.Animation)));
        this.anims["run"].wrapMode = UnityEngine.WrapMode.Loop;
        this.anims["idle"].wrapMode = UnityEngine.WrapMode.Loop;
        // ClampForever holds the last jump frame for as long as the player stays airborne.
        this.anims["jump"].wrapMode = UnityEngine.WrapMode.ClampForever;
        // Multiplies the clip's own speed, so with the default of 0.1 a clip authored at speed 1
        // plays at one tenth.
        this.anims["run"].speed *= this.runAnimSpeed;
    }

    public virtual void Update()
    {
        // Jumping outranks running. Play is called only when the wanted clip isn't already
        // playing, so no clip restarts every frame.
        if (this.isJumping)
        {
            if (!this.anims.IsPlaying("jump"))
            {
                this.anims.Play("jump");
            }
        }
        else
        {
            if (this.isRunning)
            {
                if (!this.anims.IsPlaying("run"))
                {
                    this.anims.Play("run");
                }
            }
            else
            {
                if (!this.anims.IsPlaying("idle"))
                {
                    this.anims.Play("idle");
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
