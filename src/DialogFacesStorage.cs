/*
 * Pools dialogue face objects: each child of this object that has a DialogExpressionAnim is stored
 * by its name and parked inactive under this transform. GetFace lends the parked face to the
 * caller's parent, or spawns a copy from Resources when that face is already out. ReturnFace
 * either parks a face again or destroys a surplus copy. Init must run before either call, because
 * both read the dictionary it builds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DialogFacesStorage : TPSingleton<DialogFacesStorage>
{
	protected Dictionary<string, DialogExpressionAnim> _faces = null;

	[Serializable]
	public class DialogFacesStorageDebug
	{

	}

	// debug
	
	public DialogFacesStorageDebug CustomDebug = new DialogFacesStorageDebug();

	protected void Start()
	{
		Init();
	}

	public override void Init()
	{
		base.Init();
		
		// Rebuilt on each call, so a second Init drops old entries and re-registers only the
		// current children.
		_faces = new Dictionary<string, DialogExpressionAnim>();
		DialogExpressionAnim expressionAnim;
		
		foreach(Transform child in transform)
		{
			expressionAnim = child.GetComponent<DialogExpressionAnim>();
			if(expressionAnim != null)
			{
				// Dictionary.Add throws on a repeated key, so child names must be unique.
				_faces.Add(expressionAnim.name,expressionAnim);
				expressionAnim.gameObject.SetActive(false);
			}
		}
	}
	
	private bool IsFaceAvailable(string id)
	{
		DialogExpressionAnim face;
		if(!_faces.TryGetValue(id, out face))
		{
			TPDebug.LogError(string.Format("IsFaceAvailable() => id {0} not found. Aborting...", id), this);
			return false;
		}
		
		// A face counts as available only while it is parented to this storage; a lent face has
		// the caller's transform as its parent.
		return face._transform.parent == this._transform;
	}
	
	public DialogExpressionAnim GetFace(string id, Transform parent)
	{
		DialogExpressionAnim face;
		if(!_faces.TryGetValue(id, out face))
		{
			TPDebug.LogError(string.Format("GetFace() => id {0} not found. Aborting...", id), this);
			return null;
		}
		else if(face == null && _extendedDebug.Logs)
		{
			TPDebug.LogWarning(string.Format("GetFace() => id {0} found but the actual face value is NULL! Hopefully my awesome security workaround will trigger...", id), this);
		}
		
		if(_extendedDebug.Logs)
		{
			TPDebug.Log("Getting face " + id);
		}
		
		// The && skips IsFaceAvailable for a null entry, so a null entry always takes the copy
		// path below.
		if(face != null && IsFaceAvailable(id))
		{
			// set its parent
			face.transform.parent = parent;
			face.transform.localPosition = Vector3.zero;
			face.transform.localScale = Vector3.one;
			
			// notify widgets
			UIWidget[] widgets = face.GetComponents<UIWidget>();
			foreach(UIWidget widget in widgets)
			{
				if(widget != null)
				{
					widget.ParentHasChanged();
				}
			}
			
			// activate it
			face.gameObject.SetActive(true);
		}
		else
		{
			// An unknown id already returned null above, so this branch runs only for a known id
			// whose face is lent out or null.
			if(_extendedDebug.Logs)
			{
				TPDebug.Log("GetFace() => NOT AVAILABLE => Duplication");
			}

			bool swap = false;
			if(face == null)
			{
				if(_extendedDebug.Logs)
				{
					TPDebug.LogWarning("Awesome security workaround triggered!", this);
				}

				swap = true;
			}

			// instanciate a copy
			face = NGUITools.AddChild(parent.gameObject,Resources.Load("Prefabs/Interface/Dialogues/Faces/" + id) as GameObject).GetComponent<DialogExpressionAnim>();
			// The copy takes the id as its name because ReturnFace finds a face's slot by name.
			face.name = id;

			// Only a null entry is replaced; when the parked face is merely lent out, the copy is
			// not stored.
			if(swap)
			{
				// replace the null one
				_faces[id] = face;
			}
		}
		return face;
	}
	public void ReturnFace(DialogExpressionAnim face)
	{
		if(face == null)
		{
			return;
		}
		if(_extendedDebug.Logs)
		{
			TPDebug.Log("Returning face " + face.name, this);
		}
		
		DialogExpressionAnim original;
		if(!_faces.TryGetValue(face.name, out original))
		{
			TPDebug.LogError(string.Format("ReturnFace() => id {0} not found. Aborting...", face.name), this);
			return;
		}
		
		if(!IsFaceAvailable(face.name))
		{
			// A copy returned while the original is still lent takes over the slot, so the
			// original finds its slot parked when it comes back and is destroyed.
			if(face != original)
			{
				if(_extendedDebug.Logs)
				{
					TPDebug.Log("ReturnFace() => Copy returned before original => Swap");
				}

				// swap them so that the original doesn't get deleted
				_faces[face.name] = face;
			}

			// reset and take back into storage
			face.transform.parent = _transform;
			face.transform.localPosition = Vector3.zero;
			face.transform.localScale = Vector3.one;

			// notify widgets
			UIWidget[] widgets = face.GetComponents<UIWidget>();
			foreach(UIWidget widget in widgets)
			{
				if(widget != null)
				{
					widget.ParentHasChanged();
				}
			}
			
			// deactivate it
			face.gameObject.SetActive(false);
		}
		else
		{
			// The slot's face is already parked here, so the returned face is surplus.
			if(_extendedDebug.Logs)
			{
				TPDebug.Log("ReturnFace() => AVAILABLE => Destruction");
			}

			// delete it
			Destroy(face.gameObject);
		}
	}
	
	// debug
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
}
