/// <summary>
/// Holds per-zone camera settings that CamController reads when its object enters this trigger.
/// </summary>
[System.Serializable]
public class CamZone : UnityEngine.MonoBehaviour
{
	public float zoom = 1f;

	public float zoomSpeed = 1f;

	public UnityEngine.Vector2 xyOffset = new UnityEngine.Vector2(0f, 0f);

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
