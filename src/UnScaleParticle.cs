/*
 * Advances the attached particle system by unscaled frame time each frame, so it keeps animating
 * while timeScale is zero.
 */
using UnityEngine;

public class UnScaleParticle : MonoBehaviour
{
	private ParticleSystem _particleSystem;

	private void Start()
	{
		this._particleSystem = GetComponent<ParticleSystem>();
	}

	public void Update()
	{
		// withChildren is true and restart is false, so child systems advance too and the
		// simulation carries on from its current state.
		this._particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
	}
}
