using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows the on-screen buttons, so that a touch on one is not taken for steering. The buttons sit
/// on a canvas centred on the screen at one unit a pixel, as the Joystick's are.
/// </summary>
internal class UIManager : MonoBehaviour
{
    static UIManager instance;
    internal static UIManager Instance => instance;

    [SerializeField]
    List<RectTransform> buttons = new List<RectTransform>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    internal bool IsTouchOutUI()
    {
        Vector2 touch = Input.mousePosition - new Vector3(Screen.width / 2, Screen.height / 2, 0);
        foreach (var item in buttons)
        {
            Vector2 offset = touch - (Vector2)item.localPosition;
            if (item.gameObject.activeInHierarchy && Mathf.Abs(offset.x) <= item.sizeDelta.x / 2 && Mathf.Abs(offset.y) <= item.sizeDelta.y / 2)
            {
                return false;
            }
        }
        return true;
    }
}
