/*
 * Copies GameManager's chosen drink sprite into this Image and resizes it to the sprite's native
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetImageEvent : MonoBehaviour
{
    Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    public void SetImage()
    {
        image.sprite = GameManager.Instance.SetDrinkSprite();
        image.SetNativeSize();
    }
}
