/// <summary>
/// Goal trigger. Start hides the hint renderer. Each PlayerController entry plays this object's
/// sound, shows the hint, starts the player's Win coroutine, and hides the hint again five seconds
/// later.
/// </summary>
[System.Serializable]
public class Winbox : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject hiddenHint;

    private UnityEngine.AudioSource audioSrc;

    public Winbox()
    {
    }

    public virtual void Start()
    {
        ((UnityEngine.Renderer) this.hiddenHint.GetComponentInChildren(typeof(UnityEngine.Renderer))).enabled = false;
        this.audioSrc = ((UnityEngine.AudioSource) this.GetComponent(typeof(UnityEngine.AudioSource)));
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider aCollider)
    {
        PlayerController controller = (PlayerController) aCollider.gameObject.GetComponent(typeof(PlayerController));
        if (controller)
        {	
            this.audioSrc.Play();
            ((UnityEngine.Renderer) this.hiddenHint.GetComponentInChildren(typeof(UnityEngine.Renderer))).enabled = true;
            // Win sends the player back to the first checkpoint after three seconds, which is
            // before the hint hides at five seconds.
            controller.StartCoroutine_Auto(controller.Win());

            this.StartCoroutine_Auto(this.DelayedHide());
        }
    }

    public virtual System.Collections.IEnumerator DelayedHide()
    {
        yield return new UnityEngine.WaitForSeconds(5);
        ((UnityEngine.Renderer) this.hiddenHint.GetComponentInChildren(typeof(UnityEngine.Renderer))).enabled = false;
    }

    public virtual void Main()
    {
    }
}
