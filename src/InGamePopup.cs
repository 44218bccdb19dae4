using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pooled message shown over the game, handed back to the pool after its lifetime.
/// </summary>
public class InGamePopup : MonoBehaviour
{
    public Text text;
    public float lifetime = 1f;

    public void Show(Vector3 position, Color color, string message, float delay)
    {
        transform.position = position;
        text.text = string.Empty;
        StartCoroutine(CrShow(color, message, delay));
    }

    IEnumerator CrShow(Color color, string message, float delay)
    {
        yield return new WaitForSeconds(delay);
        text.color = color;
        text.text = message;
        yield return new WaitForSeconds(lifetime);
        MonoPull.Instance.Return(gameObject);
    }
}
