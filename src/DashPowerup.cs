/// <summary>
/// One-shot pickup that grants the dash ability. Start hides the hint renderer. The first
/// PlayerController to enter the trigger plays the pickup sound, reveals the hint, sets canDash and
/// starts a coroutine that destroys this GameObject one second later.
/// </summary>
[System.Serializable]
public class DashPowerup : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject hiddenHint;

    private UnityEngine.AudioSource audioSrc;

    /// <summary>
    /// Cleared on the first pickup, so entries during the one-second delay before destruction don't
    /// replay the sound or grant the ability again.
    /// </summary>
    private bool isActive;

    public DashPowerup()
    {
        this.isActive = true;
    }

    public virtual void Start()
    {
        ((UnityEngine.Renderer) this.hiddenHint.GetComponentInChildren(typeof(UnityEngine.Renderer))).enabled = false;
        this.audioSrc = ((UnityEngine.AudioSource) this.GetComponent(typeof(UnityEngine.AudioSource)));
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider aCollider)
    {
        if (!this.isActive)
        {
            return;
        }
        PlayerController controller = (PlayerController) aCollider.gameObject.GetComponent(typeof(PlayerController));
        if (controller)
        {	
            this.isActive = false;
            this.audioSrc.Play();
            ((UnityEngine.Renderer) this.hiddenHint.GetComponentInChildren(typeof(UnityEngine.Renderer))).enabled = true;
            controller.canDash = true;

            this.StartCoroutine_Auto(this.DelayedDeath());
        }
    }

    public virtual System.Collections.IEnumerator DelayedDeath()
    {
        yield return new UnityEngine.WaitForSeconds(1);

        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void Main()
    {
    }
}
