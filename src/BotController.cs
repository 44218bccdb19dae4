using UnityEngine;

/// <summary>
/// Holds the scene's bot cars as children and sets them driving.
/// </summary>
public class BotController : MonoBehaviour
{
    public void Init()
    {
        // Bots drive at city speed from the start.
        foreach (CarAI bot in GetComponentsInChildren<CarAI>(true))
        {
            bot.UpdateSpeeds(true);
        }
    }
}
