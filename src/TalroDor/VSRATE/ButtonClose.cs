/*
 * Forwards a close-button click to RateUsManager to hide the rating windows.
 */
using UnityEngine;
using TalroDor.VSRATE;

namespace TalroDor.VSRATE
{
    public class ButtonClose : MonoBehaviour
    {
        public void OnClickedClose()
        {
            RateUsManager.HideRateUsWindows();
        }
    }
}
