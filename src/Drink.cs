/*
 * Describes a drink by name and color, taste and smell traits, and keeps the sprite it last set
 * readable through Sprite.
 */
using UnityEngine;

public class Drink : MonoBehaviour
{
    public string Name;
    public DrinkColor drinkColor;
    public DrinkTaste drinkTaste;
    public DrinkSmell drinkSmell;

    [HideInInspector]
    public Sprite Sprite;

    SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void SetSprite(Sprite sprite)
    {
        spriteRenderer.sprite = sprite;
        Sprite = sprite;
    }
}
