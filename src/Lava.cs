/// <summary>
/// Kills the player on contact. A trigger entry or collision by a PlayerController starts that
/// controller's Die coroutine, which respawns the player two seconds later.
/// </summary>
[System.Serializable]
public class Lava : UnityEngine.MonoBehaviour
{
    public Lava()
    {
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider aCollider)
    {
        PlayerController controller = (PlayerController) aCollider.gameObject.GetComponent(typeof(PlayerController));

        if (controller)
        {
            // Started on the controller rather than on the lava, so the coroutine runs on the
            // player object.
            controller.StartCoroutine_Auto(controller.Die());
        }
    }

    public virtual void OnCollisionEnter(UnityEngine.Collision aCollision)
    {
        PlayerController controller = (PlayerController) aCollision.gameObject.GetComponent(typeof(PlayerController));
        if (controller)
        {
            controller.StartCoroutine_Auto(controller.Die());
        }
    }

    public virtual void Main()
    {
    }
}
