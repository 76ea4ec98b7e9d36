/// <summary>
/// Rotates the object by rotVector degrees per second; the default turns once per second about the
/// Y axis.
/// </summary>
[System.Serializable]
public class Spinner : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 rotVector = new UnityEngine.Vector3(0f, 360f, 0f);

	public virtual void Update()
	{
		transform.Rotate(rotVector * UnityEngine.Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
