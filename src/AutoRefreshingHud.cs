/// <summary>
/// Abstract HUD base that holds an Entity target; a full refresh defaults to RefreshContent, which
/// each subclass must supply, and an OnLocalize message triggers a full refresh.
/// </summary>
public abstract class AutoRefreshingHud : TPBehavior {
	public virtual Entity 	Target {
		get {
			return _target;
		}
		set {
			_target = value;
		}
	}
	public virtual void 	RefreshEverything() {
		RefreshContent();
	}
	public abstract void 	RefreshContent();

	protected virtual void Start() {
	}

	protected Entity _target;

	protected override void OnEnable() {
		base.OnEnable();

		if (Target == null)
			return;
	}

	private void OnLocalize() {
		RefreshEverything();
	}
}
