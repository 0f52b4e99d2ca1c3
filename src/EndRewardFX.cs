using UnityEngine;

public class EndRewardFX : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// This destroys the whole GameObject, not just this component.
	/// </summary>
	public void Destroy()
	{
		Destroy(gameObject);
	}
}
