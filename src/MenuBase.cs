using UnityEngine;

/// <summary>
/// Base of each menu and popup; instance is the scene's T, looked up on first use so it can be
/// read in the menu's own Awake.
/// </summary>
public class MenuBase<T> : MonoBehaviour where T : MenuBase<T>
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (!_instance)
                _instance = FindObjectOfType<T>();
            return _instance;
        }
    }
}
