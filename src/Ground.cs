/// <summary>
/// Marker component: GroundDetector counts any collider carrying it as ground.
/// </summary>
[System.Serializable]
public class Ground : UnityEngine.MonoBehaviour
{
    public bool isGround;

    public Ground()
    {
        this.isGround = true;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
