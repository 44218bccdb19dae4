/*
 * Forwards a rate-us button click to RateUsManager.OpenRateUsURL and does nothing else.
 */
using UnityEngine;
using TalroDor.VSRATE;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TalroDor.VSRATE
{
    public class ButtonRateUs : MonoBehaviour
    {
        public void OnClikedRateUs()
        {
            RateUsManager.OpenRateUsURL();
        }
    }
}
