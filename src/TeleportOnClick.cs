/*
 * Each click of this button moves its parent RectTransform to a random anchored position within
 * half the parent's own width and height either side of its anchors.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeleportOnClick : MonoBehaviour
{
    private RectTransform rectTransform;
    private Button button;

    /// <summary>
    /// The listener and rectTransform are both set up in Start, before any click can reach
    /// TeleportParent.
    /// </summary>
    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(TeleportParent);
        rectTransform = GetComponent<RectTransform>();
    }

    public void TeleportParent()
    {
        // Получаем родительский объект
        RectTransform parentRectTransform = rectTransform.parent.GetComponent<RectTransform>();

        if (parentRectTransform != null)
        {
            // Определяем размер родителя
            Vector2 parentSize = parentRectTransform.rect.size;

            // Генерируем случайное положение для родителя
            float randomX = Random.Range(-parentSize.x / 2, parentSize.x / 2);
            float randomY = Random.Range(-parentSize.y / 2, parentSize.y / 2);

            // Устанавливаем новое положение родителя
            parentRectTransform.anchoredPosition = new Vector2(randomX, randomY);
        }
        else
        {
            Debug.LogError("Родительский RectTransform не найден!");
        }
    }
}
