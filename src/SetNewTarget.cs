/*
 * Once the player's tow controller is found, every car coupling makes newTarget the task target
 * and activates it.
 */
using UnityEngine;

public class SetNewTarget : MonoBehaviour
{
    private void Start()
    {
        tow = GameManager.instance.player.GetComponent<TowController>();
        tow.CarCoupled += (str) =>
        {
            GameManager.instance.taskController.SetNewTarget(newTarget);
            newTarget.gameObject.SetActive(true);
        };
    }

    [SerializeField] Transform newTarget;
    TowController tow;
}
