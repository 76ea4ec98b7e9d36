/// <summary>
/// Keeps the camera at an offset from this object and eases toward a new offset whenever this
/// object enters a trigger that has a CamZone. Start records the default offset, OnTriggerEnter
/// sets the goal from the zone, and Update interpolates toward it each frame.
/// </summary>
[System.Serializable]
public class CamController : UnityEngine.MonoBehaviour
{
	public UnityEngine.Camera cam;

	private UnityEngine.Vector3 defaultOffset;

	private UnityEngine.Vector3 goalOffset;

	private UnityEngine.Vector3 currentOffset;

	private float zoomSpeed;

	public CamController()
	{
	}

	public virtual void Start()
	{
		defaultOffset = cam.transform.position - transform.position;
		currentOffset = defaultOffset;
		goalOffset = currentOffset;
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider aCollider)
	{
		CamZone zone = (CamZone)aCollider.GetComponent(typeof(CamZone));
		if (zone)
		{
			// Zoom divides the depth offset, so a zoom of 2 turns a default z of -10 into -5.
			goalOffset.z = defaultOffset.z / zone.zoom;
			zoomSpeed = zone.zoomSpeed;
			goalOffset.x = defaultOffset.x + zone.xyOffset.x;
			goalOffset.y = defaultOffset.y + zone.xyOffset.y;
		}
	}

	public virtual void Update()
	{
		if (currentOffset != goalOffset)
		{
			// Each frame closes a deltaTime*zoomSpeed fraction of the remaining gap, so the
			// approach slows near the goal.
			currentOffset.z = UnityEngine.Mathf.Lerp(currentOffset.z, goalOffset.z, UnityEngine.Time.deltaTime * zoomSpeed);
			currentOffset.x = UnityEngine.Mathf.Lerp(currentOffset.x, goalOffset.x, UnityEngine.Time.deltaTime * zoomSpeed);
			currentOffset.y = UnityEngine.Mathf.Lerp(currentOffset.y, goalOffset.y, UnityEngine.Time.deltaTime * zoomSpeed);
			cam.transform.position = transform.position + currentOffset;
		}
	}

	public virtual void Main()
	{
	}
}
