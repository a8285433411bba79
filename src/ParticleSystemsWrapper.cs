using UnityEngine;




[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemsWrapper : TPBehavior
{
	[System.Serializable]
	public class ParticleSystemsWrapperDebug
	{
	}

	[Space(10)]
	public ParticleSystemsWrapper.ParticleSystemsWrapperDebug DbgDataParticleSystemsWrapper;

	private ParticleSystem _particleSystem;


	override protected void Awake()
	{
		base.Awake();

		_particleSystem = GetComponent<ParticleSystem>();
		// The component disables itself here, so Play and Stop do nothing instead of touching a
		// missing system.
		if (_particleSystem == null)
		{
			TPDebug.LogError( "Can't work without a particle system! Disabling self...", this );
			this.enabled = false;
			return;
		}
	}

	/// <summary>
	/// This does nothing while the component is disabled, including after Awake found no particle
	/// system.
	/// </summary>
	public void Play()
	{
		// If we're disabled or if an input is wrong, return.
		if ((!this.enabled) || (_particleSystem == null))
		{
			return;
		}

		_particleSystem.Play();
	}

	public void Stop()
	{
		// If we're disabled or if an input is wrong, return.
		if ((!this.enabled) || (_particleSystem == null))
		{
			return;
		}

		_particleSystem.Stop();
	}


	/// <summary>
	/// Debug script inputs.
	/// </summary>
	override protected void DebugInputs()
	{
		base.DebugInputs();
	}
}
