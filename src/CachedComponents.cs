using System;

/// <summary>
/// The components a TPBehavior fetches once in its Awake and keeps in _transform, _collider and
/// _renderer. Subclasses set the wanted flags in _cacheMask (through TPFlagsHelper) before they
/// call base.Awake.
/// </summary>
[Flags]
public enum CachedComponents
{
    CTransform = 1 << 0,
    CCollider = 1 << 1,
    CRenderer = 1 << 2,
}
