using UnityEngine;

/// <summary>
/// The naming step's panel. ProfileController only shows and hides it; the name fields on it are
/// driven by TextInputController.
/// </summary>
public class NamingPanelView : MonoBehaviour
{
}
