using UnityEngine;

/// <summary>
/// Explicit values from 0, so an unset CollectableType field holds Apple.
/// </summary>
public enum CollectableType { Apple = 0, BadApple = 1, DiscoApple = 2, Coin = 3}
