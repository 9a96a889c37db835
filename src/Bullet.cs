using UnityEngine;

/// <summary>
/// Once fired, the bullet flies straight ahead.
/// </summary>
public class Bullet : MonoBehaviour
{
	[SerializeField]
	float speed = 40f;

	void Update ()
	{
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
