/// <summary>
/// Makes itself the player's respawn point when a PlayerController touches it, by trigger or by
/// collision. It also keeps a list of SinkingGround pieces that register from their own Start
/// through AddResettable. When the player respawns here, Reset restores every registered piece in
/// registration order.
/// </summary>
[System.Serializable]
public class Checkpoint : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform spawnPoint;

    /// <summary>
    /// Reset casts every entry to SinkingGround, so only SinkingGround objects go in this list.
    /// </summary>
    private UnityScript.Lang.Array resettables;

    public Checkpoint()
    {
        this.resettables = new UnityScript.Lang.Array();
    }

    public virtual void AddResettable(SinkingGround aSinkingGround)
    {
        this.resettables.Add(aSinkingGround);
    }

    public virtual void Reset()
    {
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.resettables);

        while (enumerator.MoveNext())
        {
            SinkingGround resettable = (SinkingGround) enumerator.Current;
            resettable.Reset();
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, resettable);
        }
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider aCollider)
    {
        // GetComponent gives null for objects without a PlayerController, so other bodies entering
        // the trigger have no effect.
        PlayerController controller = (PlayerController) aCollider.gameObject.GetComponent(typeof(PlayerController));

        if (controller)
        {
            controller.SetCheckpoint(this);
        }
    }

    public virtual void OnCollisionEnter(UnityEngine.Collision aCollision)
    {
        PlayerController controller = (PlayerController) aCollision.gameObject.GetComponent(typeof(PlayerController));
        if (controller)
        {
            controller.SetCheckpoint(this);
        }
    }

    public virtual void Main()
    {
    }
}
