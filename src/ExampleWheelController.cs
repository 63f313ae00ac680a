/*
 * Spins a rigidbody about its local x axis from the up and down arrow keys (up wins if both are
 * held), then passes the scaled, clamped spin to a shader float on an optional renderer each
 * frame.
 */
using UnityEngine;
public class ExampleWheelController : MonoBehaviour
{
	public float acceleration;
	public Renderer motionVectorRenderer;
	private Rigidbody m_Rigidbody;
	private static class Uniforms
	{
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}
	private void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Rigidbody.maxAngularVelocity = 100f;
	}
	private void Update()
	{
		if (Input.GetKey(KeyCode.UpArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		}
		else if (Input.GetKey(KeyCode.DownArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		}
		// Dividing by the 100 rad/s cap set in Start scales spin to -1..1; for example x = -40
		// gives 0.4, which the clamp below cuts to 0.25.
		var motionAmount = -m_Rigidbody.angularVelocity.x / 100f;
		if (motionVectorRenderer)
		{
			motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
		}
	}
}
