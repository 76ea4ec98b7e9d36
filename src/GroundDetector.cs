/// <summary>
/// Each physics step, reports whether a collider carrying a Ground component lies within
/// detectionRadius of this object's position; PlayerController reads the result.
/// </summary>
[System.Serializable]
public class GroundDetector : UnityEngine.MonoBehaviour
{
    public float detectionRadius;

    public bool onGround;

    public GroundDetector()
    {
        this.detectionRadius = 0.1f;
    }

    public virtual void FixedUpdate()
    {
        UnityEngine.Collider[] cols = UnityEngine.Physics.OverlapSphere(this.transform.position, this.detectionRadius);
        // Cleared every step, so the flag reflects only the latest sphere test.
        this.onGround = false;
        for (int i = 0; i < cols.Length; i++)
        {
            UnityEngine.Collider col = cols[i];
            if (col.GetComponent(typeof(Ground)))
            {
                this.onGround = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}
