/// <summary>
/// Moves the object back and forth between its start position and that position plus goalOffset,
/// waiting pauseLength seconds at each end. On arrival, Update swaps goalPos and lastPos and
/// records when the pause began, then steps toward the new goal at moveSpeed units per second.
/// </summary>
[System.Serializable]
public class BackAndForthMover : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 goalOffset;

	public float moveSpeed;

	public float pauseLength;

	private UnityEngine.Vector3 currentPos;

	private UnityEngine.Vector3 goalPos;

	private UnityEngine.Vector3 lastPos;

	private float pauseStartTime;

	public BackAndForthMover()
	{
	}

	public virtual void Start()
	{
		lastPos = transform.position;
		goalPos = goalOffset + lastPos;
		// Set far in the past so the first Update moves without waiting.
		pauseStartTime = -1000f;
	}

	public virtual void Update()
	{
		UnityEngine.Vector3 currentPos = transform.position;
		UnityEngine.Vector3 reachedPos;
		if (currentPos == goalPos)
		{
			reachedPos = goalPos;
			goalPos = lastPos;
			lastPos = reachedPos;
			pauseStartTime = UnityEngine.Time.time;
		}
		if (UnityEngine.Time.time - pauseStartTime >= pauseLength)
		{
			UnityEngine.Vector3 toGoal = goalPos - currentPos;
			UnityEngine.Vector3 step = toGoal.normalized * moveSpeed * UnityEngine.Time.deltaTime;
			// Snaps to the goal when the step would overshoot it. For example, speed 2 and
			// deltaTime 0.5 give a step of 1, but only 0.4 remains.
			if (step.magnitude <= toGoal.magnitude)
			{
				currentPos += step;
			}
			else
			{
				currentPos = goalPos;
			}
			transform.position = currentPos;
		}
	}

	public virtual void Main()
	{
	}
}
