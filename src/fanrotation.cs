/*
 * Spins its object around its own Y axis at 1000 degrees per second.
 */
using UnityEngine;
public class fanrotation : MonoBehaviour
{
	private void Start()
	{
	}
	private void Update()
	{
		base.transform.Rotate(0f, 1000f * Time.deltaTime, 0f);
	}
}
