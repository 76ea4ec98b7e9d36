/// <summary>
/// Platform that sinks once the player stands on it: it turns sinkColor and moves down at sinkSpeed
/// until it has dropped sinkAmount. If the player enters the trigger while grounded, sinking starts
/// at once. If the player enters while airborne, a waiting flag is set and OnTriggerStay starts
/// sinking once the player's GroundDetector reports ground. Start records the platform's position
/// and colour and registers with resetCheckpoint, whose Reset puts the platform back when the
/// player respawns there.
/// </summary>
[System.Serializable]
public class SinkingGround : UnityEngine.MonoBehaviour
{
    public float sinkAmount;

    public UnityEngine.Color sinkColor;

    public float sinkSpeed;

    public Checkpoint resetCheckpoint;

    private UnityEngine.Vector3 originalPos;

    private float sunkDist;

    private UnityEngine.Color originalColor;

    private bool isSinking;

    private bool isResetting;

    private bool isWaitingForPlayerLanding;

    public SinkingGround()
    {
        this.sinkAmount = 5;
        this.sinkSpeed = 0.5F;
    }

    public virtual void Start()
    {
        // Only the first child renderer's colour is saved, and Reset applies that colour to every
        // child renderer.
        this.originalColor = ((UnityEngine.Renderer) this.GetComponentInChildren(typeof(UnityEngine.Renderer))).material.color;
        this.originalPos = this.transform.position;
        this.resetCheckpoint.AddResettable(this);
    }

    public virtual void SetColor(UnityEngine.Color aColor)
    {
        UnityEngine.Component[] renderers = this.GetComponentsInChildren(typeof(UnityEngine.Renderer));
        for (int i = 0; i < renderers.Length; i++)
        {
            UnityEngine.Component render = renderers[i];
            ((UnityEngine.Renderer) render).material.color = aColor;
        }
    }

    public virtual void Reset()
    {
        // StartSinking returns early while this flag is set, so no sink can begin partway through
        // a reset.
        this.isResetting = true;
        this.SetColor(this.originalColor);
        this.isSinking = false;
        this.transform.position = this.originalPos;
        this.sunkDist = 0;

        this.isResetting = false;
    }

    public virtual void Update()
    {
        if (this.isSinking)
        {
            // The last step can overshoot the limit: with sinkAmount 5, sunkDist 4.995 and a step
            // of 0.01, the total reaches 5.005.
            if (this.sunkDist < this.sinkAmount)
            {
                // sinkSpeed is in units per second, so the default 0.5 takes ten seconds to drop
                // the default sinkAmount of 5.
                float move = this.sinkSpeed * UnityEngine.Time.deltaTime;
                this.sunkDist += move;
                UnityEngine.Vector3 pos = this.transform.position;
                pos.y = pos.y - move;

                this.transform.position = pos;
            }
        }
    }

    public virtual void StartSinking()
    {
        if (this.isSinking || this.isResetting)
        {
            return;
        }
        this.isSinking = true;
        this.SetColor(this.sinkColor);
        this.sunkDist = 0F;
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider aCollider)
    {
        if (this.isSinking)
        {
            return;
        }
        PlayerController controller = (PlayerController) aCollider.gameObject.GetComponent(typeof(PlayerController));
        if (controller)
        {
            if (controller.IsGrounded())
            {
                this.StartSinking();
            }
            else
            {
                // Set when the player arrives in the air, so a jump onto the platform sinks it
                // only after landing.
                this.isWaitingForPlayerLanding = true;
            }
        }
    }

    public virtual void OnTriggerStay(UnityEngine.Collider aCollider)
    {
        if (!this.isWaitingForPlayerLanding)
        {
            return;
        }
        if (this.isSinking)
        {
            return;
        }

        PlayerController controller = (PlayerController) aCollider.gameObject.GetComponent(typeof(PlayerController));
        if (controller)
        {
            if (controller.IsGrounded()) 
            {
                this.StartSinking();
                this.isWaitingForPlayerLanding = false;
            }
        }
    }

    public virtual void Main()
    {
    }
}
