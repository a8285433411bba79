/*
 * Switches a list of GameObjects on or off, either through public calls or automatically when this
 * component is enabled or disabled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Just a TPBehavior, to be used as an example too.
/// </summary>
public class TPToggleGOs : TPBehavior
{
#region Inspector
	[SerializeField]
	protected List<GameObject>	_gameObjects;

	[Header("Automatic behaviour")]
	[SerializeField]
	protected bool	_activateThemOnEnable;
	[SerializeField]
	protected bool	_deactivateThemOnDisable;
	[SerializeField]
	protected bool	_invertEnableAndDisableBehaviour;
	
	[Space(10)]
	public TPToggleGOsDebug	DbgDataTPToggleGOs;

	[System.Serializable]
	public class TPToggleGOsDebug
	{}
#endregion

	protected override void OnEnable()
	{
		base.OnEnable();
		
		if (_activateThemOnEnable)
		{
			// Without inversion, enabling activates the list and disabling deactivates it. With
			// _invertEnableAndDisableBehaviour set, enabling deactivates and disabling activates.
			SetActiveAll(!_invertEnableAndDisableBehaviour);
		}
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		
		if (_deactivateThemOnDisable)
		{
			SetActiveAll(_invertEnableAndDisableBehaviour);
		}
	}

	/// <summary>
	/// Each object is flipped on its own, so a list with mixed states stays mixed, with every state
	/// reversed.
	/// </summary>
	public void	ToggleGameObjects()
	{
		foreach (GameObject go in _gameObjects)
		{
			go.SetActive(!go.activeSelf);
		}
	}

	/// <summary>
	/// Every object in the list gets the same state, whatever it had before.
	/// </summary>
	public void	SetActiveAll(bool active)
	{
		foreach (GameObject go in _gameObjects)
		{
			go.SetActive(active);
		}
	}

#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}
